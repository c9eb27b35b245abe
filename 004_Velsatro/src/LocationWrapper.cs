using System;
using Velsatro.Financial.Processing;

namespace Velsatro
{
    /// <summary>
    /// Maps a _Location onto the Location table; each Velsatro attribute names the column a property
    /// reads from and writes to.
    /// </summary>
    [Serializable]
	public class LocationWrapper : BaseWrapper
	{
		#region Property Accessors

		/// <summary>
		/// Gets or sets the current shadowed Location object.
		/// </summary>
        /// <value>An _Location object.</value>        
		public _Location Core
		{
			// Core is never null after construction, but assigning null here makes every accessor
			// throw.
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
		/// Gets or sets the ActiveStart property of the current _Location.
		/// </summary>
		/// <remarks>This property is mapped to the database column ActiveStart which is of type DATETIME.</remarks>
        /// <returns>ActiveStart</returns>
		[Velsatro("ActiveStart")]		
		public DateTime ActiveStart { get { return _core.ActiveStart; } set { _core.ActiveStart = value; } }

		/// <summary>
		/// Gets or sets the ActiveEnd property of the current _Location.
		/// </summary>
		/// <remarks>This property is mapped to the database column ActiveEnd which is of type DATETIME.</remarks>
        /// <returns>ActiveEnd</returns>
		[Velsatro("ActiveEnd")]		
		public DateTime ActiveEnd { get { return _core.ActiveEnd; } set { _core.ActiveEnd = value; } }

		/// <summary>
		/// Gets or sets the LocationId property of the current _Location.
		/// </summary>
		/// <remarks>This property is mapped to the database column LocationID which is of type UNIQUEIDENTIFIER.</remarks>
        /// <returns>LocationId</returns>
		[Velsatro("LocationID", IsPrimaryKey = true)]		
		public Guid LocationId { get { return _core.LocationId; } set { _core.LocationId = value; } }

		/// <summary>
		/// Gets or sets the EntityId property of the current _Location.
		/// </summary>
		/// <remarks>This property is mapped to the database column EntityID which is of type UNIQUEIDENTIFIER.</remarks>
        /// <returns>EntityId</returns>
		[Velsatro("EntityID")]		
		public Guid EntityId { get { return _core.EntityId; } set { _core.EntityId = value; } }

		/// <summary>
		/// Gets or sets the InsuranceVendorID property of the current _Location.
		/// </summary>
		/// <remarks>This property is mapped to the database column InsuranceVendorID which is of type UNIQUEIDENTIFIER.</remarks>
        /// <returns>InsuranceVendorID</returns>
		[Velsatro("InsuranceVendorID")]
		public Guid InsuranceVendorID { get { return _core.InsuranceVendorID; } set { _core.InsuranceVendorID = value; } }

		/// <summary>
		/// Gets or sets the InsuranceContractID property of the current _Location.
		/// </summary>
		/// <remarks>This property is mapped to the database column InsuranceContractID which is of type UNIQUEIDENTIFIER.</remarks>
        /// <returns>InsuranceContractID</returns>
		[Velsatro("InsuranceContractID")]
		public Guid InsuranceContractID { get { return _core.InsuranceContractID; } set { _core.InsuranceContractID = value; } }

		/// <summary>
		/// Gets or sets the NSFNoticeId property of the current _Location.
		/// </summary>
		/// <remarks>This property is mapped to the database column NSFNoticeID which is of type UNIQUEIDENTIFIER.</remarks>
        /// <returns>NSFNoticeId</returns>
		[Velsatro("NSFNoticeID")]		
		public Guid NSFNoticeId { get { return _core.NSFNoticeId; } set { _core.NSFNoticeId = value; } }

		/// <summary>
        /// Gets or sets the location info of the current _Location.
        /// </summary> 
        /// <returns>LocationInfo</returns>
        public _Entity LocationInfo { get { return _core.LocationInfo; } set { _core.LocationInfo = value; } }

		/// <summary>
		/// Gets or sets the Type property of the current _Location.
		/// </summary>
		/// <remarks>This property is mapped to the database column LocationType which is of type INT.</remarks>
        /// <returns>Type</returns>
		[Velsatro("LocationType")]		
		public EnumLocationTypes Type { get { return _core.Type; } set { _core.Type = value; } }

		 /// <summary>
		/// Gets or sets the SMTP property of the current _Location.
		/// </summary>
		/// <remarks>This property is mapped to the database column SMTP which is of type NVARCHAR.</remarks>
        /// <returns>SMTP</returns>
		[Velsatro("SMTP")]		
		public string SMTP { get { return _core.SMTP; } set { _core.SMTP = value; } }

		 /// <summary>
		/// Gets or sets the Login property of the current _Location.
		/// </summary>
		/// <remarks>This property is mapped to the database column Login which is of type NVARCHAR.</remarks>
        /// <returns>Login</returns>
		[Velsatro("Login")]		
		public string LoginId { get { return _core.LoginId; } set { _core.LoginId = value; } }

		 /// <summary>
		/// Gets or sets the LoginPwd property of the current _Location.
		/// </summary>
		/// <remarks>This property is mapped to the database column LoginPwd which is of type NVARCHAR.</remarks>
        /// <returns>LoginPwd</returns>
		[Velsatro("LoginPwd")]		
		public string LoginPwd { get { return _core.LoginPwd; } set { _core.LoginPwd = value; } }

		 /// <summary>
		/// Gets or sets the SupportEmail property of the current _Location.
		/// </summary>
		/// <remarks>This property is mapped to the database column SupportEmail which is of type NVARCHAR.</remarks>
        /// <returns>SupportEmail</returns>
		[Velsatro("SupportEmail")]		
		public string SupportEmail { get { return _core.SupportEmail; } set { _core.SupportEmail = value; } }

		/// <summary>
		/// Gets or sets the UseSSL property of the current _Location.
		/// </summary>
		/// <remarks>This property is mapped to the database column UseSSL which is of type BIT.</remarks>
        /// <returns>UseSSL</returns>
		[Velsatro("UseSSL")]		
		public bool UseSSL { get { return _core.UseSSL; } set { _core.UseSSL = value; } }

		/// <summary>
		/// Gets or sets the UseLogin property of the current _Location.
		/// </summary>
		/// <remarks>This property is mapped to the database column UseLogin which is of type BIT.</remarks>
        /// <returns>UseLogin</returns>
		[Velsatro("UseLogin")]		
		public bool UseLogin { get { return _core.UseLogin; } set { _core.UseLogin = value; } }

		/// <summary>
		/// Gets or sets the Round property of the current _Location.
		/// </summary>
		/// <remarks>This property is mapped to the database column Round which is of type BIT.</remarks>
        /// <returns>Round</returns>
		[Velsatro("Round")]		
		public bool Round { get { return _core.Round; } set { _core.Round = value; } }

		/// <summary>
		/// Gets or sets the RoundTo property of the current _Location.
		/// </summary>
		/// <remarks>This property is mapped to the database column RoundTo which is of type MONEY.</remarks>
        /// <returns>RoundTo</returns>
		[Velsatro("RoundTo")]		
		public decimal RoundTo { get { return _core.RoundTo; } set { _core.RoundTo = value; } }

		/// <summary>
		/// Gets or sets the EnableWaiveProrate property of the current _Location.
		/// </summary>
		/// <remarks>This property is mapped to the database column EnableWaivePro which is of type BIT.</remarks>
        /// <returns>EnableWaiveProrate</returns>
		[Velsatro("EnableWaivePro")]		
		public bool EnableWaiveProrate { get { return _core.EnableWaiveProrate; } set { _core.EnableWaiveProrate = value; } }

		/// <summary>
		/// Gets or sets the ProrateType property of the current _Location.
		/// </summary>
		/// <remarks>This property is mapped to the database column ProrateType which is of type INT.</remarks>
        /// <returns>ProrateType</returns>
		[Velsatro("ProrateType")]		
		public EnumProrateTypes ProrateType { get { return _core.ProrateType; } set { _core.ProrateType = value; } }

		/// <summary>
		/// Gets or sets the PTDForPartialPay property of the current _Location.
		/// </summary>
		/// <remarks>This property is mapped to the database column PTDPartial which is of type BIT.</remarks>
        /// <returns>PTDForPartialPay</returns>
		[Velsatro("PTDPartial")]		
		public bool PTDForPartialPay { get { return _core.PTDForPartialPay; } set { _core.PTDForPartialPay = value; } }

		/// <summary>
		/// Gets or sets the PTDWhenRentBalance property of the current _Location.
		/// </summary>
		/// <remarks>This property is mapped to the database column PTDBalance which is of type BIT.</remarks>
        /// <returns>PTDWhenRentBalance</returns>
		[Velsatro("PTDBalance")]		
		public bool PTDWhenRentBalance { get { return _core.PTDWhenRentBalance; } set { _core.PTDWhenRentBalance = value; } }

		 /// <summary>
		/// Gets or sets the CheckingAccount property of the current _Location.
		/// </summary>
		/// <remarks>This property is mapped to the database column CheckAccount which is of type NVARCHAR.</remarks>
        /// <returns>CheckingAccount</returns>
		[Velsatro("CheckAccount")]		
		public string CheckingAccount { get { return _core.CheckingAccount; } set { _core.CheckingAccount = value; } }

		 /// <summary>
		/// Gets or sets the PPIToken property of the current _Location.
		/// </summary>
		/// <remarks>This property is mapped to the database column CCToken which is of type NVARCHAR.</remarks>
        /// <returns>PPIToken</returns>
		[Velsatro("CCToken")]		
		public string PPIToken { get { return _core.PPIToken; } set { _core.PPIToken = value; } }

		/// <summary>
		/// Gets or sets the AutoCodeType property of the current _Location.
		/// </summary>
		/// <remarks>This property is mapped to the database column AutoCodeType which is of type INT.</remarks>
        /// <returns>AutoCodeType</returns>
		[Velsatro("AutoCodeType")]		
		public EnumAutoCodeTypes AutoCodeType { get { return _core.AutoCodeType; } set { _core.AutoCodeType = value; } }

		/// <summary>
		/// Gets or sets the ACHCapable property of the current _Location.
		/// </summary>
		/// <remarks>This property is mapped to the database column ACH which is of type BIT.</remarks>
        /// <returns>ACHCapable</returns>
		[Velsatro("ACH")]		
		public bool ACHCapable { get { return _core.ACHCapable; } set { _core.ACHCapable = value; } }

		/// <summary>
		/// Gets or sets the BillingPlanId property of the current _Location.
		/// </summary>
		/// <remarks>This property is mapped to the database column BillingPlanID which is of type UNIQUEIDENTIFIER.</remarks>
        /// <returns>BillingPlanId</returns>
		[Velsatro("BillingPlanID")]		
		public Guid BillingPlanId { get { return _core.BillingPlanId; } set { _core.BillingPlanId = value; } }

		/// <summary>
		/// Gets or sets the ReservationPlanId property of the current _Location.
		/// </summary>
		/// <remarks>This property is mapped to the database column ReservationPlanID which is of type UNIQUEIDENTIFIER.</remarks>
        /// <returns>ReservationPlanId</returns>
		[Velsatro("ReservationPlanID")]		
		public Guid ReservationPlanId { get { return _core.ReservationPlanId; } set { _core.ReservationPlanId = value; } }

		/// <summary>
		/// Gets or sets the RecieptId property of the current _Location.
		/// </summary>
		/// <remarks>This property is mapped to the database column RecieptID which is of type UNIQUEIDENTIFIER.</remarks>
        /// <returns>RecieptId</returns>
		[Velsatro("RecieptID")]		
		public Guid RecieptId { get { return _core.RecieptId; } set { _core.RecieptId = value; } }

		/// <summary>
		/// Gets or sets the RequireMIConfirmation property of the current _Location.
		/// </summary>
		/// <remarks>This property is mapped to the database column CustomerConfirm which is of type BIT.</remarks>
        /// <returns>RequireMIConfirmation</returns>
		[Velsatro("CustomerConfirm")]		
		public bool RequireMIConfirmation { get { return _core.RequireMIConfirmation; } set { _core.RequireMIConfirmation = value; } }

		/// <summary>
		/// Gets or sets the CreditCCOnReverse property of the current _Location.
		/// </summary>
		/// <remarks>This property is mapped to the database column CCVoid which is of type BIT.</remarks>
        /// <returns>CreditCCOnReverse</returns>
		[Velsatro("CCVoid")]		
		public bool CreditCCOnReverse { get { return _core.CreditCCOnReverse; } set { _core.CreditCCOnReverse = value; } }

		/// <summary>
		/// Gets or sets the OccupancyGoal property of the current _Location.
		/// </summary>
		/// <remarks>This property is mapped to the database column OccupancyGoal which is of type DECIMAL.</remarks>
        /// <returns>OccupancyGoal</returns>
		[Velsatro("OccupancyGoal")]		
		public decimal OccupancyGoal { get { return _core.OccupancyGoal; } set { _core.OccupancyGoal = value; } }

		/// <summary>
		/// Gets or sets the InsuranceGoal property of the current _Location.
		/// </summary>
		/// <remarks>This property is mapped to the database column InsuranceGoal which is of type DECIMAL.</remarks>
        /// <returns>InsuranceGoal</returns>
		[Velsatro("InsuranceGoal")]		
		public decimal InsuranceGoal { get { return _core.InsuranceGoal; } set { _core.InsuranceGoal = value; } }

		/// <summary>
		/// Gets or sets the EnableCash property of the current _Location.
		/// </summary>
		/// <remarks>This property is mapped to the database column EnableCA which is of type BIT.</remarks>
        /// <returns>EnableCash</returns>
		[Velsatro("EnableCA")]		
		public bool EnableCash { get { return _core.EnableCash; } set { _core.EnableCash = value; } }

		/// <summary>
		/// Gets or sets the EnableChecks property of the current _Location.
		/// </summary>
		/// <remarks>This property is mapped to the database column EnableCH which is of type BIT.</remarks>
        /// <returns>EnableChecks</returns>
		[Velsatro("EnableCH")]		
		public bool EnableChecks { get { return _core.EnableChecks; } set { _core.EnableChecks = value; } }

		/// <summary>
		/// Gets or sets the EnableChecksMerchandiseOnly property of the current _Location.
		/// </summary>
		/// <remarks>This property is mapped to the database column EnableCHMerch which is of type BIT.</remarks>
        /// <returns>EnableChecksMerchandiseOnly</returns>
		[Velsatro("EnableCHMerch")]		
		public bool EnableChecksMerchandiseOnly { get { return _core.EnableChecksMerchandiseOnly; } set { _core.EnableChecksMerchandiseOnly = value; } }

		/// <summary>
		/// Gets or sets the EnableCreditCards property of the current _Location.
		/// </summary>
		/// <remarks>This property is mapped to the database column EnableCC which is of type BIT.</remarks>
        /// <returns>EnableCreditCards</returns>
		[Velsatro("EnableCC")]		
		public bool EnableCreditCards { get { return _core.EnableCreditCards; } set { _core.EnableCreditCards = value; } }

		/// <summary>
		/// Gets or sets the EnableDebitCards property of the current _Location.
		/// </summary>
		/// <remarks>This property is mapped to the database column EnableDB which is of type BIT.</remarks>
        /// <returns>EnableDebitCards</returns>
		[Velsatro("EnableDB")]		
		public bool EnableDebitCards { get { return _core.EnableDebitCards; } set { _core.EnableDebitCards = value; } }

		/// <summary>
		/// Gets or sets the Latitude property of the current _Location.
		/// </summary>
		/// <remarks>This property is mapped to the database column Latitude which is of type DECIMAL.</remarks>
        /// <returns>Latitude</returns>
		[Velsatro("Latitude")]		
		public decimal Latitude { get { return _core.Latitude; } set { _core.Latitude = value; } }

		/// <summary>
		/// Gets or sets the Longitude property of the current _Location.
		/// </summary>
		/// <remarks>This property is mapped to the database column Longitude which is of type DECIMAL.</remarks>
        /// <returns>Longitude</returns>
		[Velsatro("Longitude")]		
		public decimal Longitude { get { return _core.Longitude; } set { _core.Longitude = value; } }

		/// <summary>
		/// Gets or sets the TimeZoneOffset property of the current _Location.
		/// </summary>
		/// <remarks>This property is mapped to the database column TZOffset which is of type INT.</remarks>
        /// <returns>TimeZoneOffset</returns>
		[Velsatro("TZOffset")]		
		public GMTOffset TimeZoneOffset { get { return _core.TimeZoneOffset; } set { _core.TimeZoneOffset = value; } }

		/// <summary>
		/// Gets or sets the LastEOD property of the current _Location.
		/// </summary>
		/// <remarks>This property is mapped to the database column LastEOD which is of type DATETIME.</remarks>
        /// <returns>LastEOD</returns>
		[Velsatro("LastEOD")]		
		public DateTime LastEOD { get { return _core.LastEOD; } set { _core.LastEOD = value; } }

		/// <summary>
		/// Gets or sets the NoPrintSunday property of the current _Location.
		/// </summary>
		/// <remarks>This property is mapped to the database column NPSunday which is of type BIT.</remarks>
        /// <returns>NoPrintSunday</returns>
		[Velsatro("NPSunday")]		
		public bool NoPrintSunday { get { return _core.NoPrintSunday; } set { _core.NoPrintSunday = value; } }

		/// <summary>
		/// Gets or sets the NoPrintMonday property of the current _Location.
		/// </summary>
		/// <remarks>This property is mapped to the database column NPMonday which is of type BIT.</remarks>
        /// <returns>NoPrintMonday</returns>
		[Velsatro("NPMonday")]		
		public bool NoPrintMonday { get { return _core.NoPrintMonday; } set { _core.NoPrintMonday = value; } }

		/// <summary>
		/// Gets or sets the NoPrintTuesday property of the current _Location.
		/// </summary>
		/// <remarks>This property is mapped to the database column NPTuesday which is of type BIT.</remarks>
        /// <returns>NoPrintTuesday</returns>
		[Velsatro("NPTuesday")]		
		public bool NoPrintTuesday { get { return _core.NoPrintTuesday; } set { _core.NoPrintTuesday = value; } }

		/// <summary>
		/// Gets or sets the NoPrintWednesday property of the current _Location.
		/// </summary>
		/// <remarks>This property is mapped to the database column NPWednesday which is of type BIT.</remarks>
        /// <returns>NoPrintWednesday</returns>
		[Velsatro("NPWednesday")]		
		public bool NoPrintWednesday { get { return _core.NoPrintWednesday; } set { _core.NoPrintWednesday = value; } }

		/// <summary>
		/// Gets or sets the NoPrintThursday property of the current _Location.
		/// </summary>
		/// <remarks>This property is mapped to the database column NPThursday which is of type BIT.</remarks>
        /// <returns>NoPrintThursday</returns>
		[Velsatro("NPThursday")]		
		public bool NoPrintThursday { get { return _core.NoPrintThursday; } set { _core.NoPrintThursday = value; } }

		/// <summary>
		/// Gets or sets the NoPrintFriday property of the current _Location.
		/// </summary>
		/// <remarks>This property is mapped to the database column NPFriday which is of type BIT.</remarks>
        /// <returns>NoPrintFriday</returns>
		[Velsatro("NPFriday")]		
		public bool NoPrintFriday { get { return _core.NoPrintFriday; } set { _core.NoPrintFriday = value; } }

		/// <summary>
		/// Gets or sets the NoPrintSaturday property of the current _Location.
		/// </summary>
		/// <remarks>This property is mapped to the database column NPSaturday which is of type BIT.</remarks>
        /// <returns>NoPrintSaturday</returns>
		[Velsatro("NPSaturday")]		
		public bool NoPrintSaturday { get { return _core.NoPrintSaturday; } set { _core.NoPrintSaturday = value; } }

		/// <summary>
		/// Gets or sets the AutoPrintNotices property of the current _Location.
		/// </summary>
		/// <remarks>This property is mapped to the database column AutoPrintNotices which is of type BIT.</remarks>
        /// <returns>AutoPrintNotices</returns>
		[Velsatro("AutoPrintNotices")]		
		public bool AutoPrintNotices { get { return _core.AutoPrintNotices; } set { _core.AutoPrintNotices = value; } }

		/// <summary>
		/// Gets or sets the EmailNotification property of the current _Location.
		/// </summary>
		/// <remarks>This property is mapped to the database column EmailNotification which is of type INT.</remarks>
        /// <returns>EmailNotification</returns>
		[Velsatro("EmailNotification")]		
		public int EmailNotification { get { return _core.EmailNotification; } set { _core.EmailNotification = value; } }

		/// <summary>
		/// Gets or sets the EmailPort property of the current _Location.
		/// </summary>
		/// <remarks>This property is mapped to the database column EmailPort which is of type SMALLINT.</remarks>
        /// <returns>EmailPort</returns>
		[Velsatro("EmailPort")]		
		public short EmailPort { get { return _core.EmailPort; } set { _core.EmailPort = value; } }

		 /// <summary>
		/// Gets or sets the EmailReplyTo property of the current _Location.
		/// </summary>
		/// <remarks>This property is mapped to the database column EmailReplyTo which is of type NVARCHAR.</remarks>
        /// <returns>EmailReplyTo</returns>
		[Velsatro("EmailReplyTo")]		
		public string EmailReplyTo { get { return _core.EmailReplyTo; } set { _core.EmailReplyTo = value; } }

		/// <summary>
		/// Gets or sets the AutoProcessPayments property of the current _Location.
		/// </summary>
		/// <remarks>This property is mapped to the database column AutoProcessPay which is of type BIT.</remarks>
        /// <returns>AutoProcessPayments</returns>
		[Velsatro("AutoProcessPay")]		
		public bool AutoProcessPayments { get { return _core.AutoProcessPayments; } set { _core.AutoProcessPayments = value; } }

		 /// <summary>
		/// Gets or sets the DefaultCulture property of the current _Location.
		/// </summary>
		/// <remarks>This property is mapped to the database column DefCulture which is of type NVARCHAR.</remarks>
        /// <returns>DefaultCulture</returns>
		[Velsatro("DefCulture")]		
		public string DefaultCulture { get { return _core.DefaultCulture; } set { _core.DefaultCulture = value; } }

		 /// <summary>
		/// Gets or sets the DefaultTimeZone property of the current _Location.
		/// </summary>
		/// <remarks>This property is mapped to the database column DefTimeZone which is of type NVARCHAR.</remarks>
        /// <returns>DefaultTimeZone</returns>
		[Velsatro("DefTimeZone")]		
		public string DefaultTimeZone { get { return _core.DefaultTimeZone; } set { _core.DefaultTimeZone = value; } }

		/// <summary>
		/// Gets or sets the AfterEODTransactions property of the current _Location.
		/// </summary>
		/// <remarks>This property is mapped to the database column AfterEOD which is of type BIT.</remarks>
        /// <returns>AfterEODTransactions</returns>
		[Velsatro("AfterEOD")]		
		public bool AfterEODTransactions { get { return _core.AfterEODTransactions; } set { _core.AfterEODTransactions = value; } }

		 /// <summary>
		/// Gets or sets the BlueMoonSerialNumber property of the current _Location.
		/// </summary>
		/// <remarks>This property is mapped to the database column BMSerialNumber which is of type NVARCHAR.</remarks>
        /// <returns>BlueMoonSerialNumber</returns>
		[Velsatro("BMSerialNumber")]		
		public string BlueMoonSerialNumber { get { return _core.BlueMoonSerialNumber; } set { _core.BlueMoonSerialNumber = value; } }

		/// <summary>
		/// Gets or sets the UseBlueMoon property of the current _Location.
		/// </summary>
		/// <remarks>This property is mapped to the database column UseBlueMoon which is of type BIT.</remarks>
        /// <returns>UseBlueMoon</returns>
		[Velsatro("UseBlueMoon")]		
		public bool UseBlueMoon { get { return _core.UseBlueMoon; } set { _core.UseBlueMoon = value; } }

		/// <summary>
		/// Gets or sets the UseMultiUnitStatements property of the current _Location.
		/// </summary>
		/// <remarks>This property is mapped to the database column UseMultiUnitState which is of type BIT.</remarks>
        /// <returns>UseMultiUnitStatements</returns>
		[Velsatro("UseMultiUnitState")]		
		public bool UseMultiUnitStatements { get { return _core.UseMultiUnitStatements; } set { _core.UseMultiUnitStatements = value; } }

		/// <summary>
		/// Gets or sets the UseAlternativeInsuranceName property of the current _Location.
		/// </summary>
		/// <remarks>This property is mapped to the database column UseAltInsurName which is of type BIT.</remarks>
        /// <returns>UseAlternativeInsuranceName</returns>
		[Velsatro("UseAltInsurName")]		
		public bool UseAlternativeInsuranceName { get { return _core.UseAlternativeInsuranceName; } set { _core.UseAlternativeInsuranceName = value; } }

		 /// <summary>
		/// Gets or sets the AlternativeInsuranceName property of the current _Location.
		/// </summary>
		/// <remarks>This property is mapped to the database column AlternateInsurName which is of type NCHAR.</remarks>
        /// <returns>AlternativeInsuranceName</returns>
		[Velsatro("AlternateInsurName")]		
		public string AlternativeInsuranceName { get { return _core.AlternativeInsuranceName; } set { _core.AlternativeInsuranceName = value; } }

		 /// <summary>
		/// Gets or sets the ProcessorCustomerId property of the current _Location.
		/// </summary>
		/// <remarks>This property is mapped to the database column ProcCID which is of type NVARCHAR.</remarks>
        /// <returns>ProcessorCustomerId</returns>
		[Velsatro("ProcCID")]		
		public string ProcessorCustomerId { get { return _core.ProcessorCustomerId; } set { _core.ProcessorCustomerId = value; } }

		 /// <summary>
		/// Gets or sets the ProcessorPassword property of the current _Location.
		/// </summary>
		/// <remarks>This property is mapped to the database column ProcPwd which is of type NVARCHAR.</remarks>
        /// <returns>ProcessorPassword</returns>
		[Velsatro("ProcPwd")]		
		public string ProcessorPassword { get { return _core.ProcessorPassword; } set { _core.ProcessorPassword = value; } }

		/// <summary>
		/// Gets or sets the ProcessorType property of the current _Location.
		/// </summary>
		/// <remarks>This property is mapped to the database column ProcessorType which is of type INT.</remarks>
        /// <returns>ProcessorType</returns>
		[Velsatro("ProcessorType")]		
		public EnumProcessorTypes ProcessorType { get { return _core.ProcessorType; } set { _core.ProcessorType = value; } }


	    /// <summary>
	    /// The column holds an int, so this property casts to and from the enum; any int is
	    /// accepted, even one outside the enum's defined values.
	    /// </summary>
	    [Velsatro("AdditionalLogin")]
	    public int AdditionalLoginId
	    {
            get { return (int)_core.AdditionalLogins; }
	        set { _core.AdditionalLogins = (EnumAdditionalLogins)value; }
	    }

	    /// <summary>
	    /// The same value as AdditionalLoginId, typed as the enum and without a column mapping, so
	    /// it is not persisted on its own.
	    /// </summary>
	    public EnumAdditionalLogins AdditionalLogins
	    {
            get { return _core.AdditionalLogins; }
            set { _core.AdditionalLogins = value; }
	    }

	    [Velsatro("LocationCode")]
		public string LocationCode { get { return _core.LocationCode; } set { _core.LocationCode = value; } }

		 /// <summary>
		/// Gets or sets the ProcessorDeviceID property of the current _Location.
		/// </summary>
		/// <remarks>This property is mapped to the database column ProcDeviceID which is of type NVARCHAR.</remarks>
        /// <returns>ProcessorDeviceID</returns>
		[Velsatro("ProcDeviceID")]		
		public string DeviceID { get { return _core.ProcessorDeviceID; } set { _core.ProcessorDeviceID = value; } }
				
		#endregion

		private _Location _core;
        
        /// <summary>
        /// The default constructor starts with a blank _Location, so IsEmpty on a new wrapper
        /// returns true as long as that record's defaults are empty.
        /// </summary>
        public LocationWrapper() : this( new _Location() ) {}

        public LocationWrapper( _Location l )
		{
			// A null argument is swapped for a blank record so the accessors never dereference
			// null.
			_core = l ?? new _Location();
			// Table name consumed by BaseWrapper for persistence.
			_table = "Location";
		}

		/// <summary>
		/// Checks only strings and ids. Flags, amounts and dates are ignored, so a record with only
		/// settings turned on still counts as empty. Strings are compared with ==, so a null string
		/// counts as not empty.
		/// </summary>
		public override bool IsEmpty()
		{
			return _core.CheckingAccount == String.Empty 
				&& _core.EmailReplyTo == String.Empty 
				&& EntityWrapper.IsEmpty( _core.LocationInfo) 
				&& _core.LoginId == String.Empty 
				&& _core.LoginPwd == String.Empty 
				&& _core.PPIToken == String.Empty 
				&& _core.SMTP == String.Empty 
				&& _core.SupportEmail == String.Empty
				&& _core.BillingPlanId == Guid.Empty
				&& _core.EntityId == Guid.Empty
				&& _core.InsuranceContractID == Guid.Empty
				&& _core.InsuranceVendorID == Guid.Empty
				&& _core.LocationId == Guid.Empty
				&& _core.NSFNoticeId == Guid.Empty
				&& _core.RecieptId == Guid.Empty;
		}

        /// <summary>
        /// A stricter test than the instance IsEmpty: it also requires every flag to be false and
        /// every number to be zero.
        /// </summary>
        public static bool IsEmpty( _Location l )
        {
            // A null location counts as empty, so the method returns true.
            if( l != null )
                return string.IsNullOrEmpty( string.Format( "{0}{1}{2}{3}{4}{5}{6}{7}{8}", l.CheckingAccount, l.EmailReplyTo, l.LoginId, l.LoginPwd, l.PPIToken, l.SMTP, l.SupportEmail, l.BlueMoonSerialNumber, l.AlternativeInsuranceName ) )
                    && !l.UseAlternativeInsuranceName
                    && !l.UseBlueMoon
                    && !l.UseLogin
                    && !l.UseMultiUnitStatements
                    && !l.UseSSL
				    && !l.ACHCapable
				    && !l.AfterEODTransactions
				    && !l.AutoPrintNotices
				    && !l.AutoProcessPayments
				    && !l.CreditCCOnReverse
				    && !l.EnableCash
				    && !l.EnableChecks
				    && !l.EnableChecksMerchandiseOnly
				    && !l.EnableCreditCards
				    && !l.EnableDebitCards
				    && !l.EnableWaiveProrate
				    && !l.NoPrintFriday
				    && !l.NoPrintMonday
				    && !l.NoPrintSaturday
				    && !l.NoPrintSunday
				    && !l.NoPrintThursday
				    && !l.NoPrintTuesday
				    && !l.NoPrintWednesday
				    && !l.PTDForPartialPay
				    && !l.PTDWhenRentBalance
				    && !l.RequireMIConfirmation
				    && !l.Round
				    && ( l.EmailNotification + l.EmailPort ) == 0 
				    && ( l.OccupancyGoal + l.InsuranceGoal + l.Latitude + l.Longitude + l.RoundTo ) == 0
				    && EntityWrapper.IsEmpty( l.LocationInfo)
                    && l.BillingPlanId == Guid.Empty
                    && l.EntityId == Guid.Empty
                    && l.InsuranceContractID == Guid.Empty
                    && l.InsuranceVendorID == Guid.Empty
                    && l.LocationId == Guid.Empty
                    && l.NSFNoticeId == Guid.Empty
                    && l.RecieptId == Guid.Empty  ;
            return true;
        }

		/// <summary>
		/// Localises the base dates first and then the nested entity's dates. The entity goes
		/// through a new EntityWrapper because its dates are not reached through this wrapper's
		/// mapped properties.
		/// </summary>
		public override void SetDatesToLocality(bool universal, TimeZoneInfo tz_info, bool azure)
		{
			base.SetDatesToLocality(universal, tz_info, azure);
			new EntityWrapper(_core.LocationInfo).SetDatesToLocality(universal, tz_info, azure);
		}
	}
}
