using System;
using System.Collections;

namespace Renvitix {

	/// <summary>
	/// Represents a response from a Payer Authentication request.
	/// </summary>
	public class PayerAuthenticationResponse : TransactionResponse {

		/// <summary>
		/// You can use this constructor with a hashtable; no response prefix is used.
		/// </summary>
		public PayerAuthenticationResponse( Hashtable hashin ):this(hashin, "") { }
		
		
		private String orderID="";

		private String authenticationURL ="";

		private String cavv ="";

		private int transactionConditionCode;

		private String errorDescription ="";

		private String errorNumber ="";

		private String hiddenFields ="";

		private String lookupPayload ="";

		private String status ="";

		private String authenticationTransactionID ="";

		private String xID ="";


		/// <summary>
		/// Constructor used that prepares a Transaction Response object from the hashtable, using the given key prefix.
		/// </summary>
		public PayerAuthenticationResponse( Hashtable hashin, String prefix ) : base( hashin, prefix) {

			// Null is treated as no prefix, as with the one-argument constructor.
			if (prefix == null) {
				prefix = "";
			}
			
			// For a communications error, a declined transaction or no table, only the base fields
			// are filled and the rest keep their defaults.
			if (getResponseCode() == Response.RESPONSE_CODE_COMMUNICATIONS_ERROR ||
				getResponseCode() == Response.RESPONSE_CODE_TRANSACTION_NOT_APPROVED || 
				hashin == null) {
				return;
			}

			String hashval;

			hashval=(String)hashin[prefix + "status"];
			// A missing key leaves the field at its default, the empty string or 0.
			if (hashval  != null) {
				setStatus( hashval );
			}

			hashval=(String)hashin[prefix + "order_id"];
			if (hashval  != null) {
				setOrderId( hashval );
			}

			hashval=(String)hashin[prefix + "authentication_transaction_id"];
			if (hashval  != null) {
				setAuthenticationTransactionId( hashval );
			}

			hashval=(String)hashin[prefix + "lookup_payload"];
			if (hashval  != null) {
				setLookupPayload( hashval );
			}

			hashval=(String)hashin[prefix + "hidden_fields"];
			if (hashval  != null) {
				setHiddenFields( hashval );
			}

			hashval=(String)hashin[prefix + "authentication_url"];
			if (hashval  != null) {
				setAuthenticationUrl( hashval );
			}

			hashval=(String)hashin[prefix + "cavv"];
			if (hashval  != null) {
				setCavv( hashval );
			}

			hashval=(String)hashin[prefix + "x_id"];
			if (hashval  != null) {
				setXid( hashval );
			}

			hashval=(String)hashin[prefix + "transaction_condition_code"];
			if (hashval  != null) {
				try
				{
					// Only InvalidCastException is caught, so non-numeric text (FormatException)
					// or values outside the Int16 range (OverflowException) pass through
					// unwrapped.
					int tcc = Convert.ToInt16(hashval);
					setTransactionConditionCode( tcc );
				}
				catch (InvalidCastException) {
					throw new TransactionProtocolException("Invalid request field: transaction condition code must be a numeric value.", TransactionProtocolException.INVALID_RESPONSE_DATA);
				}
			}
		}
		
		
		/// <summary>
		/// String containing the authentication URL for the current transaction.
		/// </summary>
		public void setAuthenticationUrl( String authenticationURL )
		{
			this.authenticationURL = authenticationURL;
		}
		
		
		
		/// <summary>
		///
		/// The order id for the current transaction.
		///
		///
		/// </summary>
		public void setOrderId( String orderID )
		{
			this.orderID = orderID;
		}
		
		/// <summary>
		/// String containing the authentication URL for the current transaction.
		/// </summary>
		public String getAuthenticationUrl()
		{
			return authenticationURL;
		}

