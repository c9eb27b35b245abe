/*
 * Sends ACH, debit card and credit card requests through Renvitix.TransactionClient.doTransaction,
 * and maps each reply onto response fields inherited from ProcessorBase: m_Response and
 * m_sResponseText, plus m_sApprovalCode, m_CvvResponse and m_AvsResult where the reply carries
 * them. Callers fill OrderId, Amount, Merchant and the check, debit or credit objects made in the
 * constructor, call one request method, then read the results. The constructor calls SetSecurity,
 * and the request methods call UnsetSecurity before they return. If the first debit or credit send
 * throws, the same request is resent as a query, and the state it reports decides the outcome.
 * Credit replies also store the payer identifier, SPAN, batch id and MPD results that later sales,
 * voids and token removal read.
 */
using System;
using System.Linq;

namespace Velsatro.Financial.Processing
{
    public class PayMoverII : ProcessorBase, IWelcome
    {
        public string routingNumber;
        public string accountNumber;
        public string checkNumber;
        /// <summary>
        /// AchRequest sends this as the order description, and falls back to "Check Payment" when
        /// it is null or empty.
        /// </summary>
        public string transactionDescription;

        /// <summary>
        /// Set from the ACH reply's transaction status whenever AchRequest gets a reply that is not
        /// null. It is left unchanged on error paths.
        /// </summary>
        public string achTransactionStatus;

        /// <summary>
        /// _PayerIdentifier and _span are overwritten by each credit reply that is not null. _span
        /// is also written through SecurePrimaryAccountNumber and is what a token-based sale sends.
        /// _batchId is filled by debit and credit replies, not by ACH.
        /// </summary>
        private string _PayerIdentifier, _span, _batchId;
        /// <summary>
        /// Passed to setManagePayerData on every sale and authorization. The constructor turns it
        /// on. RemoveMPDToken always sends true whatever this holds.
        /// </summary>
        public override bool UseMPD { get; set; }
        /// <summary>
        /// Stays 0 until a credit sale, void or token removal gets a reply.
        /// </summary>
        private int _mpdResponseCode = 0;
        private string _mpdResponseText;
        private Renvitix.PayerAuthenticationResponse _payerAuthenticationResponse;

        /// <summary>
        /// Fixed engine identifier. It does not depend on any state of the instance.
        /// </summary>
        public override ChargeEngine Processor { get { return ChargeEngine.PayMoverII;} }
        /// <summary>
        /// Passed as the second argument of every doTransaction call. The constructor sets it to an
        /// empty string, so callers must set it before sending.
        /// </summary>
        public override string Merchant {get; set;}
        
        public override int OrderId { get; set; }
        public override string TransId { get; set; }
        public override decimal Amount { get; set; }
        public override bool cardholderPresent {get; set;}
        public override bool bRecurringCharge { get; set; }
        /// <summary>
        /// The getter reads the credit card's Name, or an empty string when there is no card. It
        /// ignores base.customerName, which is where the setter stores the value.
        /// </summary>
        public override string customerName
        {
            get { if (m_creditCard != null) return m_creditCard.Name; return String.Empty; }
            set { base.customerName = value; }
        }

        /// <summary>
        /// SaleRequest sends m_creditCard.PayerIdentifierToken, not this property. Both are
        /// overwritten with the reply's payer identifier after each credit reply.
        /// </summary>
        public override string PayerIdentifier { get { return _PayerIdentifier; } set { _PayerIdentifier = value; } }

        /// <summary>
        /// Read-only view of the last MPD code from a credit reply.
        /// </summary>
        public int MpdResponseCode { get { return _mpdResponseCode; } }

        public string MpdResponseText { get { return _mpdResponseText;} }

        public Renvitix.PayerAuthenticationResponse PayerAuthenticationResponse { get { return _payerAuthenticationResponse; } }

        /// <summary>
        /// When this or the card's PayerIdentifierToken is non-empty, a card-not-present sale takes
        /// the token path and sends this value. SaleRequest overwrites it with the reply's SPAN.
        /// </summary>
        public override string SecurePrimaryAccountNumber
        {
            get { return _span; }
            set { _span = value; }
        }

        /// <summary>
        /// Batch id from the last debit or credit reply. It is not set by ACH.
        /// </summary>
        public string BatchId { get { return _batchId; } }

        public PayMoverII()
        {
            // Pairs with the UnsetSecurity calls that end each request method.
            SetSecurity();

            // Debitcard
            m_debitCard = new DebitCard();

            // Credit Card
            m_creditCard = new CreditCard();

            // All three payment objects are created here, so the request methods read them without
            // a null check. RemoveMPDToken still guards the credit card.
            m_checks = new Check();

            // Defaults mean a swiped, cardholder-present, non-recurring sale with MPD on.
            // SaleRequest may change Manual and bRecurringCharge later.
            UseMPD = true;
            Merchant = "";
            Manual = false;
            cardholderPresent = true;
            bRecurringCharge = false;
            _mpdResponseCode = 0;
            _mpdResponseText = "";
            _PayerIdentifier = "";
        }

        /// <summary>
        /// Returns the same instance the requests read and update. Callers fill it before a sale
        /// and read LastFour, ExpDate and PayerIdentifierToken afterwards.
        /// </summary>
        public CreditCard GetCreditCard()
        {
            return m_creditCard;
        }

