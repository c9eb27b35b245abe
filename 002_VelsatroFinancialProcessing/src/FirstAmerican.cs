using Velsatro.Financial.Processing.FirstAmericanService;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Renvitix;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Security.Authentication;
using System.ServiceModel;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using WebSocketSharp;

namespace Velsatro.Financial.Processing
{
    /// <summary>
    /// The response fields this class writes (m_Response, m_sResponseText, m_sApprovalCode, the
    /// card, debit and check objects, Amount, OrderId, TransId, PayerIdentifier) are not declared
    /// here and come through ProcessorBase; each request method leaves its outcome in them instead
    /// of returning a value.
    /// </summary>
    public class FirstAmerican : ProcessorBase, IWelcome
    {
        /// <summary>
        /// Returns the same CreditCard instance that the message and vault handlers keep filling;
        /// Reset replaces that instance with a new one, so a reference taken before Reset stops
        /// seeing later updates.
        /// </summary>
        public CreditCard GetCreditCard()
        {
            return m_creditCard;
        }

        /// <summary>
        /// Created once by the Configure operation in the constructor; Connect, Close and Send
        /// always go through WebSocketOperation, and its event handlers are the only code that
        /// report connection state back to this class.
        /// </summary>
        private WebSocket ws;
        /// <summary>
        /// Server address used to build the socket in Configure and quoted in the connect and
        /// disconnect texts that the OnOpen and OnClose handlers put into m_sResponseText.
        /// </summary>
        private string host = "wss://secure.wsstxn.com:9999";
        /// <summary>
        /// The wait flag shared by the calling thread and the socket threads: false means a request
        /// is outstanding and VerifyDeviceIsDone keeps polling. It starts true so that
        /// ProcessOnMessage ignores messages until a request is sent, and it is changed only
        /// through SetTransactionStatus.
        /// </summary>
        private bool TransactionOnDeviceIsDone = true;
        /// <summary>
        /// Chooses the device path over the vault path in SendSaleRequest and AuthOnlyRequest;
        /// VoidTransactionRequest does its gateway void only while this is false.
        /// </summary>
        public bool IsUsingDevice = false;
        public bool IsUsingHostedPage = false;
        /// <summary>
        /// Gates the verbose log lines about waiting, sleeping, pinging and status changes; error
        /// and result logging happens whether or not it is set.
        /// </summary>
        public bool IsLoggingDetailed = true;
        /// <summary>
        /// SendMessage sends nothing while this is false unless its caller passes the ignore flag.
        /// The sale, auth and cancel paths set it true before sending, while SendStatusRequest and
        /// a TerminalStatus message reporting "Device Not Attached" set it false.
        /// </summary>
        private bool IsDeviceAttached = false;
        /// <summary>
        /// Marks that the outstanding wait belongs to SendStatusRequest, so that a TerminalStatus
        /// message ends the wait only for that request and not during a sale or authorization.
        /// </summary>
        private bool IsGetStatusRequest = false;
        /// <summary>
        /// Set true only by the OnOpen handler and false by OnClose and OnError; SendMessage,
        /// PingWebSocket and ConnectionClose all read it before they touch the socket.
        /// </summary>
        private bool IsConnectedToTheWebSocketServer = false;
        /// <summary>
        /// The terminal id, together with Merchant and the bank id, fills the AdditionalData block
        /// of every device sale and auth request.
        /// </summary>
        private string CredentialsTerminalId = string.Empty;
        /// <summary>
        /// Sent as the c2 parameter of the hosted-page URL; GetHostedUrl returns an empty string
        /// when it is blank.
        /// </summary>
        private string CredentialsTransactionCenterId = string.Empty;
        /// <summary>
        /// Processor id for card traffic: vault creation, vault queries, sales, authorizations,
        /// voids and the c1 hosted-page parameter.
        /// </summary>
        private string CredentialsProcessorId = string.Empty;
        /// <summary>
        /// Processor id for every ACH call; the six-argument SetAuthenticationData overload sets it
        /// to empty, so only the seven-argument overload enables a real ACH processor id.
        /// </summary>
        private string CredentialsProcessorIdAch = string.Empty;
        private string CredentialsBankId = string.Empty;
        /// <summary>
        /// Sent as merchantKey on every gateway call and as c3 in the hosted URL; GetHostedUrl
        /// refuses Guid.Empty.
        /// </summary>
        private Guid CredentialsGatewayId;
        /// <summary>
        /// When true, the device requests use the "H" reader set and a card-number prompt instead
        /// of the default reader set and the tap, insert or swipe prompt.
        /// </summary>
        public bool IsKeyed = false;
        /// <summary>
        /// When not empty, GenerateToken sends it as creditCardCryptogram in place of a card token;
        /// the log masks it as "***".
        /// </summary>
        public string Cryptogram = string.Empty;
        /// <summary>
        /// Reader set written into each device request; the sale and auth methods overwrite it from
        /// IsKeyed each time, and Reset restores this default.
        /// </summary>
        private string Readers = "MSCH";
        private string Prompt = "Please Tap, Insert or Swipe";
        /// <summary>
        /// ExpMonth and ExpYear are filled by SetExpirationDate and passed to GenerateToken as the
        /// vault card's expiry; empty means no usable expiry date was parsed.
        /// </summary>
        private string ExpMonth = string.Empty;
        private string ExpYear = string.Empty;
        /// <summary>
        /// The Token value from an approved device AuthorizationResponse; GenerateToken prefers it
        /// over PayerIdentifier when choosing which token to store in the vault.
        /// </summary>
        private string OneTimeToken = string.Empty;
        /// <summary>
        /// Static, so it is shared by every instance: each authorization message carrying STIN
        /// overwrites it, and Reset on any instance clears it for all of them.
        /// </summary>
        public static string LastAuthResponseStin = "";
        /// <summary>
        /// Two-minute keep-alive timer created by SetTimer; OnOpen starts it, OnMessage pauses it
        /// while a message is handled, and OnClose, OnError and ConnectionClose stop it.
        /// </summary>
        private System.Timers.Timer pingTimer;
        /// <summary>
        /// Set true by QueryVaultKey only when the vault returns at least one card; Reset is the
        /// only code shown that sets it false again, and the sale and auth vault paths refuse to
        /// charge while it is false.
        /// </summary>
        private bool QueryVaultKeyResult = false;

        static UTF8Encoding encoding = new UTF8Encoding();

        /// <summary>
        /// Builds empty card, debit and check holders and default flags, then prepares the timer
        /// and the socket object; it opens no connection, which happens later in ConnectionOpen
        /// when a device request finds no live socket.
        /// </summary>
        public FirstAmerican()
        {
            SetSecurity();
            m_debitCard = new DebitCard();
            m_creditCard = new CreditCard();
            m_checks = new Check();
            UseMPD = true;
            Merchant = string.Empty;
            Manual = false;
            cardholderPresent = true;
            bRecurringCharge = false;
            IsDebug = false;
            Log("-------------------First American interface started-------------------");
            // SetTimer has to run before Configure, because every socket event handler created
            // there enables or disables pingTimer and would find it null otherwise.
            SetTimer();
            // Configure only creates the socket and attaches its handlers; Connect is a separate
            // operation issued later by ConnectionOpen.
            WebSocketOperation("Configure");
            UnsetSecurity();
        }

        /// <summary>
        /// Stores the gateway credentials used by every later call; this overload clears the ACH
        /// processor id, so ACH requests made afterwards send an empty processorId.
        /// </summary>
        public void SetAuthenticationData(Guid GatewayId, string MerchantId, string ProcessorId, string TransactionCenterId, string TerminalId, string BankId)
        {
            Merchant = MerchantId;
            CredentialsGatewayId = GatewayId;
            CredentialsTerminalId = TerminalId;
            CredentialsProcessorId = ProcessorId;
            CredentialsTransactionCenterId = TransactionCenterId;
            CredentialsBankId = BankId;
            CredentialsProcessorIdAch = string.Empty;
        }

        /// <summary>
        /// Same as the six-argument overload but also keeps the ACH processor id used by
        /// GenerateTokenAch, the ACH category calls and AchRequest.
        /// </summary>
        public void SetAuthenticationData(Guid GatewayId, string MerchantId, string ProcessorId, string TransactionCenterId, string TerminalId, string BankId, string ProcessorIdAch)
        {
            Merchant = MerchantId;
            CredentialsGatewayId = GatewayId;
            CredentialsTerminalId = TerminalId;
            CredentialsProcessorId = ProcessorId;
            CredentialsTransactionCenterId = TransactionCenterId;
            CredentialsBankId = BankId;
            CredentialsProcessorIdAch = ProcessorIdAch;
        }

