/*
 * Sends card sales and ACH check debits to a payment gateway through
 * TransactionClient.doTransaction. It turns each reply into the inherited result fields:
 * m_Response and m_sResponseText, plus m_sApprovalCode, m_CvvResponse and m_AvsResult for cards. A
 * caller fills the shared m_creditCard or m_checks object along with OrderId, Amount and the
 * routing flags, then calls SendSaleRequest or AchRequest. Each send builds a request object and
 * turns setup and transport exceptions into an Error result. Summary lines are written through
 * logCCRequest or logACHRequest, which rely on the base Log and so write nothing while logFolder
 * is blank.
 */
using System;                       //for Exception
using System.IO;                    //for log file
using System.Data;                  //for DataSet and DataTable
using Renvitix;

namespace Merchant
{
    public class PayMoverII:Merchant
    {
        public String Processor;
        /// <summary>
        /// Passed as the second argument of every doTransaction call; the constructor sets it to an
        /// empty string.
        /// </summary>
        public String Merchant;
        /// <summary>
        /// Converted to text for the gateway order id, and for ACH also the reference and invoice
        /// numbers. SendSaleRequest rejects zero or less; AchRequest does not check it.
        /// </summary>
        public int OrderId;
        public Decimal Amount;
        /// <summary>
        /// Together with cardholderPresent, chooses the sale's condition code: present and not
        /// Manual is a swiped retail sale, while present and Manual is a keyed retail sale.
        /// </summary>
        public Boolean Manual;
        /// <summary>
        /// Defaults to true. When false, Manual is ignored and bRecurringCharge picks the condition
        /// code instead.
        /// </summary>
        public Boolean cardholderPresent;
        public Boolean bRecurringCharge; // If set to true, then credit card payments will be signified as recurring payments for transportation and Enterprise.
        public String Ticket;
        public String routingNumber;
        public String accountNumber;
        public String checkNumber;
        public String transactionDescription;
        public String customerName;
        /// <summary>
        /// Set from the ACH reply's transaction status when a reply arrives; otherwise it keeps its
        /// old value.
        /// </summary>
        public String achTransactionStatus;

		/// <summary>
		/// Creates the card and check holders that the send methods read, and defaults to a swiped,
		/// cardholder-present, non-recurring sale.
		/// </summary>
		public PayMoverII():base()
		{
            m_creditCard = new CreditCard();
            m_checks = new Checks();
			Merchant = "";
            Manual = false;
            cardholderPresent = true; // Set to default to retail swiped charge. 
            bRecurringCharge = false;
		}

		public override Boolean WaitForResponse()
		{
			return true;
        }

        /// <summary>
        /// Returns the same CreditCard instance that SendSaleRequest reads, so filling it through
        /// this reference sets up the sale.
        /// </summary>
        public CreditCard GetCreditCard()
        {
            return m_creditCard;
        }

