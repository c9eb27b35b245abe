/*
 * Builds an ACH payment request. Callers fill order, account, billing and shipping fields through
 * setters, and getPostString then turns them into one parameter string, written after whatever the
 * base TransactionRequest produces. Most setters store the value as given. Only the charge type,
 * the charge total and the two country codes are checked; bad input there throws
 * TransactionProtocolException with ResponseCodes.INVALID_REQUEST_FIELD. Unset values are marked
 * by null strings, -1 for account type and class, and -1.0 or NaN for the total, and getPostString
 * turns each marker into an empty or literal value. Setters may be called in any order;
 * getPostString reads whatever state exists when it runs, and getTransResponseObject wraps the
 * reply in an AchResponse.
 */
using System;
using System.Collections;
using System.Text;
using System.Globalization;
namespace Renvitix
{
	/// <summary>
	/// Overrides getTransResponseObject and getPostString; the other members are accessors over
	/// private fields. Validation lives only in setChargeType, both setChargeTotal overloads and
	/// the two country-code setters.
	/// </summary>
	public class AchRequest : TransactionRequest
	{
		/// <summary>
		/// The six accepted charge types. setChargeType matches them exactly and case-sensitively,
		/// so "sale" or "Sale" is rejected.
		/// </summary>
		public static readonly string SALE = "SALE";
		public static readonly string DEBIT = "DEBIT";
		public static readonly string CREDIT = "CREDIT";
		public static readonly string VOID = "VOID";
		public static readonly string QUERY = "QUERY";
		public static readonly string DELETE_CUSTOMER = "DELETE_CUSTOMER";
		/// <summary>
		/// Account type values offered to callers. setAccountType does not check against them, so
		/// any int is stored and sent.
		/// </summary>
		public static readonly int ACCOUNT_TYPE_SAVINGS = 0;
		public static readonly int ACCOUNT_TYPE_CHECKING = 1;
		/// <summary>
		/// Account class values offered to callers. Like the type, setAccountClass stores any int
		/// without checking it against these.
		/// </summary>
		public static readonly int ACCOUNT_CLASS_PERSONAL = 0;
		public static readonly int ACCOUNT_CLASS_CORPORATE = 1;
		/// <summary>
		/// Named transaction condition codes. setTransactionConditionCode does not restrict its
		/// input to this list.
		/// </summary>
		public static readonly int TCC_ACH_PREARRANGED_PAYMENT_AND_DEPOSIT = 50;
		public static readonly int TCC_ACH_TELEPHONE = 51;
		public static readonly int TCC_ACH_WEB = 52;
		public static readonly int TCC_ACH_CASH_CONCENTRATION_OR_DISBURSEMENT_ORDER = 53;
		
		/// <summary>
		/// Stays null until setChargeType succeeds; getPostString sends a null charge type as an
		/// empty value.
		/// </summary>
		private string chargeType;
		/// <summary>
		/// Defaults to 0.0, so a total that is never set goes out as charge_total=0. The string
		/// setter can store -1.0, and the double setter can store NaN because NaN fails both of its
		/// range comparisons.
		/// </summary>
		private double chargeTotal;
		private string currency;
		private string referenceId;
		/// <summary>
		/// -1 marks an unset account type, and getPostString sends it as an empty value;
		/// accountClass below follows the same rule.
		/// </summary>
		private int accountType = -1;
		private int accountClass = -1;
		private string routingNumber;
		private string accountNumber;
		private string orderId;
		private string purchaseOrderNumber;
		private string invoiceNumber;
		private string orderDescription;
		/// <summary>
		/// Defaults to 0 and has no unset marker, so transaction_condition_code is always sent with
		/// a number.
		/// </summary>
		private int transactionConditionCode;
		private string customerIpAddress;
		private string billAddressOne;
		private string billAddressTwo;
		private string billCity;
		private string billCountryCode;
		private string billEmail;
		private string billFirstName;
		private string billLastName;
		private string billPostalCode;
		private string billStateOrProvince;
		private string checkNumber;
		private string clerkId;
		private string originalReferenceId;
		private string billCustomerTitle;
		private string billMiddleName;
		private string billCompany;
		private string billPhone;
		private string billFax;
		private string billSocialSecurityNumber;
		private string billBirthDay;
		private string billBirthMonth;
		private string billBirthYear;
		private string billDriverLicenseNumber;
		private string billDriverLicenseStateCode;
		private string billDriverLicenseSwipe;
		private string shipCustomerTitle;
		private string shipFirstName;
		private string shipLastName;
		private string shipMiddleName;
		private string shipEmail;
		private string shipAddressOne;
		private string shipAddressTwo;
		private string shipCity;
		private string shipStateOrProvince;
		private string shipPostalCode;
		private string shipCountryCode;
		private string shipCompany;
		private string shipPhone;
		private string shipFax;
		/// <summary>
		/// payerIdentifier and span start as empty strings, and their setters map null to "".
		/// Neither is ever null, so getPostString encodes them without a null check.
		/// </summary>
		private string payerIdentifier = "";
		private string span = "";
		/// <summary>
		/// Defaults to false and is sent as the text of bool.ToString().
		/// </summary>
		private bool managePayerData;

