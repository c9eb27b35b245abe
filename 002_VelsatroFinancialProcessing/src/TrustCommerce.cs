/*
 * Sends card transactions through the TClink COM object. Each request is a fresh TClink filled
 * with name=value pairs and submitted, and the reply fields are read right after Submit into the
 * result properties of ProcessorBase. SendSaleRequest and AuthOnlyRequest share SaleRequest, which
 * sends swiped track data, a keyed card number or a stored billing id. After an approved sale it
 * may send a second store request to obtain a billing id for later charges. Because results are
 * already set when a request method returns, WaitForResponse just returns true and ProcessResponse
 * is not overridden.
 */
using Renvitix;
using System;
using System.Linq;
using TCLINKCOMLib;
using System.Windows.Forms;

namespace Velsatro.Financial.Processing
{
    public class TrustCommerce : ProcessorBase, IWelcome
    {
        /// <summary>
        /// merchantId and password are sent as custid and password with every request, so they must
        /// be set before any request method is called.
        /// </summary>
        public string merchantId,
                   password,
                   routingNumber,
                   accountNumber,
                   checkNumber,
                   transactionDescription,
                   achTransactionStatus;
        /// <summary>
        /// Receives the billingid returned by an approved sale, which the follow-up store request
        /// may then replace.
        /// </summary>
        private string _PayerIdentifier;
        private int _mpdResponseCode;
        private string _mpdResponseText;
        private string _span;
        public override bool UseMPD { get; set; }
        public override ChargeEngine Processor { get { return ChargeEngine.TrustCommerce; } }
        public override string Merchant { get; set; }
        public override int OrderId { get; set; }
        public override string TransId { get; set; }
        public override decimal Amount { get; set; }
        public override bool Manual { get; set; }
        public override bool cardholderPresent { get; set; }
        public override bool bRecurringCharge { get; set; }

        /// <summary>
        /// The getter reads the card's Name. A value set here goes to the base property, which this
        /// getter does not read back.
        /// </summary>
        public override string customerName
        {
            get
            {
                if (m_creditCard != null)
                {
                    return m_creditCard.Name;
                }
                else
                {
                    return string.Empty;
                }
            }
            set
            {
                base.customerName = value;
            }
        }
        public override string PayerIdentifier { get { return _PayerIdentifier; } set { _PayerIdentifier = value; } }
        public int MpdResponseCode { get { return _mpdResponseCode; } }
        public string MpdResponseText { get { return _mpdResponseText; } }
        public override string SecurePrimaryAccountNumber { get { return _span; } set { _span = value; } }

        /// <summary>
        /// Defaults: store the card after an approval (UseMPD), cardholder present, swipe expected
        /// and not recurring.
        /// </summary>
        public TrustCommerce()
        {
            m_debitCard = new DebitCard();
            m_creditCard = new CreditCard();
            m_checks = new Check();
            UseMPD = true ;
            Merchant = ""; // reseved for future use
            Manual = false;
            cardholderPresent = true;
            bRecurringCharge = false;
            _mpdResponseCode = 0;
            _mpdResponseText = "";
            _PayerIdentifier = "";
        }

        public CreditCard GetCreditCard()
        {
            return m_creditCard;
        }

        public override void SendSaleRequest()
        {
            SaleRequest(false);
        }

