using System;
using System.Collections;
using System.Globalization;
using System.Text;

namespace Renvitix
{
	/// <summary>
	/// This class extends TransactionRequest.  It is designed to allow the user to pass in all the
	/// required values to set up for a CREDIT_CARD transaction with the Dorvelio or eTransact transaction engine. 
	/// </summary> 
	public class CreditCardRequest : TransactionRequest
	{
		public static readonly string SALE="SALE";
		public static readonly string AUTH="AUTH";
		public static readonly string CAPTURE="CAPTURE";
		public static readonly string VOID="VOID";
		public static readonly string CREDIT="CREDIT";
		public static readonly string VOID_CAPTURE="VOID_CAPTURE";
		public static readonly string VOID_AUTH="VOID_AUTH";
		public static readonly string VOID_CREDIT="VOID_CREDIT";
		public static readonly string CREATE_ORDER="CREATE_ORDER";
		public static readonly string CANCEL_ORDER="CANCEL_ORDER";
		public static readonly string CLOSE_ORDER="CLOSE_ORDER";
		public static readonly string FORCE_AUTH="FORCE_AUTH";
		public static readonly string FORCE_SALE="FORCE_SALE";
		public static readonly string ADJUSTMENT="ADJUSTMENT";
		public static readonly string QUERY_PAYMENT="QUERY_PAYMENT";
		public static readonly string QUERY_CREDIT="QUERY_CREDIT";
		public static readonly string DELETE_CUSTOMER="DELETE_CUSTOMER";
		public static readonly string BALANCE_INQUIRY = "BALANCE_INQUIRY";

		/// <summary>
		/// The codes skip 11-15; the EMV and contactless codes start at 16.
		/// </summary>
		public static readonly int TCC_DEFAULT = 0;
		public static readonly int TCC_CARDHOLDER_NOT_PRESENT_MAIL_FAX_ORDER = 1;
		public static readonly int TCC_CARDHOLDER_NOT_PRESENT_TELEPHONE_ORDER = 2;
		public static readonly int TCC_CARDHOLDER_NOT_PRESENT_INSTALLMENT = 3;
		public static readonly int TCC_CARDHOLDER_NOT_PRESENT_PAYER_AUTHENTICATION = 4;
		public static readonly int TCC_CARDHOLDER_NOT_PRESENT_SECURE_ECOMMERCE = 5;
		public static readonly int TCC_CARDHOLDER_NOT_PRESENT_RECURRING_BILLING = 6;
		public static readonly int TCC_CARDHOLDER_PRESENT_RETAIL_ORDER = 7;
		public static readonly int TCC_CARDHOLDER_PRESENT_RETAIL_ORDER_WITHOUT_SIGNATURE = 8;
		public static readonly int TCC_CARDHOLDER_PRESENT_RETAIL_ORDER_KEYED = 9;
		public static readonly int TCC_CARDHOLDER_NOT_PRESENT_PAYER_AUTHENTICATION_ATTEMPTED = 10;
		public static readonly int TCC_EMV_CHIP_AND_PIN = 16;
		public static readonly int TCC_EMV_CHIP_AND_SIGNATURE = 17;
		public static readonly int TCC_NFC_CONTACTLESS_CHIP_READ = 18;
        public static readonly int TCC_NFC_CONTACTLESS_MAGSTRIPE_READ = 19;

		public static readonly string DIRECT_MARKETING="DIRECT_MARKETING";
		public static readonly string RETAIL="RETAIL";
		public static readonly string LODGING="LODGING";
		public static readonly string RESTAURANT="RESTAURANT";

		public static readonly string CHECK="CHECK";
		public static readonly string OVERRIDE="OVERRIDE";
		public static readonly string NO_CHECK="NO_CHECK";

		private int tcc; // transaction condition code
		private string creditCardNumber="";
		private string expireMonth="";
		private string expireYear="";
		private string creditCardVerificationNumber="";
		private string ecommerceIndicator="";
		private string chargeType="";
		/// <summary>
		/// -1 means "not set". The double setter rejects negatives, so -1 can only come from this
		/// default or from passing null to the string overload. It is posted as "-1" when unset.
		/// </summary>
		private double chargeTotal=-1.0;
		private string orderId="";
		private string referenceId="";
		private string orderDescription="";
		private string orderUserId="";
		private double taxAmount=-1.0;
		private double shippingCharge=-1.0;
		private string poNumber="";
		private string cavv="";
        private string xid = "";
		private string customerIpAddress="";
		private string orderCustomerId="";
		private double stateTax=-1.0;
		private string track1="";
		private string track2="";
		private string taxExempt="";
		private string authenticationPayload ="";
		private string authenticationTransactionId="";
		/// <summary>
		/// Defaults to false; posted as success_on_authentication_inconclusive.
		/// </summary>
		private bool DoTransactionOnAuthenticationInconclusive;
		private string buyerCode="";
		private string invoiceNumber="";
		private string bankApprovalCode="";
		private string duplicateCheck="";
		private string deviceTerminalId="";
		private bool preferredServicesCustomer;

		// account and order info
		private string billFirstName="";
		private string billLastName="";
		private string billMiddleName="";
		private string billCustomerTitle="";
		private string billCompany="";
		private string billAddressOne="";
		private string billAddressTwo="";
		private string billCity="";
		private string billStateOrProvince="";
		private string billPostalCode="";
		private string billCountryCode="";
		private string billEmail="";
		private string billPhone="";
		private string billFax="";
		private string billNote="";
		private string shipFirstName="";
		private string shipLastName="";
		private string shipMiddleName="";
		private string shipCustomerTitle="";
		private string shipCompany="";
		private string shipAddressOne="";
		private string shipAddressTwo="";
		private string shipCity="";
		private string shipStateOrProvince="";
		private string shipPostalCode="";
		private string shipCountryCode="";
		private string shipEmail="";
		private string shipPhone="";
		private string shipFax="";
		private string shipNote="";
		private string folioNumber="";

		// ARC fields
		private string industry="";
		private string chargeTotalIncludesRestaurant="";
		private string chargeTotalIncludesGiftshop="";
		private string chargeTotalIncludesMinibar="";
		private string chargeTotalIncludesPhone="";
		private string chargeTotalIncludesLaundry="";
		private string chargeTotalIncludesOther="";
		private double serviceRate=-1.0;
		private int serviceStartYear=-1;
		private int serviceStartMonth=-1;
		private int serviceStartDay=-1;
		private int serviceEndYear=-1;
		private int serviceEndMonth=-1;
		private int serviceEndDay=-1;
		private string serviceNoShow="";

		// refund fields
		private string magneticSignature="";
		private string magneticSignatureStatus="";  
		private string msrDeviceSerialNumber="";
		private string msrEncryptionType="";
		private string msrKeySerialNumber="";
		private string payerIdentifier="";	
		private string span = ""; // secure primary account number
		private bool managePayerData;
		private bool partialApprovalFlag;
		private string roomNumber="";
		private string emvData="";
		private bool fullVoidFlag=false;
		/// <summary>
		/// 0 is posted when never set.
		/// </summary>
		private int catLevelIndicator=0;
		private bool fallBackFlag = false;
		private string avsRuleOverride = "";
		private string cvvRuleOverride = "";
		private string offerCapability = ""; 
		private string laneIdentifier = "";
		private bool bypassOffer = false;

		/// <summary>
		/// Creates a CreditCardRequest Object with default field values
		/// </summary>
		public CreditCardRequest() : base()
		{

		}

		public string getBillAddressOne()
		{
			return billAddressOne;
		}

		public string getBillAddressTwo()
		{
			return billAddressTwo;
		}

		public string getBillCity()
		{
			return billCity;
		}

		public string getBillCompany()
		{
			return billCompany;
		}

		public string getBillCountryCode()
		{
			return billCountryCode;
		}

		public string getBillCustomerTitle()
		{
			return billCustomerTitle;
		}

		public string getBillEmail()
		{
			return billEmail;
		}

		public string getBillFax()
		{
			return billFax;
		}

		public string getBillFirstName()
		{
			return billFirstName;
		}

		public string getBillLastName()
		{
			return billLastName;
		}

		public string getBillMiddleName()
		{
			return billMiddleName;
		}

		public string getBillNote()
		{
			return billNote;
		}

		public string getBillPhone()
		{
			return billPhone;
		}

		public string getBillPostalCode()
		{
			return billPostalCode;
		}

		public string getBillStateOrProvince()
		{
			return billStateOrProvince;
		}

		/// <summary>
		/// Returns the same field as getReferenceId; there is no separate capture reference field.
		/// </summary>
		public string getCaptureReferenceId() 
		{
			return referenceId;
		}

		/// <summary>
		/// Always returns "", whatever was passed to setCardBrand.
		/// </summary>
		public string getCardBrand() 
		{
			// no longer supported
			return "";
		}

		public double getChargeTotal()
		{
			return chargeTotal;
		}

		public string getChargeType() 
		{
			return chargeType;
		}

		public string getCreditCardNumber()
		{
			return creditCardNumber;
		}

		public string getExpireMonth()
		{
			return expireMonth;
		}

		public string getExpireYear()
		{
			return expireYear;
		}

		public string getCreditCardVerificationNumber()
		{
			return creditCardVerificationNumber;
		}

		public string getEcommerceIndicator()
		{
			return ecommerceIndicator;
		}

		public string getOrderDescription()
		{
			return orderDescription;
		}

		public string getOrderId()
		{
			return orderId;
		}

		public string getOrderUserId()
		{
			return orderUserId;
		}

		public string getShipAddressOne()
		{
			return shipAddressOne;
		}

		public string getShipAddressTwo()
		{
			return shipAddressTwo;
		}

		public string getShipCity()
		{
			return shipCity;
		}

		public string getShipCompany()
		{
			return shipCompany;
		}

		public string getShipCountryCode()
		{
			return shipCountryCode;
		}

		public string getShipCustomerTitle()
		{
			return shipCustomerTitle;
		}

		public string getShipEmail()
		{
			return shipEmail;
		}

		public string getShipFax()
		{
			return shipFax;
		}