        /// <summary>
        /// Builds a USD debit from m_checks, whose routing, account and check numbers come from
        /// Checks.ParseData and are empty after a failed parse. It then sends the request and maps
        /// the reply code to m_Response. Only TransactionProtocolException is caught while
        /// building; any exception is caught around the send.
        /// </summary>
        public override void AchRequest()
        {
            base.AchRequest();

            AchRequest achRequest = new AchRequest();
            AchResponse achResponse = null;

            try
            {
                // The enums go as their ordinal values: Personal 0, Business 1, Savings 0,
                // Checking 1.
                achRequest.setAccountClass((int)m_checks.m_AccountClass);
                achRequest.setAccountType((int)m_checks.m_AccountType);
                achRequest.setCurrency("USD");
                achRequest.setTransactionConditionCode(Renvitix.AchRequest.TCC_ACH_PREARRANGED_PAYMENT_AND_DEPOSIT);
                achRequest.setChargeType(Renvitix.AchRequest.DEBIT);

                achRequest.setRoutingNumber(m_checks.m_RoutingNumber);
                achRequest.setAccountNumber(m_checks.m_AccountNumber);
                achRequest.setCheckNumber(m_checks.m_CheckNumber);
                achRequest.setChargeTotal(Convert.ToDouble(Amount));
                // The same OrderId text serves as order, reference and invoice number.
                achRequest.setOrderId(OrderId.ToString());
                achRequest.setReferenceId(OrderId.ToString());
                achRequest.setInvoiceNumber(OrderId.ToString());

                // A null or empty description falls back to "Check Payment".
                if (transactionDescription == null)
                    achRequest.setOrderDescription("Check Payment");
                else
                {
                    if (transactionDescription.Length == 0)
                        achRequest.setOrderDescription("Check Payment");
                    else
                        achRequest.setOrderDescription(transactionDescription);
                }

                // These placeholders remain for whichever name parts the customerName split below
                // does not set.
                achRequest.setBillCompany("None");
                achRequest.setBillFirstName("None");
                achRequest.setBillLastName("None");

                // customerName must not be null. A comma splits it as "Last, First", so "Doe,
                // Jane" gives last "Doe" and first "Jane". A trailing comma, as in "Acme Co,",
                // makes the text before it the company instead. Without a comma the whole string
                // becomes the last name.
                if ((customerName.IndexOf(",") != -1))
                {
                    if (customerName.Trim().Substring(customerName.Trim().Length - 1, 1) == ",")
                        achRequest.setBillCompany(customerName.Trim().Substring(0, customerName.Trim().Length - 1));
                    else
                    {
                        achRequest.setBillLastName(customerName.Trim().Substring(0, customerName.IndexOf(",")).Trim());
                        achRequest.setBillFirstName(customerName.Trim().Substring(customerName.IndexOf(",") + 1).Trim());
                    }
                }
                else
                    achRequest.setBillLastName(customerName);
            }
            catch (TransactionProtocolException tpe)
            {
                m_Response = ResponseType.Error;
                m_sResponseText = "Error setting request data.";

                // Logged with a null reply, since nothing has been sent yet.
                LogException(tpe);
                logACHRequest(achRequest, achResponse, tpe);
                return;
            }
            
            try
            {
                
                // Any exception from the send is caught below, and its log line then carries no
                // reply fields.
                achResponse = (AchResponse)TransactionClient.doTransaction(achRequest, Merchant);
                
            }
            catch (Exception e)
            {
                LogException(e);
                m_Response = ResponseType.Error;
                m_sResponseText = "Error processing transaction.";
                logACHRequest(achRequest, achResponse, e);
                return;
            }

			if(achResponse != null)
			{
				m_sResponseText = achResponse.getResponseCodeText();
                achTransactionStatus = achResponse.getTransactionStatus();

				// Code 100 and every unlisted code count as Declined, while the listed protocol,
				// server and gateway codes count as Error. m_sResponseText already holds the
				// gateway's text in every branch.
				switch (achResponse.getResponseCode())
				{
					case ResponseCodes.SUCCESSFUL_TRANSACTION:
						m_Response = ResponseType.Approved;
						break;
					case ResponseCodes.MISSING_REQUIRED_REQUEST_FIELD:
					case ResponseCodes.INVALID_REQUEST_FIELD:
					case ResponseCodes.ILLEGAL_TRANSACTION_REQUEST:
					case ResponseCodes.TRANSACTION_SERVER_ERROR:
					case ResponseCodes.TRANSACTION_NOT_POSSIBLE:
					case ResponseCodes.INVALID_VERSION:
					case ResponseCodes.MISSING_REQUIRED_RESPONSE_FIELD:
					case ResponseCodes.INVALID_RESPONSE_FIELD:
					case ResponseCodes.TRANSACTION_CLIENT_ERROR:
						m_Response = ResponseType.Error;
						break;
					case 100:
						m_Response = ResponseType.Declined;
						break;
					case ResponseCodes.ACQUIRER_GATEWAY_ERROR:
					case ResponseCodes.PAYMENT_ENGINE_ERROR:
						m_Response = ResponseType.Error;
						break;
					default:
						m_Response = ResponseType.Declined;
						break;
				}

			}
			else
			{
				// A null reply without an exception becomes Error, with the same text as a setup
				// failure.
				m_Response = ResponseType.Error;
                m_sResponseText = "Error setting request data.";
                logACHRequest(achRequest, achResponse, null);
            }
        }