        /// <summary>
        /// Validates, builds and submits one sale or preauthorization. A validation failure sets
        /// Error and returns before any TClink object is created.
        /// </summary>
        private void SaleRequest(bool AuthorizeOnly)
        {

            if (OrderId <= 0)
            {
                m_Response = ResponseType.Error;
                m_sResponseText = "Invalid order id, id must be > 0";
                return;
            }

            // Authorization-only requests may carry a zero amount, but sales may not.
            if (AuthorizeOnly == false && Amount <= 0)
            {
                m_Response = ResponseType.Error;
                m_sResponseText = "Invalid amount, amount must be > 0";
                return;
            }
            TCLINKCOMLib.TClink tcRequest = new TClinkClass();

            try
            {
                tcRequest.PushNameValue(string.Format("custid={0}", merchantId));
                tcRequest.PushNameValue(string.Format("password={0}", password));
                // The amount goes in cents, so 12.34 is sent as "1234".
                tcRequest.PushNameValue(string.Format("amount={0:0}", Amount * 100));

                if (AuthorizeOnly)
                {
                    tcRequest.PushNameValue("action=preauth");
                }
                else
                {
                    tcRequest.PushNameValue("action=sale");
                }

                // A name is sent when any name part is set. The full Name is preferred over the
                // first and last names joined by a space.
                if (String.IsNullOrEmpty(m_creditCard.Name) == false || String.IsNullOrEmpty(m_creditCard.FirstName) == false || String.IsNullOrEmpty(m_creditCard.LastName) == false)
                {

                    tcRequest.PushNameValue(string.Format("name={0}", string.IsNullOrEmpty(m_creditCard.Name) ? m_creditCard.FirstName + " " + m_creditCard.LastName : m_creditCard.Name));
                }
                if (String.IsNullOrEmpty(m_creditCard.Address) == false)
                {
                    tcRequest.PushNameValue(string.Format("address1={0}", m_creditCard.Address));
                }

                if (String.IsNullOrEmpty(m_creditCard.Zip) == false)
                {
                    tcRequest.PushNameValue(string.Format("zip={0}", m_creditCard.Zip));
                }  

                // Missing track data forces keyed entry. Manual stays true on the instance
                // afterwards and affects later requests.
                if (m_creditCard.TrackII == null)
                {
                    Manual = true;
                }
                else if (m_creditCard.TrackII.Length == 0)
                {
                    Manual = true;
                }

                // Swiped path: track data is sent in place of the card number and expiry.
                if (cardholderPresent && Manual == false)
                {
                    if (String.IsNullOrEmpty(m_creditCard.TrackII) == false)
                    {
                        tcRequest.PushNameValue(string.Format("track2={0}", m_creditCard.TrackII));    
                    }
                    else
                    {
                        tcRequest.PushNameValue(string.Format("track1={0}", m_creditCard.TrackI));  
                    }
                    

                }
                else
                {

                    // Keyed or card-not-present path: a CVV is added only when the card has one.
                    if (String.IsNullOrEmpty(m_creditCard.CVV2) == false)
                    {
                        tcRequest.PushNameValue(string.Format("cvv={0}", m_creditCard.CVV2));
                        if (String.IsNullOrEmpty(m_creditCard.CVV2) == true && cardholderPresent == true)
                        {
                            tcRequest.PushNameValue("cvvstatus=present");
                            tcRequest.PushNameValue("checkcvv=n");
                        }
                    }

                    
                    if (cardholderPresent && Manual == true)
                    {
                        tcRequest.PushNameValue(string.Format("cc={0}", m_creditCard.Account));
                        tcRequest.PushNameValue(string.Format("exp={0}", m_creditCard.ExpDate));
                    }
                    else
                    {

                        // A card-not-present charge with no token and no secure number sends the
                        // raw number. Otherwise the stored billing id is sent and the charge is
                        // marked recurring, which stays set on the instance and suppresses
                        // type=moto.
                        if (string.IsNullOrEmpty(m_creditCard.PayerIdentifierToken) == true && string.IsNullOrEmpty(SecurePrimaryAccountNumber) == true )
                        {
                            tcRequest.PushNameValue(string.Format("cc={0}", m_creditCard.Account));
                            tcRequest.PushNameValue(string.Format("exp={0}", m_creditCard.ExpDate));
                        }
                        else
                        {
                            tcRequest.PushNameValue(string.Format("billingid={0}", m_creditCard.PayerIdentifierToken));
                            bRecurringCharge = true;
                        }

                        if (bRecurringCharge == false)
                        {
                            tcRequest.PushNameValue("type=moto");                         
                        }
                    }
                }

                // Encrypted track data is added on top of whatever the branches above already
                // sent.
                if (m_creditCard.IsEncrypted)
                {
                    tcRequest.PushNameValue(string.Format("encryptedtrack={0}", m_creditCard.ETrackII));
                }
            }
            catch (Renvitix.TransactionProtocolException tpex)
            {
                // A setup failure is logged and leaves m_Response and m_sResponseText as they
                // were.
                this.Log("setup of tcRequest threw exception: " + tpex.Message);
                return;
            }

            try
            {
                tcRequest.Submit();
            }
            catch (Exception ex)
            {
                // A Submit failure puts the exception message in m_sResponseText but leaves
                // m_Response unchanged, and nothing further is read.
                m_sResponseText = ex.Message;
                return;
            }

            // These values are read whatever the status. The transid is what
            // VoidTransactionRequest needs later.
            m_sApprovalCode = tcRequest.get_GetResponse("authcode");
            m_sResponseText = tcRequest.get_GetResponse("responsecodedescriptor");

            TransId = tcRequest.get_GetResponse("transid");

            // Status strings are matched exactly. An unlisted status keeps the earlier m_Response,
            // which is Pending on a fresh instance, and leaves the response code descriptor in
            // m_sResponseText.
            switch (tcRequest.get_GetResponse("status"))
            {
                case "approved":
                    m_Response = ResponseType.Approved;
                    m_sResponseText = "approved";
                    _PayerIdentifier = tcRequest.get_GetResponse("billingid");
                    break;                

                case "declined":
                case "decline":
                    m_Response = ResponseType.Declined;

                    m_sResponseText = tcRequest.get_GetResponse("declinetype");
                    break;
                case "baddata":
                case "error":

                    // Joins the status, error and offenders values, so status S, error E and
                    // offenders O give "SE (O)".
                    m_sResponseText = tcRequest.get_GetResponse("status") + tcRequest.get_GetResponse("error") + " (" + tcRequest.get_GetResponse("offenders") + ")";
                    m_Response = ResponseType.Error;
                    break;
                default:
                    break;
            }
            // AVS is read only for approvals. This class never resets m_AvsResult, so a decline or
            // an unlisted code leaves the previous value in place.
            if (m_Response == ResponseType.Approved)
            {
                switch (tcRequest.get_GetResponse("avs"))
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
                    case "A":
                        // Code A counts as a full match for cards whose CardType is "Discover" and
                        // as an address-only match for all others.
                        if (m_creditCard.CardType() == "Discover")
                        {
                            m_AvsResult = AvsResultType.MatchBoth;
                        }
                        else
                        {
                            m_AvsResult = AvsResultType.MatchAddr;
                        }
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

                    default:
                        break;
                }
            }

