namespace Renvitix
{
	using System;
	using System.Web;
	using System.Collections;
	using System.Globalization;
	using System.Text;

	/// <summary> This class represents a request by a merchant to perform a debit card function (Purchase, Refund, etc.)
	/// </summary>
	public class DebitCardRequest:TransactionRequest
	{
		/// <summary> Determines if the request being sent is a type of purchase, refund, or other function. May
		/// be set to PURCHASE, REFUND, VOUCHER_CLEAR, BALANCE_INQUIRY, QUERY_PURCHASE, QUERY_REFUND, 
		/// REVERSE_PURCHASE, OR REVERSE_REFUND.</returns>
		public static readonly System.String PURCHASE = "PURCHASE";

		/// <summary>Determines if the request being sent is a type of purchase, refund, or other function. May
		/// be set to PURCHASE, REFUND, VOUCHER_CLEAR, BALANCE_INQUIRY, QUERY_PURCHASE, QUERY_REFUND, 
		/// REVERSE_PURCHASE, OR REVERSE_REFUND.</returns>
		public static readonly System.String REFUND = "REFUND";
		
		/// <summary>Determines if the request being sent is a type of purchase, refund, or other function. May
		/// be set to PURCHASE, REFUND, VOUCHER_CLEAR, BALANCE_INQUIRY, QUERY_PURCHASE, QUERY_REFUND, 
		/// REVERSE_PURCHASE, OR REVERSE_REFUND.</returns>
		public static readonly System.String VOUCHER_CLEAR = "VOUCHER_CLEAR";
		
		/// <summary>Determines if the request being sent is a type of purchase, refund, or other function. May
		/// be set to PURCHASE, REFUND, VOUCHER_CLEAR, BALANCE_INQUIRY, QUERY_PURCHASE, QUERY_REFUND, 
		/// REVERSE_PURCHASE, OR REVERSE_REFUND.</returns>
		public static readonly System.String BALANCE_INQUIRY = "BALANCE_INQUIRY";
		
		/// <summary>Determines if the request being sent is a type of purchase, refund, or other function. May
		/// be set to PURCHASE, REFUND, VOUCHER_CLEAR, BALANCE_INQUIRY, QUERY_PURCHASE, QUERY_REFUND, 
		/// REVERSE_PURCHASE, OR REVERSE_REFUND.</returns>
		public static readonly System.String QUERY_PURCHASE = "QUERY_PURCHASE";
		
		/// <summary>Determines if the request being sent is a type of purchase, refund, or other function. May
		/// be set to PURCHASE, REFUND, VOUCHER_CLEAR, BALANCE_INQUIRY, QUERY_PURCHASE, QUERY_REFUND, 
		/// REVERSE_PURCHASE, OR REVERSE_REFUND.</returns>
		public static readonly System.String QUERY_REFUND = "QUERY_REFUND";
		
		/// <summary>Determines if the request being sent is a type of purchase, refund, or other function. May
		/// be set to PURCHASE, REFUND, VOUCHER_CLEAR, BALANCE_INQUIRY, QUERY_PURCHASE, QUERY_REFUND, 
		/// REVERSE_PURCHASE, OR REVERSE_REFUND.</returns>
		public static readonly System.String REVERSE_PURCHASE = "REVERSE_PURCHASE";
		
		/// <summary>Determines if the request being sent is a type of purchase, refund, or other function. May
		/// be set to PURCHASE, REFUND, VOUCHER_CLEAR, BALANCE_INQUIRY, QUERY_PURCHASE, QUERY_REFUND, 
		/// REVERSE_PURCHASE, OR REVERSE_REFUND.</returns>
		public static readonly System.String REVERSE_REFUND = "REVERSE_REFUND";
		
		// Transaction Condition Codes
		public static readonly int TCC_CARDHOLDER_PRESENT_RETAIL_ORDER_KEYED = 9;
		/// <summary>
		/// These codes are posted as integers in transaction_condition_code through
		/// setTransactionConditionCode.
		/// </summary>
		public static readonly int TCC_EMV_CHIP_AND_PIN = 16;
		public static readonly int TCC_EMV_CHIP_AND_SIGNATURE = 17;
		public static readonly int TCC_NFC_CONTACTLESS_CHIP_READ = 18;
		public static readonly int TCC_NFC_CONTACTLESS_MAGSTRIPE_READ = 19;
		public static readonly int TCC_CARDHOLDER_PRESENT_SWIPED_PIN_SUPPLIED = 60;
		public static readonly int TCC_CARDHOLDER_PRESENT_KEYED_PIN_SUPPLIED = 61;

		/// <summary>Determines if the transaction is checked for duplicates.  The value may be set to 
		/// CHECK, OVERRIDE, or NO_CHECK.</returns>
		public static readonly System.String CHECK = "CHECK";

		/// <summary>Determines if the transaction is checked for duplicates.  The value may be set to 
		/// CHECK, OVERRIDE, or NO_CHECK.</returns>
		public static readonly System.String OVERRIDE = "OVERRIDE";

		/// <summary>Determines if the transaction is checked for duplicates.  The value may be set to 
		/// CHECK, OVERRIDE, or NO_CHECK.</returns>
		public static readonly System.String NO_CHECK = "NO_CHECK";

		/// <summary>
		/// Normal account identifier.  This should be sent in the account type (47) tag for non-food stamp transactions.
		/// </summary>
		public static readonly System.String ACCOUNTTYPE_DEFAULT = "2";

		/// <summary>
		/// Cash benefit account identifier.  This should be sent in the account type (47) tag for food stamp cash transactions.
		/// </summary>
		public static readonly System.String ACCOUNTTYPE_CASH_BENEFIT = "3";

		/// <summary>
		/// Food stamp account identifier.  This should be sent in the account type (47) tag for food stamp purchase transactions.
		/// </summary>
		public static readonly System.String ACCOUNTTYPE_FOOD_STAMP = "4";
		
		/// <summary>
		/// The int and bool fields have no initializer, so an unset TCC and CAT level are posted as
		/// 0 and an unset bypass flag as False.
		/// </summary>
		private int tcc;
		private System.String primaryAccountNumber = "";
		private System.String expireMonth = "";
		private System.String expireYear = "";
		private System.String chargeType = "";
		/// <summary>
		/// Amounts start at -1 to mean "not supplied". The setters never accept a negative value,
		/// so -1 only comes from this default or from passing null to a string overload.
		/// getPostString sends it as "-1".
		/// </summary>
		private double chargeTotal = - 1;
		private System.String orderId = "";
		private System.String referenceId = "";
		private System.String orderDescription = "";
		private System.String orderUserId = "";
		private double taxAmount = - 1;
		private double shippingCharge = - 1;
		private System.String poNumber = "";
		private int catLevelIndicator;
		private System.String orderCustomerId = "";
		private System.String track2 = "";
		private System.String taxExempt = "";
		private System.String buyerCode = "";
		private System.String invoiceNumber = "";
		private System.String bankApprovalCode = "";
		private System.String duplicateCheck = "";
		private System.String accountType = "";
		private double cashBackAmount = - 1;
		private System.String deviceTerminalId = "";
		private System.String keySerialNumber = "";
		private System.String encryptedPIN = "";
		private System.String voucherNumber = "";
		private System.String billFirstName = "";
		private System.String billLastName = "";
		private System.String billMiddleName = "";
		private System.String billCustomerTitle = "";
		private System.String billCompany = "";
		private System.String billAddressOne = "";
		private System.String billAddressTwo = "";
		private System.String billCity = "";
		private System.String billStateOrProvince = "";
		private System.String billPostalCode = "";
		private System.String billCountryCode = "";
		private System.String billEmail = "";
		private System.String billPhone = "";
		private System.String billFax = "";
		private System.String billNote = "";
		private System.String shipFirstName = "";
		private System.String shipLastName = "";
		private System.String shipMiddleName = "";
		private System.String shipCustomerTitle = "";
		private System.String shipCompany = "";
		private System.String shipAddressOne = "";
		private System.String shipAddressTwo = "";
		private System.String shipCity = "";
		private System.String shipStateOrProvince = "";
		private System.String shipPostalCode = "";
		private System.String shipCountryCode = "";
		private System.String shipEmail = "";
		private System.String shipPhone = "";
		private System.String shipFax = "";
		private System.String shipNote = "";
		private System.String magneticSignature = "";
		private System.String magneticSignatureStatus = "";
		private System.String msrDeviceSerialNumber = "";
		private System.String msrEncryptionType = "";
		private System.String msrKeySerialNumber = "";
		private System.String emvData = "";
		private System.String offerCapability = "";
		private System.String laneIdentifier = "";
		private bool bypassOffer;

