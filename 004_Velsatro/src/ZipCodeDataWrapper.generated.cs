namespace Velsatro
{
    /// <summary>
    /// Core data object holding a zip code record.
    /// </summary>
    [System.Serializable]
    [System.Runtime.Serialization.DataContract]
    public class _ZipCodeData
    {
        /// <summary>
        /// Latitude and Longitude get no initializer and start at 0, which IsEmpty reads as blank.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public decimal Latitude;

        [System.Runtime.Serialization.DataMember]
        public decimal Longitude;

        /// <summary>
        /// The string fields start as string.Empty rather than null, which is what IsEmpty compares
        /// against; a new _ZipCodeData therefore tests empty.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public string ZipCode = string.Empty;

        [System.Runtime.Serialization.DataMember]
        public string CityAliasMixedCase = string.Empty;

        [System.Runtime.Serialization.DataMember]
        public string County = string.Empty;

        [System.Runtime.Serialization.DataMember]
        public string State = string.Empty;

        [System.Runtime.Serialization.DataMember]
        public string CityMixedCase = string.Empty;

        /// <summary>
        /// Held as a string, not a bool, so whatever flag text the source row carries is kept as it
        /// is.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public string PrimaryRecord = string.Empty;
    }

    /// <summary>
    /// A wrapper class that defines casting relationship with core class.
    /// This class and its children should be managed by Context classes.
    /// </summary>
    [System.Serializable]
    public class ZipCodeDataWrapper : BaseWrapper
    {
        #region Properties

        // Core instance
        private _ZipCodeData _core;

        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        public ZipCodeDataWrapper() : this(new _ZipCodeData()) { }

        /// <summary>
        /// Overloading constructor
        /// </summary>
        public ZipCodeDataWrapper(_ZipCodeData zip)
        {
            // A null argument gets a fresh core, which keeps the property accessors from failing
            // on construction.
            _core = zip ?? new _ZipCodeData();
        }

        /// <summary>
        /// Gets/Sets the core object instance. This allows
        /// flexible instantiation through both parent and
        /// derived overloaded constuctors. Direct setting
        /// of the core instance is not recommened, but allowed.
        /// </summary>
        public _ZipCodeData Core
        {
            get { return _core; }
            // No null check; setting null makes the accessors and IsEmpty throw until a core is
            // assigned again.
            set { _core = value; }
        }

        #endregion


        #region Field Attributes

        /// <summary>
        /// Gets/Sets the ZipCode, which corresponds to the 'ZipCode' database field.
        /// </summary>
        [VelsatroAttribute("ZipCode")]
        public string ZipCode
        {
            // Stored as text, so leading zeros are kept; "02134" stays five characters.
            get { return _core.ZipCode; }
            set { _core.ZipCode = value; }
        }

        /// <summary>
        /// Gets/Sets the State, which corresponds to the 'State' database field.
        /// </summary>
        [VelsatroAttribute("State")]
        public string State
        {
            get { return _core.State; }
            set { _core.State = value; }
        }

        /// <summary>
        /// Gets/Sets the CityMixedCase, which corresponds to the 'CityMixedCase' database field.
        /// </summary>
        [VelsatroAttribute("CityMixedCase")]
        public string CityMixedCase
        {
            get { return _core.CityMixedCase; }
            set { _core.CityMixedCase = value; }
        }

        /// <summary>
        /// Gets/Sets the CityAliasMixedCase, which corresponds to the 'CityAliasMixedCase' database field.
        /// </summary>
        [VelsatroAttribute("CityAliasMixedCase")]
        public string CityAliasMixedCase
        {
            get { return _core.CityAliasMixedCase; }
            set { _core.CityAliasMixedCase = value; }
        }

        /// <summary>
        /// Gets/Sets the County, which corresponds to the 'County' database field.
        /// </summary>
        [VelsatroAttribute("County")]
        public string County
        {
            get { return _core.County; }
            set { _core.County = value; }
        }

        /// <summary>
        /// Gets/Sets the PrimaryRecord, which corresponds to the 'PrimaryRecord' database field.
        /// </summary>
        [VelsatroAttribute("PrimaryRecord")]
        public string PrimaryRecord
        {
            get { return _core.PrimaryRecord; }
            set { _core.PrimaryRecord = value; }
        }

        /// <summary>
        /// Gets/Sets the Latitude, which corresponds to the 'Latitude' database field.
        /// </summary>
        [VelsatroAttribute("Latitude")]
        public decimal Latitude
        {
            get { return _core.Latitude; }
            set { _core.Latitude = value; }
        }

        /// <summary>
        /// Gets/Sets the Longitude, which corresponds to the 'Longitude' database field.
        /// </summary>
        [VelsatroAttribute("Longitude")]
        public decimal Longitude
        {
            get { return _core.Longitude; }
            set { _core.Longitude = value; }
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
            // There is no key field here; emptiness is decided only by the data fields, and all
            // six strings must equal string.Empty exactly, so null counts as filled.
            return (_core.ZipCode == string.Empty &&
               _core.State == string.Empty &&
               _core.CityMixedCase == string.Empty &&
               _core.CityAliasMixedCase == string.Empty &&
               _core.County == string.Empty &&
               _core.PrimaryRecord == string.Empty &&
               _core.Latitude + _core.Longitude == 0);
        }

        /// <summary>
        /// This child object has no dates, so we set nothing here.
        /// </summary>
        public override void SetDatesToLocality(bool universal, System.TimeZoneInfo tz_info, bool azure) { }

        #endregion
    }
}