            // Follow-up store request. It runs only after an approval, with UseMPD on and an
            // Account of at least 15 characters, so charges made by billing id or track with no
            // Account skip it.
            if (m_Response == ResponseType.Approved && UseMPD && m_creditCard.Account != null && m_creditCard.Account.Length >= 15)
            {
                TClink mpdRequest = new TClinkClass();

                // Any exception from the store request is swallowed, so an approved sale stays
                // approved.
                try
                {

                    mpdRequest.PushNameValue(string.Format("custid={0}", merchantId));
                    mpdRequest.PushNameValue(string.Format("password={0}", password));
                    mpdRequest.PushNameValue(string.Format("cc={0}", m_creditCard.Account));
                    mpdRequest.PushNameValue(string.Format("exp={0}", m_creditCard.ExpDate));

                    if (string.IsNullOrEmpty(m_creditCard.Name) == false || String.IsNullOrEmpty(m_creditCard.FirstName) == false || String.IsNullOrEmpty(m_creditCard.LastName) == false)
                    {

                        mpdRequest.PushNameValue(string.Format("name={0}", string.IsNullOrEmpty(m_creditCard.Name) ? m_creditCard.FirstName + " " + m_creditCard.LastName : m_creditCard.Name));
                    }
                    if (String.IsNullOrEmpty(m_creditCard.Address) == false)
                    {
                        mpdRequest.PushNameValue(string.Format("address1={0}", m_creditCard.Address));
                    }
                    if (String.IsNullOrEmpty(m_creditCard.Zip) == false)
                    {
                        mpdRequest.PushNameValue(string.Format("zip={0}", m_creditCard.Zip));
                    }

                    // The store request carries the card, expiry and billing details but no
                    // amount.
                    mpdRequest.PushNameValue("action=store");
                    mpdRequest.Submit();

                    String mpdStatus = mpdRequest.get_GetResponse("status");

                    // On success, the store's billingid replaces the sale's. Failures are only
                    // written to the console and do not change the sale result.
                    switch (mpdStatus)
                    {
                        case "accepted":
                        case "approved":
                            _PayerIdentifier = mpdRequest.get_GetResponse("billingid");
                            break;
                        case "baddata":
                            mpdStatus = mpdStatus + " - " + mpdRequest.get_GetResponse("offenders");
                            Console.WriteLine("Error retrieving billing id: {0}.", mpdStatus);
                            break;
                        default:
                            Console.WriteLine("Error retrieving billing id: {0}.", mpdStatus);
                            break;
                    }
                }
                catch
                {
             
                }

            }
        }

        /// <summary>
        /// Takes the same path as a sale but sends action=preauth, which allows a zero amount.
        /// </summary>
        public override void AuthOnlyRequest()
        {
            SaleRequest(true);
        }