		public string getShipFirstName()
		{
			return shipFirstName;
		}

		public string getShipLastName()
		{
			return shipLastName;
		}

		public string getShipMiddleName()
		{
			return shipMiddleName;
		}

		public string getShipNote()
		{
			return shipNote;
		}

		public string getShipPhone()
		{
			return shipPhone;
		}

		public double getShippingCharge()
		{
			return shippingCharge;
		}

		public string getShipPostalCode()
		{
			return shipPostalCode;
		}

		public string getShipStateOrProvince()
		{
			return shipStateOrProvince;
		}

		public double getTaxAmount()
		{
			return taxAmount;
		}

		public string getPurchaseOrderNumber()
		{
			return poNumber;
		}

		public int getTransactionConditionCode() 
		{
			return tcc;
		}

		public string getXid() 
		{
			return xid;
		}

		public string getCavv() 
		{
			return cavv;
		}

		public string getCustomerIpAddress() 
		{
			return customerIpAddress;
		}

		public string getOrderCustomerId() 
		{
			return orderCustomerId;
		}

		public double getStateTax() 
		{
			return stateTax;
		}

		public string getTrack1() 
		{
			return track1;
		}

		public string getTrack2() 
		{
			return track2;
		}

		public string getTaxExempt() 
		{
			return taxExempt;
		}

		public string getAuthenticationPayload()
		{
			return authenticationPayload;
		}

		public string getAuthenticationTransactionId()
		{
			return authenticationTransactionId;
		}

		public bool getDoTransactionOnAuthenticationInconclusive()
		{
			return DoTransactionOnAuthenticationInconclusive;
		}

		public bool getPreferredServicesCustomer()
		{
			return preferredServicesCustomer;
		}

		public void setDoTransactionOnAuthenticationInconclusive(bool doTransactionOnAuthenticationInconclusive)
		{
			DoTransactionOnAuthenticationInconclusive = doTransactionOnAuthenticationInconclusive;
		}

		public void setPreferredServicesCustomer(bool preferredServicesCustomer)
		{

			this.preferredServicesCustomer = preferredServicesCustomer;
		}

		/// <summary>
		/// Response parsing for this request type is done by CreditCardResponse, built from the
		/// gateway's key/value table.
		/// </summary>
		internal override TransactionResponse getTransResponseObject(Hashtable etransResponse)
		{
			return new CreditCardResponse(etransResponse);
		}

		public string getBuyerCode()
		{
			return buyerCode;
		}

		public string getInvoiceNumber()
		{
			return invoiceNumber;
		}

		public string getFolioNumber()
		{
			return folioNumber;
		}

		public string getIndustry()
		{
			return industry;
		}

		public string getChargeTotalIncludesRestaurant()
		{
			return chargeTotalIncludesRestaurant;
		}

		public string getChargeTotalIncludesGiftshop()
		{
			return chargeTotalIncludesGiftshop;
		}

		public string getChargeTotalIncludesMinibar()
		{
			return chargeTotalIncludesMinibar;
		}

		public string getChargeTotalIncludesPhone()
		{
			return chargeTotalIncludesPhone;
		}

		public string getChargeTotalIncludesLaundry()
		{
			return chargeTotalIncludesLaundry;
		}

		public string getChargeTotalIncludesOther()
		{
			return chargeTotalIncludesOther;
		}

		public double getServiceRate()
		{
			return serviceRate;
		}

		public int getServiceStartYear()
		{
			return serviceStartYear;
		}

		public int getServiceStartMonth()
		{
			return serviceStartMonth;
		}

		public int getServiceStartDay()
		{
			return serviceStartDay;
		}

		public int getServiceEndYear()
		{
			return serviceEndYear;
		}

		public int getServiceEndMonth()
		{
			return serviceEndMonth;
		}

		public int getServiceEndDay()
		{
			return serviceEndDay;
		}

		public string getServiceNoShow()
		{
			return serviceNoShow;
		}

		/// <summary>
		/// Sets buyer code in order to track whether or not resource(s) provided with a CREDIT CARD transaction belong to the same inquirer.<BR>
		/// This field is available for USD, international processing.
		/// </summary>
		/// <param name="buyerCode"> code that identifies an entity that makes use of a single account for paying for multiple expenses (purchases)</param>
		public void setBuyerCode(string buyerCode)  
		{
			// Null is normalised to "" so the post string always has a value to encode.
			if (buyerCode == null)
			{
				this.buyerCode = "";
				return;
			}
			this.buyerCode=buyerCode;
		}

		/// <summary>
		/// Sets the billing address line one.
		/// </summary>
		/// <param name="billAddressOne">The new billing address line one value.</param>
		public void setBillAddressOne(string billAddressOne) 
		{
			if (billAddressOne == null)
			{
				this.billAddressOne = "";
				return;
			}
			this.billAddressOne = billAddressOne;
		}

		/// <summary>
		/// Sets the billing address line two.
		/// </summary>
		/// <param name="billAddressTwo">The new billing address line two value.</param>
		public void setBillAddressTwo(string billAddressTwo) 
		{
			if (billAddressTwo == null)
			{
				this.billAddressTwo = "";
				return;
			}
			this.billAddressTwo = billAddressTwo;
		}

		/// <summary>
		/// Sets the billing city value.
		/// </summary>
		/// <param name="billCity">The new city value.</param>
		public void setBillCity(string billCity) 
		{
			if (billCity == null)
			{
				this.billCity = "";
				return;
			}
			this.billCity = billCity;
		}

		/// <summary>
		/// Sets the company value.
		/// </summary>
		/// <param name="billCompany">The new company value.</param>
		public void setBillCompany(string billCompany) 
		{
			if (billCompany == null)
			{
				this.billCompany = "";
				return;
			}
			this.billCompany = billCompany;
		}

		/// <summary>
		/// Sets the country code.
		/// </summary>
		/// <param name="billCountryCode">The new country code value.</param>
		public void setBillCountryCode(string billCountryCode) 
		{
			// An empty code clears the field like null does, instead of being checked against the
			// country list.
			if (billCountryCode == null || "".Equals(billCountryCode))
			{
				this.billCountryCode = "";
				return;
			}
			if (CountryCodes.isValidCountryCode(billCountryCode))
				this.billCountryCode = billCountryCode;
			else
				throw new TransactionProtocolException("Invalid request field: country code (for billing address) is not one of the specified country codes.",
													   TransactionResponse.RESPONSE_CODE_FATAL_ERROR);
		}

		/// <summary>
		/// Sets the customer title (Mr, Mrs, Ms, etc).
		/// </summary>
		/// <param name="billCustomerTitle">The new customer title.</param>
		public void setBillCustomerTitle(string billCustomerTitle) 
		{
			if (billCustomerTitle == null)
			{
				this.billCustomerTitle = "";
				return;
			}
			this.billCustomerTitle = billCustomerTitle;
		}

		/// <summary>
		/// Sets the customer email value.
		/// </summary>
		/// <param name="billEmail">The new customer email value.</param>
		public void setBillEmail(string billEmail) 
		{
			if (billEmail == null)
			{
				this.billEmail = "";
				return;
			}
			this.billEmail = billEmail;
		}

		/// <summary>
		/// Sets the fax number.
		/// </summary>
		/// <param name="billFax">The new fax number value.</param>
		public void setBillFax(string billFax) 
		{
			if (billFax == null)
			{
				this.billFax = "";
				return;
			}
			this.billFax = billFax;
		}

		/// <summary>
		/// Sets the first name value.
		/// </summary>
		/// <param name="billFirstName">The new first name value.</param>
		public void setBillFirstName(string billFirstName) 
		{
			if (billFirstName == null)
			{
				this.billFirstName = "";
				return;
			}
			this.billFirstName = billFirstName;
		}

		/// <summary>
		/// Sets the last name value.
		/// </summary>
		/// <param name="billLastName">The new last name value.</param>
		public void setBillLastName(string billLastName) 
		{
			if (billLastName == null)
			{
				this.billLastName = "";
				return;
			}
			this.billLastName = billLastName;
		}

		/// <summary>
		/// Sets the middle name value.
		/// </summary>
		/// <param name="billMiddleName">The new middle name value.</param>
		public void setBillMiddleName(string billMiddleName) 
		{
			if (billMiddleName == null)
			{
				this.billMiddleName = "";
				return;
			}
			this.billMiddleName = billMiddleName;
		}

		/// <summary>
		/// Sets the customer note.
		/// </summary>
		/// <param name="billNote">The new customer note value.</param>
		public void setBillNote(string billNote) 
		{
			if (billNote == null)
			{
				this.billNote = "";
				return;
			}
			this.billNote = billNote;
		}

		/// <summary>
		/// Sets the phone number.
		/// </summary>
		/// <param name="billPhone">The new phone number value.</param>
		public void setBillPhone(string billPhone) 
		{
			if (billPhone == null)
			{
				this.billPhone = "";
				return;
			}
			this.billPhone = billPhone;
		}

		/// <summary>
		/// Sets the postal code.
		/// </summary>
		/// <param name="billPostalCode">The new postal code value.</param>
		public void setBillPostalCode(string billPostalCode) 
		{
			if (billPostalCode == null)
			{
				this.billPostalCode = "";
				return;
			}
			this.billPostalCode = billPostalCode;
		}

		/// <summary>
		/// Sets the state or province.
		/// </summary>
		/// <param name="billStateOrProvince">The new state or province value.</param>
		public void setBillStateOrProvince(string billStateOrProvince) 
		{
			if (billStateOrProvince == null)
			{
				this.billStateOrProvince = "";
				return;
			}
			this.billStateOrProvince = billStateOrProvince;
		}

		/// <summary>
		/// Sets the capture reference request id.  To be used only in VOID_CAPTURE request types.
		/// </summary>
		/// <param name="captureRequestId">Request Id from a previous CAPTURE response.</param>
		public void setCaptureReferenceId(string captureRequestId) 
		{
			if (captureRequestId == null)
			{
				this.referenceId = "";
				return;
			}
			// Writes the same field as setReferenceId, so this overwrites any reference id set
			// earlier.
			this.referenceId = captureRequestId;
		}