        /// <summary>
        /// Called by the socket's OnMessage handler on the socket thread; it reads the message's
        /// Response field, fills the shared response and card fields, and calls
        /// SetTransactionStatus(true) for the message types that finish a request, which releases
        /// the caller waiting in VerifyDeviceIsDone.
        /// </summary>
        public void ProcessOnMessage(string strMessage)
        {
            // While no request is outstanding the flag is true, so unsolicited device messages are
            // dropped here without being logged or parsed.
            if (TransactionOnDeviceIsDone)
            {
                return;
            }
            Log(strMessage.Trim());
            // Only text containing "Response" anywhere is parsed; other messages are just logged
            // above and never end a wait.
            if (strMessage.LastIndexOf("Response") != -1)
            {

                // Repairs text that fails ValidateJSON but holds AdditionalData by removing the
                // quotes around bracketed arrays, e.g. "AdditionalData":"[{...}]" becomes
                // "AdditionalData":[{...}]; every quote-bracket pair in the message is replaced,
                // not just the one in AdditionalData.
                if (!ValidateJSON(strMessage) && strMessage.LastIndexOf("AdditionalData") != -1)
                {
                    strMessage = strMessage.Replace("\"[", "[").Replace("]\"", "]");
                }

                try
                {
                    JObject objects = JObject.Parse(strMessage);
                    // A message without a Response property makes the indexer return null and
                    // ToString throw, so the catch at the end logs it and ends the wait.
                    switch (objects["Response"].ToString())
                    {
                        // CardRead messages only matter when they signal a cancellation; any other
                        // CardRead leaves the wait running until a later message ends it.
                        case "CardRead":
                            {
                                bool Failed = false;

                                // A ResponseCode of exactly "2002" is handled the same way as the
                                // two cancellation texts checked below.
                                if (objects["ResponseCode"] != null && objects["ResponseCode"].ToString() == "2002")
                                {
                                    Failed = true;
                                }

                                // Message is read without a null check, so a CardRead message
                                // lacking Message throws and is handled by the catch, which also
                                // ends the wait.
                                if (objects["Message"].ToString() == "Operation Cancelled - Terminal Reset" || objects["Message"].ToString() == "Transaction Cancelled")
                                {
                                    Failed = true;
                                }

                                // A cancellation finishes the request with ResponseType.Cancelled
                                // and a fixed text, so the caller stops waiting at once.
                                if (Failed)
                                {
                                    m_Response = ResponseType.Cancelled;
                                    m_sResponseText = "Transaction Cancelled";
                                    SetTransactionStatus(true);
                                }
                            }
                            break;
                        // CardData fills in the card details but does not end the wait; the
                        // AuthorizationResponse that follows does that.
                        case "CardData":
                            // Keeps at most four leading digits, e.g. First6 "411111" gives
                            // FirstFour "4111", while a value shorter than four characters is
                            // stored as it is.
                            if (objects["First6"].ToString().Length >= 4)
                            {
                                m_creditCard.FirstFour = objects["First6"].ToString().Substring(0, 4);
                            }
                            else
                            {
                                m_creditCard.FirstFour = objects["First6"].ToString();
                            }
                            m_creditCard.LastFour = objects["Last4"].ToString();
                            m_creditCard.Account = objects["MaskedPan"].ToString();
                            // ReceiptInfo only grows during a transaction; the TerminalStatus
                            // branch later searches the whole accumulated text.
                            m_creditCard.ReceiptInfo += "ServiceCode =" + objects["ServiceCode"].ToString() + Environment.NewLine;
                            // The card type is taken only while it is still Unknown, so the first
                            // message that names a recognizable type wins over later ones.
                            if (m_creditCard.CardTypeFromDevice == CardType.Unknown)
                            {
                                m_creditCard.CardTypeFromDevice = GetCardType(objects["CardType"].ToString());
                            }
                            // The device's raw ExpDate is stored and then rewritten into
                            // month-then-year form by SetExpirationDate, which also fills ExpMonth
                            // and ExpYear for a later GenerateToken.
                            m_creditCard.ExpDate = objects["ExpDate"].ToString();
                            SetExpirationDate();
                            if (objects["CardHolderName"] != null)
                            {
                                m_creditCard.Name = objects["CardHolderName"].ToString();
                            }
                            break;
                        // Status goes through GetResponseType: "1" gives Approved, "0" and "3"
                        // Declined, "2" Error, and any other value Cancelled; the branches below
                        // then gather the details for each of these codes.
                        case "AuthorizationResponse":
                            m_Response = GetResponseType(objects["Status"].ToString());
                            // Approved branch: copies card brand, entry method, EMV receipt lines,
                            // approval code, masked number, response text and the amount the
                            // device actually approved.
                            if (objects["Status"].ToString() == "1")
                            {
                                if (objects.Property("CardBrand") != null && m_creditCard.CardTypeFromDevice == CardType.Unknown)
                                {
                                    m_creditCard.CardTypeFromDevice = GetCardType(objects["CardBrand"].ToString());
                                }
                                if (objects.Property("CardEntryMethod") != null)
                                {
                                    m_creditCard.ReceiptInfo += "Card Entry Method: " + objects["CardEntryMethod"].ToString() + Environment.NewLine;
                                }
                                if (objects.Property("PinVerified") != null)
                                {
                                    m_creditCard.ReceiptInfo += "PIN Verified: " + objects["PinVerified"].ToString() + Environment.NewLine;
                                }
                                if (objects.Property("PartialAuth") != null)
                                {
                                    // PartialAuth "1" takes AuthAmount and "0" takes
                                    // OriginalAuthAmount; any other value leaves Amount unchanged.
                                    // A value without a dot is read as cents, e.g. "1250" becomes
                                    // 12.50, while "12.50" is used as it is.
                                    switch (objects["PartialAuth"].ToString())
                                    {
                                        case "1":
                                            if (objects["AuthAmount"].ToString().Contains("."))
                                            {
                                                Amount = Convert.ToDecimal(objects["AuthAmount"].ToString());
                                            }
                                            else
                                            {
                                                Amount = Convert.ToDecimal(objects["AuthAmount"].ToString()) / 100;
                                            }
                                            break;
                                        case "0":
                                            if (objects["OriginalAuthAmount"].ToString().Contains("."))
                                            {
                                                Amount = Convert.ToDecimal(objects["OriginalAuthAmount"].ToString());
                                            }
                                            else
                                            {
                                                Amount = Convert.ToDecimal(objects["OriginalAuthAmount"].ToString()) / 100;
                                            }
                                            break;
                                    }
                                }
                                else if (objects.Property("OriginalAuthAmount") != null)
                                {
                                    // Without a PartialAuth field, OriginalAuthAmount, when
                                    // present, decides Amount under the same cents rule.
                                    if (objects["OriginalAuthAmount"].ToString().Contains("."))
                                    {
                                        Amount = Convert.ToDecimal(objects["OriginalAuthAmount"].ToString());
                                    }
                                    else
                                    {
                                        Amount = Convert.ToDecimal(objects["OriginalAuthAmount"].ToString()) / 100;
                                    }
                                }
                                if (objects.Property("Token") != null)
                                {
                                    // The token is kept so that the vault step after this switch
                                    // can store it as a vault entry when a card-on-file is wanted.
                                    OneTimeToken = objects["Token"].ToString();
                                }

                                if (objects.Property("ApprovalCode") != null)
                                {
                                    // The approval code stays in m_sApprovalCode unless a later
                                    // gateway call overwrites it.
                                    m_sApprovalCode = objects["ApprovalCode"].ToString();
                                }
                                if (objects.Property("TVR") != null)
                                {
                                    m_creditCard.ReceiptInfo += objects["TVR"].ToString() + Environment.NewLine;
                                }
                                if (objects.Property("MaskedPan") != null)
                                {
                                    m_creditCard.Account = objects["MaskedPan"].ToString();
                                }
                                if (objects.Property("AuthResponseText") != null)
                                {
                                    m_sResponseText = objects["AuthResponseText"].ToString();
                                }
                                if (objects.Property("ApplicationName") != null)
                                {
                                    m_creditCard.ReceiptInfo += "Application Name: " + objects["ApplicationName"].ToString() + Environment.NewLine;
                                }
                                if (objects.Property("AIDCard") != null)
                                {
                                    m_creditCard.ReceiptInfo += "AID Card: " + objects["AIDCard"].ToString() + Environment.NewLine;
                                }
                                if (objects.Property("AIDTerminal") != null)
                                {
                                    m_creditCard.ReceiptInfo += "AID Terminal: " + objects["AIDTerminal"].ToString() + Environment.NewLine;
                                }
                                if (objects.Property("TVR") != null)
                                {
                                    m_creditCard.ReceiptInfo += "TVR: " + objects["TVR"].ToString() + Environment.NewLine;
                                }
                                if (objects.Property("IAD") != null)
                                {
                                    m_creditCard.ReceiptInfo += "IAD =" + objects["IAD"].ToString() + Environment.NewLine;
                                }
                                if (objects.Property("CVR") != null)
                                {
                                    m_creditCard.ReceiptInfo += "CVR =" + objects["CVR"].ToString() + Environment.NewLine;
                                }
                                if (objects.Property("TSI") != null)
                                {
                                    m_creditCard.ReceiptInfo += "TSI: " + objects["TSI"].ToString() + Environment.NewLine;
                                }
                                if (objects.Property("ARC") != null)
                                {
                                    m_creditCard.ReceiptInfo += "ARC: " + objects["ARC"].ToString() + Environment.NewLine;
                                }
                                if (objects.Property("TC") != null)
                                {
                                    m_creditCard.ReceiptInfo += "TC: " + objects["TC"].ToString() + Environment.NewLine;
                                }

                                // The JProperty's text includes the property name, so the code
                                // keeps the text from the first "{" to the first "}", drops the
                                // character just before that "}", which is the line break in
                                // Json.NET's indented output, and wraps the rest in braces again
                                // before parsing.
                                if (objects.Property("AdditionalData") != null)
                                {
                                    string additionalData = objects.Property("AdditionalData").ToString().Trim();
                                    if (additionalData.Contains("{") && additionalData.Contains("}"))
                                    {
                                        additionalData = additionalData.Substring(additionalData.IndexOf("{") + 1);
                                        additionalData = additionalData.Substring(0, additionalData.IndexOf("}") - 1);
                                        additionalData = "{" + additionalData.Trim() + "}";
                                    }
                                    // When the property text holds no braces it is parsed as it
                                    // stands, which Json.NET rejects; the exception lands in the
                                    // catch and ends the wait.
                                    JObject parsedObject = JObject.Parse(additionalData);
                                    if (parsedObject.Property("reference_number") != null)
                                    {
                                        // reference_number becomes TransId, which
                                        // VoidTransactionRequest later sends as refNumber.
                                        TransId = parsedObject["reference_number"].ToString();
                                    }
                                    if (objects.Property("STIN") != null)
                                    {
                                        // In the approved branch STIN is only read when
                                        // AdditionalData is present; it goes to the static field
                                        // and to the receipt text.
                                        LastAuthResponseStin = objects["STIN"].ToString();
                                        m_creditCard.ReceiptInfo += objects["STIN"].ToString() + Environment.NewLine;
                                    }
                                }
                            }
                            else if (objects["Status"].ToString() == "0")
                            {
                                // Declined branch (status "0"): AuthResponseText is read without a
                                // check, so a declined message without it throws into the catch.
                                m_sResponseText = objects["AuthResponseText"].ToString();

                                if (objects.Property("CardBrand") != null && m_creditCard.CardTypeFromDevice == CardType.Unknown)
                                {
                                    m_creditCard.CardTypeFromDevice = GetCardType(objects["CardBrand"].ToString());
                                }
                                if (objects.Property("ApplicationName") != null)
                                {
                                    m_creditCard.ReceiptInfo += objects["ApplicationName"].ToString() + Environment.NewLine;
                                }

                                if (objects.Property("CardEntryMethod") != null)
                                {
                                    m_creditCard.ReceiptInfo += "Card Entry Method: " + objects["CardEntryMethod"].ToString() + Environment.NewLine;
                                }

                                if (objects.Property("PinVerified") != null)
                                {
                                    m_creditCard.ReceiptInfo += "PIN Verified: " + objects["PinVerified"].ToString() + Environment.NewLine;
                                }

                                // Partial and original amounts follow the same cents rule as in
                                // the approved branch, so Amount shows what the device reported
                                // even for a decline.
                                if (objects.Property("PartialAuth") != null)
                                {
                                    switch (objects["PartialAuth"].ToString())
                                    {
                                        case "1":
                                            if (objects["AuthAmount"].ToString().Contains("."))
                                            {
                                                Amount = Convert.ToDecimal(objects["AuthAmount"].ToString());
                                            }
                                            else
                                            {
                                                Amount = Convert.ToDecimal(objects["AuthAmount"].ToString()) / 100;
                                            }
                                            break;
                                        case "0":
                                            if (objects["OriginalAuthAmount"].ToString().Contains("."))
                                            {
                                                Amount = Convert.ToDecimal(objects["OriginalAuthAmount"].ToString());
                                            }
                                            else
                                            {
                                                Amount = Convert.ToDecimal(objects["OriginalAuthAmount"].ToString()) / 100;
                                            }
                                            break;
                                    }
                                }
                                else if (objects.Property("OriginalAuthAmount") != null)
                                {
                                    if (objects["OriginalAuthAmount"].ToString().Contains("."))
                                    {
                                        Amount = Convert.ToDecimal(objects["OriginalAuthAmount"].ToString());
                                    }
                                    else
                                    {
                                        Amount = Convert.ToDecimal(objects["OriginalAuthAmount"].ToString()) / 100;
                                    }
                                }

                                if (objects.Property("ApprovalCode") != null)
                                {
                                    m_sApprovalCode = objects["ApprovalCode"].ToString();
                                }

                                if (objects.Property("TVR") != null)
                                {
                                    m_creditCard.ReceiptInfo += "TVR: " + objects["TVR"].ToString() + Environment.NewLine;
                                }

                                if (objects.Property("MaskedPan") != null)
                                {
                                    m_creditCard.Account = objects["MaskedPan"].ToString();
                                }

                                if (objects.Property("AuthResponseText") != null)
                                {
                                    m_sResponseText = objects["AuthResponseText"].ToString();
                                }

                                if (objects.Property("STIN") != null)
                                {
                                    LastAuthResponseStin = objects["STIN"].ToString();
                                    // The STIN line is appended without a trailing line break, so
                                    // any later receipt text continues on the same line.
                                    m_creditCard.ReceiptInfo += "STIN: " + objects["STIN"].ToString();
                                }
                            }
                            else if (objects["Status"].ToString() == "2")
                            {
                                // Error branch (status "2"): the text starts as AuthResponseText
                                // and is replaced by ErrorText when the message carries that
                                // property.
                                m_sResponseText = objects["AuthResponseText"].ToString();
                                if (objects.Property("CardBrand") != null && m_creditCard.CardTypeFromDevice == CardType.Unknown)
                                {
                                    m_creditCard.CardTypeFromDevice = GetCardType(objects["CardBrand"].ToString());
                                }
                                if (objects.Property("AuthResponseText") != null)
                                {
                                    m_sResponseText = objects["AuthResponseText"].ToString();
                                }
                                if (objects.Property("ErrorText") != null && objects.Property("ErrorText").ToString().Length > 0)
                                {
                                    m_sResponseText = objects["ErrorText"].ToString();
                                }
                                if (objects.Property("MaskedPan") != null)
                                {
                                    m_creditCard.Account = objects["MaskedPan"].ToString();
                                }
                            }
                            else if (objects["Status"].ToString() == "3")
                            {
                                // Status "3" is mapped to Declined above; here the text becomes
                                // AuthResponseText unless ErrorText is present and not empty.
                                m_sResponseText = objects["AuthResponseText"].ToString();
                                if (objects.Property("CardBrand") != null && m_creditCard.CardTypeFromDevice == CardType.Unknown)
                                {
                                    m_creditCard.CardTypeFromDevice = GetCardType(objects["CardBrand"].ToString());
                                }

                                if (objects.Property("CardEntryMethod") != null)
                                {
                                    m_creditCard.ReceiptInfo += "Card Entry Method: " + objects["CardEntryMethod"].ToString() + Environment.NewLine;
                                }

                                if (objects.Property("MaskedPan") != null)
                                {
                                    m_creditCard.Account = objects["MaskedPan"].ToString();
                                }

                                if (objects.Property("AuthResponseText") != null)
                                {
                                    m_sResponseText = objects["AuthResponseText"].ToString();
                                }

                                if (objects.Property("ErrorText") != null && !string.IsNullOrEmpty(objects["ErrorText"].ToString()))
                                {
                                    m_sResponseText = objects["ErrorText"].ToString();
                                }

                                if (objects.Property("STIN") != null)
                                {
                                    LastAuthResponseStin = objects["STIN"].ToString();
                                    m_creditCard.ReceiptInfo += "STIN: " + objects["STIN"].ToString();
                                }
                            }
                            // When a payer id or one-time token exists, the card is stored in the
                            // vault. GenerateToken and the QueryVaultKey it calls reset m_Response
                            // and m_sResponseText, so afterwards they describe the vault step
                            // rather than the authorization.
                            if (!string.IsNullOrWhiteSpace(PayerIdentifier) || !string.IsNullOrWhiteSpace(OneTimeToken))
                            {
                                GenerateToken();
                            }
                            // Every AuthorizationResponse ends the wait, whatever its status, so
                            // the SendMessage in the sale or auth method returns now.
                            SetTransactionStatus(true);
                            break;
                        // The CVM line is only added to the receipt text; the wait is not ended
                        // here.
                        case "SettleResponse":
                            m_creditCard.ReceiptInfo += "CVM: " + objects["CVM"].ToString() + Environment.NewLine;
                            break;
                        case "SignatureData":
                            // Signature messages only replace the response text and leave the wait
                            // running.
                            m_sResponseText = objects["Message"].ToString();
                            break;
                        // Builds a block of terminal details in the receipt text; each property is
                        // read without a null check, so a missing one throws into the catch, which
                        // ends the wait.
                        case "TerminalStatus":
                            {
                                m_sResponseText = objects["Message"].ToString();
                                m_creditCard.ReceiptInfo += m_sResponseText + Environment.NewLine;
                                m_creditCard.ReceiptInfo += "Online Status: " + objects["Online"].ToString() + Environment.NewLine;
                                m_creditCard.ReceiptInfo += "Terminal Type: " + objects["terminalType"].ToString() + Environment.NewLine;
                                m_creditCard.ReceiptInfo += "Serial Number: " + objects["serialNumber"].ToString() + Environment.NewLine;
                                m_creditCard.ReceiptInfo += "Terminal App Name: " + objects["SM_VER"].ToString() + Environment.NewLine;
                                m_creditCard.ReceiptInfo += "Terminal App Ver: " + objects["OS_VER"].ToString() + Environment.NewLine;
                                m_creditCard.ReceiptInfo += "APP_VER: " + objects["APP_VER"].ToString() + Environment.NewLine;
                                m_creditCard.ReceiptInfo += "SDK_Version: " + objects["SDK_Version"].ToString() + Environment.NewLine + Environment.NewLine;
                                Log(m_creditCard.ReceiptInfo.Trim());
                                // The search covers the whole ReceiptInfo gathered so far, not
                                // only this message, so earlier text containing "Device Not
                                // Attached" also triggers this branch.
                                if (m_creditCard.ReceiptInfo.Contains("Device Not Attached"))
                                {
                                    IsDeviceAttached = false;
                                    m_Response = ResponseType.Error;
                                    m_sResponseText = "The device is not attached.";
                                    Log("Error: The device is not attached.");
                                    SetTransactionStatus(true);
                                    // This break leaves the switch, which skips the online-status
                                    // text and the attached flag below.
                                    break;
                                }
                                m_sResponseText = "Online Status: " + objects["Online"].ToString();
                                IsDeviceAttached = true;
                                // Only a wait started by SendStatusRequest ends here; a
                                // TerminalStatus message arriving during a sale leaves that sale's
                                // wait running.
                                if (IsGetStatusRequest)
                                {
                                    SetTransactionStatus(true);
                                    IsGetStatusRequest = false;
                                }
                                break;
                            }
                        case "SignaturePoints":
                            // sigpoints is a JSON array held as a string; each element must have x
                            // and y values that Convert.ToInt32 accepts, otherwise the catch below
                            // ends the wait.
                            JArray sigPoints = JArray.Parse(objects["sigpoints"].ToString());
                            foreach (JToken obj in sigPoints)
                            {
                                string x = obj["x"].ToString(), y = obj["y"].ToString();
                                System.Drawing.SolidBrush blackBrush = new SolidBrush(Color.Black);
                                Point MousePoint = new Point(System.Convert.ToInt32(obj["x"].ToString()), System.Convert.ToInt32(obj["y"].ToString()));
                                Rectangle rectangle = new Rectangle(MousePoint, new Size(2, 2));
                            }

                            ImageFormat imageFormat = ImageFormat.Bmp;

                            int total = sigPoints.Count();

                            // Receiving the signature points ends the wait.
                            SetTransactionStatus(true);
                            break;
                    }
                }
                catch (Exception ex)
                {
                    // The failure is logged without overwriting m_Response, and the wait is ended
                    // so the caller does not sit through the full timeout after a bad message.
                    HandleException(ex, false);
                    SetTransactionStatus(true);
                }
            }
        }

        /// <summary>
        /// Shortcut for operations that carry no message text: Connect, Close, Ping and Configure.
        /// </summary>
        private bool WebSocketOperation(string Operation)
        {
            return WebSocketOperation(Operation, string.Empty);
        }

        /// <summary>
        /// Dispatches on the operation name. Connect, Close and Send run through Task.Run and
        /// return at once, so true only means the work was queued: their results arrive through the
        /// event handlers, and exceptions thrown inside those tasks stay in the task and never
        /// reach the catch blocks here.
        /// </summary>
        private bool WebSocketOperation(string Operation, string Message)
        {
            SetSecurity();
            if (IsLoggingDetailed)
            {
                Log("WebSocketOperation(" + Operation + ", " + Message + ")");
            }
            try
            {
                if (Operation == "Connect")
                {
                    Task.Run(() =>
                    {
                        ws.Connect();
                    });
                }
                if (Operation == "Close")
                {
                    Task.Run(() =>
                    {
                        ws.Close(CloseStatusCode.Normal, "Normal");
                    });
                }
                if (Operation == "Send")
                {
                    Task.Run(() =>
                    {
                        ws.Send(Message);
                    });
                }
                // Ping is the only operation that reports a real result, taken from ws.IsAlive; it
                // returns before the UnsetSecurity call that the other paths reach below.
                if (Operation == "Ping")
                {
                    if (ws.IsAlive)
                    {
                        return true;
                    }
                    return false;
                }
                // Creates a new socket object and attaches its handlers; Configure is called only
                // from the constructor, so the handlers are attached once per instance.
                if (Operation == "Configure")
                {
                    ws = new WebSocketSharp.WebSocket(host);
                    // The socket is limited to TLS 1.2 and asks for deflate compression; library
                    // logging goes to a file under ProgramData and is limited to error level.
                    ws.SslConfiguration.EnabledSslProtocols = System.Security.Authentication.SslProtocols.Tls12;
                    ws.Compression = CompressionMethod.Deflate;
                    ws.Log.File = "C:\\ProgramData\\sc_cache\\FinancialProcessing.log";
                    ws.Log.Level = LogLevel.Error;
                    // A disconnect ends any outstanding wait, marks the connection as down and
                    // stops the keep-alive timer; it also overwrites m_sResponseText, so a close
                    // during a transaction replaces that transaction's text.
                    ws.OnClose += (sender, e) =>
                    {
                        m_sResponseText = string.Format("Disconnected with Web Socket Server {0}", host);
                        if (e.WasClean)
                        {
                            m_sResponseText += " [clean]";
                        }
                        else
                        {
                            m_sResponseText += " [not clean]";
                        }
                        Log(m_sResponseText);
                        SetTransactionStatus(true);
                        IsConnectedToTheWebSocketServer = false;
                        pingTimer.Enabled = false;
                    };
                    // A socket error is handled like a close: the connection is marked down, any
                    // wait ends and pinging stops, with the error text left in m_sResponseText.
                    ws.OnError += (sender, e) =>
                    {
                        m_sResponseText = string.Format("Error: {0}", e.Message);
                        Log(m_sResponseText);
                        IsConnectedToTheWebSocketServer = false;
                        SetTransactionStatus(true);
                        pingTimer.Enabled = false;
                    };
                    // The timer is paused while a message is handled so a keep-alive tick cannot
                    // run in the middle of it; binary frames and empty text frames are never
                    // passed to ProcessOnMessage.
                    ws.OnMessage += (sender, e) =>
                    {
                        pingTimer.Enabled = false;
                        if (e.IsText)
                        {
                            if (!string.IsNullOrWhiteSpace(e.Data))
                            {
                                ProcessOnMessage(e.Data);
                            }
                            else
                            {
                                Log("Empty message returned!");
                            }
                        }
                        pingTimer.Enabled = true;
                    };
                    // A successful open ends the wait in ConnectionOpen, marks the connection as
                    // up and starts the two-minute keep-alive pings.
                    ws.OnOpen += (sender, e) =>
                    {
                        m_sResponseText = string.Format("Connected to Web Socket Server {0} successfully ", host);
                        Log(m_sResponseText);
                        SetTransactionStatus(true);
                        IsConnectedToTheWebSocketServer = true;
                        pingTimer.Enabled = true;
                    };
                }
                // Every exit from this method, including both catch blocks, calls UnsetSecurity
                // after the SetSecurity at the top, except the early return of Ping.
                UnsetSecurity();
                return true;
            }
            catch (WebSocketException ex)
            {
                UnsetSecurity();
                Log("Encountered WebSocketException");
                Log(ex.ToString());

                return false;
            }
            catch (Exception ex)
            {
                UnsetSecurity();
                HandleException(ex, true);
                return false;
            }
        }