		/// <summary>Default constructor</returns>
		public DebitCardRequest():base()
		{
		}
		
		/// <summary>Returns the mailing address of the customer</returns>
		public System.String getBillAddressOne()
		{
			return billAddressOne;
		}
		
		/// <summary>Returns the second line of the mailing address of the customer</returns>
		public System.String getBillAddressTwo()
		{
			return billAddressTwo;
		}
		
		/// <summary>Returns the city of the mailing address of the customer</returns>
		public System.String getBillCity()
		{
			return billCity;
		}
		
		/// <summary>Returns the company name the customer is a part of for the mailing address of the
		/// customer.</returns>
		public System.String getBillCompany()
		{
			return billCompany;
		}
		
		/// <summary>Returns the country code of the mailing address of the customer</returns>
		public System.String getBillCountryCode()
		{
			return billCountryCode;
		}
		
		/// <summary>Returns the title of the customer for the mailing address (Mr., Ms., Dr. etc.)</returns>
		public System.String getBillCustomerTitle()
		{
			return billCustomerTitle;
		}
		
		/// <summary>Returns the e-mail address of the customer for the mailing address</returns>
		public System.String getBillEmail()
		{
			return billEmail;
		}
		
		/// <summary>Returns the fax number of the customer for the mailing address</returns>
		public System.String getBillFax()
		{
			return billFax;
		}
		
		/// <summary>Returns the first name of the customer for the mailing address</returns>
		public System.String getBillFirstName()
		{
			return billFirstName;
		}
		
		/// <summary>Returns the last name of the customer for the mailing address</returns>
		public System.String getBillLastName()
		{
			return billLastName;
		}
		
		/// <summary>Returns the middle name of the customer for the mailing address</returns>
		public System.String getBillMiddleName()
		{
			return billMiddleName;
		}
		
		/// <summary>Returns the note associated with the mailing address of the customer</returns>
		public System.String getBillNote()
		{
			return billNote;
		}
		
		/// <summary>Returns the phone number of the customer for the mailing address</returns>
		public System.String getBillPhone()
		{
			return billPhone;
		}
		
		/// <summary>Returns the postal code of the mailing address of the customer</returns>
		public System.String getBillPostalCode()
		{
			return billPostalCode;
		}
		
		/// <summary>Returns the state or province of the mailing address of the customer</returns>
		public System.String getBillStateOrProvince()
		{
			return billStateOrProvince;
		}
		
		/// <summary>Returns the amount this card charge will be for</returns>
		public double getChargeTotal()
		{
			return chargeTotal;
		}
		
		/// <summary>Returns the type of charge that will be performed, for this request (Purchase, 
		/// Refund, Void, etc.)</returns>
		///  <seealso cref="PURCHASE">
		///  </seealso>
		///  <seealso cref="REFUND">
		///  </seealso>
		///  <seealso cref="QUERY_PURCHASE">
		///  </seealso>
		///  <seealso cref="QUERY_REFUND">
		///  </seealso>
		///  <seealso cref="REVERSE_PURCHASE">
		///  </seealso>
		///  <seealso cref="REVERSE_REFUND">
		///  </seealso>
		///  <seealso cref="VOUCHER_CLEAR">
		///  </seealso>
		///  <seealso cref="BALANCE_INQUIRY">
		///  </seealso>
		public System.String getChargeType()
		{
			return chargeType;
		}
		
		/// <summary>Returns the account number on the card that will be charged</returns>
		public System.String getPrimaryAccountNumber()
		{
			return primaryAccountNumber;
		}
		
		/// <summary>Returns the expiration month for the card, as it appears on the front of the card.</returns>
		public System.String getExpireMonth()
		{
			return expireMonth;
		}
		
		/// <summary>Returns the expiration year for the card, as it appears on the front of the card.</returns>
		public System.String getExpireYear()
		{
			return expireYear;
		}
		
		/// <summary>Returns the order description. </returns>
		public System.String getOrderDescription()
		{
			return orderDescription;
		}
		
		/// <summary>Returns the order id.  The order ID holds the invoice number for transactions.</returns>
		public System.String getOrderId()
		{
			return orderId;
		}

		/// <summary>Returns the order user id. </returns>
		public System.String getOrderUserId()
		{
			return orderUserId;
		}
		
		/// <summary>Returns the first line of the shipping address of the customer</returns>
		public System.String getShipAddressOne()
		{
			return shipAddressOne;
		}
		
		/// <summary>Returns the second line of the shipping address of the customer</returns>
		public System.String getShipAddressTwo()
		{
			return shipAddressTwo;
		}

		/// <summary>Returns the city of the shipping address of the customer</returns>
		public System.String getShipCity()
		{
			return shipCity;
		}
		
		/// <summary>Returns the company name the customer is a part of for the shipping address of the
		/// customer.</returns>
		public System.String getShipCompany()
		{
			return shipCompany;
		}
		
		/// <summary>Returns the country code of the shipping address of the customer</returns>
		public System.String getShipCountryCode()
		{
			return shipCountryCode;
		}
		
		/// <summary>Returns the title of the customer for the shipping address (Mr., Ms., Dr. etc.)</returns>
		public System.String getShipCustomerTitle()
		{
			return shipCustomerTitle;
		}
		
		/// <summary>Returns the e-mail address of the customer for the shipping address</returns>
		public System.String getShipEmail()
		{
			return shipEmail;
		}
		
		/// <summary>Returns the fax number of the customer for the shipping address</returns>
		public System.String getShipFax()
		{
			return shipFax;
		}
		
		/// <summary>Returns the first name of the customer for the shipping address</returns>
		public System.String getShipFirstName()
		{
			return shipFirstName;
		}
		
		/// <summary>Returns the last name of the customer for the shipping address</returns>
		public System.String getShipLastName()
		{
			return shipLastName;
		}
		
		/// <summary>Returns the middle name of the customer for the shipping address</returns>
		public System.String getShipMiddleName()
		{
			return shipMiddleName;
		}
		
		/// <summary>Returns the note associated with the shipping address of the customer</returns>
		public System.String getShipNote()
		{
			return shipNote;
		}
		
		/// <summary>Returns the phone number of the customer for the shipping address</returns>
		public System.String getShipPhone()
		{
			return shipPhone;
		}
		
		/// <summary>Returns the shipping cost for the order</returns>
		public double getShippingCharge()
		{
			return shippingCharge;
		}
		
		/// <summary>Returns the postal code of the shipping address of the customer</returns>
		public System.String getShipPostalCode()
		{
			return shipPostalCode;
		}
		
