using System;
using System.Collections;
using System.Text;

namespace Renvitix {
	/// <summary>
	/// CreditCardResponse is a class defining the response from RenviTix after
	/// a service request.
	/// 
	/// This class extends the TransactionResponse class.  
	/// </summary>
	public class CreditCardResponse : TransactionResponse {

		private string		m_bin = "";
		private int			m_mpdResponseCode;
		private DateTime 	m_manageUntil;
		private PayerAuthenticationResponse	m_payerAuthenticationResponse;

		private string m_referenceId = "";
		private string m_orderId = "";
		private string m_isoCode = "";
		private string m_bankApprovalCode = "";
		private string m_bankTransactionId = "";
		private string m_batchId = "";
		private string m_avsCode = "";
		private string m_creditCardVerificationResponse = "";
		private string m_state = "";
		private string m_authorizedAmount = "";
		private string m_originalAuthorizedAmount = "";
		private string m_capturedAmount = "";
		private string m_creditedAmount = "";
		private string m_timeStampCreated = "";
		private string m_payerIdentifier = "";
		private string m_mpdResponseCodeText = "";
		private string m_requestedAmount = "";
		private string m_remainingBalance = "";
		private string m_span = "";
		private string m_expireYear = "";
		private string m_expireMonth = "";
		private string m_emvData = "";
		private string m_systemTraceNumber = "";
		private string m_retrievalReferenceNumber = "";
		private string m_bankResponseCode = "";
		private string applyDiscount = "";
		private string discountAmount = "";
		private string discountSummary = "";
		private string discountDescription = "";
		private string discountLabel = "";
		private string discountType = "";
		private string publisherName = "";
		private string publisherLabel = "";
		private string cardBrand = "";

