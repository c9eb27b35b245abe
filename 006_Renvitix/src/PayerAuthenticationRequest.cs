using System;
using System.Web;
using System.Text;
using System.Collections;
using System.Globalization;

namespace Renvitix
{
	/// <summary>
	/// Represents a Payer Authentication (3-D Secure) request and provides methods to set the fields in the request.
	/// 
	/// The action is either ACTION_LOOKUP, to check whether the card is enrolled, or
	/// ACTION_AUTHENTICATE, to authenticate the cardholder using the authentication
	/// transaction id and payload obtained from the lookup.
	/// </summary>
	public class PayerAuthenticationRequest : TransactionRequest {

		private static String PARAM_TRANSACTION_TYPE 			= "transaction_type";

		private static String PARAM_ACTION		= "action";
		
		private static String PARAM_PASSWORD		= "maf_password";

		private static String PARAM_ORDER_NUMBER		= "order_id";

		private static String PARAM_ORDER_DESCRIPTION	= "order_description";

		private static String PARAM_CHARGE_TOTAL		= "charge_total";
		
		private static String PARAM_ACCOUNT_NUMBER		= "credit_card_number";
		
		private static String PARAM_ACCOUNT_EXPIRE_MONTH = "expire_month";
		
		private static String PARAM_ACCOUNT_EXPIRE_YEAR = "expire_year";

		private static String PARAM_BROWSER_HEADER		= "browser_header";

		private static String PARAM_USER_AGENT		= "user_agent";

		private static String PARAM_RECURRING	= "is_recurring";

		private static String PARAM_RECURRENCE_PERIOD	= "recurrence_period";

		private static String PARAM_RECURRENCE_END_DAY	= "recurrence_end_day";

		private static String PARAM_RECURRENCE_END_MONTH	= "recurrence_end_month";

		private static String PARAM_RECURRENCE_END_YEAR	= "recurrence_end_year";

		private static String PARAM_INSTALLMENT	= "installment";

		private static String PARAM_AUTHENTICATION_TRANSACTION_ID	= "authentication_transaction_id";

		private static String PARAM_AUTHENTICATION_PAYLOAD	= "authentication_payload";

		public static String ACTION_LOOKUP = "LOOKUP";

		public static String ACTION_AUTHENTICATE = "AUTHENTICATE";
		

		//fields
		private bool isRecurring=false;

		private String mafPassword ="";

		private String orderID ="";

		private String orderDescription ="";

		/// <summary>
		/// -1 marks an unset numeric field; getPostString sends it as an empty value.
		/// </summary>
		private double chargeTotal =-1;

		private String creditCardNumber ="";

		private int expireMonth =-1;

		private int expireYear =-1;

		private String browserHeader ="";

		private String userAgent ="";

		private int recurrencePeriod =-1;

		private int recurrenceEndDay =-1;

		private int recurrenceEndMonth =-1;

		private int recurrenceEndYear =-1;

		private int installment =-1;

		private String authenticationTransactionID ="";

		private String authenticationPayload ="";

		private String lookupPayload ="";

		private String action ="";

		/// <summary>
		/// 
		/// This method constructs a highly generic request object.  In most cases, the merchant will set all of the required fields and possibly set
		///  some of the optional fields before transmitting the transaction.
		/// </summary>

		public PayerAuthenticationRequest():base() { }


		/// <summary>
		/// Set the action field.
		/// 
		/// Legal values are PayerAuthenticationRequest.ACTION_LOOKUP and
		/// PayerAuthenticationRequest.ACTION_AUTHENTICATE
		/// </summary>
		public void setAction( String action )
		{
			// These are reference comparisons between strings, so only equal contents match; the
			// public static fields could be reassigned, which would change what is accepted.
			if (action != ACTION_AUTHENTICATE && action != ACTION_LOOKUP) {	
				throw new TransactionProtocolException("Invalid action.", TransactionProtocolException.INVALID_REQUEST_FIELD );
			} else {
				this.action = action;
			}
		}

		/// <summary>
		/// This is a password that is used in the 3 D Secured environment. 
		/// A null value is stored as an empty string.
		/// </summary>
		/// <param name="mafPassword"></param>
		public void setMAFPassword( String mafPassword )
		{
			if ( mafPassword == null ) {
				this.mafPassword = "";
			} else {
				this.mafPassword = mafPassword;
			}
		}
		
		/// <summary>
		/// <p>Sets the order id to assign to the Request object. <br>
		/// The order id uniquely identifies a transaction.</p>
		/// </summary>
		public void setOrderId( String orderID )
		{
			if ( orderID == null ) {
				this.orderID = "";
			} else {
				this.orderID = orderID;
			}
		}

