using System;
using System.Reflection;

namespace Velsatro
{
    /// <summary>
    /// Base of the wrappers that map a core record onto a table. Each wrapper sets _table and marks
    /// its column properties with VelsatroAttribute; the methods here work on those properties.
    /// </summary>
    [Serializable]
    public class BaseWrapper
    {
        /// <summary>
        /// Name of the table the wrapper maps to, set by the wrapper's constructor.
        /// </summary>
        protected string _table;

        public BaseWrapper() { }

        /// <summary>
        /// Empty when no column property other than a date carries a value: strings and arrays are
        /// null or empty and value types hold their default. Dates are left out, as in the
        /// overrides, because a new record's ActiveStart is the time it was made.
        /// </summary>
        public virtual bool IsEmpty()
        {
            foreach (PropertyInfo p in ColumnProperties())
            {
                if (p.PropertyType == typeof(DateTime))
                    continue;

                object value = p.GetValue(this, null);
                bool blank = value == null
                    || (value is string ? ((string)value).Length == 0
                    : value is Array ? ((Array)value).Length == 0
                    : p.PropertyType.IsValueType && value.Equals(Activator.CreateInstance(p.PropertyType)));

                if (!blank)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Converts this wrapper's own DateTime column properties: to universal time from the time
        /// of tz_info when universal is true, else from universal time to the time of tz_info.
        /// Nested records are reached by the overrides, which pass the same arguments on; azure is
        /// passed on with them and does not change the conversion.
        /// </summary>
        public virtual void SetDatesToLocality(bool universal, TimeZoneInfo tz_info, bool azure)
        {
            foreach (PropertyInfo p in ColumnProperties())
            {
                if (p.PropertyType != typeof(DateTime) || !p.CanWrite)
                    continue;

                // MinValue and MaxValue stand for no date and no end; they stay as they are, and
                // shifting them would overflow.
                DateTime value = (DateTime)p.GetValue(this, null);
                if (value == DateTime.MinValue || value == DateTime.MaxValue)
                    continue;

                value = DateTime.SpecifyKind(value, DateTimeKind.Unspecified);
                p.SetValue(this, universal ? TimeZoneInfo.ConvertTimeToUtc(value, tz_info) : TimeZoneInfo.ConvertTimeFromUtc(value, tz_info), null);
            }
        }

        private PropertyInfo[] ColumnProperties()
        {
            return Array.FindAll(GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance),
                p => p.CanRead && p.IsDefined(typeof(VelsatroAttribute), true));
        }
    }
}
