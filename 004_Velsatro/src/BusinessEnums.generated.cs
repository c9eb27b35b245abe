/*
 * Defines the fixed value sets that business objects use for kinds, statuses and options. Each set
 * is a data contract, so DataContractSerializer writes every member by its member name. Most sets
 * are plain lists numbered upward from 0, and a variable of one of these types holds exactly one
 * member. The two sets marked Flags use powers of two, so several members combine in one value by
 * bitwise OR. No member sets an explicit EnumMember value, so renaming a member changes its
 * serialized text, and renumbering a member changes which member any held number reads back as.
 */
namespace Velsatro
{
    /// <summary>
    /// A set of known additional logins.
    /// </summary>
    [System.Runtime.Serialization.DataContract]
    [System.Flags]
    public enum EnumAdditionalLogins
    {
        /// <summary>
        /// None = 0 has no bits set, so an unassigned field of this type has no member set. Test
        /// membership with (value &amp; flag) != 0 or HasFlag, not ==, because combined values
        /// match no single member: MoveIn | Payment is 1 | 4 = 5.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        None = 0,

        [System.Runtime.Serialization.EnumMember]
        MoveIn = 1,

        [System.Runtime.Serialization.EnumMember]
        MoveOut = 2,

        [System.Runtime.Serialization.EnumMember]
        Payment = 4,

        [System.Runtime.Serialization.EnumMember]
        NSF = 8,

        [System.Runtime.Serialization.EnumMember]
        Adjustment = 16,

        [System.Runtime.Serialization.EnumMember]
        Reservation = 32,

        [System.Runtime.Serialization.EnumMember]
        MerchandiseSale = 64,

        [System.Runtime.Serialization.EnumMember]
        Transfer = 128,

        [System.Runtime.Serialization.EnumMember]
        ChargeAnAccount = 256,

        [System.Runtime.Serialization.EnumMember]
        Reverse = 512,

        /// <summary>
        /// UpdateContract is bit 10, so every member together is 2047 (2^11 - 1). A new member must
        /// take 2048 to keep its bit apart from the others.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        UpdateContract = 1024
    }

    /// <summary>
    /// A set of known addresses types.
    /// </summary>
    [System.Runtime.Serialization.DataContract]
    public enum EnumAddressTypes
    {
        /// <summary>
        /// Primary sits at 0, so it is the value that any unassigned field of this type holds.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        Primary = 0,

        [System.Runtime.Serialization.EnumMember]
        Mailing = 1,

        [System.Runtime.Serialization.EnumMember]
        Other = 2
    }
    
    /// <summary>
    /// A set of known auto code types.
    /// </summary>
    [System.Runtime.Serialization.DataContract]
    public enum EnumAutoCodeTypes
    {
        /// <summary>
        /// None at 0 is the default. The other two members are single choices, not bits, so ORing
        /// them gives 3, which matches no member and which DataContractSerializer cannot write for
        /// a non-Flags enum.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        None = 0,

        [System.Runtime.Serialization.EnumMember]
        UnitAndPhone = 1,

        [System.Runtime.Serialization.EnumMember]
        UnitAndSSN = 2
    }

    /// <summary>
    /// A set of known binary objects.
    /// </summary>
    [System.Runtime.Serialization.DataContract]
    public enum EnumBinaryObjectTypes
    {
        [System.Runtime.Serialization.EnumMember]
        Documents = 0,

        [System.Runtime.Serialization.EnumMember]
        Images = 1,

        [System.Runtime.Serialization.EnumMember]
        Fingerprints = 2,
    }

    /// <summary>
    /// A set of known body styles.
    /// </summary>
    [System.Runtime.Serialization.DataContract]
    public enum EnumBodyStyles
    {
        /// <summary>
        /// None at 0 is the default. VehicleInfoWrapper exposes this type as BodyStyle, mapped to
        /// its 'BodyStyle' field.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        None = 0,

        [System.Runtime.Serialization.EnumMember]
        TwoDoor = 1,

        [System.Runtime.Serialization.EnumMember]
        FourDoor = 2
    }

