#pragma warning disable 0169
using System;
 namespace Velsatro
{
	#region EntityWrapper
	/// <summary>
	/// Wrapper around an _Entity whose constructors set the inherited table name to "Entity". The
	/// scalar properties carry Velsatro tags, while the three array properties carry none.
	/// </summary>
	[Serializable]
	public class EntityWrapper : BaseWrapper
	{
		/// <summary>
		/// Backing record for every property in this wrapper. Properties forward to its members and
		/// keep no copies of their own, so a change made through the wrapper is seen by anyone
		/// holding the same _Entity.
		/// </summary>
		private _Entity _core;
		/// <summary>
		/// Delegates to the other constructor with a fresh _Entity, so a wrapper built with no
		/// argument starts with that type's defaults.
		/// </summary>
		public EntityWrapper()
			: this(new _Entity())
		{
		}

		public EntityWrapper(_Entity e)
		{
			// A null argument is replaced with a new _Entity, so every property accessor can read
			// _core right after construction without a null check.
			this._core = e ?? new _Entity();
			_table = "Entity";
		}

		/// <summary>
		/// Unlike the constructor, this setter stores null as given. After Core = null, every
		/// forwarding property and both IsEmpty and SetDatesToLocality would throw a
		/// NullReferenceException.
		/// </summary>
		public _Entity Core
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
		/// The string in each Velsatro tag can differ from the property name. For example,
		/// DriversLicenseExpiration is tagged "DLExpiration" and PrimaryEntityId is tagged
		/// "MasterEntityID", so search by the tag text when tracing a name.
		/// </summary>
		[Velsatro("ActiveStart")]
		public System.DateTime ActiveStart
		{
			get
			{
				return _core.ActiveStart;
			}

			set
			{
				_core.ActiveStart = value;
			}
		}

		[Velsatro("ActiveEnd")]
		public System.DateTime ActiveEnd
		{
			get
			{
				return _core.ActiveEnd;
			}

			set
			{
				_core.ActiveEnd = value;
			}
		}

		/// <summary>
		/// No Velsatro tag here, as with Employer and Phones; only scalar properties are tagged.
		/// SetDatesToLocality walks this array.
		/// </summary>
		public _Address[] Addresses
		{
			get
			{
				return _core.Addresses;
			}

			set
			{
				_core.Addresses = value;
			}
		}

		[Velsatro("Alerts")]
		public System.String Alerts
		{
			get
			{
				return _core.Alerts;
			}

			set
			{
				_core.Alerts = value;
			}
		}

		[Velsatro("Birthday")]
		public System.DateTime Birthday
		{
			get
			{
				return _core.Birthday;
			}

			set
			{
				_core.Birthday = value;
			}
		}

		[Velsatro("BusinessName")]
		public System.String BusinessName
		{
			get
			{
				return _core.BusinessName;
			}

			set
			{
				_core.BusinessName = value;
			}
		}

		[Velsatro("DLExpiration")]
		public System.DateTime DriversLicenseExpiration
		{
			get
			{
				return _core.DriversLicenseExpiration;
			}

			set
			{
				_core.DriversLicenseExpiration = value;
			}
		}

		[Velsatro("DLN")]
		public System.String DriversLicenseNumber
		{
			get
			{
				return _core.DriversLicenseNumber;
			}

			set
			{
				_core.DriversLicenseNumber = value;
			}
		}

		[Velsatro("DLState")]
		public System.String DriversLicenseState
		{
			get
			{
				return _core.DriversLicenseState;
			}

			set
			{
				_core.DriversLicenseState = value;
			}
		}

		[Velsatro("Email")]
		public System.String Email
		{
			get
			{
				return _core.Email;
			}

			set
			{
				_core.Email = value;
			}
		}

		/// <summary>
		/// This is the only property in EntityWrapper marked IsPrimaryKey = true. IsEmpty treats a
		/// non-empty EntityId as content.
		/// </summary>
		[Velsatro("EntityId", IsPrimaryKey = true)]
		public System.Guid EntityId
		{
			get
			{
				return _core.EntityId;
			}

			set
			{
				_core.EntityId = value;
			}
		}

		/// <summary>
		/// This is the Guid reference, tagged "EmployerID". The untagged Employer property below
		/// holds entity records instead.
		/// </summary>
		[Velsatro("EmployerID")]
		public System.Guid EmployerId
		{
			get
			{
				return _core.EmployerId;
			}

			set
			{
				_core.EmployerId = value;
			}
		}

		/// <summary>
		/// An array of full _Entity records. SetDatesToLocality recurses into each one through a
		/// new EntityWrapper, so nesting is followed as deep as the employer chain goes.
		/// </summary>
		public _Entity[] Employer
		{
			get
			{
				return _core.Employer;
			}

			set
			{
				_core.Employer = value;
			}
		}