		/// <summary>
		/// Sets the order description to assign to the Request object.
		/// </summary>
		public void setOrderDescription( String orderDescription )
		{
			if ( orderDescription == null ) {
				this.orderDescription = "";
			} else {
				this.orderDescription = orderDescription;
			}
		}
		
		/// <summary>
		/// <p>Sets the charge total to assign to the Request object.</p>
		/// </summary>
		public void setChargeTotal( String chargeTotal )
		{
			// Null resets the total to unset (-1).
			if ( chargeTotal == null ) {
				this.chargeTotal = -1;
			} else {
				try{
				setChargeTotal(Convert.ToDouble(chargeTotal, CultureInfo.InvariantCulture));
				}catch ( Exception badval ) {
					throw new TransactionProtocolException("Invalid request field: charge total must be a numeric value." + badval.ToString(), TransactionProtocolException.INVALID_REQUEST_FIELD);
				}
			}
		}
		
		
		/// <summary>
		/// <p>Sets the charge total to assign to the Request object.</p>
		/// </summary>
		public void setChargeTotal( double chargeTotal )
		{
			this.chargeTotal = chargeTotal;
		}

		/// <summary>
		/// Set the credit card number for this transaction.
		/// </summary>
		public void setCreditCardNumber( String creditCardNumber )
		{
			if ( creditCardNumber == null ) {
				this.creditCardNumber = "";
			} else { 
				/*empty is bad, so throw error*/
				if ( creditCardNumber.Equals("")) {
					throw new TransactionProtocolException("Invalid request field: credit card number.", TransactionProtocolException.INVALID_REQUEST_FIELD);
				}
				try{
					// Parsing is only a digits check; the string is stored unchanged, leading
					// zeros included. Numbers above UInt64.MaxValue fail with overflow and are
					// rejected.
					Convert.ToUInt64(creditCardNumber);
				} catch (Exception) {
					throw new TransactionProtocolException("Invalid request field: credit card number must be a numeric value.", TransactionProtocolException.INVALID_REQUEST_FIELD );
				}
				this.creditCardNumber = creditCardNumber;
			}
		}
		
		/// <summary>
		/// Set the expiration month for the credit card (1 to 12).  Two digit months such as 03 are accepted.
		/// </summary>
		public void setExpireMonth( String expireMonth )
		{
			if ( expireMonth == null ) {
				this.expireMonth = -1;
			} else {
				if (expireMonth.Equals("")){
					throw new TransactionProtocolException("Invalid request field: expire month.",TransactionProtocolException.INVALID_REQUEST_FIELD);
				}

				int expMonth = 0;
				try {
					// "03" parses as 3 and is stored as an int, so it is sent as "3".
					expMonth = Convert.ToInt32(expireMonth);
				} catch (Exception badval ) {
					throw new TransactionProtocolException("Invalid request field: expire month must be a numeric value.", TransactionProtocolException.INVALID_REQUEST_FIELD);
				}
				if (expMonth < 1 || expMonth > 12) {
					throw new TransactionProtocolException("Invalid request field: expire month must be between 0 and 13.", TransactionProtocolException.INVALID_REQUEST_FIELD);
				}
				this.expireMonth = expMonth;
			}
		}

		/// <summary>
		/// Set the expiration year as four digits.
		/// </summary>
		public void setExpireYear( String expireYear )
		{
			if ( expireYear == null ) {
				this.expireYear = -1;
			} else {

				// The length is checked before parsing, so "0999" passes and is stored as 999,
				// while "99" is rejected.
				if (expireYear.Length != 4 ) {
					throw new TransactionProtocolException("Invalid request field: expire year must be 4 numeric characters.", TransactionProtocolException.INVALID_REQUEST_FIELD);
				}

				int expYear = 0;
				try {
					expYear = Convert.ToInt32(expireYear);
				}catch ( Exception badval ) {
					throw new TransactionProtocolException("Invalid request field: expire year must be a numeric value.", TransactionProtocolException.INVALID_REQUEST_FIELD);
				}
				
				this.expireYear = expYear;
			}
		}

		/// <summary>
		/// Set the customer http header.
		/// </summary>
		public void setBrowserHeader( String browserHeader )
		{
			if ( browserHeader == null ) {
				this.browserHeader = "";
			} else {
				this.browserHeader = browserHeader;
			}
		}
		
		/// <summary>
		/// Set the customer browser.
		/// </summary>
		public void setUserAgent( String userAgent )
		{
			if ( userAgent == null ) {
				this.userAgent = "";
			} else {
				this.userAgent = userAgent;
			}
		}

		/// <summary>
		/// This is a flag used to indicate that this is a Recurring payment transaction.
		/// </summary>
		public void setRecurring( bool isRecurring )
		{
			this.isRecurring = isRecurring;
		}

		/// <summary>
		/// Set the recurrence period.
		/// </summary>
		public void setRecurrencePeriod( int recurrencePeriod )
		{
			this.recurrencePeriod = recurrencePeriod;
		}