		/// <summary>
		/// Sets the card brand.  This value is no longer supported.
		/// </summary>
		/// <param name="cardBrand">Not supported.</param>
		public void setCardBrand(string cardBrand) 
		{
			// no longer supported
		}

		/// <summary>
		/// Sets the charge total value.
		/// </summary>
		/// <param name="chargeTotal">Amount to be charged.</param>
		public void setChargeTotal(double chargeTotal) 
		{
			if (chargeTotal < 0)
				throw new TransactionProtocolException("Invalid request field: charge total cannot be negative.",
													   TransactionResponse.RESPONSE_CODE_FATAL_ERROR);
			this.chargeTotal = chargeTotal;
		}

		/// <summary>
		/// Sets the charge total value.
		/// </summary>
		/// <param name="chargeTotal">Amount to be charged.</param>
		public void setChargeTotal(string chargeTotal) 
		{
			// Null resets the total to the -1 "not set" marker rather than throwing.
			if (chargeTotal == null)
			{
				this.chargeTotal = -1.0;
				return;
			}
			try
			{
				// The string is parsed and then passed through the double overload, so the
				// non-negative rule applies to both overloads.
				setChargeTotal(Convert.ToDouble(chargeTotal, CultureInfo.InvariantCulture));
			}
			catch (Exception e)
			{
				throw new TransactionProtocolException("Invalid request field: charge total must be a numeric value." + e.ToString(), 
													   TransactionResponse.RESPONSE_CODE_FATAL_ERROR);
			}
		}

		/// <summary>
		/// Sets the charge type value.
		/// </summary>
		/// <param name="chargeType">The new type of charge to apply to the transaction.  Must be one of: SALE, AUTH, CAPTURE, 
		/// VOID, CREDIT, FORCE_AUTH, FORCE_SALE, VOID_AUTH, VOID_CAPTURE, VOID_CREDIT, CREATE_ORDER, CANCEL_ORDER, CLOSE_ORDER,
		/// ADJUSTMENT, QUERY_PAYMENT, QUERY_CREDIT, DELETE_CUSTOMER or BALANCE_INQUIRY.</param>
		public void setChargeType(string chargeType) 
		{
			if (chargeType == null)
			{
				this.chargeType = "";
				return;
			}
			if (chargeType.Equals(""))
				throw new TransactionProtocolException("Invalid request field: charge type.",
													   TransactionResponse.RESPONSE_CODE_FATAL_ERROR);
			// Interning is needed because the checks below compare references, not contents. A
			// value built at run time with the same text as a constant (for example read from
			// input) is a different object until interned, and would fail every != test.
			chargeType = String.Intern(chargeType);
			// Only these eighteen exact, case-sensitive spellings are accepted. "sale" is
			// rejected.
			if (chargeType!=SALE && 
				chargeType!=AUTH && 
				chargeType!=CAPTURE &&
				chargeType!=VOID &&
				chargeType!=CREDIT &&
				chargeType!=FORCE_AUTH &&
				chargeType!=FORCE_SALE &&
				chargeType!=VOID_AUTH &&
				chargeType!=VOID_CAPTURE &&
				chargeType!=VOID_CREDIT &&
				chargeType!=CREATE_ORDER &&
				chargeType!=CANCEL_ORDER &&
				chargeType!=CLOSE_ORDER &&
				chargeType!=ADJUSTMENT &&
				chargeType!=QUERY_PAYMENT &&
				chargeType!=QUERY_CREDIT &&
				chargeType!=DELETE_CUSTOMER &&
				chargeType!=BALANCE_INQUIRY)
				throw new TransactionProtocolException("Invalid request field: charge type is not one of the specified charge types.",
													   TransactionResponse.RESPONSE_CODE_FATAL_ERROR);
			this.chargeType = chargeType;
		}

		/// <summary>
		/// Sets the credit card number.
		/// </summary>
		/// <param name="creditCardNumber">The new credit card number value.</param>
		public void setCreditCardNumber(string creditCardNumber) 
		{
			if (creditCardNumber == null)
			{
				this.creditCardNumber = "";
				return;
			}
			// An empty string is an error here, while null quietly clears the field to "".
			if (creditCardNumber.Equals(""))
				throw new TransactionProtocolException("Invalid request field: credit card number.", 
													   TransactionResponse.RESPONSE_CODE_FATAL_ERROR);
			try
			{
				// This parse is only a check; the original string is what gets stored. A number
				// too large for UInt64 (more than 20 digits) fails with an overflow and is
				// reported as non-numeric.
				Convert.ToUInt64(creditCardNumber);
			}
			catch (Exception)
			{
				throw new TransactionProtocolException("Invalid request field: credit card number must be a numeric value.",
													   TransactionResponse.RESPONSE_CODE_FATAL_ERROR);
			}
			this.creditCardNumber = creditCardNumber;
		}

		/// <summary>
		/// Sets the expiration month.
		/// </summary>
		/// <param name="expireMonth">The new expiration month value.</param>
		public void setExpireMonth(string expireMonth) 
		{
			if (expireMonth == null)
			{
				this.expireMonth = "";
				return;
			}
			if (expireMonth.Equals(""))
				throw new TransactionProtocolException("Invalid request field: expire month.",
													   TransactionResponse.RESPONSE_CODE_FATAL_ERROR);
			int intExpireMonth=0;
			try
			{
				intExpireMonth = Convert.ToInt32(expireMonth);
			}
			catch (Exception)
			{
				throw new TransactionProtocolException("Invalid request field: expire month must be a numeric value.", 
													   TransactionResponse.RESPONSE_CODE_FATAL_ERROR);
			}
			// The string is kept as given, so "01" and "1" are both stored unchanged and posted as
			// typed.
			if (intExpireMonth < 1 || intExpireMonth > 12)
				throw new TransactionProtocolException("Invalid request field: expire month must be between 0 and 13.", 
													   TransactionResponse.RESPONSE_CODE_FATAL_ERROR);
			this.expireMonth = expireMonth;
		}

		/// <summary>
		/// Sets the expiration year.
		/// </summary>
		/// <param name="expireYear">The new expiration year value.  This value must be 4 numeric characters.</param>
		public void setExpireYear(string expireYear) 
		{
			if (expireYear == null)
			{
				this.expireYear = "";
				return;
			}
			// The length is checked before the numeric parse, so "25" fails on length even though
			// it is numeric.
			if (expireYear.Length != 4)
				throw new TransactionProtocolException("Invalid request field: expire year must be 4 numeric characters.", 
													   TransactionResponse.RESPONSE_CODE_FATAL_ERROR);
			try
			{
				Convert.ToInt32(expireYear);
			}
			catch (Exception)
			{
				throw new TransactionProtocolException("Invalid request field: expire year must be a numeric value.", 
													   TransactionResponse.RESPONSE_CODE_FATAL_ERROR);
			}
			this.expireYear = expireYear;
		}

		/// <summary>
		/// Sets the card verification code.
		/// </summary>
		/// <param name="creditCardVerificationNumber">The new card verification code value.</param>
		public void setCreditCardVerificationNumber(string creditCardVerificationNumber) 
		{
			if (creditCardVerificationNumber == null)
			{
				this.creditCardVerificationNumber = "";
				return;
			}
			this.creditCardVerificationNumber = creditCardVerificationNumber;
		}

		/// <summary>
		/// Sets the e-commerce indicator.
		/// </summary>
		/// <param name="ecommerceIndicator">The new e-commerce indicator value.  Must be one of allowable values for this field.</param>
		public void setEcommerceIndicator(string ecommerceIndicator) 
		{
			if (ecommerceIndicator == null)
			{
				this.ecommerceIndicator = "";
				return;
			}
			this.ecommerceIndicator = ecommerceIndicator;
		}

		/// <summary>
		/// Sets the order description field.
		/// </summary>
		/// <param name="orderDescription">The new order description value.</param>
		public void setOrderDescription(string orderDescription) 
		{
			if (orderDescription == null)
			{
				this.orderDescription = "";
				return;
			}
			this.orderDescription = orderDescription;
		}

		/// <summary>
		/// Sets the merchant-assigned order Id.
		/// </summary>
		/// <param name="orderId">The new order Id value.</param>
		public void setOrderId(string orderId) 
		{
			if (orderId == null)
			{
				this.orderId = "";
				return;
			}
			this.orderId = orderId;
		}

		/// <summary>
		/// Sets the order's user Id.
		/// </summary>
		/// <param name="orderUserId">The new order user Id value.</param>
		public void setOrderUserId(string orderUserId) 
		{
			if (orderUserId == null)
			{
				this.orderUserId = "";
				return;
			}
			this.orderUserId = orderUserId;
		}

		/// <summary>
		/// Sets the merchant-assigned order reference Id.
		/// </summary>
		/// <param name="referenceId">The new order reference Id value.</param>
		public void setReferenceId(string referenceId) 
		{
			if (referenceId == null)
			{
				this.referenceId = "";
				return;
			}
			this.referenceId = referenceId;
		}

		/// <summary>
		/// Sets the shipping address line one.
		/// </summary>
		/// <param name="shipAddressOne">The new shipping address line one value.</param>
		public void setShipAddressOne(string shipAddressOne) 
		{
			if (shipAddressOne == null)
			{
				this.shipAddressOne = "";
				return;
			}
			this.shipAddressOne = shipAddressOne;
		}

		/// <summary>
		/// Sets the shipping address line two.
		/// </summary>
		/// <param name="shipAddressTwo">The new shipping address line two value.</param>
		public void setShipAddressTwo(string shipAddressTwo) 
		{
			if (shipAddressTwo == null)
			{
				this.shipAddressTwo = "";
				return;
			}
			this.shipAddressTwo = shipAddressTwo;
		}

		/// <summary>
		/// Sets the shipping city value.
		/// </summary>
		/// <param name="shipCity">The new shipping city value.</param>
		public void setShipCity(string shipCity) 
		{
			if (shipCity == null)
			{
				this.shipCity = "";
				return;
			}
			this.shipCity = shipCity;
		}