		[Velsatro("FirstName")]
		public System.String FirstName
		{
			get
			{
				return _core.FirstName;
			}

			set
			{
				_core.FirstName = value;
			}
		}

		/// <summary>
		/// Tagged "Business" rather than "IsBusiness". Both IsEmpty versions treat true as content.
		/// </summary>
		[Velsatro("Business")]
		public System.Boolean IsBusiness
		{
			get
			{
				return _core.IsBusiness;
			}

			set
			{
				_core.IsBusiness = value;
			}
		}

		[Velsatro("TaxExempt")]
		public System.Boolean IsTaxExempt
		{
			get
			{
				return _core.IsTaxExempt;
			}

			set
			{
				_core.IsTaxExempt = value;
			}
		}

		[Velsatro("LastName")]
		public System.String LastName
		{
			get
			{
				return _core.LastName;
			}

			set
			{
				_core.LastName = value;
			}
		}

		[Velsatro("MiddleName")]
		public System.String MiddleName
		{
			get
			{
				return _core.MiddleName;
			}

			set
			{
				_core.MiddleName = value;
			}
		}

		[Velsatro("Notes")]
		public System.String Notes
		{
			get
			{
				return _core.Notes;
			}

			set
			{
				_core.Notes = value;
			}
		}

		public _PhoneNumber[] Phones
		{
			get
			{
				return _core.Phones;
			}

			set
			{
				_core.Phones = value;
			}
		}

		/// <summary>
		/// Tagged "MasterEntityID". Both IsEmpty versions count it among the Guid references that
		/// must be Guid.Empty.
		/// </summary>
		[Velsatro("MasterEntityID")]
		public System.Guid PrimaryEntityId
		{
			get
			{
				return _core.PrimaryEntityId;
			}

			set
			{
				_core.PrimaryEntityId = value;
			}
		}

		[Velsatro("SSN")]
		public System.String SocialSecurityNumber
		{
			get
			{
				return _core.SocialSecurityNumber;
			}

			set
			{
				_core.SocialSecurityNumber = value;
			}
		}

		[Velsatro("TaxId")]
		public System.String TaxIdNumber
		{
			get
			{
				return _core.TaxIdNumber;
			}

			set
			{
				_core.TaxIdNumber = value;
			}
		}

		[Velsatro("EntityType")]
		public EnumEntityTypes Type
		{
			get
			{
				return _core.Type;
			}

			set
			{
				_core.Type = value;
			}
		}

		[Velsatro("WebPage")]
		public System.String WebPage
		{
			get
			{
				return _core.WebPage;
			}

			set
			{
				_core.WebPage = value;
			}
		}

		[Velsatro("IsMilitary")]
		public System.Boolean IsMilitary
		{
			get
			{
				return _core.IsMilitary;
			}

			set
			{
				_core.IsMilitary = value;
			}
		}

		/// <summary>
		/// Only the static IsEmpty checks this field; the instance IsEmpty does not.
		/// </summary>
		[Velsatro("MilBranch")]
		public String BranchOfMilitary
		{
			get
			{
				return _core.BranchOfMilitary;
			}

			set
			{
				_core.BranchOfMilitary = value;
			}
		}

		[Velsatro("MilStatus")]
		public EnumMilitaryActiveStatuses MilitaryActiveStatus
		{
			get
			{
				return _core.MilitaryActiveStatus;
			}

			set
			{
				_core.MilitaryActiveStatus = value;
			}
		}

		[Velsatro("AccessCode")]
		public System.String AccessCode
		{
			get
			{
				return _core.AccessCode;
			}

			set
			{
				_core.AccessCode = value;
			}
		}

		[Velsatro("TimeZone")]
		public System.String TimeZone
		{
			get
			{
				return _core.TimeZone;
			}

			set
			{
				_core.TimeZone = value;
			}
		}

		[Velsatro("KeyPad")]
		public System.String KeyPad
		{
			get
			{
				return _core.KeyPad;
			}

			set
			{
				_core.KeyPad = value;
			}
		}