        public override void AchRequest()
        {
            // The base work runs before the Renvitix request is built.
            base.AchRequest();

            // res stays null until doTransaction returns, so a log written after a setup failure
            // has no response fields.
            Renvitix.AchRequest req = new Renvitix.AchRequest();
            Renvitix.AchResponse res = null;
            try
            {
            // The check's enum values are sent as integers.
            req.setAccountClass((int)m_checks.m_AccountClass);
            req.setAccountType((int)m_checks.m_AccountType);
                req.setCurrency("USD");
            req.setTransactionConditionCode(Renvitix.AchRequest.TCC_ACH_PREARRANGED_PAYMENT_AND_DEPOSIT);
            req.setChargeType( Renvitix.AchRequest.DEBIT );
            req.setRoutingNumber( m_checks.m_RoutingNumber );
                req.setAccountNumber( m_checks.m_AccountNumber );
                req.setCheckNumber( m_checks.m_CheckNumber );
                // The decimal Amount is sent as a double. Unlike the card paths, this method does
                // not check OrderId or Amount first.
                req.setChargeTotal( Convert.ToDouble( Amount ) );
                // The same text is used as order, reference and invoice number. For example,
                // OrderId 42 sends "42" for all three.
                req.setOrderId(OrderId.ToString());
                req.setReferenceId(OrderId.ToString());
                req.setInvoiceNumber(OrderId.ToString());
                // order description
                if (transactionDescription == null)
                    req.setOrderDescription("Check Payment");
                else if (transactionDescription.Length == 0)
                    req.setOrderDescription("Check Payment");
                else
                    req.setOrderDescription(transactionDescription);

                // bill to field values. These are always needed for an ach.
                if (m_checks.m_AccountClass == ACCOUNTYPE.PERSONAL_CHECKING)
                {
                    // A personal checking account sends the payer's first and last name. Any other
                    // account class sends only the company name.
                    req.setBillFirstName(m_checks.m_FirstName);
                    req.setBillLastName(m_checks.m_LastName);
                }
                else
                {
                    req.setBillCompany(m_checks.m_CompanyName);
                }
            }
            catch (Renvitix.TransactionProtocolException e)
            {
                // A protocol error while filling the request ends with Error and a fixed text
                // before anything is sent. Other exception types are not caught here.
                m_Response = ResponseType.Error;
                m_sResponseText = "Error setting request data.";
                logACHRequest(req, res, e);
                UnsetSecurity();
                return;
            }
            // Any exception from the send ends with Error. Unlike the card paths, no query is sent
            // afterwards.
            try
            {
                res = ((Renvitix.AchResponse)Renvitix.TransactionClient.doTransaction(req, Merchant));
            }
            catch (Exception e)
            {
                m_Response = ResponseType.Error;
                m_sResponseText = "Error processing transaction.";
                logACHRequest(req, res, e);
                UnsetSecurity();
                return;
            }
            // A null reply gets the same text as a setup failure, so the log entry is the way to
            // tell the two apart.
            if ((res != null))
            {
                // Text and status are copied before the switch, so they are kept whatever code
                // arrives.
                m_sResponseText = res.getResponseCodeText();
                achTransactionStatus = res.getTransactionStatus();
                // Success maps to Approved. Protocol, server, client, gateway and engine codes map
                // to Error. Code 100 and any code not listed map to Declined through the default.
                switch (res.getResponseCode())
                {
                    case Renvitix.ResponseCodes.SUCCESSFUL_TRANSACTION:
                        m_Response = ResponseType.Approved;
                        break;
                    case Renvitix.ResponseCodes.MISSING_REQUIRED_REQUEST_FIELD:
                    case Renvitix.ResponseCodes.INVALID_REQUEST_FIELD:
                    case Renvitix.ResponseCodes.ILLEGAL_TRANSACTION_REQUEST:
                    case Renvitix.ResponseCodes.TRANSACTION_SERVER_ERROR:
                    case Renvitix.ResponseCodes.TRANSACTION_NOT_POSSIBLE:
                    case Renvitix.ResponseCodes.INVALID_VERSION:
                    case Renvitix.ResponseCodes.MISSING_REQUIRED_RESPONSE_FIELD:
                    case Renvitix.ResponseCodes.INVALID_RESPONSE_FIELD:
                    case Renvitix.ResponseCodes.TRANSACTION_CLIENT_ERROR:
                        m_Response = ResponseType.Error;
                        break;
                    case 100:
                        m_Response = ResponseType.Declined;
                        break;
                    case Renvitix.ResponseCodes.ACQUIRER_GATEWAY_ERROR:
                    case Renvitix.ResponseCodes.PAYMENT_ENGINE_ERROR:
                        m_Response = ResponseType.Error;
                        break;
                    default:
                        m_Response = ResponseType.Declined;
                        break;
                }
            }
            else
            {
                m_Response = ResponseType.Error;
                m_sResponseText = "Error setting request data.";
                logACHRequest(req, res, null);
            }
            UnsetSecurity();
        }

        public override void SendSaleRequest()
        {
            // Runs a full sale. SaleRequest also calls UnsetSecurity itself before returning.
            SaleRequest(false);
            UnsetSecurity();
        }