		/// <summary>
		/// Leaves every field at its initializer: null strings, a 0.0 total, -1 account type and
		/// class, condition code 0, empty payer identifier and span, and false for payer data.
		/// </summary>
		public AchRequest()
		{
		}
		/// <summary>
		/// Wraps the given response table in an AchResponse, so this request type always produces
		/// that response type.
		/// </summary>
		internal override TransactionResponse getTransResponseObject(Hashtable etransResponse)
		{
			return new AchResponse(etransResponse);
		}
		/// <summary>
		/// Null until setChargeType succeeds.
		/// </summary>
		public string getChargeType()
		{
			return chargeType;
		}
		/// <summary>
		/// Can return 0.0 if never set, -1.0 if cleared through the string overload, NaN, or a
		/// value between 0.01 and 999999.99.
		/// </summary>
		public double getChargeTotal()
		{
			return chargeTotal;
		}
		public string getCurrency()
		{
			return currency;
		}
		public string getReferenceId()
		{
			return referenceId;
		}
		/// <summary>
		/// -1 when unset or when -1 was passed to the setter.
		/// </summary>
		public int getAccountType()
		{
			return accountType;
		}
		public int getAccountClass()
		{
			return accountClass;
		}
		public string getRoutingNumber()
		{
			return routingNumber;
		}
		public string getAccountNumber()
		{
			return accountNumber;
		}
		public string getOrderId()
		{
			return orderId;
		}

		public string getPurchaseOrderNumber()
		{
			return purchaseOrderNumber;
		}

		public string getInvoiceNumber()
		{
			return invoiceNumber;
		}