		/// <summary>Returns the state or province of the shipping address of the customer</returns>
		public System.String getShipStateOrProvince()
		{
			return shipStateOrProvince;
		}

		/// <summary>Returns the tax amount</returns>
		public double getTaxAmount()
		{
			return taxAmount;
		}
		
		/// <summary>Returns the PO for the specified transaction</returns>
		public System.String getPurchaseOrderNumber()
		{
			return poNumber;
		}
		
		/// <summary>Returns the TCC (Transaction Condition Code) for this transaction.</returns>
		public int getTransactionConditionCode()
		{
			return tcc;
		}
		
		/// <summary>Returns the order customer id (alpha-numeric)</returns>
		public System.String getOrderCustomerId()
		{
			return orderCustomerId;
		}
		
		
		/// <summary>Returns the magnetic stripe track2 of the card being used for the transaction</returns>
		public System.String getTrack2()
		{
			return track2;
		}

		/// <summary>Returns a boolean that indicates whether or not the order is tax exempt.  A value of 1 
		/// should be returned if the order is tax exempt.  A value of 0 should be returned if the order
		/// is not tax exempt.</returns>
		public System.String getTaxExempt()
		{
			return taxExempt;
		}
		
		/// <summary>Returns the Level III code identifying the departmental draft code</returns>
		public System.String getBuyerCode()
		{
			return buyerCode;
		}
		
		/// <summary>Returns the invoice number</returns>
		public System.String getInvoiceNumber()
		{
			return invoiceNumber;
		}
		
		/// <summary>Returns the bank approval code for the transaction</returns>
		public System.String getBankApprovalCode()
		{
			return bankApprovalCode;
		}
		
		/// <summary>The Duplicate Check flag will determine if the transaction being run will be checked for duplicates.  This
		/// flag defaults to CHECK if set as not set explicitly (CHECK, OVERRIDE, NO_CHECK)</returns>
		public System.String getDuplicateCheck()
		{
			return duplicateCheck;
		}
		
		/// <summary>Returns the bank account type that will be used for this request (default, or food stamp)</returns>
		public System.String getAccountType()
		{
			return accountType;
		}
		
		/// <summary>Returns the cash back amount for check card transactions</returns>
		public double getCashBackAmount()
		{
			return cashBackAmount;
		}

		/// <summary>Returns the device terminal id of the card swipe</returns>
		public System.String getDeviceTerminalId()
		{
			return deviceTerminalId;
		}
		
		/// <summary>Returns the terminals serial number (for pin debit processing on a POS (retail) device)</returns>
		/// <summary>DEPRECATED as of JalvaTro 12.6 use getMSRKeySerialNumber()
		/// </summary>
		public System.String getKeySerialNumber()
		{
			return keySerialNumber;
		}
		
		/// <summary>Returns the encrypted PIN (for pin debit processing on a POS (retail) device)</returns>
		public System.String getEncryptedPIN()
		{
			return encryptedPIN;
		}
		
		/// <summary>Returns the voucher number for a debit card transaction.</returns>
		public System.String getVoucherNumber()
		{
			return voucherNumber;
		}
		
		
		
		/// <summary>Outputs an instance of DebitCardResponse object, as a TransactionResponse. The method is used
		/// by parent classes to return a specific subclass type, for a given request, since some fields
		/// may vary in naming of the fields.</returns>
		///  <seealso cref="TransactionResponse.TransactionResponse">
		///  </seealso>
		internal override TransactionResponse getTransResponseObject(Hashtable etransResponse)
		{
			// The base class calls this to build a response of the matching type from the parsed
			// response table.
			return new DebitCardResponse(etransResponse);
		}
		
		/// <summary>Sets the Level III code identifying the departmental draft code</returns>
		///  <param name="buyerCode">the buyerCode to set</param>
		public void setBuyerCode(System.String buyerCode)
		{
			// Like most string setters here, null is stored as "" so getPostString never encodes a
			// null value.
			if (buyerCode == null)
			{
				this.buyerCode = "";
				return ;
			}
			
			this.buyerCode = buyerCode;
		}
		
		/// <summary>Sets the mailing address of the customer</returns>
		public void setBillAddressOne(System.String billAddressOne)
		{
			if (billAddressOne == null)
			{
				this.billAddressOne = "";
				return ;
			}
			
			this.billAddressOne = billAddressOne;
		}
		
		/// <summary>Sets the second line of the mailing address of the customer</returns>
		public void setBillAddressTwo(System.String billAddressTwo)
		{
			if (billAddressTwo == null)
			{
				this.billAddressTwo = "";
				return ;
			}
			
			this.billAddressTwo = billAddressTwo;
		}
		
		/// <summary>Sets the city of the mailing address of the customer</returns>
		public void setBillCity(System.String billCity)
		{
			if (billCity == null)
			{
				this.billCity = "";
				return ;
			}
			
			this.billCity = billCity;
		}
		
		/// <summary>Sets the company name of the mailing address of the customer</returns>
		public void setBillCompany(System.String billCompany)
		{
			if (billCompany == null)
			{
				this.billCompany = "";
				return ;
			}
			
			this.billCompany = billCompany;
		}
		
		/// <summary>Sets the country code of the mailing address of the customer.  The code must be one of
		/// the known country codes.</returns>
		public void setBillCountryCode(System.String billCountryCode)
		{
			// Null and "" both clear the billing country. Only a non-empty code is checked against
			// CountryCodes.
			if (billCountryCode == null || "".Equals(billCountryCode))
			{
				this.billCountryCode = "";
				return ;
			}
			
			// The code is stored only if CountryCodes accepts it; otherwise the earlier value is
			// kept and an exception is thrown.
			if (CountryCodes.isValidCountryCode(billCountryCode))
			{
				this.billCountryCode = billCountryCode;
				return ;
			}
			
			throw new TransactionProtocolException("Invalid request field: country code (for billing address) is not one of the specified country codes.", ResponseCodes.INVALID_REQUEST_FIELD);
		}
		
		/// <summary>Sets the title of the customer for the mailing address (Mr., Ms., Dr. etc.)</returns>
		public void setBillCustomerTitle(System.String billCustomerTitle)
		{
			if (billCustomerTitle == null)
			{
				this.billCustomerTitle = "";
				return ;
			}
			
			this.billCustomerTitle = billCustomerTitle;
		}
		
		/// <summary>Sets the e-mail address of the customer for the mailing address</returns>
		public void setBillEmail(System.String billEmail)
		{
			if (billEmail == null)
			{
				this.billEmail = "";
				return ;
			}
			
			this.billEmail = billEmail;
		}
		
		/// <summary>Sets the fax number of the customer for the mailing address</returns>
		public void setBillFax(System.String billFax)
		{
			if (billFax == null)
			{
				this.billFax = "";
				return ;
			}
			
			this.billFax = billFax;
		}
		
		/// <summary>Sets the first name of the customer for the mailing address</returns>
		public void setBillFirstName(System.String billFirstName)
		{
			if (billFirstName == null)
			{
				this.billFirstName = "";
				return ;
			}
			
			this.billFirstName = billFirstName;
		}
		
		/// <summary>Sets the last name of the customer for the mailing address</returns>
		public void setBillLastName(System.String billLastName)
		{
			if (billLastName == null)
			{
				this.billLastName = "";
				return ;
			}
			
			this.billLastName = billLastName;
		}
		
		/// <summary>Sets the middle name of the customer for the mailing address</returns>
		public void setBillMiddleName(System.String billMiddleName)
		{
			if (billMiddleName == null)
			{
				this.billMiddleName = "";
				return ;
			}
			
			this.billMiddleName = billMiddleName;
		}
		