    /// <summary>
    /// A set of known communication destinations.
    /// </summary>
    [System.Runtime.Serialization.DataContract]
    public enum EnumCommunicationDestination
    {
        /// <summary>
        /// Local at 0 is the value an unset destination holds.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        Local = 0,
        
        [System.Runtime.Serialization.EnumMember]
        Web = 1,
    }

    /// <summary>
    /// A set of known contact statuses.
    /// </summary>
    [System.Runtime.Serialization.DataContract]
    public enum EnumContactStatus
    {
        /// <summary>
        /// Open at 0 means an unset status reads as Open until another status is assigned.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        Open = 0,
        
        [System.Runtime.Serialization.EnumMember]
        Lost = 1,
        
        [System.Runtime.Serialization.EnumMember]
        Converted = 2,
        
        [System.Runtime.Serialization.EnumMember]
        Canceled = 3,
    }

    /// <summary>
    /// A set of known contact types.
    /// </summary>
    [System.Runtime.Serialization.DataContract]
    public enum EnumContactTypes
    {
        /// <summary>
        /// WalkIn at 0 is the default contact type, not Phone (1).
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        WalkIn = 0,
        
        [System.Runtime.Serialization.EnumMember]
        Phone = 1,
        
        [System.Runtime.Serialization.EnumMember]
        CallCenter = 2,
        
        [System.Runtime.Serialization.EnumMember]
        Internet = 3,
    }

    /// <summary>
    /// A set of known days of week.
    /// </summary>
    [System.Runtime.Serialization.DataContract]
    [System.Flags]
    public enum EnumDaysOfWeek
    {
        /// <summary>
        /// The day bits start at Sunday = 1, while System.DayOfWeek numbers Sunday as 0. Convert a
        /// System.DayOfWeek by shifting: 1 &lt;&lt; (int)DayOfWeek.Wednesday is 1 &lt;&lt; 3 = 8,
        /// which is Wednesday here. A plain cast of 3 would instead read as Sunday | Monday.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        None = 0,

        [System.Runtime.Serialization.EnumMember]
        Sunday = 1,

        [System.Runtime.Serialization.EnumMember]
        Monday = 2,

        [System.Runtime.Serialization.EnumMember]
        Tuesday = 4,

        [System.Runtime.Serialization.EnumMember]
        Wednesday = 8,

        [System.Runtime.Serialization.EnumMember]
        Thursday = 16,

        [System.Runtime.Serialization.EnumMember]
        Friday = 32,

        /// <summary>
        /// Saturday is bit 6, so all seven days together are 127. Monday through Friday are 2 + 4 +
        /// 8 + 16 + 32 = 62.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        Saturday = 64,
    }

    /// <summary>
    /// A set of known dimension units.
    /// </summary>
    [System.Runtime.Serialization.DataContract]
    public enum EnumDimensionUnit
    {
        /// <summary>
        /// None = 0 stands for no unit. Inches through Meters name lengths, while Cases and Boxes
        /// name counts, so code reading a dimension should check which group its unit falls in.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        None = 0,
        
        [System.Runtime.Serialization.EnumMember]
        Inches = 1,
        
        [System.Runtime.Serialization.EnumMember]
        Feet = 2,
        
        [System.Runtime.Serialization.EnumMember]
        Yards = 3,

        [System.Runtime.Serialization.EnumMember]
        Centimeters = 4,
        
        [System.Runtime.Serialization.EnumMember]
        Meters = 5,
        
        [System.Runtime.Serialization.EnumMember]
        Cases = 6,

        [System.Runtime.Serialization.EnumMember]
        Boxes = 7,
    }
    
    /// <summary>
    /// A set of known document types.
    /// </summary>
    [System.Runtime.Serialization.DataContract]
    public enum EnumDocumentTypes
    {
        /// <summary>
        /// None at 0 is the default. Doc through Xmp run in alphabetical order of name, but a new
        /// format belongs after Xmp at 9, because inserting it in sorted order would renumber every
        /// member after it.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        None = 0,

        [System.Runtime.Serialization.EnumMember]
        Doc = 1,

        [System.Runtime.Serialization.EnumMember]
        Docx = 2,

        [System.Runtime.Serialization.EnumMember]
        Html = 3,

        [System.Runtime.Serialization.EnumMember]
        Jpg = 4,