		/// <summary>
		/// Like the dates, the enums, AccessCode, TimeZone and KeyPad, this value is ignored by
		/// both IsEmpty versions. An entity with only a UserNumber set still counts as empty.
		/// </summary>
		[Velsatro("UserNumber")]
		public int UserNumber
		{
			get
			{
				return _core.UserNumber;
			}

			set
			{
				_core.UserNumber = value;
			}
		}
		#region IsEmpty()
		/// <summary>
		/// Returns true only when every listed content field is blank and all three Guid references
		/// are Guid.Empty. Text fields are compared with == string.Empty, so a null string counts
		/// as content. An entity with FirstName null therefore reports not empty, whereas the
		/// static IsEmpty would report it empty. The leading true &amp;&amp; has no effect on the
		/// result.
		/// </summary>
		public override bool IsEmpty()
		{
			var emptyEntityCores = true && ((_core.Addresses == null || _core.Addresses.Length == 0)) && ((_core.Alerts == string.Empty && _core.BusinessName == string.Empty && _core.DriversLicenseNumber == string.Empty && _core.DriversLicenseState == string.Empty && _core.Email == string.Empty)) && ((_core.Employer == null || _core.Employer.Length == 0)) && ((_core.FirstName == string.Empty && _core.IsBusiness == false && _core.IsMilitary == false && _core.IsTaxExempt == false && _core.LastName == string.Empty && _core.MiddleName == string.Empty && _core.Notes == string.Empty)) && ((_core.Phones == null || _core.Phones.Length == 0)) && ((_core.SocialSecurityNumber == string.Empty && _core.TaxIdNumber == string.Empty)) && (_core.WebPage == string.Empty);

			var emptyEntityReferences = true && (_core.EmployerId == System.Guid.Empty && _core.EntityId == System.Guid.Empty && _core.PrimaryEntityId == System.Guid.Empty);

			// Returns the reference flag when the content is empty, and false otherwise. This
			// equals emptyEntityCores && emptyEntityReferences. For example, blank text with
			// EntityId set gives true then false, so the result is false.
			if (emptyEntityCores == true)
			{
				return emptyEntityReferences;
			}

			return false;
		}
		#endregion

		#region static IsEmpty()

		/// <summary>
		/// Null-tolerant check on a bare _Entity: a null argument returns true. It differs from the
		/// instance method in two ways: null and "" strings are treated alike, and BranchOfMilitary
		/// is included.
		/// </summary>
		public static bool IsEmpty( _Entity e )
		{
			if ( e == null )
			{
				return true;
			}

			// string.Format renders null arguments as empty text, so the 13 strings join into ""
			// only when each is null or empty. For example, FirstName "A" gives "A", which means
			// not empty. A single space anywhere also makes the result non-empty. The three flags
			// and three arrays are then checked as in the instance method.
			var emptyEntityCores = string.IsNullOrEmpty( string.Format("{0}{1}{2}{3}{4}{5}{6}{7}{8}{9}{10}{11}{12}", e.Alerts, e.BusinessName, 
															e.DriversLicenseNumber, e.DriversLicenseState, e.Email,e.FirstName, e.LastName, e.MiddleName, e.Notes, e.SocialSecurityNumber,
															e.TaxIdNumber, e.WebPage, e.BranchOfMilitary)) && e.IsBusiness == false && e.IsMilitary == false && e.IsTaxExempt == false 
															&& (e.Addresses == null || e.Addresses.Length == 0) && (e.Employer == null || e.Employer.Length == 0) && (e.Phones == null || e.Phones.Length == 0);

			// All three Guid references must be Guid.Empty. The result below is again the AND of
			// both flags.
			var emptyEntityReferences = true && ( e.EmployerId == System.Guid.Empty && e.EntityId == System.Guid.Empty && e.PrimaryEntityId == System.Guid.Empty );

			if ( emptyEntityCores == true )
			{
				return emptyEntityReferences;
			}

			return false;
		}

		#endregion

		#region SetDatesToLocality()

		/// <summary>
		/// Runs the base adjustment for this wrapper first, then applies the same three arguments
		/// to each nested address, employer and phone. Null or zero-length arrays are skipped. Each
		/// child wrapper is discarded after the call, so any effect has to land on the wrapped
		/// child object itself.
		/// </summary>
		public override void SetDatesToLocality( bool universal, System.TimeZoneInfo tz_info, bool azure )
		{
			base.SetDatesToLocality( universal, tz_info, azure );
			_Address[] addresses;
			
			addresses = _core.Addresses;

			if ( addresses != null && addresses.Length > 0 )
			{
				foreach ( _Address item in addresses )
				{
					// One AddressWrapper is built per element, only to forward the call.
					new AddressWrapper(item).SetDatesToLocality( universal, tz_info, azure );
				}
			}

			_Entity[] employers;
			
			employers = _core.Employer;

			if ( employers != null && employers.Length > 0 )
			{
				foreach ( _Entity item in employers )
				{
					// This recursive call means an employer's own addresses, employers and phones
					// are adjusted too. A null element is replaced by a throwaway _Entity in the
					// constructor, so it is passed over with no effect on the array.
					new EntityWrapper(item).SetDatesToLocality( universal, tz_info, azure );
				}
			}

			_PhoneNumber[] phones;
			
			phones = _core.Phones;

			if ( phones != null && phones.Length > 0 )
			{
				foreach ( _PhoneNumber item in phones )
				{
					new PhoneNumberWrapper(item).SetDatesToLocality( universal, tz_info, azure );
				}
			}
		}
		#endregion
	}
	#endregion
}