		/// <summary>Sets the note associated with the mailing address of the customer</returns>
		public void setBillNote(System.String billNote)
		{
			if (billNote == null)
			{
				this.billNote = "";
				return ;
			}
			
			this.billNote = billNote;
		}
		
		/// <summary>Sets the phone number of the customer for the mailing address</returns>
		public void setBillPhone(System.String billPhone)
		{
			if (billPhone == null)
			{
				this.billPhone = "";
				return ;
			}
			
			this.billPhone = billPhone;
		}
		
		/// <summary>Sets the postal code of the mailing address of the customer</returns>
		public void setBillPostalCode(System.String billPostalCode)
		{
			if (billPostalCode == null)
			{
				this.billPostalCode = "";
				return ;
			}
			
			this.billPostalCode = billPostalCode;
		}
		
		/// <summary>Sets the state or province of the mailing address of the customer</returns>
		public void setBillStateOrProvince(System.String billStateOrProvince)
		{
			if (billStateOrProvince == null)
			{
				this.billStateOrProvince = "";
				return ;
			}
			
			this.billStateOrProvince = billStateOrProvince;
		}
		
		/// <summary>Sets the amount this card charge will be for.  The amount cannot be negative.</returns>
		public void setChargeTotal(double chargeTotal)
		{
			// Zero is allowed; only values below zero are refused, so -1 can never be stored
			// through this method.
			if (chargeTotal < 0)
			{
				throw new TransactionProtocolException("Invalid request field: charge total cannot be negative.", ResponseCodes.INVALID_REQUEST_FIELD);
			}
			
			this.chargeTotal = chargeTotal;
		}
		
		/// <summary>Sets the amount this card charge will be for, given as a numeric string.</returns>
		public void setChargeTotal(System.String chargeTotal)
		{
			if (chargeTotal == null)
			{
				// Null resets the amount to the unset marker -1 rather than leaving the earlier
				// value in place.
				this.chargeTotal = - 1;
				return ;
			}
			
			try
			{
				// The string overload passes its work to the double overload, so the same
				// non-negative rule applies to both. Any exception thrown inside this try is
				// reported as the numeric-value error, including the one raised for a negative
				// amount.
				setChargeTotal(System.Convert.ToDouble(chargeTotal, CultureInfo.InvariantCulture));
			}
			catch (System.Exception e)
			{
				// The text of the underlying exception is appended to the message, so callers see
				// why the parse or check failed.
				throw new TransactionProtocolException("Invalid request field: charge total must be a numeric value." + e.ToString(), ResponseCodes.INVALID_REQUEST_FIELD);
			}
		}
		
		/// <summary>Sets the type of charge that will be performed, for this request (Purchase, 
		/// Refund, etc.)</returns>
		public void setChargeType(System.String chargeType)
		{
			// Null clears the charge type, while an empty string is rejected. An empty value can
			// therefore only come from null or from the field default.
			if (chargeType == null)
			{
				this.chargeType = "";
				return ;
			}
			
			if (chargeType.Equals(""))
			{
				// An empty string is a caller error here, not a reset.
				throw new TransactionProtocolException("Invalid request field: charge type.", ResponseCodes.INVALID_REQUEST_FIELD);
			}
			
			if (chargeType != PURCHASE && chargeType != REFUND && chargeType != VOUCHER_CLEAR && chargeType != BALANCE_INQUIRY && chargeType != QUERY_PURCHASE && chargeType != QUERY_REFUND && chargeType != REVERSE_PURCHASE && chargeType != REVERSE_REFUND)
			{
				throw new TransactionProtocolException("Invalid request field: charge type is not one of the specified charge types.", ResponseCodes.INVALID_REQUEST_FIELD);
			}
			
			this.chargeType = chargeType;
		}
		
		/// <summary>Sets the account number on the card that will be charged.  The value must be numeric.</returns>
		public void setPrimaryAccountNumber(System.String primaryAccountNumber)
		{
			if (primaryAccountNumber == null)
			{
				this.primaryAccountNumber = "";
				return ;
			}
			
			try
			{
				// The parse serves only as a digits check and its result is discarded. The
				// original string is stored, so leading zeros survive, for example "0041..." stays
				// as typed. A value too large for a 64-bit unsigned integer is rejected here.
				System.Convert.ToUInt64(primaryAccountNumber);
			}
			catch (System.Exception)
			{
				// Parse failures, including empty input and overflow, all map to this one protocol
				// error.
				throw new TransactionProtocolException("Invalid request field: primary account number must be a numeric value.", ResponseCodes.INVALID_REQUEST_FIELD);
			}
			
			this.primaryAccountNumber = primaryAccountNumber;
		}
		
		/// <summary>Sets the expiration month for the card (1 through 12).</returns>
		public void setExpireMonth(System.String expireMonth)
		{
			if (expireMonth == null)
			{
				this.expireMonth = "";
				return ;
			}
			
			int month = 0;
			try
			{
				// The parsed month is used only for the range check; the caller's original text is
				// stored, so "07" stays "07".
				month = System.Convert.ToInt32(expireMonth);
			}
			catch (System.Exception)
			{
				throw new TransactionProtocolException("Invalid request field: expire month must be a numeric value.", ResponseCodes.INVALID_REQUEST_FIELD);
			}
			
			// Months 1 through 12 are accepted; 0 and 13 are the first rejected values on each
			// side.
			if (month < 1 || month > 12)
			{
				throw new TransactionProtocolException("Invalid request field: expire month must be between 0 and 13.", ResponseCodes.INVALID_REQUEST_FIELD);
			}
			
			this.expireMonth = expireMonth;
		}
		
		/// <summary>Sets the expiration year for the card, as 4 numeric characters.</returns>
		public void setExpireYear(System.String expireYear)
		{
			if (expireYear == null)
			{
				this.expireYear = "";
				return ;
			}
			
			// The length is checked before parsing, so a numeric two-digit year such as "27" is
			// refused and only a four-character value like "2027" gets through.
			if (expireYear.Length != 4)
			{
				throw new TransactionProtocolException("Invalid request field: expire year must be 4 numeric characters.", ResponseCodes.INVALID_REQUEST_FIELD);
			}
			
			try
			{
				// The parse only confirms the four characters are numeric; the string itself is
				// stored.
				System.Convert.ToInt32(expireYear);
			}
			catch (System.Exception)
			{
				throw new TransactionProtocolException("Invalid request field: expire year must be a numeric value.", ResponseCodes.INVALID_REQUEST_FIELD);
			}
			
			this.expireYear = expireYear;
		}
		
		/// <summary>Sets the order description.</returns>
		public void setOrderDescription(System.String orderDescription)
		{
			if (orderDescription == null)
			{
				this.orderDescription = "";
				return ;
			}
			
			this.orderDescription = orderDescription;
		}
		
		/// <summary>Sets the order id.</returns>
		public void setOrderId(System.String orderId)
		{
			if (orderId == null)
			{
				this.orderId = "";
				return ;
			}
			
			this.orderId = orderId;
		}
		
		/// <summary>Sets the order user id.</returns>
		public void setOrderUserId(System.String orderUserId)
		{
			if (orderUserId == null)
			{
				this.orderUserId = "";
				return ;
			}
			
			this.orderUserId = orderUserId;
		}
		
		/// <summary>Sets the reference identifier for EMV transaction</returns>
		public void setReferenceId(System.String referenceId)
		{
			if (referenceId == null)
			{
				this.referenceId = "";
				return ;
			}
			
			this.referenceId = referenceId;
		}
		