        [System.Runtime.Serialization.EnumMember]
        Pdf = 5,

        [System.Runtime.Serialization.EnumMember]
        Rpt = 6,

        [System.Runtime.Serialization.EnumMember]
        TXText = 7,

        [System.Runtime.Serialization.EnumMember]
        Xmp = 8,
    }

    /// <summary>
    /// A set of known entity types.
    /// </summary>
    [System.Runtime.Serialization.DataContract]
    public enum EnumEntityTypes
    {
        /// <summary>
        /// Primary at 0 is what an unassigned entity type holds. The remaining members are single
        /// choices, not bits.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        Primary = 0,

        [System.Runtime.Serialization.EnumMember]
        Alternate = 1,
        
        [System.Runtime.Serialization.EnumMember]
        Employee = 2,

        [System.Runtime.Serialization.EnumMember]
        Employer = 3,

        [System.Runtime.Serialization.EnumMember]
        AllowAccess = 4,

        [System.Runtime.Serialization.EnumMember]
        InsuranceVendor = 5,

        [System.Runtime.Serialization.EnumMember]
        MerchandiseVendor = 6
    }

    /// <summary>
    /// A set of known fingerprint types.
    /// </summary>
    [System.Runtime.Serialization.DataContract]
    public enum EnumFingerprintType
    {
        /// <summary>
        /// None at 0 is the default, so a fingerprint with no assigned owner kind reads as None
        /// rather than Customer.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        None = 0,

        [System.Runtime.Serialization.EnumMember]
        Customer = 1,

        [System.Runtime.Serialization.EnumMember]
        Employee = 2
    }

    /// <summary>
    /// A set of known follow-up types.
    /// NOTE: this enumeration must match the
    ///       reference table keys.
    /// </summary>
    [System.Runtime.Serialization.DataContract]
    public enum EnumFollowUpTypes
    {
        /// <summary>
        /// The members run from 0 to 5 in alphabetical order of name. A new type goes at 6 rather
        /// than into its sorted spot, since inserting it would move every later member away from
        /// its table key.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        AutoPayments = 0,

        [System.Runtime.Serialization.EnumMember]
        Collection = 1,

        [System.Runtime.Serialization.EnumMember]
        Dispute = 2,

        [System.Runtime.Serialization.EnumMember]
        Inquiry = 3,

        [System.Runtime.Serialization.EnumMember]
        MoveOut = 4,

        [System.Runtime.Serialization.EnumMember]
        Reservation = 5,
    }

    /// <summary>
    /// A set of known image category types.
    /// </summary>
    [System.Runtime.Serialization.DataContract]
    public enum EnumImageCategoryType
    {
        /// <summary>
        /// None at 0 is the default. Check through Vehicle are alphabetical, and a new category
        /// should follow Vehicle at 10 so that existing numbers keep their meaning.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        None = 0,
        
        [System.Runtime.Serialization.EnumMember]
        Check = 1,
        
        [System.Runtime.Serialization.EnumMember]
        Fingerprint = 2,
        
        [System.Runtime.Serialization.EnumMember]
        Icon = 3,        

        [System.Runtime.Serialization.EnumMember]
        IdCard = 4,
        
        [System.Runtime.Serialization.EnumMember]
        Other = 5,
        
        [System.Runtime.Serialization.EnumMember]
        Person = 6,
        
        [System.Runtime.Serialization.EnumMember]
        Property = 7,
        
        [System.Runtime.Serialization.EnumMember]
        Signature = 8,
                
        [System.Runtime.Serialization.EnumMember]
        Vehicle = 9
    }

    /// <summary>
    /// A set of known image formats.
    /// </summary>
    [System.Runtime.Serialization.DataContract]
    public enum EnumImageFormatTypes
    {
        /// <summary>
        /// These names are lower case, and with no explicit EnumMember value they are serialized
        /// exactly as written, for example "jpeg". Enum.Parse on "JPEG" needs its ignoreCase
        /// argument to find the member.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        None = 0,
        
        [System.Runtime.Serialization.EnumMember]
        bmp = 1,
        
        [System.Runtime.Serialization.EnumMember]
        gif = 2,
        