        public override void SendDebitRequest(bool bRefund )
        {
            // Order id and amount must both be positive before anything is built or sent. A failed
            // check sets Error with a fixed text.
            if (OrderId <= 0)
            {
                m_Response = ResponseType.Error;
                m_sResponseText = "Invalid order id, id must be > 0";
                UnsetSecurity();
                return;
            }

            if (Amount <= 0)
            {
                m_Response = ResponseType.Error;
                m_sResponseText = "Invalid amount, amount must be > 0";
                UnsetSecurity();
                return;
            }

            // res starts as null. The catch paths below rely on it being null until a send
            // returns.
            Renvitix.DebitCardRequest req = new Renvitix.DebitCardRequest();
            Renvitix.DebitCardResponse res = null;

            try
            {
                req.setBillFirstName(m_debitCard.FirstName);
                req.setBillLastName(m_debitCard.LastName);
                req.setChargeTotal(Convert.ToDouble(Amount));
                req.setAccountType(Renvitix.DebitCardRequest.ACCOUNTTYPE_DEFAULT);
                // bRefund chooses REFUND or PURCHASE. The query retry below keeps this choice by
                // using QUERY_REFUND or QUERY_PURCHASE.
                req.setChargeType(bRefund ? Renvitix.DebitCardRequest.REFUND : Renvitix.DebitCardRequest.PURCHASE);
                req.setTransactionConditionCode(Renvitix.DebitCardRequest.TCC_CARDHOLDER_PRESENT_SWIPED_PIN_SUPPLIED);
                // The PIN block, key serial number and track 2 come straight from m_debitCard. The
                // TCC above is fixed to swiped with PIN.
                req.setEncryptedPIN(m_debitCard.EncryptedPin);
                req.setKeySerialNumber(m_debitCard.KeySerialNumber);
                req.setTrack2(m_debitCard.TrackII);
                req.setOrderId(OrderId.ToString());
            }
            catch (Renvitix.TransactionProtocolException e)
            {
                // The setup failure is logged with neither a response nor an exception. The
                // exception's message becomes the response text.
                logDBRequest(req, null, null);
                m_Response = ResponseType.Error;
                m_sResponseText = e.Message;
                Log("setup of dbRequest threw exception");
                UnsetSecurity();
                return;
            }

            try
            {
                // The retry in the catch reuses this same request and order id. Only the charge
                // type changes.
                res = ((Renvitix.DebitCardResponse)Renvitix.TransactionClient.doTransaction(req, Merchant));
            }
            catch (Exception e)
            {
                // The debit request is retried as a query of the purchase or refund by order id.
                req.setChargeType(bRefund ? Renvitix.DebitCardRequest.QUERY_REFUND : Renvitix.DebitCardRequest.QUERY_PURCHASE);
                try
                {
                    // The query uses the same order id, so it reports the state of the purchase or
                    // refund the first send may have made.
                    res = ((Renvitix.DebitCardResponse)Renvitix.TransactionClient.doTransaction(req, Merchant));
                }
                catch (Exception qe)
                {
                    // When the query also fails, the text shown is the first exception's message,
                    // while the log records the query's exception.
                    logDBRequest(req, res, qe);
                    m_Response = ResponseType.Error;
                    m_sResponseText = e.Message;
                    UnsetSecurity();
                    return;
                }

                // The query result is logged before it is interpreted.
                logDBRequest(req, res, null);

                // Only a successful query with state "payment_deposited" goes on to the normal
                // mapping below, using the query's reply. "payment_declined" gives Declined, and
                // any other state or code gives Error. On those early returns m_sResponseText is
                // not updated.
                if (res.getResponseCode() == Renvitix.ResponseCodes.SUCCESSFUL_TRANSACTION)
                {
                    if (res.getState() == "payment_deposited")
                    {
                    }
                    else if (res.getState() == "payment_declined")
                    {
                        m_Response = ResponseType.Declined;
                        UnsetSecurity();
                        return;
                    }
                    else
                    {
                        m_Response = ResponseType.Error;
                        UnsetSecurity();
                        return;
                    }
                }
                else
                {
                    m_Response = ResponseType.Error;
                    UnsetSecurity();
                    return;
                }
            }

            // Reached with the first reply, or with the query reply after a deposited state.
            if (res != null)
            {
                // There is no default, so a code not listed leaves m_Response with whatever value
                // it held before this call.
                switch (res.getResponseCode())
                {
                    case Renvitix.ResponseCodes.SUCCESSFUL_TRANSACTION:
                        m_Response = ResponseType.Approved;
                        break;
                    case Renvitix.ResponseCodes.MISSING_REQUIRED_REQUEST_FIELD:
                    case Renvitix.ResponseCodes.INVALID_REQUEST_FIELD:
                    case Renvitix.ResponseCodes.ILLEGAL_TRANSACTION_REQUEST:
                    case Renvitix.ResponseCodes.TRANSACTION_SERVER_ERROR:
                    case Renvitix.ResponseCodes.TRANSACTION_NOT_POSSIBLE:
                    case Renvitix.ResponseCodes.INVALID_VERSION:
                    case Renvitix.ResponseCodes.MISSING_REQUIRED_RESPONSE_FIELD:
                    case Renvitix.ResponseCodes.INVALID_RESPONSE_FIELD:
                    case Renvitix.ResponseCodes.TRANSACTION_CLIENT_ERROR:
                        m_Response = ResponseType.Error;
                        break;
                    case Renvitix.ResponseCodes.DEBIT_CARD_DECLINED:
                        m_Response = ResponseType.Declined;
                        break;
                    case Renvitix.ResponseCodes.ACQUIRER_GATEWAY_ERROR:
                    case Renvitix.ResponseCodes.PAYMENT_ENGINE_ERROR:
                        m_Response = ResponseType.Error;
                        break;
                }
                // Text, approval code and batch id are copied whatever the response code is.
                m_sResponseText = res.getResponseCodeText();
                m_sApprovalCode = res.getBankApprovalCode();
                _batchId = res.getBatchId();
            }
            else
            {
                /* No response... */ 
                logDBRequest(req, res, null);
                // A null reply is logged and written to the console. m_Response is not set on this
                // path.
                Console.WriteLine("An error occurred while performing transaction: null response object.");
            }
            UnsetSecurity();
       }