		/// <summary>Sets the first line of the shipping address of the customer</returns>
		public void setShipAddressOne(System.String shipAddressOne)
		{
			if (shipAddressOne == null)
			{
				this.shipAddressOne = "";
				return ;
			}
			
			this.shipAddressOne = shipAddressOne;
		}
		
		/// <summary>Sets the second line of the shipping address of the customer</returns>
		public void setShipAddressTwo(System.String shipAddressTwo)
		{
			if (shipAddressTwo == null)
			{
				this.shipAddressTwo = "";
				return ;
			}
			
			this.shipAddressTwo = shipAddressTwo;
		}
		
		/// <summary>Sets the city of the shipping address of the customer</returns>
		public void setShipCity(System.String shipCity)
		{
			if (shipCity == null)
			{
				this.shipCity = "";
				return ;
			}
			
			this.shipCity = shipCity;
		}
		
		/// <summary>Sets the company name of the shipping address of the customer</returns>
		public void setShipCompany(System.String shipCompany)
		{
			if (shipCompany == null)
			{
				this.shipCompany = "";
				return ;
			}
			
			this.shipCompany = shipCompany;
		}
		
		/// <summary>Sets the country code of the shipping address of the customer.  The code must be one of
		/// the known country codes.</returns>
		public void setShipCountryCode(System.String shipCountryCode)
		{
			// The same rule as the billing country: null or "" clears, anything else must pass
			// CountryCodes or throw.
			if (shipCountryCode == null || "".Equals(shipCountryCode))
			{
				this.shipCountryCode = "";
				return ;
			}
			
			if (CountryCodes.isValidCountryCode(shipCountryCode))
			{
				this.shipCountryCode = shipCountryCode;
				return ;
			}
			
			throw new TransactionProtocolException("Invalid request field: country code (for shipping address) is not one of the specified country codes.", ResponseCodes.INVALID_REQUEST_FIELD);
		}
		
		/// <summary>Sets the title of the customer for the shipping address (Mr., Ms., Dr. etc.)</returns>
		public void setShipCustomerTitle(System.String shipCustomerTitle)
		{
			if (shipCustomerTitle == null)
			{
				this.shipCustomerTitle = "";
				return ;
			}
			
			this.shipCustomerTitle = shipCustomerTitle;
		}
		
		/// <summary>Sets the e-mail address of the customer for the shipping address</returns>
		public void setShipEmail(System.String shipEmail)
		{
			if (shipEmail == null)
			{
				this.shipEmail = "";
				return ;
			}
			
			this.shipEmail = shipEmail;
		}
		
		/// <summary>Sets the fax number of the customer for the shipping address</returns>
		public void setShipFax(System.String shipFax)
		{
			if (shipFax == null)
			{
				this.shipFax = "";
				return ;
			}
			
			this.shipFax = shipFax;
		}
		
		/// <summary>Sets the first name of the customer for the shipping address</returns>
		public void setShipFirstName(System.String shipFirstName)
		{
			if (shipFirstName == null)
			{
				this.shipFirstName = "";
				return ;
			}
			
			this.shipFirstName = shipFirstName;
		}
		
		/// <summary>Sets the last name of the customer for the shipping address</returns>
		public void setShipLastName(System.String shipLastName)
		{
			if (shipLastName == null)
			{
				this.shipLastName = "";
				return ;
			}
			
			this.shipLastName = shipLastName;
		}
		
		/// <summary>Sets the middle name of the customer for the shipping address</returns>
		public void setShipMiddleName(System.String shipMiddleName)
		{
			if (shipMiddleName == null)
			{
				this.shipMiddleName = "";
				return ;
			}
			
			this.shipMiddleName = shipMiddleName;
		}
		
		/// <summary>Sets the note associated with the shipping address of the customer</returns>
		public void setShipNote(System.String shipNote)
		{
			if (shipNote == null)
			{
				this.shipNote = "";
				return ;
			}
			
			this.shipNote = shipNote;
		}
		
		/// <summary>Sets the phone number of the customer for the shipping address</returns>
		public void setShipPhone(System.String shipPhone)
		{
			if (shipPhone == null)
			{
				this.shipPhone = "";
				return ;
			}
			
			this.shipPhone = shipPhone;
		}
		
		/// <summary>Sets the shipping cost for the order.  The amount cannot be negative.</returns>
		public void setShippingCharge(double shippingCharge)
		{
			// Zero is allowed, and a refused value leaves the previous amount unchanged.
			if (shippingCharge < 0)
			{
				throw new TransactionProtocolException("Invalid request field: shipping charge cannot be negative.", ResponseCodes.INVALID_REQUEST_FIELD);
			}
			
			this.shippingCharge = shippingCharge;
		}
		
		/// <summary>Sets the shipping cost for the order, given as a numeric string.</returns>
		public void setShippingCharge(System.String shippingCharge)
		{
			// Null resets the shipping charge to the unset marker -1.
			if (shippingCharge == null)
			{
				this.shippingCharge = - 1;
				return ;
			}
			
			try
			{
				// The double overload enforces the non-negative rule. Any failure inside this try
				// surfaces as the numeric-value error.
				setShippingCharge(System.Convert.ToDouble(shippingCharge, CultureInfo.InvariantCulture));
			}
			catch (System.Exception)
			{
				throw new TransactionProtocolException("Invalid request field: shipping charge must be a numeric value.", ResponseCodes.INVALID_REQUEST_FIELD);
			}
		}
		
		/// <summary>Sets the postal code of the shipping address of the customer</returns>
		public void setShipPostalCode(System.String shipPostalCode)
		{
			if (shipPostalCode == null)
			{
				this.shipPostalCode = "";
				return ;
			}
			
			this.shipPostalCode = shipPostalCode;
		}
		
		/// <summary>Sets the state or province of the shipping address of the customer</returns>
		public void setShipStateOrProvince(System.String shipStateOrProvince)
		{
			if (shipStateOrProvince == null)
			{
				this.shipStateOrProvince = "";
				return ;
			}
			
			this.shipStateOrProvince = shipStateOrProvince;
		}
		
		/// <summary>Sets the tax amount.  The amount cannot be negative.</returns>
		public void setTaxAmount(double taxAmount)
		{
			// Zero is allowed; only negative values are refused.
			if (taxAmount < 0)
			{
				throw new TransactionProtocolException("Invalid request field: tax amount cannot be negative.", ResponseCodes.INVALID_REQUEST_FIELD);
			}
			
			this.taxAmount = taxAmount;
		}
		
		/// <summary>Sets the tax amount, given as a numeric string.</returns>
		public void setTaxAmount(System.String taxAmount)
		{
			// Null resets the tax amount to the unset marker -1.
			if (taxAmount == null)
			{
				this.taxAmount = - 1;
				return ;
			}
			
			try
			{
				setTaxAmount(System.Convert.ToDouble(taxAmount, CultureInfo.InvariantCulture));
			}
			catch (System.Exception)
			{
				throw new TransactionProtocolException("Invalid request field: tax amount must be a numeric value.", ResponseCodes.INVALID_REQUEST_FIELD);
			}
		}
		
		/// <summary>Sets the bank approval code for the transaction</returns>
		public void setBankApprovalCode(System.String bankApprovalCode)
		{
			if (bankApprovalCode == null)
			{
				this.bankApprovalCode = "";
				return ;
			}
			
			this.bankApprovalCode = bankApprovalCode;
		}
		