        /// <summary>
        /// Validates OrderId and Amount, builds a card sale from m_creditCard, sends it and maps
        /// the reply. A failed send is retried once as a payment query on the same request object;
        /// the catch block below sets the result for that path.
        /// </summary>
        public override void SendSaleRequest()
        {
            if (OrderId <= 0)
            {
                m_Response = ResponseType.Error;
                m_sResponseText = "Invalid order id, id must be > 0";
                return;
            }
            if (Amount <= 0)
            {
                m_Response = ResponseType.Error;
                m_sResponseText = "Invalid amount, amount must be > 0";
                return;
            }

            CreditCardRequest ccRequest = new CreditCardRequest();
            CreditCardResponse ccResponse = null;

            // ExpDate must hold at least four characters after '/' is removed, read as MMYY, so
            // "12/25" gives month "12" and year "2025". A shorter value makes Substring throw
            // ArgumentOutOfRangeException, which the TransactionProtocolException handler does not
            // catch.
            String sExpDate = m_creditCard.ExpDate.Replace("/", ""); // remove '/' from date

            try
            {

                ccRequest.setBillFirstName(m_creditCard.First);
                ccRequest.setBillLastName(m_creditCard.Last);
                ccRequest.setCreditCardNumber(m_creditCard.Account);
                ccRequest.setExpireMonth(sExpDate.Substring(0, 2));
                ccRequest.setExpireYear("20" + sExpDate.Substring(2, 2));
                ccRequest.setChargeTotal(Convert.ToDouble(Amount));
                ccRequest.setChargeType(CreditCardRequest.SALE);
                ccRequest.setBillAddressOne(m_creditCard.Address);
                ccRequest.setBillPostalCode(m_creditCard.Zip);
                ccRequest.setTrack1(m_creditCard.TrackI);
                ccRequest.setTrack2(m_creditCard.TrackII);
                ccRequest.setCreditCardVerificationNumber(m_creditCard.cvv2);
                ccRequest.setIndustry(CreditCardRequest.RETAIL);

                // When the cardholder is not present, the direct-marketing industry replaces
                // RETAIL, and bRecurringCharge chooses recurring billing over telephone order.
                // Manual matters only while the cardholder is present.
                if (cardholderPresent && !Manual)
                {
                    ccRequest.setTransactionConditionCode(CreditCardRequest.TCC_CARDHOLDER_PRESENT_RETAIL_ORDER);
                }
                else if (cardholderPresent && Manual)
                {
                    ccRequest.setTransactionConditionCode(CreditCardRequest.TCC_CARDHOLDER_PRESENT_RETAIL_ORDER_KEYED);
                }
                else
                {
                    ccRequest.setIndustry(CreditCardRequest.DIRECT_MARKETING); // mail/telephone order
                    if (bRecurringCharge)
                    {
                        ccRequest.setTransactionConditionCode(CreditCardRequest.TCC_CARDHOLDER_NOT_PRESENT_RECURRING_BILLING); // Enterprise usage.
                    }
                    else
                    {
                        ccRequest.setTransactionConditionCode(CreditCardRequest.TCC_CARDHOLDER_NOT_PRESENT_TELEPHONE_ORDER); // Default usage for telephone orders.
                    }
                }

                ccRequest.setOrderId(OrderId.ToString());
            }
            catch (TransactionProtocolException tpe)
            {
                // The exception message becomes the response text, and no send is attempted.
                LogException(tpe);
                logCCRequest(ccRequest, null, null);
                m_Response = ResponseType.Error;
                m_sResponseText = tpe.Message;
                Log("setup of ccRequest threw exception");
                return;
            }

            try
            {

                ccResponse = (CreditCardResponse)(TransactionClient.doTransaction(ccRequest, Merchant));

            }
            catch (Exception e)
            {
                LogException(e);

                // if a timeout occurs, re-send the request as a query payment to check the state of the transaction.
                ccRequest.setChargeType(CreditCardRequest.QUERY_PAYMENT);

                // If the query also fails, the result is Error carrying the first exception's
                // message, not the query's.
                try
                {
                    ccResponse = (CreditCardResponse)(TransactionClient.doTransaction(ccRequest, Merchant));
                }
                catch (Exception ex)
                {
                LogException(ex);
                logCCRequest(ccRequest, ccResponse, ex);
                m_Response = ResponseType.Error;
                m_sResponseText = e.Message;
                return;
            }

                #region processResponse

                // The query reply is logged here. If it reports a deposited payment, control
                // leaves the catch block, and the reply is logged and mapped again below, filling
                // the response text, approval code, CVV and AVS results. Declined or other states
                // return early and leave m_sResponseText as it was.
                logCCRequest(ccRequest, ccResponse, null);

                int funcResponseCode = ccResponse.getResponseCode();

                if (funcResponseCode == ResponseCodes.SUCCESSFUL_TRANSACTION)
                {
                    if (ccResponse.getState() == "payment_deposited")
                    {
                        // transaction is approved, this should not happen unless the gateway
                        // did in fact return an unknown error but the transaction went through.
                        m_Response = ResponseType.Approved;
                    }
                    else if (ccResponse.getState() == "payment_declined")
                    {
                        m_Response = ResponseType.Declined;
                        return;
                    }
                    else
                    {
                        m_Response = ResponseType.Error;
                        return;
                    }
                }
                else
                {
                    m_Response = ResponseType.Error;
                    return;
                }
                #endregion
            }

            //logging functions put outside the switch/case because the response is null if it throws an exception
            logCCRequest(ccRequest, ccResponse, null);

            if (ccResponse != null)
            {
                // Unlisted codes leave m_Response unchanged, which is Pending on a fresh object;
                // unlike AchRequest, there is no default branch.
                switch (ccResponse.getResponseCode())
                {
                    case ResponseCodes.SUCCESSFUL_TRANSACTION:
                        m_Response = ResponseType.Approved;
                        break;
                    case ResponseCodes.MISSING_REQUIRED_REQUEST_FIELD:
                    case ResponseCodes.INVALID_REQUEST_FIELD:
                    case ResponseCodes.ILLEGAL_TRANSACTION_REQUEST:
                    case ResponseCodes.TRANSACTION_SERVER_ERROR:
                    case ResponseCodes.TRANSACTION_NOT_POSSIBLE:
                    case ResponseCodes.INVALID_VERSION:
                    case ResponseCodes.MISSING_REQUIRED_RESPONSE_FIELD:
                    case ResponseCodes.INVALID_RESPONSE_FIELD:
                    case ResponseCodes.TRANSACTION_CLIENT_ERROR:
                        m_Response = ResponseType.Error;
                        break;
                    case ResponseCodes.CREDIT_CARD_DECLINED:
                        m_Response = ResponseType.Declined;
                        break;
                    case ResponseCodes.ACQUIRER_GATEWAY_ERROR:
                    case ResponseCodes.PAYMENT_ENGINE_ERROR:
                        m_Response = ResponseType.Error;
                        break;
                }
                // Both values are copied for every non-null reply, whatever its response code.
                m_sResponseText = ccResponse.getResponseCodeText();
                m_sApprovalCode = ccResponse.getBankApprovalCode();
                String cvvResponse = ccResponse.getCreditCardVerificationResponse();
                // Matching is exact and case-sensitive. An unlisted or null code leaves
                // m_CvvResponse unchanged; on a fresh object that is 0, which no CvvResultType
                // member names.
                switch (cvvResponse)
                {
                    case "a":
                    case "1":
                    case "M":
                        m_CvvResponse = CvvResultType.Match;
                        break;
                    case "2":
                    case "N":
                        m_CvvResponse = CvvResultType.Mismatch;
                        break;
                    case "3":
                    case "P":
                        m_CvvResponse = CvvResultType.NotProcessed;
                        break;
                    case "4":
                    case "S":
                        m_CvvResponse = CvvResultType.Error;
                        break;
                    case "5":
                    case "7":
                    case "U":
                        m_CvvResponse = CvvResultType.NotProcessed; // we really can't tell if it was not present.
                        break;
                    default:
                        //either the transaction was declined before processing the CVC or CVC was not sent.
                        break;

                }

                // Unlisted AVS codes leave m_AvsResult unchanged, and Error, NotSupported and None
                // are never assigned here.
                String avsCode = ccResponse.getAvsCode();
                switch (avsCode)
                {
                    case "1":
                    case "C":
                    case "N":
                        m_AvsResult = AvsResultType.NoMatch;
                        break;
                    case "2":
                    case "3":
                    case "D":
                    case "M":
                    case "Y":
                        m_AvsResult = AvsResultType.MatchBoth;
                        break;
                    case "4":
                    case "6":
                    case "A":
                    case "B":
                        m_AvsResult = AvsResultType.MatchAddr;
                        break;
                    case "5":
                    case "T":
                    case "W":
                    case "Z":
                        m_AvsResult = AvsResultType.MatchZip;
                        break;
                    case "7":
                    case "8":
                    case "9":
                    // Cases compare whole strings, so "10" matches only that exact code.
                    case "10":
                    case "11":
                    case "12":
                    case "G":
                    case "I":
                    case "R":
                    case "S":
                    case "U":
                        m_AvsResult = AvsResultType.Unavailable;
                        break;

                }
            }
            else
            {
                // The result fields stay as they were, and the message goes to the console rather
                // than the log file.
                logCCRequest(ccRequest, ccResponse, null);
                Console.WriteLine("An error occurred while performing transaction: null response object.");
            }
		}
 