		/// <summary>
		/// Set the day that the recurring charge will end.
		/// </summary>
		public void setRecurrenceEndDay( int recurrenceEndDay )
		{
			this.recurrenceEndDay = recurrenceEndDay;
		}

		/// <summary>
		/// Set the month that the recurring charge will end.
		/// </summary>
		public void setRecurrenceEndMonth( int recurrenceEndMonth )
		{
			this.recurrenceEndMonth = recurrenceEndMonth;
		}
		
		/// <summary>
		/// Set the year that the recurring charge will end.
		/// </summary>
		public void setRecurrenceEndYear( int recurrenceEndYear )
		{
			this.recurrenceEndYear = recurrenceEndYear;
		}

		/// <summary>
		/// An integer value sent with the request that represents the installment number.
		/// </summary>
		public void setInstallment( int installment )
		{
			this.installment = installment;
		}

		/// <summary>
		/// The transaction ID of the cardholder's authentication attempt, as returned
		/// by the lookup. A null value is stored as an empty string.
		/// </summary>
		public void setAuthenticationTransactionID( String authenticationTransactionID )
		{
			if ( authenticationTransactionID == null ) {
				this.authenticationTransactionID = "";
			} else {
				this.authenticationTransactionID = authenticationTransactionID;
			}
		}

		/// <summary>
		/// Set the lookup payload returned by the lookup request.
		/// </summary>
		public void setLookupPayload( String lookupPayload )
		{
			if ( lookupPayload == null ) {
				this.lookupPayload = "";
			} else {
				this.lookupPayload = lookupPayload;
			}
		}

		/// <summary>
		/// Set the authentication payload.
		/// </summary>
		public void setAuthenticationPayload( String authenticationPayload )
		{
			if ( authenticationPayload == null ) {
				this.authenticationPayload = "";
			} else {
				this.authenticationPayload = authenticationPayload;
			}
		}


		/// <summary>
		/// Sets the authentication transaction id for transaction capture.
		/// </summary>
		[Obsolete("Please use setAuthenticationTransactionID(authenticationTransactionID) instead note case change", false)]
		public void setAuthenticationTransactionId( String authenticationTransactionId )
		{
			if ( authenticationTransactionId == null ) {
				this.authenticationTransactionID = "";
			} else {
				this.authenticationTransactionID = authenticationTransactionId;
			}
		}

		/// <summary>
		/// Authentication payload that the Authentication request contains.
		/// </summary>
		public String getAuthenticationPayload( )
		{
			return authenticationPayload;
		}

		/// <summary>
		/// Unique Authentication ID that the Authentication request must contain.
		/// </summary>
		public String getAuthenticationTransactionId()
		{
			return authenticationTransactionID;
		}

		public String getAction(  )
		{
			return action;
		}

		public String getMAFPassword(  )
		{
			return mafPassword;
		}

		public String getOrderId(  )
		{
			return orderID;
		}

		public String getOrderDescription(  )
		{
			return orderDescription;
		}

		public double getChargeTotal(  )
		{
			return chargeTotal;
		}

		public String getCreditCardNumber(  )
		{
			return creditCardNumber;
		}

		public int getExpireMonth(  )
		{
			return expireMonth;
		}

		public int getExpireYear(  )
		{
			return expireYear;
		}

		public String getBrowserHeader(  )
		{
			return browserHeader;
		}

		public String getUserAgent(  )
		{
			return userAgent;
		}

		public bool getRecurring(  )
		{
			return isRecurring;
		}

		public int getRecurrencePeriod(  )
		{
			return recurrencePeriod;
		}

		public int getRecurrenceEndDay(  )
		{
			return recurrenceEndDay;
		}

		public int getRecurrenceEndMonth(  )
		{
			return recurrenceEndMonth;
		}

		public int getRecurrenceEndYear(  )
		{
			return recurrenceEndYear;
		}

		public int getInstallment(  )
		{
			return installment;
		}

		public String getAuthenticationTransactionID(  )
		{
			return authenticationTransactionID;
		}

		public String getLookupPayload(  )
		{
			return lookupPayload;
		}



		/// <summary>
		/// Overloads base class method and returns a PayerAuthenticationResponse object back to the TransactionClient.
		/// </summary>
		internal override TransactionResponse getTransResponseObject( Hashtable etransResponse ) {
			return new PayerAuthenticationResponse(etransResponse);
		}