		/// <summary>Sets the Duplicate Check flag (CHECK, OVERRIDE, NO_CHECK)</returns>
		public void setDuplicateCheck(System.String duplicateCheck)
		{
			// As with charge type, null resets the flag but an empty string throws.
			if (duplicateCheck == null)
			{
				this.duplicateCheck = "";
				return ;
			}
			
			// An empty string throws rather than clearing the flag.
			if (duplicateCheck.Equals(""))
			{
				throw new TransactionProtocolException("Invalid request field: duplicate check.", ResponseCodes.INVALID_REQUEST_FIELD);
			}
			
			if (duplicateCheck != CHECK && duplicateCheck != OVERRIDE && duplicateCheck != NO_CHECK)
			{
				throw new TransactionProtocolException("Invalid request field: duplicate check is not one of the specified types.", ResponseCodes.INVALID_REQUEST_FIELD);
			}
			
			this.duplicateCheck = duplicateCheck;
		}
		
		/// <summary>Sets the bank account type that will be used for this request</returns>
		public void setAccountType(System.String accountType)
		{
			// The value is not checked against the ACCOUNTTYPE_ constants; any non-null string is
			// stored.
			if (accountType == null)
			{
				this.accountType = "";
				return ;
			}
			
			this.accountType = accountType;
		}
		
		/// <summary>Sets the cash back amount for check card transactions.  The amount cannot be negative.</returns>
		public void setCashBackAmount(double cashBackAmount)
		{
			// Zero is allowed; only negative values are refused.
			if (cashBackAmount < 0)
			{
				throw new TransactionProtocolException("Invalid request field: cash back amount cannot be negative.", ResponseCodes.INVALID_REQUEST_FIELD);
			}
			
			this.cashBackAmount = cashBackAmount;
		}
		
		/// <summary>Sets the cash back amount for check card transactions, given as a numeric string.</returns>
		public void setCashBackAmount(System.String cashBackAmount)
		{
			// Null resets the cash back amount to the unset marker -1.
			if (cashBackAmount == null)
			{
				this.cashBackAmount = - 1;
				return ;
			}
			
			try
			{
				setCashBackAmount(System.Convert.ToDouble(cashBackAmount, CultureInfo.InvariantCulture));
			}
			catch (System.Exception)
			{
				throw new TransactionProtocolException("Invalid request field: cash back amount must be a numeric value.", ResponseCodes.INVALID_REQUEST_FIELD);
			}
		}
		
		/// <summary>Sets the device terminal id of the card swipe</returns>
		public void setDeviceTerminalId(System.String deviceTerminalId)
		{
			if (deviceTerminalId == null)
			{
				this.deviceTerminalId = "";
				return ;
			}
			
			this.deviceTerminalId = deviceTerminalId;
		}
		
		/// <summary>Sets the terminals serial number (for pin debit processing on a POS (retail) device)</returns>
		public void setKeySerialNumber(System.String keySerialNumber)
		{
			// This value is posted as key_serial_number, separately from msr_key_serial_number.
			if (keySerialNumber == null)
			{
				this.keySerialNumber = "";
				return ;
			}
			
			this.keySerialNumber = keySerialNumber;
		}
		
		/// <summary>Sets the encrypted PIN (for pin debit processing on a POS (retail) device)</returns>
		public void setEncryptedPIN(System.String encryptedPIN)
		{
			// The value is stored and posted as given. No encryption is applied here.
			if (encryptedPIN == null)
			{
				this.encryptedPIN = "";
				return ;
			}
			
			this.encryptedPIN = encryptedPIN;
		}
		
		/// <summary>Sets the voucher number for a debit card transaction.</returns>
		public void setVoucherNumber(System.String voucherNumber)
		{
			if (voucherNumber == null)
			{
				this.voucherNumber = "";
				return ;
			}
			
			this.voucherNumber = voucherNumber;
		}
		