		/// <summary>
		/// Parses a reply already split into a Hashtable of string keys and string values. Missing
		/// keys leave the matching field at its default: empty string for text, 0 for the MPD code,
		/// DateTime.MinValue for manage until, and null for the payer authentication response.
		/// </summary>
		internal CreditCardResponse(Hashtable hashin) : base(hashin) {

			// For response codes 5 and 7, and for a null table, every field keeps its default, so
			// callers reading these getters cannot tell an absent field from an empty one.
			if(getResponseCode() == Response.RESPONSE_CODE_COMMUNICATIONS_ERROR || 
				getResponseCode() == Response.RESPONSE_CODE_TRANSACTION_NOT_APPROVED || hashin == null)
				return;

			string element;

			// Each value is cast straight to string, so a non-string value under any of these keys
			// throws InvalidCastException out of the constructor rather than being skipped.
			element = (string)hashin["capture_reference_id"];
			if(element != null)
				setReferenceId(element);

			element = (string)hashin["order_id"];
			if(element != null)
				setOrderId(element);

			element = (string)hashin["iso_code"];
			if(element != null)
				setIsoCode(element);

			element = (string)hashin["bank_approval_code"];
			if(element != null)
				setBankApprovalCode(element);

			element = (string)hashin["bank_transaction_id"];
			if(element != null)
				setBankTransactionId(element);

			element = (string)hashin["batch_id"];
			if(element != null)
				setBatchId(element);

			element = (string)hashin["credit_card_verification_response"];
			if(element != null)
				setCreditCardVerificationResponse(element);

			element = (string)hashin["avs_code"];
			if(element != null)
				setAvsCode(element);

			element = (string)hashin["state"];
			if(element != null)
				setState(element);

			element = (string)hashin["authorized_amount"];
			if(element != null)
				setAuthorizedAmount(element);

			element = (string)hashin["original_authorized_amount"];
			if(element != null)
				setOriginalAuthorizedAmount(element);

			element = (string)hashin["captured_amount"];
			if(element != null)
				setCapturedAmount(element);

			element = (string)hashin["credited_amount"];
			if(element != null)
				setCreditedAmount(element);

			element = (string)hashin["time_stamp_created"];
			if(element != null)
				setTimeStampCreated(element);

			element = (string)hashin["payer_identifier"];
			if(element != null)
				setPayerIdentifier(element);

			element = (string)hashin["remaining_balance"];
			if(element != null)
				setRemainingBalance(element);

			element = (string)hashin["span"];
			if(element != null)
				setSpan(element);

			element = (string)hashin["expire_year"];
			if(element != null)
				setExpireYear(element);

			element = (string)hashin["expire_month"];
			if(element != null)
				setExpireMonth(element);

			element = (string)hashin["emv_data"];
			if(element != null)
				setEmvData(element);

			element = (string)hashin["system_trace_number"];
			if(element != null)
				setSystemTraceNumber(element);

			element = (string)hashin["retrieval_reference_number"];
			if(element != null)
				setRetrievalReferenceNumber(element);

			element = (string)hashin["bank_response_code"];
			if(element != null)
				setBankResponseCode(element);

				element = (string)hashin["bin"];
				if(element != null)
					setBin(element);

				element = (string)hashin["apply_discount"];
				if(element != null)
					setApplyDiscount(element);

				element = (string)hashin["discount_amount"];
				if(element != null)
					setDiscountAmount(element);

				element = (string)hashin["discount_summary"];
				if(element != null)
					setDiscountSummary(element);

				element = (string)hashin["discount_description"];
				if(element != null)
					setDiscountDescription(element);

				element = (string)hashin["discount_label"];
				if(element != null)
					setDiscountLabel(element);

				element = (string)hashin["discount_type"];
				if(element != null)
					setDiscountType(element);

				element = (string)hashin["publisher_name"];
				if(element != null)
					setPublisherName(element);

				element = (string)hashin["publisher_label"];
				if(element != null)
					setPublisherLabel(element);

				element = (string)hashin["card_brand"];
				if(element != null)
					setCardBrand(element);

			// The MPD code is parsed before its text. A non-numeric value, or one outside the
			// Int32 range such as "2147483648", is rethrown as a protocol error with code 9, so a
			// partly built response is never returned.
			try {
				if((string)hashin["mpd_response_code"] != null) {
					setMpdResponseCode(Convert.ToInt32((string)hashin["mpd_response_code"]));
				}
			}
			catch(Exception) {
				throw new TransactionProtocolException("Invalid response field: mpd response code invalid.", ResponseCodes.INVALID_RESPONSE_FIELD); 
			}

			element = (string)hashin["mpd_response_code_text"];
			if(element != null)
				setMpdResponseCodeText(element);

			// manage_until holds milliseconds since the base date below. For example "86400000"
			// gives one day later, 02/01/1970 in day/month order, before conversion to local time.
			try {
				DateTime	mpdManageBaseDate, mpdManageUntilDate;
				// The base date string is parsed with the current culture, so its day and month
				// order follows the machine's locale. The kind is Unspecified, which ToLocalTime
				// treats as UTC.
				mpdManageBaseDate = Convert.ToDateTime("01/01/1970 00:00:00");
				mpdManageUntilDate = mpdManageBaseDate.AddMilliseconds(Convert.ToDouble((string)hashin["manage_until"]));
				setManageUntil(mpdManageUntilDate.ToLocalTime());
			}
			catch(InvalidCastException) {
				throw new TransactionProtocolException("Invalid response field: manage until.", ResponseCodes.INVALID_RESPONSE_FIELD);
			}

			element = (string)hashin["requested_amount"];
			if(element != null)
				setRequestedAmount(element);

			// The nested response is built only when authentication_response_code is present. It
			// reads its own keys from the same table, using the "authentication_" prefix.
			element = (string)hashin["authentication_response_code"];
			if(element != null)
				setPayerAuthenticationResponse(new PayerAuthenticationResponse(hashin, "authentication_"));
		}

		/// <summary>
		/// Returns the capture_reference_id value on the response message
		/// </summary>
		/// <remarks>
		/// The CaptureReferenceID is created by Renvitix to identify the initial
		/// transactions for purposes of capture or other References
		/// </remarks>
		/// <returns>String containing the capture_reference_id value on the response message
		/// or empty string if not set.
		/// </returns>
		public string getCaptureReferenceId() {
			return getReferenceId();
		}

		/// <summary>
		/// Returns the order_id value on the response message
		/// </summary>
		/// <returns> String containing the order_id value or empty string if not set.
		/// </returns>
		public string getOrderId() {
			return m_orderId;
		}

		/// <summary>
		/// Returns the iso_code value on the response message
		/// </summary>
		/// <returns>String containing the iso_code value. or empty if not set.
		/// </returns>
		public string getIsoCode() {
			return m_isoCode;
		}

		/// <summary>
		/// Returns the bank_approval_code value returned on the response message.
		/// </summary>
		/// <returns>String containing the bank_approval_code on the response or
		/// empty string if not set. 
		/// </returns>
		public string getBankApprovalCode() {
			return m_bankApprovalCode;
		}
      