		/// <summary>
		/// The field order and the separators set the wire format; the base fields come first and
		/// this text follows them directly.
		/// </summary>
		internal override String getPostString() {
			String retVal;
			StringBuilder xString = new StringBuilder();
			
			xString.Append(base.getPostString());
			
			xString.Append(PARAM_TRANSACTION_TYPE + "=AUTHENTICATION");

			xString.Append(TransactionRequest.paramSeparator);	

			xString.Append(PARAM_ACTION + "=");	
			// Every string value is URL-encoded as ISO-8859-1; the numeric values are sent as they
			// are.
			xString.Append(HttpUtility.UrlEncode(getAction(),TransactionRequest.encoding8859));

			xString.Append(TransactionRequest.paramSeparator);	

			xString.Append(PARAM_PASSWORD + "=");	
			xString.Append(HttpUtility.UrlEncode(getMAFPassword(),TransactionRequest.encoding8859));

			xString.Append(TransactionRequest.paramSeparator);	

			xString.Append(PARAM_ORDER_NUMBER + "=");	
			xString.Append(HttpUtility.UrlEncode(getOrderId(),TransactionRequest.encoding8859));

			xString.Append(TransactionRequest.paramSeparator);	

			xString.Append(PARAM_ORDER_DESCRIPTION + "=");	
			xString.Append(HttpUtility.UrlEncode(getOrderDescription(),TransactionRequest.encoding8859));

			xString.Append(TransactionRequest.paramSeparator);	
			
			xString.Append(PARAM_CHARGE_TOTAL + "=");	
			// A total set to exactly -1 is sent empty; the invariant culture keeps a dot as the
			// decimal separator.
			xString.Append(getChargeTotal() == -1 ? "" : getChargeTotal().ToString(CultureInfo.InvariantCulture));

			xString.Append(TransactionRequest.paramSeparator);	
			
			xString.Append(PARAM_ACCOUNT_NUMBER + "=");	
			xString.Append(HttpUtility.UrlEncode(getCreditCardNumber(),TransactionRequest.encoding8859));

			xString.Append(TransactionRequest.paramSeparator);	
			
			xString.Append(PARAM_ACCOUNT_EXPIRE_MONTH + "=");
			xString.Append(getExpireMonth() == -1 ? "" : getExpireMonth().ToString());

			xString.Append(TransactionRequest.paramSeparator);	
			
			xString.Append(PARAM_ACCOUNT_EXPIRE_YEAR + "=");
			xString.Append(getExpireYear() == -1 ? "" : getExpireYear().ToString());

			xString.Append(TransactionRequest.paramSeparator);	
			
			xString.Append(PARAM_BROWSER_HEADER + "=");
			xString.Append(HttpUtility.UrlEncode(getBrowserHeader(),TransactionRequest.encoding8859));

			xString.Append(TransactionRequest.paramSeparator);	
			
			xString.Append(PARAM_USER_AGENT + "=");
			xString.Append(HttpUtility.UrlEncode(getUserAgent(),TransactionRequest.encoding8859));

			xString.Append(TransactionRequest.paramSeparator);	
			
			xString.Append(PARAM_RECURRING + "=");
			// A bool is appended as "True" or "False".
			xString.Append(getRecurring());

			xString.Append(TransactionRequest.paramSeparator);	
			
			xString.Append(PARAM_RECURRENCE_PERIOD + "=");
			xString.Append(getRecurrencePeriod() == -1 ? "" : getRecurrencePeriod().ToString());

			xString.Append(TransactionRequest.paramSeparator);	
			
			xString.Append(PARAM_RECURRENCE_END_DAY + "=");
			xString.Append(getRecurrenceEndDay() == -1 ? "" : getRecurrenceEndDay().ToString());

			xString.Append(TransactionRequest.paramSeparator);	
			
			xString.Append(PARAM_RECURRENCE_END_MONTH + "=");
			xString.Append(getRecurrenceEndMonth() == -1 ? "" : getRecurrenceEndMonth().ToString());

			xString.Append(TransactionRequest.paramSeparator);	
			
			xString.Append(PARAM_RECURRENCE_END_YEAR + "=");
			xString.Append(getRecurrenceEndYear() == -1 ? "" : getRecurrenceEndYear().ToString());

			xString.Append(TransactionRequest.paramSeparator);	
			
			xString.Append(PARAM_AUTHENTICATION_TRANSACTION_ID + "=");
			xString.Append(HttpUtility.UrlEncode(getAuthenticationTransactionId(),TransactionRequest.encoding8859));

			xString.Append(TransactionRequest.paramSeparator);	
			
			xString.Append(PARAM_AUTHENTICATION_PAYLOAD + "=");
			xString.Append(HttpUtility.UrlEncode(getAuthenticationPayload(),TransactionRequest.encoding8859));
		
			xString.Append(TransactionRequest.paramSeparator);	
			
			xString.Append(PARAM_INSTALLMENT + "=");
			xString.Append(getInstallment() == -1 ? "" : getInstallment().ToString());
			
			retVal = xString.ToString();
			
			return retVal;

		}

	}
}