        ///--------------------------------------------------------------------
        /// <summary>
        /// Log exception messages to file for logging.
        /// </summary>
        /// <param name="e"></param>
        ///--------------------------------------------------------------------
        private void LogException(Exception e)
        {
            // Walks the InnerException chain from the outermost exception, tagging each level with
            // its depth (0 for the outer one). Each non-empty property gets its own Log call,
            // followed by a separate "\r\n" entry. Every Log call opens and closes the file.
            int depth = 0;
            while (e != null)
            {
                Log("Exception Depth: " + depth.ToString());
                if (!String.IsNullOrEmpty(e.Message))
                {
                    Log("Exception Message: " + e.Message);
                    Log("\r\n");
                }
                if (!String.IsNullOrEmpty(e.HelpLink))
                {
                    Log("Exception HelpLink: " + e.HelpLink);
                    Log("\r\n");
                }
                if (!String.IsNullOrEmpty(e.Source))
                {
                    Log("Exception Source: " + e.Source);
                    Log("\r\n");
                }
                if (!String.IsNullOrEmpty(e.StackTrace))
                {
                    Log("Exception StackTrace: " + e.StackTrace);
                    Log("\r\n");
                }
                if (e.TargetSite != null && !String.IsNullOrEmpty(e.TargetSite.Name))
                {
                    Log("Exception TargetSite.Name: " + e.TargetSite.Name);
                }
                e = e.InnerException;
                depth ++;
            }
        }

