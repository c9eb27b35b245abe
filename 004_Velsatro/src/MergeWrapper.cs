using System;

namespace Velsatro
{
    /// <summary>
    /// Maps a _MergeField onto the MergeFields table.
    /// </summary>
    [Serializable]
	public class MergeWrapper : BaseWrapper
	{
		#region Property Accessors

		/// <summary>
		/// Gets or sets the current shadowed Merge object.
		/// </summary>
        /// <value>An _Merge object.</value>        
		public _MergeField Core
		{
			get
			{
				return _core;
			}
			set
			{
				_core = value;
			}
		}

		 /// <summary>
		/// Gets or sets the MergeId property of the current _Merge.
		/// </summary>
		/// <remarks>This property is mapped to the database column MergeID which is of type UNIQUEIDENTIFIER.</remarks>
        /// <returns>MergeId</returns>
		[Velsatro("MergeID", IsPrimaryKey = true)]		
		public Guid MergeID { get { return _core.MergeId; } set { _core.MergeId = value; } }

		 /// <summary>
		/// Gets or sets the Text property of the current _Merge.
		/// </summary>
		/// <remarks>This property is mapped to the database column DisplayText which is of type NVARCHAR.</remarks>
        /// <returns>Text</returns>
		[Velsatro("DisplayText")]		
		public string Text { get { return _core.Text; } set { _core.Text = value; } }

		 /// <summary>
		/// Gets or sets the Category property of the current _Merge.
		/// </summary>
		/// <remarks>This property is mapped to the database column Category which is of type NVARCHAR.</remarks>
        /// <returns>Category</returns>
		[Velsatro("Category")]		
		public string Category { get { return _core.Category; } set { _core.Category = value; } }

		 /// <summary>
		/// Gets or sets the PropertyName property of the current _Merge.
		/// </summary>
		/// <remarks>This property is mapped to the database column PropertyName which is of type NVARCHAR.</remarks>
        /// <returns>PropertyName</returns>
		[Velsatro("PropertyName")]		
		public string PropertyName { get { return _core.PropertyName; } set { _core.PropertyName = value; } }

		 /// <summary>
		/// Gets or sets the Sample property of the current _Merge.
		/// </summary>
		/// <remarks>This property is mapped to the database column SampleValue which is of type NVARCHAR.</remarks>
        /// <returns>Sample</returns>
		[Velsatro("SampleValue")]		
		public string Sample { get { return _core.Sample; } set { _core.Sample = value; } }

		 /// <summary>
		/// Gets or sets the V4Text property of the current _Merge.
		/// </summary>
		/// <remarks>This property is mapped to the database column V4Text which is of type NVARCHAR.</remarks>
        /// <returns>V4Text</returns>
		[Velsatro("V4Text")]		
		public string V4Text { get { return _core.V4Text; } set { _core.V4Text = value; } }

		/// <summary>
		/// Gets or sets the MergeType property of the current _Merge.
		/// </summary>
		/// <remarks>This property is mapped to the database column MergeType which is of type INT.</remarks>
        /// <returns>MergeType</returns>
		[Velsatro("MergeType")]		
		public EnumMergeType MergeType { get { return _core.MergeType; } set { _core.MergeType = value; } }


		#endregion

		private _MergeField _core;

		/// <summary>
		/// A blank field gives an empty wrapper; MergeType keeps its Text default, which IsEmpty
		/// ignores.
		/// </summary>
		public MergeWrapper() : this( new _MergeField() ){}

		public MergeWrapper( _MergeField field )
		{
			// A null argument is replaced with a blank field so the property accessors never hit
			// null.
			_core = field ?? new _MergeField();
			_table = "MergeFields";
		}

		/// <summary>
		/// MergeType is not part of the test, so a field that differs only in type still counts as
		/// empty. A null string makes the == comparison false, so that field counts as not empty.
		/// </summary>
		public override bool IsEmpty()
		{
			return _core.Category == String.Empty && _core.PropertyName == String.Empty && _core.Sample == String.Empty && _core.Text == String.Empty && _core.V4Text == String.Empty && _core.MergeId == Guid.Empty;
		}
	}
}
