/*
 * Collects a recurring-billing request (a command, customer and card data, a charge and a
 * schedule) and writes it as URL-encoded key=value pairs after the base request's fields. The
 * setters for command, charge, period and the date parts reject out-of-range input with a
 * TransactionProtocolException carrying INVALID_REQUEST_FIELD. The other setters store values
 * unchecked. Unset numbers stay at -1 and unset strings stay empty, yet getPostString still sends
 * every field, so the server gets "-1" or an empty value for anything never set. The reply comes
 * back through getTransResponseObject as a RecurringResponse.
 */
using System;
using System.Text;
using System.Web;
using System.Collections;

namespace Renvitix
{
	/** 
	 *   The RecurringRequest Class is used to setup which fields will be included in the Transaction processed.
	 */

	public class RecurringRequest : TransactionRequest
	{
		/// <summary>
		/// Period codes 1 to 6, and setPeriod accepts only these six values; being static readonly
		/// rather than const, they cannot be used as case labels in a switch.
		/// </summary>
		public static readonly int PERIOD_WEEKLY = 1;
		public static readonly int PERIOD_BIWEEKLY = 2;
		public static readonly int PERIOD_SEMIMONTHLY = 3;
		public static readonly int PERIOD_MONTHLY = 4;
		public static readonly int PERIOD_QUARTERLY = 5;
		public static readonly int PERIOD_ANNUAL = 6;

		/// <summary>
		/// setCommand accepts only these four strings, compared exactly and case-sensitively.
		/// </summary>
		public static readonly String COMMAND_ADD_CUSTOMER_ACCOUNT_ONLY =
			"ADD_CUSTOMER";
		public static readonly String COMMAND_ADD_RECURRENCE_ONLY =
			"ADD_RECURRENCE";
		public static readonly String COMMAND_ADD_CUSTOMER_ACCOUNT_AND_RECURRENCE =
			"ADD_CUSTOMER_AND_RECURRENCE";
		public static readonly String COMMAND_DELETE_CUSTOMER = "DELETE_CUSTOMER";
		public static readonly String ACCOUNT_TYPE_CREDIT_CARD = "CREDIT_CARD";
		/// <summary>
		/// Defaults to false, so notify_customer=False is sent unless setNotifyCustomer changes it.
		/// </summary>
		private Boolean notifyCustomer;
		private String command = "";
		private String customerId = "";
		/// <summary>
		/// Starts as CREDIT_CARD, so account_type is sent even if never set; setAccountType does
		/// not check the value it is given.
		/// </summary>
		private String accountType = ACCOUNT_TYPE_CREDIT_CARD;
		private String customerName = "";
		private String emailAddress = "";
		private String creditCardNumber = "";
		private String expireMonth = "";
		private String expireYear = "";
		private String billingAddress = "";
		private String postalCode = "";
		private String countryCode = "";
		private String recurrenceId = "";
		private String description = "";
		/// <summary>
		/// -1.0 marks an unset charge; the setters store only values from 0.01 to 999999.99, or
		/// -1.0 again when handed a null string.
		/// </summary>
		private double chargeTotal = -1.0;
		/// <summary>
		/// -1 means unset for period and retries alike, and getPostString sends it as "-1".
		/// </summary>
		private int period = -1;
		private int numberOfRetries = -1;

		/// <summary>
		/// Date parts stay -1 until their setters store a checked value; each part is checked
		/// alone, so no setter rejects day 31 with month 2 or an end date before the start date.
		/// </summary>
		private int startDay = -1,
			startMonth = -1,
			startYear = -1,
			endDay = -1,
			endMonth = -1,
			endYear = -1;

		/*
		* Gets the TransactionResponse object for the Recurring Billing Transaction Type
		* and populates the fields with the values returned by the payment processor
		* @see TransactionResponse
		* @param inHash - the response from the payment processor
		* @return the TransactionResponse for RECURRING
		*/
		internal override TransactionResponse getTransResponseObject(Hashtable inHash)
		{
			// Pairs this request type with its response type: the reply hash becomes a
			// RecurringResponse, which also parses manage_until from it.
			return new RecurringResponse(inHash);
		}


		public RecurringRequest()
		{
		}