        /// <summary>
        /// Builds one comma-separated summary line from a card request plus an optional reply and
        /// exception. req, its order id and its card number must be non-null, because their Length
        /// is read.
        /// </summary>
        private void logCCRequest(CreditCardRequest req, CreditCardResponse res, Exception e)
        {
            #region logging

            string resOrderID;
            if (res != null)
            {
                resOrderID = res.getOrderId();
            }
            else
            {
                resOrderID = "";
            }
            string reqOrderID = req.getOrderId();
            string orderIDToLog = "";
            // The longer of the reply and request order ids is logged; on a tie, or with no reply,
            // the request's id wins.
            if (resOrderID.Length > reqOrderID.Length)
            {
                orderIDToLog = resOrderID;
            }
            else orderIDToLog = reqOrderID;

            string lastfour;
            string cardNumber = req.getCreditCardNumber();

            // Only the last four card digits are logged, so "4111111111111111" gives "1111". A
            // number shorter than four characters is logged whole.
            int startPeriod = cardNumber.Length - 4;

            lastfour = cardNumber.Substring(startPeriod < 0 ? 0 : startPeriod);

            string status = "";
            if (res != null)
            {
                status = ",Response Code=" + res.getResponseCode() +
                ",Response Code Text=" + res.getResponseCodeText() +
                ",Secondary Response Code=" + res.getSecondaryResponseCode() +
                ",AVS Response=" + res.getAvsCode() +
                ",CVV Response=" + res.getCreditCardVerificationResponse() +
                ",ReferenceId=" + res.getReferenceId() +
                ",BatchId=" + res.getBatchId() +
                ",State=" + res.getState() +
                ",Bank Approval Code=" + res.getBankApprovalCode() +
                ",Authorized Amount=" + res.getAuthorizedAmount() +
                ",Captured Amount=" + res.getCapturedAmount() +
                ",Credited Amount=" + res.getCreditedAmount() +
                ",Time Stamp=" + res.getTimeStamp();
            }
            // The exception is logged in full through LogException, and its message and stack
            // trace are also appended to the summary line.
            if (e != null)
            {
                LogException(e);
                status = status + ",Exception=";
                status = status + e.Message + e.StackTrace;
            }

            string result = "OrderId=" + orderIDToLog +
                        ",Charge Type=" + req.getChargeType() +
                        ",Charge Total=" + req.getChargeTotal() +
                        ",CardNumber=" + lastfour +
                        ",TCC=" + req.getTransactionConditionCode() + status + "\n";

            Log(result);

            #endregion
        }