		public string getOrderDescription()
		{
			return orderDescription;
		}
		public int getTransactionConditionCode()
		{
			return transactionConditionCode;
		}
		public string getCustomerIpAddress()
		{
			return customerIpAddress;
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
		public string getBillCountryCode()
		{
			return billCountryCode;
		}
		public string getBillEmail()
		{
			return billEmail;
		}
		public string getBillFirstName()
		{
			return billFirstName;
		}
		public string getBillLastName()
		{
			return billLastName;
		}
		public string getBillPostalCode()
		{
			return billPostalCode;
		}
		public string getBillStateOrProvince()
		{
			return billStateOrProvince;
		}
		public string getCheckNumber()
		{
			return checkNumber;
		}

		public string getClerkId()
		{
			return clerkId;
		}
		public string getOriginalReferenceId()
		{
			return originalReferenceId;
		}
		public string getBillCustomerTitle()
		{
			return billCustomerTitle;
		}
		public string getBillMiddleName()
		{
			return billMiddleName;
		}
		public string getBillCompany()
		{
			return billCompany;
		}
		public string getBillPhone()
		{
			return billPhone;
		}
		public string getBillFax()
		{
			return billFax;
		}
		public string getBillSocialSecurityNumber()
		{
			return billSocialSecurityNumber;
		}
		public string getBillBirthDay()
		{
			return billBirthDay;
		}

		public string getBillBirthMonth()
		{
			return billBirthMonth;
		}

		public string getBillBirthYear()
		{
			return billBirthYear;
		}

		public string getBillDriverLicenseNumber()
		{
			return billDriverLicenseNumber;
		}
		public string getBillDriverLicenseStateCode()
		{
			return billDriverLicenseStateCode;
		}
		public string getBillDriverLicenseSwipe()
		{
			return billDriverLicenseSwipe;
		}
		public string getShipCustomerTitle()
		{
			return shipCustomerTitle;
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
		public string getShipEmail()
		{
			return shipEmail;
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
		public string getShipStateOrProvince()
		{
			return shipStateOrProvince;
		}
		public string getShipPostalCode()
		{
			return shipPostalCode;
		}
		public string getShipCountryCode()
		{
			return shipCountryCode;
		}
		public string getShipCompany()
		{
			return shipCompany;
		}
		public string getShipPhone()
		{
			return shipPhone;
		}
		public string getShipFax()
		{
			return shipFax;
		}
		/// <summary>
		/// Null and empty input are rejected first. The value is then interned and compared with
		/// the six constants, and it is stored only if one of them matches.
		/// </summary>
		public void setChargeType(string chargeType)
		{
			if (chargeType == null || chargeType.Equals(""))
			{
				throw new TransactionProtocolException("Invalid request field: charge type.", ResponseCodes.INVALID_REQUEST_FIELD);
			}
			chargeType = string.Intern(chargeType);
			// string's != compares contents, so "SALE" passes, while "Sale" or "SALE " (with a
			// trailing space) fails all six comparisons and throws.
			if (chargeType != SALE && chargeType != CREDIT && chargeType != DEBIT && chargeType != VOID && chargeType != QUERY && chargeType != DELETE_CUSTOMER)
			{
				throw new TransactionProtocolException("Invalid request field: charge type is not one of the specified charge types.", ResponseCodes.INVALID_REQUEST_FIELD);
			}
			// Reached only after both checks pass, so a rejected value leaves the previous charge
			// type in place.
			this.chargeType = chargeType;
		}
		/// <summary>
		/// Accepts totals from 0.01 to 999999.99 inclusive. For example, 0 and 0.005 throw as too
		/// small, 1000000 throws as too large, and 25.5 is stored. A throw leaves the old total
		/// unchanged.
		/// </summary>
		public void setChargeTotal(double chargeTotal)
		{
			if (chargeTotal < 0.01)
			{
				throw new TransactionProtocolException("Invalid request field: charge total cannot be negative or zero.", ResponseCodes.INVALID_REQUEST_FIELD);
			}
			if (chargeTotal > 999999.99)
			{
				throw new TransactionProtocolException("Invalid request field: charge total.", ResponseCodes.INVALID_REQUEST_FIELD);
			}
			this.chargeTotal = chargeTotal;
		}
		/// <summary>
		/// Empty or null input stores -1.0 directly and skips the range checks of the double
		/// overload. Any other text must parse and then pass those checks: "12.50" stores 12.5,
		/// "abc" throws the numeric-value error, and "0" parses but then throws from the range
		/// check.
		/// </summary>
		public void setChargeTotal(string chargeTotal)
		{
			if (chargeTotal == null || "".Equals(chargeTotal))
			{
				// This marker is later written as charge_total=-1.
				this.chargeTotal = -1.0;
			}
			else
			{
				// Range failures from the nested call are already TransactionProtocolException, so
				// they pass through this try without being changed.
				try
				{
					// Parsing uses the invariant culture, so the decimal separator is a dot. Only
					// FormatException becomes a TransactionProtocolException. Any other exception
					// from Double.Parse propagates unchanged.
					setChargeTotal(Double.Parse(chargeTotal, CultureInfo.InvariantCulture));
				}
				catch (System.FormatException)
				{
					throw new TransactionProtocolException("Invalid request field: charge total must be a numeric value.", ResponseCodes.INVALID_REQUEST_FIELD);
				}
			}
		}
		public void setCurrency(string currency)
		{
			this.currency = currency;
		}
		public void setReferenceId(string referenceId)
		{
			this.referenceId = referenceId;
		}
		/// <summary>
		/// Stores any int. Passing -1 makes the field unset again, because getPostString treats -1
		/// as absent.
		/// </summary>
		public void setAccountType(int integer)
		{
			this.accountType = integer;
		}
		/// <summary>
		/// Stores any int. As with the account type, -1 makes the field read as unset when the
		/// request is built.
		/// </summary>
		public void setAccountClass(int integer)
		{
			this.accountClass = integer;
		}
		public void setAccountNumber(string accountNumber)
		{
			this.accountNumber = accountNumber;
		}
		public void setRoutingNumber(string routingNumber)
		{
			this.routingNumber = routingNumber;
		}
		public void setOrderId(string orderId)
		{
			this.orderId = orderId;
		}

		public void setPurchaseOrderNumber(string purchaseOrderNumber)
		{
			this.purchaseOrderNumber = purchaseOrderNumber;
		}

		public void setInvoiceNumber(string invoiceNumber)
		{
			this.invoiceNumber = invoiceNumber;
		}

		public void setOrderDescription(string orderDescription)
		{
			this.orderDescription = orderDescription;
		}

		/// <summary>
		/// No range check is made; the TCC_ACH constants are the named values, but any int is
		/// stored and sent.
		/// </summary>
		public void setTransactionConditionCode(int integer)
		{
			this.transactionConditionCode = integer;
		}

		public void setCustomerIpAddress(string customerIpAddress)
		{
			this.customerIpAddress = customerIpAddress;
		}

		public void setBillAddressOne(string billAddressOne)
		{
			this.billAddressOne = billAddressOne;
		}

		public void setBillAddressTwo(string billAddressTwo)
		{
			this.billAddressTwo = billAddressTwo;
		}

		public void setBillCity(string billCity)
		{
			this.billCity = billCity;
		}

		/// <summary>
		/// Null and empty both clear the field to null, which is sent as an empty value. Any other
		/// value must pass CountryCodes.isValidCountryCode; if it fails, the call throws and the
		/// previous code stays in place.
		/// </summary>
		public void setBillCountryCode(string billCountryCode)
		{
			if (billCountryCode == null || "".Equals(billCountryCode))
			{
				this.billCountryCode = null;
			}
			else if (CountryCodes.isValidCountryCode(billCountryCode))
			{
				this.billCountryCode = billCountryCode;
			}
			else
			{
				throw new TransactionProtocolException("Invalid request field: country code (for billing address) is not one of the specified country codes.", ResponseCodes.INVALID_REQUEST_FIELD);
			}
		}

		public void setBillEmail(string billEmail)
		{
			this.billEmail = billEmail;
		}

		public void setBillFirstName(string billFirstName)
		{
			this.billFirstName = billFirstName;
		}

		public void setBillLastName(string billLastName)
		{
			this.billLastName = billLastName;
		}

		public void setBillPostalCode(string billPostalCode)
		{
			this.billPostalCode = billPostalCode;
		}

		public void setBillStateOrProvince(string billStateOrProvince)
		{
			this.billStateOrProvince = billStateOrProvince;
		}

		public void setCheckNumber(string checkNumber)
		{
			this.checkNumber = checkNumber;
		}

		public void setClerkId(string clerkId)
		{
			this.clerkId = clerkId;
		}

		public void setOriginalReferenceId(string originalReferenceId)
		{
			this.originalReferenceId = originalReferenceId;
		}

		public void setBillCustomerTitle(string billCustomerTitle)
		{
			this.billCustomerTitle = billCustomerTitle;
		}

		public void setBillMiddleName(string billMiddleName)
		{
			this.billMiddleName = billMiddleName;
		}

		public void setBillCompany(string billCompany)
		{
			this.billCompany = billCompany;
		}

		public void setBillPhone(string billPhone)
		{
			this.billPhone = billPhone;
		}

		public void setBillFax(string billFax)
		{
			this.billFax = billFax;
		}

		public void setBillSocialSecurityNumber(string billSocialSecurityNumber)
		{
			this.billSocialSecurityNumber = billSocialSecurityNumber;
		}

		public void setBillBirthDay(string billBirthDay)
		{
			this.billBirthDay = billBirthDay;
		}

		public void setBillBirthMonth(string billBirthMonth)
		{
			this.billBirthMonth = billBirthMonth;
		}

		public void setBillBirthYear(string billBirthYear)
		{
			this.billBirthYear = billBirthYear;
		}

		public void setBillDriverLicenseNumber(string billDriverLicenseNumber)
		{
			this.billDriverLicenseNumber = billDriverLicenseNumber;
		}

		public void setBillDriverLicenseStateCode(string billDriverLicenseStateCode)
		{
			this.billDriverLicenseStateCode = billDriverLicenseStateCode;
		}

		public void setBillDriverLicenseSwipe(string billDriverLicenseSwipe)
		{
			this.billDriverLicenseSwipe = billDriverLicenseSwipe;
		}

		public void setShipCustomerTitle(string shipCustomerTitle)
		{
			this.shipCustomerTitle = shipCustomerTitle;
		}

		public void setShipFirstName(string shipFirstName)
		{
			this.shipFirstName = shipFirstName;
		}

		public void setShipLastName(string shipLastName)
		{
			this.shipLastName = shipLastName;
		}

		public void setShipMiddleName(string shipMiddleName)
		{
			this.shipMiddleName = shipMiddleName;
		}

		public void setShipEmail(string shipEmail)
		{
			this.shipEmail = shipEmail;
		}

		public void setShipAddressOne(string shipAddressOne)
		{
			this.shipAddressOne = shipAddressOne;
		}

		public void setShipAddressTwo(string shipAddressTwo)
		{
			this.shipAddressTwo = shipAddressTwo;
		}

		public void setShipCity(string shipCity)
		{
			this.shipCity = shipCity;
		}

		public void setShipStateOrProvince(string shipStateOrProvince)
		{
			this.shipStateOrProvince = shipStateOrProvince;
		}

		public void setShipPostalCode(string shipPostalCode)
		{
			this.shipPostalCode = shipPostalCode;
		}

		/// <summary>
		/// Same three cases as setBillCountryCode, applied to the shipping address with its own
		/// error message.
		/// </summary>
		public void setShipCountryCode(string shipCountryCode)
		{
			if (shipCountryCode == null || "".Equals(shipCountryCode))
			{
				this.shipCountryCode = null;
			}
			else if (CountryCodes.isValidCountryCode(shipCountryCode))
			{
				this.shipCountryCode = shipCountryCode;
			}
			else
			{
				throw new TransactionProtocolException("Invalid request field: country code (for shipping address) is not one of the specified country codes.", ResponseCodes.INVALID_REQUEST_FIELD);
			}
		}

		public void setShipCompany(string shipCompany)
		{
			this.shipCompany = shipCompany;
		}

		public void setShipPhone(string shipPhone)
		{
			this.shipPhone = shipPhone;
		}

		public void setShipFax(string shipFax)
		{
			this.shipFax = shipFax;
		}

		/// <summary>
		/// Never null; returns "" if nothing or null was set.
		/// </summary>
		public string getPayerIdentifier()
		{
			return payerIdentifier;
		}

		/// <summary>
		/// Maps null to "" to keep this field non-null. An empty string is stored as it is.
		/// </summary>
		public void setPayerIdentifier(string payerIdentifier) {
			if (payerIdentifier == null) {
				this.payerIdentifier = "";
			} else {
				this.payerIdentifier = payerIdentifier;
			}
		}

		/// <summary>
		/// Returns the span field, which is never null and is sent under the key span.
		/// </summary>
		public string getSecurePrimaryAccountNumber() {
			return span;
		}

		/// <summary>
		/// Same null-to-empty rule as setPayerIdentifier, so getSecurePrimaryAccountNumber never
		/// returns null.
		/// </summary>
		public void setSecurePrimaryAccountNumber(string span) {
			if (span == null) {
				this.span = "";
			} else {
				this.span = span;
			}
		}

		public bool getManagePayerData()
		{
			return managePayerData;
		}

		public void setManagePayerData(bool managePayerData)
		{
			this.managePayerData = managePayerData;
		}

		/// <summary>
		/// Appends this class's key=value pairs after base.getPostString(). A separator follows
		/// each pair except the last one, manage_payer_data. Most string values have null replaced
		/// by "" and are URL-encoded with encoding8859, while the numeric fields use their markers
		/// to choose between an empty value and a number. Every key is written on every call, even
		/// when its value is empty, so the set and order of keys never change.
		/// </summary>
		internal override string getPostString()
		{
			StringBuilder sb = new StringBuilder();
			// The base output comes first, and "transaction_type=ACH" follows it directly because
			// no separator is inserted between them here.
			sb.Append(base.getPostString());

			sb.Append("transaction_type=ACH");
			// paramSeparator and encoding8859 are inherited members; the separator is written
			// after each pair.
			sb.Append(paramSeparator);
			sb.Append("charge_type=");
			// A null charge type means setChargeType never succeeded; it is sent as an empty
			// value.
			sb.Append(HttpUtility.UrlEncode(getChargeType() == null ? "" : getChargeType(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("charge_total=");
			// Only NaN is sent as an empty value. Any other stored value, including the -1.0
			// marker, is written with double.ToString() in the invariant culture.
			sb.Append(double.IsNaN(getChargeTotal()) ? "" : getChargeTotal().ToString(CultureInfo.InvariantCulture));
			sb.Append(paramSeparator);
			sb.Append("currency=");			
			sb.Append(getCurrency() == null ? "" : getCurrency());
			sb.Append(paramSeparator);			
			sb.Append("reference_id=");			
			sb.Append(HttpUtility.UrlEncode(getReferenceId() == null ? "" : getReferenceId(), encoding8859));			
			sb.Append(paramSeparator);
			sb.Append("account_type=");
			// -1 becomes an empty value; account type 1, for example, is sent as account_type=1.
			sb.Append(getAccountType() == -1 ? "" : getAccountType().ToString());
			sb.Append(paramSeparator);
			sb.Append("account_class=");
			// Same marker rule as account_type: -1 is sent empty and any other int is sent as its
			// decimal text.
			sb.Append(getAccountClass() == -1 ? "" : getAccountClass().ToString());
			sb.Append(paramSeparator);
			sb.Append("routing_number=");
			sb.Append(HttpUtility.UrlEncode(getRoutingNumber() == null ? "" : getRoutingNumber(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("account_number=");
			sb.Append(HttpUtility.UrlEncode(getAccountNumber(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("check_number=");
			sb.Append(HttpUtility.UrlEncode(getCheckNumber() == null ? "" : getCheckNumber(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("clerk_id=");
			sb.Append(HttpUtility.UrlEncode(getClerkId() == null ? "" : getClerkId(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("order_id=");
			sb.Append(HttpUtility.UrlEncode(getOrderId() == null ? "" : getOrderId(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("purchase_order_number=");
			sb.Append(HttpUtility.UrlEncode(getPurchaseOrderNumber() == null ? "" : getPurchaseOrderNumber(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("invoice_number=");
			sb.Append(HttpUtility.UrlEncode(getInvoiceNumber() == null ? "" : getInvoiceNumber(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("original_reference_id=");
			sb.Append(HttpUtility.UrlEncode(getOriginalReferenceId() == null ? "" : getOriginalReferenceId(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("order_description=");
			sb.Append(HttpUtility.UrlEncode(getOrderDescription() == null ? "" : getOrderDescription(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("transaction_condition_code=");
			// Appended as an int with no unset check, so a code that was never set goes out as
			// transaction_condition_code=0.
			sb.Append(getTransactionConditionCode());
			sb.Append(paramSeparator);
			sb.Append("customer_ip_address=");
			sb.Append(HttpUtility.UrlEncode(getCustomerIpAddress() == null ? "" : getCustomerIpAddress(), encoding8859));
			sb.Append(paramSeparator);
			// The billing block starts with the identity and driver-license fields, then the
			// address and contact fields. Keys are written in this fixed order, not sorted.
			sb.Append("bill_social_security_number=");
			sb.Append(HttpUtility.UrlEncode(getBillSocialSecurityNumber() == null ? "" : getBillSocialSecurityNumber(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("bill_birth_day=");
			sb.Append(HttpUtility.UrlEncode(getBillBirthDay() == null ? "" : getBillBirthDay(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("bill_birth_month=");
			sb.Append(HttpUtility.UrlEncode(getBillBirthMonth() == null ? "" : getBillBirthMonth(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("bill_birth_year=");
			sb.Append(HttpUtility.UrlEncode(getBillBirthYear() == null ? "" : getBillBirthYear(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("bill_driver_license_number=");
			sb.Append(HttpUtility.UrlEncode(getBillDriverLicenseNumber() == null ? "" : getBillDriverLicenseNumber(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("bill_driver_license_state_code=");
			sb.Append(HttpUtility.UrlEncode(getBillDriverLicenseStateCode() == null ? "" : getBillDriverLicenseStateCode(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("bill_driver_license_swipe=");
			sb.Append(HttpUtility.UrlEncode(getBillDriverLicenseSwipe() == null ? "" : getBillDriverLicenseSwipe(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("bill_address_one=");
			sb.Append(HttpUtility.UrlEncode(getBillAddressOne() == null ? "" : getBillAddressOne(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("bill_address_two=");
			sb.Append(HttpUtility.UrlEncode(getBillAddressTwo() == null ? "" : getBillAddressTwo(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("bill_city=");
			sb.Append(HttpUtility.UrlEncode(getBillCity() == null ? "" : getBillCity(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("bill_company=");
			sb.Append(HttpUtility.UrlEncode(getBillCompany() == null ? "" : getBillCompany(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("bill_phone=");
			sb.Append(HttpUtility.UrlEncode(getBillPhone() == null ? "" : getBillPhone(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("bill_fax=");
			sb.Append(HttpUtility.UrlEncode(getBillFax() == null ? "" : getBillFax(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("bill_country_code=");
			// A country code is null when cleared or never set, so it falls to an empty value
			// here.
			sb.Append(HttpUtility.UrlEncode(getBillCountryCode() == null ? "" : getBillCountryCode(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("bill_customer_title=");
			sb.Append(HttpUtility.UrlEncode(getBillCustomerTitle() == null ? "" : getBillCustomerTitle(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("bill_email=");
			sb.Append(HttpUtility.UrlEncode(getBillEmail() == null ? "" : getBillEmail(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("bill_first_name=");
			sb.Append(HttpUtility.UrlEncode(getBillFirstName() == null ? "" : getBillFirstName(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("bill_middle_name=");
			sb.Append(HttpUtility.UrlEncode(getBillMiddleName() == null ? "" : getBillMiddleName(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("bill_last_name=");
			sb.Append(HttpUtility.UrlEncode(getBillLastName() == null ? "" : getBillLastName(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("bill_postal_code=");
			sb.Append(HttpUtility.UrlEncode(getBillPostalCode() == null ? "" : getBillPostalCode(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("bill_state_or_province=");
			sb.Append(HttpUtility.UrlEncode(getBillStateOrProvince() == null ? "" : getBillStateOrProvince(), encoding8859));
			sb.Append(paramSeparator);
			// The shipping block mirrors the billing address and contact keys, with ship_ in place
			// of bill_. It has no identity or driver-license fields.
			sb.Append("ship_customer_title=");
			sb.Append(HttpUtility.UrlEncode(getShipCustomerTitle() == null ? "" : getShipCustomerTitle(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("ship_first_name=");
			sb.Append(HttpUtility.UrlEncode(getShipFirstName() == null ? "" : getShipFirstName(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("ship_middle_name=");
			sb.Append(HttpUtility.UrlEncode(getShipMiddleName() == null ? "" : getShipMiddleName(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("ship_last_name=");
			sb.Append(HttpUtility.UrlEncode(getShipLastName() == null ? "" : getShipLastName(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("ship_email=");
			sb.Append(HttpUtility.UrlEncode(getShipEmail() == null ? "" : getShipEmail(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("ship_address_one=");
			sb.Append(HttpUtility.UrlEncode(getShipAddressOne() == null ? "" : getShipAddressOne(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("ship_address_two=");
			sb.Append(HttpUtility.UrlEncode(getShipAddressTwo() == null ? "" : getShipAddressTwo(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("ship_city=");
			sb.Append(HttpUtility.UrlEncode(getShipCity() == null ? "" : getShipCity(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("ship_state_or_province=");
			sb.Append(HttpUtility.UrlEncode(getShipStateOrProvince() == null ? "" : getShipStateOrProvince(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("ship_postal_code=");
			sb.Append(HttpUtility.UrlEncode(getShipPostalCode() == null ? "" : getShipPostalCode(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("ship_country_code=");
			sb.Append(HttpUtility.UrlEncode(getShipCountryCode() == null ? "" : getShipCountryCode(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("ship_company=");
			sb.Append(HttpUtility.UrlEncode(getShipCompany() == null ? "" : getShipCompany(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("ship_phone=");
			sb.Append(HttpUtility.UrlEncode(getShipPhone() == null ? "" : getShipPhone(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("ship_fax=");
			sb.Append(HttpUtility.UrlEncode(getShipFax() == null ? "" : getShipFax(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("payer_identifier=");
			// No null check is needed here, because setPayerIdentifier never stores null.
			sb.Append(HttpUtility.UrlEncode(getPayerIdentifier(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("span=");
			// span is non-null for the same reason, since its setter maps null to "".
			sb.Append(HttpUtility.UrlEncode(getSecurePrimaryAccountNumber(), encoding8859));
			sb.Append(paramSeparator);
			sb.Append("manage_payer_data=");
			// bool.ToString() gives "True" or "False" with a capital letter, and that exact text
			// is sent. No separator follows this last pair.
			sb.Append(getManagePayerData().ToString());

			// Nothing is cached, so each call rebuilds the string from the fields' current values.
			return sb.ToString();
		}

	}
}