namespace Velsatro
{
	#region EntityInfo
	/// <summary>
	/// Data-contract record holding a subset of an entity's fields. Strings default to "" and
	/// arrays to zero-length arrays, so a fresh instance has no null members.
	/// </summary>
	[Serializable]
	[System.Runtime.Serialization.DataContract]
	public class EntityInfo
	{
		[System.Runtime.Serialization.DataMember]
		public System.Guid EntityId = System.Guid.Empty;

		[System.Runtime.Serialization.DataMember]
		public string			FirstName		= string.Empty;

		[System.Runtime.Serialization.DataMember]
		public string			MiddleName		= string.Empty;

		[System.Runtime.Serialization.DataMember]
		public string			LastName		= string.Empty;

		[System.Runtime.Serialization.DataMember]
		public string			BusinessName	= string.Empty;

		[System.Runtime.Serialization.DataMember]
		public string			Email			= string.Empty;

		[System.Runtime.Serialization.DataMember]
		public bool				IsBusiness		= false;

		[System.Runtime.Serialization.DataMember]
		public string			WebPage			= string.Empty;

		[System.Runtime.Serialization.DataMember]
		public _Address[]		Addresses		= new _Address[0];

		[System.Runtime.Serialization.DataMember]
		public _PhoneNumber[]	Phones			= new _PhoneNumber[0];
	}
	#endregion
}
#region _Feature
namespace Velsatro
{
	/// <summary>
	/// Feature record. ActiveStart is taken from DateTime.UtcNow when the object is built and
	/// ActiveEnd is DateTime.MaxValue, so a new feature has no end date. ProgramType starts at its
	/// enum's zero value.
	/// </summary>
	[Serializable]
	[System.Runtime.Serialization.DataContract]
	public class _Feature
	{
		[System.Runtime.Serialization.DataMember]
		public System.Guid				FeatureId			= System.Guid.Empty;

		[System.Runtime.Serialization.DataMember]
		public string					FeatureName			= string.Empty;

		[System.Runtime.Serialization.DataMember]
		public string					Category			= string.Empty;

		[System.Runtime.Serialization.DataMember]
		public string					Description			= string.Empty;

		[System.Runtime.Serialization.DataMember]
		public EnumProgramTypes			ProgramType;

		[System.Runtime.Serialization.DataMember]
		public System.DateTime			ActiveStart = System.DateTime.UtcNow;

		[System.Runtime.Serialization.DataMember]
		public System.DateTime			ActiveEnd = System.DateTime.MaxValue;
	}
	#endregion
}
namespace Velsatro
{
	/// <summary>
	/// Wrapper around a _Feature that sets the table name to "Features". It does not override
	/// SetDatesToLocality, so GroupWrapper's calls on its features run the base version.
	/// </summary>
	[Serializable]
	public class FeatureWrapper : BaseWrapper
	{
		private _Feature _core;
		public FeatureWrapper()
			: this(new _Feature())
		{
		}
		public FeatureWrapper(_Feature core)
		{
			// A null argument is replaced by a new _Feature, so a null element in a group's
			// Features array ends up adjusting a throwaway object.
			this._core = core ?? new _Feature();
			_table = "Features";
		}
		public _Feature Core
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
		/// Primary key for this wrapper. IsEmpty treats any non-empty FeatureId as content.
		/// </summary>
		[Velsatro("FeatureId", IsPrimaryKey = true)]
		public System.Guid FeatureId
		{
			get
			{
				return _core.FeatureId;
			}

			set
			{
				_core.FeatureId = value;
			}
		}

		[Velsatro("FeatureName")]
		public System.String FeatureName
		{
			get
			{
				return _core.FeatureName;
			}

			set
			{
				_core.FeatureName = value;
			}
		}

		[Velsatro("Category")]
		public System.String Category
		{
			get
			{
				return _core.Category;
			}

			set
			{
				_core.Category = value;
			}
		}

		[Velsatro("Description")]
		public System.String Description
		{
			get
			{
				return _core.Description;
			}

			set
			{
				_core.Description = value;
			}
		}

		[Velsatro("ProgramType")]
		public EnumProgramTypes ProgramType
		{
			get
			{
				return _core.ProgramType;
			}

			set
			{
				_core.ProgramType = value;
			}
		}

		[Velsatro("ActiveStart")]
		public System.DateTime ActiveStart
		{
			get
			{
				return _core.ActiveStart;
			}

			set
			{
				_core.ActiveStart = value;
			}
		}