		/// <summary>
		/// CAVV stands for Cardholder Authentication Verification Value.
		/// CAVVs are required by Visa/MasterCard for authenticated transactions. 
		/// </summary>
		public void setCavv( String cavv )
		{
			this.cavv = cavv;
		}

		/// <summary>
		///
		/// The order id for the current transaction.
		///
		///
		/// </summary>
		public String getOrderId( )
		{
			return orderID;
		}
		
		/// <summary>
		/// CAVV stands for Cardholder Authentication Verification Value.
		/// CAVVs are required by Visa/MasterCard for authenticated transactions. 
		/// </summary>
		public String getCavv()
		{
			return cavv;
		}

		/// <summary>
		/// Transaction condition code (ECI) resulting from the Payer Authentication.
		/// </summary>
		public void setTransactionConditionCode( int tcc )
		{
			this.transactionConditionCode = tcc;
		}
		
		/// <summary>
		/// Transaction condition code (ECI) resulting from the Payer Authentication.
		/// </summary>
		public int getTransactionConditionCode()
		{
			return transactionConditionCode;
		}

		/// <summary>
		/// Unique error description, if transaction is not enrolled.
		/// </summary>
		public void setErrorDescription( String errorDescription ) 
		{
			this.errorDescription = errorDescription;
		}
	
		/// <summary>
		/// Unique error description, if transaction is not enrolled.
		/// </summary>
		public String getErrorDescription()
		{
			return errorDescription;
		}



		/// <summary>
		/// Unique error number, if transaction is not enrolled.
		/// </summary>
		public void setErrorNumber( String errorNumber )
		{
			this.errorNumber = errorNumber;
		}

		/// <summary>
		/// Unique error number, if transaction is not enrolled.
		/// </summary>
		public String getErrorNumber()
		{
			return errorNumber;
		}



		/// <summary>
		/// Pares form hidden fields.
		/// </summary>
		public void setHiddenFields( String hiddenFields )
		{
			this.hiddenFields = hiddenFields;
		}

		/// <summary>
		/// Pares form hidden fields.
		/// </summary>
		public String getHiddenFields()
		{
			return hiddenFields;
		}

		
		/// <summary>
		/// Lookup payload that the Authentication request must contain.
		/// </summary>
		public void setLookupPayload( String lookupPayload )
		{
			this.lookupPayload = lookupPayload;
		}

		/// <summary>
		/// Lookup payload that the Authentication request must contain.
		/// </summary>
		public String getLookupPayload()
		{
			return lookupPayload;
		}
		
		/// <summary>
		/// Enrollment status (see the STATUS_ constants).
		/// </summary>
		public void setStatus( String status )
		{
			this.status = status;
		}

		/// <summary>
		/// Enrollment status (see the STATUS_ constants).
		/// </summary>
		public String getStatus()
		{
			return status;
		}



		/// <summary>
		/// Unique Authentication ID that the Authentication request must contain.
		/// </summary>
		public void setAuthenticationTransactionId( String authenticationTransactionID )
		{
			this.authenticationTransactionID = authenticationTransactionID;
		}

		/// <summary>
		/// Unique Authentication ID that the Authentication request must contain.
		///
		/// Lookup returns this data.
		/// </summary>
		public String getAuthenticationTransactionId()
		{
			return authenticationTransactionID;
		}



		/// <summary>
		/// 
		/// XID string that must be present in all 3Dsecured authentication requests.
		/// 
		/// </summary>
		public void setXid( String xID )
		{
			this.xID = xID;
		}

		
		/// <summary>
		/// These are compared with getStatus(); they are public and not read-only.
		/// </summary>
		public static String STATUS_ENROLLED = "Y";
		public static String STATUS_NOT_ENROLLED = "N";
		public static String STATUS_ENROLLED_BUT_AUTHENTICATION_UNAVAILABLE = "U";


		/// <summary>
		/// 
		/// XID string that must be present in all 3Dsecured authentication requests.
		/// 
		/// </summary>
		public String getXid(  )
		{
			return xID;
		}
	}
}