		/// <summary>
		/// Appends the recurring fields after the base post string, so the base part must end with
		/// a separator. String fields are URL encoded in ISO-8859-1; numbers and the boolean are
		/// appended as their default text (the charge total in the invariant culture), so
		/// notify_customer is sent as "True" or "False".
		/// </summary>
		internal override String getPostString()
		{
			StringBuilder outString = new StringBuilder();
			// The base fields come first and the recurring fields follow directly, with no
			// separator added here between the two parts.
			outString.Append(base.getPostString());
			outString.Append("transaction_type=RECURRING");
			outString.Append(paramSeparator);
			outString.Append("command=");
			// Like every string field below, a value set to null encodes to null and StringBuilder
			// appends nothing for it, so the field goes out with an empty value.
			outString.Append(HttpUtility.UrlEncode(this.getCommand(), encoding8859));
			outString.Append(paramSeparator);
			outString.Append("customer_id=");
			outString.Append(HttpUtility.UrlEncode(this.getCustomerId(), encoding8859));
			outString.Append(paramSeparator);
			outString.Append("account_type=");
			outString.Append(HttpUtility.UrlEncode(this.getAccountType(), encoding8859));
			outString.Append(paramSeparator);
			outString.Append("customer_name=");
			outString.Append(HttpUtility.UrlEncode(this.getCustomerName(), encoding8859));
			outString.Append(paramSeparator);
			outString.Append("email_address=");
			outString.Append(HttpUtility.UrlEncode(this.getEmailAddress(), encoding8859));
			outString.Append(paramSeparator);
			outString.Append("credit_card_number=");
			outString.Append(HttpUtility.UrlEncode(this.getCreditCardNumber(), encoding8859));
			outString.Append(paramSeparator);
			outString.Append("expire_month=");
			outString.Append(HttpUtility.UrlEncode(this.getExpireMonth(), encoding8859));
			outString.Append(paramSeparator);
			outString.Append("expire_year=");
			outString.Append(HttpUtility.UrlEncode(this.getExpireYear(), encoding8859));
			outString.Append(paramSeparator);
			outString.Append("billing_address=");
			outString.Append(HttpUtility.UrlEncode(this.getBillingAddress(), encoding8859));
			outString.Append(paramSeparator);
			outString.Append("postal_code=");
			outString.Append(HttpUtility.UrlEncode(this.getZipOrPostalCode(), encoding8859));
			outString.Append(paramSeparator);
			outString.Append("country_code=");
			outString.Append(HttpUtility.UrlEncode(this.getCountryCode(), encoding8859));
			outString.Append(paramSeparator);
			outString.Append("recurrence_id=");
			outString.Append(HttpUtility.UrlEncode(this.getRecurrenceId(), encoding8859));
			outString.Append(paramSeparator);
			outString.Append("description=");
			outString.Append(HttpUtility.UrlEncode(this.getDescription(), encoding8859));
			outString.Append(paramSeparator);
			outString.Append("charge_total=");
			// Example: a total of 12.5 is sent as "12.5" and an unset total as "-1", whatever the
			// machine's culture.
			outString.Append(this.getChargeTotal().ToString(System.Globalization.CultureInfo.InvariantCulture));
			outString.Append(paramSeparator);
			outString.Append("notify_customer=");
			outString.Append(this.isNotifyCustomer());
			outString.Append(paramSeparator);
			outString.Append("period=");
			outString.Append(this.getPeriod());
			outString.Append(paramSeparator);
			outString.Append("number_of_retries=");
			outString.Append(this.getNumberOfRetries());
			outString.Append(paramSeparator);
			outString.Append("start_day=");
			outString.Append(this.getStartDay());
			outString.Append(paramSeparator);
			outString.Append("start_month=");
			outString.Append(this.getStartMonth());
			outString.Append(paramSeparator);
			outString.Append("start_year=");
			outString.Append(this.getStartYear());
			outString.Append(paramSeparator);
			outString.Append("end_day=");
			outString.Append(this.getEndDay());
			outString.Append(paramSeparator);
			outString.Append("end_month=");
			outString.Append(this.getEndMonth());
			outString.Append(paramSeparator);
			outString.Append("end_year=");
			// end_year is the last field and gets no trailing separator.
			outString.Append(this.getEndYear());
			return outString.ToString();
		}