		/// <summary>
		/// Returns the bank_transaction_id on the response message.
		/// </summary>
		/// <returns>String containing the bank_transaction_id on the response. or
		/// empty string if not set.
		/// </returns>
		public string getBankTransactionId() {
			return m_bankTransactionId;
		}

		/// <summary>
		/// Returns the batch_id
		/// </summary>
		/// <returns> String containing the batch_id of the response or empty string if not set.</returns>
		public string getBatchId() {
			return m_batchId;
		}

		/// <summary>
		/// Returns the avs_code of the response. 
		/// </summary>
		/// <returns>String containing the avs_code of the response or empty string if not set.</returns>
		public string getAvsCode() {
			return m_avsCode;
		}

		/// <summary>
		/// Writes the base fields and then one key=value line per field, in a fixed order. Line
		/// feeds inside values become spaces so that each value stays on one line. Carriage returns
		/// and '=' characters are not changed.
		/// </summary>
		internal string getResponseString() {

			StringBuilder responseString = new StringBuilder();
			responseString.Append(base.getResponseString());

        // Each value here has Replace called on it. A field set to null through one of the public
        // setters would throw NullReferenceException at this point.
        responseString.Append("capture_reference_id=" + getCaptureReferenceId().Replace('\x000A', ' ') + "\n");
        responseString.Append("order_id=" + getOrderId().Replace('\x000A', ' ')  + "\n");
        responseString.Append("iso_code=" + getIsoCode().Replace('\x000A', ' ')  + "\n");
        responseString.Append("bank_approval_code=" + getBankApprovalCode().Replace('\x000A', ' ')  + "\n");
        responseString.Append("bank_transaction_id=" + getBankTransactionId().Replace('\x000A', ' ')  + "\n");
        responseString.Append("batch_id=" + getBatchId().Replace('\x000A', ' ')  + "\n");
        responseString.Append("avs_code=" + getAvsCode().Replace('\x000A', ' ')  + "\n");
        responseString.Append("credit_card_verification_response=" + getCreditCardVerificationResponse().Replace('\x000A', ' ')  + "\n");
        responseString.Append("state=" + getState().Replace('\x000A', ' ')  + "\n");
        responseString.Append("authorized_amount=" + getAuthorizedAmount().Replace('\x000A', ' ')  + "\n");
        responseString.Append("original_authorized_amount=" + getOriginalAuthorizedAmount().Replace('\x000A', ' ')  + "\n");
        responseString.Append("captured_amount=" + getCapturedAmount().Replace('\x000A', ' ')  + "\n");
        responseString.Append("credited_amount=" + getCreditedAmount().Replace('\x000A', ' ')  + "\n");
        responseString.Append("time_stamp_created=" + getTimeStampCreated().Replace('\x000A', ' ')  + "\n");
        responseString.Append("payer_identifier=" + getPayerIdentifier().Replace('\x000A', ' ')  + "\n");
        // The MPD code is written as a number and is 0 when it was never set.
        responseString.Append("mpd_response_code=" + getMpdResponseCode().ToString() + "\n");
        responseString.Append("mpd_response_code_text=" + getMpdResponseCodeText().Replace('\x000A', ' ')  + "\n");
        // manage_until is written with DateTime.ToString in the current culture, in local time. It
        // is not written back as milliseconds, so the constructor above cannot read this value in
        // again.
        responseString.Append("manage_until=" + getManageUntil().ToString() + "\n");
        responseString.Append("requested_amount=" + getRequestedAmount().Replace('\x000A', ' ')  + "\n");
        responseString.Append("remaining_balance=" + getRemainingBalance().Replace('\x000A', ' ')  + "\n");
        responseString.Append("span=" + getSpan().Replace('\x000A', ' ')  + "\n");
        responseString.Append("expire_year=" + getExpireYear().Replace('\x000A', ' ')  + "\n");
        responseString.Append("expire_month=" + getExpireMonth().Replace('\x000A', ' ')  + "\n");
        responseString.Append("emv_data=" + getEmvData().Replace('\x000A', ' ') + "\n");
        responseString.Append("system_trace_number=" + getSystemTraceNumber().Replace('\x000A', ' ') + "\n");
        responseString.Append("retrieval_reference_number=" + getRetrievalReferenceNumber().Replace('\x000A', ' ') + "\n");
        responseString.Append("bank_response_code=" + getBankResponseCode().Replace('\x000A', ' ') + "\n");
        responseString.Append("bin=" + getBin().Replace('\x000A', ' ') + "\n");
		responseString.Append("apply_discount=" + getApplyDiscount().Replace('\x000A', ' ')  + "\n");
		responseString.Append("discount_amount=" + getDiscountAmount().Replace('\x000A', ' ')  + "\n");
		responseString.Append("discount_summary=" + getDiscountSummary().Replace('\x000A', ' ')  + "\n");
		responseString.Append("discount_description=" + getDiscountDescription().Replace('\x000A', ' ')  + "\n");
		responseString.Append("discount_label=" + getDiscountLabel().Replace('\x000A', ' ')  + "\n");
		responseString.Append("discount_type=" + getDiscountType().Replace('\x000A', ' ')  + "\n");
		responseString.Append("publisher_name=" + getPublisherName().Replace('\x000A', ' ')  + "\n");
		responseString.Append("publisher_label=" + getPublisherLabel().Replace('\x000A', ' ')  + "\n");
		responseString.Append("card_brand=" + getCardBrand().Replace('\x000A', ' ')  + "\n");
			
			return responseString.ToString();
		}