		[Velsatro("ActiveEnd")]
		public System.DateTime ActiveEnd
		{
			get
			{
				return _core.ActiveEnd;
			}

			set
			{
				_core.ActiveEnd = value;
			}
		}
		#region IsEmpty()
		/// <summary>
		/// True only when Category, Description and FeatureName are each exactly "" and FeatureId
		/// is Guid.Empty. ProgramType and the two dates are not checked, so a freshly constructed
		/// _Feature reports empty. A null string counts as content.
		/// </summary>
		public override bool IsEmpty()
		{
			var emptyFeatureCores = true && (_core.Category == string.Empty && _core.Description == string.Empty && _core.FeatureName == string.Empty);

			var emptyFeatureReferences = true && (_core.FeatureId == System.Guid.Empty);

			if (emptyFeatureCores == true)
			{
				return emptyFeatureReferences;
			}

			return false;
		}
		#endregion
	}
}
#region _Fingerprint
namespace Velsatro
{
	/// <summary>
	/// Holds two binary objects, each created at construction, so neither starts as null.
	/// </summary>
	[Serializable]
	[System.Runtime.Serialization.DataContract]
	public class _Fingerprint
	{
		[System.Runtime.Serialization.DataMember]
		public _BinaryObject		Template		= new _BinaryObject();

		[System.Runtime.Serialization.DataMember]
		public _BinaryObject		Image			= new _BinaryObject();
	}
	#endregion
}
namespace Velsatro
{
	/// <summary>
	/// Wrapper around a _Fingerprint. The table name is set to string.Empty rather than a table
	/// name, although both properties still carry Velsatro tags.
	/// </summary>
	[Serializable]
	public class FingerprintWrapper : BaseWrapper
	{
		private _Fingerprint _core;
		public FingerprintWrapper()
			: this(new _Fingerprint())
		{
		}
		public FingerprintWrapper(_Fingerprint core)
		{
			this._core = core ?? new _Fingerprint();
			_table = string.Empty;
		}
		public _Fingerprint Core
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

		[Velsatro("Image")]
		public _BinaryObject Image
		{
			get
			{
				return _core.Image;
			}

			set
			{
				_core.Image = value;
			}
		}

		[Velsatro("Template")]
		public _BinaryObject Template
		{
			get
			{
				return _core.Template;
			}

			set
			{
				_core.Template = value;
			}
		}
		#region IsEmpty()
		/// <summary>
		/// Empty only when BinaryObjectWrapper reports both Image and Template empty. Content in
		/// either one makes the fingerprint non-empty.
		/// </summary>
		public override bool IsEmpty()
		{
			var emptyFingerprintCores = new BinaryObjectWrapper( _core.Image ).IsEmpty() && new BinaryObjectWrapper( _core.Template ).IsEmpty();

			return emptyFingerprintCores;
		}
		#endregion

		#region SetDatesToLocality()

		/// <summary>
		/// After the base call, the same arguments pass to the Image and then the Template through
		/// their own BinaryObjectWrapper instances.
		/// </summary>
		public override void SetDatesToLocality( bool universal, System.TimeZoneInfo tz_info, bool azure )
		{
			base.SetDatesToLocality( universal, tz_info, azure );
			new BinaryObjectWrapper(_core.Image).SetDatesToLocality( universal, tz_info, azure );
			new BinaryObjectWrapper(_core.Template).SetDatesToLocality( universal, tz_info, azure );
		}
		#endregion
	}
}
#region _GaugeData
namespace Velsatro
{
	/// <summary>
	/// Data-contract record of counts and decimal figures, most in pairs with an MTD or a 30
	/// suffix. Numeric fields start at zero, and LocationId starts as a zero-length array.
	/// </summary>
	[Serializable]
	[System.Runtime.Serialization.DataContract]
	public class _GaugeData
	{
		[System.Runtime.Serialization.DataMember]
		public System.Guid[]			LocationId			= new System.Guid[0];

		[System.Runtime.Serialization.DataMember]
		public int						MoveInCountMTD;

		[System.Runtime.Serialization.DataMember]
		public int						MoveOutCountMTD;

		[System.Runtime.Serialization.DataMember]
		public int						MoveInCount30;

		[System.Runtime.Serialization.DataMember]
		public int						MoveOutCount30;

		[System.Runtime.Serialization.DataMember]
		public decimal					OccupancyGoal;

		[System.Runtime.Serialization.DataMember]
		public decimal					PercentOccupiedUnits;

		[System.Runtime.Serialization.DataMember]
		public decimal					PercentOccupiedSqFt;

		[System.Runtime.Serialization.DataMember]
		public decimal					InsuranceGoal;

		[System.Runtime.Serialization.DataMember]
		public decimal					PercentInsured;

		[System.Runtime.Serialization.DataMember]
		public decimal					PercentConvertedMTD;

		[System.Runtime.Serialization.DataMember]
		public decimal					PercentConverted30;