        [System.Runtime.Serialization.EnumMember]
        jpeg = 3,
        
        [System.Runtime.Serialization.EnumMember]
        png = 4,

        [System.Runtime.Serialization.EnumMember]
        tiff = 5,
        
        [System.Runtime.Serialization.EnumMember]
        wmf = 6
    }

    /// <summary>
    /// A set of known item status types.
    /// </summary>
    [System.Runtime.Serialization.DataContract]
    public enum EnumItemStatusTypes
    {
        /// <summary>
        /// Active at 0 means an unset status reads as Active.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        Active = 0,

        [System.Runtime.Serialization.EnumMember]
        Inactive = 1,
    }

    /// <summary>
    /// A set of known location types.
    /// </summary>
    [System.Runtime.Serialization.DataContract]
    public enum EnumLocationTypes
    {
        /// <summary>
        /// Facility at 0 is the default location type.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        Facility = 0,

        [System.Runtime.Serialization.EnumMember]
        Corporate = 1,

        [System.Runtime.Serialization.EnumMember]
        CallCenter = 2,

        [System.Runtime.Serialization.EnumMember]
        Other = 3
    }

    /// <summary>
    /// A set of known markets types.
    /// </summary>
    [System.Runtime.Serialization.DataContract]
    public enum EnumMarketType
    {
        /// <summary>
        /// Source at 0 is the default. The three members are single choices, not combinable bits.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        Source = 0,

        [System.Runtime.Serialization.EnumMember]
        Category = 1,

        [System.Runtime.Serialization.EnumMember]
        Reason = 2,
    }

    /// <summary>
    /// A set of known merge types.
    /// </summary>
    [System.Runtime.Serialization.DataContract]
    public enum EnumMergeType
    {
        /// <summary>
        /// Image at 0 is the default merge type, so an unset field reads as Image rather than Text.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        Image = 0,

        [System.Runtime.Serialization.EnumMember]
        Text = 1,        
    }

    /// <summary>
    /// A set of known milatary active statuses.
    /// </summary>
    [System.Runtime.Serialization.DataContract]
    public enum EnumMilitaryActiveStatuses
    {
        /// <summary>
        /// None = 0 means no military status. Retired, Reserves and Active are single choices, not
        /// bits.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        None = 0,
        
        [System.Runtime.Serialization.EnumMember]
        Retired = 1,
        
        [System.Runtime.Serialization.EnumMember]
        Reserves = 2,
        
        [System.Runtime.Serialization.EnumMember]
        Active = 3
    }

    /// <summary>
    /// A set of known motor types.
    /// </summary>
    [System.Runtime.Serialization.DataContract]
    public enum EnumMotorTypes
    {
        /// <summary>
        /// None at 0 is the default. VehicleInfoWrapper exposes this type as MotorType, mapped to
        /// its 'MotorType' field.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        None = 0,
        
        [System.Runtime.Serialization.EnumMember]
        Inboard = 1,
        
        [System.Runtime.Serialization.EnumMember]
        OutBoard = 2,
        
        [System.Runtime.Serialization.EnumMember]
        InboardOutboard = 3
    }

    /// <summary>
    /// A set of known phone types.
    /// </summary>
    [System.Runtime.Serialization.DataContract]
    public enum EnumPhoneTypes
    {
        /// <summary>
        /// Cell sits at 0, so an unset phone type reads as Cell, not as Primary, which is 4. The
        /// members are alphabetical, so new ones belong after Work at 7.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        Cell = 0,

        [System.Runtime.Serialization.EnumMember]
        Fax = 1,

        [System.Runtime.Serialization.EnumMember]
        Home = 2,

        [System.Runtime.Serialization.EnumMember]
        Other = 3,

        [System.Runtime.Serialization.EnumMember]
        Primary = 4,

        [System.Runtime.Serialization.EnumMember]
        Secondary = 5,

        [System.Runtime.Serialization.EnumMember]
        Work = 6
    }

    /// <summary>
    /// A set of known program types.
    /// </summary>
    [System.Runtime.Serialization.DataContract]
    public enum EnumProgramTypes
    {
        /// <summary>
        /// The first member, at 0, is what an unassigned program type holds.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        StorageCommander = 0,