		/// <summary>
		/// Returns the reference_id of response. This is different from the reference id sent
		/// in the request.
		/// </summary>
		/// <returns> The reference ID
		/// </returns>
		public string getReferenceId() {
			return m_referenceId;
		}

		/// <summary>
		/// Returns the credit_card_verification_response of response.
		/// </summary>
		/// <returns>String containing the credit_card_verification_response or empty string if not set</returns>
		public string getCreditCardVerificationResponse() {
			return m_creditCardVerificationResponse;
		}

		/// <summary>
		/// Returns the payer authentication response. 
		/// </summary>
		/// <returns>PayerAuthenticationResponse</returns>
		public PayerAuthenticationResponse getPayerAuthenticationResponse() {
			return m_payerAuthenticationResponse;
		}

		/// <summary>
		/// Returns the state of the response.
		/// </summary>
		/// <returns>A string containing the state of the response or empty string if
		/// not set.
		/// </returns>
		public string getState() {
			return m_state;
		}

		/// <summary>
		/// Returns the value of the authorized_amount of the response or an empty string 
		/// if not set.
		/// </summary>
		/// <returns> A string containing the authorized_amount from the response or empty
		/// string if not set.
		/// </returns>
		public string getAuthorizedAmount() {
			return m_authorizedAmount;
		}

		/// <summary>
		/// Returns the value of original_authorized_amount from the response message.
		/// </summary>
		/// <returns>A string containing the original_authorized_amount from the
		/// response or empty string if not set.
		/// </returns>
		public string getOriginalAuthorizedAmount() {
			return m_originalAuthorizedAmount;
		}

		/// <summary>
		/// Returns the captured amount.
		/// </summary>
		/// <returns>a string containing the captured_amount from the response or ""
		/// if not set.
		/// </returns>
		public string getCapturedAmount() {
			return m_capturedAmount;
		}

		/// <summary>
		/// Returns the credited amount of the response.
		/// </summary>
		/// <returns>The value contained in the credited_amount field or empty string
		/// if not set.
		/// </returns> 
		public string getCreditedAmount() {
			return m_creditedAmount;
		}

		/// <summary>
		/// Returns the server time_stamp.
		/// </summary>
		/// <returns>A string containing the value of the Timestamp field in the response.
		/// or an empty string if the value is not set.</returns>
		public string getTimeStampCreated() {
			return m_timeStampCreated;
		}

		/// <summary>
		/// The private setters ignore null, so a field set through them always stays non-null for
		/// getResponseString.
		/// </summary>
		private void setReferenceId(string referenceId)
		{
			if (referenceId == null) return;
			m_referenceId = referenceId;
		}

		private void setAvsCode(string avsCode)
		{
			if (avsCode == null) return;
			m_avsCode = avsCode;
		}

		private void setBankApprovalCode(string bankApprovalCode)
		{
			if (bankApprovalCode == null) return;
			m_bankApprovalCode = bankApprovalCode;
		}

		private void setBankTransactionId(string bankTransactionId) {
			if (bankTransactionId == null) return;
			m_bankTransactionId = bankTransactionId;
		}

		private void setBatchId(string batchId) {
			if (batchId == null) return;
			m_batchId = batchId;
		}

		private void setIsoCode(string isoCode) {
			if (isoCode == null) return;
			m_isoCode = isoCode;
		}