        /// <summary>
        /// Returns true when the socket is, or becomes, connected and answers a ping.
        /// IsProgramStart true skips the attempt to close the old connection before reconnecting;
        /// the method itself does not check it further.
        /// </summary>
        private bool ConnectionOpen(bool IsProgramStart)
        {
            bool ConnectionOpenRetVal = true;

            try
            {
                if (!IsConnectedToTheWebSocketServer)
                {
                    if (!IsConnectedToTheWebSocketServer && !IsProgramStart)
                    {
                        Log("Detected web socket connection problem.  Attempting to close and open the connection to the web socket server.");
                        ConnectionClose();
                    }
                    Log("Connecting to the web socket.");
                    // The flag is cleared before connecting so that the OnOpen, OnClose or OnError
                    // handler can end the short wait below.
                    SetTransactionStatus(false);
                    WebSocketOperation("Connect");
                    // Waits up to five polls of about one second each for a socket event.
                    VerifyDeviceIsDone(5);
                    // Still not done means no socket event arrived within the wait: the flag is
                    // forced back to true so later messages are ignored, and the caller gets a
                    // fixed error text.
                    if (!TransactionOnDeviceIsDone)
                    {
                        TransactionOnDeviceIsDone = true;
                        m_Response = ResponseType.Error;
                        m_sResponseText = "Failed to connect to the The First American SDK.  Please restart your computer.  If this problem persists, please call First American at (844) 898-0341.";
                        Log("Failed to connect to the The web socket server.");
                        ConnectionOpenRetVal = false;
                    }
                    else
                    {
                        // A socket event arrived, but OnError and OnClose also end the wait, so
                        // the pings decide the result: they return false at once when the
                        // connection flag was not set by OnOpen.
                        ConnectionOpenRetVal = PingWebSocket(true);
                    }
                }
                else
                {
                    Log("Already connected.");
                    // An existing connection is still checked with up to three pings before it is
                    // reported as usable.
                    ConnectionOpenRetVal = PingWebSocket(true);
                }
            }
            catch (Exception e)
            {
                HandleException(e, true);
                ConnectionOpenRetVal = false;
            }
            return ConnectionOpenRetVal;
        }

        /// <summary>
        /// Maps a brand string to CardType. An empty input falls back to the first digit of
        /// FirstFour: "4" Visa, "5" MasterCard, "3" American Express, "6" Discover; another first
        /// digit stays empty and ends as Unknown, and an empty FirstFour returns Unknown at once.
        /// </summary>
        private CardType GetCardType(string cardType)
        {
            Log("Original card type: " + cardType);
            if (string.IsNullOrEmpty(cardType))
            {
                if (!string.IsNullOrEmpty(m_creditCard.FirstFour))
                {
                    if (m_creditCard.FirstFour.Substring(0, 1) == "4" || m_creditCard.FirstFour.Substring(0, 1) == "5" || m_creditCard.FirstFour.Substring(0, 1) == "3" || m_creditCard.FirstFour.Substring(0, 1) == "6")
                    {
                        cardType = m_creditCard.FirstFour.Substring(0, 1);
                    }
                    Log("Card type: " + cardType + " (set value because it was empty)");
                }
                else
                {
                    return CardType.Unknown;
                }
            }
            // The name is upper-cased and the words DEBIT and CREDIT and all spaces are removed,
            // e.g. "Visa Debit" gives "VISA" and "American Express" gives "AMERICANEXPRESS",
            // before the switch compares it.
            cardType = cardType.ToUpper().Trim();
            cardType = cardType.Replace("DEBIT", string.Empty);
            cardType = cardType.Replace("CREDIT", string.Empty);
            cardType = cardType.Replace(" ", string.Empty);
            cardType = cardType.Trim();
            Log("Evaluated card type: " + cardType);
            switch (cardType)
            {
                case "VISA":
                case "VISA CREDIT":
                case "4":
                    Log("Returned Visa");
                    return CardType.Visa;
                case "MASTERCARD":
                case "MASTERCARD CREDIT":
                case "MASTER":
                case "5":
                    Log("Returned MasterCard");
                    return CardType.MasterCard;
                case "DISCOVER":
                case "DISCOVER CREDIT":
                case "6":
                    Log("Returned Discover");
                    return CardType.Discover;
                case "AMERICAN EXPRESS":
                case "AMERICAN EXPRESS CREDIT":
                case "AMEX":
                case "AMEX CREDIT":
                case "3":
                case "AMERICANEXPRESS":
                    Log("Returned American Express");
                    return CardType.AmericanExpress;
                // Any name not listed, for example a brand that is not one of the four above,
                // gives Unknown, which lets a later message or vault record set the type.
                default:
                    Log("Returned Unknown");
                    return CardType.Unknown;
            }
        }

        /// <summary>
        /// Maps a one-letter AVS code, after trimming and upper-casing: Y, D, M, F, X match both;
        /// A, B address; Z, P, T, W zip; S and E not supported; R and U unavailable; N, I, G no
        /// match; C error; anything else unavailable.
        /// </summary>
        private AvsResultType GetAvsResult(string avs)
        {
            Log("AVS Response: " + avs);
            avs = avs.ToUpper().Trim();
            switch (avs)
            {
                case "Y":
                case "D":
                case "M":
                case "F":
                case "X":
                    return AvsResultType.MatchBoth;
                case "A":
                case "B":
                    return AvsResultType.MatchAddr;
                case "Z":
                case "P":
                case "T":
                case "W":
                    return AvsResultType.MatchZip;
                case "S":
                    return AvsResultType.NotSupported;
                case "R":
                case "U":
                    return AvsResultType.Unavailable;
                case "N":
                case "I":
                case "G":
                    return AvsResultType.NoMatch;
                case "C":
                    return AvsResultType.Error;
                case "E":
                    return AvsResultType.NotSupported;
                default:
                    return AvsResultType.Unavailable;
            }
        }

        /// <summary>
        /// Accepts both spelled-out words and single letters after trimming and upper-casing; codes
        /// that are not listed give UnknownResponse rather than an error.
        /// </summary>
        private CvvResultType GetCvvResponse(string cvv)
        {
            Log("CVV Response: " + cvv);
            cvv = cvv.ToUpper().Trim();
            switch (cvv)
            {
                case "MATCH":
                case "M":
                    return CvvResultType.Match;
                case "NOMATCH":
                case "N":
                    return CvvResultType.Mismatch;
                case "NOTPROCESSED":
                case "P":
                case "U":
                    return CvvResultType.NotProcessed;
                case "MERCHANTINDNOCODEPRESENT":
                    return CvvResultType.NotPresent;
                case "SHOULDHAVEBEENPRESENT":
                case "S":
                    return CvvResultType.NotPresent;
                case "ISSUERNOTCERTIFIED":
                    return CvvResultType.NotCertified;
                case "INVALID":
                case "NORESPONSEFROMCARDASSOCIATION":
                    return CvvResultType.Error;
                case "NOTAPPLICABLE":
                    return CvvResultType.None;
                default:
                    return CvvResultType.UnknownResponse;
            }
        }

        /// <summary>
        /// Only the first word counts, so "APPROVED 123456" is read as "APPROVED". Device codes
        /// "1", "0", "3" and "2" share the switch with gateway words, PENDING counts as Approved,
        /// and any value that is not listed gives Cancelled.
        /// </summary>
        public ResponseType GetResponseType(string response)
        {
            Log("Response: " + response);
            response = response.ToUpper().Trim();
            if (response.Contains(" "))
            {
                response = response.Substring(0, response.IndexOf(' '));
            }
            switch (response)
            {
                case "1":
                case "APPROVE":
                case "APPROVED":
                case "PENDING":
                    return ResponseType.Approved;
                case "0":
                case "3":
                case "DECLINED":
                case "DECLINE":
                    return ResponseType.Declined;
                case "ERROR":
                case "2":
                    return ResponseType.Error;
                default:
                    return ResponseType.Cancelled;
            }
        }

        /// <summary>
        /// Stops the keep-alive timer first so a tick cannot ping during shutdown, cancels an
        /// outstanding device transaction, then closes and waits up to 20 seconds for the OnClose
        /// handler to end the wait.
        /// </summary>
        public void ConnectionClose()
        {
            Log("Close the web socket server connection.");
            pingTimer.Enabled = false;
            if (IsConnectedToTheWebSocketServer)
            {
                if (!TransactionOnDeviceIsDone)
                {
                    // SendCancelRequest waits up to ten seconds by itself before the close starts.
                    SendCancelRequest();
                }
                SetTransactionStatus(false);
                WebSocketOperation("Close");
                VerifyDeviceIsDone(20);
            }
            else
            {
                Log("Not connected to the web socket server.");
            }
        }

        /// <summary>
        /// Stores the check's routing and account numbers in a new ACH vault record keyed by a
        /// fresh GUID in "B" form, which is the braced form such as "{xxxxxxxx-...}". On success
        /// that key becomes PayerIdentifier for AchRequest; on failure PayerIdentifier ends empty.
        /// </summary>
        private void GenerateTokenAch()
        {
            SetSecurity();
            try
            {
                System.Guid VaultKey = Guid.NewGuid();

                Velsatro.Financial.Processing.FirstAmericanService.RestGWClient Client = GetClient();
                Log("Creating VaultCreateAchInput...");

                Log(Environment.NewLine +
                    "merchantKey=" + CredentialsGatewayId.ToString() + Environment.NewLine +
                    "processorId=" + CredentialsProcessorIdAch + Environment.NewLine +
                    "vaultKey=" + VaultKey.ToString("B") + Environment.NewLine +
                    "ownerName=" + m_creditCard.Name + Environment.NewLine +
                    "ownerStreet=" + m_creditCard.Address + Environment.NewLine +
                    "ownerZip=" + m_creditCard.Zip
                    );

                // Only Checking ("C") and Savings ("S") map to a letter; any other account type
                // sends an empty accountType.
                string AchAccountType = string.Empty;
                if (m_checks.m_AccountType == AccountType.Checking)
                {
                    AchAccountType = "C";
                }
                if (m_checks.m_AccountType == AccountType.Savings)
                {
                    AchAccountType = "S";
                }
                Log("About to setup VaultCreateAchInput");
                string ownerName = string.Empty, ownerStreet = string.Empty, ownerCity = string.Empty, ownerState = string.Empty, ownerZip = string.Empty;
                // The company name wins over the personal name; blank first and last names give "
                // ", which the whitespace test below turns into "Unknown".
                if (string.IsNullOrEmpty(m_checks.m_CompanyName))
                {
                    ownerName = m_checks.m_FirstName + " " + m_checks.m_LastName;
                }
                else
                {
                    ownerName = m_checks.m_CompanyName;
                }

                // Every owner field that is blank is sent as "Unknown", so an ACH record can be
                // created from routing and account numbers alone.
                if (string.IsNullOrWhiteSpace(ownerName))
                {
                    ownerName = "Unknown";
                }
                ownerStreet = m_checks.m_AddressStreet;
                if (string.IsNullOrWhiteSpace(ownerStreet))
                {
                    ownerStreet = "Unknown";
                }
                ownerCity = m_checks.m_AddressCity;
                if (string.IsNullOrWhiteSpace(ownerCity))
                {
                    ownerCity = "Unknown";
                }
                ownerState = m_checks.m_AddressState;
                if (string.IsNullOrWhiteSpace(ownerState))
                {
                    ownerState = "Unknown";
                }
                ownerZip = m_checks.m_AddressZip;
                if (string.IsNullOrWhiteSpace(ownerZip))
                {
                    ownerZip = "Unknown";
                }
                Velsatro.Financial.Processing.FirstAmericanService.VaultCreateAchInput VaultCreateAchInput = new Velsatro.Financial.Processing.FirstAmericanService.VaultCreateAchInput
                {
                    merchantKey = CredentialsGatewayId.ToString(),
                    processorId = CredentialsProcessorIdAch,
                    vaultKey = VaultKey.ToString("B"),
                    ownerName = ownerName,
                    ownerStreet = ownerStreet,
                    ownerCity = ownerCity,
                    ownerState = ownerState,
                    ownerZip = ownerZip,
                    aba = m_checks.m_RoutingNumber,
                    dda = m_checks.m_AccountNumber,
                    accountType = AchAccountType
                };
                Log("About to create the vault entry");
                SetSecurity();
                Velsatro.Financial.Processing.FirstAmericanService.VaultCreateAchResult Result = Client.CreateVaultAchRecord(VaultCreateAchInput);
                UnsetSecurity();
                // The response is preset to Error with empty text, and the success branch does not
                // change it; AchRequest's debit call sets the final result.
                m_Response = ResponseType.Error;
                m_sResponseText = string.Empty;
                if (Result.isSuccess)
                {
                    Log("Success");
                    // PayerIdentifier and the check's token both take the new braced GUID key.
                    PayerIdentifier = m_checks.PayerIdentifierToken = VaultKey.ToString("B");
                }
                else
                {
                    if (Result.isError)
                    {
                        // A failed create leaves PayerIdentifier empty, which is the signal
                        // AchRequest checks before it stops.
                        PayerIdentifier = m_creditCard.PayerIdentifierToken = string.Empty;
                        AddToResponseText("Error while generating the ACH vault key:");
                        foreach (string ErrorMessage in Result.errorMessages)
                        {
                            AddToResponseText(ErrorMessage);
                        }
                    }
                    if (Result.validationHasFailed)
                    {
                        PayerIdentifier = m_creditCard.PayerIdentifierToken = string.Empty;
                        AddToResponseText("Validation failure while generating the ACH vault key:");
                        foreach (Velsatro.Financial.Processing.FirstAmericanService.ValidationFailedMsg ErrorMessage in Result.validationFailures)
                        {
                            if (!string.IsNullOrEmpty(ErrorMessage.key))
                            {
                                AddToResponseText(ErrorMessage.key + ": " + ErrorMessage.message);
                            }
                            else if (!string.IsNullOrEmpty(ErrorMessage.message))
                            {
                                AddToResponseText(ErrorMessage.message);
                            }
                        }
                    }
                }
            }
            catch (Exception Exception)
            {
                PayerIdentifier = m_creditCard.PayerIdentifierToken = string.Empty;
                HandleException(Exception, true);
            }
        }

        /// <summary>
        /// Creates the ACH category for the given account class: Business gives "Corporate" with
        /// class code CCD, Personal gives "Personal" with PPD. Any other class sends empty strings.
        /// </summary>
        private void AchCategoriesAdd(AccountClass ac)
        {
            try
            {
                Velsatro.Financial.Processing.FirstAmericanService.RestGWClient Client = GetClient();
                Velsatro.Financial.Processing.FirstAmericanService.GatewayInput GatewayInput = new Velsatro.Financial.Processing.FirstAmericanService.GatewayInput();

                Log(Environment.NewLine +
                    "Creating AchDebitOrAchCreditVaultInput..." + Environment.NewLine +
                    "merchantKey=" + CredentialsGatewayId.ToString() + Environment.NewLine +
                    "&processorId=" + CredentialsProcessorIdAch + Environment.NewLine +
                    "&transactionAmount=" + Convert.ToString(Amount) + Environment.NewLine +
                    "&autoGenerateorderId=false" + Environment.NewLine +
                    "&vaultKey=" + PayerIdentifier + Environment.NewLine +
                    "&orderIdIsUnique=true" + Environment.NewLine +
                    "&orderId=" + OrderId.ToString());
                string achCategoryText = string.Empty;
                string achClassCode = string.Empty;
                string achEntry = string.Empty;

                if (ac == AccountClass.Business)
                {
                    achCategoryText = "Corporate";
                    achClassCode = "CCD";
                    achEntry = "CORPORATE";
                }
                if (ac == AccountClass.Personal)
                {
                    achCategoryText = "Personal";
                    achClassCode = "PPD";
                    achEntry = "PERSONAL";
                }

                Velsatro.Financial.Processing.FirstAmericanService.AchCreateCategoryInput AchCreateCategoryInput = new Velsatro.Financial.Processing.FirstAmericanService.AchCreateCategoryInput
                {
                    merchantKey = CredentialsGatewayId.ToString(),
                    processorId = CredentialsProcessorIdAch,
                    achCategoryText = achCategoryText,
                    achClassCode = achClassCode,
                    achEntry = achEntry
                };
                Log("Calling CreateAchCategory");
                SetSecurity();
                Velsatro.Financial.Processing.FirstAmericanService.AchCreateCategoryResult Result = Client.CreateAchCategory(AchCreateCategoryInput);
                UnsetSecurity();
                // Preset to Error with empty text; even a successful create leaves Error, and
                // AchRequest later replaces it with the debit result.
                m_Response = ResponseType.Error;
                m_sResponseText = string.Empty;
                if (Result.isSuccess)
                {
                    Log("Success");
                }
                else
                {
                    if (Result.isError)
                    {
                        Log("Is Error");
                        AddToResponseText("Error while creating the ACH category:");
                        foreach (string ErrorMessage in Result.errorMessages)
                        {
                            AddToResponseText(ErrorMessage);
                        }
                    }
                    if (Result.validationHasFailed)
                    {
                        Log("Validation Has Failed");
                        AddToResponseText("Validation failure while creating the ACH category:");
                        m_Response = ResponseType.Error;
                        foreach (Velsatro.Financial.Processing.FirstAmericanService.ValidationFailedMsg ErrorMessage in Result.validationFailures)
                        {
                            if (!string.IsNullOrEmpty(ErrorMessage.key))
                            {
                                AddToResponseText(ErrorMessage.key + ": " + ErrorMessage.message);
                            }
                            else if (!string.IsNullOrEmpty(ErrorMessage.message))
                            {
                                AddToResponseText(ErrorMessage.message);
                            }
                        }
                    }
                }
            }
            catch (Exception Exception)
            {
                // Failures are logged only, so AchRequest goes on to the debit even if a category
                // could not be created.
                HandleException(Exception, false);
            }
        }