		/// <summary>
		/// Sets the shipping company value.
		/// </summary>
		/// <param name="shipCompany">The new shipping company value.</param>
		public void setShipCompany(string shipCompany) 
		{
			if (shipCompany == null)
			{
				this.shipCompany = "";
				return;
			}
			this.shipCompany = shipCompany;
		}

		/// <summary>
		/// Sets the shipping country code.
		/// </summary>
		/// <param name="shipCountryCode">The new shipping country code value.</param>
		public void setShipCountryCode(string shipCountryCode) 
		{
			// An empty code clears the field like null does, instead of being checked against the
			// country list.
			if (shipCountryCode == null || "".Equals(shipCountryCode))
			{
				this.shipCountryCode = "";
				return;
			}
			if (CountryCodes.isValidCountryCode(shipCountryCode))
				this.shipCountryCode = shipCountryCode;
			else
				throw new TransactionProtocolException("Invalid request field: country code (for shipping address) is not one of the specified country codes.",
													   TransactionResponse.RESPONSE_CODE_FATAL_ERROR);
		}

		/// <summary>
		/// Sets the shipping customer title (Mr, Mrs, Ms, etc).
		/// </summary>
		/// <param name="shipCustomerTitle">The new shipping customer title value.</param>
		public void setShipCustomerTitle(string shipCustomerTitle) 
		{
			if (shipCustomerTitle == null)
			{
				this.shipCustomerTitle = "";
				return;
			}
			this.shipCustomerTitle = shipCustomerTitle;
		}

		/// <summary>
		/// Sets the shipping customer's email value.
		/// </summary>
		/// <param name="shipEmail">The new shipping customer email value.</param>
		public void setShipEmail(string shipEmail) 
		{
			if (shipEmail == null)
			{
				this.shipEmail = "";
				return;
			}
			this.shipEmail = shipEmail;
		}

		/// <summary>
		/// Sets the shipping fax number.
		/// </summary>
		/// <param name="shipFax">The new shipping fax number value.</param>
		public void setShipFax(string shipFax) 
		{
			if (shipFax == null)
			{
				this.shipFax = "";
				return;
			}
			this.shipFax = shipFax;
		}

		/// <summary>
		/// Sets the shipping first name value.
		/// </summary>
		/// <param name="shipFirstName">The new shipping first name value.</param>
		public void setShipFirstName(string shipFirstName) 
		{
			if (shipFirstName == null)
			{
				this.shipFirstName = "";
				return;
			}
			this.shipFirstName = shipFirstName;
		}

		/// <summary>
		/// Sets the shipping last name value.
		/// </summary>
		/// <param name="shipLastName">The new shipping last name value.</param>
		public void setShipLastName(string shipLastName) 
		{
			if (shipLastName == null)
			{
				this.shipLastName = "";
				return;
			}
			this.shipLastName = shipLastName;
		}

		/// <summary>
		/// Sets the shipping middle name value.
		/// </summary>
		/// <param name="shipMiddleName">The new shipping middle name value.</param>
		public void setShipMiddleName(string shipMiddleName) 
		{
			if (shipMiddleName == null)
			{
				this.shipMiddleName = "";
				return;
			}
			this.shipMiddleName = shipMiddleName;
		}

		/// <summary>
		/// Sets the shipping customer note.
		/// </summary>
		/// <param name="shipNote">The new shipping customer note value.</param>
		public void setShipNote(string shipNote) 
		{
			if (shipNote == null)
			{
				this.shipNote = "";
				return;
			}
			this.shipNote = shipNote;
		}

		/// <summary>
		/// Sets the shipping phone number.
		/// </summary>
		/// <param name="shipPhone">The new shipping phone number value.</param>
		public void setShipPhone(string shipPhone) 
		{
			if (shipPhone == null)
			{
				this.shipPhone = "";
				return;
			}
			this.shipPhone = shipPhone;
		}

		/// <summary>
		/// Sets the shipping charge value.
		/// </summary>
		/// <param name="shippingCharge">The new shipping charge value.</param>
		public void setShippingCharge(double shippingCharge) 
		{
			if (shippingCharge < 0)
				throw new TransactionProtocolException("Invalid request field: shipping charge cannot be negative.",
													   TransactionResponse.RESPONSE_CODE_FATAL_ERROR);
			this.shippingCharge = shippingCharge;
		}

		/// <summary>
		/// Sets the shipping charge value.
		/// </summary>
		/// <param name="shippingCharge">The new shipping charge value.</param>
		public void setShippingCharge(string shippingCharge) 
		{
			// Null resets to the -1 "not set" marker.
			if (shippingCharge == null)
			{
				this.shippingCharge = -1.0;
				return;
			}
			try
			{
				setShippingCharge(Convert.ToDouble(shippingCharge, CultureInfo.InvariantCulture));
			}
			catch (Exception)
			{
				throw new TransactionProtocolException("Invalid request field: shipping charge must be a numeric value.",
													   TransactionResponse.RESPONSE_CODE_FATAL_ERROR);
			}
		}

		/// <summary>
		/// Sets the shipping postal code value.
		/// </summary>
		/// <param name="shipPostalCode">The new shipping postal code.</param>
		public void setShipPostalCode(string shipPostalCode) 
		{
			if (shipPostalCode == null)
			{
				this.shipPostalCode = "";
				return;
			}
			this.shipPostalCode = shipPostalCode;
		}

		/// <summary>
		/// Sets the shipping state or province value.
		/// </summary>
		/// <param name="shipStateOrProvince">The new shipping state or province value.</param>
		public void setShipStateOrProvince(string shipStateOrProvince) 
		{
			if (shipStateOrProvince == null)
			{
				this.shipStateOrProvince = "";
				return;
			}
			this.shipStateOrProvince = shipStateOrProvince;
		}

		/// <summary>
		/// Sets the tax amount.
		/// </summary>
		/// <param name="taxAmount">The new tax amount value.</param>
		public void setTaxAmount(double taxAmount) 
		{
			if (taxAmount < 0)
				throw new TransactionProtocolException("Invalid request field: tax amount cannot be negative.",
													   TransactionResponse.RESPONSE_CODE_FATAL_ERROR);
			this.taxAmount = taxAmount;
		}

		/// <summary>
		/// Sets the tax amount.
		/// </summary>
		/// <param name="taxAmount">The new tax amount value.</param>
		public void setTaxAmount(string taxAmount) 
		{
			// Null resets to the -1 "not set" marker.
			if (taxAmount == null)
			{
				this.taxAmount = -1.0;
				return;
			}
			try
			{
				setTaxAmount(Convert.ToDouble(taxAmount, CultureInfo.InvariantCulture));
			}
			catch (Exception)
			{
				throw new TransactionProtocolException("Invalid request field: tax amount must be a numeric value.",
													   TransactionResponse.RESPONSE_CODE_FATAL_ERROR);
			}
		}

		public string getBankApprovalCode()
		{
			return bankApprovalCode;
		}

		public string getDuplicateCheck()
		{
			return duplicateCheck;
		}

		public string getDeviceTerminalId()
		{
			return deviceTerminalId;
		}

		/// <summary>
		/// Sets the bank approval code for a forced authorization or forced sale.<BR>
		/// This field is available for US (Dorvelio) processing only.
		/// </summary>
		/// <param name="bankApprovalCode">the authcode provided by the card issuing bank for a forced transaction</param>
		public void setBankApprovalCode(string bankApprovalCode)
		{
			if (bankApprovalCode == null)
			{
				this.bankApprovalCode = "";
				return;
			}
			this.bankApprovalCode = bankApprovalCode;
		}

		/// <summary>
		/// Sets duplicate check in order to assure that a transaction is only processed once by disabling order number/charge total combinations <BR>
		/// checking for this transaction only. Optional.<BR>
		/// This field is available for US (Dorvelio) processing only.
		/// </summary>
		/// <param name="duplicateCheck">the duplicate check</param>
		public void setDuplicateCheck(string duplicateCheck)
		{
			if (duplicateCheck == null)
			{
				this.duplicateCheck = "";
				return;
			}
			// Empty throws while null clears. Callers that want no duplicate check value must pass
			// null.
			if (duplicateCheck.Equals(""))
				throw new TransactionProtocolException("Invalid request field: duplicate check.",
													   TransactionResponse.RESPONSE_CODE_FATAL_ERROR);
			// Interned for the same reason as the charge type: the comparisons that follow are by
			// reference.
			duplicateCheck = String.Intern(duplicateCheck);
			// Only CHECK, OVERRIDE and NO_CHECK are accepted, case-sensitive.
			if (duplicateCheck!=CHECK &&
				duplicateCheck!=OVERRIDE &&
				duplicateCheck!=NO_CHECK)
				throw new TransactionProtocolException("Invalid request field: duplicate check is not one of the specified types.",
													   TransactionResponse.RESPONSE_CODE_FATAL_ERROR);
			this.duplicateCheck = duplicateCheck;
		}

		/// <summary>
		/// Sets device terminal id for a Point of Sale for a Terminal Debit transaction.
		/// This field is available for US (Dorvelio) processing only.
		/// </summary>
		/// <param name="deviceTerminalId">unique terminal id assigned to the POS device</param>
		public void setDeviceTerminalId(string deviceTerminalId)
		{
			if (deviceTerminalId == null)
			{
				this.deviceTerminalId = "";
				return;
			}
			this.deviceTerminalId = deviceTerminalId;
		}