		private void setOrderId(string orderId) {
			if (orderId == null) return;
			m_orderId = orderId;
		}

        /// <summary>
		/// Sets the credit_card_verification_response of response.
		/// </summary>
		/// <param name="creditCardVerificationResponse">String containing the credit_card_verification_response.</param>
		public void setCreditCardVerificationResponse(string creditCardVerificationResponse) {
			m_creditCardVerificationResponse = creditCardVerificationResponse;
		}

		/// <summary>
		/// Sets the payer authentication response.
		/// </summary>
		/// <param name="payerAuthenticationResponse">A PayerAuthenticationResponse containing the authentication
		/// response.</param>
		public void setPayerAuthenticationResponse(PayerAuthenticationResponse payerAuthenticationResponse) {
			m_payerAuthenticationResponse = payerAuthenticationResponse;
		}

		private void setState(string state)
		{
			if (state == null) return;
			m_state = state;
		}

		private void setAuthorizedAmount(string authorizedAmount)
		{
			if (authorizedAmount == null) return;
			m_authorizedAmount = authorizedAmount;
		}

		private void setOriginalAuthorizedAmount(string originalAuthorizedAmount)
		{
			if (originalAuthorizedAmount == null) return;
			m_originalAuthorizedAmount = originalAuthorizedAmount;
		}

		private void setCapturedAmount(string capturedAmount)
		{
			if (capturedAmount == null) return;
			m_capturedAmount = capturedAmount;
		}

		private void setCreditedAmount(string creditedAmount)
		{
			if (creditedAmount == null) return;
			m_creditedAmount = creditedAmount;
		}

		private void setTimeStampCreated(string timeStampCreated) 
		{
			if (timeStampCreated == null) return;
			m_timeStampCreated = timeStampCreated;
		}

		/// <summary>
		/// Returns the payer ID of the response.
		/// </summary>
		/// <returns>
		/// The payer ID value assigned by the gateway to this cardholder or empty string if 
		/// not set.
		/// </returns>
		public string getPayerIdentifier() {
			return m_payerIdentifier;
		}

		private void setPayerIdentifier(string payerIdentifier)
		{
			if (payerIdentifier == null) return;
			m_payerIdentifier = payerIdentifier;
		}

		/// <summary>
		/// Returns the mpd_response_code
		/// </summary>
		/// <returns>The value stored in the mpd_response_code field.</returns>
		public int getMpdResponseCode() {
			return m_mpdResponseCode;
		}

		/// <summary>
		/// Called only after the incoming text has parsed as an Int32.
		/// </summary>
		private void setMpdResponseCode(int mpdResponseCode) {
			m_mpdResponseCode = mpdResponseCode;
		}

		/// <summary>
		/// Returns the catalog description for ResponseCodeText
		/// </summary>
		/// <returns>The value stored in the ResponseCodeText field.</returns>
		public string getMpdResponseCodeText() {
			return m_mpdResponseCodeText;
		}

		private void setMpdResponseCodeText(string mpdResponseCodeText)
		{
			if (mpdResponseCodeText == null) return;
			m_mpdResponseCodeText = mpdResponseCodeText;
		}

		/// <summary>
		/// Returns the MPO manage until value received in the response.
		/// </summary>
		/// <returns>
		/// DateTime containing the manage until value in local time.</returns>
		public DateTime getManageUntil() {
			return m_manageUntil;
		}

		/// <summary>
		/// Receives a value that has already been converted to local time.
		/// </summary>
		private void setManageUntil(DateTime mpdManageUntil) {
			m_manageUntil = mpdManageUntil;
		}

		/// <summary>
		/// Returns the requested amount.
		/// </summary>
		/// <returns>String containing the requested amount or empty string if not set.</returns>
		public string getRequestedAmount() {
			return m_requestedAmount;
		}

		private void setRequestedAmount(string requestedAmount)
		{
			if (requestedAmount == null) return;
			m_requestedAmount = requestedAmount;
		}

		/// <summary>
		/// Returns the remaining balance of a stored value account.
		/// </summary>
		/// <returns>
		/// The remaining balance or empty string if not set.
		/// </returns>
		public string getRemainingBalance() {
			return m_remainingBalance;
		}

		private void setRemainingBalance(string remainingBalance)
		{
			if (remainingBalance == null) return;
			m_remainingBalance = remainingBalance;
		}

		/// <summary>
		/// Returns the span
		/// </summary>
		/// <returns>The value stored in the Span field</returns>
		public string getSpan() {
			return m_span;
		}