		public String getAccountType()
		{
			return accountType;
		}
		public double getChargeTotal()
		{
			return chargeTotal;
		}
		public String getBillingAddress()
		{
			return billingAddress;
		}
		public String getCommand()
		{
			return command;
		}
		public String getCountryCode()
		{
			return countryCode;
		}
		public String getCreditCardNumber()
		{
			return creditCardNumber;
		}
		public String getCustomerId()
		{
			return customerId;
		}
		public String getCustomerName()
		{
			return customerName;
		}
		public String getDescription()
		{
			return description;
		}
		public String getEmailAddress()
		{
			return emailAddress;
		}
		public String getExpireMonth()
		{
			return expireMonth;
		}
		public String getExpireYear()
		{
			return expireYear;
		}
		public Boolean isNotifyCustomer()
		{
			return notifyCustomer;
		}
		public int getNumberOfRetries()
		{
			return numberOfRetries;
		}
		public int getPeriod()
		{
			return period;
		}
		/// <summary>
		/// Reads the field that getPostString sends as postal_code.
		/// </summary>
		public String getZipOrPostalCode()
		{
			return postalCode;
		}
		public String getRecurrenceId()
		{
			return recurrenceId;
		}

		/*     
		*   Setter functions for variables expecting String types
		*/
		public void setAccountType(String accountType)
		{
			this.accountType = accountType;
		}
		public void setChargeTotal(double chargeTotal)
		{
			// Example: 0 and 0.005 throw while 0.01 is kept; the upper check rejects 1000000 but
			// keeps 999999.99.
			if (chargeTotal < 0.01)
			{
				throw new TransactionProtocolException("Invalid request field: charge	total cannot be	negative or	zero.",
					ResponseCodes.INVALID_REQUEST_FIELD);
			}
			if (chargeTotal > 999999.99)
			{
				throw new TransactionProtocolException("Invalid request field: charge	total must be less than one million.",
					ResponseCodes.INVALID_REQUEST_FIELD);
			}
			this.chargeTotal = chargeTotal;
		}
		public void setChargeTotal(String chargeTotal)
		{
			// A null string resets the charge to the unset value -1.0 instead of throwing.
			if (chargeTotal == null)
			{
				this.chargeTotal = -1.0;
			}
			else
			{
				// The catch also takes the range exceptions of the double overload, so "0" or
				// "2000000" is reported with the numeric-value message, just like unparseable text
				// such as "abc".
				try
				{
					// Parsing uses the invariant culture, so the decimal separator is a dot.
					setChargeTotal(System.Double.Parse(chargeTotal, System.Globalization.CultureInfo.InvariantCulture));
				}
				catch (System.Exception)
				{
					throw new TransactionProtocolException("Invalid request field: charge	total must be a	numeric	value.",
						ResponseCodes.INVALID_REQUEST_FIELD);
				}
			}
		}

		public void setBillingAddress(String billingAddress)
		{
			this.billingAddress = billingAddress;
		}

		public void setCommand(String command)
		{
			// A null command throws NullReferenceException from Equals before any check; any other
			// string outside the four constants throws TransactionProtocolException and leaves the
			// previous command in place.
			if (!command.Equals(COMMAND_ADD_CUSTOMER_ACCOUNT_ONLY) &&
				!command.Equals(COMMAND_ADD_RECURRENCE_ONLY) &&
				!command.Equals(COMMAND_ADD_CUSTOMER_ACCOUNT_AND_RECURRENCE) &&
				!command.Equals(COMMAND_DELETE_CUSTOMER))
			{
				throw new TransactionProtocolException("Invalid request field:	command	is invalid.",
					ResponseCodes.INVALID_REQUEST_FIELD);
			}
			this.command = command;
		}
		public void setCountryCode(String countryCode)
		{
			this.countryCode = countryCode;
		}

		/// <summary>
		/// Stored as given, without format checks; getPostString URL-encodes it as
		/// credit_card_number.
		/// </summary>
		public void setCreditCardNumber(String ccNum)
		{
			creditCardNumber = ccNum;
		}