		/// <summary>Creates the formatted string for all fields in this request and their values.  This string
		/// has all the values to be posted to the Payment Server</returns>
		internal override System.String getPostString()
		{
			// Field order follows the order of the Append calls below; each field after
			// transaction_type is preceded by paramSeparator.
			System.Text.StringBuilder val = new System.Text.StringBuilder();

			// The base class writes its fields first. No separator is added before
			// transaction_type, so the base output is joined directly to it, and this must stay
			// the first field appended here.
			val.Append(base.getPostString());
			
			val.Append("transaction_type=" + "DEBIT_CARD");
			
			val.Append(paramSeparator);
			val.Append("primary_account_number=");
			// Free-text and identifier fields are URL-encoded with the base class's encoding8859,
			// so a separator or '=' inside a value cannot split the field.
			val.Append(HttpUtility.UrlEncode(getPrimaryAccountNumber(), encoding8859));
			
			val.Append(paramSeparator);
			val.Append("expire_month=");
			// Month and year are appended without encoding; their setters only store values that
			// parsed as integers.
			val.Append(getExpireMonth());
			
			val.Append(paramSeparator);
			val.Append("expire_year=");
			val.Append(getExpireYear());
			
			val.Append(paramSeparator);
			val.Append("charge_type=");
			val.Append(HttpUtility.UrlEncode(getChargeType(), encoding8859));
			
			val.Append(paramSeparator);
			val.Append("charge_total=");
			// Amounts are appended as doubles without URL encoding, in the invariant culture, so
			// 12.5 is written as "12.5", and an unset amount is written as "-1".
			val.Append(getChargeTotal().ToString(CultureInfo.InvariantCulture));

			val.Append(paramSeparator);
			val.Append("order_id=");
			val.Append(HttpUtility.UrlEncode(getOrderId(), encoding8859));
			
			val.Append(paramSeparator);
			val.Append("reference_id=");
			val.Append(HttpUtility.UrlEncode(getReferenceId(), encoding8859));
			
			val.Append(paramSeparator);
			val.Append("order_description=");
			val.Append(HttpUtility.UrlEncode(getOrderDescription(), encoding8859));
			
			val.Append(paramSeparator);
			val.Append("order_user_id=");
			val.Append(HttpUtility.UrlEncode(getOrderUserId(), encoding8859));
			
			val.Append(paramSeparator);
			val.Append("tax_amount=");
			// Same unset rule as charge_total: a missing tax amount is written as "-1".
			val.Append(getTaxAmount().ToString(CultureInfo.InvariantCulture));
			
			val.Append(paramSeparator);
			val.Append("shipping_charge=");
			// A missing shipping charge is written as "-1".
			val.Append(getShippingCharge().ToString(CultureInfo.InvariantCulture));
			
			val.Append(paramSeparator);
			val.Append("bill_first_name=");
			val.Append(HttpUtility.UrlEncode(getBillFirstName(), encoding8859));

			val.Append(paramSeparator);
			val.Append("bill_middle_name=");
			val.Append(HttpUtility.UrlEncode(getBillMiddleName(), encoding8859));

			val.Append(paramSeparator);
			val.Append("bill_last_name=");
			val.Append(HttpUtility.UrlEncode(getBillLastName(), encoding8859));

			val.Append(paramSeparator);
			val.Append("bill_customer_title=");
			val.Append(HttpUtility.UrlEncode(getBillCustomerTitle(), encoding8859));
			
			val.Append(paramSeparator);
			val.Append("bill_company=");
			val.Append(HttpUtility.UrlEncode(getBillCompany(), encoding8859));
			
			val.Append(paramSeparator);
			val.Append("bill_address_one=");
			val.Append(HttpUtility.UrlEncode(getBillAddressOne(), encoding8859));
			
			val.Append(paramSeparator);
			val.Append("bill_address_two=");
			val.Append(HttpUtility.UrlEncode(getBillAddressTwo(), encoding8859));

			val.Append(paramSeparator);
			val.Append("bill_city=");
			val.Append(HttpUtility.UrlEncode(getBillCity(), encoding8859));

			val.Append(paramSeparator);
			val.Append("bill_state_or_province=");
			val.Append(HttpUtility.UrlEncode(getBillStateOrProvince(), encoding8859));

			val.Append(paramSeparator);
			val.Append("bill_postal_code=");
			val.Append(HttpUtility.UrlEncode(getBillPostalCode(), encoding8859));

			val.Append(paramSeparator);
			val.Append("bill_country_code=");
			val.Append(HttpUtility.UrlEncode(getBillCountryCode(), encoding8859));

			val.Append(paramSeparator);
			val.Append("bill_email=");
			val.Append(HttpUtility.UrlEncode(getBillEmail(), encoding8859));

			val.Append(paramSeparator);
			val.Append("bill_phone=");
			val.Append(HttpUtility.UrlEncode(getBillPhone(), encoding8859));

			val.Append(paramSeparator);
			val.Append("bill_fax=");
			val.Append(HttpUtility.UrlEncode(getBillFax(), encoding8859));

			val.Append(paramSeparator);			
			val.Append("bill_note=");
			val.Append(HttpUtility.UrlEncode(getBillNote(), encoding8859));

			val.Append(paramSeparator);
			val.Append("ship_first_name=");
			val.Append(HttpUtility.UrlEncode(getShipFirstName(), encoding8859));

			val.Append(paramSeparator);
			val.Append("ship_middle_name=");
			val.Append(HttpUtility.UrlEncode(getShipMiddleName(), encoding8859));

			val.Append(paramSeparator);
			val.Append("ship_last_name=");
			val.Append(HttpUtility.UrlEncode(getShipLastName(), encoding8859));

			val.Append(paramSeparator);
			val.Append("ship_customer_title=");
			val.Append(HttpUtility.UrlEncode(getShipCustomerTitle(), encoding8859));
			
			val.Append(paramSeparator);
			val.Append("ship_company=");
			val.Append(HttpUtility.UrlEncode(getShipCompany(), encoding8859));
			
			val.Append(paramSeparator);
			val.Append("ship_address_one=");
			val.Append(HttpUtility.UrlEncode(getShipAddressOne(), encoding8859));
			
			val.Append(paramSeparator);
			val.Append("ship_address_two=");
			val.Append(HttpUtility.UrlEncode(getShipAddressTwo(), encoding8859));

			val.Append(paramSeparator);
			val.Append("ship_city=");
			val.Append(HttpUtility.UrlEncode(getShipCity(), encoding8859));

			val.Append(paramSeparator);
			val.Append("ship_state_or_province=");
			val.Append(HttpUtility.UrlEncode(getShipStateOrProvince(), encoding8859));

			val.Append(paramSeparator);
			val.Append("ship_postal_code=");
			val.Append(HttpUtility.UrlEncode(getShipPostalCode(), encoding8859));

			val.Append(paramSeparator);
			val.Append("ship_country_code=");
			val.Append(HttpUtility.UrlEncode(getShipCountryCode(), encoding8859));

			val.Append(paramSeparator);
			val.Append("ship_email=");
			val.Append(HttpUtility.UrlEncode(getShipEmail(), encoding8859));

			val.Append(paramSeparator);
			val.Append("ship_phone=");
			val.Append(HttpUtility.UrlEncode(getShipPhone(), encoding8859));

			val.Append(paramSeparator);
			val.Append("ship_fax=");
			val.Append(HttpUtility.UrlEncode(getShipFax(), encoding8859));

			val.Append(paramSeparator);			
			val.Append("ship_note=");
			val.Append(HttpUtility.UrlEncode(getShipNote(), encoding8859));
			
			val.Append(paramSeparator);
			val.Append("purchase_order_number=");
			val.Append(HttpUtility.UrlEncode(getPurchaseOrderNumber(), encoding8859));
			
			val.Append(paramSeparator);
			val.Append("transaction_condition_code=");
			// Written as a plain integer, either one of the TCC_ constants or 0 when it was never
			// set.
			val.Append(getTransactionConditionCode());
			
			val.Append(paramSeparator);
			val.Append("order_customer_id=");
			val.Append(HttpUtility.UrlEncode(getOrderCustomerId(), encoding8859));
			
			val.Append(paramSeparator);
			val.Append("track2=");
			val.Append(HttpUtility.UrlEncode(getTrack2(), encoding8859));
			
			val.Append(paramSeparator);
			val.Append("buyer_code=");
			val.Append(HttpUtility.UrlEncode(getBuyerCode(), encoding8859));
			
			val.Append(paramSeparator);
			val.Append("invoice_number=");
			val.Append(HttpUtility.UrlEncode(getInvoiceNumber(), encoding8859));
			
			val.Append(paramSeparator);
			val.Append("tax_exempt=");
			// URL-encoded like the other string fields; the setter accepts any string and turns null
			// into "".
			val.Append(HttpUtility.UrlEncode(getTaxExempt(), encoding8859));
			
			val.Append(paramSeparator);
			val.Append("bank_approval_code=");
			val.Append(HttpUtility.UrlEncode(getBankApprovalCode(), encoding8859));
			
			val.Append(paramSeparator);
			val.Append("duplicate_check=");
			val.Append(HttpUtility.UrlEncode(getDuplicateCheck(), encoding8859));
			
			val.Append(paramSeparator);
			val.Append("account_type=");
			val.Append(HttpUtility.UrlEncode(getAccountType(), encoding8859));

			val.Append(paramSeparator);
			val.Append("cash_back_amount=");
			// A missing cash back amount is written as "-1".
			val.Append(getCashBackAmount().ToString(CultureInfo.InvariantCulture));
			
			val.Append(paramSeparator);
			val.Append("device_terminal_id=");
			val.Append(HttpUtility.UrlEncode(getDeviceTerminalId(), encoding8859));

			val.Append(paramSeparator);
			val.Append("key_serial_number=");
			val.Append(HttpUtility.UrlEncode(getKeySerialNumber(), encoding8859));
			
			val.Append(paramSeparator);
			val.Append("personal_identification_number=");
			val.Append(HttpUtility.UrlEncode(getEncryptedPIN(), encoding8859));
			
			val.Append(paramSeparator);
			val.Append("voucher_number=");
			val.Append(HttpUtility.UrlEncode(getVoucherNumber(), encoding8859));
			
			val.Append(paramSeparator);
			val.Append("magnetic_signature=");
			val.Append(HttpUtility.UrlEncode(getMagneticSignature(), encoding8859));
			
			val.Append(paramSeparator);
			val.Append("magnetic_signature_status=");
			val.Append(HttpUtility.UrlEncode(getMagneticSignatureStatus(), encoding8859));
			
			val.Append(paramSeparator);
			val.Append("msr_device_serial_number=");
			val.Append(HttpUtility.UrlEncode(getMSRDeviceSerialNumber(), encoding8859));
			
			val.Append(paramSeparator);
			val.Append("msr_encryption_type=");
			val.Append(HttpUtility.UrlEncode(getMSREncryptionType(), encoding8859));
			
			val.Append(paramSeparator);
			val.Append("msr_key_serial_number=");
			val.Append(HttpUtility.UrlEncode(getMSRKeySerialNumber(), encoding8859));
			
			val.Append(paramSeparator);
			val.Append("emv_data=");
			val.Append(HttpUtility.UrlEncode(getEmvData(), encoding8859));

			val.Append(paramSeparator);
			val.Append("cat_level_indicator=");
			// Written as a plain integer; 0 when it was never set.
			val.Append(getCatLevelIndicator());

			val.Append(paramSeparator);
			val.Append("offer_capability=");
			// These last string values are appended without UrlEncode, unlike most string fields
			// above.
			val.Append(getOfferCapability());

			val.Append(paramSeparator);
			val.Append("lane_identifier=");
			val.Append(getLaneIdentifier());

			val.Append(paramSeparator);
			val.Append("bypass_offer=");
			// Append(bool) writes "True" or "False", with a leading capital, not "true", "false",
			// "1" or "0".
			val.Append(getBypassOffer());

			// The result holds every field, including empty strings and the "-1" amounts, not just
			// the ones set.
			return val.ToString();
		}