		private void setSpan(string span) {
			if (span == null) return;
			m_span = span;
		}

		/// <summary>
		/// Returns the expire year
		/// </summary>
		/// <returns>The value stored in the ExpireYear field.</returns>
		public string getExpireYear() {
			return m_expireYear;
		}

		private void setExpireYear(string expireYear) {
			if (expireYear == null) return;
			m_expireYear = expireYear;
		}

		/// <summary>
		///  Returns the expire month
		/// </summary>
		/// <returns>The value stored in the ExpireMonth field</returns>
		public string getExpireMonth() {
			return m_expireMonth;
		}

		private void setExpireMonth(string expireMonth) {
			if (expireMonth == null) return;
			m_expireMonth = expireMonth;
		}

		/// <summary>
		/// Returns the emv_data
		/// </summary>
		/// <returns>The value stored in the emv_data field.</returns>
		public string getEmvData() {
			return m_emvData;
		}

		private void setEmvData(string emvData) {
			if (emvData == null) return;
			m_emvData = emvData;
		}

		/// <summary>
		/// Returns the system_trace_number
		/// </summary>
		/// <returns>The value stored in the system_trace_number field.</returns>
		public string getSystemTraceNumber() {
			return m_systemTraceNumber;
		}

		private void setSystemTraceNumber(string systemTraceNumber) {
			if (systemTraceNumber == null) return;
			m_systemTraceNumber = systemTraceNumber;
		}

		/// <summary>
		/// Returns the retrieval_reference_number
		/// </summary>
		/// <returns>The value stored in the retrieval_reference_number field.</returns>
		public string getRetrievalReferenceNumber() {
			return m_retrievalReferenceNumber;
		}

		private void setRetrievalReferenceNumber(string retrievalReferenceNumber) {
			if (retrievalReferenceNumber == null) return;
			m_retrievalReferenceNumber = retrievalReferenceNumber;
		}

		/// <summary>
		/// Returns the bank_response_code
		/// </summary>
		/// <returns>The value stored in the bank_response_code field.</returns>
		public string getBankResponseCode() {
			return m_bankResponseCode;
		}

		private void setBankResponseCode(string bankResponseCode) {
			if (bankResponseCode == null) return;
			m_bankResponseCode = bankResponseCode;
		}


		/// <summary>
		/// Returns the 6 digit bank identification number used to identify card issuer.
		/// </summary>
		/// <returns>
		/// A string containing the bin or empty string if not set.
		/// </returns>
		public string getBin() {
			return m_bin;
		}

		private void setBin(string bin) {
			if (bin == null)
				return;
			m_bin = bin;
		}

		/// <summary>
		/// The discount, publisher and card brand accessors below store their values as given. A
		/// null passed to any setter is kept and later breaks getResponseString.
		/// </summary>
		public string getApplyDiscount() {
			return this.applyDiscount;
		}
		public void setApplyDiscount(string applyDiscount) {
			this.applyDiscount = applyDiscount;
		}
		public string getDiscountAmount() {
			return this.discountAmount;
		}
		public void setDiscountAmount(string discountAmount) {
			this.discountAmount = discountAmount;
		}
		public string getDiscountSummary() {
			return this.discountSummary;
		}
		public void setDiscountSummary(string discountSummary) {
			this.discountSummary = discountSummary;
		}
		public string getDiscountDescription() {
			return this.discountDescription;
		}
		public void setDiscountDescription(string discountDescription) {
			this.discountDescription = discountDescription;
		}
		public string getDiscountLabel() {
			return this.discountLabel;
		}
		public void setDiscountLabel(string discountLabel) {
			this.discountLabel = discountLabel;
		}
		public string getDiscountType() {
			return this.discountType;
		}
		public void setDiscountType(string discountType) {
			this.discountType = discountType;
		}
		public string getPublisherName() {
			return this.publisherName;
		}
		public void setPublisherName(string publisherName) {
			this.publisherName = publisherName;
		}
		public string getPublisherLabel() {
			return this.publisherLabel;
		}
		public void setPublisherLabel(string publisherLabel) {
			this.publisherLabel = publisherLabel;
		}
		public string getCardBrand() {
			return this.cardBrand;
		}
		public void setCardBrand(string cardBrand) {
			this.cardBrand = cardBrand;
		}
	} // public class CreditCardResponse : TransactionResponse
} // namespace Renvitix