		/// <summary>
		/// Builds the form body by appending this class's fields after the base request's fields.
		/// Every field except the six service dates is always written, so unset values go out as
		/// their defaults: "" for strings, -1 for amounts, and "True"/"False" for bools.
		/// </summary>
		internal override string getPostString()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append(base.getPostString());
			sb.Append("transaction_type=CREDIT_CARD");
			sb.Append(paramSeparator);
			sb.Append("credit_card_number=");
			sb.Append(HttpUtility.UrlEncode(getCreditCardNumber(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("expire_month=");
			// Month and year are appended raw. Their setters allow only numeric text here.
			sb.Append(getExpireMonth());
			sb.Append(paramSeparator);
			sb.Append("expire_year=");
			sb.Append(getExpireYear());
			sb.Append(paramSeparator);
			sb.Append("credit_card_verification_number=");
			sb.Append(HttpUtility.UrlEncode(getCreditCardVerificationNumber(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("ecommerce_indicator=");
			sb.Append(HttpUtility.UrlEncode(getEcommerceIndicator(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("charge_type=");
			sb.Append(HttpUtility.UrlEncode(getChargeType(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("charge_total=");
			// The double is appended with the invariant culture, so the decimal separator is always
			// a point. For example, 12.5 is written "12.5", and a whole 10.0 is written "10".
			sb.Append(getChargeTotal().ToString(CultureInfo.InvariantCulture));
			sb.Append(paramSeparator);
			sb.Append("order_id=");
			sb.Append(HttpUtility.UrlEncode(getOrderId(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("reference_id=");
			// referenceId is shared by setReferenceId and setCaptureReferenceId. Whichever was
			// called last sets both reference_id and capture_reference_id to the same value.
			sb.Append(HttpUtility.UrlEncode(getReferenceId(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("capture_reference_id=");
			sb.Append(HttpUtility.UrlEncode(getCaptureReferenceId(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("order_description=");
			sb.Append(HttpUtility.UrlEncode(getOrderDescription(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("order_user_id=");
			sb.Append(HttpUtility.UrlEncode(getOrderUserId(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("tax_amount=");
			sb.Append(getTaxAmount().ToString(CultureInfo.InvariantCulture));
			sb.Append(paramSeparator);
			sb.Append("shipping_charge=");
			sb.Append(getShippingCharge().ToString(CultureInfo.InvariantCulture));
			sb.Append(paramSeparator);
			sb.Append("bill_first_name=");
			sb.Append(HttpUtility.UrlEncode(getBillFirstName(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("bill_middle_name=");
			sb.Append(HttpUtility.UrlEncode(getBillMiddleName(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("bill_last_name=");
			sb.Append(HttpUtility.UrlEncode(getBillLastName(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("bill_customer_title=");
			sb.Append(HttpUtility.UrlEncode(getBillCustomerTitle(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("bill_company=");
			sb.Append(HttpUtility.UrlEncode(getBillCompany(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("bill_address_one=");
			sb.Append(HttpUtility.UrlEncode(getBillAddressOne(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("bill_address_two=");
			sb.Append(HttpUtility.UrlEncode(getBillAddressTwo(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("bill_city=");
			sb.Append(HttpUtility.UrlEncode(getBillCity(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("bill_state_or_province=");
			sb.Append(HttpUtility.UrlEncode(getBillStateOrProvince(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("bill_postal_code=");
			sb.Append(HttpUtility.UrlEncode(getBillPostalCode(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("bill_country_code=");
			sb.Append(HttpUtility.UrlEncode(getBillCountryCode(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("bill_email=");
			sb.Append(HttpUtility.UrlEncode(getBillEmail(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("bill_phone=");
			sb.Append(HttpUtility.UrlEncode(getBillPhone(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("bill_fax=");
			sb.Append(HttpUtility.UrlEncode(getBillFax(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("bill_note=");
			sb.Append(HttpUtility.UrlEncode(getBillNote(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("ship_first_name=");
			sb.Append(HttpUtility.UrlEncode(getShipFirstName(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("ship_middle_name=");
			sb.Append(HttpUtility.UrlEncode(getShipMiddleName(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("ship_last_name=");
			sb.Append(HttpUtility.UrlEncode(getShipLastName(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("ship_customer_title=");
			sb.Append(HttpUtility.UrlEncode(getShipCustomerTitle(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("ship_company=");
			sb.Append(HttpUtility.UrlEncode(getShipCompany(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("ship_address_one=");
			sb.Append(HttpUtility.UrlEncode(getShipAddressOne(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("ship_address_two=");
			sb.Append(HttpUtility.UrlEncode(getShipAddressTwo(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("ship_city=");
			sb.Append(HttpUtility.UrlEncode(getShipCity(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("ship_state_or_province=");
			sb.Append(HttpUtility.UrlEncode(getShipStateOrProvince(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("ship_postal_code=");
			sb.Append(HttpUtility.UrlEncode(getShipPostalCode(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("ship_country_code=");
			sb.Append(HttpUtility.UrlEncode(getShipCountryCode(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("ship_email=");
			sb.Append(HttpUtility.UrlEncode(getShipEmail(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("ship_phone=");
			sb.Append(HttpUtility.UrlEncode(getShipPhone(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("ship_fax=");
			sb.Append(HttpUtility.UrlEncode(getShipFax(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("ship_note=");
			sb.Append(HttpUtility.UrlEncode(getShipNote(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("purchase_order_number=");
			sb.Append(HttpUtility.UrlEncode(getPurchaseOrderNumber(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("transaction_condition_code=");
			sb.Append(getTransactionConditionCode());
			sb.Append(paramSeparator);
			sb.Append("cavv=");
			sb.Append(HttpUtility.UrlEncode(getCavv(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("x_id=");
			sb.Append(HttpUtility.UrlEncode(getXid(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("customer_ip_address=");
			sb.Append(HttpUtility.UrlEncode(getCustomerIpAddress(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("order_customer_id=");
			sb.Append(HttpUtility.UrlEncode(getOrderCustomerId(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("state_tax=");
			// Same invariant double formatting as charge_total. An unset state tax goes out as "-1".
			sb.Append(getStateTax().ToString(CultureInfo.InvariantCulture));
			sb.Append(paramSeparator);
			sb.Append("track1=");
			sb.Append(HttpUtility.UrlEncode(getTrack1(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("track2=");
			sb.Append(HttpUtility.UrlEncode(getTrack2(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("authentication_transaction_id=");
			sb.Append(HttpUtility.UrlEncode(getAuthenticationTransactionId(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("buyer_code=");
			sb.Append(HttpUtility.UrlEncode(getBuyerCode(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("authentication_payload=");
			sb.Append(HttpUtility.UrlEncode(getAuthenticationPayload(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("success_on_authentication_inconclusive=");
			// A bool appends as "True" or "False", capitalised.
			sb.Append(getDoTransactionOnAuthenticationInconclusive());
			sb.Append(paramSeparator);
			sb.Append("invoice_number=");
			sb.Append(HttpUtility.UrlEncode(getInvoiceNumber(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("tax_exempt=");
			sb.Append(HttpUtility.UrlEncode(getTaxExempt(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("preferred_services_customer=");
			sb.Append(getPreferredServicesCustomer());
			sb.Append(paramSeparator);
			sb.Append("folio_number=");
			sb.Append(HttpUtility.UrlEncode(getFolioNumber(), encoding8859));
			sb.Append(paramSeparator);
			// Industry "" is posted when unset, because null and "" both clear the field.
			sb.Append("industry=");
			sb.Append(HttpUtility.UrlEncode(getIndustry(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("charge_total_incl_restaurant=");
			sb.Append(HttpUtility.UrlEncode(getChargeTotalIncludesRestaurant(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("charge_total_incl_giftshop=");
			sb.Append(HttpUtility.UrlEncode(getChargeTotalIncludesGiftshop(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("charge_total_incl_minibar=");
			sb.Append(HttpUtility.UrlEncode(getChargeTotalIncludesMinibar(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("charge_total_incl_phone=");
			sb.Append(HttpUtility.UrlEncode(getChargeTotalIncludesPhone(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("charge_total_incl_laundry=");
			sb.Append(HttpUtility.UrlEncode(getChargeTotalIncludesLaundry(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("charge_total_incl_other=");
			sb.Append(HttpUtility.UrlEncode(getChargeTotalIncludesOther(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("service_rate=");
			sb.Append(HttpUtility.UrlEncode(getServiceRate().ToString(CultureInfo.InvariantCulture), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("bank_approval_code=");
			sb.Append(HttpUtility.UrlEncode(getBankApprovalCode(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("duplicate_check=");
			sb.Append(HttpUtility.UrlEncode(getDuplicateCheck(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("device_terminal_id=");
			sb.Append(HttpUtility.UrlEncode(getDeviceTerminalId(), encoding8859));
			// The service date fields are the only ones left out of the body when unset. Because
			// their setters reject negatives, -1 can only mean the setter was never called. Once
			// set, a date cannot be cleared back to -1.
			if (serviceStartYear != -1)
			{
				// The separator goes before each optional field, not after. This keeps the
				// separators correct whichever subset of the date fields is present.
				sb.Append(paramSeparator);
				sb.Append("service_start_year=");
				sb.Append(HttpUtility.UrlEncode(getServiceStartYear().ToString(), encoding8859));
			}
			if (serviceStartMonth != -1)
			{
				sb.Append(paramSeparator);
				sb.Append("service_start_month=");
				sb.Append(HttpUtility.UrlEncode(getServiceStartMonth().ToString(), encoding8859));
			}
			if (serviceStartDay != -1)
			{
				sb.Append(paramSeparator);
				sb.Append("service_start_day=");
				sb.Append(HttpUtility.UrlEncode(getServiceStartDay().ToString(), encoding8859));
			}
			if (serviceEndYear != -1)
			{
				sb.Append(paramSeparator);
				sb.Append("service_end_year=");
				sb.Append(HttpUtility.UrlEncode(getServiceEndYear().ToString(), encoding8859));
			}
			if (serviceEndMonth != -1)
			{
				sb.Append(paramSeparator);
				sb.Append("service_end_month=");
				sb.Append(HttpUtility.UrlEncode(getServiceEndMonth().ToString(), encoding8859));
			}
			if (serviceEndDay != -1)
			{
				sb.Append(paramSeparator);
				sb.Append("service_end_day=");
				sb.Append(HttpUtility.UrlEncode(getServiceEndDay().ToString(), encoding8859));
			}
			sb.Append(paramSeparator);
			sb.Append("service_no_show=");
			sb.Append(HttpUtility.UrlEncode(getServiceNoShow(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("magnetic_signature=");
			sb.Append(HttpUtility.UrlEncode(getMagneticSignature(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("magnetic_signature_status=");
			sb.Append(HttpUtility.UrlEncode(getMagneticSignatureStatus(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("msr_device_serial_number=");
			sb.Append(HttpUtility.UrlEncode(getMSRDeviceSerialNumber(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("msr_encryption_type=");
			sb.Append(HttpUtility.UrlEncode(getMSREncryptionType(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("msr_key_serial_number=");
			sb.Append(HttpUtility.UrlEncode(getMSRKeySerialNumber(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("payer_identifier=");
			sb.Append(HttpUtility.UrlEncode(getPayerIdentifier(), encoding8859));
			sb.Append(paramSeparator);
			// span is posted alongside credit_card_number; both fields are always sent.
			sb.Append("span="); // secure primary account number
			sb.Append(HttpUtility.UrlEncode(getSecurePrimaryAccountNumber(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("manage_payer_data=");
			sb.Append(getManagePayerData());
			sb.Append(paramSeparator);
			sb.Append("partial_approval_flag=");
			sb.Append(getPartialApprovalFlag());
			sb.Append(paramSeparator);
			sb.Append("room_number=");
			// Encoded without the 8859 encoding argument that the other fields pass.
			sb.Append(HttpUtility.UrlEncode(getRoomNumber()));
			sb.Append(paramSeparator);
			sb.Append("emv_data=");
			sb.Append(HttpUtility.UrlEncode(getEmvData()));
			sb.Append(paramSeparator);
			sb.Append("full_void_flag=");
			sb.Append(hasFullVoidFlag());
			sb.Append(paramSeparator);
			sb.Append("cat_level_indicator=");
			sb.Append(getCatLevelIndicator());
			sb.Append(paramSeparator);
			sb.Append("fall_back_flag=");
			sb.Append(hasFallBackFlag());
			sb.Append(paramSeparator);
			sb.Append("avs_rule_override=");
			// Appended without URL encoding, so the value must not contain the separator or '='.
			sb.Append(getAvsRuleOverride());
			sb.Append(paramSeparator);
			sb.Append("cvv_rule_override=");
			sb.Append(getCvvRuleOverride());
			sb.Append(paramSeparator);
			sb.Append("offer_capability=");
			sb.Append(getOfferCapability());
			sb.Append(paramSeparator);
			sb.Append("lane_identifier=");
			sb.Append(getLaneIdentifier());
			sb.Append(paramSeparator);
			sb.Append("bypass_offer=");
			sb.Append(getBypassOffer());
			// The body ends after bypass_offer with no trailing separator.
			return sb.ToString();
		}

		/// <summary>
		/// Always returns null, and no currency field is posted.
		/// </summary>
		public string getCurrency() 
		{
			// no longer supported
			return null;
		}

		/// <summary>
		/// Has no effect.
		/// </summary>
		public void setCurrency(string currency) 
		{
			// no longer supported
		}

		public string getReferenceId()
		{
			return referenceId;
		}

		/// <summary>
		/// Sets the purchase order number.
		/// </summary>
		/// <param name="poNumber">value the field.</param>
		public void setPurchaseOrderNumber(string poNumber) 
		{
			if (poNumber == null)
			{
				this.poNumber = "";
				return;
			}
			this.poNumber = poNumber;
		}

		///<summary>Sets the transaction condition code <BR>
		/// This field is available for US (Dorvelio) processing only.
		/// </summary>
		///<param name="tcc">the new transaction condition code value.</param>
		public void setTransactionConditionCode(int tcc) 
		{
			// Not validated. Any int is stored and posted, including values outside the TCC_
			// constants (0-10 and 16-19).
			this.tcc=tcc;
		}

		///<summary>Sets the cavv string.
		/// </summary>
		///<param name="cavv">the new cavv value</param>
		public void setCavv(string cavv) 
		{
			if (cavv == null)
			{
				this.cavv = "";
				return;
			}
			this.cavv = cavv;
		}

		///<summary>
		///Sets the xid value.
		/// This field is available for US (Dorvelio) processing only.
		/// </summary>
		///<param name="xid">the new xid value</param> 
		public void setXid(string xid) 
		{
			if (xid == null)
			{
				this.xid = "";
				return;
			}
			this.xid = xid;
		}

		///<summary>
		///Sets the customer IP Address <BR>
		/// This field is available for US (Dorvelio) processing only.
		/// </summary>
		///<param name="customerIpAddress"> the full IP address of the customer in a dot-delimited format.
		///</param>
		public void setCustomerIpAddress(string customerIpAddress) 
		{
			if (customerIpAddress == null)
			{
				this.customerIpAddress = "";
				return;
			}
			this.customerIpAddress = customerIpAddress;
		}

		///<summary>
		/// Sets Merchant assigned customer Id which could be used to identify the customer on a re-authorization<BR>
		/// This field is available for US (Dorvelio) processing only.
		/// </summary>
		///<param name="orderCustomerId">the customer id assigned by the merchant</param>
		public void setOrderCustomerId(string orderCustomerId) 
		{
			if (orderCustomerId == null)
			{
				this.orderCustomerId = "";
				return;
			}

			this.orderCustomerId = orderCustomerId;
		}

		///<summary>Sets the state tax</summary> 
		///<param name="stateTax">the new state tax value</param>
		public void setStateTax(double stateTax) 
		{
			if (stateTax < 0)
				throw new TransactionProtocolException("Invalid request field: state tax cannot be negative.", 
													   TransactionResponse.RESPONSE_CODE_FATAL_ERROR);
			this.stateTax = stateTax;
		}

		///<summary>Sets the state tax</summary>
		///<param name="stateTax">the new state tax value</param> 
		public void setStateTax(string stateTax) 
		{
			// Null resets to the -1 "not set" marker.
			if (stateTax == null)
			{
				this.stateTax = -1.0;
				return;
			}
			try
			{
				setStateTax(Convert.ToDouble(stateTax, CultureInfo.InvariantCulture));
			}
			catch (Exception)
			{
				throw new TransactionProtocolException("Invalid request field: state tax must be a numeric value.", 
													   TransactionResponse.RESPONSE_CODE_FATAL_ERROR);
			}
		}

		///<summary>
		///Sets track1 in order to identify a card with a magnetic stripe having a Track1-compatible data. This
		/// value will be used for settlement.
		/// This field is available for US (Dorvelio) processing only.
		/// </summary>
		///<param name="track1"> contains data as read off the magnetic stripe </param>
		public void setTrack1(string track1) 
		{
			if (track1 == null)
			{
				this.track1 = "";
				return;
			}
			this.track1 = track1;
		}

		///<summary>
		///Sets track2 in order to identify a card with a magnetic stripe having a Track2-compatible data. This
		/// value will be used for settlement.
		/// This field is available for US (Dorvelio) processing only.
		/// </summary>
		///<param name="track2"> contains data as read off the magnetic stripe </param>
		public void setTrack2(string track2) 
		{
			if (track2 == null)
			{
				this.track2 = "";
				return;
			}
			this.track2 = track2;
		}

		/// <summary>
		/// Sets the taxExempt value, to indicate vat or tax exemption.
		/// </summary>
		/// <param name="taxExempt"> taxExempt new vat/tax exempt value.</param>
		public void setTaxExempt(string taxExempt) 
		{
			if (taxExempt == null)
			{
				this.taxExempt = "";
				return;
			}
			this.taxExempt = taxExempt;
		}

		/// <summary>
		/// Sets invoice number in order to provide additional identification<BR>
		/// This field is available for US (Dorvelio) processing only.
		/// </summary>
		/// <param name="invoiceNumber">merchant assigned invoice number </param>
		public void setInvoiceNumber(string invoiceNumber) 
		{
			if (invoiceNumber == null)
			{
				this.invoiceNumber = "";
				return;
			}
			this.invoiceNumber = invoiceNumber;
		}

		/// <summary>
		/// Sets authentication payload, to be returned as returned by the card association.
		/// This field is available for US (Dorvelio) processing only.
		/// </summary>
		/// <param name="authenticationPayload">authentication payload, to be returned as returned by the card association.</param>
		public void setAuthenticationPayload(string authenticationPayload)
		{
			if (authenticationPayload == null)
			{
				this.authenticationPayload = "";
				return;
			}
			this.authenticationPayload = authenticationPayload;
		}

		/// <summary>
		/// Sets the authentication transaction identifier, equal the transaction Id returned in the Authentication response.
		/// This field is available for US (Dorvelio) processing only.
		/// </summary>
		/// <param name="authenticationTransactionId">the authentication transaction identifier, equal the transaction Id returned in the Authentication response.</param>
		public void setAuthenticationTransactionId(string authenticationTransactionId)
		{
			if (authenticationTransactionId == null)
			{
				this.authenticationTransactionId = "";
				return;
			}
			this.authenticationTransactionId = authenticationTransactionId;
		}

		///<summary>
		///Sets folio number.<BR>
		/// This field is available for US (Dorvelio) processing only.
		/// </summary>
		///<param name="folioNumber">designates the folio number (if present) for lodging industry data submitted as part of the Capture</param> 
		public void setFolioNumber(string folioNumber) 
		{
			if (folioNumber == null)
			{
				this.folioNumber = "";
				return;
			}
			this.folioNumber = folioNumber;
		}

		/// <summary>
		/// Sets the industry of the merchant.
		/// This field is available for US (Dorvelio) processing only.
		/// </summary>
		/// <param name="industry"> the industry where the
		/// era transaction is generated.  
		/// It might be one of the following:
		/// DIRECT_MARKETING
		/// RETAIL
		/// LODGING
		/// RESTAURANT
		/// </param>
		public void setIndustry(string industry) 
		{
			// Empty is treated as unset here, unlike the charge type and duplicate check setters,
			// which throw on "".
			if (industry == null || "".Equals(industry))
			{
				this.industry = "";
				return;
			}
			if (industry!=DIRECT_MARKETING && 
				industry!=RETAIL &&
				industry!=LODGING &&
				industry!=RESTAURANT)
				throw new TransactionProtocolException(":Invalid request field: name of industry not recognized.",
													   TransactionResponse.RESPONSE_CODE_FATAL_ERROR);
			this.industry = industry;
		}
		
		/// <summary>
		/// Sets the amount of settlement value of chargeTotal, which is restaurant-related. <BR>
		/// This field is available for US (Dorvelio) processing only. 
		/// </summary>
		/// <param name="chargeTotalIncludesRestaurant">the amount of settlement value of chargeTotal, which is restuarant-related</param>
		public void setChargeTotalIncludesRestaurant(string chargeTotalIncludesRestaurant) 
		{
			if (chargeTotalIncludesRestaurant == null)
			{
				this.chargeTotalIncludesRestaurant = "";
				return;
			}
			this.chargeTotalIncludesRestaurant = chargeTotalIncludesRestaurant;
		}

		///<summary>Sets the amount of settlement value of chargeTotal, which is giftshop-related. <BR>
		/// This field is available for US (Dorvelio) processing only.
		/// </summary>
		///<param name="chargeTotalIncludesGiftshop">the amount of settlement value of chargeTotal, which is giftshop-related</param>
		public void setChargeTotalIncludesGiftshop(string chargeTotalIncludesGiftshop) 
		{
			if (chargeTotalIncludesGiftshop == null)
			{
				this.chargeTotalIncludesGiftshop = "";
				return;
			}
			this.chargeTotalIncludesGiftshop = chargeTotalIncludesGiftshop;
		}

		///<summary>Sets the amount of settlement value of chargeTotal, which is minibar-related.<BR>
		/// This field is available for US (Dorvelio) processing only.
		/// </summary>
		///<param name="chargeTotalIncludesMinibar">the amount of settlement value of chargeTotal, which is minibar-related</param>
		public void setChargeTotalIncludesMinibar(string chargeTotalIncludesMinibar) 
		{
			if (chargeTotalIncludesMinibar == null)
			{
				this.chargeTotalIncludesMinibar = "";
				return;
			}
			this.chargeTotalIncludesMinibar = chargeTotalIncludesMinibar;
		}

		///<summary>Sets the amount of settlement value of chargeTotal, which is phone-related.<BR>
		/// This field is available for US (Dorvelio) processing only.
		/// </summary>
		///<param name="chargeTotalIncludesPhone">the amount of settlement value of chargeTotal, which is phone-related</param>
		public void setChargeTotalIncludesPhone(string chargeTotalIncludesPhone) 
		{
			if (chargeTotalIncludesPhone == null)
			{
				this.chargeTotalIncludesPhone = "";
				return;
			}
			this.chargeTotalIncludesPhone = chargeTotalIncludesPhone;
		}

		///<summary> Sets the amount of settlement value of chargeTotal, which is laundry-related. <BR>
		/// This field is available for US (Dorvelio) processing only.
		///</summary>
		///<param name="chargeTotalIncludesLaundry">the amount of settlement value of chargeTotal, which is laundry-related</param>
		public void setChargeTotalIncludesLaundry(string chargeTotalIncludesLaundry) 
		{
			if (chargeTotalIncludesLaundry == null)
			{
				this.chargeTotalIncludesLaundry = "";
				return;
			}
			this.chargeTotalIncludesLaundry = chargeTotalIncludesLaundry;
		}

		///<summary> Sets the amount of settlement value of chargeTotal, which is other-related (other than Restaurant, Giftshop, Minibar, Phone, Laundry). <BR>
		/// This field is available for US (Dorvelio) processing only.
		///</summary>
		///<param name="chargeTotalIncludesOther">the amount of settlement value of chargeTotal, which is other-related (other than Restaurant, Giftshop, Minibar, Phone, Laundry).</param>
		public void setChargeTotalIncludesOther(string chargeTotalIncludesOther) 
		{
			if (chargeTotalIncludesOther == null)
			{
				this.chargeTotalIncludesOther = "";
				return;
			}
			this.chargeTotalIncludesOther = chargeTotalIncludesOther;
		}

		///<summary> Sets the service rate. <BR>
		/// This field is available for US (Dorvelio) processing only.
		///</summary>
		///<param name="serviceRate">For LODGING</param> 
		public void setServiceRate(double serviceRate) 
		{
			// The rate is posted even when unset, as "-1".
			if (serviceRate < 0)
				throw new TransactionProtocolException("Invalid request field: service rate cannot be negative",
													   TransactionResponse.RESPONSE_CODE_FATAL_ERROR);
			this.serviceRate = serviceRate;
		}

		///<summary> Sets the service start year. <BR>
		/// This field is available for US (Dorvelio) processing only.
		///</summary>
		///<param name="serviceStartYear">For LODGING</param> 
		public void setServiceStartYear(int serviceStartYear) 
		{
			// Only negatives are rejected. The year has no upper bound and no four-digit rule,
			// unlike the expiry year.
			if (serviceStartYear < 0)
				throw new TransactionProtocolException("Invalid request field: service start year cannot be negative",
													   TransactionResponse.RESPONSE_CODE_FATAL_ERROR);
			this.serviceStartYear = serviceStartYear;
		}

		///<summary>Sets the service start month. <BR>
		/// This field is available for US (Dorvelio) processing only.
		///</summary> 
		///<param name="serviceStartMonth">Must be between 1 and 12 inclusive. For LODGING</param>
		public void setServiceStartMonth(int serviceStartMonth) 
		{
			// Day and month ranges are checked on their own, so a combination such as month 2, day
			// 31 is accepted.
			if (serviceStartMonth < 1 || serviceStartMonth > 12)
				throw new TransactionProtocolException("Invalid request field: service start month must be between 1 and 12 inclusive.",
													   TransactionResponse.RESPONSE_CODE_FATAL_ERROR);
			this.serviceStartMonth = serviceStartMonth;
		}

		///<summary> Sets the service start day.<BR>
		/// This field is available for US (Dorvelio) processing only.
		///</summary> 
		///<param name="serviceStartDay">Must be between 1 and 31 inclusive. For LODGING</param>
		public void setServiceStartDay(int serviceStartDay) 
		{
			if (serviceStartDay < 1 || serviceStartDay > 31)
				throw new TransactionProtocolException("Invalid request field: service start day must be between 1 and 31 inclusive.",
													   TransactionResponse.RESPONSE_CODE_FATAL_ERROR);
			this.serviceStartDay = serviceStartDay;
		}

		///<summary>Sets the service end year. <BR>
		/// This field is available for US (Dorvelio) processing only.
		///</summary> 
		///<param name="serviceEndYear">for LODGING</param>
		public void setServiceEndYear(int serviceEndYear) 
		{
			// Only negatives are rejected, and there is no check that the end date is after the
			// start date.
			if (serviceEndYear < 0)
				throw new TransactionProtocolException("Invalid request field: service end year cannot be negative",
													   TransactionResponse.RESPONSE_CODE_FATAL_ERROR);
			this.serviceEndYear = serviceEndYear;
		}

		///<summary>Sets the service end month.<BR>
		/// This field is available for US (Dorvelio) processing only.
		///</summary> 
		///<param name="serviceEndMonth">Must be between 1 and 12 inclusive. For LODGING</param>
		public void setServiceEndMonth(int serviceEndMonth) 
		{
			if (serviceEndMonth < 1 || serviceEndMonth > 12)
				throw new TransactionProtocolException("Invalid request field: service end month must be between 1 and 12 inclusive.",
													   TransactionResponse.RESPONSE_CODE_FATAL_ERROR);
			this.serviceEndMonth = serviceEndMonth;
		}

		///<summary>Sets the service end day.<BR>
		/// This field is available for US (Dorvelio) processing only.
		///</summary>
		///<param name="serviceEndDay">Must be between 1 and 31 inclusive. For LODGING</param>
		public void setServiceEndDay(int serviceEndDay) 
		{
			if (serviceEndDay < 1 || serviceEndDay > 31)
				throw new TransactionProtocolException("Invalid request field: service end day must be between 1 and 31 inclusive.",
													   TransactionResponse.RESPONSE_CODE_FATAL_ERROR);
			this.serviceEndDay = serviceEndDay;
		}

		///<summary>Sets the service no show.<BR>
		/// This field is available for US (Dorvelio) processing only.
		///</summary> 
		///<param name="serviceNoShow">For LODGING</param>
		public void setServiceNoShow(string serviceNoShow) 
		{
			if (serviceNoShow == null)
			{
				this.serviceNoShow = "";
				return;
			}
			this.serviceNoShow = serviceNoShow;
		}

		/// <summary>
		/// Gets the magnetic signature.
		/// </summary>
		public string getMagneticSignature() 
		{
			return magneticSignature;
		}

		///<summary>Sets the magnetic signature.</summary>
		///<param name="magneticSignature">unaltered string of hex characters for which SHA-1 was applied</param> 
		public void setMagneticSignature(string magneticSignature) 
		{
			if (magneticSignature == null)
			{
				this.magneticSignature = "";
				return;
			}
			this.magneticSignature = magneticSignature;
		}

		/// <summary>
		/// Gets the merchant-assigned read status of the magnetic signature.
		/// </summary>
		public string getMagneticSignatureStatus() 
		{
			return magneticSignatureStatus;
		}

		///<summary>Sets the merchant-assigned read status of the magnetic signature.</summary>
		///<param name="magneticSignatureStatus">B for a Blank card read; D for default or preprocessing fown track; E for an empty track; F for failure; H for manually keyed in; M when  track generated from the magnetic signature; P for partial mag stripe read; R for a failed magnetic signature</param> 
		public void setMagneticSignatureStatus(string magneticSignatureStatus) 
		{
			if (magneticSignatureStatus == null)
			{
				this.magneticSignatureStatus = "";
				return;
			}
			this.magneticSignatureStatus = magneticSignatureStatus;
		}

		/// <summary>
		/// Gets the magnetic stripe reader (MSR) device serial number
		/// </summary>
		public string getMSRDeviceSerialNumber()
		{
			return msrDeviceSerialNumber;
		}

		/// <summary>
		/// Sets the magnetic stripe reader (MSR) device serial number
		/// </summary>
		/// <param name="msrDeviceSerialNumber">MSR device serial number</param>
		public void setMSRDeviceSerialNumber(string msrDeviceSerialNumber)
		{
			if( msrDeviceSerialNumber == null)
			{
				this.msrDeviceSerialNumber = "";
				return;
			}
			this.msrDeviceSerialNumber = msrDeviceSerialNumber;
		}

		/// <summary>
		/// Gets the magnetic stripe reader (MSR) encryption type
		/// </summary>
		public string getMSREncryptionType()
		{
			return msrEncryptionType;
		}

		/// <summary>
		/// Sets the magnetic stripe reader (MSR) encryption type.
		/// </summary>
		/// <param name="msrEncryptionType">MSR encryption type</param>
		public void setMSREncryptionType(string msrEncryptionType)
		{
			if( msrEncryptionType == null)
			{
				this.msrEncryptionType = "";
				return;
			}
			this.msrEncryptionType = msrEncryptionType;
		}

		/// <summary>
		/// Gets the magnetic stripe reader (MSR) key serial number
		/// </summary>
		public string getMSRKeySerialNumber()
		{
			return msrKeySerialNumber;
		}

		/// <summary>
		/// Sets the magnetic stripe reader (MSR) key serial number
		/// </summary>
		/// <param name="msrKeySerialNumber">MSR key serial number</param>
		public void setMSRKeySerialNumber(string msrKeySerialNumber)
		{
			if( msrKeySerialNumber == null)
			{
				this.msrKeySerialNumber = "";
				return;
			}
			this.msrKeySerialNumber = msrKeySerialNumber;
		}

		/// <summary>
		/// Gets the payer ID.  This is the ID provided by the customer for a payer ID or PayPal transaction.
		/// </summary>
		public string getPayerIdentifier()
		{
			return payerIdentifier;
		}

		/// <summary>
		/// Sets the payer ID.
		/// </summary>
		/// <param name="payerIdentifier">payer ID.  This is the ID provided by the customer for a payer ID or PayPal transaction.</param>
		public void setPayerIdentifier(string payerIdentifier)
		{
			if (payerIdentifier == null)
			{
				this.payerIdentifier = "";
				return;
			}
			this.payerIdentifier = payerIdentifier;
		}

		/// <summary>
		/// Gets the secure primary account number (SPAN) uniquely identifying a payment instrument (such as credit card). 
		/// This number is provided by the payment gateway.
		/// </summary>
		public string getSecurePrimaryAccountNumber()
		{
			return span;
		}

		/// <summary>
		/// Sets the span (secure primary account number) relating to a payment instrument (such as credit card).
		/// </summary>
		/// <param name="span"> will replace credit card number</param>
		public void setSecurePrimaryAccountNumber(string span)
		{
			if (span == null)
			{
				this.span = "";
				return;
			}
			this.span = span; 
		}

		/// <summary>
		/// Whether to save card data after a forceSale transaction
		/// </summary>
		public bool getManagePayerData()
		{
			return managePayerData;
		}

		/// <summary>
		/// Set whether to save card data after a forceSale transaction
		/// </summary>
		/// <param name="managePayerData"> boolean indicating whether card data should be saved after
		/// the transaction.  A value of true will save a persistent identifier for the card so that
		/// future transactions can customer can be linked to the corresponding card number. A value of false 
		/// will save the PAN (card number) and forward it with each future
		/// transaction</param>
		public void setManagePayerData(bool managePayerData)
		{
			// Only stored and posted as manage_payer_data "True"/"False"; this class does nothing
			// else with it.
			this.managePayerData = managePayerData;
		}

		/// <summary>
		/// Gets the partialApprovalFlag.  If true, gateway will request partial
		/// approval (if supported by the processing host) of a request that exceeds the amount available on the balance of the customer's
		/// card account.  Currently, eTransact and Dorvelio processing hosts do not support partial approval. 
		/// </summary>
		public bool getPartialApprovalFlag()
		{
			return partialApprovalFlag;
		}

		///<summary>Sets the partialApprovalFlag</summary> 
		///<param name="partialApprovalFlag"> whether to issue partial approval for a transaction. 
		///Currently supported in CLAS account configuration with a TCVN center only.</param>
		public void setPartialApprovalFlag(bool partialApprovalFlag)
		{
			this.partialApprovalFlag = partialApprovalFlag;
		}       

		/// <summary>
		/// Gets the hotel room number
		/// </summary>
		public string getRoomNumber()
		{
			return roomNumber;
		}

		/// <summary>
		/// Sets the hotel room number in order to provide additional lodging data
		/// </summary>
		/// <param name="roomNumber"> designates the hotel room number for which these services are being charged</param>
		public void setRoomNumber(string roomNumber)
		{
			// Unlike most setters here, null is stored as given, not replaced with "".
			this.roomNumber = roomNumber;
		}

		/// <summary>
		/// Gets the EMV chip card data for processing EMV (smart card) transactions, which conforms to TLV (tag length value) format
		/// </summary>
		public string getEmvData()
		{
			return emvData;
		}

		/// <summary>
		/// Sets the EMV chip card data for processing EMV (smart card) transactions, which conforms to TLV (tag length value) format
		/// </summary>
		/// <param name="emvData"> 'Tag Length Value' (TLV) formatted string of EMV Chip Card data</param>
		public void setEmvData(string emvData)
		{
			// Null is stored as given, not replaced with "".
			this.emvData = emvData;
		}

		/// <summary>
		/// Specifies a full void
		/// </summary>
		public bool hasFullVoidFlag()
		{
			return fullVoidFlag;
		}

		/// <summary>
		/// Sets the being fully void
		/// </summary> 
		public void setFullVoidFlag(bool fullVoidFlag)
		{
			// Only stored and posted as full_void_flag; this class does not check it against the
			// charge type.
			this.fullVoidFlag = fullVoidFlag;
		}

		/// <summary>
		/// Specifies the cat level
		/// </summary> 
		public int getCatLevelIndicator() 
		{
			return catLevelIndicator;
		}

		/// <summary>
		/// Sets the cat level (1-6) if not specified defaults to 1 or 2 dependin on cardMemberPresent value
		/// </summary>
		public void setCatLevelIndicator(int catLevelIndicator ) 
		{
			// Stored as given with no range check. The default is 0, and 0 is posted when the
			// setter was never called.
			this.catLevelIndicator = catLevelIndicator;
		}

		/// <summary>
		/// Specifies a fallback flag
		/// </summary>
		public bool hasFallBackFlag()
		{
			return fallBackFlag;
		}

		/// <summary>
		/// Sets a fallback flag which indicates whether the CHIP was read on a CHIP capable device or
		/// the Magnetic stripe was read from a chip capable device
		/// </summary> 
		public void setFallBackFlag(bool fallBackFlag)
		{
			// Only stored and posted as fall_back_flag "True"/"False".
			this.fallBackFlag = fallBackFlag;
		}

		/// <summary>
		/// Gets the AVS rules override setting for a specific transaction
		/// </summary>
		public string getAvsRuleOverride()
		{
			return avsRuleOverride;
		}

		/// <summary>
		/// Sets AVS rules override setting for a specific transaction
		/// </summary>
		/// <param name="avsRuleOverride">One of: AVSRULES_DISABLED, AVSRULES_DECLINE_ON_MISMATCH, AVSRULES_DECLINE_PARTIAL_MISMATCH </param>
		public void setAvsRuleOverride(string avsRuleOverride)
		{
			// Stored as given with no check against the listed values; null is not replaced with
			// "".
			this.avsRuleOverride = avsRuleOverride;
		}

		/// <summary>
		/// Gets the CVV rules override setting for a particular transaction
		/// </summary>
		public string getCvvRuleOverride()
		{
			return cvvRuleOverride;
		}

		/// <summary>
		/// Sets the CVV rules override setting for a specific transaction
		/// </summary>
		/// <param name="cvvRuleOverride">One of: CVVRULES_DISABLED, CVVRULES_DECLINE_ON_MISMATCH, CVVRULES_DECLINE_ON_CODE</param>
		public void setCvvRuleOverride(string cvvRuleOverride)
		{
			// Stored as given with no check against the listed values; null is not replaced with
			// "".
			this.cvvRuleOverride = cvvRuleOverride;
		}

		/// <summary>
		/// Gets the offer capability. This only applies to reauthorization transaction (forceAuth)
		/// </summary>
		public string getOfferCapability()
		{
			return offerCapability;
		}

		/// <summary>
		/// Sets the offer capability.  This only applies to a reauthorization transaction (forceAuth) and specifies whether the 
		/// original authorization provided any offer data and if eTransact or your system is to act upon it
		/// </summary>
		/// <param name="offerCapability">One of:
		/// NONE - processing system WILL NOT act upon any offer returned in the original authorization
		/// SODEXHO_SEAMLESS - processing system WILL act upon the offer returned in the original authorization. Use this for Sodexho "Seamless" cards
		/// BALANCE_INQUIRY - your custom designation when you want to use balance inquiry as part of your in store credit card process
		/// </param>
		public void setOfferCapability(string offerCapability)
		{
			// Stored as given with no check against the listed values.
			this.offerCapability = offerCapability;
		}

		/// <summary>
		/// Gets the register identifier.
		/// </summary>
		public string getLaneIdentifier()
		{
			return laneIdentifier;
		}

		/// <summary>
		/// Sets the lane identifier (register identifier). If not submitted, many card acceptors will not receive Interchange Incentives.
		/// </summary>
		/// <param name="laneIdentifier"> laneIdentifier the POS used to process the transaction.</param>
		public void setLaneIdentifier(string laneIdentifier)
		{
			// Stored as given; null is not replaced with "".
			this.laneIdentifier = laneIdentifier;
		}

		/// <summary>
		/// Whether to bypass offer for the transaction.
		/// </summary>
		public bool getBypassOffer()
		{
			return bypassOffer;
		}

		/// <summary>
		/// Configure bypass pffer transaction.
		/// </summary>
		/// <param name="bypassOffer">boolean indicating whether to bypass offers for the transaction.</param>
		public void setBypassOffer(bool bypassOffer)
		{
			this.bypassOffer = bypassOffer;
		} 
	}
}
