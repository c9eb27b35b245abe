using Newtonsoft.Json;
using System;
using System.Data;
using System.IO;
using System.Net;
using System.Runtime.Serialization;
using System.Globalization;
using System.Security;
using System.Text;
using System.Xml;

namespace Velsatro.Financial.Processing
{
    public class OpenEdge : ProcessorBase, IWelcome
    {
        #region Child Classes

        /// <summary>
        /// Define enumerations to use for Charge Type
        /// </summary>
        public enum EnumChargeType
        {
            [EnumMember] CREDIT_CARD_SALE,
            [EnumMember] CREDIT_CARD_FORCE_SALE,
            [EnumMember] CREDIT_CARD_AUTH,
            [EnumMember] CREDIT_CARD_CAPTURE,
            [EnumMember] CREDIT_CARD_VOID,
            [EnumMember] CREDIT_CARD_CREDIT,
            [EnumMember] CREDIT_CARD_ADJUSTMENT,
            [EnumMember] CREDIT_CARD_QUERY_PAYMENT,
            [EnumMember] CREDIT_CARD_QUERY_CREDIT,
            [EnumMember] DEBIT_CARD_PURCHASE,
            [EnumMember] DEBIT_CARD_REFUND,
            [EnumMember] DEBIT_CARD_QUERY_PURCHASE,
            [EnumMember] DEBIT_CARD_QUERY_REFUND,
            [EnumMember] ACH_DEBIT,
            [EnumMember] ACH_CREDIT,
            [EnumMember] ACH_QUERY,
            [EnumMember] ALIAS_CREATE_TRANSACTION
        }

        /// <summary>
        /// Define enumerations to use for the Transaction Type
        /// </summary>
        public enum EnumTransactionType
        {
            [EnumMember] CREDIT_CARD,
            [EnumMember] DEBIT_CARD,
            [EnumMember] ACH,
        }

        /// <summary>
        /// Define enumerations to use with the POS device
        /// </summary>
        public enum EnumPosDeviceModel
        {
            [EnumMember] IDTECH_MSR_KBE,
            [EnumMember] MAGTEK_DYNAMAG_KBE,
            [EnumMember] MAGTEK_IPAD_KBE,
            [EnumMember] MAGTEK_DYNAPRO_SC,
            [EnumMember] MAGTEK_IPAD_HID,
            [EnumMember] MAGTEK_IPAD_HID_SC,
            [EnumMember] MAGTEK_BULLET_KBE,
            [EnumMember] INGENICO_ISC250,
            [EnumMember] INGENICO_IPP320_CANADA,
            [EnumMember] INGENICO_IPP320_USA
        }

        /// <summary>
        /// Define enumerations to use with the POS device
        /// </summary>
        public enum EnumCardBrand
        {
            [EnumMember] IDTECH_MSR_KBE,
            [EnumMember] MAGTEK_DYNAMAG_KBE,
            [EnumMember] MAGTEK_IPAD_KBE,
            [EnumMember] MAGTEK_DYNAPRO_SC,
            [EnumMember] MAGTEK_IPAD_HID,
            [EnumMember] MAGTEK_IPAD_HID_SC,
            [EnumMember] MAGTEK_BULLET_KBE,
            [EnumMember] INGENICO_ISC250,
            [EnumMember] INGENICO_IPP320_CANADA,
            [EnumMember] INGENICO_IPP320_USA
        }

        /// <summary>
        /// Define enumerations to use with the POS device
        /// </summary>
        public enum EnumEntryMode
        {
            [EnumMember] KEYED,
            [EnumMember] SWIPED,
            [EnumMember] AUTO,
            [EnumMember] EMV
        }

        /// <summary>
        /// Define enumerations to use with the ACH service
        /// </summary>
        public enum EnumAchTransactionConditionCode
        {
            [EnumMember] PPD_PrearrangedPayment = 50,
            [EnumMember] TEL_PhoneAchPayment = 51,
            [EnumMember] WEB_EcommerceAchPayment = 52,
            [EnumMember] CCD_CorporateCreditOrDebit = 53
        }

        #endregion Child Classes

        public static string AdditionalHeaders = "Content-Type: application/x-www-form-urlencoded";

        public string FullResponse;
        public string Parameters;
        public bool IsVisaAccepted;
        public bool IsMasterCardAccepted;
        public bool IsAmexAccepted;
        public bool IsDiscoverAccepted;
        public bool IsUsingHostedPage;
        public bool IsOnlinePayment;
        public bool IsCanada;

        /// <summary>
        /// Stores the Entry Mode specified by the user
        /// </summary>
        public EnumEntryMode EntryMode;

        /// <summary>
        /// Stores the ChargeType specified by the user
        /// </summary>
        public EnumChargeType ChargeType;

        /// <summary>
        /// Stores the POS device model specified by the user
        /// </summary>
        public EnumPosDeviceModel PosDeviceModel;

        /// <summary>
        /// The payment method used for transfer of funds. 
        /// - 50, PPD (Prearranged Payment and Deposit Entry) 
        /// - 51, TEL (Telephone Initiated Entry) 
        /// - 52, WEB (Internet-Initiated Entry) 
        /// - 53, CCD (Corporate Credit or Debit Entry) 
        /// </summary>
        public EnumAchTransactionConditionCode AchTransactionConditionCode;

        /// <summary>
        /// This processor supports a hosted payment page
        /// </summary>
        public override bool SupportsHostedPage { get { return true; } }