        private void SaleRequest(bool AuthorizeOnly)
        {
            //
            // SendSaleRequest and AuthOnlyRequest both call this method.
            // The calls to doTransaction are wrapped in a try/catch to detect timeouts and then send queries.
            //

            if (OrderId <= 0)
            {
                // OrderId must be positive for both sales and authorizations.
                m_Response = ResponseType.Error;
                m_sResponseText = "Invalid order id, id must be > 0";
                UnsetSecurity();
                return;
            }

            // The amount check applies only to sales, so an authorization may carry a zero amount.
            if (!AuthorizeOnly && Amount <= 0)
            {
                m_Response = ResponseType.Error;
                m_sResponseText = "Invalid amount, amount must be > 0";
                UnsetSecurity();
                return;
            }

            // Both send attempts below reuse this request object.
            Renvitix.CreditCardRequest req = new Renvitix.CreditCardRequest();
            Renvitix.CreditCardResponse res = null;

            try
            {
                req.setBillFirstName(m_creditCard.FirstName);
                    req.setBillLastName(m_creditCard.LastName);
                // Amount is sent as a double.
                req.setChargeTotal(Convert.ToDouble(Amount));  
                if (AuthorizeOnly)
                {
                    req.setChargeType(Renvitix.CreditCardRequest.AUTH);
                    // An authorization sets the charge type to AUTH and also sets the invoice
                    // number to this fixed text.
                    req.setInvoiceNumber("0.01");
                }
                else
                {
                    req.setChargeType(Renvitix.CreditCardRequest.SALE);
                }
                // Address and ZIP are sent on every path. The AVS mapping below reads the result
                // for them. The RETAIL industry may be replaced by DIRECT_MARKETING further down.
                req.setBillAddressOne(m_creditCard.Address);
                req.setBillPostalCode(m_creditCard.Zip);
                req.setIndustry(Renvitix.CreditCardRequest.RETAIL);

                // A null or empty track 2 forces keyed entry. Nothing here sets Manual back to
                // false, so it stays true for later calls on this instance.
                if (m_creditCard.TrackII == null) Manual = true;
                else if (m_creditCard.TrackII.Length == 0) Manual = true;
                // There are three cases. Cardholder present and swiped sends the tracks.
                // Cardholder present and keyed sends number, expiry and CVV2. Cardholder not
                // present sends either clear card data or the stored token.
                if (cardholderPresent && (!Manual))
                {
                    req.setTrack1(m_creditCard.TrackI);
                    req.setTrack2(m_creditCard.TrackII);
                    req.setTransactionConditionCode(Renvitix.CreditCardRequest.TCC_CARDHOLDER_PRESENT_RETAIL_ORDER);
                }
                else
                {
                    // CVV2 is sent on both paths where the card is not swiped.
                    req.setCreditCardVerificationNumber(m_creditCard.CVV2);
                    if (cardholderPresent && Manual)
                    {
                        req.setTransactionConditionCode(Renvitix.CreditCardRequest.TCC_CARDHOLDER_PRESENT_RETAIL_ORDER_KEYED);
                        req.setCreditCardNumber(m_creditCard.Account);
                        // ExpDate is read as MMYY and must hold at least four characters. For
                        // example, "0927" sends month "09" and year "20" + "27" = "2027".
                        req.setExpireMonth(m_creditCard.ExpDate.Substring(0,2));    // only need mm
                        req.setExpireYear("20" + m_creditCard.ExpDate.Substring(2, 2)); // 4 digit year
                    }
                    else
                    {   // using ccnum/exp or payer identifier
                        // Card-not-present requests switch industry from RETAIL to
                        // DIRECT_MARKETING.
                        req.setIndustry(Renvitix.CreditCardRequest.DIRECT_MARKETING);
                        // Clear card data is sent only when both the card's token and the SPAN are
                        // empty. If either holds a value, the token path runs.
                        if (string.IsNullOrEmpty(m_creditCard.PayerIdentifierToken) && string.IsNullOrEmpty(SecurePrimaryAccountNumber))
                        {   // first transaction wiht clear text cc info
                            req.setCreditCardNumber(m_creditCard.Account);
                            req.setExpireMonth(m_creditCard.ExpDate.Substring(0, 2));    // only need mm
                            req.setExpireYear("20" + m_creditCard.ExpDate.Substring(2, 2)); // 4 digit year
                        }
                        else
                        {   // Subsequent charge using PayerIdentifier and SPAN
                            req.setPayerIdentifier(m_creditCard.PayerIdentifierToken);
                            // Sends _span, which is either the value set through
                            // SecurePrimaryAccountNumber or the SPAN stored from an earlier reply.
                            req.setSecurePrimaryAccountNumber(_span);
                            // The token path marks the charge as recurring. Nothing in this class
                            // resets the flag, so later sales on this instance keep the recurring
                            // TCC.
                            bRecurringCharge = true;
                        }
                        if (bRecurringCharge)
                        {
                            // Recurring charges get the recurring-billing TCC. Otherwise a
                            // card-not-present charge is sent as a telephone order.
                            req.setTransactionConditionCode(Renvitix.CreditCardRequest.TCC_CARDHOLDER_NOT_PRESENT_RECURRING_BILLING);
                        }
                        else
                        {
                            req.setTransactionConditionCode(Renvitix.CreditCardRequest.TCC_CARDHOLDER_NOT_PRESENT_TELEPHONE_ORDER);
                        }
                    }
                }
                // The order id is set after the branches, so every path sends it. The query retry
                // depends on it.
                req.setOrderId(OrderId.ToString());

                //
                // If encrypted, save enc details
                //
                if (m_creditCard.IsEncrypted)
                {
                    // These run whenever the card is encrypted, whatever branch ran above. Being
                    // later, they replace any clear tracks that were set.
                    req.setTrack1(m_creditCard.ETrackI);
                    req.setTrack2(m_creditCard.ETrackII);
                    req.setMagneticSignatureStatus(m_creditCard.EMagnaPrintStatus);
                    req.setMagneticSignature(m_creditCard.EMagnaPrintData);
                    req.setMSRDeviceSerialNumber(m_creditCard.EDeviceSerialNumber);
                    req.setMSRKeySerialNumber(m_creditCard.EDUKPTKeySerialNumber);
                    req.setMSREncryptionType("MAGENSA_V5");
                }

                // Sent on every sale and authorization so the gateway knows whether to manage
                // payer data.
                req.setManagePayerData(UseMPD);
            }
            catch (Renvitix.TransactionProtocolException e)
            {

                // When request setup fails, the request is logged without an exception and
                // m_Response is set to Error.
                logCCRequest(req, null, null);
                // A setup failure ends with Error and the protocol exception's message. The
                // request is logged without a response.
                m_Response = ResponseType.Error;
                m_sResponseText = e.Message;
                Log("setup of ccRequest threw exception");
                UnsetSecurity();
                return;
            }


            try
            {
                // If this send throws, the catch reuses the same request as a QUERY_PAYMENT for
                // the same order id.
                res = ((Renvitix.CreditCardResponse)Renvitix.TransactionClient.doTransaction(req, Merchant));
            }
            catch (Exception tpEx)
            {
                //
                // Any transaction exception is likely a request that timed out, which we need to send a query for.
                //
                req.setChargeType(Renvitix.CreditCardRequest.QUERY_PAYMENT);

                try
                {
                    // The query result, not the failed send, decides the outcome.
                    res = ((Renvitix.CreditCardResponse)Renvitix.TransactionClient.doTransaction(req, Merchant));
                }
                catch (Exception querex)
                {
                    // When the query also fails, the first exception's message is shown, while the
                    // log records the query's exception.
                    logCCRequest(req, res, querex);
                    m_Response = ResponseType.Error;
                    m_sResponseText = tpEx.Message;
                    UnsetSecurity();
                    return;
                }

                // The query result is logged before it is interpreted.
                logCCRequest(req, res, null);

                // Only a successful query with state "payment_deposited" goes on to the normal
                // mapping below. "payment_declined" gives Declined, and any other state or code
                // gives Error, without updating m_sResponseText.
                if (res.getResponseCode() == Renvitix.ResponseCodes.SUCCESSFUL_TRANSACTION)
                {
                    if (res.getState() == "payment_deposited") { }
                    else if (res.getState() == "payment_declined")
                    {
                        m_Response = ResponseType.Declined;
                        UnsetSecurity();
                        return;
                    }
                    else
                    {
                        m_Response = ResponseType.Error;
                        UnsetSecurity();
                        return;
                    }
                }
                else
                {
                    m_Response = ResponseType.Error;
                    UnsetSecurity();
                    return;
                }

            }

            // Reached with the direct reply, or with the query reply after a deposited state.
            if (res != null)
            {
                // Success maps to Approved, CREDIT_CARD_DECLINED to Declined, and the listed
                // protocol, server, client, gateway and engine codes to Error. There is no
                // default, so any other code leaves m_Response unchanged.
                switch (res.getResponseCode())
                {
                    case Renvitix.ResponseCodes.SUCCESSFUL_TRANSACTION:
                        m_Response = ResponseType.Approved;
                        break;
                    case Renvitix.ResponseCodes.MISSING_REQUIRED_REQUEST_FIELD:
                    case Renvitix.ResponseCodes.INVALID_REQUEST_FIELD:
                    case Renvitix.ResponseCodes.ILLEGAL_TRANSACTION_REQUEST:
                    case Renvitix.ResponseCodes.TRANSACTION_SERVER_ERROR:
                    case Renvitix.ResponseCodes.TRANSACTION_NOT_POSSIBLE:
                    case Renvitix.ResponseCodes.INVALID_VERSION:
                    case Renvitix.ResponseCodes.MISSING_REQUIRED_RESPONSE_FIELD:
                    case Renvitix.ResponseCodes.INVALID_RESPONSE_FIELD:
                    case Renvitix.ResponseCodes.TRANSACTION_CLIENT_ERROR:
                        m_Response = ResponseType.Error;
                        break;
                    case Renvitix.ResponseCodes.CREDIT_CARD_DECLINED:
                        m_Response = ResponseType.Declined;
                        break;
                    case Renvitix.ResponseCodes.ACQUIRER_GATEWAY_ERROR:
                    case Renvitix.ResponseCodes.PAYMENT_ENGINE_ERROR:
                        m_Response = ResponseType.Error;
                        break;
                }
                m_sResponseText = res.getResponseCodeText();
                m_sApprovalCode = res.getBankApprovalCode();
                // The reply's identifier goes into both the field and the card token. If it is
                // non-empty, the next card-not-present sale on this instance takes the token path.
                _PayerIdentifier = res.getPayerIdentifier();
                m_creditCard.PayerIdentifierToken = res.getPayerIdentifier();
                //
                // Returned properties need to be cached locally as they are only available during the charge. The data is not asynchronous so we must pass it onward...
                // LastFour, AVS, CVV, ExpDate
                //
                string expm = res.getExpireMonth();
                // Expiry is rebuilt only when the reply gives both month and year.
                string expy = res.getExpireYear();
                if (!(string.IsNullOrEmpty(expm) || string.IsNullOrEmpty(expy)))
                {
                    // The month is padded to two digits and the year cut to its last two. For
                    // example, "9" and "2027" give "0" + "9" + "27" = "0927", the MMYY form the
                    // keyed paths read.
                    m_creditCard.ExpDate = (expm.Trim().Length < 2 ? "0" : string.Empty) + expm.Trim() + expy.Trim().Substring(2);
                }

                // The SPAN goes into both LastFour and _span. RemoveMPDToken later sends LastFour
                // as the SPAN, and a token-based sale sends _span.
                m_creditCard.LastFour = _span = res.getSpan();
                // MPD results and the batch id are copied whatever the response code is.
                _mpdResponseText = res.getMpdResponseCodeText();
                _mpdResponseCode = res.getMpdResponseCode();
                _payerAuthenticationResponse = res.getPayerAuthenticationResponse();
                _batchId = res.getBatchId();

                // Need to tranlate between the M/P and GPN values...
                // GPN: "M", //Passed
                // GPN: "N", //Failed
                // GPN: "P",
                // GPN: "S", Merchant Has Issuer
                // GPN: "U",
                // GPN: Invalid
                //
                // MP1: //Passed, CVV2 Match
                // MP2: //Failed, CVV2 does not match
                // MP3: //Card is on fraud list
                // MP4: //No issuer availible
                // MP5: //Invalid CVV2
                // MP6: //CVV2 value missing
                // MP7: //CVV2 value is illegable

                switch (res.getCreditCardVerificationResponse())
                {
                    // Digit and letter codes are mapped onto the same CVV results. A code not
                    // listed here, such as "6", leaves m_CvvResponse unchanged.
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
                        m_CvvResponse = CvvResultType.NotProcessed;
                        break;
                }

                // Need to tranlate between the M/P and GPN values...
                // AVS: "D", Address ok, Zip ok
                // AVS: "J", Address bad, Zip ok
                // AVS: "L", Address ok, Zip not attempted
                // AVS: "M", Address ok, Zip ok
                // AVS: "T", Address not attempted, Zip ok
                // AVS: "U", 'issuer does not support'
                // AVS: "W", zip5 ok, address bad
                // AVS: "Z", zip5 ok, address ok
                //
                // AVS1: // 5 or 9 digit matches, not address
                // AVS2: // 5 or 9 digit and address match
                // AVS3: // address and 5 digit match only
                // AVS4: // address match only
                // AVS5: // 5 or 9 digit zip matches only
                // AVS6: // address match only
                // AVS7: // address not verified, zip not verified
                // AVS8: // no match
                // AVS9: // cant verify either
                // AVS10: // Street match, zip not supported or checked
                // AVS11: // Zip match, street not supported or checked
                // AVS12: // Invalid return code for the issuing bank
                // AVS13: // AMEX only, Match on zipcode
                //   

                switch (res.getAvsCode())
                {
                    // Codes are matched as whole strings, so "1" and "10" are separate cases. A
                    // code not listed leaves m_AvsResult unchanged.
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
                    case "A":
                        // "A" depends on the card type: it maps to MatchBoth for a Discover card
                        // and to MatchAddr for any other card.
                        if (m_creditCard.CardType() == "Discover")
                            m_AvsResult = AvsResultType.MatchBoth;
                        else
                            m_AvsResult = AvsResultType.MatchAddr;
                        break;
                    case "4":
                    case "6":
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
                /* No response... */ 
                logCCRequest(req, res, null);
                // A null reply is logged and written to the console. m_Response is not set on this
                // path.
                Console.WriteLine("An error occurred while performing transaction: null response object.");
            }
            // Called on the normal path. Every early return above also calls it first.
            UnsetSecurity();
        }

        public override void AuthOnlyRequest()
        {
            // An authorization, which skips the amount check that sales get.
            SaleRequest(true);
            UnsetSecurity();
        }

        public override void VoidTransactionRequest()
        {
            // Only the order id is checked. A void sends no amount.
            if (OrderId <= 0)
            {
                m_Response = ResponseType.Error;
                m_sResponseText = "Invalid order id, id must be > 0";
                UnsetSecurity();
                return;
            }

            Renvitix.CreditCardRequest req = new Renvitix.CreditCardRequest();
            Renvitix.CreditCardResponse res = null;

            try
            {
                // The void is identified by the card's payer token and the order id.
                req.setPayerIdentifier(m_creditCard.PayerIdentifierToken);
                req.setOrderId(OrderId.ToString());
                req.setChargeType(Renvitix.CreditCardRequest.VOID);

            }
            catch (Renvitix.TransactionProtocolException e)
            {

                // A setup failure ends with Error and the protocol exception's message.
                logCCRequest(req, null, null);
                m_Response = ResponseType.Error;
                m_sResponseText = e.Message;
                Log("setup of ccRequest threw exception");
                UnsetSecurity();
                return;
            }


            try
            {
                // If this send throws, the catch resends the same request as a QUERY_PAYMENT.
                res = ((Renvitix.CreditCardResponse)Renvitix.TransactionClient.doTransaction(req, Merchant));
            }
            catch (Exception tpEx)
            {
                //
                // Any transaction exception is likely a request that timed out, which we need to send a query for.
                //
                req.setChargeType(Renvitix.CreditCardRequest.QUERY_PAYMENT);

                try
                {
                    // The query result decides the outcome when the void send failed.
                    res = ((Renvitix.CreditCardResponse)Renvitix.TransactionClient.doTransaction(req, Merchant));
                }
                catch (Exception querex)
                {
                    // When the query also fails, the text is the void exception's message, while
                    // the log records the query's exception.
                    logCCRequest(req, res, querex);
                    m_Response = ResponseType.Error;
                    m_sResponseText = tpEx.Message;
                    UnsetSecurity();
                    return;
                }

                // The query result is logged before it is interpreted.
                logCCRequest(req, res, null);

                // Only a successful query with state "payment_deposited" goes on to the mapping
                // below. "payment_declined" gives Declined, and anything else gives Error.
                if (res.getResponseCode() == Renvitix.ResponseCodes.SUCCESSFUL_TRANSACTION)
                {
                    if (res.getState() == "payment_deposited") { }
                    else if (res.getState() == "payment_declined")
                    {
                        m_Response = ResponseType.Declined;
                        UnsetSecurity();
                        return;
                    }
                    else
                    {
                        m_Response = ResponseType.Error;
                        UnsetSecurity();
                        return;
                    }
                }
                else
                {
                    m_Response = ResponseType.Error;
                    UnsetSecurity();
                    return;
                }

            }

            if (res != null)
            {
                // This has the same mapping as a sale. A code not listed leaves m_Response
                // unchanged.
                switch (res.getResponseCode())
                {
                    case Renvitix.ResponseCodes.SUCCESSFUL_TRANSACTION:
                        m_Response = ResponseType.Approved;
                        break;
                    case Renvitix.ResponseCodes.MISSING_REQUIRED_REQUEST_FIELD:
                    case Renvitix.ResponseCodes.INVALID_REQUEST_FIELD:
                    case Renvitix.ResponseCodes.ILLEGAL_TRANSACTION_REQUEST:
                    case Renvitix.ResponseCodes.TRANSACTION_SERVER_ERROR:
                    case Renvitix.ResponseCodes.TRANSACTION_NOT_POSSIBLE:
                    case Renvitix.ResponseCodes.INVALID_VERSION:
                    case Renvitix.ResponseCodes.MISSING_REQUIRED_RESPONSE_FIELD:
                    case Renvitix.ResponseCodes.INVALID_RESPONSE_FIELD:
                    case Renvitix.ResponseCodes.TRANSACTION_CLIENT_ERROR:
                        m_Response = ResponseType.Error;
                        break;
                    case Renvitix.ResponseCodes.CREDIT_CARD_DECLINED:
                        m_Response = ResponseType.Declined;
                        break;
                    case Renvitix.ResponseCodes.ACQUIRER_GATEWAY_ERROR:
                    case Renvitix.ResponseCodes.PAYMENT_ENGINE_ERROR:
                        m_Response = ResponseType.Error;
                        break;
                }

                // condition where response returns, but does not void. 
                // go back and void it.
                //
                if (m_Response == ResponseType.Approved)
                {
                    // An approved void is checked with a query. If the payment still reports
                    // "payment_approved", a second VOID is sent and its reply replaces res.
                    req.setChargeType(Renvitix.CreditCardRequest.QUERY_PAYMENT);
                    Renvitix.CreditCardResponse queryRes =
                        (Renvitix.CreditCardResponse)Renvitix.TransactionClient.doTransaction(req, Merchant);
                    if (queryRes.getResponseCode() == Renvitix.ResponseCodes.SUCCESSFUL_TRANSACTION && queryRes.getState() == "payment_approved")
                    {
                        req.setChargeType(Renvitix.CreditCardRequest.VOID);
                        // m_Response keeps the value mapped from the first reply, while the fields
                        // below are read from res, which may now be the second void's reply.
                        res = (Renvitix.CreditCardResponse)Renvitix.TransactionClient.doTransaction(req, Merchant);
                    }
                }
                // The reply's payer identifier overwrites the card token, and the MPD results and
                // batch id are copied whatever the code is.
                m_sResponseText = res.getResponseCodeText();
                m_sApprovalCode = res.getBankApprovalCode();
                _PayerIdentifier = res.getPayerIdentifier();
                m_creditCard.PayerIdentifierToken = res.getPayerIdentifier();
                _mpdResponseText = res.getMpdResponseCodeText();
                _mpdResponseCode = res.getMpdResponseCode();
                _payerAuthenticationResponse = res.getPayerAuthenticationResponse();
                _batchId = res.getBatchId();
            }
            else
            {
                /* No response... */
                logCCRequest(req, res, null);
                // A null reply is logged and written to the console. m_Response is not set on this
                // path.
                Console.WriteLine("An error occurred while performing transaction: null response object.");
            }
            UnsetSecurity();
        }

        public override bool WaitForResponse()
        {
           // The request methods block inside doTransaction until a reply or an exception arrives,
           // so this only clears security and reports true.
           UnsetSecurity();
           return true;
        }

        public override void RemoveMPDToken()
        {
            // These three checks must pass before a request is built. Each one fails with Error
            // and its own text.
            if (m_creditCard == null)
            {
                m_Response = ResponseType.Error;
                m_sResponseText = "Creditcard Class not defined.";
                UnsetSecurity();
                return;
            }
            // LastFour holds the SPAN that SaleRequest stores from the reply, so a sale must have
            // set it first.
            if (string.IsNullOrEmpty(m_creditCard.LastFour))
            {
                m_Response = ResponseType.Error;
                m_sResponseText = "Card SPAN required.";
                UnsetSecurity();
                return;
            }
            // The token is also filled from sale and void replies.
            if (string.IsNullOrEmpty(m_creditCard.PayerIdentifierToken))
            {
                m_Response = ResponseType.Error;
                m_sResponseText = "Payer Token required.";
                UnsetSecurity();
                return;
            }

            // res stays null unless doTransaction returns.
            Renvitix.CreditCardRequest req = new Renvitix.CreditCardRequest();
            Renvitix.CreditCardResponse res = null;
            //
            // Delete saved payer... Payment type param is not necessary here, but will not raise an error
            //
            req.setChargeType(Renvitix.CreditCardRequest.DELETE_CUSTOMER);
            // MPD is forced on here regardless of UseMPD. The SPAN comes from LastFour, not _span.
            req.setManagePayerData(true);
            req.setSecurePrimaryAccountNumber(m_creditCard.LastFour);
            req.setPayerIdentifier(m_creditCard.PayerIdentifierToken);

            try
            {
                // A deletion is sent once, without a query retry.
                res = ((Renvitix.CreditCardResponse)Renvitix.TransactionClient.doTransaction(req, Merchant));
            }
            catch (Exception e)
            {
                // Reaching here, res still holds null from its declaration, because the assignment
                // above did not complete, so this path ends with Error.
                logCCRequest(req, res, e);

                if (res != null && res.getResponseCode() == Renvitix.ResponseCodes.SUCCESSFUL_TRANSACTION)
                {
                    if (res.getState() == "payment_deposited") { }
                    else if (res.getState() == "payment_declined")
                    {
                        m_Response = ResponseType.Declined;
                        UnsetSecurity();
                        return;
                    }
                    else
                    {
                        m_Response = ResponseType.Error;
                        UnsetSecurity();
                        return;
                    }
                }
                else
                {
                    m_Response = ResponseType.Error;
                    UnsetSecurity();
                    return;
                }

            }

            if (res != null)
            {
                // This has the same mapping as a sale. A code not listed leaves m_Response
                // unchanged.
                switch (res.getResponseCode())
                {
                    case Renvitix.ResponseCodes.SUCCESSFUL_TRANSACTION:
                        m_Response = ResponseType.Approved;
                        break;
                    case Renvitix.ResponseCodes.MISSING_REQUIRED_REQUEST_FIELD:
                    case Renvitix.ResponseCodes.INVALID_REQUEST_FIELD:
                    case Renvitix.ResponseCodes.ILLEGAL_TRANSACTION_REQUEST:
                    case Renvitix.ResponseCodes.TRANSACTION_SERVER_ERROR:
                    case Renvitix.ResponseCodes.TRANSACTION_NOT_POSSIBLE:
                    case Renvitix.ResponseCodes.INVALID_VERSION:
                    case Renvitix.ResponseCodes.MISSING_REQUIRED_RESPONSE_FIELD:
                    case Renvitix.ResponseCodes.INVALID_RESPONSE_FIELD:
                    case Renvitix.ResponseCodes.TRANSACTION_CLIENT_ERROR:
                        m_Response = ResponseType.Error;
                        break;
                    case Renvitix.ResponseCodes.CREDIT_CARD_DECLINED:
                        m_Response = ResponseType.Declined;
                        break;
                    case Renvitix.ResponseCodes.ACQUIRER_GATEWAY_ERROR:
                    case Renvitix.ResponseCodes.PAYMENT_ENGINE_ERROR:
                        m_Response = ResponseType.Error;
                        break;
                }

                // condition where response returns, but does not void. 
                // go back and void it. A deletion carries no order id, so it has no payment to
                // query or void.
                //
                if (m_Response == ResponseType.Approved && req.getOrderId() != "")
                {
                    req.setChargeType(Renvitix.CreditCardRequest.QUERY_PAYMENT);
                    Renvitix.CreditCardResponse queryRes =
                        (Renvitix.CreditCardResponse)Renvitix.TransactionClient.doTransaction(req, Merchant);
                    if (queryRes.getResponseCode() == Renvitix.ResponseCodes.SUCCESSFUL_TRANSACTION && queryRes.getState() == "payment_approved")
                    {
                        req.setChargeType(Renvitix.CreditCardRequest.VOID);
                        res = (Renvitix.CreditCardResponse)Renvitix.TransactionClient.doTransaction(req, Merchant);
                    }
                }
                // The reply's payer identifier overwrites both the field and the card token, and
                // the MPD results and batch id are copied whatever the code is.
                m_sResponseText = res.getResponseCodeText();
                m_sApprovalCode = res.getBankApprovalCode();
                _PayerIdentifier = res.getPayerIdentifier();
                m_creditCard.PayerIdentifierToken = res.getPayerIdentifier();
                _mpdResponseText = res.getMpdResponseCodeText();
                _mpdResponseCode = res.getMpdResponseCode();
                _payerAuthenticationResponse = res.getPayerAuthenticationResponse();
                _batchId = res.getBatchId();
            }
            else
            {
                /* No response... */
                logCCRequest(req, res, null);
                // A null reply is logged and written to the console. m_Response is not set on this
                // path.
                Console.WriteLine("An error occurred while performing transaction: null response object.");
            }
            UnsetSecurity();
            return;
        }

        private void logCCRequest(Renvitix.CreditCardRequest req, Renvitix.CreditCardResponse res, Exception e)
        {
            // The order id logged is the longer of the reply's and the request's. For example, ""
            // against "42" logs "42". When both have the same length, the request's id wins.
            String orderId;
            if (res != null)
                orderId = res.getOrderId();
            else
                orderId = "";
            String reqOrderId = req.getOrderId();
            String logOrderId = (orderId.Length > reqOrderId.Length) ? orderId : reqOrderId;

            String cardNumber = req.getCreditCardNumber();
            // Only the last four characters of the card number are logged. For example, a 16-digit
            // number gives startIdx 12. A number shorter than four characters gives a negative
            // index, so the whole number is used.
            int startIdx = cardNumber.Length - 4;
            String lastFourDigits = cardNumber.Substring((startIdx < 0) ? 0 : startIdx);

            String respLog = "";
            if (res != null)
            {
                // Reply fields are added only when a reply exists, each starting with a comma so
                // they follow the TCC value.
                respLog = String.Format(",Response Code={0},Response Code Text={1},Secondary Response Code={2},AVS Response={3},CVV Response={4},ReferenceId={5},BatchId={6},State={7},Bank Approval Code={8},Authorized Amount={9},Captured Amount={10},Credited Amount={11},Time Stamp={12}",
                res.getResponseCode(), res.getResponseCodeText(), res.getSecondaryResponseCode(), res.getAvsCode(), res.getCreditCardVerificationResponse(), res.getReferenceId(), res.getBatchId(), res.getState(),
                res.getBankApprovalCode(), res.getAuthorizedAmount(), res.getCapturedAmount(), res.getCreditedAmount(), res.getTimeStamp());
            }
            // The exception message and stack trace are added after any reply fields.
            if (e != null)
                respLog = String.Format("{0},Exception={1}{2}", respLog, e.Message, e.StackTrace);

            // Everything is written as one comma-separated entry ending in a newline.
            String log = String.Format("OrderId={0},Charge Type={1},Charge Total={2},CardNumber={3},TCC={4}{5}{6}",
                logOrderId, req.getChargeType(), req.getChargeTotal(), lastFourDigits, req.getTransactionConditionCode(), respLog, Environment.NewLine);
            Log(log);
        }

        /// <summary>
        /// Has the same order-id rule as the card log, but no card number field and ACH-specific
        /// reply fields.
        /// </summary>
        private void logACHRequest(Renvitix.AchRequest req, Renvitix.AchResponse res, Exception e)
        {
            String orderId;
            if (res != null)
                orderId = res.getOrderId();
            else
                orderId = "";
            String reqOrderId = req.getOrderId();
            String logOrderId = (orderId.Length > reqOrderId.Length) ? orderId : reqOrderId;

            String respLog = "";
            if (res != null)
            {
                // Records the resubmittable flag, original reference id and transaction status,
                // which only ACH replies carry.
                respLog = String.Format(",Response Code={0},Response Code Text={1},Secondary Response Code={2},ReferenceId={3},BatchId={4},Amount={5},Resubmittable={6},OrgReferenceId={7},TransactionStatus={8},Time Stamp={9}",
                res.getResponseCode(), res.getResponseCodeText(), res.getSecondaryResponseCode(), res.getReferenceId(), res.getBatchId(), res.getAmount(), res.getIsResubmittable(), res.getOriginalReferenceId(), res.getTransactionStatus(), res.getTimeStamp());
            }
            if (e != null)
                respLog = String.Format("{0},Exception={1}{2}", respLog, e.Message, e.StackTrace);

            // One comma-separated entry ending in a newline, passed to Log.
            String log = String.Format("OrderId={0},Charge Type={1},Charge Total={2},TCC={3}{4}{5}",
                logOrderId, req.getChargeType(), req.getChargeTotal(), req.getTransactionConditionCode(), respLog, Environment.NewLine);
            Log(log);
        }

        private void logDBRequest(Renvitix.DebitCardRequest req, Renvitix.DebitCardResponse res, Exception e)
        {
            // The reply's id or an empty string is compared by length with the request's id, and
            // the longer one is logged.
            String orderId = (res == null) ? String.Empty : res.getOrderId();
            String reqOrderId = req.getOrderId();
            String logOrderId = (orderId.Length > reqOrderId.Length) ? orderId : reqOrderId;

            // The debit card's last four are logged only when a reply exists. Setup and
            // failed-send logs leave this field empty.
            string lastFourDigits = (res == null) ? String.Empty : m_debitCard.AccountLastFour();
            String respLog = String.Empty;
            if (res != null)
            {
                // Records the state and approval code the query paths depend on, together with the
                // reference and batch ids.
                respLog = String.Format("Response Code={0},Response Code Text={1},Secondary Response Code={2},ReferenceId={3},BatchId={4},State={5},Bank Approval Code={6},Time Stamp={7}",
                res.getResponseCode(), res.getResponseCodeText(), res.getSecondaryResponseCode(), res.getReferenceId(), res.getBatchId(), res.getState(),
                res.getBankApprovalCode(), res.getTimeStamp());
            }
            if (e != null)
                respLog = String.Format("{0},Exception={1}{2}", respLog, e.Message, e.StackTrace);

            // Written through Log as one entry ending in a newline.
            String log = String.Format("OrderId={0},Charge Type={1},Charge Total={2},CardNumber={3},TCC={4}{5}{6}",
                logOrderId, req.getChargeType(), req.getChargeTotal(), lastFourDigits, req.getTransactionConditionCode(), respLog, Environment.NewLine);
            Log(log);
        }
    }
}