		[System.Runtime.Serialization.DataMember]
		public int						ContactCountMTD;

		[System.Runtime.Serialization.DataMember]
		public int						ContactWalkInCountMTD;

		[System.Runtime.Serialization.DataMember]
		public decimal					ContactWalkInMTD;

		[System.Runtime.Serialization.DataMember]
		public int						ContactPhoneCountMTD;

		[System.Runtime.Serialization.DataMember]
		public decimal					ContactPhoneMTD;

		[System.Runtime.Serialization.DataMember]
		public int						ContactInternetCountMTD;

		[System.Runtime.Serialization.DataMember]
		public decimal					ContactInternetMTD;

		[System.Runtime.Serialization.DataMember]
		public int						ContactCallCenterCountMTD;

		[System.Runtime.Serialization.DataMember]
		public decimal					ContactCallCenterMTD;

		[System.Runtime.Serialization.DataMember]
		public int						ContactCount30;

		[System.Runtime.Serialization.DataMember]
		public int						ContactWalkInCount30;

		[System.Runtime.Serialization.DataMember]
		public decimal					ContactWalkIn30;

		[System.Runtime.Serialization.DataMember]
		public int						ContactPhoneCount30;

		[System.Runtime.Serialization.DataMember]
		public decimal					ContactPhone30;

		[System.Runtime.Serialization.DataMember]
		public int						ContactInternetCount30;

		[System.Runtime.Serialization.DataMember]
		public decimal					ContactInternet30;

		[System.Runtime.Serialization.DataMember]
		public int						ContactCallCenterCount30;

		[System.Runtime.Serialization.DataMember]
		public decimal					ContactCallCenter30;

		[System.Runtime.Serialization.DataMember]
		public decimal					AgingTotal;

		[System.Runtime.Serialization.DataMember]
		public decimal					PrepaidTotal;
	}
	#endregion
}
#region _Group
namespace Velsatro
{
	/// <summary>
	/// Group record. Features defaults to a zero-length array, IsAdministrative to false, and the
	/// active range runs from construction time in UTC to DateTime.MaxValue.
	/// </summary>
	[Serializable]
	[System.Runtime.Serialization.DataContract]
	public class _Group
	{
		[System.Runtime.Serialization.DataMember]
		public System.Guid				GroupId			= System.Guid.Empty;

		[System.Runtime.Serialization.DataMember]
		public string					Description		= string.Empty;

		[System.Runtime.Serialization.DataMember]
		public System.DateTime			ActiveStart		= System.DateTime.UtcNow;

		[System.Runtime.Serialization.DataMember]
		public System.DateTime			ActiveEnd		= System.DateTime.MaxValue;
		
		[System.Runtime.Serialization.DataMember]
		public _Feature[]				Features		= new _Feature[0];

		[System.Runtime.Serialization.DataMember]
		public bool						IsAdministrative = false;
	}
	#endregion
}
namespace Velsatro
{
	/// <summary>
	/// Wrapper around a _Group that sets the table name to "Groups".
	/// </summary>
	[Serializable]
	public class GroupWrapper : BaseWrapper
	{
		private _Group _core;
		public GroupWrapper()
			: this(new _Group())
		{
		}
		public GroupWrapper(_Group grp)
		{
			// A null argument is replaced by a new _Group, so the Features array and the other
			// members can be read straight away.
			this._core = grp ?? new _Group();
			_table = "Groups";
		}
		public _Group Core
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
		/// Primary key, tagged "GroupID". IsEmpty checks only this Guid as the group's reference.
		/// </summary>
		[Velsatro("GroupID", IsPrimaryKey = true)]
		public System.Guid GroupId
		{
			get
			{
				return _core.GroupId;
			}

			set
			{
				_core.GroupId = value;
			}
		}

		[Velsatro("Description")]
		public System.String Description
		{
			get
			{
				return _core.Description;
			}

			set
			{
				_core.Description = value;
			}
		}

		/// <summary>
		/// Tagged "IsAdmin". IsEmpty ignores it, so a group with only this flag set still reports
		/// empty.
		/// </summary>
		[Velsatro("IsAdmin")]
		public System.Boolean IsAdministrative
		{
			get
			{
				return _core.IsAdministrative;
			}

			set
			{
				_core.IsAdministrative = value;
			}
		}

		[Velsatro("ActiveStart")]
		public System.DateTime ActiveStart
		{
			get
			{
				return _core.ActiveStart;
			}

			set
			{
				_core.ActiveStart = value;
			}
		}

		[Velsatro("ActiveEnd")]
		public System.DateTime ActiveEnd
		{
			get
			{
				return _core.ActiveEnd;
			}

			set
			{
				_core.ActiveEnd = value;
			}
		}