        /// <summary>
        /// Sends a sale or auth request to the gateway
        /// </summary>
        /// <param name="bAuth"></param>
        private void SendPaymentRequest(bool bAuth)
        {
            if (bAuth)
            {
                ChargeType = EnumChargeType.CREDIT_CARD_AUTH;
            }
            else
            {
                ChargeType = EnumChargeType.CREDIT_CARD_SALE;
            }
            
            UrlHostedPage = GetUrlHostedPage();
            // A zero amount cancels a sale, but an authorization may have a zero amount. The
            // hosted URL is still requested before this check and is then cleared.
            if (this.Amount == 0.0M && !bAuth)
            {
                this.m_Response = ResponseType.Cancelled;
                this.m_sResponseText = "The charge amount must be greater than 0.";
                this.UrlHostedPage = string.Empty;
            }
            else
            {
                // A request is sent directly only when a payer token exists. Without one, the
                // caller is expected to use UrlHostedPage.
                if (!string.IsNullOrEmpty(PayerIdentifier))
                {
                    ProcessResponse();
                }
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public OpenEdge()
        {
            // The card, debit and check holders are created here, so the parsing code can write to
            // them without null checks.
            SetSecurity();
            m_debitCard = new DebitCard();
            m_creditCard = new CreditCard();
            m_checks = new Check();
            UseMPD = true;
            Merchant = "";
            Manual = false;
            cardholderPresent = true;
            bRecurringCharge = false;
        }

        public CreditCard GetCreditCard()
        {
            return m_creditCard;
        }

        /// <summary>
        ///  Void a transaction (credit card transaction only)
        /// </summary>
        public override void VoidTransactionRequest()
        {
            IsUsingHostedPage = false;
            FullResponse = string.Empty;
            ChargeType = EnumChargeType.CREDIT_CARD_VOID;
            ProcessResponse();
        }

        /// <summary>
        /// Sends a debit or refund request to the gateway
        /// </summary>
        /// <param name="bRefund"></param>
        public override void SendDebitRequest(bool bRefund)
        {
            ChargeType = (bRefund) ? EnumChargeType.DEBIT_CARD_REFUND : EnumChargeType.DEBIT_CARD_PURCHASE;

            UrlHostedPage = GetUrlHostedPage();
            // Unlike a sale, a zero-amount debit does not clear UrlHostedPage.
            if (this.Amount == 0.0M)
            {
                this.m_Response = ResponseType.Cancelled;
                this.m_sResponseText = "The charge amount must be greater than 0.";
            }
            else
            {
                if (!string.IsNullOrEmpty(PayerIdentifier))
                {
                    ProcessResponse();
                }
            }
        }

        /// <summary>
        /// Authorization Only
        /// </summary>
        public override void AuthOnlyRequest()
        {
            SendPaymentRequest(true);
        }

        /// <summary>
        /// Sale Transaction
        /// </summary>
        public override void SendSaleRequest()
        {
            SendPaymentRequest(false);
        }

        /// <summary>
        /// Send a request to the gateway via HTTP GET
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        private string CallWebService(string url)
        {
            //Create the request
            var webRequest = (HttpWebRequest)WebRequest.Create(url);
            // The caller blocks on the wait handle until the GET finishes, so the call is
            // synchronous in effect.
            webRequest.ContentType = "text/xml;charset=\"utf-8\"";
            webRequest.Accept = "text/xml";
            webRequest.Method = "GET";

            // start the asynchronous operation
            IAsyncResult asyncResult = webRequest.BeginGetResponse(null, null);

            // finish the asynchronous operation
            asyncResult.AsyncWaitHandle.WaitOne();

            // use the using block so the connectivity will be disposed
            string sResult;
            using (WebResponse webResponse = webRequest.EndGetResponse(asyncResult))
            {
                using (var reader = new StreamReader(webResponse.GetResponseStream()))
                {
                    sResult = reader.ReadToEnd();
                }

                Console.Write(sResult);
                return sResult;
            }
        }

        /// <summary>
        /// Process the SOAP POST request
        /// </summary>
        /// <param name="soapEnvelopeXml"></param>
        /// <param name="webRequest"></param>
        private static void InsertSoapEnvelopeIntoWebRequest(
            XmlDocument soapEnvelopeXml,
            HttpWebRequest webRequest
        )
        {
            using (Stream stream = webRequest.GetRequestStream())
            {
                soapEnvelopeXml.Save(stream);
            }
        }

        /// <summary>
        /// Converts an XML code in a string into a ENUM value
        /// </summary>
        /// <param name="sCardType"></param>
        /// <returns></returns>
        private CardType GetCardType(string sCardType)
        {
            // Brands without their own CardType value map to Unknown, and so do unlisted brand
            // strings.
            switch (sCardType)
            {
                case "AMEX":
                    return CardType.AmericanExpress;
                case "DISCOVER":
                    return CardType.Discover;
                case "JCB":
                    return CardType.JCB;
                case "MASTERCARD":
                    return CardType.MasterCard;
                case "MAESTRO":
                    return CardType.Unknown;
                case "CARTEBLANCHE":
                    return CardType.Unknown;
                case "ENROUTE":
                    return CardType.enRoute;
                case "DINERS":
                    return CardType.DinersClub;
                case "MBNA":
                    return CardType.Unknown;
                case "SWITCH":
                    return CardType.Unknown;
                case "SOLO":
                    return CardType.Unknown;
                case "SEARS_CA":
                    return CardType.Unknown;
                case "ELECTRON":
                    return CardType.Unknown;                    
                case "UNKNOWN":
                    return CardType.Unknown;                    
                case "VISA":
                    return CardType.Visa;
            }
            return CardType.Unknown;
        }

        /// <summary>
        ///  Returns a ResponseType ENUM (Approved, Declined, or Error)
        /// </summary>
        public ResponseType GetResponseType(string response)
        {
            // Only "1" is approved and only "100" is declined. Every other code, including a
            // missing one, counts as Error.
            switch (response)
            {
                case "1":
                    return ResponseType.Approved;
                case "100":
                    return ResponseType.Declined;
                default:
                    return ResponseType.Error;
            }
        }

        /// <summary>
        /// Returns a text version of the response code value provided
        /// </summary>
        private string GetResponseMessageSimple(string response)
        {
            switch (response)
            {
                case "1":
                    return "SUCCESSFUL TRANSACTION";
                case "100":
                    return "CREDIT CARD DECLINED";
                case "2":
                    return "MISSING REQUIRED REQUEST FIELD";
                case "3":
                    return "INVALID REQUEST FIELD";
                case "4":
                    return "ILLEGAL TRANSACTION REQUEST";
                case "5":
                    return "TRANSACTION SERVER ERROR";
                case "6":
                    return "TRANSACTION NOT POSSIBLE";
                case "101":
                    return "ACQUIRER GATEWAY ERROR";
                case "102":
                    return "PAYMENT ENGINE ERROR";
                default:
                    return "UNKNOWN";
            }
        }

        /// <summary>
        /// Returns a text version of the response code value provided
        /// </summary>
        private string GetResponseMessageDetailed(string response)
        {
            switch (response)
            {
                case "1":
                    return "SUCCESSFUL TRANSACTION: Response code indicating the transaction was successfully processed.";
                case "100":
                    return "CREDIT CARD DECLINED: Response code indicating the transaction request was declined.";
                case "2":
                    return "MISSING REQUIRED REQUEST FIELD: Response code indicating that a required request field was not provided with the request. The required field will be identified in the response code text.";
                case "3":
                    return "INVALID REQUEST FIELD: Response code indicating that one of the values provided was not valid. The field will be identified in the response code text.";
                case "4":
                    return "ILLEGAL TRANSACTION REQUEST: Response code indicating the transaction request was illegal. This can happen if a transaction is sent for an account that does not exist or if the account has not been configured to perform the requested transaction type.";
                case "5":
                    return "TRANSACTION SERVER ERROR: Response code indicating that an error occurred within the transaction  server. This type of error is temporary. If one occurs, the gateway maintenance staff are immediately signaled to investigate the problem.";
                case "6":
                    return "TRANSACTION NOT POSSIBLE: Response code indicating that the requested transaction is not possible. This can occur if the transaction request refers to a previous transaction that does not exist. For example, one possible request is to perform a capture of funds previously authorized from a customer’s credit card. If a capture request is sent that refers to an authorization that does not exist, this response code will be returned. This can also occur if you perform a card authorization using an existing order ID, whether approved or declined.";
                case "101":
                    return "ACQUIRER GATEWAY ERROR: Response code indicating that the acquirer processor encountered an error. This is software that handles financial transactions and communicates with the private banking network.";
                case "102":
                    return "PAYMENT ENGINE ERROR: Response indicating that the payment service encountered an error.";
                default:
                    return "UNKNOWN";
            }
        }

        /// <summary>
        /// Converts the AVS ENUM value from the XML response
        /// </summary>
        /// <param name="avs"></param>
        /// <returns></returns>
        private AvsResultType GetAvsResult(string avs)
        {
            // Any code not listed here, including an empty one, maps to Error.
            switch (avs)
            {
                case "2":
                case "3":
                    return AvsResultType.MatchBoth;
                case "4":
                    return AvsResultType.MatchAddr;
                case "5":
                case "6":
                    return AvsResultType.MatchZip;
                case "1":
                    return AvsResultType.NoMatch;
                case "7":
                    return AvsResultType.Unavailable;
                case "9":
                case "10":
                case "11":
                    return AvsResultType.NotSupported;
                default:
                    return AvsResultType.Error;
            }
        }

        /// <summary>
        /// Converts the CVV response ENUM value from the XML response
        /// </summary>
        /// <param name="CvResponse"></param>
        /// <returns></returns>
        private CvvResultType GetCvvResponse(string CvResponse)
        {
            switch (CvResponse)
            {
                case "1":
                    return CvvResultType.Match;
                case "2":
                    return CvvResultType.Mismatch;
                case "3":
                    return CvvResultType.NotProcessed;
                case "4":
                    return CvvResultType.NotPresent;
                case "5":
                    return CvvResultType.NotProcessed;
                default:
                    return CvvResultType.UnknownResponse;
            }
        }

        /// <summary>
        /// Set the Security ID
        /// </summary>
        /// <param name="MerchantAccountToken"></param>
        public void SetAuthenticationData(string MerchantAccountToken)
        {
            this.Merchant = MerchantAccountToken;
        }

        /// <summary>
        /// Returns the string with the URL to use for a hosted page request
        /// </summary>
        /// <param name="IsAuthOnlyRequest">TRUE if performing an auth only transaction</param>
        /// <param name="Amount">Amount of the transaction</param>
        /// <param name="OrderId">Customer ID</param>
        /// <param name="UrlAfterHostedPage">Url to redirect to after the payment</param>
        /// <returns></returns>
        public string GetHostedUrl(bool IsAuthOnlyRequest, decimal Amount, int OrderId, string UrlAfterHostedPage)
        {
            this.Amount = Amount;
            this.OrderId = OrderId;
            this.UrlAfterHostedPage = UrlAfterHostedPage;
            return GetHostedUrl(IsAuthOnlyRequest);
        }

        /// <summary>
        /// Returns the string with the URL to use for a hosted page request
        /// </summary>
        /// <param name="IsAuthOnlyRequest">TRUE if performing an auth only transaction</param>
        /// <returns></returns>
        public string GetHostedUrl(bool IsAuthOnlyRequest)
        {
            // The hosted page always uses keyed entry with this device model. Any previous device
            // IP is cleared.
            this.DeviceIpAddress = string.Empty;
            PosDeviceModel = EnumPosDeviceModel.INGENICO_IPP320_USA;
            EntryMode = EnumEntryMode.KEYED;
            IsUsingHostedPage = true;
            // Each validation failure sets m_Response to Error with a message and returns an empty
            // string, without contacting the gateway.
            if (string.IsNullOrEmpty(this.Merchant))
            {
                this.m_Response = ResponseType.Error;
                this.m_sResponseText = "Missing Merchant Token";
                return string.Empty;
            }
            if (this.OrderId == 0)
            {
                this.m_Response = ResponseType.Error;
                this.m_sResponseText = "Missing Order ID";
                return string.Empty;
            }
            if (this.Amount == 0.0M && !IsAuthOnlyRequest)
            {
                this.m_Response = ResponseType.Error;
                this.m_sResponseText = "Missing Amount";
                return string.Empty;
            }
            if (string.IsNullOrEmpty(this.UrlAfterHostedPage))
            {
                this.m_Response = ResponseType.Error;
                this.m_sResponseText = "Missing UrlAfterHostedPage";
                return string.Empty;
            }

            //
            // Send payment request
            //
            if (IsAuthOnlyRequest)
            {
                AuthOnlyRequest();
            }
            else
            {
                SendSaleRequest();
            }
            return (!string.IsNullOrEmpty(UrlHostedPage)) ? UrlHostedPage : string.Empty;
        }

        /// <summary>
        /// Returns the encoded parameters in an array
        /// </summary>
        /// <returns></returns>
        public byte[] GetEncodedParameters()
        {
            return Encoding.UTF8.GetBytes(GetParameters());
        }

        /// <summary>
        /// Posts the web request
        /// </summary>
        /// <param name="url"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public string PostWebRequest(string url, string parameters)
        {
            try
            {
                Log("Posting request [URL: " + url + "]");

                var request = WebRequest.Create(url);
                request.Method = "POST";

                var byteArray = Encoding.UTF8.GetBytes(parameters);

                request.ContentType = "application/x-www-form-urlencoded";
                request.ContentLength = byteArray.Length;

                var dataStream = request.GetRequestStream();
                dataStream.Write(byteArray, 0, byteArray.Length);
                dataStream.Close();

                var response = request.GetResponse();

                dataStream = response.GetResponseStream();
                StreamReader reader = new StreamReader(dataStream);

                string result = reader.ReadToEnd();
                reader.Close();
                dataStream.Close();
                response.Close();

                //
                // Prep the result
                //
                result = result
                    .Replace("src=\"/", "src=\"https://ws.renvitix.com/")
                    .Replace("href=\"/", "href=\"https://ws.renvitix.com/");

                //
                // Return the result
                //
                return result;
            }
            catch (Exception ex)
            {
                Log(ex.ToString());

                //
                // Raise an error
                //
                m_Response = ResponseType.Error;
                string sMessage = string.Empty;
                if (!string.IsNullOrWhiteSpace(ex.Message))
                {
                    sMessage = ex.Message;
                }
                else
                {
                    sMessage = "There was an unknown error.";
                }
                sMessage = sMessage + " [" + url + "]";
                m_sResponseText = sMessage;
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the URL gateway to use for the current request
        /// </summary>
        /// <returns></returns>
        public string GetUrlGateway()
        {
            try
            {
                if (IsDebug)
                {
                    //
                    // Test Server
                    //
                    if (IsUsingHostedPage)
                    {
                        return "https://ws.test.renvitix.com/HostPayService/v1/hostpay/paypage/";
                    }
                    else
                    {
                        return "https://ws.test.renvitix.com/api/v1/transactions";
                    }
                }

                //
                // Live environment
                //
                if (IsUsingHostedPage)
                {
                    return "https://ws.renvitix.com/HostPayService/v1/hostpay/paypage/";
                }
                else
                {
                    return "https://ws.renvitix.com/api/v1/transactions";
                }
            }
            catch (Exception ex)
            {
                //
                // Trap any error
                //
                m_Response = ResponseType.Error;
                if (!string.IsNullOrEmpty(ex.Message))
                {
                    m_sResponseText = "Could not determine the URL gateway due to the following error: " + ex.Message;
                }
                else
                {
                    m_sResponseText = "Could not determine the URL gateway due to an unknown error.";
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Retrieve the URL to the hosted page
        /// </summary>
        /// <returns></returns>
        private string GetUrlHostedPage()
        {
            if (IsUsingHostedPage)
            {
                //
                // Do we need a new URL?
                //
                if (string.IsNullOrEmpty(UrlHostedPage))
                {
                    UrlHostedPage = PostWebRequest(GetUrlGateway(), GetParameters());

                    //
                    // Find and Strip and text before initiation of HTML code to display
                    //
                    int iPos = 0;
                    // The returned HTML is narrowed in steps: first to the text after
                    // "consumerPayPage", then past action=" (8 characters, the attribute name plus
                    // the quote), then cut 2 characters before "method" to drop the closing quote
                    // and the space. Each step is skipped if its marker is not found, or is found
                    // only at index 0.
                    iPos = UrlHostedPage.IndexOf("consumerPayPage");
                    if (iPos > 0)
                    {
                        UrlHostedPage = UrlHostedPage.Substring(iPos);
                    }

                    //
                    // Find and Strip and text before action code to leave only the hosted Url
                    //
                    iPos = UrlHostedPage.IndexOf("action=");
                    if (iPos > 0)
                    {
                        UrlHostedPage = UrlHostedPage.Substring(iPos + 8);
                    }

                    //
                    // Find and Strip and text after the desired Url to leave only the hosted Url
                    //
                    iPos = UrlHostedPage.IndexOf("method");
                    if (iPos > 0)
                    {
                        UrlHostedPage = UrlHostedPage.Substring(0, iPos - 2);
                    }

                    //
                    //Removes the double slash appearing on the url
                    //
                    UrlHostedPage = UrlHostedPage.Replace(@"\\", @"\");
                }

                //
                // Verify the URL we returned is expected
                //
                if (!string.IsNullOrEmpty(UrlHostedPage) &&
                    UrlHostedPage.Length >= 6 &&
                    UrlHostedPage.Substring(0, 6) == "https:")
                {
                    return UrlHostedPage;
                }
                return string.Empty;
            }
            return string.Empty;
        }

        /// <summary>
        /// Does the current charge type require an amount?
        /// </summary>
        private bool DoesChargeTypeRequireAmount()
        {
            // Void and query types send no charge_total, and they skip the zero-amount
            // cancellation.
            switch (ChargeType)
            {
                case EnumChargeType.CREDIT_CARD_VOID:
                case EnumChargeType.CREDIT_CARD_QUERY_PAYMENT:
                case EnumChargeType.CREDIT_CARD_QUERY_CREDIT:
                case EnumChargeType.DEBIT_CARD_QUERY_PURCHASE:
                case EnumChargeType.DEBIT_CARD_QUERY_REFUND:
                case EnumChargeType.ACH_QUERY:
                    return false;

                default:
                    return true;
            }
        }

        /// <summary>
        /// Does the current charge type use tokens?
        /// </summary>
        private bool DoesChargeTypeUseTokens()
        {
            // Only these types are sent straight to the gateway when a PayerIdentifier exists.
            switch (ChargeType)
            {
                case EnumChargeType.CREDIT_CARD_SALE:
                case EnumChargeType.CREDIT_CARD_AUTH:
                case EnumChargeType.DEBIT_CARD_PURCHASE:
                case EnumChargeType.ACH_DEBIT:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Does the current charge type require query data?
        /// </summary>
        private bool DoesChargeTypeUseQuery()
        {
            switch (ChargeType)
            {
                case EnumChargeType.CREDIT_CARD_QUERY_PAYMENT:
                case EnumChargeType.CREDIT_CARD_QUERY_CREDIT:
                case EnumChargeType.DEBIT_CARD_QUERY_PURCHASE:
                case EnumChargeType.DEBIT_CARD_QUERY_REFUND:
                case EnumChargeType.ACH_QUERY:
                    return true;

                default:
                    return false;
            }
        }

        /// <summary>
        /// Does the current charge type require a hosted page?
        /// </summary>
        private bool DoesChargeTypeUseHostedPage()
        {
            // These types are posted directly only when a token is present. Otherwise they wait
            // for a hosted-page reply.
            switch (ChargeType)
            {
                case EnumChargeType.CREDIT_CARD_SALE:
                case EnumChargeType.CREDIT_CARD_AUTH:
                case EnumChargeType.DEBIT_CARD_PURCHASE:
                    return true;

                default:
                    return false;
            }
        }

        /// <summary>
        /// Prepare a string to post to a url gateway
        /// </summary>
        /// <returns></returns>
        public string GetParameters()
        {
            string SessData = "";

            //
            // Account Token
            //
            if (!string.IsNullOrEmpty(Merchant))
            {
                SessData = SessData + "account_token=" + Merchant;
            }

            //
            // Transaction Type
            //
            SessData = SessData + "&transaction_type=" + GetEnumTransactionTypeString(GetTransactionType(this.ChargeType));

            //
            // Charge Type
            //
            SessData = SessData + "&charge_type=" + GetEnumChargeTypeString(this.ChargeType);

            //
            // Standard Information
            //
            if (this.ChargeType != EnumChargeType.CREDIT_CARD_VOID)
            {
                SessData = SessData + "&duplicate_check=NO_CHECK";
                SessData = SessData + "&manage_payer_data=true";
                SessData = SessData + "&protocol_version=13";
            }

            //
            // Order ID
            //
            if (OrderId > 0)
            {
                SessData = SessData + "&order_id=" + OrderId.ToString();
            }

            //
            // Check for an amount
            //
            if (DoesChargeTypeRequireAmount())
            {
                //
                // Money amount
                //
                SessData = SessData + "&charge_total=" + Amount.ToString(CultureInfo.InvariantCulture);

                if (ChargeType == EnumChargeType.DEBIT_CARD_PURCHASE)
                {
                    //
                    //  To obtain funds for an online debit card transaction, the following must be returned 
                    //  from the PIN debit network(s):
                    //    - card number (PAN)
                    //    - cardholder expiry date
                    //    - expiry date
                    //    - track data
                    //    - pin block
                    //    - key management data
                    //  Clients are required to collect the full line of debit card data (or securely store 
                    //  the low track data if storing/tokenizing purposes are needed) identified by the 
                    //  Debit Network(s) they intend to process against.

                    // Account Information
                    SessData += "&account_type=2";
                }

                if (ChargeType == EnumChargeType.ACH_DEBIT)
                {
                    //
                    //  Upon receipt, ACH transactions should be detected through the data comprising
                    //  the transaction request message. If this data is not present on the purchase
                    //  request message, the funds will also be available with only the inclusion of
                    //  the bankaccountnumber and bankroutingnumber along with any billing information.
                    //
                    if (!string.IsNullOrEmpty(m_checks.m_AccountNumber)) { SessData = SessData + "&account_number=" + m_checks.m_AccountNumber; }
                    if (!string.IsNullOrEmpty(m_checks.m_RoutingNumber)) { SessData = SessData + "&routing_number=" + m_checks.m_RoutingNumber; }
                    SessData = SessData + "&transaction_condition_code=" + GetEnumAchTransactionConditionCode(AchTransactionConditionCode); 

                    //
                    // Get the payer identifier
                    //
                    if (!string.IsNullOrEmpty(PayerIdentifier))
                    {
                        //
                        // When sending the Payer Identifier, do NOT include a uid or a billing name, especially an empty one
                        //
                        SessData = SessData + "&payer_identifier=" + PayerIdentifier;
                        // span is sent only when it is exactly 4 characters long.
                        if (!string.IsNullOrEmpty(SecurePrimaryAccountNumber) &&
                            SecurePrimaryAccountNumber.Length == 4)
                        {
                            SessData = SessData + "&span=" + SecurePrimaryAccountNumber;
                        }
                    }
                    else
                    {
                        //
                        // When NOT sending the Payer Identifier, you MUST include a uid or a billing name
                        //

                        //
                        // Name on the account
                        //
                        bool bHasCompanyName = !string.IsNullOrEmpty(m_checks.m_CompanyName);
                        bool bHasFirstName = !string.IsNullOrEmpty(m_checks.m_FirstName);
                        bool bHasLastName = !string.IsNullOrEmpty(m_checks.m_LastName);
                        // A name is always sent when no token is used. The company name is
                        // preferred, then first and last name, and "Unknown" is used when none is
                        // set.
                        if (!bHasCompanyName && !bHasFirstName && !bHasLastName)
                        {
                            SessData += "&name_on_account=Unknown";
                        }
                        else if (!string.IsNullOrEmpty(m_checks.m_CompanyName))
                        {
                            SessData = SessData + "&name_on_account=" + Uri.EscapeDataString(m_checks.m_CompanyName.Trim());
                        }
                        else
                        {
                            SessData = SessData + "&name_on_account=" + Uri.EscapeDataString((m_checks.m_FirstName + " " + m_checks.m_LastName).Trim());
                        }

                        //
                        //Account type
                        //
                        SessData = SessData + "&account_type=" + Convert.ToInt16(m_checks.m_AccountType);

                        //
                        //Account class
                        //
                        SessData = SessData + "&account_class=" + Convert.ToInt16(m_checks.m_AccountClass);

                        //
                        //Account number
                        //
                        if (!string.IsNullOrEmpty(m_checks.m_AccountNumber)) { SessData = SessData + "&account_number=" + m_checks.m_AccountNumber; }

                        //
                        //Routing  number
                        //
                        if (!string.IsNullOrEmpty(m_checks.m_RoutingNumber)) { SessData = SessData + "&routing_number=" + m_checks.m_RoutingNumber; }
                    }

                    //
                    //Entry mode
                    //
                    SessData = SessData + "&entry_mode=" + GetEnumEntryModeString(EnumEntryMode.KEYED);
                }

                //
                // Get the payer identifier
                //
                if (!string.IsNullOrEmpty(PayerIdentifier))
                {
                    //
                    // When sending the Payer Identifier, do NOT include a uid or a billing name, especially an empty one
                    //
                    SessData = SessData + "&payer_identifier=" + PayerIdentifier;
                    if (!string.IsNullOrEmpty(SecurePrimaryAccountNumber) &&
                        SecurePrimaryAccountNumber.Length == 4)
                    {
                        SessData = SessData + "&span=" + SecurePrimaryAccountNumber;
                    }
                }
                else
                {
                    //
                    // General transaction request
                    //
                    if (DoesChargeTypeUseHostedPage())
                    {
                        //
                        // URL for the customer to return to after the payment
                        //
                        if (!string.IsNullOrEmpty(UrlAfterHostedPage))
                        {
                            SessData = SessData + "&return_url=" + UrlAfterHostedPage;
                        }

                        //
                        // Details for how the transaction is entered
                        //
                        if (!IsOnlinePayment)
                        {
                            SessData = SessData + "&entry_mode=" + GetEnumEntryModeString(this.EntryMode);
                            SessData = SessData + "&pos_device_model=" + GetEnumPosDeviceModelString(this.PosDeviceModel);
                        }
                        else
                        {
                            SessData = SessData + "&entry_mode=" + GetEnumEntryModeString(EnumEntryMode.KEYED);
                        }
                    }

                    //
                    // Options for hosted page
                    //
                    if (IsUsingHostedPage)
                    {
                        // Page style
                        SessData += "&font-family=Tahoma;";
                        SessData += "&font-size=large;";
                        SessData += "&color=#004772;";
                        SessData += "&background-color=White;";
                        SessData += "&btn-color=White;";
                        SessData += "&btn-background-color=SlateGray;";
                        SessData += "&btn-border-top-left-radius=0.5em;";
                        SessData += "&btn-border-top-right-radius=0.5em;";
                        SessData += "&btn-border-bottom-left-radius=0.5em;";
                        SessData += "&btn-border-bottom-right-radius=0.5em;";
                        SessData += "&btn-border-color=Black;";
                        SessData += "&btn-border-style=solid;";
                        SessData += "&btn-border-width=2px;";
                        SessData += "&btn-font-size=large;";
                        SessData += "&section-header-font-size=16px;";
                        SessData += "&line-spacing-size=5px;";
                        SessData += "&input-field-height=16px;";

                        // Timeout
                        SessData += "&timeout_milliseconds=900000";

                        // Totals
                        SessData += "&charge_total_label=Amount";
                        SessData += "&charge_type_label=Type";

                        // Field Validation
                        SessData += "&card_brand=";
                        if (IsVisaAccepted) { SessData += "VISA,"; }
                        if (IsMasterCardAccepted) { SessData += "MC,"; }
                        if (IsAmexAccepted) { SessData += "AMEX,"; }
                        if (IsDiscoverAccepted) { SessData += "DISCOVER,"; }
                        // The trailing comma is removed from the brand list. If no brand is
                        // accepted, "card_brand=" is sent empty.
                        if (SessData.Substring(SessData.Length - 1, 1) == ",")
                        {
                            SessData = SessData.Substring(0, SessData.Length - 1);
                        }
                        SessData += "&bill_name_format=true";
                        SessData += "&bill_customer_title_visible=false";
                        SessData += "&bill_first_name_mandatory=true";
                        SessData += "&bill_middle_name_visible=false";
                        SessData += "&bill_last_name_mandatory=true";
                        SessData += "&bill_company_visible=false";
                        SessData += "&bill_address_one_label=Address";
                        SessData += "&bill_address_one_mandatory=true";
                        SessData += "&bill_address_two_visible=false";
                        SessData += "&bill_city_visible=false";
                        SessData += "&bill_state_or_province_visible=false";
                        SessData += "&bill_country_code_visible=false";
                        SessData += "&bill_postal_code_mandatory=true";
                        SessData += "&credit_card_verification_number_mandatory=true";
                    }
                }
            }

            //
            // General request information
            //
            SessData = SessData + "&full_detail_flag=true";

            //
            // Clean up the request
            //
            SessData = SessData.Replace(" ", "%20");

            //
            // Log and return result
            //
            Log("Request...");
            // The merchant token is masked in the log wherever it appears.
            Log(string.IsNullOrEmpty(Merchant) ? SessData : SessData.Replace(Merchant, "****"));
            Parameters = SessData;
            return SessData;
        }

        /// <summary>
        /// Converts the ENUM EnumTransactionType into a text string
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        private string GetEnumTransactionTypeString(EnumTransactionType e)
        {
            switch (e)
            {
                case EnumTransactionType.DEBIT_CARD:
                    return "DEBIT_CARD";
                case EnumTransactionType.ACH:
                    return "ACH";
                case EnumTransactionType.CREDIT_CARD:
                default:
                    return "CREDIT_CARD";
            }
        }

        /// <summary>
        /// Converts the ENUM EnumPosDeviceModel into a text string
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        private string GetEnumPosDeviceModelString(EnumPosDeviceModel e)
        {
            switch (e)
            {
                case EnumPosDeviceModel.IDTECH_MSR_KBE:
                    return "idtech_msr_clr_kbe";
                case EnumPosDeviceModel.MAGTEK_DYNAMAG_KBE:
                    return "magtek_dynamag_kbe";
                case EnumPosDeviceModel.MAGTEK_IPAD_KBE:
                    return "magtek_ipad_kbe";
                case EnumPosDeviceModel.MAGTEK_DYNAPRO_SC:
                    // MAGTEK_DYNAPRO_SC is sent with the same device code as MAGTEK_IPAD_HID.
                    return "magtek_ipad_hid";
                case EnumPosDeviceModel.MAGTEK_IPAD_HID:
                    return "magtek_ipad_hid";
                case EnumPosDeviceModel.MAGTEK_IPAD_HID_SC:
                    return "magtek_ipad_hid_sc";
                case EnumPosDeviceModel.MAGTEK_BULLET_KBE:
                    return "magtek_bullet_kbe";
                case EnumPosDeviceModel.INGENICO_IPP320_USA:
                // Both Ingenico models other than the US IPP320 also fall to the generic code.
                default:
                    return "generic_msr_clr_kbe";
            }
        }

        /// <summary>
        /// Converts the ENUM EnumEntryMode into a text string
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        private string GetEnumEntryModeString(EnumEntryMode e)
        {
            switch (e)
            {
                case EnumEntryMode.EMV:
                    return "EMV";
                case EnumEntryMode.KEYED:
                    return "KEYED";
                case EnumEntryMode.SWIPED:
                    return "SWIPED";
                case EnumEntryMode.AUTO:
                default:
                    return "AUTO";
            }
        }

        /// <summary>
        /// Converts the ENUM EnumAchTransactionConditionCode into a text string
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        private string GetEnumAchTransactionConditionCode(EnumAchTransactionConditionCode e)
        {
            switch (e)
            {
                case EnumAchTransactionConditionCode.CCD_CorporateCreditOrDebit:
                    return "53";
                case EnumAchTransactionConditionCode.PPD_PrearrangedPayment:
                    return "50";
                case EnumAchTransactionConditionCode.TEL_PhoneAchPayment:
                    return "51";
                case EnumAchTransactionConditionCode.WEB_EcommerceAchPayment:
                    return "52";
                // A value outside 50–53 is sent as "0".
                default:
                    return "0";
            }
        }

        /// <summary>
        /// Converts the ENUM EnumChargeType into a text string
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        private string GetEnumChargeTypeString(EnumChargeType e)
        {
            switch (e)
            {
                case EnumChargeType.ACH_CREDIT:
                case EnumChargeType.CREDIT_CARD_CREDIT:
                    return "CREDIT";
                case EnumChargeType.ACH_DEBIT:
                    return "DEBIT";
                case EnumChargeType.ACH_QUERY:
                    return "QUERY";
                case EnumChargeType.CREDIT_CARD_ADJUSTMENT:
                    return "ADJUSTMENT";
                case EnumChargeType.CREDIT_CARD_AUTH:
                    return "AUTH";
                case EnumChargeType.CREDIT_CARD_CAPTURE:
                    return "CAPTURE";
                case EnumChargeType.CREDIT_CARD_FORCE_SALE:
                    return "FORCE_SALE";
                case EnumChargeType.CREDIT_CARD_QUERY_CREDIT:
                    return "QUERY_CREDIT";
                case EnumChargeType.CREDIT_CARD_QUERY_PAYMENT:
                    return "QUERY_PAYMENT";
                case EnumChargeType.CREDIT_CARD_VOID:
                    return "VOID";
                case EnumChargeType.DEBIT_CARD_PURCHASE:
                    return "PURCHASE";
                case EnumChargeType.DEBIT_CARD_QUERY_PURCHASE:
                    return "QUERY_PURCHASE";
                case EnumChargeType.DEBIT_CARD_QUERY_REFUND:
                    return "QUERY_REFUND";
                case EnumChargeType.DEBIT_CARD_REFUND:
                    return "REFUND";
                case EnumChargeType.CREDIT_CARD_SALE:
                default:
                    return "SALE";
            }
        }

        /// <summary>
        /// Returns the transaction type that belongs to the charge type
        /// </summary>
        /// <param name="ct"></param>
        /// <returns></returns>
        private EnumTransactionType GetTransactionType(EnumChargeType ct)
        {
            switch (ct)
            {
                case EnumChargeType.ACH_DEBIT:
                case EnumChargeType.ACH_CREDIT:
                case EnumChargeType.ACH_QUERY:
                    return EnumTransactionType.ACH;

                case EnumChargeType.DEBIT_CARD_PURCHASE:
                case EnumChargeType.DEBIT_CARD_REFUND:
                case EnumChargeType.DEBIT_CARD_QUERY_PURCHASE:
                case EnumChargeType.DEBIT_CARD_QUERY_REFUND:
                    return EnumTransactionType.DEBIT_CARD;

                case EnumChargeType.CREDIT_CARD_SALE:
                case EnumChargeType.CREDIT_CARD_AUTH:
                case EnumChargeType.CREDIT_CARD_CAPTURE:
                case EnumChargeType.CREDIT_CARD_VOID:
                case EnumChargeType.CREDIT_CARD_CREDIT:
                case EnumChargeType.CREDIT_CARD_ADJUSTMENT:
                case EnumChargeType.CREDIT_CARD_QUERY_PAYMENT:
                case EnumChargeType.CREDIT_CARD_QUERY_CREDIT:
                default:
                    return EnumTransactionType.CREDIT_CARD;
            }
        }

        /// <summary>
        /// Generate a TOKEN for future transactions
        /// </summary>
        /// <param name="XWebID"></param>
        /// <param name="TerminalID"></param>
        /// <param name="AuthKey"></param>
        public void GenerateToken(string XWebID, string TerminalID, string AuthKey)
        {
            if (string.IsNullOrEmpty(XWebID) || string.IsNullOrEmpty(TerminalID) || string.IsNullOrEmpty(AuthKey))
            {
                this.m_Response = ResponseType.Error;
                this.m_sResponseText = "Missing required credentials: XWebID, TerminalID, or AuthKey.";
                return;
            }
            // Credential values are concatenated into the XML without escaping, so '<' or '&' in
            // one makes the request malformed.
            string sRequest = "<?xml version=\"1.0\"?><GatewayRequest>";
            sRequest = sRequest + "<XWebID>" + XWebID + "</XWebID>";
            sRequest = sRequest + "<TerminalID>" + TerminalID + "</TerminalID>";
            sRequest = sRequest + "<AuthKey>" + AuthKey + "</AuthKey>";
            sRequest = sRequest + "<SpecVersion>XWeb3.6</SpecVersion>";
            sRequest = sRequest + "<POSType>PC</POSType>";
            sRequest = sRequest + "<PinCapabilities>FALSE</PinCapabilities>";
            sRequest = sRequest + "<TrackCapabilities>NONE</TrackCapabilities>";
            sRequest = sRequest + "<TransactionType>AliasCreateTransaction</TransactionType>";
            if (!string.IsNullOrWhiteSpace(this.m_creditCard.Account))
            {
                sRequest = sRequest + "<AcctNum>" + SecurityElement.Escape(this.m_creditCard.Account) + "</AcctNum>";
            }
            if (!string.IsNullOrWhiteSpace(this.m_creditCard.ExpDate))
            {
                sRequest = sRequest + "<ExpDate>" + SecurityElement.Escape(this.m_creditCard.ExpDate) + "</ExpDate>";
            }
            if (!string.IsNullOrWhiteSpace(this.m_creditCard.Address))
            {
                sRequest = sRequest + "<Address>" + SecurityElement.Escape(this.m_creditCard.Address) + "</Address>";
            }
            if (!string.IsNullOrWhiteSpace(this.m_creditCard.Zip))
            {
                sRequest = sRequest + "<ZipCode>" + SecurityElement.Escape(this.m_creditCard.Zip) + "</ZipCode>";
            }
            sRequest = sRequest + "</GatewayRequest>";

            // The AuthKey, card number and expiry date are masked in the log.
            string sLog = sRequest;
            if (!string.IsNullOrWhiteSpace(this.m_creditCard.Account)) { sLog = sLog.Replace("<AcctNum>" + SecurityElement.Escape(this.m_creditCard.Account) + "</AcctNum>", "<AcctNum>****</AcctNum>"); }
            if (!string.IsNullOrWhiteSpace(this.m_creditCard.ExpDate)) { sLog = sLog.Replace("<ExpDate>" + SecurityElement.Escape(this.m_creditCard.ExpDate) + "</ExpDate>", "<ExpDate>****</ExpDate>"); }
            Log(sLog.Replace(AuthKey, "****"));
            if (IsDebug)
            {
                FullResponse = PostWebRequest("https://test.t3secure.net/x-chargeweb.dll", sRequest);
            }
            else
            {
                FullResponse = PostWebRequest("https://gw.t3secure.net/x-chargeweb.dll", sRequest);
            }
            Log(FullResponse);
            if (string.IsNullOrEmpty(FullResponse)) { return; }

            // Process the response
            StringReader stringReader = new StringReader(FullResponse);
            XmlReader xmlReader = XmlReader.Create(stringReader);
            DataSet ds = new DataSet();
            ds.ReadXml(xmlReader);

            // Only the first table and its first row are read. If the reply is not XML, ReadXml
            // throws, and if it is empty, indexing throws.
            DataView dv = new DataView(ds.Tables[0]);
            if (dv.Table.Columns.Contains("ResponseCode"))
            {
                string Response = dv[0]["ResponseCode"].ToString();
                // In this reply format, "005" counts as approval. The returned alias becomes the
                // card's payer token and PayerIdentifier, so it is used by later token-based
                // requests.
                if (Response == "005")
                {
                    this.m_Response = ResponseType.Approved;
                    this.m_creditCard.PayerIdentifierToken = Response = dv[0]["Alias"].ToString();
                    PayerIdentifier = Response;
                }
                else
                {
                    this.m_Response = ResponseType.Declined;
                    this.m_sResponseText = dv[0]["ResponseDescription"].ToString();
                }
            }
        }

        /// <summary>
        /// ACH transaction
        /// </summary>
        public override void AchRequest()
        {
            IsUsingHostedPage = false;
            ChargeType = EnumChargeType.ACH_DEBIT;
            FullResponse = string.Empty;
            ProcessResponse();
        }

        /// <summary>
        /// process the response
        /// </summary>
        public override void ProcessResponse()
        {
            //
            // process the response
            //
            ResponseType OriginalResponse = ResponseType.Error;
            string OriginalMessage = string.Empty;
            ResponseType Response = ResponseType.Error;
            string ResponseMessage = string.Empty;
            bool bIsSafetechOK = false;

            //
            // Response contains QueryString?
            //
            if (!string.IsNullOrEmpty(QueryString))
            {
                //
                // Fix query string
                //
                QueryString = QueryString.Replace("{", "").Replace("}", "");
                // Braces and a leading '?' are removed so the string can be parsed as bare
                // field=value pairs. The charge type is then treated as a payment query.
                if (QueryString.Length > 0 && QueryString.Substring(0, 1) == "?") { QueryString = QueryString.Substring(1); }
                ChargeType = EnumChargeType.CREDIT_CARD_QUERY_PAYMENT;
                string field = "";
                string data = "";
                char state = '&';
                // The scan is character by character, and a pair is committed only when a '&' is
                // seen with both field and data non-empty. A '&' is appended so the final pair is
                // also committed. Only order_id is read from the query string.
                foreach (char c in QueryString + "&")
                {
                    switch (c)
                    {
                        case '&':
                            //
                            // Set the next state
                            //
                            state = c;
                            break;

                        case '=':
                            //
                            // Set the next state
                            //
                            state = c;
                            break;

                        default:
                            //
                            // Save data using state
                            //
                            if (state == '&') { field += c.ToString(); }
                            if (state == '=') { data += c.ToString(); }
                            break;
                    }

                    //
                    // Save data using state, then wipe for next use
                    //
                    if (c == '&' && !string.IsNullOrEmpty(field) && !string.IsNullOrEmpty(data))
                    {
                        switch (field)
                        {
                            case "order_id":
                                // The literal "null" is skipped. Any other non-numeric value makes
                                // Convert.ToInt32 throw.
                                if (!string.IsNullOrEmpty(data) && data != "null")
                                {
                                    OrderId = Convert.ToInt32(data);
                                }
                                break;
                        }
                        field = data = string.Empty;
                    }
                }
            }

            //
            // Check the response type to see if we need to send a request to the gateway
            //
            if (string.IsNullOrEmpty(FullResponse) && !DoesChargeTypeUseHostedPage() ||
                DoesChargeTypeUseTokens() && !string.IsNullOrEmpty(PayerIdentifier))
            {
                //
                // Amount is now zero, so fail the request
                //
                if (this.Amount == 0.0M && DoesChargeTypeRequireAmount())
                {
                    this.m_Response = ResponseType.Cancelled;
                    this.m_sResponseText = "The charge amount must be greater than 0.";
                }
                else
                {
                    //
                    // Send request
                    //
                    IsUsingHostedPage = false;
                    FullResponse = PostWebRequest(GetUrlGateway(), GetParameters());
                    if (string.IsNullOrEmpty(FullResponse)) { ResponseMessage = m_sResponseText; }
                }
            }

            //
            // Process the response
            //
            if (!string.IsNullOrWhiteSpace(FullResponse))
            {
                Log("Response...");
                Log(FullResponse);
                string field = "";
                string data = "";
                char state = '&';
                string expDatePart = "";
                // The reply is parsed as '&'-separated field=value pairs, and a pair is stored
                // only when the next '&' arrives. A '&' is appended to the reply so the last pair
                // is also stored.
                foreach (char c in FullResponse + "&")
                {
                    switch (c)
                    {
                        case '&':
                            //
                            // Set the next state
                            //
                            state = c;
                            break;

                        case '=':
                            //
                            // Set the next state
                            //
                            state = c;
                            break;

                        default:
                            //
                            // Save data using state
                            //
                            if (state == '&') { field += c.ToString(); }
                            if (state == '=') { data += c.ToString(); }
                            break;
                    }

                    //
                    // Save data using state, then wipe for next use
                    //
                    if (c == '&')
                    {
                        //
                        // Save data using state, then wipe for next use
                        //
                        if (!string.IsNullOrEmpty(field) && !string.IsNullOrEmpty(data))
                        {
                            switch (field)
                            {
                                //
                                // SafeType Response
                                //
                                case "original_response_code":
                                case "original_response_code_text":
                                    //
                                    // Denote that SofTech is OK
                                    //
                                    bIsSafetechOK = true;

                                    //
                                    // Save the data
                                    //
                                    if (field == "original_response_code") { OriginalResponse = GetResponseType(data); }
                                    if (field == "original_response_code_text") { OriginalMessage = data; }
                                    break;

                                //
                                // Response
                                //
                                case "response_code":
                                    Response = GetResponseType(data);
                                    break;
                                case "response_code_text":
                                    ResponseMessage = data;
                                    break;

                                // The month and year may arrive in either order. Whichever comes
                                // first is held in expDatePart, and the second one completes the
                                // value. For example, expire_month=12 followed by expire_year=27
                                // gives "1227", and the reverse order gives the same result. If
                                // only one of the two arrives, ExpDate is not set.
                                case "expire_month":
                                    if (expDatePart.Length == 0)
                                    {
                                        //
                                        // Save month for later when we have the year
                                        //
                                        expDatePart = data;
                                    }
                                    else
                                    {
                                        //
                                        // Save full date
                                        //
                                        expDatePart = data + expDatePart;
                                        this.m_creditCard.ExpDate = expDatePart;
                                    }
                                    break;

                                case "customer_receipt":
                                    //
                                    // Customer receipt info, URL encoded
                                    //
                                    this.m_creditCard.ReceiptInfo = Renvitix.HttpUtility.UrlDecode(data);
                                    break;

                                case "billing_zip_code": this.m_creditCard.Zip = data; break;
                                case "billing_address_1": this.m_creditCard.Address = data; break;
                                case "card_brand": this.m_creditCard.CardTypeFromDevice = GetCardType(data); break;

                                // The year is appended after a month that is already held, so the
                                // layout stays month followed by year whichever field comes first.
                                case "expire_year":
                                    if (expDatePart.Length == 0)
                                    {
                                        //
                                        // Save year for later when we have the month
                                        //
                                        expDatePart = data;
                                    }
                                    else
                                    {
                                        //
                                        // Save full date
                                        //
                                        expDatePart = expDatePart + data;
                                        this.m_creditCard.ExpDate = expDatePart;
                                    }
                                    break;

                                case "credit_card_verification_response": this.m_CvvResponse = GetCvvResponse(data); break;
                                case "avs_code": this.m_AvsResult = GetAvsResult(data); break;
                                case "order_id": OrderId = Convert.ToInt32(data); break;
                                case "span": this.m_creditCard.LastFour = data; break;

                                //
                                // Special case, we just got a lookup, so update the info we can from the response
                                //
                                case "original_authorized_amount":
                                    //
                                    // The original authorized amount is used for the capture charge type operation
                                    // As long as the charge type is only "capture" then we should override the Amount variable
                                    //
                                    if (!FullResponse.Contains("captured_amount"))
                                    {
                                        if (!string.IsNullOrEmpty(data)) { Amount = Convert.ToDecimal(data); }
                                    }
                                    break;

                                case "captured_amount":
                                    //
                                    // The captured amount is used for the charge types: query card & capture
                                    //
                                    if (!string.IsNullOrEmpty(data)) { Amount = Convert.ToDecimal(data); }
                                    break;
                                case "bill_first_name": this.m_creditCard.FirstName = data; break;
                                case "bill_last_name": this.m_creditCard.LastName = data; break;
                                // The account is kept as the bin followed by "...". The last four
                                // digits are appended after parsing, for example "411111" plus
                                // "1234" gives "411111...1234".
                                case "bin": this.m_creditCard.FirstFour = data; this.m_creditCard.Account = data + "..."; break;
                                case "payer_identifier": this.m_creditCard.PayerIdentifierToken = PayerIdentifier = data; break;

                                case "bank_approval_code": m_sApprovalCode = data; break;
                                case "receipt_transaction_id": TransId = data; break;

                                default:
                                    break;
                            }
                        }
                        field = data = "";
                    }
                }
            }

            //
            // If you divide the name with a blank space then it assigns it to first name automatically
            // we need to fix any problem if the name is concatenate and doesn't have blank space
            // look for a upper case letter which means a new word is typed
            //
            int iCounter = 0;
            string firstName = string.Empty;
            string lastName = string.Empty;
            bool isLastName = false;
            // A name that arrives as a single FirstName with no LastName is split at the first
            // uppercase letter after the first character. Everything from that letter onward
            // becomes the last name. For example, "JohnSmith" gives "John" and "Smith", while
            // "John" stays "John" with an empty last name.
            if (!string.IsNullOrEmpty(this.m_creditCard.FirstName) && string.IsNullOrEmpty(this.m_creditCard.LastName))
            {
                foreach (char c in this.m_creditCard.FirstName)
                {
                    if (iCounter != 0)
                    {
                        if (char.IsUpper(c))
                        {
                            isLastName = true;
                        }

                        if (!isLastName)
                        {
                            firstName = firstName + c.ToString();
                        }
                        else
                        {
                            lastName = lastName + c.ToString();
                        }
                    }
                    else
                    {
                        firstName = firstName + c;
                    }

                    iCounter++;
                }

                m_creditCard.FirstName = firstName;
                m_creditCard.LastName = lastName;
            }

            //
            // SofTech Response
            //
            if (bIsSafetechOK)
            {
                Response = OriginalResponse;
                ResponseMessage = OriginalMessage;
            }

            //
            // Update the response variables
            //
            this.m_Response = Response;
            this.m_sResponseText = ResponseMessage;

            //
            // Save the name back into the Customer Name and Credit Card Name property
            //
            this.customerName = this.m_creditCard.Name = (this.m_creditCard.FirstName + " " + this.m_creditCard.LastName).Trim();

            //
            // Concatenate the last four number with the account number.
            //
            m_creditCard.Account += m_creditCard.LastFour;

            //
            // Create a default receipt if none is provided
            //
            if (string.IsNullOrEmpty(this.m_creditCard.ReceiptInfo))
            {
                if (OrderId > 0)
                {
                    this.m_creditCard.ReceiptInfo += "Order ID: " + OrderId + Environment.NewLine;
                }

                // TRANS TYPE
                switch (ChargeType)
                {
                    case EnumChargeType.CREDIT_CARD_AUTH:
                        this.m_creditCard.ReceiptInfo += "Trans Type: Authorization" + Environment.NewLine;
                        break;
                    case EnumChargeType.CREDIT_CARD_CREDIT:
                        this.m_creditCard.ReceiptInfo += "Trans Type: Refund" + Environment.NewLine;
                        break;
                    case EnumChargeType.CREDIT_CARD_VOID:
                        this.m_creditCard.ReceiptInfo += "Trans Type: Void" + Environment.NewLine;
                        break;
                    case EnumChargeType.CREDIT_CARD_SALE:
                    case EnumChargeType.CREDIT_CARD_FORCE_SALE:
                    case EnumChargeType.CREDIT_CARD_QUERY_PAYMENT:
                        this.m_creditCard.ReceiptInfo += "Trans Type: Sale" + Environment.NewLine;
                        break;
                    case EnumChargeType.ACH_DEBIT:
                        this.m_creditCard.ReceiptInfo += "Trans Type: ACH Debit" + Environment.NewLine;
                        break;
                    default:
                        this.m_creditCard.ReceiptInfo += "Trans Type: Other" + Environment.NewLine;
                        break;
                }

                //
                // Date/Time
                //
                m_creditCard.ReceiptInfo += "Date/Time: " + DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToLongTimeString() + Environment.NewLine;

                //
                // CARD TYPE
                //
                this.m_creditCard.ReceiptInfo += "Card Type: " + this.m_creditCard.CardType(m_creditCard.CardTypeFromDevice) + Environment.NewLine;

                //
                // CARD NUMBER
                //
                if (!string.IsNullOrEmpty(m_creditCard.LastFour))
                {
                    this.m_creditCard.ReceiptInfo += "Card Number: ..." + m_creditCard.LastFour + Environment.NewLine;
                }

                //
                // CARD EXP.
                //
                if (m_creditCard.ExpDate != null &&
                    m_creditCard.CardTypeFromDevice != CardType.MasterCard &&
                    m_creditCard.CardTypeFromDevice != CardType.Visa &&
                    !string.IsNullOrEmpty(m_creditCard.ExpDate))
                {
                    this.m_creditCard.ReceiptInfo += @"Card Exp.: " + m_creditCard.ExpDate + Environment.NewLine;
                }

                //
                // Status
                //
                switch (m_Response)
                {
                    case ResponseType.Approved: this.m_creditCard.ReceiptInfo += "Approval Status: Approved" + Environment.NewLine; break;
                    case ResponseType.Cancelled: this.m_creditCard.ReceiptInfo += "Approval Status: Cancelled" + Environment.NewLine; break;
                    case ResponseType.Declined: this.m_creditCard.ReceiptInfo += "Approval Status: Declined" + Environment.NewLine; break;
                    case ResponseType.Pending: this.m_creditCard.ReceiptInfo += "Approval Status: Pending" + Environment.NewLine; break;
                    case ResponseType.Settled: this.m_creditCard.ReceiptInfo += "Approval Status: Settled" + Environment.NewLine; break;
                    default: this.m_creditCard.ReceiptInfo += "Approval Status: Error" + Environment.NewLine; break;
                }

                //
                // APPROVAL CODE
                //
                if (!string.IsNullOrEmpty(m_sApprovalCode))
                {
                    this.m_creditCard.ReceiptInfo += "Approval Code: " + m_sApprovalCode + Environment.NewLine;
                }
            }

            //
            // Save receipt as the credit card receipt info
            //
            m_creditCard.ReceiptInfo = "Credit Card Details:" + Environment.NewLine + this.m_creditCard.ReceiptInfo;

            //
            // Remove other fields from the end, trim them off
            //
            if (this.m_creditCard.ReceiptInfo.IndexOf("Total Amount") > 0)
            {
                this.m_creditCard.ReceiptInfo = this.m_creditCard.ReceiptInfo.Substring(0, this.m_creditCard.ReceiptInfo.IndexOf("Total Amount"));
            }

            //
            // Update the check information
            //
            if (ChargeType == EnumChargeType.ACH_DEBIT)
            {
                m_checks.ReceiptInfo = this.m_creditCard.ReceiptInfo;
            }
        }
    }
}
