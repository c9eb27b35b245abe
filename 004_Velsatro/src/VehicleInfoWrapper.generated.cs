namespace Velsatro
{
    /// <summary>
    /// A wrapper class that defines casting relationship with core class.
    /// This class and its children should be managed by Context classes.
    /// </summary>
    [System.Serializable]
    [System.Runtime.Serialization.DataContract]
    public class VehicleInfoWrapper : BaseWrapper
    {
        #region Properties

        // Core instance
        [System.Runtime.Serialization.DataMember]
        private _VehicleInfo _core;

        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        public VehicleInfoWrapper() : this(new _VehicleInfo()) { }

        /// <summary>
        /// Overloading constructor
        /// </summary>
        public VehicleInfoWrapper(_VehicleInfo core)
        {
            // Each wrapper names the table it maps to; the VelsatroAttribute names on the
            // properties below are column names in that table.
            _table = "Vehicles";
            // A null core is replaced with a fresh one, so property accessors never start out
            // against a null reference.
            _core = core ?? new _VehicleInfo();
        }

        /// <summary>
        /// Gets/Sets the core object instance. This allows
        /// flexible instantiation through both parent and
        /// derived overloaded constuctors. Direct setting
        /// of the core instance is not recommened, but allowed.
        /// </summary>
        public _VehicleInfo Core
        {
            // Returns the live instance, not a copy, so changes through it show up in the
            // wrapper's properties and the other way round.
            get { return _core; }
            // No null check here, unlike the constructor: assigning null makes every property
            // accessor and IsEmpty throw NullReferenceException until a real core is set again.
            set { _core = value; }
        }

        #endregion


        #region Field Attributes

        /// <summary>
        /// Gets/Sets the VehicleId, which corresponds to the 'VehicleID' database field.
        /// </summary>
        [VelsatroAttribute("VehicleID", IsPrimaryKey = true)]
        public System.Guid VehicleId
        {
            // The primary key. Guid.Empty means no key has been assigned, and IsEmpty treats it
            // that way.
            get { return _core.VehicleId; }
            set { _core.VehicleId = value; }
        }

        /// <summary>
        /// Gets/Sets the VehicleType, which corresponds to the 'VehType' database field.
        /// </summary>
        [VelsatroAttribute("VehType")]
        public EnumVehicleTypes VehicleType
        {
            // Stored as the underlying integer of EnumVehicleTypes, so renumbering that enum
            // changes the meaning of existing rows.
            get { return _core.VehicleType; }
            set { _core.VehicleType = value; }
        }

        /// <summary>
        /// Gets/Sets the VehicleLength, which corresponds to the 'VehLength' database field.
        /// </summary>
        [VelsatroAttribute("VehLength")]
        public string VehicleLength
        {
            // Free text, not a number; no unit or range is enforced here.
            get { return _core.VehicleLength; }
            set { _core.VehicleLength = value; }
        }

        /// <summary>
        /// Gets/Sets the TypeDescription, which corresponds to the 'TypeDesc' database field.
        /// </summary>
        [VelsatroAttribute("TypeDesc")]
        public string TypeDescription
        {
            get { return _core.TypeDescription; }
            set { _core.TypeDescription = value; }
        }

        /// <summary>
        /// Gets/Sets the IdentificationNumber, which corresponds to the 'IdentificationNbr' database field.
        /// </summary>
        [VelsatroAttribute("IdentificationNbr")]
        public string IdentificationNumber
        {
            get { return _core.IdentificationNumber; }
            set { _core.IdentificationNumber = value; }
        }

        /// <summary>
        /// Gets/Sets the RegistrationExpiration, which corresponds to the 'RegistrationExp' database field.
        /// </summary>
        [VelsatroAttribute("RegistrationExp")]
        public System.DateTime RegistrationExpiration
        {
            // A non-nullable DateTime, so an unset expiration shows up as whatever default the
            // core holds rather than as null.
            get { return _core.RegistrationExpiration; }
            set { _core.RegistrationExpiration = value; }
        }

        /// <summary>
        /// Gets/Sets the LicensePlate, which corresponds to the 'LicensePlate' database field.
        /// </summary>
        [VelsatroAttribute("LicensePlate")]
        public string LicensePlate
        {
            get { return _core.LicensePlate; }
            set { _core.LicensePlate = value; }
        }

        /// <summary>
        /// Gets/Sets the LicenseState, which corresponds to the 'LicenseState' database field.
        /// </summary>
        [VelsatroAttribute("LicenseState")]
        public string LicenseState
        {
            get { return _core.LicenseState; }
            set { _core.LicenseState = value; }
        }

        /// <summary>
        /// Gets/Sets the TitleNumber, which corresponds to the 'TitleNbr' database field.
        /// </summary>
        [VelsatroAttribute("TitleNbr")]
        public string TitleNumber
        {
            get { return _core.TitleNumber; }
            set { _core.TitleNumber = value; }
        }

        /// <summary>
        /// Gets/Sets the InsuranceProvider, which corresponds to the 'InsProvider' database field.
        /// </summary>
        [VelsatroAttribute("InsProvider")]
        public string InsuranceProvider
        {
            get { return _core.InsuranceProvider; }
            set { _core.InsuranceProvider = value; }
        }

        /// <summary>
        /// Gets/Sets the InsurancePolicyNumber, which corresponds to the 'InsPolicyNbr' database field.
        /// </summary>
        [VelsatroAttribute("InsPolicyNbr")]
        public string InsurancePolicyNumber
        {
            get { return _core.InsurancePolicyNumber; }
            set { _core.InsurancePolicyNumber = value; }
        }

        /// <summary>
        /// Gets/Sets the InsuranceExpiration, which corresponds to the 'InsExp' database field.
        /// </summary>
        [VelsatroAttribute("InsExp")]
        public System.DateTime InsuranceExpiration
        {
            get { return _core.InsuranceExpiration; }
            set { _core.InsuranceExpiration = value; }
        }

        /// <summary>
        /// Gets/Sets the IsOwnedByTenant, which corresponds to the 'TenantOwned' database field.
        /// </summary>
        [VelsatroAttribute("TenantOwned")]
        public bool IsOwnedByTenant
        {
            // A bool cannot hold "unknown"; false is both "not owned" and "never answered", and
            // IsEmpty relies on false as the blank value.
            get { return _core.IsOwnedByTenant; }
            set { _core.IsOwnedByTenant = value; }
        }

        /// <summary>
        /// Gets/Sets the OwnerNameAndAddress, which corresponds to the 'OwnerNameAddr' database field.
        /// </summary>
        [VelsatroAttribute("OwnerNameAddr")]
        public string OwnerNameAndAddress
        {
            get { return _core.OwnerNameAndAddress; }
            set { _core.OwnerNameAndAddress = value; }
        }

        /// <summary>
        /// Gets/Sets the Year, which corresponds to the 'Year' database field.
        /// </summary>
        [VelsatroAttribute("Year")]
        public string Year
        {
            // Kept as a string, so "2004", "04" and "" are all accepted as they are; there is no
            // numeric validation.
            get { return _core.Year; }
            set { _core.Year = value; }
        }

        /// <summary>
        /// Gets/Sets the Make, which corresponds to the 'Make' database field.
        /// </summary>
        [VelsatroAttribute("Make")]
        public string Make
        {
            get { return _core.Make; }
            set { _core.Make = value; }
        }

        /// <summary>
        /// Gets/Sets the Model, which corresponds to the 'Model' database field.
        /// </summary>
        [VelsatroAttribute("Model")]
        public string Model
        {
            get { return _core.Model; }
            set { _core.Model = value; }
        }

        /// <summary>
        /// Gets/Sets the BodyStyle, which corresponds to the 'BodyStyle' database field.
        /// </summary>
        [VelsatroAttribute("BodyStyle")]
        public EnumBodyStyles BodyStyle
        {
            // Backed by EnumBodyStyles, where None = 0 is also the default of a new core.
            get { return _core.BodyStyle; }
            set { _core.BodyStyle = value; }
        }

        /// <summary>
        /// Gets/Sets the Color, which corresponds to the 'Color' database field.
        /// </summary>
        [VelsatroAttribute("Color")]
        public string Color
        {
            get { return _core.Color; }
            set { _core.Color = value; }
        }

        /// <summary>
        /// Gets/Sets the EstimatedValue, which corresponds to the 'EstValue' database field.
        /// </summary>
        [VelsatroAttribute("EstValue")]
        public decimal EstimatedValue
        {
            // decimal keeps currency amounts exact; 0 is what IsEmpty treats as blank.
            get { return _core.EstimatedValue; }
            set { _core.EstimatedValue = value; }
        }

        /// <summary>
        /// Gets/Sets the IsTrailerOwnedByTenant, which corresponds to the 'TrlrTenantOwned' database field.
        /// </summary>
        [VelsatroAttribute("TrlrTenantOwned")]
        public bool IsTrailerOwnedByTenant
        {
            // The trailer, boat and motor fields from here on share the Vehicles row with the
            // automobile fields instead of having separate tables.
            get { return _core.IsTrailerOwnedByTenant; }
            set { _core.IsTrailerOwnedByTenant = value; }
        }

        /// <summary>
        /// Gets/Sets the TrailerOwnerNameAndAddress, which corresponds to the 'TrlrOwner' database field.
        /// </summary>
        [VelsatroAttribute("TrlrOwner")]
        public string TrailerOwnerNameAndAddress
        {
            get { return _core.TrailerOwnerNameAndAddress; }
            set { _core.TrailerOwnerNameAndAddress = value; }
        }

        /// <summary>
        /// Gets/Sets the TrailerSerialNumber, which corresponds to the 'TrlrSerialNbr' database field.
        /// </summary>
        [VelsatroAttribute("TrlrSerialNbr")]
        public string TrailerSerialNumber
        {
            get { return _core.TrailerSerialNumber; }
            set { _core.TrailerSerialNumber = value; }
        }

        /// <summary>
        /// Gets/Sets the TrailerLicenseExpiration, which corresponds to the 'TrlrLicenseExp' database field.
        /// </summary>
        [VelsatroAttribute("TrlrLicenseExp")]
        public System.DateTime TrailerLicenseExpiration
        {
            get { return _core.TrailerLicenseExpiration; }
            set { _core.TrailerLicenseExpiration = value; }
        }

        /// <summary>
        /// Gets/Sets the TrailerLicensePlate, which corresponds to the 'TrlrLicensePlate' database field.
        /// </summary>
        [VelsatroAttribute("TrlrLicensePlate")]
        public string TrailerLicensePlate
        {
            get { return _core.TrailerLicensePlate; }
            set { _core.TrailerLicensePlate = value; }
        }

        /// <summary>
        /// Gets/Sets the TrailerLicenseState, which corresponds to the 'TrlrLicenseState' database field.
        /// </summary>
        [VelsatroAttribute("TrlrLicenseState")]
        public string TrailerLicenseState
        {
            get { return _core.TrailerLicenseState; }
            set { _core.TrailerLicenseState = value; }
        }

        /// <summary>
        /// Gets/Sets the TrailerEstimatedValue, which corresponds to the 'TrlrValue' database field.
        /// </summary>
        [VelsatroAttribute("TrlrValue")]
        public decimal TrailerEstimatedValue
        {
            get { return _core.TrailerEstimatedValue; }
            set { _core.TrailerEstimatedValue = value; }
        }

        /// <summary>
        /// Gets/Sets the TrailerInsuranceProvider, which corresponds to the 'TrlrInsProvider' database field.
        /// </summary>
        [VelsatroAttribute("TrlrInsProvider")]
        public string TrailerInsuranceProvider
        {
            get { return _core.TrailerInsuranceProvider; }
            set { _core.TrailerInsuranceProvider = value; }
        }

        /// <summary>
        /// Gets/Sets the TrailerInsurancePolicyNumber, which corresponds to the 'TrlrInsPolicyNbr' database field.
        /// </summary>
        [VelsatroAttribute("TrlrInsPolicyNbr")]
        public string TrailerInsurancePolicyNumber
        {
            get { return _core.TrailerInsurancePolicyNumber; }
            set { _core.TrailerInsurancePolicyNumber = value; }
        }

        /// <summary>
        /// Gets/Sets the TrailerInsuranceExpiration, which corresponds to the 'TrlrInsExp' database field.
        /// </summary>
        [VelsatroAttribute("TrlrInsExp")]
        public System.DateTime TrailerInsuranceExpiration
        {
            get { return _core.TrailerInsuranceExpiration; }
            set { _core.TrailerInsuranceExpiration = value; }
        }

        /// <summary>
        /// Gets/Sets the BoatIdentificationNumber, which corresponds to the 'BoatIdNbr' database field.
        /// </summary>
        [VelsatroAttribute("BoatIdNbr")]
        public string BoatIdentificationNumber
        {
            get { return _core.BoatIdentificationNumber; }
            set { _core.BoatIdentificationNumber = value; }
        }

        /// <summary>
        /// Gets/Sets the BoatSerialNumber, which corresponds to the 'BoatSerialNbr' database field.
        /// </summary>
        [VelsatroAttribute("BoatSerialNbr")]
        public string BoatSerialNumber
        {
            get { return _core.BoatSerialNumber; }
            set { _core.BoatSerialNumber = value; }
        }

        /// <summary>
        /// Gets/Sets the IsBoatOwnedByTenant, which corresponds to the 'BoatTenantOwned' database field.
        /// </summary>
        [VelsatroAttribute("BoatTenantOwned")]
        public bool IsBoatOwnedByTenant
        {
            get { return _core.IsBoatOwnedByTenant; }
            set { _core.IsBoatOwnedByTenant = value; }
        }

        /// <summary>
        /// Gets/Sets the BoatOwnerNameAndAddress, which corresponds to the 'BoatOwner' database field.
        /// </summary>
        [VelsatroAttribute("BoatOwner")]
        public string BoatOwnerNameAndAddress
        {
            get { return _core.BoatOwnerNameAndAddress; }
            set { _core.BoatOwnerNameAndAddress = value; }
        }

        /// <summary>
        /// Gets/Sets the BoatEstimatedValue, which corresponds to the 'BoatValue' database field.
        /// </summary>
        [VelsatroAttribute("BoatValue")]
        public decimal BoatEstimatedValue
        {
            get { return _core.BoatEstimatedValue; }
            set { _core.BoatEstimatedValue = value; }
        }

        /// <summary>
        /// Gets/Sets the BoatYear, which corresponds to the 'BoatYear' database field.
        /// </summary>
        [VelsatroAttribute("BoatYear")]
        public string BoatYear
        {
            get { return _core.BoatYear; }
            set { _core.BoatYear = value; }
        }

        /// <summary>
        /// Gets/Sets the BoatMakeModel, which corresponds to the 'BoatMakeModel' database field.
        /// </summary>
        [VelsatroAttribute("BoatMakeModel")]
        public string BoatMakeModel
        {
            get { return _core.BoatMakeModel; }
            set { _core.BoatMakeModel = value; }
        }

        /// <summary>
        /// Gets/Sets the BoatDocumentationNumber, which corresponds to the 'BoatDocNbr' database field.
        /// </summary>
        [VelsatroAttribute("BoatDocNbr")]
        public string BoatDocumentationNumber
        {
            get { return _core.BoatDocumentationNumber; }
            set { _core.BoatDocumentationNumber = value; }
        }

        /// <summary>
        /// Gets/Sets the BoatHomePort, which corresponds to the 'BoatHomePort' database field.
        /// </summary>
        [VelsatroAttribute("BoatHomePort")]
        public string BoatHomePort
        {
            get { return _core.BoatHomePort; }
            set { _core.BoatHomePort = value; }
        }

        /// <summary>
        /// Gets/Sets the BoatLength, which corresponds to the 'BoatLength' database field.
        /// </summary>
        [VelsatroAttribute("BoatLength")]
        public string BoatLength
        {
            get { return _core.BoatLength; }
            set { _core.BoatLength = value; }
        }

        /// <summary>
        /// Gets/Sets the BoatName, which corresponds to the 'BoatName' database field.
        /// </summary>
        [VelsatroAttribute("BoatName")]
        public string BoatName
        {
            get { return _core.BoatName; }
            set { _core.BoatName = value; }
        }

        /// <summary>
        /// Gets/Sets the BoatInsuranceProvider, which corresponds to the 'BoatInsProvider' database field.
        /// </summary>
        [VelsatroAttribute("BoatInsProvider")]
        public string BoatInsuranceProvider
        {
            get { return _core.BoatInsuranceProvider; }
            set { _core.BoatInsuranceProvider = value; }
        }

        /// <summary>
        /// Gets/Sets the BoatInsurancePolicyNumber, which corresponds to the 'BoatInsPolicyNbr' database field.
        /// </summary>
        [VelsatroAttribute("BoatInsPolicyNbr")]
        public string BoatInsurancePolicyNumber
        {
            get { return _core.BoatInsurancePolicyNumber; }
            set { _core.BoatInsurancePolicyNumber = value; }
        }

        /// <summary>
        /// Gets/Sets the BoatInsuranceExpiration, which corresponds to the 'BoatInsExp' database field.
        /// </summary>
        [VelsatroAttribute("BoatInsExp")]
        public System.DateTime BoatInsuranceExpiration
        {
            get { return _core.BoatInsuranceExpiration; }
            set { _core.BoatInsuranceExpiration = value; }
        }

        /// <summary>
        /// Gets/Sets the MotorType, which corresponds to the 'MotorType' database field.
        /// </summary>
        [VelsatroAttribute("MotorType")]
        public EnumMotorTypes MotorType
        {
            // Backed by EnumMotorTypes; None = 0 is the value when no motor is recorded.
            get { return _core.MotorType; }
            set { _core.MotorType = value; }
        }

        /// <summary>
        /// Gets/Sets the MotorHorsePower, which corresponds to the 'MotorHP' database field.
        /// </summary>
        [VelsatroAttribute("MotorHP")]
        public string MotorHorsePower
        {
            get { return _core.MotorHorsePower; }
            set { _core.MotorHorsePower = value; }
        }

        /// <summary>
        /// Gets/Sets the MotorIdentificationNumber, which corresponds to the 'MotorIdNbr' database field.
        /// </summary>
        [VelsatroAttribute("MotorIdNbr")]
        public string MotorIdentificationNumber
        {
            get { return _core.MotorIdentificationNumber; }
            set { _core.MotorIdentificationNumber = value; }
        }

        /// <summary>
        /// Gets/Sets the MotorEstimatedValue, which corresponds to the 'MotorEstValue' database field.
        /// </summary>
        [VelsatroAttribute("MotorEstValue")]
        public decimal MotorEstimatedValue
        {
            get { return _core.MotorEstimatedValue; }
            set { _core.MotorEstimatedValue = value; }
        }

        /// <summary>
        /// Gets/Sets the MotorMake, which corresponds to the 'MotorMake' database field.
        /// </summary>
        [VelsatroAttribute("MotorMake")]
        public string MotorMake
        {
            get { return _core.MotorMake; }
            set { _core.MotorMake = value; }
        }

        #endregion


        #region Methods

        /// <summary>
        /// Determines if the core object is empty. This occurs when the PK
        /// is empty and no other fields carry a value. This is the equivelant
        /// to 'newifying' a data object wrapper object.
        /// </summary>
        public override bool IsEmpty()
        {
            // Only the fields listed here decide blankness. Trailer, boat insurance, motor, date
            // and enum fields are not checked, so a core with only, say, TrailerLicensePlate
            // filled in still counts as empty.
            bool is_empty =                
               (_core.BoatDocumentationNumber == string.Empty &&
                _core.BoatHomePort == string.Empty &&
                _core.BoatLength == string.Empty &&
                _core.BoatName == string.Empty &&
                _core.Color == string.Empty &&
                _core.EstimatedValue == 0 &&
                _core.IdentificationNumber == string.Empty &&
                _core.InsurancePolicyNumber == string.Empty &&
                _core.InsuranceProvider == string.Empty &&
                _core.IsOwnedByTenant == false &&
                _core.LicensePlate == string.Empty &&
                _core.LicenseState == string.Empty &&
                _core.Make == string.Empty &&
                _core.Model == string.Empty &&
                _core.MotorHorsePower == string.Empty &&
                _core.OwnerNameAndAddress == string.Empty &&                
                _core.TitleNumber == string.Empty &&
                _core.TypeDescription == string.Empty &&
                _core.Year == string.Empty);
            
            // The key is checked separately; a core with a nonblank key is never empty, even if
            // every data field is blank.
            bool key_is_empty = _core.VehicleId == System.Guid.Empty;

            // Both conditions are required, so assigning a VehicleId alone turns a new wrapper
            // into a non-empty one.
            return is_empty && key_is_empty;
        }
        #endregion
    }
}