        /// <summary>
        /// Lists the merchant's ACH categories and creates "Personal" and "Corporate" when missing;
        /// the names must match exactly, case included, the categoryText that AchRequest sends.
        /// </summary>
        private void AchCategoriesVerifyExistance()
        {
            try
            {
                Velsatro.Financial.Processing.FirstAmericanService.RestGWClient Client = GetClient();
                Velsatro.Financial.Processing.FirstAmericanService.GatewayInput GatewayInput = new Velsatro.Financial.Processing.FirstAmericanService.GatewayInput();

                Log(Environment.NewLine +
                    "Creating AchDebitOrAchCreditVaultInput..." + Environment.NewLine +
                    "merchantKey=" + CredentialsGatewayId.ToString() + Environment.NewLine +
                    "&processorId=" + CredentialsProcessorIdAch + Environment.NewLine +
                    "&transactionAmount=" + Convert.ToString(Amount) + Environment.NewLine +
                    "&autoGenerateorderId=false" + Environment.NewLine +
                    "&vaultKey=" + PayerIdentifier + Environment.NewLine +
                    "&orderIdIsUnique=true" + Environment.NewLine +
                    "&orderId=" + OrderId.ToString());

                Velsatro.Financial.Processing.FirstAmericanService.GatewayInput AchCategoryInput = new Velsatro.Financial.Processing.FirstAmericanService.GatewayInput
                {
                    merchantKey = CredentialsGatewayId.ToString(),
                    processorId = CredentialsProcessorIdAch
                };
                Log("Calling CreateAchDebitUsing1stPayVault");
                SetSecurity();
                Velsatro.Financial.Processing.FirstAmericanService.AchCategoryResult Result = Client.GetAchCategories(AchCategoryInput);
                UnsetSecurity();
                bool HasPersonal = false, HasCorp = false;
                m_Response = ResponseType.Error;
                m_sResponseText = string.Empty;
                if (Result.isSuccess)
                {
                    Log("Success");
                    // A success with several categories is scanned in full; duplicates do no harm,
                    // since only presence is recorded.
                    foreach (Velsatro.Financial.Processing.FirstAmericanService.AchCategory item in Result.data)
                    {
                        if (item.achCategoryText == "Personal")
                        {
                            HasPersonal = true;
                        }
                        if (item.achCategoryText == "Corporate")
                        {
                            HasCorp = true;
                        }
                    }
                    // Each missing category is added separately, so one failed add does not block
                    // the other.
                    if (!HasPersonal)
                    {
                        AchCategoriesAdd(AccountClass.Personal);
                    }
                    if (!HasCorp)
                    {
                        AchCategoriesAdd(AccountClass.Business);
                    }
                }
                else
                {
                    if (Result.isError)
                    {
                        Log("Is Error");
                        AddToResponseText("Error while gathering the ACH categories:");
                        foreach (string ErrorMessage in Result.errorMessages)
                        {
                            AddToResponseText(ErrorMessage);
                        }
                    }
                    if (Result.validationHasFailed)
                    {
                        Log("Validation Has Failed");
                        AddToResponseText("Validation failure while gathering the ACH categories:");
                        m_Response = ResponseType.Error;
                        foreach (Velsatro.Financial.Processing.FirstAmericanService.ValidationFailedMsg ErrorMessage in Result.validationFailures)
                        {
                            if (!string.IsNullOrEmpty(ErrorMessage.key))
                            {
                                AddToResponseText(ErrorMessage.key + ": " + ErrorMessage.message);
                            }
                            else if (!string.IsNullOrEmpty(ErrorMessage.message))
                            {
                                AddToResponseText(ErrorMessage.message);
                            }
                        }
                    }
                }
            }
            catch (Exception Exception)
            {
                // Non-fatal: the response is not overwritten, and AchRequest continues with the
                // vault key and debit.
                HandleException(Exception, false);
            }
        }

        /// <summary>
        /// Runs an ACH debit for Amount: it checks the amount, makes sure both categories exist,
        /// creates an ACH vault key when PayerIdentifier is empty, then debits through the vault
        /// with a category matching the check's account class.
        /// </summary>
        public override void AchRequest()
        {
            SetSecurity();
            if (!VerifyAmount())
            {
                UnsetSecurity();
                return;
            }
            try
            {
                // Category problems do not stop the debit; their text in m_sResponseText is
                // cleared by the debit call further down.
                AchCategoriesVerifyExistance();
                if (string.IsNullOrWhiteSpace(PayerIdentifier))
                {
                    // A new ACH vault record needs both the routing and the account number; an
                    // existing PayerIdentifier skips these checks and is used as the vault key
                    // directly.
                    if (string.IsNullOrWhiteSpace(m_checks.m_RoutingNumber))
                    {
                        m_Response = ResponseType.Error;
                        m_sResponseText = "You must supply the check's routing number.";
                        UnsetSecurity();
                        return;
                    }
                    if (string.IsNullOrWhiteSpace(m_checks.m_AccountNumber))
                    {
                        m_Response = ResponseType.Error;
                        m_sResponseText = "You must supply the check's account number.";
                        UnsetSecurity();
                        return;
                    }
                    // After GenerateTokenAch an empty PayerIdentifier means the failure text is
                    // already in m_sResponseText, so the method just returns.
                    GenerateTokenAch();
                    if (string.IsNullOrWhiteSpace(PayerIdentifier))
                    {
                        UnsetSecurity();
                        return;
                    }
                }

                Velsatro.Financial.Processing.FirstAmericanService.RestGWClient Client = GetClient();
                Velsatro.Financial.Processing.FirstAmericanService.GatewayInput GatewayInput = new Velsatro.Financial.Processing.FirstAmericanService.GatewayInput();

                // Business accounts debit under "Corporate" and every other class under
                // "Personal", the two names AchCategoriesVerifyExistance makes sure exist.
                string TransactionClassCode = string.Empty;
                if (m_checks.m_AccountClass == AccountClass.Business)
                {
                    TransactionClassCode = "Corporate";
                }
                else
                {
                    TransactionClassCode = "Personal";
                }

                Velsatro.Financial.Processing.FirstAmericanService.AchDebitOrAchCreditVaultInput AchDebitVaultInput;

                Log(Environment.NewLine +
                    "Creating AchDebitOrAchCreditVaultInput..." + Environment.NewLine +
                    "merchantKey=" + CredentialsGatewayId.ToString() + Environment.NewLine +
                    "&processorId=" + CredentialsProcessorIdAch + Environment.NewLine +
                    "&transactionAmount=" + Convert.ToString(Amount) + Environment.NewLine +
                    "&vaultKey=" + PayerIdentifier + Environment.NewLine +
                    "&categoryText=" + TransactionClassCode + Environment.NewLine +
                    "&autoGenerateorderId=false" + Environment.NewLine +
                    "&orderIdIsUnique=true" + Environment.NewLine +
                    "&orderId=" + OrderId.ToString());

                // The amount is sent in invariant culture, so 12.5 becomes "12.5" even on a
                // machine whose decimal separator is a comma; orderIdIsUnique is always true here.
                AchDebitVaultInput = new Velsatro.Financial.Processing.FirstAmericanService.AchDebitOrAchCreditVaultInput
                {
                    merchantKey = CredentialsGatewayId.ToString(),
                    processorId = CredentialsProcessorIdAch,
                    transactionAmount = Convert.ToString(Amount, CultureInfo.InvariantCulture),
                    vaultKey = PayerIdentifier,
                    categoryText = TransactionClassCode,
                    autoGenerateorderId = false,
                    orderIdIsUnique = true,
                    orderId = OrderId.ToString()
                };
                Log("Calling CreateAchDebitUsing1stPayVault");
                SetSecurity();
                Velsatro.Financial.Processing.FirstAmericanService.AchDebitResult Result = Client.CreateAchDebitUsing1stPayVault(AchDebitVaultInput);
                UnsetSecurity();
                m_Response = ResponseType.Error;
                m_sResponseText = string.Empty;
                if (Result.isSuccess)
                {
                    Log("Success");
                    // authResponse goes through GetResponseType; orderId must parse as Int32,
                    // otherwise Convert throws and the fatal handler replaces the response.
                    m_Response = GetResponseType(Result.data.authResponse);
                    OrderId = Convert.ToInt32(Result.data.orderId);
                    // The reference number becomes TransId, the key VoidTransactionRequest needs.
                    TransId = Result.data.referenceNumber;
                }
                else
                {
                    if (Result.isError)
                    {
                        Log("Is Error");
                        m_Response = ResponseType.Error;
                        AddToResponseText("Error while processing the ACH debit:");
                        foreach (string ErrorMessage in Result.errorMessages)
                        {
                            AddToResponseText(ErrorMessage);
                        }
                    }
                    if (Result.validationHasFailed)
                    {
                        Log("Validation Has Failed");
                        AddToResponseText("Validation failure while processing the ACH debit:");
                        m_Response = ResponseType.Error;
                        foreach (Velsatro.Financial.Processing.FirstAmericanService.ValidationFailedMsg ErrorMessage in Result.validationFailures)
                        {
                            if (!string.IsNullOrEmpty(ErrorMessage.key))
                            {
                                AddToResponseText(ErrorMessage.key + ": " + ErrorMessage.message);
                            }
                            else if (!string.IsNullOrEmpty(ErrorMessage.message))
                            {
                                AddToResponseText(ErrorMessage.message);
                            }
                        }
                    }
                }
                UnsetSecurity();
            }
            catch (Exception ex)
            {
                UnsetSecurity();
                HandleException(ex, true);
            }
        }