		/// <summary>
		/// No Velsatro tag. SetDatesToLocality passes its call down to each element of this array.
		/// </summary>
		public _Feature[] Features
		{
			get
			{
				return _core.Features;
			}

			set
			{
				_core.Features = value;
			}
		}
		#region IsEmpty()
		/// <summary>
		/// True when Description is exactly "", Features is null or zero-length, and GroupId is
		/// Guid.Empty. The dates and IsAdministrative are not checked. One feature in the array is
		/// enough to make the result false.
		/// </summary>
		public override bool IsEmpty()
		{
			var emptyGroupCores = true && (_core.Description == string.Empty && (_core.Features == null || _core.Features.Length == 0));

			var emptyGroupReferences = true && (_core.GroupId == System.Guid.Empty);

			if (emptyGroupCores == true)
			{
				return emptyGroupReferences;
			}

			return false;
		}
		#endregion

		#region SetDatesToLocality()

		/// <summary>
		/// Runs the base adjustment for the group, then one for each feature through a new
		/// FeatureWrapper. A null or zero-length Features array is skipped.
		/// </summary>
		public override void SetDatesToLocality( bool universal, System.TimeZoneInfo tz_info, bool azure )
		{
			base.SetDatesToLocality( universal, tz_info, azure );
			_Feature[] features;
			
			features = _core.Features;

			if ( features != null && features.Length > 0 )
			{
				foreach ( _Feature item in features )
				{
					new FeatureWrapper(item).SetDatesToLocality( universal, tz_info, azure );
				}
			}
		}
		#endregion
	}
}
#region _Location
namespace Velsatro
{
	/// <summary>
	/// Data-contract record of location settings. It covers mail settings, payment options, the
	/// days named in NoPrint flags, several Guid references, and processor fields. Strings default
	/// to "" and Guids to Guid.Empty unless given another initializer.
	/// </summary>
	[Serializable]
	[System.Runtime.Serialization.DataContract]
	public class _Location
	{
		[System.Runtime.Serialization.DataMember]
		public System.Guid				LocationId					= System.Guid.Empty;

		[System.Runtime.Serialization.DataMember]
		public EnumLocationTypes		Type;

		[System.Runtime.Serialization.DataMember]
		public System.Guid				EntityId					= System.Guid.Empty;

		/// <summary>
		/// As in _Feature and _Group, the active range starts at construction time in UTC and is
		/// open-ended until changed.
		/// </summary>
		[System.Runtime.Serialization.DataMember]
		public System.DateTime			ActiveStart					= System.DateTime.UtcNow;

		[System.Runtime.Serialization.DataMember]
		public System.DateTime			ActiveEnd					= System.DateTime.MaxValue;

		[System.Runtime.Serialization.DataMember]
		public string					SMTP						= string.Empty;

		[System.Runtime.Serialization.DataMember]
		public bool						UseSSL;

		[System.Runtime.Serialization.DataMember]
		public bool						UseLogin;

		[System.Runtime.Serialization.DataMember]
		public int						EmailNotification;

		/// <summary>
		/// A short holds values from -32768 to 32767, and the default is 0.
		/// </summary>
		[System.Runtime.Serialization.DataMember]
		public short					EmailPort;

		[System.Runtime.Serialization.DataMember]
		public string					LoginId						= string.Empty;

		[System.Runtime.Serialization.DataMember]
		public string					LoginPwd					= string.Empty;

		[System.Runtime.Serialization.DataMember]
		public string					SupportEmail				= string.Empty;

		[System.Runtime.Serialization.DataMember]
		public string					EmailReplyTo				= string.Empty;

		[System.Runtime.Serialization.DataMember]
		public bool						Round;

		[System.Runtime.Serialization.DataMember]
		public bool						EnableWaiveProrate;

		[System.Runtime.Serialization.DataMember]
		public bool						PTDForPartialPay;

		[System.Runtime.Serialization.DataMember]
		public bool						PTDWhenRentBalance;

		[System.Runtime.Serialization.DataMember]
		public EnumAutoCodeTypes				AutoCodeType;

		[System.Runtime.Serialization.DataMember]
		public bool						ACHCapable;

		[System.Runtime.Serialization.DataMember]
		public bool						RequireMIConfirmation;

		[System.Runtime.Serialization.DataMember]
		public bool						CreditCCOnReverse;

		[System.Runtime.Serialization.DataMember]
		public decimal					OccupancyGoal;

		[System.Runtime.Serialization.DataMember]
		public decimal					InsuranceGoal;

		/// <summary>
		/// Starts at Yearly365, not at the enum's zero value.
		/// </summary>
		[System.Runtime.Serialization.DataMember]
		public EnumProrateTypes ProrateType			= EnumProrateTypes.Yearly365;

		[System.Runtime.Serialization.DataMember]
		public bool						EnableCash;