        /// <summary>
        /// Uses the same layout as logCCRequest but omits the account number and adds ACH reply
        /// fields such as amount, resubmittable flag and transaction status.
        /// </summary>
        private void logACHRequest(AchRequest req, AchResponse res, Exception e)
        {
            #region logging

            string resOrderID;
            if (res != null)
            {
                resOrderID = res.getOrderId();
            }
            else
            {
                resOrderID = "";
            }
            string reqOrderID = req.getOrderId();
            string orderIDToLog = "";
            if (resOrderID.Length > reqOrderID.Length)
            {
                orderIDToLog = resOrderID;
            }
            else
                orderIDToLog = reqOrderID;

            string status = "";
            if (res != null)
            {
                status = ",Response Code=" + res.getResponseCode() +
                         ",Response Code Text=" + res.getResponseCodeText() +
                         ",Secondary Response Code=" + res.getSecondaryResponseCode() +
                         ",ReferenceId=" + res.getReferenceId() +
                         ",BatchId=" + res.getBatchId() +
                         ",Amount=" + res.getAmount() +
                         ",Resubmittable=" + res.getIsResubmittable() +
                         ",OrgReferenceId=" + res.getOriginalReferenceId() +
                         ",TransactionStatus=" + res.getTransactionStatus() +
                         ",Time Stamp=" + res.getTimeStamp();
            }

            if (e != null)
            {
                LogException(e);
                status = status + ",Exception=" + e.Message + e.StackTrace;
            }

            string result = "OrderId=" + orderIDToLog +
                        ",Charge Type=" + req.getChargeType() +
                        ",Charge Total=" + req.getChargeTotal() +
                        ",TCC=" + req.getTransactionConditionCode() + status + "\n";

            Log(result);

            #endregion
        }

        /// <summary>
        /// PayMoverII has a matching public GetCreditCard but is not declared to implement this
        /// nested interface.
        /// </summary>
        public interface IWelcome
        {
            CreditCard GetCreditCard();
        }
    }
}