        /// <summary>
        /// True only for exactly 16 characters that are all digits: "1234567890123456" matches,
        /// "1234-5678-9012-3456" does not because of length, and the braced GUID vault keys made
        /// here never match.
        /// </summary>
        private bool IsDeviceToken(string Token)
        {
            int TokenDigits = 0;
            foreach (char chr in Token)
            {
                if (char.IsDigit(chr))
                {
                    TokenDigits++;
                }
            }
            if (TokenDigits == 16 && Token.Length == 16)
            {
                Log("Found 16 digit payer identifier.");
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// When PayerIdentifier is a 16-digit device value, GenerateToken stores it as a card token
        /// under a new vault key. If the value still has that form afterwards, the response is set
        /// to Error; callers do not check this, and the QueryVaultKey that follows decides whether
        /// they go on.
        /// </summary>
        private void CheckForDeviceToken()
        {
            Log("CheckForDeviceToken start");
            if (IsDeviceToken(PayerIdentifier))
            {
                Log("Found 16 digit payer identifier.  About to create a new vault...");
                GenerateToken();
                if (IsDeviceToken(PayerIdentifier))
                {
                    m_Response = ResponseType.Error;
                    m_sResponseText = "Error: This card on file is not valid.  Please use another card. [Generate new payer ID failed]";
                    Log(m_sResponseText);
                    return;
                }
                else
                {
                    Log("New vault was created.");
                }
            }
        }
        /// <summary>
        /// Returns the key to use: VaultKey itself when it is not a 16-digit value, the new
        /// PayerIdentifier after a successful regeneration, and an empty string when regeneration
        /// left a 16-digit value.
        /// </summary>
        private string CheckForDeviceToken(string VaultKey)
        {
            Log("CheckForDeviceToken(VaultKey) start");
            if (IsDeviceToken(VaultKey))
            {
                Log("Found 16 digit payer identifier.  About to create a new vault...");
                GenerateToken();
                if (IsDeviceToken(PayerIdentifier))
                {
                    m_Response = ResponseType.Error;
                    m_sResponseText = "Error: This card on file is not valid.  Please use another card. [Generate new payer ID failed]";
                    Log(m_sResponseText);
                }
                else
                {
                    Log("New vault was created.");
                    return PayerIdentifier;
                }
            }
            else
            {
                return VaultKey;
            }
            return string.Empty;
        }

        /// <summary>
        /// Charges Amount in one of two ways: through the card reader, waiting for the device's
        /// AuthorizationResponse, or by charging the vault entry named by PayerIdentifier through
        /// the gateway. Either way the outcome is left in the response fields.
        /// </summary>
        public override void SendSaleRequest()
        {
            try
            {
                Log("PayerIdentifier: " + PayerIdentifier);
                Log("PayerIdentifierToken:" + m_creditCard.PayerIdentifierToken);
                SetSecurity();
                if (IsLoggingDetailed)
                {
                    Log("SendSaleRequest start");
                }
                if (!VerifyAmount())
                {
                    UnsetSecurity();
                    return;
                }
                // Preset to Error so that any early return below reports a failure unless a later
                // step overwrites it.
                m_Response = ResponseType.Error;
                if (IsUsingDevice)
                {
                    // The attached flag is forced true so SendMessage will send; a TerminalStatus
                    // message saying the device is missing can still flip it.
                    IsDeviceAttached = true;
                    // PingWebSocket() is false when there is no connection or the ping fails, and
                    // only then does ConnectionOpen reconnect; if that fails too, its error text
                    // is already set. While another wait is pending the ping reports true without
                    // pinging.
                    if (!PingWebSocket() && !ConnectionOpen(false))
                    {
                        UnsetSecurity();
                        return;
                    }

                    SetTransactionStatus(false);
                    // Keyed entry limits the reader to "H" and asks for the card number; otherwise
                    // the default reader set and prompt are restored.
                    if (IsKeyed)
                    {
                        Readers = "H";
                        Prompt = "Please Enter Card Number";
                    }
                    else
                    {
                        Readers = "MSCH";
                        Prompt = "Please Tap, Insert or Swipe";
                    }
                    ClassSaleRequestAdditionalData additionalData = new ClassSaleRequestAdditionalData();
                    additionalData.mid = Merchant;
                    additionalData.tid = CredentialsTerminalId;
                    additionalData.bankId = CredentialsBankId;
                    additionalData.cashBack = string.Empty;
                    // The order id doubles as the device's transId, so it should be set before
                    // calling.
                    additionalData.transId = OrderId.ToString();
                    additionalData.stin = string.Empty;
                    ClassSaleRequest jsr = new ClassSaleRequest();
                    jsr.Request = "EnableCardReader";
                    jsr.readers = Readers;
                    jsr.prompt = Prompt;
                    jsr.transactionType = "SALE";
                    jsr.transactionSuperType = "Credit";
                    // Two decimals in invariant culture: 5 becomes "5.00", 0.5 "0.50" and 1234.5
                    // "1234.50", with no thousands separator.
                    jsr.amount = Amount.ToString("#0.00", CultureInfo.InvariantCulture);
                    jsr.ManualMode = "0";
                    jsr.SigFlag = "1";
                    jsr.accountId = string.Empty;
                    // V, M, D and A are all sent as "1" here, while ClassSaleRequest's own
                    // defaults set D and A to "0".
                    jsr.V = "1";
                    jsr.M = "1";
                    jsr.D = "1";
                    jsr.A = "1";
                    jsr.AdditionalData = additionalData;
                    // FormatJson turns AdditionalData into an array of one-key objects;
                    // SendMessage then waits up to 300 seconds, so by the time it returns
                    // ProcessOnMessage has normally filled the response fields.
                    SendMessage(FormatJson(JsonConvert.SerializeObject(jsr, Formatting.None)));
                }
                else
                {
                    if (IsLoggingDetailed)
                    {
                        Log("Is not using device");
                    }

                    Log("About to create a sale request.");
                    // Without a payer identifier there is nothing to charge, so the vault path
                    // stops with an error.
                    if (string.IsNullOrWhiteSpace(PayerIdentifier))
                    {
                        m_Response = ResponseType.Error;
                        m_sResponseText = "Error: This card on file is not valid.  Please use another card. [Empty payer identifier]";
                        Log(m_sResponseText);
                        return;
                    }
                    // A 16-digit device value is replaced by a real vault key before the query
                    // below.
                    CheckForDeviceToken();

                    // The query confirms the key holds a card and copies the stored name, zip and
                    // street onto the card, so those values are what the sale sends as owner
                    // fields.
                    QueryVaultKey(PayerIdentifier);

                    if (!QueryVaultKeyResult)
                    {
                        m_Response = ResponseType.Error;
                        m_sResponseText = "Error: This card on file is not valid.  Please use another card. [Query payer ID failed]";
                        Log(m_sResponseText);
                        return;
                    }

                    Velsatro.Financial.Processing.FirstAmericanService.RestGWClient Client = GetClient();

                    if (IsLoggingDetailed)
                    {
                        Log("About to create GatewayInput");
                    }

                    Velsatro.Financial.Processing.FirstAmericanService.GatewayInput GatewayInput = new Velsatro.Financial.Processing.FirstAmericanService.GatewayInput();
                    Log(Environment.NewLine + "Creating SaleInputUsingVault..." + Environment.NewLine +
                        "merchantKey=" + CredentialsGatewayId.ToString() + Environment.NewLine +
                        "processorId=" + CredentialsProcessorId + Environment.NewLine +
                        "vaultKey=" + PayerIdentifier + Environment.NewLine +
                        "transactionAmount=" + Convert.ToString(Amount) + Environment.NewLine +
                        "cVV=" + (string.IsNullOrEmpty(m_creditCard.CVV2) ? string.Empty : "***") + Environment.NewLine +
                        "ownerName=" + m_creditCard.Name + Environment.NewLine +
                        "ownerStreet=" + m_creditCard.Address + Environment.NewLine +
                        "ownerStreet2=" + Environment.NewLine +
                        "ownerCity=" + Environment.NewLine +
                        "ownerState=" + Environment.NewLine +
                        "ownerCountry=" + Environment.NewLine +
                        "ownerEmail=" + Environment.NewLine +
                        "ownerPhone=" + Environment.NewLine +
                        "ownerZip=" + m_creditCard.Zip + Environment.NewLine +
                        "preventPartial=true" + Environment.NewLine +
                        "orderIdIsUnique=true" + Environment.NewLine +
                        "orderId=" + OrderId.ToString());

                    Velsatro.Financial.Processing.FirstAmericanService.SaleInputUsingVault SaleVaultInput = new Velsatro.Financial.Processing.FirstAmericanService.SaleInputUsingVault();

                    SaleVaultInput.merchantKey = CredentialsGatewayId.ToString();
                    SaleVaultInput.processorId = CredentialsProcessorId;
                    SaleVaultInput.vaultKey = PayerIdentifier;
                    // Invariant culture keeps the amount's decimal point a dot whatever the
                    // machine's locale.
                    SaleVaultInput.transactionAmount = Convert.ToString(Amount, CultureInfo.InvariantCulture);
                    // The CVV2 goes to the gateway as it is, while the log line above shows only
                    // "***" or nothing.
                    SaleVaultInput.cVV = m_creditCard.CVV2;
                    SaleVaultInput.ownerName = m_creditCard.Name;
                    SaleVaultInput.ownerStreet = m_creditCard.Address;
                    SaleVaultInput.ownerStreet2 = string.Empty;
                    SaleVaultInput.ownerCity = string.Empty;
                    SaleVaultInput.ownerState = string.Empty;
                    SaleVaultInput.ownerCountry = string.Empty;
                    SaleVaultInput.ownerEmail = string.Empty;
                    SaleVaultInput.ownerPhone = string.Empty;
                    SaleVaultInput.ownerZip = m_creditCard.Zip;
                    SaleVaultInput.preventPartial = true;
                    SaleVaultInput.orderIdIsUnique = true;
                    SaleVaultInput.orderId = OrderId.ToString();
                    // bRecurringCharge switches the recurring field between "custom" and an empty
                    // string.
                    SaleVaultInput.recurring = bRecurringCharge ? "custom" : "";

                    Log("Calling CreateSaleUsing1stPayVault");
                    SetSecurity();
                    Velsatro.Financial.Processing.FirstAmericanService.SaleResult Result = Client.CreateSaleUsing1stPayVault(SaleVaultInput);
                    UnsetSecurity();
                    // Preset again because the QueryVaultKey call above may have left Approved.
                    m_Response = ResponseType.Error;
                    m_sResponseText = string.Empty;
                    if (Result.isSuccess)
                    {
                        Log("Success");
                        // QueryVaultKey overwrites m_Response and m_sResponseText, so it runs
                        // before the sale result is copied into them below.
                        QueryVaultKey(PayerIdentifier);

                        Log("authResponse: " + Result.data.authResponse);
                        m_Response = GetResponseType(Result.data.authResponse);
                        m_sResponseText = Result.data.authResponse;

                        Log("authCode: " + Result.data.authCode);
                        m_sApprovalCode = Result.data.authCode;

                        Log("avsResponse: " + Result.data.avsResponse);
                        m_AvsResult = GetAvsResult(Result.data.avsResponse);

                        Log("cvv2Response: " + Result.data.cvv2Response);
                        m_CvvResponse = GetCvvResponse(Result.data.cvv2Response);

                        Log("last4: " + Result.data.last4);
                        m_creditCard.LastFour = SecurePrimaryAccountNumber = Result.data.last4;

                        Log("maskedPan: " + Result.data.maskedPan);
                        m_creditCard.Account = Result.data.maskedPan;
                        // The masked number's first four characters become FirstFour, e.g.
                        // "411111******1111" gives "4111"; a number shorter than four characters
                        // leaves FirstFour unchanged.
                        if (!string.IsNullOrEmpty(Result.data.maskedPan) && Result.data.maskedPan.Length >= 4)
                        {
                            m_creditCard.FirstFour = Result.data.maskedPan.Substring(0, 4);
                        }

                        Log("orderId: " + Result.data.orderId);
                        // orderId must parse as Int32, otherwise Convert throws and the fatal
                        // handler turns an approved sale into a generic error.
                        OrderId = Convert.ToInt32(Result.data.orderId);

                        Log("referenceNumber: " + Result.data.referenceNumber);
                        TransId = Result.data.referenceNumber;

                        Log("originalFullAmount: " + Result.data.originalFullAmount);
                        // Amount is replaced by the gateway's originalFullAmount.
                        Amount = Convert.ToDecimal(Result.data.originalFullAmount);
                    }
                    else
                    {
                        // Error messages and validation failures are not exclusive; both blocks
                        // can add lines to the text.
                        if (Result.isError)
                        {
                            Log("Is Error");
                            AddToResponseText("Error while charging the tokenized credit card:");
                            m_Response = ResponseType.Error;
                            foreach (string ErrorMessage in Result.errorMessages)
                            {
                                AddToResponseText(ErrorMessage);
                            }
                        }
                        if (Result.validationHasFailed)
                        {
                            Log("Validation Has Failed");
                            AddToResponseText("Validation failure while charging the tokenized credit card:");
                            m_Response = ResponseType.Error;
                            foreach (Velsatro.Financial.Processing.FirstAmericanService.ValidationFailedMsg ErrorMessage in Result.validationFailures)
                            {
                                if (!string.IsNullOrEmpty(ErrorMessage.key))
                                {
                                    AddToResponseText(ErrorMessage.key + ": " + ErrorMessage.message);
                                }
                                else if (!string.IsNullOrEmpty(ErrorMessage.message))
                                {
                                    AddToResponseText(ErrorMessage.message);
                                }
                            }
                        }
                    }

                    Log("SendSaleRequest done");
                    UnsetSecurity();
                }

                UnsetSecurity();
            }
            catch (Exception ex)
            {
                UnsetSecurity();
                HandleException(ex, true);
            }
        }

        /// <summary>
        /// Appends one line to m_sResponseText, trimming around it: starting from "", adding "Error
        /// while..." and then "msg1" gives "Error while..." and "msg1" on two lines. Blank messages
        /// are logged but not added.
        /// </summary>
        private void AddToResponseText(string Message)
        {
            Log(Message);
            if (!string.IsNullOrWhiteSpace(m_sResponseText))
            {
                m_sResponseText = m_sResponseText.Trim();
            }
            if (!string.IsNullOrWhiteSpace(Message))
            {
                if (!string.IsNullOrWhiteSpace(m_sResponseText))
                {
                    m_sResponseText += Environment.NewLine;
                }
                m_sResponseText += Message;
            }
            if (!string.IsNullOrWhiteSpace(m_sResponseText))
            {
                m_sResponseText = m_sResponseText.Trim();
            }
        }

        /// <summary>
        /// Voids the gateway transaction named by TransId; with IsUsingDevice true nothing is sent
        /// and the response fields stay as they were.
        /// </summary>
        public override void VoidTransactionRequest()
        {
            try
            {
                SetSecurity();
                Log("Void started.");
                if (!IsUsingDevice)
                {
                    try
                    {
                        // TransId is set by a successful sale, auth or ACH debit, or by
                        // reference_number in a device response; without it the void is refused.
                        if (string.IsNullOrWhiteSpace(TransId))
                        {
                            m_Response = ResponseType.Error;
                            m_sResponseText = "Error: The transaction ID was not set.";
                            Log("Error: The transaction ID was not set, so the void was not processed.");
                            UnsetSecurity();
                            return;
                        }
                        Log("TransId: " + TransId);
                        Velsatro.Financial.Processing.FirstAmericanService.RestGWClient Client = GetClient();
                        Velsatro.Financial.Processing.FirstAmericanService.VoidInput VoidInput = new Velsatro.Financial.Processing.FirstAmericanService.VoidInput();
                        VoidInput.merchantKey = CredentialsGatewayId.ToString();
                        VoidInput.processorId = CredentialsProcessorId;
                        VoidInput.refNumber = TransId;
                        SetSecurity();
                        Velsatro.Financial.Processing.FirstAmericanService.VoidResult Result = Client.PerformVoid(VoidInput);
                        UnsetSecurity();
                        m_Response = ResponseType.Error;
                        m_sResponseText = string.Empty;
                        if (Result.isSuccess)
                        {
                            Log("Void: Success");
                            m_Response = GetResponseType(Result.data.authResponse);
                            // A successful void stores the void's reference number in
                            // m_sApprovalCode, replacing the original approval code.
                            m_sApprovalCode = Result.data.referenceNumber;
                        }
                        else
                        {
                            if (Result.isError)
                            {
                                Log("Void: Error");
                                m_Response = ResponseType.Error;
                                AddToResponseText("Error while processing the void:");
                                foreach (string ErrorMessage in Result.errorMessages)
                                {
                                    AddToResponseText(ErrorMessage);
                                }
                            }
                            if (Result.validationHasFailed)
                            {
                                Log("Void: Validation failure");
                                AddToResponseText("Validation failure while processing the void:");
                                m_Response = ResponseType.Error;
                                foreach (Velsatro.Financial.Processing.FirstAmericanService.ValidationFailedMsg ErrorMessage in Result.validationFailures)
                                {
                                    if (!string.IsNullOrEmpty(ErrorMessage.key))
                                    {
                                        AddToResponseText(ErrorMessage.key + ": " + ErrorMessage.message);
                                    }
                                    else if (!string.IsNullOrEmpty(ErrorMessage.message))
                                    {
                                        AddToResponseText(ErrorMessage.message);
                                    }
                                }
                            }
                        }
                        UnsetSecurity();
                        Log("Void end.");
                    }
                    catch (Exception e)
                    {
                        UnsetSecurity();
                        HandleException(e, true);
                    }
                }
                UnsetSecurity();
            }
            catch (Exception ex)
            {
                UnsetSecurity();
                HandleException(ex, true);
            }
        }

        /// <summary>
        /// Asks the device for its status with a two-second wait. The attached flag is cleared
        /// first and only a TerminalStatus message sets it again, which is why SendMessage is told
        /// to ignore the flag for this request.
        /// </summary>
        public void SendStatusRequest()
        {

            IsDeviceAttached = false;
            IsGetStatusRequest = true;
            SetTransactionStatus(false);
            ClassGetStatusRequest jsr = new ClassGetStatusRequest();
            // FormatJson leaves the text unchanged because it contains "GetStatus".
            SendMessage(FormatJson(JsonConvert.SerializeObject(jsr, Formatting.None)), 2, true);
        }

        /// <summary>
        /// Sends TransCancel and waits up to ten seconds. Afterwards the response is set to
        /// Cancelled whether or not the device answered, and an exception is only logged.
        /// </summary>
        public void SendCancelRequest()
        {
            try
            {
                Log("About to send the cancel request...");
                IsDeviceAttached = true;
                SetTransactionStatus(false);
                ClassTransCancelRequest jsr = new ClassTransCancelRequest();
                // The cancel text is sent without FormatJson because it has no nested object to
                // reshape.
                SendMessage(JsonConvert.SerializeObject(jsr, Formatting.None), 10);
                m_Response = ResponseType.Cancelled;
                m_sResponseText = "Cancel request was sent to the device.";
                Log("Finished sending the cancel request.");
            }
            catch (Exception ex)
            {
                HandleException(ex, false);
            }
        }

        /// <summary>
        /// Reads the hosted page's returned QueryString by hand. It removes braces and a leading
        /// "?", adds a trailing "&amp;" so the last pair is flushed, then walks the characters,
        /// switching between key and value at each "&amp;" and "=".
        /// </summary>
        public override void ProcessResponse()
        {
            try
            {
                SetSecurity();
                if (!string.IsNullOrEmpty(QueryString))
                {
                    Log("Query string is not null");
                    Log("QueryString: " + QueryString);
                    QueryString = QueryString.Replace("{", "").Replace("}", "");
                    if (QueryString.Length > 0 && QueryString.Substring(0, 1) == "?")
                    {
                        QueryString = QueryString.Substring(1);
                    }
                    if (!QueryString.EndsWith("&"))
                    {
                        QueryString = QueryString + "&";
                    }
                    string key = "";
                    string value = "";
                    char dir = '&';
                    ResponseType TransStatus = ResponseType.Error;
                    string Details = string.Empty;
                    string Order = string.Empty;
                    string PayerIdentifierResponse = string.Empty;
                    string Approval = string.Empty;
                    // Trace for "?Status=Approved&Details=OK&Approval=123": the cleaned text ends
                    // with "&", giving Status Approved, Details "OK" and Approval "123". A further
                    // "=" inside a value is dropped, so "Token=ab==" yields "ab".
                    foreach (char chr in QueryString)
                    {
                        if (chr == '&' || chr == '=')
                        {
                            dir = chr;
                            // A pair is used only at its closing "&" and only when both key and
                            // value are non-empty; the literal value "null" is ignored for every
                            // key below.
                            if (chr == '&' && !string.IsNullOrEmpty(key) && !string.IsNullOrEmpty(value))
                            {
                                Log("Key: " + key);
                                Log("Value: " + value);
                                if (key == "Order" && !string.IsNullOrEmpty(value) && value != "null")
                                {
                                    // A non-numeric Order throws, which the non-fatal catch only
                                    // logs, so the pairs that follow are never read.
                                    OrderId = Convert.ToInt32(value);
                                }
                                if (key == "Status" && !string.IsNullOrEmpty(value) && value != "null")
                                {
                                    // Only the exact text "Approved" is an approval; any other
                                    // Status value is a decline, and a missing Status leaves
                                    // Error.
                                    if (value == "Approved")
                                    {
                                        TransStatus = ResponseType.Approved;
                                    }
                                    else
                                    {
                                        TransStatus = ResponseType.Declined;
                                    }
                                }
                                if (key == "Details" && !string.IsNullOrEmpty(value) && value != "null")
                                {
                                    Details = value;
                                }
                                if (key == "Token" && !string.IsNullOrEmpty(value) && value != "null")
                                {
                                    // The token is URL-decoded and queried at once;
                                    // QueryVaultKey's changes to m_Response and m_sResponseText
                                    // are overwritten after the loop.
                                    value = HttpUtility.UrlDecode(value);
                                    Log("Value after URL decode: " + value);
                                    PayerIdentifier = m_creditCard.PayerIdentifierToken = value;
                                    PayerIdentifierResponse = value;
                                    QueryVaultKey(PayerIdentifier);
                                }
                                if (key == "Approval" && !string.IsNullOrEmpty(value) && value != "null")
                                {
                                    Approval = value;
                                }
                            }
                            if (chr == '&')
                            {
                                key = value = string.Empty;
                            }
                            continue;
                        }
                        if (dir == '&')
                        {
                            key += chr;
                        }
                        if (dir == '=')
                        {
                            value += chr;
                        }
                    }
                    // PayerIdentifier is replaced with the parsed token, or with empty when the
                    // string had none, so a reply without Token clears an earlier payer id.
                    PayerIdentifier = m_creditCard.PayerIdentifierToken = PayerIdentifierResponse;
                    m_sResponseText = Details;
                    m_sApprovalCode = Approval;
                    m_Response = TransStatus;
                    if (!string.IsNullOrWhiteSpace(Order))
                    {
                        OrderId = Convert.ToInt32(Order);
                    }
                }
                UnsetSecurity();
            }
            catch (Exception ex)
            {
                UnsetSecurity();
                HandleException(ex, false);
            }
        }

        /// <summary>
        /// Builds the hosted payment URL from the parameters, which hide the class's own Amount and
        /// OrderId. It returns "" when the amount is not positive, a processor, transaction-center
        /// or gateway id is missing, or OrderId is not positive; UrlHostedPage keeps the partial
        /// text in those cases.
        /// </summary>
        public string GetHostedUrl(bool IsAuthOnlyRequest, decimal Amount, int OrderId, string UrlAfterHostedPage, bool IsVaultOnlyRequest)
        {
            UrlHostedPage = "https://ehp.hostedpayments.example/?";
            if (Amount > decimal.Zero)
            {
                UrlHostedPage += "&a=";
                // Only the digits of the two-decimal text are kept, so 12.5 becomes "12.50" and
                // then "1250", and a locale's comma separator drops out as well.
                foreach (char chr in Amount.ToString("0.00"))
                {
                    if (char.IsDigit(chr))
                    {
                        UrlHostedPage += chr.ToString();
                    }
                }
            }
            else
            {
                return string.Empty;
            }
            if (!string.IsNullOrWhiteSpace(CredentialsProcessorId))
            {
                UrlHostedPage += "&c1=" + CredentialsProcessorId;
            }
            else
            {
                return string.Empty;
            }
            if (!string.IsNullOrWhiteSpace(CredentialsTransactionCenterId))
            {
                UrlHostedPage += "&c2=" + CredentialsTransactionCenterId;
            }
            else
            {
                return string.Empty;
            }
            if (CredentialsGatewayId != Guid.Empty)
            {
                UrlHostedPage += "&c3=" + CredentialsGatewayId;
            }
            else
            {
                return string.Empty;
            }
            UrlHostedPage += "&k=YOUR_HOSTED_PAGE_KEY";
            if (OrderId > 0)
            {
                UrlHostedPage += "&o=" + OrderId.ToString();
            }
            else
            {
                return string.Empty;
            }
            if (!string.IsNullOrWhiteSpace(UrlAfterHostedPage))
            {
                // The return URL is URL-encoded so its own "?" and "&" do not split the hosted
                // page's query.
                UrlHostedPage += "&r=" + HttpUtility.UrlEncode(UrlAfterHostedPage);
            }
            // Vault-only wins over auth-only, and a plain sale is the default: t=v, t=a or t=s.
            if (IsVaultOnlyRequest)
            {
                UrlHostedPage += "&t=v";
            }
            else if (IsAuthOnlyRequest)
            {
                UrlHostedPage += "&t=a";
            }
            else
            {
                UrlHostedPage += "&t=s";
            }
            return UrlHostedPage;
        }

        /// <summary>
        /// Looks up the cards stored under VaultKey. With at least one card it copies the details
        /// onto m_creditCard, sets Approved and QueryVaultKeyResult true; with none, or on failure,
        /// it clears PayerIdentifier and the card token and sets Error.
        /// </summary>
        public void QueryVaultKey(string VaultKey)
        {
            try
            {
                Log("QueryVaultKey Start");
                Log("VaultKey: " + VaultKey);
                Log("PayerIdentifier:" + PayerIdentifier);
                Log("PayerIdentifierToken:" + m_creditCard.PayerIdentifierToken);
                // A blank key is refused before any gateway call, leaving PayerIdentifier
                // untouched.
                if (string.IsNullOrWhiteSpace(VaultKey))
                {
                    m_Response = ResponseType.Error;
                    m_sResponseText = "You must supply a vault key.";
                    return;
                }
                string KeyTest = VaultKey;
                // A 16-digit value is first turned into a vault entry; GenerateToken then calls
                // QueryVaultKey again with the new braced key, which is not 16 digits, so the
                // nesting stops at one level.
                if (IsDeviceToken(KeyTest))
                {
                    CheckForDeviceToken(KeyTest);
                    if (string.IsNullOrWhiteSpace(PayerIdentifier))
                    {
                        m_Response = ResponseType.Error;
                        m_sResponseText = "You must supply a vault key.";
                        return;
                    }
                    VaultKey = PayerIdentifier;
                }
                else
                {
                    // Any other key is adopted as PayerIdentifier and card token before the
                    // gateway confirms it; a failed query clears them again.
                    PayerIdentifier = m_creditCard.PayerIdentifierToken = KeyTest;
                    VaultKey = PayerIdentifier;
                }
                Velsatro.Financial.Processing.FirstAmericanService.RestGWClient Client = GetClient();
                Log(Environment.NewLine +
                    "merchantKey = " + CredentialsGatewayId.ToString() + Environment.NewLine +
                    "processorId  = " + CredentialsProcessorId + Environment.NewLine +
                    "queryDefault = true" + Environment.NewLine +
                    "queryVaultKey = " + VaultKey + Environment.NewLine);
                Velsatro.Financial.Processing.FirstAmericanService.VaultQueryForCreditCardInput QueryInput = new Velsatro.Financial.Processing.FirstAmericanService.VaultQueryForCreditCardInput
                {
                    merchantKey = CredentialsGatewayId.ToString(),
                    processorId = CredentialsProcessorId,
                    queryDefault = true,
                    queryVaultKey = VaultKey
                };
                SetSecurity();
                Velsatro.Financial.Processing.FirstAmericanService.VaultQueryForCreditCardResult Result = Client.QueryVaultForCreditCardRecords(QueryInput);
                UnsetSecurity();
                // Preset to Error so that a result which is neither success nor an error leaves a
                // failure.
                m_Response = ResponseType.Error;
                m_sResponseText = string.Empty;
                if (Result.isSuccess)
                {
                    if (Result.data.creditCardRecords.Count() > 0)
                    {
                        PayerIdentifier = m_creditCard.PayerIdentifierToken = VaultKey;

                        Log("Success");
                        m_Response = ResponseType.Approved;
                        // Every returned record writes into the same card fields, so with several
                        // records the last one's values remain.
                        foreach (Velsatro.Financial.Processing.FirstAmericanService.VaultQueryForCreditCardResultDataCreditCard Record in Result.data.creditCardRecords)
                        {
                            // Information is built for the log only; none of it is returned or
                            // stored.
                            string Information = Environment.NewLine;
                            Information += "Vault card information..." + Environment.NewLine;
                            if (Record.cardExpMM != null)
                            {
                                Information += "cardExpMM: " + Record.cardExpMM + Environment.NewLine;
                            }
                            else
                            {
                                Information += "cardExpMM has no value" + Environment.NewLine;
                            }
                            if (Record.cardExpYY != null)
                            {
                                Information += "cardExpYY: " + Record.cardExpYY + Environment.NewLine;
                            }
                            else
                            {
                                Information += "cardExpYY has no value" + Environment.NewLine;
                            }
                            if (Record.cardNoFirst6 != null)
                            {
                                Information += "cardNoFirst6: " + Record.cardNoFirst6 + Environment.NewLine;
                            }
                            else
                            {
                                Information += "cardNoFirst6 has no value" + Environment.NewLine;
                            }
                            if (Record.cardNoLast4 != null)
                            {
                                Information += "cardNoLast4: " + Record.cardNoLast4 + Environment.NewLine;
                            }
                            else
                            {
                                Information += "cardNoLast4 has no value" + Environment.NewLine;
                            }
                            if (Record.cardType != null)
                            {
                                Information += "cardType: " + Record.cardType + Environment.NewLine;
                            }
                            else
                            {
                                Information += "cardType has no value" + Environment.NewLine;
                            }
                            if (Record.city != null)
                            {
                                Information += "city: " + Record.city + Environment.NewLine;
                            }
                            else
                            {
                                Information += "city has no value" + Environment.NewLine;
                            }
                            if (Record.country != null)
                            {
                                Information += "country: " + Record.country + Environment.NewLine;
                            }
                            else
                            {
                                Information += "country has no value" + Environment.NewLine;
                            }
                            if (Record.email != null)
                            {
                                Information += "email: " + Record.email + Environment.NewLine;
                            }
                            else
                            {
                                Information += "email has no value" + Environment.NewLine;
                            }
                            Information += "id: " + Record.id.ToString() + Environment.NewLine;
                            if (Record.isDefault == true)
                            {
                                Information += "isDefault is true" + Environment.NewLine;
                            }
                            else
                            {
                                Information += "isDefault is false" + Environment.NewLine;
                            }
                            if (Record.name != null)
                            {
                                Information += "name: " + Record.name + Environment.NewLine;
                            }
                            else
                            {
                                Information += "name has no value" + Environment.NewLine;
                            }
                            if (Record.phone != null)
                            {
                                Information += "phone: " + Record.phone + Environment.NewLine;
                            }
                            else
                            {
                                Information += "phone has no value" + Environment.NewLine;
                            }
                            if (Record.sortOrder != null)
                            {
                                Information += "sortOrder: " + Record.sortOrder + Environment.NewLine;
                            }
                            else
                            {
                                Information += "sortOrder has no value" + Environment.NewLine;
                            }
                            if (Record.state != null)
                            {
                                Information += "state: " + Record.state + Environment.NewLine;
                            }
                            else
                            {
                                Information += "state has no value" + Environment.NewLine;
                            }
                            if (Record.status != null)
                            {
                                Information += "status: " + Record.status + Environment.NewLine;
                            }
                            else
                            {
                                Information += "status has no value" + Environment.NewLine;
                            }
                            if (Record.street != null)
                            {
                                Information += "street: " + Record.street + Environment.NewLine;
                            }
                            else
                            {
                                Information += "street has no value" + Environment.NewLine;
                            }
                            if (Record.street2 != null)
                            {
                                Information += "street2: " + Record.street2 + Environment.NewLine;
                            }
                            else
                            {
                                Information += "street2 has no value" + Environment.NewLine;
                            }
                            if (Record.token != null)
                            {
                                Information += "token: " + Record.token + Environment.NewLine;
                            }
                            else
                            {
                                Information += "token has no value" + Environment.NewLine;
                            }
                            if (Record.updatedBy != null)
                            {
                                Information += "updatedBy: " + Record.updatedBy + Environment.NewLine;
                            }
                            else
                            {
                                Information += "updatedBy has no value" + Environment.NewLine;
                            }
                            if (Record.updatedOn != null)
                            {
                                Information += "updatedOn: " + Record.updatedOn + Environment.NewLine;
                            }
                            else
                            {
                                Information += "updatedOn has no value" + Environment.NewLine;
                            }
                            if (Record.userDef1 != null)
                            {
                                Information += "userDef1: " + Record.userDef1 + Environment.NewLine;
                            }
                            else
                            {
                                Information += "userDef1 has no value" + Environment.NewLine;
                            }
                            if (Record.userDef2 != null)
                            {
                                Information += "userDef2: " + Record.userDef2 + Environment.NewLine;
                            }
                            else
                            {
                                Information += "userDef2 has no value" + Environment.NewLine;
                            }
                            if (Record.userDef3 != null)
                            {
                                Information += "userDef3: " + Record.userDef3 + Environment.NewLine;
                            }
                            else
                            {
                                Information += "userDef3 has no value" + Environment.NewLine;
                            }
                            if (Record.vaultKey != null)
                            {
                                Information += "vaultKey: " + Record.vaultKey + Environment.NewLine;
                            }
                            else
                            {
                                Information += "vaultKey has no value" + Environment.NewLine;
                            }
                            if (Record.zip != null)
                            {
                                Information += "zip: " + Record.zip + Environment.NewLine;
                            }
                            else
                            {
                                Information += "zip has no value" + Environment.NewLine;
                            }
                            if (!string.IsNullOrEmpty(Record.cardNoFirst6))
                            {

                                // A fully masked "******" clears FirstFour, so GetCardType's
                                // empty-name fallback gives Unknown instead of reading a "*";
                                // other values store all six characters.
                                if (Record.cardNoFirst6 == "******")
                                {
                                    m_creditCard.FirstFour = string.Empty;
                                }
                                else
                                {
                                    m_creditCard.FirstFour = Record.cardNoFirst6;
                                }
                            }
                            if (!string.IsNullOrEmpty(Record.cardNoLast4))
                            {
                                m_creditCard.LastFour = Record.cardNoLast4;
                            }
                            if (!string.IsNullOrEmpty(Record.cardExpMM) && !string.IsNullOrEmpty(Record.cardExpYY))
                            {
                                // The stored expiry is month followed by year, e.g. "07" and "27"
                                // give "0727", and only when both parts are present.
                                m_creditCard.ExpDate = Record.cardExpMM + Record.cardExpYY;
                            }
                            // The vault's card type is only applied while the card type is still
                            // Unknown; an empty type falls back to the first digit of FirstFour.
                            if (!string.IsNullOrEmpty(Record.cardType))
                            {
                                if (m_creditCard.CardTypeFromDevice == CardType.Unknown)
                                {
                                    m_creditCard.CardTypeFromDevice = GetCardType(Record.cardType);
                                }
                            }
                            else
                            {
                                if (m_creditCard.CardTypeFromDevice == CardType.Unknown)
                                {
                                    m_creditCard.CardTypeFromDevice = GetCardType(string.Empty);
                                }
                            }
                            if (!string.IsNullOrEmpty(Record.name))
                            {
                                m_creditCard.Name = Record.name;
                            }
                            if (!string.IsNullOrWhiteSpace(Record.zip))
                            {
                                m_creditCard.Zip = Record.zip;
                            }
                            if (!string.IsNullOrWhiteSpace(Record.street))
                            {
                                m_creditCard.Address = Record.street;
                            }
                            Log(Information.Trim());
                        }
                        // Success returns early, so "QueryVaultKey End" is logged only on the
                        // failure paths.
                        QueryVaultKeyResult = true;
                        Log("VaultKey: " + VaultKey);
                        Log("PayerIdentifier:" + PayerIdentifier);
                        Log("PayerIdentifierToken:" + m_creditCard.PayerIdentifierToken);
                        return;
                    }
                    else
                    {
                        // An empty vault is treated as invalid: the payer id and token are cleared
                        // so callers cannot charge it.
                        Log("This vault key has no cards in it.");
                        PayerIdentifier = m_creditCard.PayerIdentifierToken = string.Empty;
                        m_Response = ResponseType.Error;
                        m_sResponseText = "There were no credit cards associated with this vault key.";
                    }
                }
                else
                {
                    if (Result.isError)
                    {
                        PayerIdentifier = m_creditCard.PayerIdentifierToken = string.Empty;
                        Log("Error");
                        AddToResponseText("Error while gathering information on the vault key:");
                        m_Response = ResponseType.Error;
                        foreach (string ErrorMessage in Result.errorMessages)
                        {
                            AddToResponseText(ErrorMessage);
                        }
                    }
                    if (Result.validationHasFailed)
                    {
                        PayerIdentifier = m_creditCard.PayerIdentifierToken = string.Empty;
                        Log("Validation has failed");
                        AddToResponseText("Validation failure while gathering information on the vault key:");
                        m_Response = ResponseType.Error;
                        foreach (Velsatro.Financial.Processing.FirstAmericanService.ValidationFailedMsg ErrorMessage in Result.validationFailures)
                        {
                            if (!string.IsNullOrEmpty(ErrorMessage.key))
                            {
                                AddToResponseText(ErrorMessage.key + ": " + ErrorMessage.message);
                            }
                            else if (!string.IsNullOrEmpty(ErrorMessage.message))
                            {
                                AddToResponseText(ErrorMessage.message);
                            }
                        }
                    }
                }
                Log("QueryVaultKey End");
            }
            catch (Exception Exception)
            {
                // Any exception clears the payer id so a half-checked key is never charged.
                PayerIdentifier = m_creditCard.PayerIdentifierToken = string.Empty;
                HandleException(Exception, false);
            }
        }

        /// <summary>
        /// Creates a new vault card record keyed by a fresh braced GUID and, on success, makes that
        /// key the PayerIdentifier and queries it. It returns without a gateway call when
        /// OneTimeToken, PayerIdentifier, the card token, Cryptogram and the card account are all
        /// empty.
        /// </summary>
        public void GenerateToken()
        {
            try
            {
                Log("GenerateToken start");
                string CardToken = string.Empty;
                if (string.IsNullOrWhiteSpace(OneTimeToken) && string.IsNullOrWhiteSpace(PayerIdentifier) && string.IsNullOrWhiteSpace(m_creditCard.PayerIdentifierToken) && string.IsNullOrWhiteSpace(Cryptogram) && string.IsNullOrWhiteSpace(m_creditCard.Account))
                {
                    Log("Did not set a required field!");
                    return;
                }
                else
                {
                    // The token source in priority order: OneTimeToken, then PayerIdentifier, then
                    // the card's token; with only a cryptogram or account number set, CardToken
                    // stays empty.
                    if (!string.IsNullOrWhiteSpace(OneTimeToken))
                    {
                        CardToken = OneTimeToken;
                    }
                    else if (!string.IsNullOrWhiteSpace(PayerIdentifier))
                    {
                        CardToken = PayerIdentifier;
                    }
                    else if (!string.IsNullOrWhiteSpace(m_creditCard.PayerIdentifierToken))
                    {
                        CardToken = m_creditCard.PayerIdentifierToken;
                    }
                }
                // The expiry is only derived from m_creditCard.ExpDate when neither part was
                // filled earlier.
                if (string.IsNullOrEmpty(ExpMonth) && string.IsNullOrEmpty(ExpYear))
                {
                    SetExpirationDate();
                }
                System.Guid VaultKey = Guid.NewGuid();

                Velsatro.Financial.Processing.FirstAmericanService.RestGWClient Client = GetClient();
                Log("Creating VaultCreateCreditCardInput...");

                if (string.IsNullOrEmpty(Cryptogram))
                {
                    Log(Environment.NewLine +
                        "merchantKey=" + CredentialsGatewayId.ToString() + Environment.NewLine +
                        "processorId=" + CredentialsProcessorId + Environment.NewLine +
                        "cardExpMonth=" + ExpMonth + Environment.NewLine +
                        "cardExpYear=" + ExpYear + Environment.NewLine +
                        "creditCardToken=" + CardToken + Environment.NewLine +
                        "vaultKey=" + VaultKey.ToString("B") + Environment.NewLine +
                        "ownerName=" + m_creditCard.Name + Environment.NewLine +
                        "ownerStreet=" + m_creditCard.Address + Environment.NewLine +
                        "ownerZip=" + m_creditCard.Zip
                    );
                }
                else
                {
                    Log(Environment.NewLine +
                        "merchantKey=" + CredentialsGatewayId.ToString() + Environment.NewLine +
                        "processorId=" + CredentialsProcessorId + Environment.NewLine +
                        "cardExpMonth=" + ExpMonth + Environment.NewLine +
                        "cardExpYear=" + ExpYear + Environment.NewLine +
                        "creditCardCryptogram=***" + Environment.NewLine +
                        "vaultKey=" + VaultKey.ToString("B") + Environment.NewLine +
                        "ownerName=" + m_creditCard.Name + Environment.NewLine +
                        "ownerStreet=" + m_creditCard.Address + Environment.NewLine +
                        "ownerZip=" + m_creditCard.Zip
                    );
                }
                Log("About to setup VaultCreateCreditCardInput");
                Velsatro.Financial.Processing.FirstAmericanService.VaultCreateCreditCardInput VaultCreateCreditCardInput = new Velsatro.Financial.Processing.FirstAmericanService.VaultCreateCreditCardInput();
                // A non-empty Cryptogram replaces the token field, and the log masks it.
                if (string.IsNullOrEmpty(Cryptogram))
                {
                    VaultCreateCreditCardInput = new Velsatro.Financial.Processing.FirstAmericanService.VaultCreateCreditCardInput
                    {
                        merchantKey = CredentialsGatewayId.ToString(),
                        processorId = CredentialsProcessorId,
                        cardExpMonth = ExpMonth,
                        cardExpYear = ExpYear,
                        creditCardToken = CardToken,
                        vaultKey = VaultKey.ToString("B"),
                        ownerName = m_creditCard.Name,
                        ownerStreet = m_creditCard.Address,
                        ownerZip = m_creditCard.Zip
                    };
                }
                else
                {
                    VaultCreateCreditCardInput = new Velsatro.Financial.Processing.FirstAmericanService.VaultCreateCreditCardInput
                    {
                        merchantKey = CredentialsGatewayId.ToString(),
                        processorId = CredentialsProcessorId,
                        cardExpMonth = ExpMonth,
                        cardExpYear = ExpYear,
                        creditCardCryptogram = Cryptogram,
                        vaultKey = VaultKey.ToString("B"),
                        ownerName = m_creditCard.Name,
                        ownerStreet = m_creditCard.Address,
                        ownerZip = m_creditCard.Zip
                    };
                }
                Log("Getting known card length");
                // Counts digits only, so a masked number such as "123456******7890" has 10 digits
                // and keeps the token or cryptogram input, while a full number of 13 or more
                // digits replaces it.
                int KnownCardLength = 0;
                if (!string.IsNullOrEmpty(m_creditCard.Account))
                {
                    string CardNumberTest = m_creditCard.Account;
                    foreach (char chr in CardNumberTest)
                    {
                        if (char.IsDigit(chr))
                        {
                            KnownCardLength++;
                        }
                    }
                }
                if (KnownCardLength >= 13)
                {
                    // The full-number input sends the account number and the card's type name
                    // instead of a token or cryptogram.
                    VaultCreateCreditCardInput = new Velsatro.Financial.Processing.FirstAmericanService.VaultCreateCreditCardInput
                    {
                        merchantKey = CredentialsGatewayId.ToString(),
                        processorId = CredentialsProcessorId,
                        cardExpMonth = ExpMonth,
                        cardExpYear = ExpYear,
                        cardNumber = m_creditCard.Account,
                        cardType = m_creditCard.GetCardType().ToString(),
                        vaultKey = VaultKey.ToString("B"),
                        ownerName = m_creditCard.Name,
                        ownerStreet = m_creditCard.Address,
                        ownerZip = m_creditCard.Zip
                    };
                }
                Log("About to create the vault entry");
                SetSecurity();
                Velsatro.Financial.Processing.FirstAmericanService.VaultCreateCreditCardResult Result = Client.CreateVaultCreditCardRecord(VaultCreateCreditCardInput);
                UnsetSecurity();
                // Preset to Error with empty text; on success QueryVaultKey sets the final
                // response.
                m_Response = ResponseType.Error;
                m_sResponseText = string.Empty;
                if (Result.isSuccess)
                {
                    Log("Success");
                    // The new braced key becomes PayerIdentifier and the card token before the
                    // query, which then copies the stored details back and sets
                    // QueryVaultKeyResult.
                    PayerIdentifier = m_creditCard.PayerIdentifierToken = VaultKey.ToString("B");
                    QueryVaultKey(PayerIdentifier);
                }
                else
                {
                    if (Result.isError)
                    {
                        PayerIdentifier = m_creditCard.PayerIdentifierToken = string.Empty;
                        Log("Error");
                        AddToResponseText("Error while generating the credit card vault key:");
                        foreach (string ErrorMessage in Result.errorMessages)
                        {
                            AddToResponseText(ErrorMessage);
                        }
                    }
                    if (Result.validationHasFailed)
                    {
                        PayerIdentifier = string.Empty;
                        Log("Validation has failed");
                        AddToResponseText("Validation failure while generating the credit card vault key:");
                        foreach (Velsatro.Financial.Processing.FirstAmericanService.ValidationFailedMsg ErrorMessage in Result.validationFailures)
                        {
                            if (!string.IsNullOrEmpty(ErrorMessage.key))
                            {
                                AddToResponseText(ErrorMessage.key + ": " + ErrorMessage.message);
                            }
                            else if (!string.IsNullOrEmpty(ErrorMessage.message))
                            {
                                AddToResponseText(ErrorMessage.message);
                            }
                        }
                    }
                }
            }
            catch (Exception Exception)
            {
                // Any exception leaves PayerIdentifier and the card token empty, which is what
                // CheckForDeviceToken and the ACH path test for.
                PayerIdentifier = m_creditCard.PayerIdentifierToken = string.Empty;
                HandleException(Exception, false);
            }
        }

        /// <summary>
        /// Same two paths as SendSaleRequest but only authorizes: the device request uses
        /// transaction type "AUTH" and the vault path uses the authorization call, with the results
        /// copied into the same response fields.
        /// </summary>
        public override void AuthOnlyRequest()
        {
            try
            {
                Log("PayerIdentifier: " + PayerIdentifier);
                Log("PayerIdentifierToken:" + m_creditCard.PayerIdentifierToken);
                SetSecurity();
                if (IsLoggingDetailed)
                {
                    Log("Entered AuthOnlyRequest");
                }

                if (!VerifyAmount())
                {
                    UnsetSecurity();
                    return;
                }
                if (IsLoggingDetailed)
                {
                    Log("Entered AuthOnlyRequest Try");
                }

                if (IsUsingDevice)
                {
                    IsDeviceAttached = true;
                    // Same connection rule as the sale: reconnect only when the ping fails, and
                    // return with ConnectionOpen's error text when that fails too.
                    if (!PingWebSocket() && !ConnectionOpen(false))
                    {
                        UnsetSecurity();
                        return;
                    }

                    SetTransactionStatus(false);
                    if (IsKeyed)
                    {
                        Readers = "H";
                        Prompt = "Please Enter Card Number";
                    }
                    else
                    {
                        Readers = "MSCH";
                        Prompt = "Please Tap, Insert or Swipe";
                    }
                    ClassSaleRequestAdditionalData additionalData = new ClassSaleRequestAdditionalData();
                    additionalData.mid = Merchant;
                    additionalData.tid = CredentialsTerminalId;
                    additionalData.bankId = CredentialsBankId;
                    additionalData.cashBack = string.Empty;
                    additionalData.transId = OrderId.ToString();
                    additionalData.stin = string.Empty;
                    ClassSaleRequest jsr = new ClassSaleRequest();
                    jsr.Request = "EnableCardReader";
                    jsr.readers = Readers;
                    jsr.prompt = Prompt;
                    // "AUTH" is the only field that differs from the device sale request built in
                    // SendSaleRequest.
                    jsr.transactionType = "AUTH";
                    jsr.transactionSuperType = "Credit";
                    jsr.amount = Amount.ToString("#0.00", CultureInfo.InvariantCulture);
                    jsr.ManualMode = "0";
                    jsr.SigFlag = "1";
                    jsr.accountId = string.Empty;
                    jsr.V = "1";
                    jsr.M = "1";
                    jsr.D = "1";
                    jsr.A = "1";
                    jsr.AdditionalData = additionalData;
                    // Waits up to 300 seconds for the device's AuthorizationResponse, which
                    // ProcessOnMessage turns into the response fields.
                    SendMessage(FormatJson(JsonConvert.SerializeObject(jsr, Formatting.None)));
                }
                else
                {
                    if (IsLoggingDetailed)
                    {
                        Log("Is not using device");
                    }

                    Log("About to create an auth request.");
                    if (string.IsNullOrWhiteSpace(PayerIdentifier))
                    {
                        m_Response = ResponseType.Error;
                        m_sResponseText = "Error: This card on file is not valid.  Please use another card. [Empty payer identifier]";
                        Log(m_sResponseText);
                        return;
                    }
                    // A 16-digit device value is first replaced by a real vault key, then the
                    // query must confirm a card before authorizing.
                    CheckForDeviceToken();
                    QueryVaultKey(PayerIdentifier);
                    if (!QueryVaultKeyResult)
                    {
                        m_Response = ResponseType.Error;
                        m_sResponseText = "Error: This card on file is not valid.  Please use another card. [Query payer ID failed]";
                        Log(m_sResponseText);
                        return;
                    }

                    Velsatro.Financial.Processing.FirstAmericanService.RestGWClient Client = GetClient();

                    if (IsLoggingDetailed)
                    {
                        Log("About to create GatewayInput");
                    }

                    Velsatro.Financial.Processing.FirstAmericanService.GatewayInput GatewayInput = new Velsatro.Financial.Processing.FirstAmericanService.GatewayInput();
                    Log(Environment.NewLine + "Creating AuthInputUsingVault..." + Environment.NewLine +
                        "merchantKey=" + CredentialsGatewayId.ToString() + Environment.NewLine +
                        "processorId=" + CredentialsProcessorId + Environment.NewLine +
                        "vaultKey=" + PayerIdentifier + Environment.NewLine +
                        "transactionAmount=" + Convert.ToString(Amount) + Environment.NewLine +
                        "cVV=" + (string.IsNullOrEmpty(m_creditCard.CVV2) ? string.Empty : "***") + Environment.NewLine +
                        "ownerName=" + m_creditCard.Name + Environment.NewLine +
                        "ownerStreet=" + m_creditCard.Address + Environment.NewLine +
                        "ownerStreet2=" + Environment.NewLine +
                        "ownerCity=" + Environment.NewLine +
                        "ownerState=" + Environment.NewLine +
                        "ownerCountry=" + Environment.NewLine +
                        "ownerEmail=" + Environment.NewLine +
                        "ownerPhone=" + Environment.NewLine +
                        "ownerZip=" + m_creditCard.Zip + Environment.NewLine +
                        "preventPartial=true" + Environment.NewLine +
                        "orderIdIsUnique=true" + Environment.NewLine +
                        "orderId=" + OrderId.ToString());

                    Velsatro.Financial.Processing.FirstAmericanService.AuthInputUsingVault AuthVaultInput = new Velsatro.Financial.Processing.FirstAmericanService.AuthInputUsingVault();

                    AuthVaultInput.merchantKey = CredentialsGatewayId.ToString();
                    AuthVaultInput.processorId = CredentialsProcessorId;
                    AuthVaultInput.vaultKey = PayerIdentifier;
                    // Invariant culture keeps a dot as decimal separator; preventPartial and
                    // orderIdIsUnique are fixed to true as in the sale.
                    AuthVaultInput.transactionAmount = Convert.ToString(Amount, CultureInfo.InvariantCulture);
                    AuthVaultInput.cVV = m_creditCard.CVV2;
                    AuthVaultInput.ownerName = m_creditCard.Name;
                    AuthVaultInput.ownerStreet = m_creditCard.Address;
                    AuthVaultInput.ownerStreet2 = string.Empty;
                    AuthVaultInput.ownerCity = string.Empty;
                    AuthVaultInput.ownerState = string.Empty;
                    AuthVaultInput.ownerCountry = string.Empty;
                    AuthVaultInput.ownerEmail = string.Empty;
                    AuthVaultInput.ownerPhone = string.Empty;
                    AuthVaultInput.ownerZip = m_creditCard.Zip;
                    AuthVaultInput.preventPartial = true;
                    AuthVaultInput.orderIdIsUnique = true;
                    AuthVaultInput.orderId = OrderId.ToString();
                    AuthVaultInput.recurring = bRecurringCharge ? "custom" : "";

                    Log("Calling CreateAuthUsing1stPayVault");
                    SetSecurity();
                    Velsatro.Financial.Processing.FirstAmericanService.AuthResult Result = Client.CreateAuthUsing1stPayVault(AuthVaultInput);
                    UnsetSecurity();
                    m_Response = ResponseType.Error;
                    m_sResponseText = string.Empty;
                    if (Result.isSuccess)
                    {
                        Log("Success");
                        // Runs before the result is copied because QueryVaultKey overwrites
                        // m_Response and m_sResponseText.
                        QueryVaultKey(PayerIdentifier);

                        Log("authResponse: " + Result.data.authResponse);
                        m_Response = GetResponseType(Result.data.authResponse);
                        m_sResponseText = Result.data.authResponse;

                        Log("authCode: " + Result.data.authCode);
                        m_sApprovalCode = Result.data.authCode;

                        Log("avsResponse: " + Result.data.avsResponse);
                        m_AvsResult = GetAvsResult(Result.data.avsResponse);

                        Log("cvv2Response: " + Result.data.cvv2Response);
                        m_CvvResponse = GetCvvResponse(Result.data.cvv2Response);

                        Log("last4: " + Result.data.last4);
                        m_creditCard.LastFour = SecurePrimaryAccountNumber = Result.data.last4;

                        Log("maskedPan: " + Result.data.maskedPan);
                        m_creditCard.Account = Result.data.maskedPan;
                        if (!string.IsNullOrEmpty(Result.data.maskedPan) && Result.data.maskedPan.Length >= 4)
                        {
                            m_creditCard.FirstFour = Result.data.maskedPan.Substring(0, 4);
                        }

                        Log("orderId: " + Result.data.orderId);
                        // A non-numeric orderId throws into the fatal handler, replacing the
                        // approval with the generic error.
                        OrderId = Convert.ToInt32(Result.data.orderId);

                        Log("referenceNumber: " + Result.data.referenceNumber);
                        TransId = Result.data.referenceNumber;

                        Log("originalFullAmount: " + Result.data.originalFullAmount);
                        Amount = Convert.ToDecimal(Result.data.originalFullAmount);
                    }
                    else
                    {
                        if (Result.isError)
                        {
                            Log("Is Error");
                            AddToResponseText("Error while authorizing the tokenized credit card:");
                            m_Response = ResponseType.Error;
                            foreach (string ErrorMessage in Result.errorMessages)
                            {
                                AddToResponseText(ErrorMessage);
                            }
                        }
                        if (Result.validationHasFailed)
                        {
                            Log("Validation Has Failed");
                            AddToResponseText("Validation failure while authorizing the tokenized credit card.");
                            m_Response = ResponseType.Error;
                            foreach (Velsatro.Financial.Processing.FirstAmericanService.ValidationFailedMsg ErrorMessage in Result.validationFailures)
                            {
                                if (!string.IsNullOrEmpty(ErrorMessage.key))
                                {
                                    AddToResponseText(ErrorMessage.key + ": " + ErrorMessage.message);
                                }
                                else if (!string.IsNullOrEmpty(ErrorMessage.message))
                                {
                                    AddToResponseText(ErrorMessage.message);
                                }
                            }
                        }
                    }
                    Log("AuthOnlyRequest done");
                    UnsetSecurity();
                }

                UnsetSecurity();
            }
            catch (Exception ex)
            {
                UnsetSecurity();
                HandleException(ex, true);
            }
        }

        public override void SendDebitRequest(bool bRefund)
        {
            //Not Used
        }

        /// <summary>
        /// Turns each nested object into an array of one-key objects.
        /// {"a":"1","AdditionalData":{"mid":"1","tid":"2"}} becomes
        /// {"a":"1","AdditionalData":[{"mid":"1"}, {"tid":"2"}]}; fields before the first nested
        /// object stay as they are.
        /// </summary>
        private string FormatJson(string Json)
        {
            if (!Json.Contains("GetStatus"))
            {
                string Temp;
                // Every "}}" and ":{" in the text is replaced, so a value containing those
                // characters would be reshaped as well.
                Temp = Json.Replace("}}", "}]}").Replace(":{", ":[{");
                // Any message other than GetStatus must contain a nested object; without ":[{"
                // IndexOf gives -1 and Substring throws.
                string TransactionData = Temp.Substring(Temp.IndexOf(":[{"));
                TransactionData = TransactionData.Replace("\",\"", "\"}, {\"");
                Temp = Temp.Substring(0, Temp.IndexOf(":[{"));
                return Temp + TransactionData;
            }
            else
            {
                return Json;
            }
        }

        /// <summary>
        /// Default wait of 300 polls, about five minutes.
        /// </summary>
        private void VerifyDeviceIsDone()
        {
            VerifyDeviceIsDone(300);
        }

        /// <summary>
        /// Polls the flag with about one-second sleeps until it is true or time polls have passed,
        /// logging every tenth poll. Timing out is not reported, so callers check
        /// TransactionOnDeviceIsDone or the response fields themselves; time 0 or less returns at
        /// once.
        /// </summary>
        private void VerifyDeviceIsDone(int time)
        {
            if (IsLoggingDetailed)
            {
                Log("Waiting for an operation to finish... (" + time.ToString() + " second max wait time)");
            }
            int Seconds = 0;
            while (!TransactionOnDeviceIsDone && Seconds < time)
            {
                Sleep(999);
                Seconds++;
                if (Seconds % 10 == 0)
                {
                    Log("Waiting for a response. Seconds elapsed: " + Seconds.ToString());
                }
            }
            if (IsLoggingDetailed)
            {
                Log("Finished waiting.");
            }
        }

        /// <summary>
        /// Splits m_creditCard.ExpDate into ExpYear and ExpMonth, reading the first two characters
        /// as the year, and writes the date back as month then year. "2712" gives year "27" and
        /// month "12" and is stored as "1227"; a value shorter than four characters leaves both
        /// parts empty.
        /// </summary>
        private void SetExpirationDate()
        {
            string ExpDateTest = m_creditCard.ExpDate;
            ExpMonth = string.Empty;
            ExpYear = string.Empty;
            if (!string.IsNullOrEmpty(ExpDateTest))
            {
                // Six or more characters take the year from positions 0-1 and the month from 2-3;
                // four or five take the month from the last two characters.
                if (ExpDateTest.Length >= 6)
                {
                    ExpYear = ExpDateTest.Substring(0, 2);
                    ExpMonth = ExpDateTest.Substring(2, 2);
                }
                else if (ExpDateTest.Length >= 4)
                {
                    ExpYear = ExpDateTest.Substring(0, 2);
                    ExpMonth = ExpDateTest.Substring(ExpDateTest.Length - 2, 2);
                }
            }
            if (!string.IsNullOrEmpty(ExpYear) && !string.IsNullOrEmpty(ExpMonth))
            {
                // When the "year" is below 17 and the "month" above 12 the two are swapped: "0927"
                // gives year "09" and month "27", which swap to month "09" and year "27".
                // Non-numeric parts make Convert.ToInt16 throw into the caller's catch.
                if (Convert.ToInt16(ExpYear) < 17 && Convert.ToInt16(ExpMonth) > 12)
                {
                    string tm = ExpYear;
                    ExpYear = ExpMonth;
                    ExpMonth = tm;
                }
                m_creditCard.ExpDate = ExpMonth + ExpYear;
            }
        }

        /// <summary>
        /// Default wait of 300 seconds, used by the sale and auth device requests.
        /// </summary>
        private void SendMessage(string Message)
        {
            SendMessage(Message, 300, false);
        }

        /// <summary>
        /// Custom wait with the attached check enforced; the cancel request uses ten seconds.
        /// </summary>
        private void SendMessage(string Message, int Timeout)
        {
            SendMessage(Message, Timeout, false);
        }

        /// <summary>
        /// Clears the wait flag, then sends and waits only when the socket is connected and the
        /// device is attached or the check is waived. When not connected nothing is sent and the
        /// flag stays false, so later socket messages are still handled as if they answered this
        /// request.
        /// </summary>
        private void SendMessage(string Message, int Timeout, bool IgnoreDeviceAttachedError)
        {
            Log("About to send a message to the web socket server.");
            Log(Message);
            SetTransactionStatus(false);
            if (IsConnectedToTheWebSocketServer)
            {
                if (IsDeviceAttached || IgnoreDeviceAttachedError == true)
                {
                    WebSocketOperation("Send", Message);
                    VerifyDeviceIsDone(Timeout);
                }
                else
                {
                    // A detached device gets an explicit error; the unconnected case below only
                    // logs and leaves the response as the caller preset it.
                    m_Response = ResponseType.Error;
                    m_sResponseText = "The device is not attached.";
                    Log("Request not sent because the device is not attached.");
                }
            }
            else
            {
                Log("Did not send a message to the web socket server because there is no connection to the web socket server");
            }
        }

        /// <summary>
        /// Clears the per-transaction state: new card, debit and check objects, empty ids and
        /// texts, zero amount and order id, Pending response, and the default reader set and
        /// prompt. Credentials, the socket, the timer, IsDeviceAttached and IsLoggingDetailed are
        /// kept.
        /// </summary>
        public void Reset()
        {
            m_creditCard = null;
            m_creditCard = new CreditCard();
            m_debitCard = null;
            m_debitCard = new DebitCard();
            m_checks = null;
            m_checks = new Check();
            // The chained assignment sets every one of these fields to the same empty string.
            customerName = (QueryString = (m_sResponseText = (m_sApprovalCode = (DeviceIpAddress = (m_sTicket = (m_sTroutD = (PayerIdentifier = string.Empty)))))));
            Amount = decimal.Zero;
            // UseMPD ends false here, although the constructor sets it true.
            UseMPD = (IsKeyed = (IsUsingDevice = (QueryVaultKeyResult = (bRecurringCharge = (Manual = (cardholderPresent = false))))));
            IsUsingHostedPage = false;
            m_Response = ResponseType.Pending;
            m_AvsResult = AvsResultType.None;
            m_CvvResponse = CvvResultType.None;
            OrderId = 0;
            // The flag is left false, so until the next request ends, PingWebSocket() reports true
            // without pinging and ProcessOnMessage handles any message that arrives.
            SetTransactionStatus(false);
            OneTimeToken = string.Empty;
            ExpMonth = string.Empty;
            ExpYear = string.Empty;
            Cryptogram = string.Empty;
            UrlAfterHostedPage = string.Empty;
            UrlHostedPage = string.Empty;
            // Clearing this static field also clears it for every other instance.
            LastAuthResponseStin = string.Empty;
            SecurePrimaryAccountNumber = string.Empty;
            TransId = string.Empty;
            Readers = "MSCH";
            Prompt = "Please Tap, Insert or Swipe";
        }

        /// <summary>
        /// Three outcomes: not connected gives false without pinging, a pending device wait gives
        /// true without pinging so the exchange is not disturbed, and otherwise the result of
        /// ws.IsAlive is returned.
        /// </summary>
        private bool PingWebSocket()
        {
            if (IsLoggingDetailed)
            {
                Log("PingWebSocket()");
            }
            if (IsConnectedToTheWebSocketServer)
            {
                if (TransactionOnDeviceIsDone)
                {
                    bool Success = WebSocketOperation("Ping");
                    if (!Success)
                    {
                        Log("Ping Failed");
                        return Success;
                    }
                    else
                    {
                        Log("Ping Successful");
                        return Success;
                    }
                }
                else
                {
                    Log("Ping not attempted because we are waiting for a transaction to finish.");
                    return true;
                }
            }
            else
            {
                Log("Ping not attempted because there is no connection to the web socket server.");
                return false;
            }
        }
        /// <summary>
        /// With PingAgainOnFailure true, tries up to three pings back to back with no delay and
        /// returns true on the first success; false means a single ping, and no connection returns
        /// false at once.
        /// </summary>
        private bool PingWebSocket(bool PingAgainOnFailure)
        {
            if (IsLoggingDetailed)
            {
                Log("PingWebSocket(bool PingAgainOnFailure)");
            }
            if (IsConnectedToTheWebSocketServer)
            {
                if (!PingAgainOnFailure)
                {
                    return PingWebSocket();
                }
                else
                {
                    for (int i = 0; i < 3; i++)
                    {
                        if (IsLoggingDetailed)
                        {
                            Log("Attempt " + (i + 1).ToString());
                        }
                        if (PingWebSocket())
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
            else
            {
                Log("Ping not attempted because there is no connection to the web socket server.");
                return false;
            }
        }

        private void SetTimer()
        {
            // Create a timer with a two minute interval.
            pingTimer = new System.Timers.Timer(120000);
            // Hook up the Elapsed event for the timer. 
            pingTimer.Elapsed += OnTimedEvent;
            // AutoReset keeps it firing every interval while enabled; a new System.Timers.Timer
            // starts disabled, and the socket handlers switch it on and off.
            pingTimer.AutoReset = true;
        }

        /// <summary>
        /// Runs on a thread-pool thread every two minutes while enabled; the ping result is
        /// ignored, and a dead connection is picked up by the next request's PingWebSocket and
        /// ConnectionOpen.
        /// </summary>
        private void OnTimedEvent(object source, ElapsedEventArgs e)
        {
            PingWebSocket(true);

        }

        /// <summary>
        /// Blocks the calling thread, which is the thread that made the request while
        /// VerifyDeviceIsDone polls.
        /// </summary>
        private void Sleep(int milliseconds)
        {
            if (IsLoggingDetailed)
            {
                Log("Sleep for " + milliseconds + " milliseconds.");
            }
            Thread.Sleep(milliseconds);
            if (IsLoggingDetailed)
            {
                Log("Sleep complete.");
            }
        }

        /// <summary>
        /// The only writer of the wait flag; it is set from the caller thread, the socket handlers
        /// and ProcessOnMessage without any lock.
        /// </summary>
        private void SetTransactionStatus(bool IsDone)
        {
            TransactionOnDeviceIsDone = IsDone;
            if (IsLoggingDetailed)
            {
                if (IsDone)
                {
                    Log("Transaction is marked as complete.");
                }
                else
                {
                    Log("Transaction is marked as not complete.");
                }
            }
        }

        /// <summary>
        /// Zero and negative amounts are refused before any device or gateway call, with an error
        /// response.
        /// </summary>
        private bool VerifyAmount()
        {
            if (Amount <= decimal.Zero)
            {
                m_Response = ResponseType.Error;
                m_sResponseText = "The transaction amount must be greater than $0.00";
                Log("The transaction was not allowed because the amount was not greater than $0.00.");
                return false;
            }
            return true;
        }

        /// <summary>
        /// IsFatal true replaces the response with a generic error, while false keeps whatever
        /// response was set; both log the full exception under the same "fatal" heading.
        /// </summary>
        private void HandleException(Exception e, bool IsFatal)
        {
            if (IsFatal)
            {
                m_Response = ResponseType.Error;
                m_sResponseText = "An unhandled error has been detected.";
            }
            Log("Encountered fatal exception!");
            Log(e.ToString());
        }

        /// <summary>
        /// IsDebug chooses the second gateway endpoint; otherwise the first is used for every
        /// client GetClient creates.
        /// </summary>
        private string GetServiceUrl()
        {
            if (!IsDebug)
            {
                return "https://secure.goemerchant.com/secure/RestGW/RestGWSrv.svc";
            }
            return "https://secure-v.goemerchant.com/secure/RestGW/RestGWSrv.svc";
        }

        /// <summary>
        /// Builds a new WCF client for each gateway call: transport security, text encoding with
        /// Unicode, large message and reader quotas. Later lines override earlier ones, so
        /// UseDefaultWebProxy ends true and ProxyCredentialType ends None.
        /// </summary>
        private Velsatro.Financial.Processing.FirstAmericanService.RestGWClient GetClient()
        {
            try
            {
                WSHttpBinding binding = new WSHttpBinding(SecurityMode.Transport);
                binding.Security.Mode = SecurityMode.Transport;
                binding.Security.Transport.ProxyCredentialType = HttpProxyCredentialType.Basic;
                binding.UseDefaultWebProxy = false;
                binding.Name = "WSHttpBinding_RestGW";
                binding.MaxBufferPoolSize = 2147483647L;
                binding.MaxReceivedMessageSize = 2147483647L;
                binding.MessageEncoding = WSMessageEncoding.Text;
                binding.TextEncoding = Encoding.Unicode;
                binding.UseDefaultWebProxy = true;
                binding.Security.Mode = SecurityMode.Transport;
                binding.Security.Transport.ClientCredentialType = HttpClientCredentialType.None;
                binding.Security.Transport.ProxyCredentialType = HttpProxyCredentialType.None;
                binding.Security.Transport.Realm = string.Empty;
                binding.Security.Message.ClientCredentialType = MessageCredentialType.UserName;
                binding.ReaderQuotas.MaxArrayLength = int.MaxValue;
                binding.ReaderQuotas.MaxBytesPerRead = 4096;
                binding.ReaderQuotas.MaxDepth = 32;
                binding.ReaderQuotas.MaxNameTableCharCount = int.MaxValue;
                binding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
                // Open, close and receive never time out, and the send timeout is int.MaxValue
                // milliseconds, about 24.8 days, so a stalled gateway call blocks the caller.
                binding.OpenTimeout = TimeSpan.MaxValue;
                binding.CloseTimeout = TimeSpan.MaxValue;
                binding.ReceiveTimeout = TimeSpan.MaxValue;
                binding.SendTimeout = TimeSpan.FromMilliseconds(int.MaxValue);
                EndpointAddress endpointAddress = new EndpointAddress(GetServiceUrl());
                return new Velsatro.Financial.Processing.FirstAmericanService.RestGWClient(binding, endpointAddress);
            }
            catch (Exception ex)
            {
                // On failure the method logs and returns null; the caller's next call on the
                // client then throws inside that caller's own try block.
                Log(ex.ToString());
                return null;
            }
        }


        #region Outbound Messages
        /// <summary>
        /// Body of a device card-read request, serialized by JsonConvert, which honors DataContract
        /// and DataMember, so these internal fields are written under exactly these names;
        /// FormatJson then reshapes the nested AdditionalData.
        /// </summary>
        [DataContract]
        internal class ClassSaleRequest
        {
            [DataMember]
            internal string Request = string.Empty;

            [DataMember]
            internal string readers = string.Empty;

            [DataMember]
            internal string prompt = string.Empty;

            [DataMember]
            internal string transactionType = string.Empty;

            [DataMember]
            internal string transactionSuperType = string.Empty;

            [DataMember]
            internal string amount = "0.00";

            [DataMember]
            internal string ManualMode = "0";

            [DataMember]
            internal string SigFlag = string.Empty;

            [DataMember]
            internal string accountId = string.Empty; // DO NOT DELETE - Required even if empty

            [DataMember]
            internal string V = "1";

            [DataMember]
            internal string M = "1";

            /// <summary>
            /// D and A default to "0", but both request builders set all four of V, M, D and A to
            /// "1".
            /// </summary>
            [DataMember]
            internal string D = "0";

            [DataMember]
            internal string A = "0";

            /// <summary>
            /// Serialized as a nested object first; FormatJson turns it into an array of one-key
            /// objects before sending.
            /// </summary>
            [DataMember]
            internal ClassSaleRequestAdditionalData AdditionalData = new ClassSaleRequestAdditionalData();
        }

        /// <summary>
        /// Merchant, terminal, bank and order details sent inside each device sale or auth request;
        /// cashBack and stin are sent empty by both builders.
        /// </summary>
        [DataContract]
        internal class ClassSaleRequestAdditionalData
        {
            [DataMember]
            internal string mid = string.Empty;

            [DataMember]
            internal string tid = string.Empty;

            [DataMember]
            internal string bankId = string.Empty;

            [DataMember]
            internal string cashBack = string.Empty;

            [DataMember]
            internal string transId = string.Empty;

            [DataMember]
            internal string stin = string.Empty;
        }

        /// <summary>
        /// The nested detail block of ClassVoidRequest, adding an authCode next to the merchant,
        /// terminal, bank and stin fields.
        /// </summary>
        [DataContract]
        internal class ClassVoidRequestAdditionalData
        {
            [DataMember]
            internal string mid = string.Empty;

            [DataMember]
            internal string tid = string.Empty;

            [DataMember]
            internal string bankId = string.Empty;

            [DataMember]
            internal string stin = string.Empty;

            [DataMember]
            internal string authCode = string.Empty;
        }

        /// <summary>
        /// Serialized as just {"Request":"GetStatus"}; FormatJson returns it unchanged because of
        /// that text.
        /// </summary>
        [DataContract]
        internal class ClassGetStatusRequest
        {
            [DataMember]
            internal string Request = "GetStatus";
        }

        /// <summary>
        /// Serialized as just {"Request":"TransCancel"} and sent without FormatJson, since it has
        /// no nested object.
        /// </summary>
        [DataContract]
        internal class ClassTransCancelRequest
        {
            [DataMember]
            internal string Request = "TransCancel";
        }

        /// <summary>
        /// Request shape for a device void, nesting ClassVoidRequestAdditionalData the same way
        /// ClassSaleRequest nests its additional data.
        /// </summary>
        [DataContract]
        internal class ClassVoidRequest
        {
            [DataMember]
            internal string Request = string.Empty;

            [DataMember]
            internal string transactionType = string.Empty;

            [DataMember]
            internal string transactionSuperType = string.Empty;

            [DataMember]
            internal string amount = "0.00";

            [DataMember]
            internal ClassVoidRequestAdditionalData AdditionalData = new ClassVoidRequestAdditionalData();
        }

        #endregion

        #region Inbound Messages

        /// <summary>
        /// Typed list of the authorization message fields that ProcessOnMessage reads by name; here
        /// Status and TransId are ints, while ProcessOnMessage compares Status as text.
        /// </summary>
        [DataContract]
        internal class ClassSaleResponse
        {
            [DataMember]
            internal string Response = string.Empty;

            [DataMember]
            internal int ARC = 0;

            [DataMember]
            internal string TC = string.Empty;

            [DataMember]
            internal string TSI = string.Empty;

            [DataMember]
            internal string TVR = string.Empty;

            [DataMember]
            internal string IAD = string.Empty;

            [DataMember]
            internal string ApplicationName = string.Empty;

            [DataMember]
            internal string CardBrand = string.Empty;

            [DataMember]
            internal string CardEntryMethod = string.Empty;

            [DataMember]
            internal string AidTerminal = string.Empty;

            [DataMember]
            internal string AidCard = string.Empty;

            [DataMember]
            internal string ApprovalCode = string.Empty;

            [DataMember]
            internal string MaskedPan = string.Empty;

            [DataMember]
            internal string Token = string.Empty;

            [DataMember]
            internal string AuthResponseText = string.Empty;

            [DataMember]
            internal int Status = 0;

            [DataMember]
            internal int TransId = 0;

            [DataMember]
            internal string STIN = string.Empty;

            [DataMember]
            internal string AdditionalData = string.Empty;

            [DataMember]
            internal string PinVerified = string.Empty;

            [DataMember]
            internal string Signature = string.Empty;

            [DataMember]
            internal string CVR = string.Empty;

            [DataMember]
            internal string CVM = string.Empty;

            [DataMember]
            internal decimal OriginalAuthAmount = decimal.Zero;

            [DataMember]
            internal decimal PartialAuth = decimal.Zero;
        }

        /// <summary>
        /// Typed shape of a transaction message with its amount, service fee and total as decimals
        /// and ManualMode as an int.
        /// </summary>
        [DataContract]
        internal class ProcessTransaction
        {
            [DataMember]
            internal string Request = string.Empty;

            [DataMember]
            internal int ManualMode = 0;

            [DataMember]
            internal decimal amount = 0;

            [DataMember]
            internal decimal ServiceFee = 0;

            [DataMember]
            internal decimal TotalAmount = 0;
        }

        #endregion
    }
}