        [System.Runtime.Serialization.EnumMember]
        ConfigurationManager = 1
    }

    /// <summary>
    /// A set of known prorate types.
    /// </summary>
    [System.Runtime.Serialization.DataContract]
    public enum EnumProrateTypes
    {
        /// <summary>
        /// MonthlyActual at 0 is the prorate type that an unset field holds.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        MonthlyActual = 0,

        [System.Runtime.Serialization.EnumMember]
        Monthly30 = 1,
        
        [System.Runtime.Serialization.EnumMember]
        Yearly365 = 2
    }

    /// <summary>
    /// A set of known recurring types.
    /// </summary>
    [System.Runtime.Serialization.DataContract]
    public enum EnumRecurringTypes
    {
        /// <summary>
        /// OneTime at 0 means an unset recurrence reads as OneTime, and the repeating kinds start
        /// at Daily = 1.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        OneTime = 0,

        [System.Runtime.Serialization.EnumMember]
        Daily = 1,

        [System.Runtime.Serialization.EnumMember]
        Weekly = 2,

        [System.Runtime.Serialization.EnumMember]
        BiWeekly = 3,

        [System.Runtime.Serialization.EnumMember]
        Monthly = 4,

        [System.Runtime.Serialization.EnumMember]
        Yearly = 5,
    }

    /// <summary>
    /// A set of known to-do categories.
    /// </summary>
    [System.Runtime.Serialization.DataContract]
    public enum EnumToDoCategory
    {
        /// <summary>
        /// The members run from 0 to 5 in alphabetical order of name, so a new category should go
        /// after Reservations at 6 to keep existing numbers.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        Auction = 0,

        [System.Runtime.Serialization.EnumMember]
        ChangeOverlock = 1,

        [System.Runtime.Serialization.EnumMember]
        Dirty = 2,

        [System.Runtime.Serialization.EnumMember]
        FollowUp = 3,

        [System.Runtime.Serialization.EnumMember]
        Reminder = 4,

        [System.Runtime.Serialization.EnumMember]
        Reservations = 5
    }
    
    /// <summary>
    /// A set of known Unit Conditions.
    /// </summary>
	[System.Runtime.Serialization.DataContract]
	public enum EnumUnitConditions
	{
        /// <summary>
        /// Construction at 0, not Ready (3), is what an unset unit condition holds.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        Construction = 0,

        [System.Runtime.Serialization.EnumMember]
        Damaged = 1,

        [System.Runtime.Serialization.EnumMember]
        Dirty = 2,

        [System.Runtime.Serialization.EnumMember]
        Ready = 3,

        [System.Runtime.Serialization.EnumMember]
        New = 4
    }
    
    /// <summary>
    /// A set of known Unit Statuses.
    /// </summary>
	[System.Runtime.Serialization.DataContract]
	public enum EnumUnitStatus
	{
        /// <summary>
        /// Unavailable at 0 means a unit reads as Unavailable until a status is assigned. Available
        /// is 2.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        Unavailable = 0,

        [System.Runtime.Serialization.EnumMember]
        Company = 1,

        [System.Runtime.Serialization.EnumMember]
        Available = 2,

        [System.Runtime.Serialization.EnumMember]
        Reserved = 3,

        [System.Runtime.Serialization.EnumMember]
        Rented = 4,

        [System.Runtime.Serialization.EnumMember]
        OnHold = 5,
    }

    /// <summary>
    /// A set of known vehicle types.
    /// </summary>
    [System.Runtime.Serialization.DataContract]
    public enum EnumVehicleTypes
    {
        /// <summary>
        /// Automobile at 0 is the default, and the members run alphabetically to Trailer at 5.
        /// VehicleInfoWrapper exposes this type as VehicleType, mapped to its 'VehType' field.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        Automobile = 0,
        
        [System.Runtime.Serialization.EnumMember]
        Boat = 1,
        
        [System.Runtime.Serialization.EnumMember]
        Motorcycle = 2,
        
        [System.Runtime.Serialization.EnumMember]
        Other = 3,
        
        [System.Runtime.Serialization.EnumMember]
        RV = 4,
        
        [System.Runtime.Serialization.EnumMember]
        Trailer = 5,
    }
}