        /// <summary>
        /// Voids an earlier transaction by its transid. TransId and a positive OrderId are both
        /// required, yet only custid, password and transid are sent.
        /// </summary>
        public override void VoidTransactionRequest()
        {
            if (String.IsNullOrEmpty(TransId))
            {
                m_Response = ResponseType.Error;
                m_sResponseText = "Invalid trasnaction id, id required.";
                return;
            }

            if (OrderId <= 0)
            {
                m_Response = ResponseType.Error;
                m_sResponseText = "Invalid order id, id must be > 0";
                return;
            }
            TClink voidRequest = new TClinkClass();

            try
            {

                voidRequest.PushNameValue(string.Format("custid={0}", merchantId));
                voidRequest.PushNameValue(string.Format("password={0}", password));
                voidRequest.PushNameValue("action=void");
                voidRequest.PushNameValue(string.Format("transid={0}", TransId));
            }
            catch (Renvitix.TransactionProtocolException tpex)
            {
                Log(string.Format("setup threw an exception: {0}", tpex.Message));
                m_sResponseText = tpex.Message;
                return;
            }

            try
            {
                voidRequest.Submit();
            }
            catch (Exception ex)
            {
                // Unlike SaleRequest, this does not return after a Submit failure. The status read
                // below then decides the final values.
                m_Response = ResponseType.Error;
                m_sResponseText = ex.Message;
            }

            // Both approved and accepted count as Approved. Anything unlisted, including an empty
            // status, becomes Error.
            switch (voidRequest.get_GetResponse("status"))
            {
                case "approved":
                    m_sResponseText = "approved";
                    m_Response = ResponseType.Approved;
                    break;
                case "accepted":
                    m_Response = ResponseType.Approved;
                    m_sResponseText = "accepted";
                    break;                
                case "declined":

                    m_Response = ResponseType.Declined;
                    m_sResponseText = voidRequest.get_GetResponse("declinetype");
                    break;
                case "baddata":
                case "error":
                    m_sResponseText = voidRequest.get_GetResponse("error");
                    m_Response = ResponseType.Error;
                    break;
                default:
                    m_sResponseText = "Unkown Error";
                    m_Response = ResponseType.Error;
                    break;

            }
        }

        /// <summary>
        /// The request methods set their results before returning, so there is nothing to wait for.
        /// </summary>
        public override bool WaitForResponse()
        {
            return true;
        }

        /// <summary>
        /// This processor offers no removal of a stored billing id, so callers get
        /// NotSupportedException.
        /// </summary>
        public override void RemoveMPDToken()
        {
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Writes one log line for a request, with an optional response and exception. It records
        /// the longer of the two order ids, only the last four digits of the card, the response
        /// fields when res is given, and the exception message and stack trace when e is given.
        /// </summary>
        private void logCCRequest(CreditCardRequest req, CreditCardResponse res, Exception e)
        {
            string orderId = (res == null) ? "" : res.getOrderId();
            string orderId2 = req.getOrderId();
            string oid = (orderId.Length > orderId2.Length) ? orderId : orderId2;
            string ccnum = req.getCreditCardNumber();
            // Numbers shorter than four digits are logged whole, so "123" gives start -1, which is
            // clamped to 0.
            int start = ccnum.Length - 4;
            string lastFourDigits = ccnum.Substring(start < 0 ? 0 : start);
            string results = "";
            if (res != null)
            {
                results = string.Format(",Response Code={0},Response Code Text={1},Secondary Response Code={2},AVS Response={3},CVV Response={4},ReferenceId={5},BatchId={6},State={7},Bank Approval Code={8},Authorized Amount={9},Captured Amount={10},Credited Amount={11},Time Stamp={12}",
                                        res.getResponseCode(),
                                        res.getResponseCodeText(),
                                        res.getSecondaryResponseCode(),
                                        res.getAvsCode(),
                                        res.getCreditCardVerificationResponse(),
                                        res.getReferenceId(),
                                        res.getBatchId(),
                                        res.getState(),
                                        res.getBankApprovalCode(),
                                        res.getAuthorizedAmount(),
                                        res.getCapturedAmount(),
                                        res.getCreditedAmount(),
                                        res.getTimeStamp());
            }
            if (e != null)
            {
                results = string.Format("{0},Exception={1}{2}", results, e.Message, e.StackTrace);
            }
            string request = string.Format("OrderId={0},Charge Type={1},Charge Total={2},CardNumber={3},TCC={4}{5}{6}",
                oid,
                req.getChargeType(),
                req.getChargeTotal(),
                lastFourDigits,
                req.getTransactionConditionCode(),
                results,
                Environment.NewLine);

            Log(request);
        }
    }
}