		public void setCustomerId(String customerId)
		{
			this.customerId = customerId;
		}
		public void setCustomerName(String customerName)
		{
			this.customerName = customerName;
		}
		public void setDescription(String description)
		{
			this.description = description;
		}
		public void setEmailAddress(String emailAddress)
		{
			this.emailAddress = emailAddress;
		}
		public void setExpireMonth(String expireMonth)
		{
			this.expireMonth = expireMonth;
		}
		public void setExpireYear(String expireYear)
		{
			this.expireYear = expireYear;
		}
		public void setNotifyCustomer(Boolean notifyCustomer)
		{
			this.notifyCustomer = notifyCustomer;
		}
		/// <summary>
		/// Not range-checked, unlike period, so any int, negative ones included, is sent as is.
		/// </summary>
		public void setNumberOfRetries(int numberOfRetries)
		{
			this.numberOfRetries = numberOfRetries;
		}
		public void setPeriod(int period)
		{
			// Example: 4 (PERIOD_MONTHLY) is stored, while 0 or 7 throws and keeps the old period.
			if (period == PERIOD_WEEKLY ||
				period == PERIOD_BIWEEKLY ||
				period == PERIOD_SEMIMONTHLY ||
				period == PERIOD_MONTHLY ||
				period == PERIOD_QUARTERLY ||
				period == PERIOD_ANNUAL)
			{
				this.period = period;
			}
			else
			{
				throw new TransactionProtocolException("Invalid	request	field: invalid period.",
					ResponseCodes.INVALID_REQUEST_FIELD);
			}
		}
		public void setZipOrPostalCode(String zipOrPostalCode)
		{
			postalCode = zipOrPostalCode;
		}
		public void setRecurrenceId(String recurrenceId)
		{
			this.recurrenceId = recurrenceId;
		}

		public int getEndDay()
		{
			return endDay;
		}
		public int getEndMonth()
		{
			return endMonth;
		}
		public int getEndYear()
		{
			return endYear;
		}
		/// <summary>
		/// Returns -1 until setStartDay has succeeded.
		/// </summary>
		public int getStartDay()
		{
			return startDay;
		}
		public int getStartMonth()
		{
			return startMonth;
		}
		public int getStartYear()
		{
			return startYear;
		}
		/*
		*   Set functions for variables expecting int types
		*/
		public void setEndDay(int endDay)
		{
			// Accepts 1 to 31 whatever the month; a rejected call leaves the previous end day.
			if (endDay >= 1 && endDay <= 31)
			{
				this.endDay = endDay;
			}
			else
			{
				throw new TransactionProtocolException("Invalid	request	field: invalid end day.",
					ResponseCodes.INVALID_REQUEST_FIELD);
			}
		}
		public void setEndMonth(int endMonth)
		{
			if (endMonth >= 1 && endMonth <= 12)
			{
				this.endMonth = endMonth;
			}
			else
			{
				throw new TransactionProtocolException("Invalid	request	field: invalid end month.",
					ResponseCodes.INVALID_REQUEST_FIELD);
			}
		}
		public void setEndYear(int endYear)
		{
			// End years begin at 2004 and start years at 2003 (setStartYear); both stop at 9999.
			if (endYear >= 2004 && endYear <= 9999)
			{
				this.endYear = endYear;
			}
			else
			{
				throw new TransactionProtocolException("Invalid	request	field: invalid end year.",
					ResponseCodes.INVALID_REQUEST_FIELD);
			}
		}
		public void setStartDay(int startDay)
		{
			if (startDay >= 1 && startDay <= 31)
			{
				this.startDay = startDay;
			}
			else
			{
				throw new TransactionProtocolException("Invalid	request	field: invalid start day.",
					ResponseCodes.INVALID_REQUEST_FIELD);
			}
		}
		public void setStartMonth(int startMonth)
		{
			if (startMonth >= 1 && startMonth <= 12)
			{
				this.startMonth = startMonth;
			}
			else
			{
				throw new TransactionProtocolException("Invalid	request	field: invalid start month.",
					ResponseCodes.INVALID_REQUEST_FIELD);
			}
		}
		public void setStartYear(int startYear)
		{
			if (startYear >= 2003 && startYear <= 9999)
			{
				this.startYear = startYear;
			}
			else
			{
				throw new TransactionProtocolException("Invalid	request	field: invalid start year.",
					ResponseCodes.INVALID_REQUEST_FIELD);
			}
		}
	}
}