		[System.Runtime.Serialization.DataMember]
		public bool						EnableChecks;

		[System.Runtime.Serialization.DataMember]
		public bool						EnableChecksMerchandiseOnly;

		[System.Runtime.Serialization.DataMember]
		public bool						EnableCreditCards;

		[System.Runtime.Serialization.DataMember]
		public bool						EnableDebitCards;

		[System.Runtime.Serialization.DataMember]
		public string					CheckingAccount				= string.Empty;

		[System.Runtime.Serialization.DataMember]
		public decimal					Latitude;

		[System.Runtime.Serialization.DataMember]
		public decimal					Longitude;

		[System.Runtime.Serialization.DataMember]
		public bool						NoPrintSunday;

		[System.Runtime.Serialization.DataMember]
		public bool						NoPrintMonday;

		[System.Runtime.Serialization.DataMember]
		public bool						NoPrintTuesday;

		[System.Runtime.Serialization.DataMember]
		public bool						NoPrintWednesday;

		[System.Runtime.Serialization.DataMember]
		public bool						NoPrintThursday;

		[System.Runtime.Serialization.DataMember]
		public bool						NoPrintFriday;

		[System.Runtime.Serialization.DataMember]
		public bool						NoPrintSaturday;

		[System.Runtime.Serialization.DataMember]
		public bool						AutoPrintNotices;

		[System.Runtime.Serialization.DataMember]
		public bool						AutoProcessPayments;

		[System.Runtime.Serialization.DataMember]
		public string					PPIToken					= string.Empty;

		[System.Runtime.Serialization.DataMember]
		public System.Guid				BillingPlanId				= System.Guid.Empty;

		[System.Runtime.Serialization.DataMember]
		public System.Guid				ReservationPlanId			= System.Guid.Empty;

		[System.Runtime.Serialization.DataMember]
		public bool						UseBlueMoon;

		[System.Runtime.Serialization.DataMember]
		public string					BlueMoonSerialNumber		= string.Empty;

		[System.Runtime.Serialization.DataMember]
		public decimal					RoundTo;

		[System.Runtime.Serialization.DataMember]
		public EnumAdditionalLogins	AdditionalLogins;

		[System.Runtime.Serialization.DataMember]
		public System.Guid				RecieptId					= System.Guid.Empty;

		/// <summary>
		/// Defaults to the UTC time at which the record was built.
		/// </summary>
		[System.Runtime.Serialization.DataMember]
		public System.DateTime			LastEOD						= System.DateTime.UtcNow;

		[System.Runtime.Serialization.DataMember]
		public GMTOffset				TimeZoneOffset;

		[System.Runtime.Serialization.DataMember]
		public string					DefaultCulture				= "en-US";

		/// <summary>
		/// A Windows time zone id. Together with DefaultCulture "en-US", it is the default until a
		/// stored value replaces it.
		/// </summary>
		[System.Runtime.Serialization.DataMember]
		public string					DefaultTimeZone				= "Pacific Standard Time";

		[System.Runtime.Serialization.DataMember]
		public bool						UseAlternativeInsuranceName;

		[System.Runtime.Serialization.DataMember]
		public string					AlternativeInsuranceName	= string.Empty;

		[System.Runtime.Serialization.DataMember]
		public System.Guid				InsuranceVendorID			= System.Guid.Empty;

		[System.Runtime.Serialization.DataMember]
		public System.Guid				InsuranceContractID			= System.Guid.Empty;

		[System.Runtime.Serialization.DataMember]
		public Velsatro.Financial.Processing.EnumProcessorTypes ProcessorType;

		[System.Runtime.Serialization.DataMember]
		public string					ProcessorCustomerId			= string.Empty;

		[System.Runtime.Serialization.DataMember]
		public string					ProcessorPassword			= string.Empty;

		[System.Runtime.Serialization.DataMember]
		public string					LocationCode				= string.Empty;

		/// <summary>
		/// One of three booleans here that default to true; UseMultiUnitStatements is another.
		/// </summary>
		[System.Runtime.Serialization.DataMember]
		public bool						AfterEODTransactions		= true;

		[System.Runtime.Serialization.DataMember]
		public string					ProcessorDeviceID			= string.Empty;

		/// <summary>
		/// Starts as a fresh _Entity rather than null. EntityWrapper.IsEmpty(LocationInfo) then
		/// reports true until a field or Guid is set.
		/// </summary>
		[System.Runtime.Serialization.DataMember]
		public _Entity					LocationInfo = new _Entity();

		[System.Runtime.Serialization.DataMember]
		public bool						UseMultiUnitStatements = true;

		[System.Runtime.Serialization.DataMember]
		public System.Guid				NSFNoticeId		= System.Guid.Empty;
	}
	#endregion
}
