using System;

namespace Velsatro
{
    /// <summary>
    /// Names the database column a wrapper property maps to, and marks the primary key column.
    /// Read by reflection; the wrapper's table name is held in BaseWrapper._table.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class VelsatroAttribute : Attribute
    {
        private string _column;

        public VelsatroAttribute(string column)
        {
            _column = column;
        }

        /// <summary>
        /// The column name as given to the constructor.
        /// </summary>
        public string ColumnName
        {
            get { return _column; }
        }

        /// <summary>
        /// True for the column that holds the table's primary key.
        /// </summary>
        public bool IsPrimaryKey { get; set; }
    }
}
