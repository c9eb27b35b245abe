using System;

namespace Velsatro
{
    /// <summary>
    /// Maps a _PhoneNumber onto the PhoneNumbers table.
    /// </summary>
    [Serializable]
	public class PhoneNumberWrapper : BaseWrapper
	{
		#region Property Accessors

		/// <summary>
		/// Gets or sets the current shadowed PhoneNumber object.
		/// </summary>
        /// <value>An _PhoneNumber object.</value>        
		public _PhoneNumber Core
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
		/// Gets or sets the EntityId property of the current _PhoneNumber.
		/// </summary>
		/// <remarks>This property is mapped to the database column EntityID which is of type UNIQUEIDENTIFIER.</remarks>
        /// <returns>EntityId</returns>
		[Velsatro("EntityID")]		
		public Guid EntityId { get { return _core.EntityId; } set { _core.EntityId = value; } }

		 /// <summary>
		/// Gets or sets the Description property of the current _PhoneNumber.
		/// </summary>
		/// <remarks>This property is mapped to the database column Description which is of type NVARCHAR.</remarks>
        /// <returns>Description</returns>
		[Velsatro("Description")]		
		public string Description { get { return _core.Description; } set { _core.Description = value; } }

		 /// <summary>
		/// Gets or sets the Number property of the current _PhoneNumber.
		/// </summary>
		/// <remarks>This property is mapped to the database column PhoneNumber which is of type NVARCHAR.</remarks>
        /// <returns>Number</returns>
		[Velsatro("PhoneNumber")]		
		public string Number { get { return _core.Number; } set { _core.Number = value; } }

		 /// <summary>
		/// Gets or sets the Extension property of the current _PhoneNumber.
		/// </summary>
		/// <remarks>This property is mapped to the database column Extension which is of type NVARCHAR.</remarks>
        /// <returns>Extension</returns>
		[Velsatro("Extension")]		
		public string Extension { get { return _core.Extension; } set { _core.Extension = value; } }

		/// <summary>
		/// Gets or sets the PhoneId property of the current _PhoneNumber.
		/// </summary>
		/// <remarks>This property is mapped to the database column PhoneID which is of type UNIQUEIDENTIFIER.</remarks>
        /// <returns>PhoneId</returns>
		[Velsatro("PhoneID", IsPrimaryKey = true)]		
		public Guid PhoneId { get { return _core.PhoneId; } set { _core.PhoneId = value; } }

		/// <summary>
		/// Gets or sets the PhoneType property of the current _PhoneNumber.
		/// </summary>
		/// <remarks>This property is mapped to the database column PhoneType which is of type INT.</remarks>
        /// <returns>PhoneType</returns>
		[Velsatro("PhoneType")]		
		public EnumPhoneTypes Type { get { return _core.Type; } set { _core.Type = value; } }

		 /// <summary>
		/// Gets or sets the ActiveStart property of the current _PhoneNumber.
		/// </summary>
		/// <remarks>This property is mapped to the database column ActiveStart which is of type DATETIME.</remarks>
        /// <returns>ActiveStart</returns>
		[Velsatro("ActiveStart")]		
		public DateTime ActiveStart { get { return _core.ActiveStart; } set { _core.ActiveStart = value; } }

		 /// <summary>
		/// Gets or sets the ActiveEnd property of the current _PhoneNumber.
		/// </summary>
		/// <remarks>This property is mapped to the database column ActiveEnd which is of type DATETIME.</remarks>
        /// <returns>ActiveEnd</returns>
		[Velsatro("ActiveEnd")]		
		public DateTime ActiveEnd { get { return _core.ActiveEnd; } set { _core.ActiveEnd = value; } }


		#endregion

		private _PhoneNumber _core;
        
		public PhoneNumberWrapper() : this( new _PhoneNumber() ){}

        /// <summary>
        /// A null argument becomes a blank phone number. Its ActiveStart is the construction time
        /// and is not part of any emptiness test.
        /// </summary>
        public PhoneNumberWrapper( _PhoneNumber phone )
		{
			// Keeps _core non-null so the property accessors can dereference it without checks.
			_core = phone ?? new _PhoneNumber();
			_table = "PhoneNumbers";
		}

		/// <summary>
		/// Type and the active dates are left out, so a number that differs only in those still
		/// counts as empty. A null string compared with == makes the record count as not empty.
		/// </summary>
		public override bool IsEmpty()
		{
			return _core.Description == String.Empty && _core.Extension == String.Empty && _core.Number == String.Empty && _core.EntityId == Guid.Empty && _core.PhoneId == Guid.Empty;
		}

        /// <summary>
        /// Concatenating the three strings treats null and "" the same: for example,
        /// Description=null, Extension="", Number=null formats to "", which counts as empty. A null
        /// pn throws, because it is dereferenced before any check.
        /// </summary>
        public static bool IsEmpty( _PhoneNumber pn )
        {
            return string.IsNullOrEmpty( string.Format( "{0}{1}{2}", pn.Description, pn.Extension, pn.Number ) )
                && pn.EntityId == Guid.Empty
                && pn.PhoneId == Guid.Empty;
        }
	}
}