		/// <summary>Returns the reference identifier for EMV transaction</returns>
		public System.String getReferenceId()
		{
			return referenceId;
		}
		
		/// <summary>Sets the PO number for the transaction</returns>
		///  <param name="poNumber">the poNumber to set</param>
		public void setPurchaseOrderNumber(System.String poNumber)
		{
			// Null becomes "", and the value is posted as purchase_order_number.
			if (poNumber == null)
			{
				this.poNumber = "";
				return ;
			}
			
			this.poNumber = poNumber;
		}

		/// <summary>Sets the TCC (Transaction Condition Code) for this transaction.</returns>
		///  <param name="tcc">the tcc to set</param>
		public void setTransactionConditionCode(int tcc)
		{
			// No range check is made; any int is stored and posted. The TCC_ constants list the
			// named values.
			this.tcc = tcc;
		}
		
		/// <summary>Sets the order customer id (alpha-numeric) for the transaction</returns>
		///  <param name="orderCustomerId">the orderCustomerId to set</param>
		public void  setOrderCustomerId(System.String orderCustomerId)
		{
			if (orderCustomerId == null)
			{
				this.orderCustomerId = "";
				return ;
			}
			
			this.orderCustomerId = orderCustomerId;
		}

		/// <summary>Sets the magnetic stripe track2 of the card being used for the transaction</returns>
		///  <param name="track2">the track2 to set</param>
		public void setTrack2(System.String track2)
		{
			if (track2 == null)
			{
				this.track2 = "";
				return ;
			}
			
			this.track2 = track2;
		}

		/// <summary>Sets a boolean indicating whether or not the order is tax exempt.  Value may be set to 
		/// "1" for tax exempt. Value may be set to zero "0" for not tax exempt</returns>
		///  <param name="taxExempt">the taxExempt to set</param>
		public void setTaxExempt(System.String taxExempt)
		{
			// Any non-null text is stored unchecked; the summary above lists "1" and "0" as the
			// meanings.
			if (taxExempt == null)
			{
				this.taxExempt = "";
				return ;
			}
			
			this.taxExempt = taxExempt;
		}

		/// <summary>Sets the invoice number</returns>
		///  <param name="invoiceNumber">the invoiceNumber to set</param>
		public void setInvoiceNumber(System.String invoiceNumber)
		{
			if (invoiceNumber == null)
			{
				this.invoiceNumber = "";
				return ;
			}
			
			this.invoiceNumber = invoiceNumber;
		}
		
		/// <summary>Returns the Magnetic Stripe Signature read from a POS device</returns>
		public System.String getMagneticSignature()
		{
			return magneticSignature;
		}
		
		/// <summary>Sets the Magnetic Stripe Signature read from a POS device</returns>
		public void setMagneticSignature(System.String magneticSignature)
		{
			if (magneticSignature == null)
			{
				this.magneticSignature = "";
				return ;
			}
			
			this.magneticSignature = magneticSignature;
		}
		
		/// <summary>Returns the Magnetic Stripe Signature Status read from a POS device</returns>
		public System.String getMagneticSignatureStatus()
		{
			return magneticSignatureStatus;
		}
		
		/// <summary>Sets the Magnetic Stripe Signature Status read from a POS device</returns>
		public void setMagneticSignatureStatus(System.String magneticSignatureStatus)
		{
			if (magneticSignatureStatus == null)
			{
				this.magneticSignatureStatus = "";
				return ;
			}
			
			this.magneticSignatureStatus = magneticSignatureStatus;
		}
		
		/// <summary>Returns the msr device serial number (for swipe processing on a POS (retail) device)</returns>
		public System.String getMSRDeviceSerialNumber()
		{
			return msrDeviceSerialNumber;
		}
		
		/// <summary>Sets the msr device serial number (for swipe processing on a POS (retail) device)</returns>
		public void setMSRDeviceSerialNumber(System.String msrDeviceSerialNumber)
		{
			if (msrDeviceSerialNumber == null)
			{
				this.msrDeviceSerialNumber = "";
				return ;
			}
			
			this.msrDeviceSerialNumber = msrDeviceSerialNumber;
		}
		
		/// <summary>Returns the encryption type for the MSR Track Data</returns>
		public System.String getMSREncryptionType()
		{
			return msrEncryptionType;
		}
		
		/// <summary>Sets the encryption type for the MSR Track Data</returns>
		public void setMSREncryptionType(System.String msrEncryptionType)
		{
			if (msrEncryptionType == null)
			{
				this.msrEncryptionType = "";
				return ;
			}
			
			this.msrEncryptionType = msrEncryptionType;
		}
		
		/// <summary>Returns the Message Sequence Count for the transaction (could be an Encrypted Key)</returns>
		public System.String getMSRKeySerialNumber()
		{
			return msrKeySerialNumber;
		}
		
		/// <summary>Sets the Message Sequence Count for the transaction (could be an Encrypted Key)</returns>
		public void setMSRKeySerialNumber(System.String msrKeySerialNumber)
		{
			if (msrKeySerialNumber == null)
			{
				this.msrKeySerialNumber = "";
				return ;
			}
			
			this.msrKeySerialNumber = msrKeySerialNumber;
		}
		
		/// <summary>Returns the EMV AID, cryptogram, and other EMV information</returns>
		public System.String getEmvData()
		{
			return emvData;
		}
		
		/// <summary>Sets the EMV AID, cryptogram, and other EMV information</returns>
		public void setEmvData(System.String emvData)
		{
			this.emvData = emvData;
		}

		/// <summary>Returns the CAT (Customer Activated Terminal) level for the transaction</returns>
		public int getCatLevelIndicator()
		{
			return catLevelIndicator;
		}

		/// <summary>Sets the CAT (Customer Activated Terminal) level for the transaction</returns>
		public void setCatLevelIndicator(int catLevelIndicator)
		{
			this.catLevelIndicator = catLevelIndicator;
		}

		/// <summary>Gets the customer offer setting for the <see cref="DebitCardRequest"/>.</summary>
		public System.String getOfferCapability() {
			return offerCapability;
		}
		
		/// <summary>Sets the customer offer setting for the <see cref="DebitCardRequest"/>.</summary>
		public void setOfferCapability(System.String offerCapability)
		{
			this.offerCapability = offerCapability;
		}
		
		/// <summary>Gets the identifier for the lane where the <see cref="DebitCardRequest"/> was processed.</summary>
		public System.String getLaneIdentifier() {
			return laneIdentifier;
		}

		/// <summary>Sets the identifier for the lane where the <see cref="DebitCardRequest"/> was processed.</summary>
		public void setLaneIdentifier(System.String laneIdentifier)
		{
			this.laneIdentifier = laneIdentifier;
		}
		
		/// <summary>Gets the offer bypass setting for the <see cref="DebitCardRequest"/>.</summary>
		public bool getBypassOffer()
		{
			return bypassOffer;
		}
		
		/// <summary>Sets the offer bypass setting for the <see cref="DebitCardRequest"/>.</summary>
		public void setBypassOffer(bool bypassOffer) {
			this.bypassOffer = bypassOffer;
		}
	}
}
