using System;
using System.Data;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Net;
using System.Diagnostics;
using System.Reflection;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Globalization;

namespace Velsatro.Financial.Processing
{
    /// <summary>
    /// This class formats messages and validates the structure of the request to make sure it is valid.
    /// We call this class from an application in order to process messages to a host.
    /// </summary>
    public class Cayan : ProcessorBase, IWelcome
    {
        #region Variables

        /// <summary>Cayan must return this for the auth only transactions.</summary>
        public System.Drawing.Bitmap SignatureBmp = null;

        /// <summary>Customers will see this text when the POS system processes a request.</summary>
        public string FacilityNameDisplayedToCustomer;

        /// <summary>This can be the terminal ID.  This is optional.</summary>
        public string ClerkId;

        /// <summary>This is optional.</summary>
        public string TerminalId;

        /// <summary>This is optional.</summary>
        public string LogoLocation;

        /// <summary>This is optional.</summary>
        public string MerchantTransactionId;

        /// <summary>The timeout value in seconds to wait for a response from the device or the IP Address.</summary>
        public int Timeout = 120;

        //----------------------------------

        /// <summary>Reading the xml response from a URL.</summary>
        public string Response_Xml;

        /// <summary>Response to canceling a request.</summary>
        public Enum_ResponseCancel ResponseCancel;

        /// <summary>Response to keyed sale.</summary>
        public Enum_ResponseKeyedSale ResponseKeyedSale;

        /// <summary>Response to a status check.</summary>
        public Enum_ResponseStatusCheck ResponseStatusCheck;

        /// <summary>Response to line item operations.</summary>
        public LineItem.Enum_Response ResponseLineItem;

        /// <summary>Class for payment responses.</summary>
        public PaymentResponse ResponsePayment;

        /// <summary>This is the total discount values that were returned by the device.</summary>
        public DataTable DiscountsList = new DataTable();

        public string CED_SerialNumber;
        public string CED_ApplicationVersion;
        public string CED_OSVersion;
        public int CED_CurrentScreen;
        public string CED_CurrentScreenDescription;

        //----------------------------------
        /// <summary>This is optional.</summary>
        public string RegisterNumber;

        private string Required_MerchantName;
        private string Required_MerchantSiteId;
        private string Required_MerchantKey;

        #endregion

        #region Constructors

        /// <summary>
        /// Empty Constructor
        /// </summary>
        public Cayan()
        {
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

        #endregion

        #region DLL Methods

        /// <summary>
        /// Gets the credit card.
        /// </summary>
        /// <returns></returns>
        public CreditCard GetCreditCard()
        {
            return m_creditCard;
        }

        //-------------------------------------------------------------------------------------------------

        /// <summary>
        /// This function will void a transaction.
        /// </summary>
        public override void VoidTransactionRequest()
        {
            try
            {
                //Check the all the required variables have been set by the user.
                if (OrderId <= 0)
                {
                    m_sResponseText = "The Order Id must be greater than 0.";
                    m_Response = ResponseType.Error;
                    return;
                }

                //Call the service.
                Velsatro.Financial.Processing.CayanCreditService.CreditSoapClient voidClient = new Velsatro.Financial.Processing.CayanCreditService.CreditSoapClient();
                Velsatro.Financial.Processing.CayanCreditService.CreditResponse4 response = new Velsatro.Financial.Processing.CayanCreditService.CreditResponse4();
                System.Threading.Thread voidThread = new System.Threading.Thread(delegate ()
                {
                    response = voidClient.Void(Required_MerchantName, Required_MerchantSiteId, Required_MerchantKey, OrderId.ToString(), RegisterNumber, MerchantTransactionId);
                });
                voidThread.Start();

                //This is to time-out a transaction just in case we do not get a response.
                for (int waitCount = 0; string.IsNullOrEmpty(response.ApprovalStatus) == true && waitCount <= Timeout; waitCount++)
                {
                    System.Threading.Thread.Sleep(1000);
                }

                if (string.IsNullOrEmpty(response.ApprovalStatus) == false)
                {
                    m_Response = GetResponseType(response.ApprovalStatus);
                    m_sApprovalCode = response.AuthorizationCode;
                    m_creditCard.CardTypeFromDevice = GetCardType(response.CardType.ToString());
                    m_creditCard.Name = response.Cardholder;
                    if (response.CardNumber.Length >= 4)
                    {
                        m_creditCard.LastFour = response.CardNumber.Substring(response.CardNumber.Length - 4, 4);
                    }
                    m_AvsResult = GetAvsResult(response.AvsResponse);
                    m_CvvResponse = GetCvvResponse(response.CvResponse);
                    m_sResponseText = response.ErrorMessage;
                    if (string.IsNullOrEmpty(response.Amount) == false)
                    {
                        Amount = Convert.ToDecimal(response.Amount);
                    }
                    else
                    {
                        Amount = 0.00M;
                    }
                    m_AvsResult = GetAvsResult(response.AvsResponse);
                    m_creditCard.Name = response.Cardholder;
                    m_creditCard.Account = response.CardNumber;
                    m_creditCard.CardTypeFromDevice = GetCardType(response.CardType.ToString());
                    m_CvvResponse = GetCvvResponse(response.CvResponse);
                    PayerIdentifier = m_creditCard.PayerIdentifierToken = response.Token;
                }
                else
                {
                    SetError("Timeout");
                }
            }
            catch (Exception e)
            {
                //If there is an error here set the response info.
                m_sResponseText = e.Message;
                while (e.InnerException != null)
                {
                    m_sResponseText += "|";
                    e = e.InnerException;
                    m_sResponseText += e.Message;
                }
                m_Response = ResponseType.Error;
                m_AvsResult = AvsResultType.Error;
                m_CvvResponse = CvvResultType.Error;
            }
        }

        //-------------------------------------------------------------------------------------------------

        /// <summary>
        /// This method will handle auth only cards.
        /// </summary>
        public override void AuthOnlyRequest()
        {
            SendPaymentRequest(true);
        }

        /// <summary>
        /// Sends a payment request to the device that supports EMV.
        /// </summary>
        /// <param name="bAuth"></param>
        private void SendPaymentRequest(bool bAuth)
        {
            SendPaymentRequest(bAuth, false);
        }

        /// <summary>
        /// Sends a payment request to the device that supports EMV.
        /// </summary>
        private void SendPaymentRequest(bool bAuth, bool IsKeyed)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(DeviceIpAddress) == false)
                {
                    string url = "http://";
                    url += DeviceIpAddress;
                    url += ":8080/v2/pos?TransportKey=";
                    url += GetNewTransactionKey(bAuth);
                    url += "&Format=XML";

                    if (IsKeyed)
                    {
                        System.Threading.Thread letsGo = new System.Threading.Thread(delegate ()
                        {
                            SendKeyedSaleRequestAction();
                        });
                        letsGo.Start();
                    }

                    //Make the web service call.
                    Response_Xml = CallWebServiceProtected(url);

                    //Parse the response.
                    if (string.IsNullOrEmpty(Response_Xml) == false)
                    {
                        //Set the values.
                        XmlReader xmlReader = XmlReader.Create(new StringReader(Response_Xml));
                        DataSet ds = new DataSet();
                        ds.ReadXml(xmlReader);
                        DataView dv = new DataView(ds.Tables[0]);

                        //Setup the new object.
                        ResponsePayment = new PaymentResponse();
                        ResponsePayment.TransactionResult = new EmvInitiateResponseSchema.TransactionResult();
                        ResponsePayment.TransactionResult.AdditionalParameters = new EmvInitiateResponseSchema.TransactionResultAdditionalParameters();
                        ResponsePayment.TransactionResult.AdditionalParameters.AmountDetails = new EmvInitiateResponseSchema.TransactionResultAdditionalParametersAmountDetails();
                        ResponsePayment.EmvType = new EmvInitiateResponseSchema.EmvType();
                        ResponsePayment.EmvType.Amount = new EmvInitiateResponseSchema.EmvTypeAmount();
                        ResponsePayment.EmvType.ApplicationCryptogram = new EmvInitiateResponseSchema.EmvTypeApplicationCryptogram();
                        ResponsePayment.EmvType.ApplicationInformation = new EmvInitiateResponseSchema.EmvTypeApplicationInformation();
                        ResponsePayment.EmvType.CardInformation = new EmvInitiateResponseSchema.EmvTypeCardInformation();
                        ResponsePayment.EmvType.TerminalInformation = new EmvInitiateResponseSchema.EmvTypeTerminalInformation();
                        ResponsePayment.EmvType.TransactionInformation = new EmvInitiateResponseSchema.EmvTypeTransactionInformation();

                        #region Transaction Result

                        if (dv.Table.Columns.Contains("Status"))
                        {
                            m_Response = GetResponseType(dv[0]["Status"].ToString());
                            switch (dv[0]["Status"].ToString().ToUpper())
                            {
                                case "APPROVED":
                                    ResponsePayment.TransactionResult.Status = EmvInitiateResponseSchema.TransactionResultStatus.Approved;
                                    break;

                                case "DECLINED":
                                    ResponsePayment.TransactionResult.Status = EmvInitiateResponseSchema.TransactionResultStatus.Declined;
                                    break;

                                case "DECLINEDDUPLICATE":
                                case "DECLINED DUPLICATE":
                                case "DECLINED_DUPLICATE":
                                    ResponsePayment.TransactionResult.Status = EmvInitiateResponseSchema.TransactionResultStatus.DeclinedDuplicate;
                                    break;

                                case "FAILED":
                                    ResponsePayment.TransactionResult.Status = EmvInitiateResponseSchema.TransactionResultStatus.Failed;
                                    break;

                                case "POSCANCELLED":
                                case "POS CANCELLED":
                                case "POS_CANCELLED":
                                case "POSCANCELED":
                                case "POS CANCELED":
                                case "POS_CANCELED":
                                    ResponsePayment.TransactionResult.Status = EmvInitiateResponseSchema.TransactionResultStatus.PosCancelled;
                                    break;

                                case "REFERRAL":
                                    ResponsePayment.TransactionResult.Status = EmvInitiateResponseSchema.TransactionResultStatus.Referral;
                                    break;

                                case "USERCANCELLED":
                                case "USER CANCELLED":
                                case "USER_CANCELLED":
                                case "USERCANCELED":
                                case "USER CANCELED":
                                case "USER_CANCELED":
                                    ResponsePayment.TransactionResult.Status = EmvInitiateResponseSchema.TransactionResultStatus.UserCancelled;
                                    break;

                                case "UNKNOWN":
                                    ResponsePayment.TransactionResult.Status = EmvInitiateResponseSchema.TransactionResultStatus.Unknown;
                                    break;

                                default:
                                    ResponsePayment.TransactionResult.Status = EmvInitiateResponseSchema.TransactionResultStatus.Unknown;
                                    break;
                            }
                        }

                        if (dv.Table.Columns.Contains("EntryMode"))
                        {
                            switch (dv[0]["EntryMode"].ToString().ToUpper())
                            {
                                case "BARCODE":
                                    ResponsePayment.TransactionResult.EntryMode = EmvInitiateResponseSchema.TransactionResultEntryMode.BARCODE;
                                    break;

                                case "MANUAL":
                                    ResponsePayment.TransactionResult.EntryMode = EmvInitiateResponseSchema.TransactionResultEntryMode.MANUAL;
                                    break;

                                case "PROXIMITY":
                                    ResponsePayment.TransactionResult.EntryMode = EmvInitiateResponseSchema.TransactionResultEntryMode.PROXIMITY;
                                    break;

                                case "SWIPE":
                                    ResponsePayment.TransactionResult.EntryMode = EmvInitiateResponseSchema.TransactionResultEntryMode.SWIPE;
                                    break;

                                case "UNKNOWN":
                                    ResponsePayment.TransactionResult.EntryMode = EmvInitiateResponseSchema.TransactionResultEntryMode.UNKNOWN;
                                    break;

                                default:
                                    ResponsePayment.TransactionResult.EntryMode = EmvInitiateResponseSchema.TransactionResultEntryMode.UNKNOWN;
                                    break;
                            }
                        }

                        if (
                            dv.Table.Columns.Contains("TransactionDate") &&
                            string.IsNullOrWhiteSpace(dv[0]["TransactionDate"].ToString()) == false && dv[0]["TransactionDate"].ToString().Length >= 6
                            )
                        {//2011-02-23 11:41:35
                            ResponsePayment.TransactionResult.TransactionDate = Convert.ToDateTime(dv[0]["TransactionDate"].ToString());
                        }

                        if (dv.Table.Columns.Contains("TransactionType"))
                        {
                            switch (dv[0]["TransactionType"].ToString())
                            {
                                case "AUTHORIZATION":
                                    ResponsePayment.TransactionResult.TransactionType = EmvInitiateResponseSchema.TransactionResultTransactionType.AUTHORIZATION;
                                    break;

                                case "FORCE":
                                    ResponsePayment.TransactionResult.TransactionType = EmvInitiateResponseSchema.TransactionResultTransactionType.FORCE;
                                    break;

                                case "REFUND":
                                    ResponsePayment.TransactionResult.TransactionType = EmvInitiateResponseSchema.TransactionResultTransactionType.REFUND;
                                    break;

                                case "REPEATSALE":
                                case "REPEAT SALE":
                                    ResponsePayment.TransactionResult.TransactionType = EmvInitiateResponseSchema.TransactionResultTransactionType.REPEATSALE;
                                    break;

                                case "SALE":
                                    ResponsePayment.TransactionResult.TransactionType = EmvInitiateResponseSchema.TransactionResultTransactionType.SALE;
                                    break;

                                case "VOID":
                                    ResponsePayment.TransactionResult.TransactionType = EmvInitiateResponseSchema.TransactionResultTransactionType.VOID;
                                    break;

                                case "UNKNOWN":
                                    ResponsePayment.TransactionResult.TransactionType = EmvInitiateResponseSchema.TransactionResultTransactionType.UNKNOWN;
                                    break;

                                default:
                                    ResponsePayment.TransactionResult.TransactionType = EmvInitiateResponseSchema.TransactionResultTransactionType.UNKNOWN;
                                    break;
                            }
                        }

                        if (dv.Table.Columns.Contains("ResponseType"))
                        {
                            switch (dv[0]["ResponseType"].ToString().ToUpper())
                            {
                                case "COMPOUND":
                                    ResponsePayment.TransactionResult.ResponseType = EmvInitiateResponseSchema.TransactionResultResponseType.COMPOUND;
                                    break;

                                case "MULTI":
                                    ResponsePayment.TransactionResult.ResponseType = EmvInitiateResponseSchema.TransactionResultResponseType.MULTI;
                                    break;

                                case "SINGLE":
                                    ResponsePayment.TransactionResult.ResponseType = EmvInitiateResponseSchema.TransactionResultResponseType.SINGLE;
                                    break;

                                case "UNKNOWN":
                                    ResponsePayment.TransactionResult.ResponseType = EmvInitiateResponseSchema.TransactionResultResponseType.UNKNOWN;
                                    break;

                                default:
                                    ResponsePayment.TransactionResult.ResponseType = EmvInitiateResponseSchema.TransactionResultResponseType.UNKNOWN;
                                    break;
                            }
                        }

                        if (dv.Table.Columns.Contains("ValidationKey"))
                        {
                            ResponsePayment.TransactionResult.ValidationKey = dv[0]["ValidationKey"].ToString();
                        }

                        if (dv.Table.Columns.Contains("AuthorizationCode"))
                        {
                            ResponsePayment.TransactionResult.AuthorizationCode = m_sApprovalCode = dv[0]["AuthorizationCode"].ToString();
                        }

                        if (dv.Table.Columns.Contains("Cardholder"))
                        {
                            ResponsePayment.TransactionResult.CardHolder = m_creditCard.Name = dv[0]["Cardholder"].ToString();
                        }

                        if (dv.Table.Columns.Contains("AccountNumber"))
                        {
                            ResponsePayment.TransactionResult.AccountNumber = dv[0]["AccountNumber"].ToString();
                            if (ResponsePayment.TransactionResult.AccountNumber.Length >= 4)
                            {
                                m_creditCard.LastFour = ResponsePayment.TransactionResult.AccountNumber.Substring(ResponsePayment.TransactionResult.AccountNumber.Length - 4);
                            }
                        }

                        if (dv.Table.Columns.Contains("PaymentType"))
                        {
                            if (string.IsNullOrEmpty(dv[0]["PaymentType"].ToString()) == false)
                            {//AMEX, CUP (China UnionPay), DEBIT, DISCOVER, EBT, EGC, GIFT, GROUPON, JCB, LEVELUP, LOYALTY, MASTERCARD, VISA, VOYAGER, WEX
                                m_creditCard.CardTypeFromDevice = GetCardType(dv[0]["PaymentType"].ToString());
                                switch (dv[0]["PaymentType"].ToString().ToUpper())
                                {
                                    case "AMEX":
                                        ResponsePayment.TransactionResult.PaymentType = EmvInitiateResponseSchema.TransactionResultPaymentType.AMEX;
                                        break;

                                    case "CUP":
                                        ResponsePayment.TransactionResult.PaymentType = EmvInitiateResponseSchema.TransactionResultPaymentType.CUP;
                                        break;

                                    case "DEBIT":
                                        ResponsePayment.TransactionResult.PaymentType = EmvInitiateResponseSchema.TransactionResultPaymentType.DEBIT;
                                        break;

                                    case "DISCOVER":
                                        ResponsePayment.TransactionResult.PaymentType = EmvInitiateResponseSchema.TransactionResultPaymentType.DISCOVER;
                                        break;

                                    case "EBT":
                                        ResponsePayment.TransactionResult.PaymentType = EmvInitiateResponseSchema.TransactionResultPaymentType.EBT;
                                        break;

                                    case "EGC":
                                        ResponsePayment.TransactionResult.PaymentType = EmvInitiateResponseSchema.TransactionResultPaymentType.EGC;
                                        break;

                                    case "GIFT":
                                        ResponsePayment.TransactionResult.PaymentType = EmvInitiateResponseSchema.TransactionResultPaymentType.GIFT;
                                        break;

                                    case "GROUPON":
                                        ResponsePayment.TransactionResult.PaymentType = EmvInitiateResponseSchema.TransactionResultPaymentType.GROUPON;
                                        break;

                                    case "JCB":
                                        ResponsePayment.TransactionResult.PaymentType = EmvInitiateResponseSchema.TransactionResultPaymentType.JCB;
                                        break;

                                    case "LEVELUP":
                                        ResponsePayment.TransactionResult.PaymentType = EmvInitiateResponseSchema.TransactionResultPaymentType.LEVELUP;
                                        break;

                                    case "LOYALTY":
                                        ResponsePayment.TransactionResult.PaymentType = EmvInitiateResponseSchema.TransactionResultPaymentType.LOYALTY;
                                        break;

                                    case "MASTERCARD":
                                        ResponsePayment.TransactionResult.PaymentType = EmvInitiateResponseSchema.TransactionResultPaymentType.MASTERCARD;
                                        break;

                                    case "VISA":
                                        ResponsePayment.TransactionResult.PaymentType = EmvInitiateResponseSchema.TransactionResultPaymentType.VISA;
                                        break;

                                    case "VOYAGER":
                                        ResponsePayment.TransactionResult.PaymentType = EmvInitiateResponseSchema.TransactionResultPaymentType.VOYAGER;
                                        break;

                                    case "WEX":
                                        ResponsePayment.TransactionResult.PaymentType = EmvInitiateResponseSchema.TransactionResultPaymentType.WEX;
                                        break;

                                    case "UNKNOWN":
                                    default:
                                        ResponsePayment.TransactionResult.PaymentType = EmvInitiateResponseSchema.TransactionResultPaymentType.UNKNOWN;
                                        break;
                                }
                            }
                            else
                            {
                                m_creditCard.CardTypeFromDevice = CardType.Unknown;
                            }
                        }

                        if (dv.Table.Columns.Contains("ErrorMessage"))
                        {
                            ResponsePayment.TransactionResult.ErrorMessage = m_sResponseText = dv[0]["ErrorMessage"].ToString();
                        }

                        if (dv.Table.Columns.Contains("Token"))
                        {
                            ResponsePayment.TransactionResult.Token = PayerIdentifier = m_creditCard.PayerIdentifierToken = dv[0]["Token"].ToString();
                        }

                        if (dv.Table.Columns.Contains("AmountApproved") && string.IsNullOrEmpty(dv[0]["AmountApproved"].ToString()) == false)
                        {
                            Amount = ResponsePayment.TransactionResult.AmountApproved = Convert.ToDecimal(dv[0]["AmountApproved"].ToString());
                        }
                        #endregion

                        #region Additional Parameters

                        if (ds.Tables.Contains("AdditionalParameters"))
                        {
                            DataView AdditionalParameters = new DataView(ds.Tables[ds.Tables.IndexOf("AdditionalParameters")]);

                            if (AdditionalParameters.Table.Columns.Contains("SignatureData"))
                            {
                                ResponsePayment.TransactionResult.AdditionalParameters.SignatureData = AdditionalParameters[0]["SignatureData"].ToString();
                                SignatureBmp = GetSignatureBitmap();
                            }

                            if (ds.Tables.Contains("AmountDetails"))
                            {
                                DataView AmountDetails = new DataView(ds.Tables[ds.Tables.IndexOf("AmountDetails")]);
                                ResponsePayment.TransactionResult.AdditionalParameters.AmountDetails.Cashback = Convert.ToDecimal(AmountDetails[0]["Cashback"].ToString());
                                ResponsePayment.TransactionResult.AdditionalParameters.AmountDetails.Donation = Convert.ToDecimal(AmountDetails[0]["Donation"].ToString());
                                ResponsePayment.TransactionResult.AdditionalParameters.AmountDetails.Surcharge = Convert.ToDecimal(AmountDetails[0]["Surcharge"].ToString());
                                ResponsePayment.TransactionResult.AdditionalParameters.AmountDetails.UserTip = Convert.ToDecimal(AmountDetails[0]["UserTip"].ToString());

                                if (ds.Tables.Contains("Discount"))
                                {
                                    DataView Discount = new DataView(ds.Tables[ds.Tables.IndexOf("Discount")]);
                                    ResponsePayment.TransactionResult.AdditionalParameters.AmountDetails.Discount = new EmvInitiateResponseSchema.TransactionResultAdditionalParametersAmountDetailsDiscount();
                                    ResponsePayment.TransactionResult.AdditionalParameters.AmountDetails.Discount.Total = Convert.ToDecimal(Discount[0]["Total"].ToString());

                                    if (ds.Tables.Contains("DiscountsApplied") && ds.Tables.Contains("DiscountApplied"))
                                    {
                                        DataView DiscountApplied = new DataView(ds.Tables[ds.Tables.IndexOf("DiscountApplied")]);

                                        System.Data.DataColumn colDataColumn;
                                        DiscountsList.Reset();
                                        colDataColumn = new System.Data.DataColumn("Amount");
                                        colDataColumn.DataType = Type.GetType("System.Decimal");
                                        DiscountsList.Columns.Add(colDataColumn);
                                        colDataColumn = new System.Data.DataColumn("Category");
                                        colDataColumn.DataType = Type.GetType("System.String");
                                        DiscountsList.Columns.Add(colDataColumn);
                                        colDataColumn = new System.Data.DataColumn("Description");
                                        colDataColumn.DataType = Type.GetType("System.String");
                                        DiscountsList.Columns.Add(colDataColumn);

                                        foreach (System.Data.DataRow drName in DiscountApplied.Table.Rows)
                                        {
                                            decimal decAmount = Convert.ToDecimal(drName[0].ToString());
                                            string strType = drName[1].ToString();
                                            string strMessage = drName[2].ToString();
                                            DiscountsList.Rows.Add(new object[] { decAmount, strType, strMessage });
                                        }
                                    }
                                }
                            }
                        }
                        #endregion

                        #region EMV Section

                        if (ds.Tables.Contains("EMV"))
                        {
                            DataView EMV = new DataView(ds.Tables[ds.Tables.IndexOf("EMV")]);

                            if (EMV.Table.Columns.Contains("Amount"))
                            {
                                DataView Amount = new DataView(ds.Tables[ds.Tables.IndexOf("Amount")]);
                                if (Amount.Table.Columns.Contains("AmountAuthorized"))
                                {
                                    ResponsePayment.EmvType.Amount.AmountAuthorized = Convert.ToDecimal(Amount[0]["AmountAuthorized"].ToString());
                                }
                                if (Amount.Table.Columns.Contains("AmountOther"))
                                {
                                    ResponsePayment.EmvType.Amount.AmountOther = Convert.ToDecimal(Amount[0]["AmountOther"].ToString());
                                }
                            }

                            if (ds.Tables.Contains("ApplicationCryptogram"))
                            {
                                DataView ApplicationCryptogram = new DataView(ds.Tables[ds.Tables.IndexOf("ApplicationCryptogram")]);
                                if (ApplicationCryptogram.Table.Columns.Contains("CryptogramType"))
                                {
                                    m_creditCard.ReceiptInfo += "Cryptogram Type: " + ApplicationCryptogram[0]["CryptogramType"].ToString().ToUpper() + Environment.NewLine;
                                    switch (ApplicationCryptogram[0]["CryptogramType"].ToString().ToUpper())
                                    {
                                        case "AAC":
                                            ResponsePayment.EmvType.ApplicationCryptogram.CryptogramType = EmvInitiateResponseSchema.EmvTypeApplicationCryptogramCryptogramType.AAC;
                                            break;

                                        case "ARQC":
                                            ResponsePayment.EmvType.ApplicationCryptogram.CryptogramType = EmvInitiateResponseSchema.EmvTypeApplicationCryptogramCryptogramType.ARQC;
                                            break;

                                        case "TC":
                                            ResponsePayment.EmvType.ApplicationCryptogram.CryptogramType = EmvInitiateResponseSchema.EmvTypeApplicationCryptogramCryptogramType.TC;
                                            break;

                                        default:
                                            break;
                                    }
                                }
                                if (ApplicationCryptogram.Table.Columns.Contains("Cryptogram"))
                                {
                                    ResponsePayment.EmvType.ApplicationCryptogram.Cryptogram = ApplicationCryptogram[0]["Cryptogram"].ToString();
                                    m_creditCard.ReceiptInfo += "Cryptogram: " + ApplicationCryptogram[0]["Cryptogram"].ToString() + Environment.NewLine;
                                }
                            }

                            if (ds.Tables.Contains("ApplicationInformation"))
                            {//ApplicationEffectiveDate,ApplicationExpiryDate,ApplicationInterchangeProfile,ApplicationLabel,ApplicationTransactionCounter,ApplicationVersionNumber
                                DataView ApplicationInformation = new DataView(ds.Tables[ds.Tables.IndexOf("ApplicationInformation")]);

                                if (ApplicationInformation.Table.Columns.Contains("Aid"))
                                {
                                    ResponsePayment.EmvType.ApplicationInformation.Aid = ApplicationInformation[0]["Aid"].ToString();
                                    m_creditCard.ReceiptInfo += "AID: " + ApplicationInformation[0]["Aid"].ToString() + Environment.NewLine;
                                }
                                //System.DateTime applicationEffectiveDateField
                                if (ApplicationInformation.Table.Columns.Contains("ApplicationEffectiveDate") == true &&
                                    string.IsNullOrWhiteSpace(ApplicationInformation[0]["ApplicationEffectiveDate"].ToString()) == false && ApplicationInformation[0]["ApplicationEffectiveDate"].ToString().Length >= 6)
                                {
                                    ResponsePayment.EmvType.ApplicationInformation.ApplicationEffectiveDate = Convert.ToDateTime(ApplicationInformation[0]["ApplicationEffectiveDate"].ToString());
                                }
                                //System.DateTime applicationExpiryDateField
                                if (ApplicationInformation.Table.Columns.Contains("ApplicationExpiryDate") == true &&
                                    string.IsNullOrWhiteSpace(ApplicationInformation[0]["ApplicationExpiryDate"].ToString()) == false && ApplicationInformation[0]["ApplicationExpiryDate"].ToString().Length >= 3)
                                {
                                    ResponsePayment.EmvType.ApplicationInformation.ApplicationExpiryDate = Convert.ToDateTime(ApplicationInformation[0]["ApplicationExpiryDate"].ToString());
                                }
                                //string applicationInterchangeProfileField
                                if (ApplicationInformation.Table.Columns.Contains("ApplicationInterchangeProfile"))
                                {
                                    ResponsePayment.EmvType.ApplicationInformation.ApplicationInterchangeProfile = ApplicationInformation[0]["ApplicationInterchangeProfile"].ToString();
                                }

                                //string applicationLabelField
                                if (ApplicationInformation.Table.Columns.Contains("ApplicationLabel"))
                                {
                                    ResponsePayment.EmvType.ApplicationInformation.ApplicationLabel = ApplicationInformation[0]["ApplicationLabel"].ToString();
                                    m_creditCard.ReceiptInfo += "Application Label: " + ApplicationInformation[0]["ApplicationLabel"].ToString() + Environment.NewLine;
                                }
                                //string applicationTransactionCounterField
                                if (ApplicationInformation.Table.Columns.Contains("ApplicationTransactionCounter"))
                                {
                                    ResponsePayment.EmvType.ApplicationInformation.ApplicationTransactionCounter = ApplicationInformation[0]["ApplicationTransactionCounter"].ToString();
                                }
                                //string applicationVersionNumberField
                                if (ApplicationInformation.Table.Columns.Contains("ApplicationVersionNumber"))
                                {
                                    ResponsePayment.EmvType.ApplicationInformation.ApplicationVersionNumber = ApplicationInformation[0]["ApplicationVersionNumber"].ToString();
                                }
                            }

                            if (ds.Tables.Contains("CardInformation"))
                            {//CardExpiryDate,MaskedPan,PanSequenceNumber
                                DataView CardInformation = new DataView(ds.Tables[ds.Tables.IndexOf("CardInformation")]);

                                //string cardExpiryDateField
                                if (CardInformation.Table.Columns.Contains("CardExpiryDate"))
                                {
                                    ResponsePayment.EmvType.CardInformation.CardExpiryDate = m_creditCard.ExpDate = CardInformation[0]["CardExpiryDate"].ToString();
                                }
                                //string maskedPanField
                                if (CardInformation.Table.Columns.Contains("MaskedPan"))
                                {
                                    ResponsePayment.EmvType.CardInformation.MaskedPan = CardInformation[0]["MaskedPan"].ToString();
                                }
                                //int panSequenceNumberField
                                if (CardInformation.Table.Columns.Contains("PanSequenceNumber"))
                                {
                                    ResponsePayment.EmvType.CardInformation.PanSequenceNumber = Convert.ToInt32(CardInformation[0]["PanSequenceNumber"].ToString());
                                }
                            }

                            //string cryptogramInformationDataField
                            if (EMV.Table.Columns.Contains("CryptogramInformationData"))
                            {
                                ResponsePayment.EmvType.CryptogramInformationData = EMV[0]["CryptogramInformationData"].ToString();
                            }

                            //EmvTypeCvmMethod cvmMethodField
                            if (EMV.Table.Columns.Contains("CvmMethod"))
                            {
                                switch (EMV[0]["CvmMethod"].ToString().ToUpper())
                                {
                                    case "NONE":
                                        ResponsePayment.EmvType.CvmMethod = EmvInitiateResponseSchema.EmvTypeCvmMethod.NONE;
                                        break;

                                    case "OFFLINE PIN":
                                    case "OFFLINEPIN":
                                        ResponsePayment.EmvType.CvmMethod = EmvInitiateResponseSchema.EmvTypeCvmMethod.OFFLINEPIN;
                                        break;

                                    case "ONLINE PIN":
                                    case "ONLINEPIN":
                                        ResponsePayment.EmvType.CvmMethod = EmvInitiateResponseSchema.EmvTypeCvmMethod.ONLINEPIN;
                                        break;

                                    case "OTHER":
                                        ResponsePayment.EmvType.CvmMethod = EmvInitiateResponseSchema.EmvTypeCvmMethod.OTHER;
                                        break;

                                    case "SIGNATURE":
                                        ResponsePayment.EmvType.CvmMethod = EmvInitiateResponseSchema.EmvTypeCvmMethod.SIGNATURE;
                                        break;

                                    default:
                                        break;
                                }
                            }

                            //string cvmResultsField
                            if (EMV.Table.Columns.Contains("CvmResults"))
                            {
                                ResponsePayment.EmvType.CvmResults = EMV[0]["CvmResults"].ToString();
                            }

                            //string issuerApplicationDataField
                            if (EMV.Table.Columns.Contains("IssuerApplicationData"))
                            {
                                ResponsePayment.EmvType.IssuerApplicationData = EMV[0]["IssuerApplicationData"].ToString();
                            }

                            //string pINStatementField
                            if (EMV.Table.Columns.Contains("PINStatement"))
                            {
                                ResponsePayment.EmvType.PINStatement = EMV[0]["PINStatement"].ToString();
                            }

                            //string posEntryModeField
                            if (EMV.Table.Columns.Contains("PosEntryMode"))
                            {
                                ResponsePayment.EmvType.PosEntryMode = EMV[0]["PosEntryMode"].ToString();
                            }

                            if (ds.Tables.Contains("TerminalInformation"))
                            {//IfdSerialNumber,TerminalCountryCode,TerminalType
                                DataView TerminalInformation = new DataView(ds.Tables[ds.Tables.IndexOf("TerminalInformation")]);
                                //string ifdSerialNumberField
                                if (TerminalInformation.Table.Columns.Contains("IfdSerialNumber"))
                                {
                                    ResponsePayment.EmvType.TerminalInformation.IfdSerialNumber = TerminalInformation[0]["IfdSerialNumber"].ToString();
                                }
                                //string terminalCountryCodeField
                                if (TerminalInformation.Table.Columns.Contains("TerminalCountryCode"))
                                {
                                    ResponsePayment.EmvType.TerminalInformation.TerminalCountryCode = TerminalInformation[0]["TerminalCountryCode"].ToString();
                                }
                                //int terminalTypeField
                                if (TerminalInformation.Table.Columns.Contains("TerminalType"))
                                {
                                    ResponsePayment.EmvType.TerminalInformation.TerminalType = Convert.ToInt32(TerminalInformation[0]["TerminalType"].ToString());
                                }
                            }

                            //string terminalVerificationResultsField
                            if (EMV.Table.Columns.Contains("TerminalVerificationResults"))
                            {
                                ResponsePayment.EmvType.TerminalVerificationResults = EMV[0]["TerminalVerificationResults"].ToString();
                            }

                            if (ds.Tables.Contains("TransactionInformation"))
                            {//TransactionCurrencyCode,TransactionType
                                DataView TransactionInformation = new DataView(ds.Tables[ds.Tables.IndexOf("TransactionInformation")]);
                                //string transactionCurrencyCodeField
                                if (TransactionInformation.Table.Columns.Contains("TransactionCurrencyCode"))
                                {
                                    ResponsePayment.EmvType.TransactionInformation.TransactionCurrencyCode = TransactionInformation[0]["TransactionCurrencyCode"].ToString();
                                }
                                //EmvTypeTransactionInformationTransactionType transactionTypeField
                                if (TransactionInformation.Table.Columns.Contains("TransactionType"))
                                {
                                    switch (TransactionInformation[0]["TransactionType"].ToString().ToUpper())
                                    {
                                        case "ADMINISTRATIVE":
                                            ResponsePayment.EmvType.TransactionInformation.TransactionType = EmvInitiateResponseSchema.EmvTypeTransactionInformationTransactionType.ADMINISTRATIVE;
                                            break;

                                        case "CASH":
                                            ResponsePayment.EmvType.TransactionInformation.TransactionType = EmvInitiateResponseSchema.EmvTypeTransactionInformationTransactionType.CASH;
                                            break;

                                        case "CASHBACK":
                                        case "CASH BACK":
                                            ResponsePayment.EmvType.TransactionInformation.TransactionType = EmvInitiateResponseSchema.EmvTypeTransactionInformationTransactionType.CASHBACK;
                                            break;

                                        case "GOODS":
                                            ResponsePayment.EmvType.TransactionInformation.TransactionType = EmvInitiateResponseSchema.EmvTypeTransactionInformationTransactionType.GOODS;
                                            break;

                                        case "INQUIRY":
                                            ResponsePayment.EmvType.TransactionInformation.TransactionType = EmvInitiateResponseSchema.EmvTypeTransactionInformationTransactionType.INQUIRY;
                                            break;

                                        case "PAYMENT":
                                            ResponsePayment.EmvType.TransactionInformation.TransactionType = EmvInitiateResponseSchema.EmvTypeTransactionInformationTransactionType.PAYMENT;
                                            break;

                                        case "SERVICES":
                                            ResponsePayment.EmvType.TransactionInformation.TransactionType = EmvInitiateResponseSchema.EmvTypeTransactionInformationTransactionType.SERVICES;
                                            break;

                                        default:
                                            break;
                                    }
                                }
                            }

                            //string unpredictableNumberField
                            if (EMV.Table.Columns.Contains("UnpredictableNumber"))
                            {
                                ResponsePayment.EmvType.UnpredictableNumber = EMV[0]["UnpredictableNumber"].ToString();
                            }
                        }

                        if (ResponsePayment.TransactionResult.PaymentType == EmvInitiateResponseSchema.TransactionResultPaymentType.AMEX)
                        {
                            m_creditCard.ReceiptInfo += "Card Expiry Date: " + ResponsePayment.EmvType.CardInformation.CardExpiryDate.ToString() + Environment.NewLine;
                        }

                        #endregion
                    }
                    else
                    {
                        SetError("Timeout");
                    }
                }
                else
                {//Make an Online Services Request

                    Log("No device ip.  Using services.");

                    //Make sure all the required fields are provided.
                    if (string.IsNullOrEmpty(FacilityNameDisplayedToCustomer) == true)
                    {
                        m_sResponseText = "You must specify a facility name to display to the customer.";
                        m_Response = ResponseType.Error;
                        return;
                    }
                    if (OrderId <= 0)
                    {
                        m_sResponseText = "The Order Id must be greater than 0.";
                        m_Response = ResponseType.Error;
                        return;
                    }
                    if (string.IsNullOrEmpty(ClerkId) == true)
                    {
                        m_sResponseText = "You must specify a clerk/employee ID.";
                        m_Response = ResponseType.Error;
                        return;
                    }
                    if (bAuth == false && Amount <= 0)
                    {
                        m_sResponseText = "The sale amount must be greater than 0.";
                        m_Response = ResponseType.Error;
                        return;
                    }
                    if (bAuth == false && string.IsNullOrEmpty(PayerIdentifier) == true)
                    {
                        m_sResponseText = "You must supply a payer identifier for repeat sales.";
                        m_Response = ResponseType.Error;
                        return;
                    }

                    if (string.IsNullOrEmpty(PayerIdentifier) == false)
                    {
                        foreach (char c in PayerIdentifier)
                        {
                            if (c < '0' || c > '9')
                            {
                                m_sResponseText = "The supplied payer identifier can only contain digits 0 to 9.";
                                m_Response = ResponseType.Error;
                                return;
                            }
                        }
                    }

                    Log("Validation checks done.");

                    Velsatro.Financial.Processing.CayanCreditService.CreditSoapClient client = new Velsatro.Financial.Processing.CayanCreditService.CreditSoapClient();
                    Velsatro.Financial.Processing.CayanCreditService.CreditResponse4 response = new Velsatro.Financial.Processing.CayanCreditService.CreditResponse4();
                    System.Threading.Thread letsGo = new System.Threading.Thread(delegate ()
                    {
                        if (bAuth == true)
                        {
                            Log("Auth request.");
                            if (string.IsNullOrEmpty(PayerIdentifier) == true)
                            {
                                Log("No payer id.");
                                Log(
                                    "MerchantName=" + Required_MerchantName + Environment.NewLine +
                                    "MerchantSiteId=" + Required_MerchantSiteId + Environment.NewLine +
                                    "OrderId=" + OrderId.ToString() + Environment.NewLine +
                                    "Amount=" + Amount.ToString() + Environment.NewLine +
                                    "ExpDate=" + m_creditCard.ExpDate + Environment.NewLine +
                                    "Name=" + m_creditCard.Name + Environment.NewLine +
                                    "Address=" + m_creditCard.Address + Environment.NewLine +
                                    "Zip=" + m_creditCard.Zip + Environment.NewLine +
                                    "ClerkId=" + ClerkId + Environment.NewLine +
                                    "MerchantTransactionId =" + MerchantTransactionId);

                                response = client.PreAuthorizationKeyed(
                                    Required_MerchantName
                                    , Required_MerchantSiteId
                                    , Required_MerchantKey
                                    , OrderId.ToString()
                                    , Amount.ToString(CultureInfo.InvariantCulture)
                                    , m_creditCard.Account
                                    , m_creditCard.ExpDate
                                    , m_creditCard.Name
                                    , m_creditCard.Address
                                    , m_creditCard.Zip
                                    , m_creditCard.CVV2
                                    , ClerkId
                                    , MerchantTransactionId
                                );
                            }
                            else
                            {
                                Log("Has payer id.");
                                response = client.PreAuthorizationVault(
                                    Required_MerchantName
                                    , Required_MerchantSiteId
                                    , Required_MerchantKey
                                    , OrderId.ToString()
                                    , Amount.ToString(CultureInfo.InvariantCulture)
                                    , PayerIdentifier
                                    , ClerkId
                                    , MerchantTransactionId
                                );
                            }
                        }
                        else
                        {
                            response = client.RepeatSale(Required_MerchantName, Required_MerchantSiteId, Required_MerchantKey, OrderId.ToString(), PayerIdentifier,
                                Amount.ToString(CultureInfo.InvariantCulture), m_creditCard.ExpDate, m_creditCard.Address, m_creditCard.Zip, ClerkId, MerchantTransactionId);
                        }
                    });
                    letsGo.Start();

                    //Add our own timeout here to give the user a chance to cancel.
                    for (int i = 0; string.IsNullOrEmpty(response.ApprovalStatus) == true && i <= Timeout; i++)
                    {
                        System.Threading.Thread.Sleep(1000);
                        Log("Waiting one second...");
                        if (string.IsNullOrWhiteSpace(response.ErrorMessage) == false)
                        {
                            Log(response.ErrorMessage);
                            m_sResponseText = response.ErrorMessage;
                            m_Response = ResponseType.Error;
                            return;
                        }
                        else
                        {
                            if (string.IsNullOrWhiteSpace(response.ApprovalStatus) == false)
                            {
                                Log(response.ApprovalStatus);
                            }
                            if (string.IsNullOrWhiteSpace(response.AuthorizationCode) == false)
                            {
                                Log(response.AuthorizationCode);
                            }
                        }
                    }

                    if (string.IsNullOrEmpty(response.ApprovalStatus) == false)
                    {
                        Log("ApprovalStatus=" + response.ApprovalStatus);
                        if (string.IsNullOrWhiteSpace(response.ErrorMessage) == false)
                        {
                            Log("ErrorMessage=" + response.ErrorMessage);
                            m_sResponseText = response.ErrorMessage;
                        }

                        string s1 = string.Empty;
                        string s2 = string.Empty;
                        if (response.ApprovalStatus.Contains(';') == true)
                        {
                            s1 = response.ApprovalStatus.Substring(0, response.ApprovalStatus.IndexOf(';'));
                            s2 = response.ApprovalStatus.Substring(response.ApprovalStatus.IndexOf(';') + 1);
                            s2 = s2.Replace(";", ": ");
                        }
                        else
                        {
                            s1 = response.ApprovalStatus;
                            s2 = response.ErrorMessage;
                        }

                        m_Response = GetResponseType(s1);
                        m_sApprovalCode = response.AuthorizationCode;
                        m_creditCard.CardTypeFromDevice = GetCardType(response.CardType.ToString());
                        m_creditCard.Name = response.Cardholder;
                        if (response.CardNumber.Length >= 4)
                        {
                            m_creditCard.LastFour = response.CardNumber.Substring(response.CardNumber.Length - 4, 4);
                        }
                        m_AvsResult = GetAvsResult(response.AvsResponse);
                        m_CvvResponse = GetCvvResponse(response.CvResponse);
                        m_sResponseText = s2;
                        PayerIdentifier = m_creditCard.PayerIdentifierToken = response.Token;
                    }
                    else
                    {
                        SetError("Timeout");
                    }
                }

                if (OrderId > 0)
                {
                    GetCreditCard().ReceiptInfo += "Trans ID: " + OrderId + Environment.NewLine;
                }

                if (ResponsePayment != null && ResponsePayment.TransactionResult != null)
                {
                    switch (ResponsePayment.TransactionResult.TransactionType)
                    {
                        case EmvInitiateResponseSchema.TransactionResultTransactionType.AUTHORIZATION:
                            m_creditCard.ReceiptInfo += "Trans Type: Authorization" + Environment.NewLine;
                            break;
                        case EmvInitiateResponseSchema.TransactionResultTransactionType.SALE:
                        case EmvInitiateResponseSchema.TransactionResultTransactionType.FORCE:
                        case EmvInitiateResponseSchema.TransactionResultTransactionType.REPEATSALE:
                            m_creditCard.ReceiptInfo += "Trans Type: Sale" + Environment.NewLine;
                            break;
                        case EmvInitiateResponseSchema.TransactionResultTransactionType.REFUND:
                            m_creditCard.ReceiptInfo += "Trans Type: Refund" + Environment.NewLine;
                            break;
                        case EmvInitiateResponseSchema.TransactionResultTransactionType.VOID:
                            m_creditCard.ReceiptInfo += "Trans Type: Void" + Environment.NewLine;
                            break;
                        case EmvInitiateResponseSchema.TransactionResultTransactionType.UNKNOWN:
                        default:
                            m_creditCard.ReceiptInfo += "Trans Type: Unknown" + Environment.NewLine;
                            break;
                    }
                }
                else
                {
                    m_creditCard.ReceiptInfo += "Trans Type: Sale" + Environment.NewLine;
                }

                if (ResponsePayment != null && ResponsePayment.TransactionResult != null)
                {
                    if (ResponsePayment.TransactionResult.TransactionDate.Equals(string.Empty) == false)
                    {
                        m_creditCard.ReceiptInfo += "Date/Time: " + ResponsePayment.TransactionResult.TransactionDate.ToLocalTime() + Environment.NewLine;
                    }
                }
                else
                {
                    m_creditCard.ReceiptInfo += "Date/Time: " + System.DateTime.Now.ToShortDateString() + " " + System.DateTime.Now.ToLongTimeString() + Environment.NewLine;
                }

                //We need to actually write the type, not the code.
                m_creditCard.ReceiptInfo += "Card Type: " + m_creditCard.CardType(m_creditCard.CardTypeFromDevice) + Environment.NewLine;
                if (string.IsNullOrEmpty(m_creditCard.LastFour) == false)
                {
                    m_creditCard.ReceiptInfo += "Card Number: ..." + m_creditCard.LastFour + Environment.NewLine;
                }

                if (m_creditCard.ExpDate != null)
                {
                    if (m_creditCard.CardTypeFromDevice == CardType.AmericanExpress)
                    {
                        if (string.IsNullOrEmpty(m_creditCard.ExpDate) == false)
                        {
                            m_creditCard.ReceiptInfo += "Card Exp.: " + m_creditCard.ExpDate + Environment.NewLine;
                        }
                    }
                }

                switch (m_Response)
                {
                    case ResponseType.Approved:
                        m_creditCard.ReceiptInfo += "Approval Status: Approved" + Environment.NewLine;
                        break;
                    case ResponseType.Cancelled:
                        m_creditCard.ReceiptInfo += "Approval Status: Cancelled" + Environment.NewLine;
                        break;
                    case ResponseType.Declined:
                        m_creditCard.ReceiptInfo += "Approval Status: Declined" + Environment.NewLine;
                        break;
                    case ResponseType.Pending:
                        m_creditCard.ReceiptInfo += "Approval Status: Pending" + Environment.NewLine;
                        break;
                    case ResponseType.Settled:
                        m_creditCard.ReceiptInfo += "Approval Status: Settled" + Environment.NewLine;
                        break;
                    default:
                        m_creditCard.ReceiptInfo += "Approval Status: Error" + Environment.NewLine;
                        break;
                }

                if (string.IsNullOrEmpty(m_sApprovalCode) == false)
                {
                    m_creditCard.ReceiptInfo += "Approval Code: " + m_sApprovalCode + Environment.NewLine;
                }

                List<string> LinesOnReceipt = new List<string>();
                string receiptText = m_creditCard.ReceiptInfo.Trim();

                m_creditCard.ReceiptInfo = string.Empty;
                foreach (string str in receiptText.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    LinesOnReceipt.Add(str);
                }
                LinesOnReceipt.Sort();
                foreach (string s in LinesOnReceipt)
                {
                    m_creditCard.ReceiptInfo += s + Environment.NewLine;
                }
            }
            catch (Exception me)
            {
                if (string.IsNullOrEmpty(me.Message) == false)
                {
                    SetError(me.Message, me);
                }
                else
                {
                    SetError(string.Empty, me);
                }
            }
        }

        //-------------------------------------------------------------------------------------------------

        /// <summary>
        /// This method will handle sale request messages.
        /// </summary>
        public override void SendSaleRequest()
        {
            SendPaymentRequest(false);
        }

        //-------------------------------------------------------------------------------------------------

        /// <summary>
        /// This method will handle signature request messages.
        /// </summary>
        public void SendSignatureRequest(string sType, string sTitle)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(DeviceIpAddress) == false)
                {
                    if (sType.Length > 40) sType = sType.Substring(0, 40);
                    if (sTitle.Length > 36) sTitle = sTitle.Substring(0, 36);

                    //Build the request object.
                    string url = "http://";
                    url += DeviceIpAddress;
                    url += ":8080/v1/pos?Action=GetSignature";
                    url += "&RequestID=" + sType;
                    url += "&Title=" + sTitle;
                    url += "&Format=XML";

                    //Make the web service call.
                    Response_Xml = CallWebServiceProtected(url);

                    //Parse the response.
                    if (string.IsNullOrEmpty(Response_Xml) == false)
                    {
                        if (m_Response != ResponseType.Error)
                        {
                            //Set the values.
                            XmlReader xmlReader = XmlReader.Create(new StringReader(Response_Xml));
                            DataSet ds = new DataSet();
                            ds.ReadXml(xmlReader);
                            DataView dv = new DataView(ds.Tables[0]);

                            #region Transaction Result

                            if (dv.Table.Columns.Contains("Status"))
                            {
                                m_Response = GetResponseType(dv[0]["Status"].ToString());
                            }

                            if (ResponsePayment == null) ResponsePayment = new PaymentResponse();
                            if (ResponsePayment.TransactionResult == null) ResponsePayment.TransactionResult = new EmvInitiateResponseSchema.TransactionResult();
                            if (ResponsePayment.TransactionResult.AdditionalParameters == null) ResponsePayment.TransactionResult.AdditionalParameters = new EmvInitiateResponseSchema.TransactionResultAdditionalParameters();

                            if (dv.Table.Columns.Contains("SignatureData"))
                            {
                                ResponsePayment.TransactionResult.AdditionalParameters.SignatureData = dv[0]["SignatureData"].ToString();
                                SignatureBmp = GetSignatureBitmap();
                            }

                            m_sResponseText = ResponsePayment.TransactionResult.AdditionalParameters.SignatureData;

                            #endregion
                        }
                    }
                    else
                    {
                        SetError("Timeout");
                    }
                }
                else
                {//We do not have a device address, so we cannot perform this operation.
                    SetError("DeviceAddress");
                }
            }
            catch (Exception e)
            {
                if (string.IsNullOrEmpty(e.Message) == false)
                {
                    SetError(e.Message, e);
                }
                else
                {
                    SetError(string.Empty, e);
                }
            }
        }

        //-------------------------------------------------------------------------------------------------

        /// <summary>
        /// This method will handle agreement request messages.
        /// </summary>
        public void SendGetAgreementRequest(string sType, string sTitle, string sAgreementText, string sAcceptLabel, string sDeclineLabel)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(DeviceIpAddress) == false)
                {
                    //Make sure the values are urlencoded.
                    if (sType.Replace(" ", "%20").Length > 40) sType = sType.Substring(0, 40);
                    if (sTitle.Replace(" ", "%20").Length > 36) sTitle = sTitle.Substring(0, 36);
                    if (Renvitix.HttpUtility.UrlEncode(sAgreementText).Length > 1000) sAgreementText = Renvitix.HttpUtility.UrlEncode(sAgreementText).Substring(0, 1000);
                    if (sAcceptLabel.Replace(" ", "%20").Length > 18) sAcceptLabel = sAcceptLabel.Substring(0, 18);
                    if (sDeclineLabel.Length > 18) sDeclineLabel = sDeclineLabel.Substring(0, 18);

                    //Build the request object.
                    string url = "http://";
                    url += DeviceIpAddress;
                    url += ":8080/v1/pos?Action=GetAgreement";
                    url += "&RequestID=" + Renvitix.HttpUtility.UrlEncode(sType);
                    url += "&Title=" + Renvitix.HttpUtility.UrlEncode(sTitle);
                    url += "&AgreementText=" + sAgreementText;
                    url += "&AcceptLabel=" + Renvitix.HttpUtility.UrlEncode(sAcceptLabel);
                    url += "&DeclineLabel=" + Renvitix.HttpUtility.UrlEncode(sDeclineLabel);
                    url += "&Format=XML";

                    //Make the web service call.
                    Response_Xml = CallWebServiceProtected(url);

                    //Parse the response.
                    if (string.IsNullOrEmpty(Response_Xml) == false)
                    {
                        //Set the values.
                        XmlReader xmlReader = XmlReader.Create(new StringReader(Response_Xml));
                        DataSet ds = new DataSet();
                        ds.ReadXml(xmlReader);
                        DataView dv = new DataView(ds.Tables[0]);

                        #region Transaction Result

                        if (dv.Table.Columns.Contains("Status"))
                        {
                            m_Response = GetResponseType(dv[0]["Status"].ToString());
                        }

                        m_sResponseText = dv.Table.Columns.Contains("ErrorMessage") ? dv[0]["ErrorMessage"].ToString() : string.Empty;

                        #endregion
                    }
                    else
                    {
                        SetError("Timeout");
                    }
                }
                else
                {//We do not have a device address, so we cannot perform this operation.
                    SetError("DeviceAddress");
                }
            }
            catch (Exception e)
            {
                if (string.IsNullOrEmpty(e.Message) == false)
                {
                    SetError(e.Message, e);
                }
                else
                {
                    SetError(string.Empty, e);
                }
            }
        }

        //-------------------------------------------------------------------------------------------------

        /// <summary>
        /// This method will return a new URL with processing.
        /// </summary>
        /// <param name="IsAuthOnlyRequest">This is required.</param>
        /// <param name="Amount">This is required.</param>
        /// <param name="OrderId">This is required.</param>
        /// <param name="UrlAfterHostedPage">This is required.</param>
        /// <param name="ClerkId">This is optional.  We need to send something though for POS Systems if it is not passed.</param>
        /// <param name="FacilityNameDisplayedToCustomer">This is optional.  We need to send something though for POS Systems if it is not passed.</param>
        /// <returns>The full URL used for continuing to process a request.</returns>
        public string GetHostedUrl(bool IsAuthOnlyRequest, decimal Amount, int OrderId, string UrlAfterHostedPage, string ClerkId, string FacilityNameDisplayedToCustomer)
        {
            //Set the variables
            this.ClerkId = ClerkId;
            this.FacilityNameDisplayedToCustomer = FacilityNameDisplayedToCustomer;
            //Call the original method.
            return GetHostedUrl(IsAuthOnlyRequest, Amount, OrderId, UrlAfterHostedPage);
        }

        /// <summary>
        /// This method will return a new URL with processing.
        /// </summary>
        /// <param name="IsAuthOnlyRequest">This is required.</param>
        /// <param name="Amount">This is required.</param>
        /// <param name="OrderId">This is required.</param>
        /// <param name="UrlAfterHostedPage">This is required.</param>
        /// <returns>The full URL used for continuing to process a request.</returns>
        public string GetHostedUrl(bool IsAuthOnlyRequest, decimal Amount, int OrderId, string UrlAfterHostedPage)
        {
            //Set the variables		
            this.Amount = Amount;
            this.OrderId = OrderId;
            this.UrlAfterHostedPage = UrlAfterHostedPage;
            return GetHostedUrl(IsAuthOnlyRequest);
        }

        /// <summary>
        /// This method will return a new URL with processing.
        /// </summary>
        /// <param name="IsAuthOnlyRequest"></param>
        /// <returns>The full URL used for continuing to process a request.</returns>
        public string GetHostedUrl(bool IsAuthOnlyRequest)
        {
            //Clear the DeviceIpAddress so that it will not use manual ways.
            DeviceIpAddress = string.Empty;
            //Set defaults if not provided.
            if (string.IsNullOrEmpty(ClerkId) == true) ClerkId = "Online Services";
            if (string.IsNullOrEmpty(FacilityNameDisplayedToCustomer) == true) FacilityNameDisplayedToCustomer = "Example Merchant LLC";
            //Check to make sure that required fields were set.
            if (OrderId == 0)
            {
                m_Response = ResponseType.Error;
                m_sResponseText = "Missing Order ID";
                return string.Empty;
            }
            if (Amount == 0)
            {
                m_Response = ResponseType.Error;
                m_sResponseText = "Missing Amount";
                return string.Empty;
            }
            if (string.IsNullOrEmpty(UrlAfterHostedPage))
            {
                m_Response = ResponseType.Error;
                m_sResponseText = "Missing UrlAfterHostedPage";
                return string.Empty;
            }

            //Ask for a new transaction key.
            string TransportKey = GetNewTransactionKey(IsAuthOnlyRequest);

            //Return the requested values.
            if (string.IsNullOrEmpty(TransportKey) == false)
            {
                m_Response = ResponseType.Approved;
                m_sResponseText = "The hosted URL was created.";
                return "https://transport.merchantware.net/v4/TransportWeb.aspx?transportKey=" + TransportKey;
            }
            else
            {
                m_Response = ResponseType.Error;
                m_sResponseText = "There was an error while generating the transaction key.";
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the card details.
        /// </summary>
        /// <param name="thisTransportKey">The transport key.</param>
        public void GetDetailsByTransportKey(System.Guid thisTransportKey)
        {
            try
            {
                //Check to make sure that required fields were set.
                if (thisTransportKey == new System.Guid("{00000000-0000-0000-0000-000000000000}"))
                {
                    this.SetError("You must provide a valid TransportKey for this request.");
                    return;
                }

                Log("GetDetailsByTransportKey Start.");
                Log("TransportKey=" + thisTransportKey.ToString());

                //Convert the Guid to a string to pass.
                Velsatro.Financial.Processing.CayanReportService.MustangReportingSoapClient reporting = new Velsatro.Financial.Processing.CayanReportService.MustangReportingSoapClient("MustangReportingSoap");
                Velsatro.Financial.Processing.CayanReportService.TransactionResult results = reporting.DetailsByTransportKey(Required_MerchantName, Required_MerchantSiteId, Required_MerchantKey, thisTransportKey.ToString());

                //Timeout
                for (int waitCount = 0; results == null && waitCount <= Timeout; waitCount++)
                {
                    Log(reporting.State.ToString());
                    System.Threading.Thread.Sleep(1000);
                }

                if (results != null)
                {
                    //Parse the details.
                    this.m_sResponseText = results.ErrorMessage;
                    this.Log("Error Message: " + results.ErrorMessage);
                    this.m_Response = this.GetResponseType(results.Status.ToString());
                    this.Log("Status Message: " + results.Status.ToString());
                    //Card details now.
                    if (results.PaymentDetails != null)
                    {
                        if (results.PaymentDetails.PaymentDetail != null)
                        {
                            if (string.IsNullOrEmpty(results.PaymentDetails.PaymentDetail.AuthorizationCode) == false)
                            {
                                this.m_sApprovalCode = results.PaymentDetails.PaymentDetail.AuthorizationCode;
                                this.Log("Approval Code: " + results.PaymentDetails.PaymentDetail.Status.ToString());
                            }
                            else
                            {
                                this.Log("Approval Code:");
                            }
                            m_creditCard.CardTypeFromDevice = GetCardType(results.PaymentDetails.PaymentDetail.PaymentType.ToString());
                            if (string.IsNullOrEmpty(results.PaymentDetails.PaymentDetail.Customer) == false)
                            {
                                this.m_creditCard.Name = results.PaymentDetails.PaymentDetail.Customer;
                            }
                            if (string.IsNullOrEmpty(results.PaymentDetails.PaymentDetail.AccountNumber) == false)
                            {
                                if (results.PaymentDetails.PaymentDetail.AccountNumber.Length >= 4)
                                {
                                    this.m_creditCard.LastFour = results.PaymentDetails.PaymentDetail.AccountNumber.Substring(results.PaymentDetails.PaymentDetail.AccountNumber.Length - 4, 4);
                                }
                            }
                            if (results.PaymentDetails.PaymentDetail.AmountDetail != null)
                            {
                                this.Amount = results.PaymentDetails.PaymentDetail.AmountDetail.AmountApproved;
                            }
                        }
                    }
                }
                else
                {
                    SetError("Timeout");
                }

                Log("GetDetailsByTransportKey End.");
            }
            catch (Exception me)
            {
                Log(me.ToString());
                m_Response = ResponseType.Error;
                if (string.IsNullOrEmpty(me.Message) == false)
                {
                    Log(me.Message);
                    m_sResponseText = me.Message;
                }
            }
        }

        /// <summary>
        /// This function make the web service call and parses the SOAP request.
        /// </summary>
        /// <param name="bAuth">Indicates if the message is an authorization only.</param>
        /// <returns>TransportKey</returns>
        public string GetNewTransactionKey(bool bAuth)
        {
            try
            {
                //Build the request object.
                Velsatro.Financial.Processing.CayanTransportService.TransportServiceSoapClient trans = new Velsatro.Financial.Processing.CayanTransportService.TransportServiceSoapClient();
                Velsatro.Financial.Processing.CayanTransportService.TransportResponse response = new Velsatro.Financial.Processing.CayanTransportService.TransportResponse();
                Velsatro.Financial.Processing.CayanTransportService.TransportRequest request = new Velsatro.Financial.Processing.CayanTransportService.TransportRequest();

                request.SoftwareName = Assembly.GetExecutingAssembly().GetName().Name;
                System.Diagnostics.FileVersionInfo fvi = System.Diagnostics.FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
                request.SoftwareVersion = fvi.FileVersion;

                if (bAuth == true)
                {
                    request.TransactionType = "PREAUTH";
                }
                else
                {
                    request.TransactionType = "SALE";
                }

                request.Amount = Amount;
                request.ClerkId = ClerkId;
                string val = string.Empty;
                if (string.IsNullOrEmpty(TerminalId) == false)
                {
                    // we only want to allow terminal id with up to 16 numeric values					
                    foreach (char x in TerminalId)
                    {
                        if (Char.IsDigit(x))
                        {
                            val += x.ToString();
                        }
                    }

                }
                // truncate it 
                if (val.Length > 16) { val = val.Substring(0, 16); }

                request.TerminalId = val;
                request.OrderNumber = OrderId.ToString();
                request.Dba = FacilityNameDisplayedToCustomer;

                if (string.IsNullOrWhiteSpace(DeviceIpAddress) == true)
                {
                    request.Cardholder = customerName;
                    request.AddressLine1 = m_creditCard.Address;
                    request.Cardholder = m_creditCard.Name;
                    request.Zip = m_creditCard.Zip;
                }

                if (string.IsNullOrWhiteSpace(UrlAfterHostedPage) == false)
                {
                    request.RedirectLocation = UrlAfterHostedPage;
                }

                if (string.IsNullOrWhiteSpace(LogoLocation) == false)
                {
                    request.LogoLocation = LogoLocation;
                }

                //Check the all the required variables have been set by the user.
                if (string.IsNullOrEmpty(FacilityNameDisplayedToCustomer) == true)
                {
                    m_sResponseText = "You must specify a facility name to display to the customer.";
                    m_Response = ResponseType.Error;
                    return string.Empty;
                }
                else if (OrderId <= 0)
                {
                    m_sResponseText = "The Order Id must be greater than 0.";
                    m_Response = ResponseType.Error;
                    return string.Empty;
                }
                else if (string.IsNullOrEmpty(ClerkId) == true)
                {
                    m_sResponseText = "You must specify a clerk/employee ID.";
                    m_Response = ResponseType.Error;
                    return string.Empty;
                }
                else if (Amount <= 0)
                {
                    m_sResponseText = "The sale amount must be greater than 0.";
                    m_Response = ResponseType.Error;
                    return string.Empty;
                }


                //Call the service.
                System.Threading.Thread letsGo = new System.Threading.Thread(delegate ()
                {
                    response = trans.CreateTransaction(Required_MerchantName, Required_MerchantSiteId, Required_MerchantKey, request);
                });
                letsGo.Start();

                //This is to time-out a transaction just in case we do not get a response.
                for (int waitCount = 0; string.IsNullOrEmpty(response.TransportKey) == true && waitCount <= Timeout; waitCount++)
                {
                    System.Threading.Thread.Sleep(1000);
                }

                if (string.IsNullOrEmpty(response.TransportKey) == true)
                {
                    foreach (Velsatro.Financial.Processing.CayanTransportService.Message responseMessage in response.Messages)
                    {
                        m_sResponseText += responseMessage.Information;
                        m_sResponseText += " ";
                    }
                    m_sResponseText = m_sResponseText.Trim();
                    if (string.IsNullOrEmpty(m_sResponseText) == true)
                    {
                        m_sResponseText = "Timeout or unknown error while trying to request a TransportKey.";
                    }
                    m_Response = ResponseType.Error;
                    return string.Empty;
                }
                else
                {
                    if (string.IsNullOrEmpty(response.TransportKey) == false && string.IsNullOrEmpty(UrlHostedPage) == true)
                    {//This makes sure that we use the current URL to the website instead of one they give us.
                        UrlHostedPage = "https://transport.merchantware.net/v4/TransportWeb.aspx?transportKey=";
                        UrlHostedPage += response.TransportKey;
                    }
                    MerchantTransactionId = response.TransportKey;
                    return response.TransportKey;
                }

            }
            catch (Exception e)
            {
                Log(e.ToString());
                m_sResponseText = e.Message;
                while (e.InnerException != null)
                {
                    m_sResponseText += "|";
                    e = e.InnerException;
                    m_sResponseText += e.Message;
                }
                m_Response = ResponseType.Error;
                m_AvsResult = AvsResultType.Error;
                m_CvvResponse = CvvResultType.Error;
            }
            return string.Empty;
        }

        /// <summary>
        /// This function will set the authentication information so the dll or server app can communicate with the Cayan.
        /// </summary>
        /// <param name="MerchantName">The merchant name.</param>
        /// <param name="MerchantSiteId">The merchant site ID.</param>
        /// <param name="MerchantKey">The merchant key.</param>
        public void SetAuthenticationData(string MerchantName, string MerchantSiteId, string MerchantKey)
        {
            //Save the variables.
            Required_MerchantName = MerchantName;
            Required_MerchantSiteId = MerchantSiteId;
            Required_MerchantKey = MerchantKey;
        }
        #endregion

        #region LineItem Start Order

        /// <summary>
        /// Asks the Vantiv system to start an order for Fuel and Edge EBT pinpad/register and other cashback devices.
        /// </summary>
        public void SendLineItemStartOrderRequest()
        {
            try
            {
                if (string.IsNullOrWhiteSpace(DeviceIpAddress) == false)
                {
                    string url = "http://";
                    url += DeviceIpAddress;
                    url += ":8080/v1/pos?Action=StartOrder&Order=";
                    url += OrderId.ToString();
                    url += "&Format=XML";

                    //Make the web service call.
                    Response_Xml = CallWebServiceProtected(url);

                    //Parse the response.
                    if (string.IsNullOrEmpty(Response_Xml) == false)
                    {
                        //Set the values.
                        XmlReader xmlReader = XmlReader.Create(new StringReader(Response_Xml));
                        DataSet ds = new DataSet();
                        ds.ReadXml(xmlReader);
                        DataView dv = new DataView(ds.Tables[0]);

                        switch (dv[0]["Status"].ToString().ToUpper())
                        {
                            case "DENIED":
                                ResponseLineItem = LineItem.Enum_Response.Denied;
                                break;

                            case "ERROR":
                                ResponseLineItem = LineItem.Enum_Response.Error;
                                break;

                            case "SUCCESS":
                                ResponseLineItem = LineItem.Enum_Response.Success;
                                break;

                            default:
                                break;
                        }

                        //Check what columns we have.
                        if (dv.Table.Columns.Contains("ResponseMessage"))
                        {
                            m_sResponseText = dv[0]["ResponseMessage"].ToString();
                        }
                    }
                    else
                    {
                        SetError("Timeout");
                    }
                }
                else
                {//We do not have a device address, so we cannot perform this operation.
                    SetError("DeviceAddress");
                }
            }
            catch (Exception e)
            {
                if (string.IsNullOrEmpty(e.Message) == false)
                {
                    SetError(e.Message, e);
                }
                else
                {
                    SetError(string.Empty, e);
                }
            }
        }

        #endregion

        #region LineItem

        /// <summary>
        /// Asks the Vantiv system to add an item to the order currently being built by the POS
        /// </summary>
        public void SendLineItemAddItem(LineItem.Add.Request.Required r, LineItem.Add.Request.Optional o)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(DeviceIpAddress) == false)
                {
                    bool bError = false;
                    if (OrderId <= 0)
                    {
                        m_sResponseText = "The Order Id must be greater than 0.";
                        bError = true;
                    }

                    string url = "http://";
                    url += DeviceIpAddress;
                    url += ":8080/v1/pos?Action=AddItem&Order=";
                    url += OrderId.ToString();
                    url += "&Format=XML";

                    if (r.Amount.ToString().Length < 1 || r.Amount.ToString().Length > 9)
                    {
                        m_sResponseText = "Amount must be 1 to 9 characters.";
                        bError = true;
                    }
                    else
                    {
                        url += "&Amount=" + r.Amount.ToString(CultureInfo.InvariantCulture);
                    }

                    url += "&Category=" + GetLineItemEnumCategoryString(r.Category);

                    if (string.IsNullOrEmpty(r.Description) == false)
                    {
                        if (r.Description.Length < 1 || r.Description.Length > 35)
                        {
                            m_sResponseText = "Description must be 1 to 35 characters.";
                            bError = true;
                        }
                        else
                        {
                            url += "&Description=" + r.Description;
                        }
                    }

                    if (r.OrderTax.ToString().Length < 1 || r.OrderTax.ToString().Length > 9)
                    {
                        m_sResponseText = "OrderTax must be 1 to 9 characters.";
                        bError = true;
                    }
                    else
                    {
                        url += "&OrderTax=" + r.OrderTax.ToString(CultureInfo.InvariantCulture);
                    }

                    if (r.OrderTotal.ToString().Length < 1 || r.OrderTotal.ToString().Length > 9)
                    {
                        m_sResponseText = "OrderTotal must be 1 to 9 characters.";
                        bError = true;
                    }
                    else
                    {
                        url += "&OrderTotal=" + r.OrderTotal.ToString(CultureInfo.InvariantCulture);
                    }

                    if (r.Quantity.ToString().Length < 1 || r.Quantity.ToString().Length > 3)
                    {
                        m_sResponseText = "Quantity must be 1 to 3 characters.";
                        bError = true;
                    }
                    else
                    {
                        url += "&Quantity=" + r.Quantity.ToString();
                    }

                    if (r.TaxAmount.ToString().Length < 1 || r.TaxAmount.ToString().Length > 9)
                    {
                        m_sResponseText = "TaxAmount must be 1 to 9 characters.";
                        bError = true;
                    }
                    else
                    {
                        url += "&TaxAmount=" + r.TaxAmount.ToString(CultureInfo.InvariantCulture);
                    }


                    url += "&Type=" + GetLineItemEnumTypeString(r.Type);

                    if (string.IsNullOrEmpty(r.TypeValue) == false)
                    {
                        if (r.TypeValue.Length < 1 || r.TypeValue.Length > 32)
                        {
                            m_sResponseText = "TypeValue must be 1 to 32 characters.";
                            bError = true;
                        }
                        else
                        {
                            url += "&TypeValue=" + r.TypeValue;
                        }
                    }

                    if (bError == true)
                    {
                        m_Response = ResponseType.Error;
                        return;
                    }

                    //Now the optional values.
                    if (string.IsNullOrEmpty(o.ItemID) == false)
                    {
                        url += "&ItemID=" + o.ItemID;
                    }

                    if (string.IsNullOrEmpty(o.UPC) == false)
                    {
                        url += "&UPC=" + o.UPC;
                    }

                    //Make the web service call.
                    Response_Xml = CallWebServiceProtected(url);

                    //Parse the response.
                    if (string.IsNullOrEmpty(Response_Xml) == false)
                    {
                        //Set the values.
                        XmlReader xmlReader = XmlReader.Create(new StringReader(Response_Xml));
                        DataSet ds = new DataSet();
                        ds.ReadXml(xmlReader);
                        DataView dv = new DataView(ds.Tables[0]);

                        ResponseLineItem = GetResponseTypeLineItem(dv[0]["Status"].ToString().ToUpper());

                        //Check what columns we have.
                        if (dv.Table.Columns.Contains("ResponseMessage"))
                        {
                            m_sResponseText = dv[0]["ResponseMessage"].ToString();
                        }
                    }
                    else
                    {
                        SetError("Timeout");
                    }
                }
                else
                {//We do not have a device address, so we cannot perform this operation.
                    SetError("DeviceAddress");
                }
            }
            catch (Exception e)
            {
                if (string.IsNullOrEmpty(e.Message) == false)
                {
                    SetError(e.Message, e);
                }
                else
                {
                    SetError(string.Empty, e);
                }
            }
        }

        /// <summary>
        /// Asks the Vantiv system to update an item on the order currently being built by the POS
        /// </summary>
        public void SendLineItemUpdate(LineItem.Update.Request.Required r, LineItem.Update.Request.Optional o)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(DeviceIpAddress) == false)
                {
                    bool bError = false;
                    if (OrderId <= 0)
                    {
                        m_sResponseText = "The Order Id must be greater than 0.";
                        bError = true;
                    }

                    string url = "http://";
                    url += DeviceIpAddress;
                    url += ":8080/v1/pos?Action=UpdateItem&Order=";
                    url += OrderId.ToString();
                    url += "&Format=XML";


                    if (string.IsNullOrEmpty(o.Amount.ToString()) == false)
                    {
                        if (o.Amount.ToString().Length < 1 || o.Amount.ToString().Length > 9)
                        {
                            m_sResponseText = "Amount must be 1 to 9 characters.";
                            bError = true;
                        }
                        else
                        {
                            url += "&Amount=" + o.Amount.Value.ToString(CultureInfo.InvariantCulture);
                        }
                    }

                    url += "&Category=" + GetLineItemEnumCategoryString(o.Category);

                    if (string.IsNullOrEmpty(o.Description) == false)
                    {
                        if (o.Description.Length < 1 || o.Description.Length > 35)
                        {
                            m_sResponseText = "Description must be 1 to 35 characters.";
                            bError = true;
                        }
                        else
                        {
                            url += "&Description=" + o.Description;
                        }
                    }

                    if (r.OrderTax.ToString().Length < 1 || r.OrderTax.ToString().Length > 9)
                    {
                        m_sResponseText = "OrderTax must be 1 to 9 characters.";
                        bError = true;
                    }
                    else
                    {
                        url += "&OrderTax=" + r.OrderTax.ToString(CultureInfo.InvariantCulture);
                    }

                    if (r.OrderTotal.ToString().Length < 1 || r.OrderTotal.ToString().Length > 9)
                    {
                        m_sResponseText = "OrderTotal must be 1 to 9 characters.";
                        bError = true;
                    }
                    else
                    {
                        url += "&OrderTotal=" + r.OrderTotal.ToString(CultureInfo.InvariantCulture);
                    }

                    if (string.IsNullOrEmpty(o.Quantity.ToString()) == false)
                    {
                        if (o.Quantity.ToString().Length < 1 || o.Quantity.ToString().Length > 3)
                        {
                            m_sResponseText = "Quantity must be 1 to 3 characters.";
                            bError = true;
                        }
                        else
                        {
                            url += "&Quantity=" + o.Quantity;
                        }
                    }

                    if (string.IsNullOrEmpty(o.TaxAmount.ToString()) == false)
                    {
                        if (o.TaxAmount.ToString().Length < 1 || o.TaxAmount.ToString().Length > 9)
                        {
                            m_sResponseText = "TaxAmount must be 1 to 9 characters.";
                            bError = true;
                        }
                        else
                        {
                            url += "&TaxAmount=" + o.TaxAmount.Value.ToString(CultureInfo.InvariantCulture);
                        }
                    }

                    url += "&Type=" + GetLineItemEnumTypeString(o.Type);

                    if (string.IsNullOrEmpty(o.TypeValue) == false)
                    {
                        if (o.TypeValue.Length < 1 || o.TypeValue.Length > 32)
                        {
                            m_sResponseText = "TypeValue must be 1 to 32 characters.";
                            bError = true;
                        }
                        else
                        {
                            url += "&TypeValue=" + o.TypeValue;
                        }
                    }

                    if (bError == true)
                    {
                        m_Response = ResponseType.Error;
                        return;
                    }

                    if (string.IsNullOrEmpty(r.TargetItemID) == false)
                    {
                        url += "&TargetItemID=" + r.TargetItemID;
                    }

                    //Now the optional values.
                    if (string.IsNullOrEmpty(o.UPC) == false)
                    {
                        url += "&UPC=" + o.UPC;
                    }

                    //Make the web service call.
                    Response_Xml = CallWebServiceProtected(url);

                    //Parse the response.
                    if (string.IsNullOrEmpty(Response_Xml) == false)
                    {
                        //Set the values.
                        XmlReader xmlReader = XmlReader.Create(new StringReader(Response_Xml));
                        DataSet ds = new DataSet();
                        ds.ReadXml(xmlReader);
                        DataView dv = new DataView(ds.Tables[0]);

                        //Check required. 
                        ResponseLineItem = GetResponseTypeLineItem(dv[0]["Status"].ToString().ToUpper());

                        //Check what columns we have.
                        if (dv.Table.Columns.Contains("ResponseMessage"))
                        {
                            m_sResponseText = dv[0]["ResponseMessage"].ToString();
                        }
                    }
                    else
                    {
                        SetError("Timeout");
                    }
                }
                else
                {//We do not have a device address, so we cannot perform this operation.
                    SetError("DeviceAddress");
                }
            }
            catch (Exception e)
            {
                if (string.IsNullOrEmpty(e.Message) == false)
                {
                    SetError(e.Message, e);
                }
                else
                {
                    SetError(string.Empty, e);
                }
            }
        }

        /// <summary>
        /// Asks the Vantiv system to Discount a specific item on the current order currently being built by the POS.  A new LineItem will be added to the order.  The Vantiv system will use the Amount (included in the POS request), add or subtract it to/from the specified TargetItemID and add that as a new LineItem.
        /// </summary>
        public void SendLineItemDiscount(LineItem.Discount.Request.Required r, LineItem.Discount.Request.Optional o)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(DeviceIpAddress) == false)
                {
                    bool bError = false;
                    if (OrderId <= 0)
                    {
                        m_sResponseText = "The Order Id must be greater than 0.";
                        bError = true;
                    }

                    string url = "http://";
                    url += DeviceIpAddress;
                    url += ":8080/v1/pos?Action=DiscountItem&Order=";
                    url += OrderId.ToString();
                    url += "&Format=XML";

                    if (r.Amount.ToString().Length < 1 || r.Amount.ToString().Length > 9)
                    {
                        m_sResponseText = "Amount must be 1 to 9 characters.";
                        bError = true;
                    }
                    else
                    {
                        url += "&Amount=" + r.Amount.ToString(CultureInfo.InvariantCulture);
                    }

                    url += "&Category=" + GetLineItemEnumCategoryString(r.Category);

                    if (string.IsNullOrEmpty(r.Description) == false)
                    {
                        if (r.Description.Length < 1 || r.Description.Length > 35)
                        {
                            m_sResponseText = "Description must be 1 to 35 characters.";
                            bError = true;
                        }
                        else
                        {
                            url += "&Description=" + r.Description;
                        }
                    }

                    if (r.OrderTax.ToString().Length < 1 || r.OrderTax.ToString().Length > 9)
                    {
                        m_sResponseText = "OrderTax must be 1 to 9 characters.";
                        bError = true;
                    }
                    else
                    {
                        url += "&OrderTax=" + r.OrderTax.ToString(CultureInfo.InvariantCulture);
                    }

                    if (r.OrderTotal.ToString().Length < 1 || r.OrderTotal.ToString().Length > 9)
                    {
                        m_sResponseText = "OrderTotal must be 1 to 9 characters.";
                        bError = true;
                    }
                    else
                    {
                        url += "&OrderTotal=" + r.OrderTotal.ToString(CultureInfo.InvariantCulture);
                    }

                    if (r.Quantity.ToString().Length < 1 || r.Quantity.ToString().Length > 3)
                    {
                        m_sResponseText = "Quantity must be 1 to 3 characters.";
                        bError = true;
                    }
                    else
                    {
                        url += "&Quantity=" + r.Quantity;
                    }

                    if (r.TaxAmount.ToString().Length < 1 || r.TaxAmount.ToString().Length > 9)
                    {
                        m_sResponseText = "TaxAmount must be 1 to 9 characters.";
                        bError = true;
                    }
                    else
                    {
                        url += "&TaxAmount=" + r.TaxAmount.ToString(CultureInfo.InvariantCulture);
                    }

                    url += "&Type=" + GetLineItemEnumTypeString(r.Type);

                    if (string.IsNullOrEmpty(r.TypeValue) == false)
                    {
                        if (r.TypeValue.Length < 1 || r.TypeValue.Length > 32)
                        {
                            m_sResponseText = "TypeValue must be 1 to 32 characters.";
                            bError = true;
                        }
                        else
                        {
                            url += "&TypeValue=" + r.TypeValue;
                        }
                    }

                    if (string.IsNullOrEmpty(r.ItemID) == false)
                    {
                        url += "&ItemID=" + r.ItemID;
                    }
                    else
                    {
                        bError = true;
                    }

                    if (string.IsNullOrEmpty(r.TargetItemID) == false)
                    {
                        url += "&TargetItemID=" + r.TargetItemID;
                    }
                    else
                    {
                        bError = true;
                    }

                    if (bError == true)
                    {
                        m_Response = ResponseType.Error;
                        return;
                    }

                    if (string.IsNullOrEmpty(o.UPC) == false)
                    {
                        url += "&UPC=" + o.UPC;
                    }

                    //Make the web service call.
                    Response_Xml = CallWebServiceProtected(url);

                    //Parse the response.
                    if (string.IsNullOrEmpty(Response_Xml) == false)
                    {
                        //Set the values.
                        XmlReader xmlReader = XmlReader.Create(new StringReader(Response_Xml));
                        DataSet ds = new DataSet();
                        ds.ReadXml(xmlReader);
                        DataView dv = new DataView(ds.Tables[0]);

                        ResponseLineItem = GetResponseTypeLineItem(dv[0]["Status"].ToString().ToUpper());

                        //Check what columns we have.
                        if (dv.Table.Columns.Contains("ResponseMessage"))
                        {
                            m_sResponseText = dv[0]["ResponseMessage"].ToString();
                        }
                    }
                    else
                    {
                        SetError("Timeout");
                    }
                }
                else
                {//We do not have a device address, so we cannot perform this operation.
                    SetError("DeviceAddress");
                }
            }
            catch (Exception e)
            {
                if (string.IsNullOrEmpty(e.Message) == false)
                {
                    SetError(e.Message, e);
                }
                else
                {
                    SetError(string.Empty, e);
                }
            }
        }

        /// <summary>
        /// Asks the Vantiv system to Delete a specific LineItem from the current order.
        /// </summary>
        public void SendLineItemDelete(LineItem.Delete.Request.Required r)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(DeviceIpAddress) == false)
                {
                    bool bError = false;
                    if (OrderId <= 0)
                    {
                        m_sResponseText = "The Order Id must be greater than 0.";
                        bError = true;
                    }

                    string url = "http://";
                    url += DeviceIpAddress;
                    url += ":8080/v1/pos?Action=DeleteItem&Order=";
                    url += OrderId.ToString();
                    url += "&Format=XML";

                    if (r.OrderTax.ToString().Length < 1 || r.OrderTax.ToString().Length > 9)
                    {
                        m_sResponseText = "OrderTax must be 1 to 9 characters.";
                        bError = true;
                    }
                    else
                    {
                        url += "&OrderTax=" + r.OrderTax.ToString(CultureInfo.InvariantCulture);
                    }

                    if (r.OrderTotal.ToString().Length < 1 || r.OrderTotal.ToString().Length > 9)
                    {
                        m_sResponseText = "OrderTotal must be 1 to 9 characters.";
                        bError = true;
                    }
                    else
                    {
                        url += "&OrderTotal=" + r.OrderTotal.ToString(CultureInfo.InvariantCulture);
                    }

                    if (string.IsNullOrEmpty(r.TargetItemID) == false)
                    {
                        if (r.TargetItemID.Length < 1 || r.TargetItemID.Length > 8)
                        {
                            m_sResponseText = "TargetItemID must be 1 to 8 characters.";
                            bError = true;
                        }
                        else
                        {
                            url += "&TargetItemID=" + r.TargetItemID;
                        }
                    }

                    if (bError == true)
                    {
                        m_Response = ResponseType.Error;
                        return;
                    }

                    //Make the web service call.
                    Response_Xml = CallWebServiceProtected(url);

                    //Parse the response.
                    if (string.IsNullOrEmpty(Response_Xml) == false)
                    {
                        //Set the values.
                        XmlReader xmlReader = XmlReader.Create(new StringReader(Response_Xml));
                        DataSet ds = new DataSet();
                        ds.ReadXml(xmlReader);
                        DataView dv = new DataView(ds.Tables[0]);

                        ResponseLineItem = GetResponseTypeLineItem(dv[0]["Status"].ToString().ToUpper());

                        //Check what columns we have.
                        if (dv.Table.Columns.Contains("ResponseMessage"))
                        {
                            m_sResponseText = dv[0]["ResponseMessage"].ToString();
                        }
                    }
                    else
                    {
                        SetError("Timeout");
                    }
                }
                else
                {//We do not have a device address, so we cannot perform this operation.
                    SetError("DeviceAddress");
                }
            }
            catch (Exception e)
            {
                if (string.IsNullOrEmpty(e.Message) == false)
                {
                    SetError(e.Message, e);
                }
                else
                {
                    SetError(string.Empty, e);
                }
            }
        }

        /// <summary>
        /// Asks the Vantiv system to Delete all LineItems from the current order except PaymentData LineItems if explicitly asked to do so.
        /// </summary>
        public void SendLineItemDeleteAll(LineItem.DeleteAll.Request.Required r)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(DeviceIpAddress) == false)
                {
                    bool bError = false;
                    if (OrderId <= 0)
                    {
                        m_sResponseText = "The Order Id must be greater than 0.";
                        bError = true;
                    }

                    string url = "http://";
                    url += DeviceIpAddress;
                    url += ":8080/v1/pos?Action=DeleteAllItems&Order=";
                    url += OrderId.ToString();
                    url += "&Format=XML";

                    url += "&RetainPaymentData=false";

                    if (r.OrderTax.ToString().Length < 1 || r.OrderTax.ToString().Length > 9)
                    {
                        m_sResponseText = "OrderTax must be 1 to 9 characters.";
                        bError = true;
                    }
                    else
                    {
                        url += "&OrderTax=" + r.OrderTax.ToString(CultureInfo.InvariantCulture);
                    }

                    if (r.OrderTotal.ToString().Length < 1 || r.OrderTotal.ToString().Length > 9)
                    {
                        m_sResponseText = "OrderTotal must be 1 to 9 characters.";
                        bError = true;
                    }
                    else
                    {
                        url += "&OrderTotal=" + r.OrderTotal.ToString(CultureInfo.InvariantCulture);
                    }

                    if (bError == true)
                    {
                        m_Response = ResponseType.Error;
                        return;
                    }

                    //Make the web service call.
                    Response_Xml = CallWebServiceProtected(url);

                    //Parse the response.
                    if (string.IsNullOrEmpty(Response_Xml) == false)
                    {
                        //Set the values.
                        XmlReader xmlReader = XmlReader.Create(new StringReader(Response_Xml));
                        DataSet ds = new DataSet();
                        ds.ReadXml(xmlReader);
                        DataView dv = new DataView(ds.Tables[0]);

                        ResponseLineItem = GetResponseTypeLineItem(dv[0]["Status"].ToString().ToUpper());

                        //Check what columns we have.
                        if (dv.Table.Columns.Contains("ResponseMessage"))
                        {
                            m_sResponseText = dv[0]["ResponseMessage"].ToString();
                        }
                    }
                    else
                    {
                        SetError("Timeout");
                    }
                }
                else
                {//We do not have a device address, so we cannot perform this operation.
                    SetError("DeviceAddress");
                }
            }
            catch (Exception e)
            {
                if (string.IsNullOrEmpty(e.Message) == false)
                {
                    SetError(e.Message, e);
                }
                else
                {
                    SetError(string.Empty, e);
                }
            }
        }

        /// <summary>
        /// Asks the Vantiv system to Update the Order Total.
        /// </summary>
        public void SendLineItemUpdateTotal(LineItem.UpdateTotal.Request.Required r)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(DeviceIpAddress) == false)
                {
                    bool bError = false;
                    if (OrderId <= 0)
                    {
                        m_sResponseText = "The Order Id must be greater than 0.";
                        bError = true;
                    }

                    string url = "http://";
                    url += DeviceIpAddress;
                    url += ":8080/v1/pos?Action=UpdateTotal&Order=";
                    url += OrderId.ToString();
                    url += "&Format=XML";


                    if (r.OrderTax.ToString().Length < 1 || r.OrderTax.ToString().Length > 9)
                    {
                        m_sResponseText = "OrderTax must be 1 to 9 characters.";
                        bError = true;
                    }
                    else
                    {
                        url += "&OrderTax=" + r.OrderTax.ToString(CultureInfo.InvariantCulture);
                    }

                    if (r.OrderTotal.ToString().Length < 1 || r.OrderTotal.ToString().Length > 9)
                    {
                        m_sResponseText = "OrderTotal must be 1 to 9 characters.";
                        bError = true;
                    }
                    else
                    {
                        url += "&OrderTotal=" + r.OrderTotal.ToString(CultureInfo.InvariantCulture);
                    }

                    if (bError == true)
                    {
                        m_Response = ResponseType.Error;
                        return;
                    }

                    //Make the web service call.
                    Response_Xml = CallWebServiceProtected(url);

                    //Parse the response.
                    if (string.IsNullOrEmpty(Response_Xml) == false)
                    {
                        //Set the values.
                        XmlReader xmlReader = XmlReader.Create(new StringReader(Response_Xml));
                        DataSet ds = new DataSet();
                        ds.ReadXml(xmlReader);
                        DataView dv = new DataView(ds.Tables[0]);

                        ResponseLineItem = GetResponseTypeLineItem(dv[0]["Status"].ToString().ToUpper());

                        //Check what columns we have.
                        if (dv.Table.Columns.Contains("ResponseMessage"))
                        {
                            m_sResponseText = dv[0]["ResponseMessage"].ToString();
                        }
                    }
                    else
                    {
                        SetError("Timeout");
                    }
                }
                else
                {//We do not have a device address, so we cannot perform this operation.
                    SetError("DeviceAddress");
                }
            }
            catch (Exception e)
            {
                if (string.IsNullOrEmpty(e.Message) == false)
                {
                    SetError(e.Message, e);
                }
                else
                {
                    SetError(string.Empty, e);
                }
            }
        }

        /// <summary>
        /// Asks the Vantiv system to end the current order and finalize the payment portion of the order.  At this point, the receipt will be printed at the pinpad.
        /// </summary>
        public void SendLineItemEndOrder(LineItem.EndOrder.Request.Required r)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(DeviceIpAddress) == false)
                {
                    bool bError = false;
                    if (OrderId <= 0)
                    {
                        m_sResponseText = "The Order Id must be greater than 0.";
                        bError = true;
                    }

                    string url = "http://";
                    url += DeviceIpAddress;
                    url += ":8080/v1/pos?Action=EndOrder&Order=";
                    url += OrderId.ToString();
                    url += "&Format=XML";

                    url += "&ExternalPaymentType=" + r.ExternalPaymentType.ToString();

                    if (bError == true)
                    {
                        m_Response = ResponseType.Error;
                        return;
                    }

                    //Make the web service call.
                    Response_Xml = CallWebServiceProtected(url);

                    //Parse the response.
                    if (string.IsNullOrEmpty(Response_Xml) == false)
                    {
                        //Set the values.
                        XmlReader xmlReader = XmlReader.Create(new StringReader(Response_Xml));
                        DataSet ds = new DataSet();
                        ds.ReadXml(xmlReader);
                        DataView dv = new DataView(ds.Tables[0]);

                        ResponseLineItem = GetResponseTypeLineItem(dv[0]["Status"].ToString().ToUpper());

                        //Check what columns we have.
                        if (dv.Table.Columns.Contains("ResponseMessage"))
                        {
                            m_sResponseText = dv[0]["ResponseMessage"].ToString();
                        }
                    }
                    else
                    {
                        SetError("Timeout");
                    }
                }
                else
                {//We do not have a device address, so we cannot perform this operation.
                    SetError("DeviceAddress");
                }
            }
            catch (Exception e)
            {
                if (string.IsNullOrEmpty(e.Message) == false)
                {
                    SetError(e.Message, e);
                }
                else
                {
                    SetError(string.Empty, e);
                }
            }
        }
        #endregion

        #region Cancel

        /// <summary>
        /// Asks the Vantiv system to Cancel the transaction in progress.
        /// </summary>
        public void SendCancelRequest()
        {
            try
            {
                if (string.IsNullOrWhiteSpace(DeviceIpAddress) == false)
                {
                    string url = "http://";
                    url += DeviceIpAddress;
                    url += ":8080/v1/pos?Action=Cancel&Format=XML";

                    //Make the web service call.
                    Response_Xml = CallWebServiceProtected(url);

                    //Parse the response.
                    if (string.IsNullOrEmpty(Response_Xml) == false)
                    {
                        //Set the values.
                        XmlReader xmlReader = XmlReader.Create(new StringReader(Response_Xml));
                        DataSet ds = new DataSet();
                        ds.ReadXml(xmlReader);
                        DataView dv = new DataView(ds.Tables[0]);

                        switch (dv[0]["Status"].ToString().ToUpper())
                        {
                            case "CANCELLED":
                            case "CANCELED":
                                ResponseCancel = Enum_ResponseCancel.Cancelled;
                                break;

                            case "DENIED":
                                ResponseCancel = Enum_ResponseCancel.Denied;
                                break;

                            case "ERROR":
                                ResponseCancel = Enum_ResponseCancel.Error;
                                break;

                            case "TRANSACTIONAPPROVED_NOSIGNATURECOLLECTED":
                                ResponseCancel = Enum_ResponseCancel.TransactionApproved_NoSignatureCollected;
                                break;

                        }

                        //Check what columns we have.
                        if (dv.Table.Columns.Contains("ResponseMessage"))
                        {
                            m_sResponseText = dv[0]["ResponseMessage"].ToString();
                        }
                    }
                    else
                    {
                        SetError("Timeout");
                    }
                }
                else
                {//We do not have a device address, so we cannot perform this operation.
                    SetError("DeviceAddress");
                }
            }
            catch (Exception e)
            {
                if (string.IsNullOrEmpty(e.Message) == false)
                {
                    SetError(e.Message, e);
                }
                else
                {
                    SetError(string.Empty, e);
                }
            }
        }

        #endregion

        #region Status Check

        /// <summary>
        /// Asks the Vantiv system for a status update.
        /// </summary>
        public void SendStatusCheck()
        {
            try
            {
                if (string.IsNullOrWhiteSpace(DeviceIpAddress) == false)
                {
                    string url = "http://";
                    url += DeviceIpAddress;
                    url += ":8080/v2/pos?Action=Status&Format=XML";

                    //Make the web service call.
                    Response_Xml = CallWebServiceProtected(url);

                    //Parse the response.
                    if (string.IsNullOrEmpty(Response_Xml) == false)
                    {
                        //Set the values.
                        XmlReader xmlReader = XmlReader.Create(new StringReader(Response_Xml));
                        DataSet ds = new DataSet();
                        ds.ReadXml(xmlReader);
                        DataView dv = new DataView(ds.Tables[0]);

                        //Check required. (Required)
                        switch (dv[0]["Status"].ToString().ToUpper())
                        {
                            case "ONLINE":
                                ResponseStatusCheck = Enum_ResponseStatusCheck.Online;
                                break;

                            case "DOWNLOAD_NEEDED":
                                ResponseStatusCheck = Enum_ResponseStatusCheck.DOWNLOAD_NEEDED;
                                break;

                        }

                        //Check what columns we have.
                        if (dv.Table.Columns.Contains("ResponseMessage"))
                        {
                            m_sResponseText = dv[0]["ResponseMessage"].ToString();
                        }

                        //(Optional If Power=ON)
                        if (dv.Table.Columns.Contains("SerialNumber"))
                        {
                            CED_SerialNumber = dv[0]["SerialNumber"].ToString();
                        }
                        if (dv.Table.Columns.Contains("ApplicationVersion"))
                        {
                            CED_ApplicationVersion = dv[0]["ApplicationVersion"].ToString();
                        }
                        if (dv.Table.Columns.Contains("OSVersion"))
                        {
                            CED_OSVersion = dv[0]["OSVersion"].ToString();
                        }
                        if (dv.Table.Columns.Contains("CurrentScreen"))
                        {
                            if (string.IsNullOrEmpty(dv[0]["CurrentScreen"].ToString()) == false)
                            {
                                CED_CurrentScreen = Convert.ToInt16(dv[0]["CurrentScreen"].ToString());

                                switch (CED_CurrentScreen)
                                {
                                    case 0:
                                        CED_CurrentScreenDescription = "idle screen";
                                        break;

                                    case 1:
                                        CED_CurrentScreenDescription = "validating TransportKey";
                                        break;

                                    case 2:
                                        CED_CurrentScreenDescription = "main payment collection";
                                        break;

                                    case 3:
                                        CED_CurrentScreenDescription = "custom payment collection";
                                        break;

                                    case 4:
                                        CED_CurrentScreenDescription = "looking up card BIN";
                                        break;

                                    case 5:
                                        CED_CurrentScreenDescription = "waiting for amount confirmation";
                                        break;

                                    case 6:
                                        CED_CurrentScreenDescription = "waiting for PIN entry";
                                        break;

                                    case 7:
                                        CED_CurrentScreenDescription = "processing payment";
                                        break;

                                    case 8:
                                        CED_CurrentScreenDescription = "waiting for signature";
                                        break;

                                    case 9:
                                        CED_CurrentScreenDescription = "processing signature capture";
                                        break;

                                    case 10:
                                        CED_CurrentScreenDescription = "transaction result";
                                        break;

                                    case 11:
                                        CED_CurrentScreenDescription = "cancel confirmation";
                                        break;

                                    case 12:
                                        CED_CurrentScreenDescription = "run as credit confirmation";
                                        break;

                                    case 13:
                                        CED_CurrentScreenDescription = "SKU display";
                                        break;

                                    case 14:
                                        CED_CurrentScreenDescription = "cashback selection screen";
                                        break;

                                    case 15:
                                        CED_CurrentScreenDescription = "cashback custom screen";
                                        break;

                                    case 16:
                                        CED_CurrentScreenDescription = "tip selection screen";
                                        break;

                                    case 17:
                                        CED_CurrentScreenDescription = "tip custom screen";
                                        break;

                                    case 18:
                                        CED_CurrentScreenDescription = "donation selection screen";
                                        break;

                                    case 19:
                                        CED_CurrentScreenDescription = "donation custom screen";
                                        break;

                                    case 20:
                                        CED_CurrentScreenDescription = "confirmation screen";
                                        break;

                                    case 24:
                                        CED_CurrentScreenDescription = "error screen";
                                        break;

                                    case 26:
                                        CED_CurrentScreenDescription = "sku amount confirmation screen";
                                        break;

                                    case 27:
                                        CED_CurrentScreenDescription = "PAN entry screen";
                                        break;

                                    case 28:
                                        CED_CurrentScreenDescription = "Expiration entry screen";
                                        break;

                                    case 29:
                                        CED_CurrentScreenDescription = "CVV entry screen";
                                        break;

                                    case 30:
                                        CED_CurrentScreenDescription = "Zip entry screen";
                                        break;

                                    default:
                                        CED_CurrentScreenDescription = "unknown";
                                        break;
                                }
                            }
                        }
                    }
                    else
                    {
                        SetError("Timeout");
                    }
                }
                else
                {//We do not have a device address, so we cannot perform this operation.
                    SetError("DeviceAddress");
                }
            }
            catch (Exception e)
            {
                if (string.IsNullOrEmpty(e.Message) == false)
                {
                    SetError(e.Message, e);
                }
                else
                {
                    SetError(string.Empty, e);
                }
            }
        }
        #endregion

        #region Keyed Sale

        /// <summary>
        /// Send Key Sale operation.
        /// </summary>
        private void SendKeyedSaleRequestAction()
        {
            try
            {
                //Give the permission window a chance to pop up.
                System.Threading.Thread.Sleep(3000);

                //Do the stuff.
                if (string.IsNullOrWhiteSpace(DeviceIpAddress) == false)
                {
                    string url = "http://";
                    url += DeviceIpAddress;
                    url += ":8080/v1/pos?Action=InitiateKeyedSale&Format=XML";

                    //Make the web service call.
                    Response_Xml = CallWebServiceProtected(url);

                    //Parse the response.
                    if (string.IsNullOrEmpty(Response_Xml) == false)
                    {
                        if (m_Response != ResponseType.Error)
                        {
                            //Set the values.
                            XmlReader xmlReader = XmlReader.Create(new StringReader(Response_Xml));
                            DataSet ds = new DataSet();
                            ds.ReadXml(xmlReader);
                            DataView dv = new DataView(ds.Tables[0]);

                            switch (dv[0]["Status"].ToString().ToUpper())
                            {
                                case "DECLINED":
                                    ResponseKeyedSale = Enum_ResponseKeyedSale.Declined;
                                    break;

                                case "FAILURE":
                                    ResponseKeyedSale = Enum_ResponseKeyedSale.Failure;
                                    break;

                                case "SUCCESS":
                                    ResponseKeyedSale = Enum_ResponseKeyedSale.Success;
                                    break;

                                default:
                                    break;
                            }
                        }
                    }
                    else
                    {
                        SetError("Timeout");
                    }
                }
                else
                {//We do not have a device address, so we cannot perform this operation.
                    SetError("DeviceAddress");
                }
            }
            catch (Exception e)
            {
                if (string.IsNullOrEmpty(e.Message) == false)
                {
                    SetError(e.Message, e);
                }
                else
                {
                    SetError(string.Empty, e);
                }
            }
        }

        /// <summary>
        /// This method will handle sale request messages.
        /// </summary>
        public void SendKeyedSaleRequest()
        {
            SendPaymentRequest(false, true);
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Indicates whether a hosted page is supported.
        /// </summary>
        public override bool SupportsHostedPage
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Parses the query string returned from the hosted page.
        /// </summary>
        public override void ProcessResponse()
        {
            //Set Defaults
            m_Response = ResponseType.Error;
            m_sResponseText = string.Empty;

            //Process with the returned query string.
            if (string.IsNullOrEmpty(QueryString) == false)
            {
                //Clean up query string before we parse it.
                if (QueryString.Substring(QueryString.Length - 1, 1) != "&" || QueryString.Substring(QueryString.Length - 1, 1) != "=")
                {
                    QueryString += "&";
                }

                // Holds the field name as we build it up
                string name = "";
                // Holds the field value
                string value = "";
                char prevChar = '&';

                foreach (char c in QueryString)
                {
                    if (c == '&' || c == '=')
                    {
                        prevChar = c;

                        if (c == '&' && !string.IsNullOrEmpty(name) && !string.IsNullOrEmpty(value))
                        {
                            switch (name)
                            {
                                case "RefID":
                                    OrderId = Convert.ToInt32(value);
                                    break;
                                case "ExpDate":
                                    m_creditCard.ExpDate = value;
                                    break;
                                case "ZipCode":
                                    m_creditCard.Zip = value;
                                    break;
                                case "Address":
                                    m_creditCard.Address = value;
                                    break;
                                case "Token":
                                    PayerIdentifier = m_creditCard.PayerIdentifierToken = value;
                                    break;
                                case "AuthCode":
                                    m_sApprovalCode = value;
                                    break;
                                case "AVS":
                                    m_AvsResult = GetAvsResult(value);
                                    break;
                                case "CVV":
                                    m_CvvResponse = GetCvvResponse(value);
                                    break;
                                case "CardType":
                                    m_creditCard.CardTypeFromDevice = GetCardType(value);
                                    break;
                                case "CardNumber":
                                    m_creditCard.Account = value;
                                    if (value.Length >= 4)
                                    {
                                        base.SecurePrimaryAccountNumber = value.Substring(value.Length - 4, 4);
                                    }
                                    break;
                                case "Cardholder":
                                    if (string.IsNullOrEmpty(value) == false)
                                    {
                                        if (value.Contains(' '))
                                        {//Assume first name last name
                                            m_creditCard.FirstName = value.Substring(0, value.IndexOf(' ')).Trim();
                                            m_creditCard.LastName = value.Substring(m_creditCard.FirstName.Length, value.Length - m_creditCard.FirstName.Length).Trim();
                                        }
                                        else
                                        {
                                            //Assume last name only
                                            m_creditCard.LastName = value;
                                        }
                                    }
                                    break;
                                case "Status":
                                    m_Response = GetResponseType(value);
                                    break;
                                case "ValidationKey":
                                    ResponsePayment = new PaymentResponse();
                                    ResponsePayment.TransactionResult = new EmvInitiateResponseSchema.TransactionResult();
                                    ResponsePayment.TransactionResult.ValidationKey = value;
                                    break;
                            }

                            //Clear the values.
                            name = value = string.Empty;
                        }
                        continue;
                    }

                    if (prevChar == '&')
                    {
                        name += c.ToString();
                    }
                    if (prevChar == '=')
                    {
                        value += c.ToString();
                    }
                }
            }
        }

        #endregion

        #region Error

        /// <summary>
        /// Sets an error with string only.
        /// </summary>
        /// <param name="type">There are two values used in this DLL.
        /// Timeout - Timeout while trying to connect to the IP Address.
        /// DeviceAddress - Your application tried to call a device method that is not accessible with out specifing the device IP Address
        /// </param>
        private void SetError(string type)
        {
            SetError(type, null);
        }

        /// <summary>
        /// Sets an error with string only.
        /// </summary>
        /// <param name="type">There are two values used in this DLL.
        /// Timeout - Timeout while trying to connect to the IP Address.
        /// DeviceAddress - Your application tried to call a device method that is not accessible with out specifing the device IP Address
        /// </param>
        /// <param name="e">Any returned exception from an operation.</param>
        private void SetError(string type, Exception e)
        {
            if (e != null)
            {
                if (string.IsNullOrEmpty(e.ToString()) == false)
                {
                    Log(e.ToString());
                }
            }

            switch (type)
            {
                case "Timeout":
                    m_sResponseText = "Timeout while trying to connect to the device or IP Address.  Please reuse the TransportKey if it exists.";
                    break;
                case "DeviceAddress":
                    m_sResponseText = "No device IP address was set in the payment request.";
                    break;
                default:
                    m_sResponseText = type;
                    break;
            }
            m_Response = ResponseType.Error;

            if (this.ResponsePayment != null && this.ResponsePayment.TransactionResult != null)
            {
                this.ResponsePayment.TransactionResult.Status = EmvInitiateResponseSchema.TransactionResultStatus.Failed;
            }

            this.ResponseKeyedSale = Enum_ResponseKeyedSale.Failure;
            this.ResponseCancel = Enum_ResponseCancel.Error;
            this.ResponseLineItem = LineItem.Enum_Response.Error;
            this.ResponseStatusCheck = Enum_ResponseStatusCheck.DOWNLOAD_NEEDED;
        }

        /// <summary>
        /// This function make the web service call and parses the SOAP request and applies a timeout.
        /// </summary>
        /// <param name="url">The url for the web service.</param>
        /// <returns>A web response that can be parsed.</returns>
        private string CallWebServiceProtected(string url)
        {
            string response = string.Empty;

            System.Threading.Thread letsGo = new System.Threading.Thread(delegate ()
            {
                response = CallWebService(url);
            });
            letsGo.Start();

            for (int waitCount = 0; string.IsNullOrEmpty(response) == true && waitCount <= Timeout; waitCount++)
            {
                System.Threading.Thread.Sleep(1000);
            }

            return response;
        }

        /// <summary>
        /// This function make the web service call and parses the SOAP request.
        /// </summary>
        /// <param name="url">The url for the web service.</param>
        /// <returns>A web response that can be parsed.</returns>
        private string CallWebService(string url)
        {
            try
            {
                // Create the GET request.
                HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(url);
                webRequest.ContentType = "text/xml;charset=\"utf-8\"";
                webRequest.Accept = "text/xml";
                webRequest.Method = "GET";

                // begin async call to web request.
                IAsyncResult asyncResult = webRequest.BeginGetResponse(null, null);

                // suspend this thread until call is complete.
                asyncResult.AsyncWaitHandle.WaitOne();

                // get the response
                using (WebResponse webResponse = webRequest.EndGetResponse(asyncResult))
                {
                    using (StreamReader streamReader = new StreamReader(webResponse.GetResponseStream()))
                    {
                        string data = streamReader.ReadToEnd();
                        Console.Write(data);
                        return data;
                    }
                }
            }
            catch (Exception me)
            {
                Log(me.ToString());
                if (string.IsNullOrEmpty(me.Message) == false)
                {
                    m_sResponseText = me.Message;
                    SetError(me.Message, me);
                    return me.Message;
                }
                else
                {
                    return System.String.Empty;
                }
            }
        }

        /// <summary>
        /// This function make the web service call and parses the SOAP request.
        /// </summary>
        /// <param name="soapEnvelopeXml">This is the SOAP XML with the SOAP enelope.</param>
        /// <param name="webRequest">The web request with a SOAP enelope.</param>
        private static void InsertSoapEnvelopeIntoWebRequest(XmlDocument soapEnvelopeXml,
            HttpWebRequest webRequest)
        {
            using (Stream stream = webRequest.GetRequestStream())
            {
                soapEnvelopeXml.Save(stream);
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Parses the string from the device or file and returns the bitmap for the signature image.
        /// </summary>
        /// <returns>The best bitmap possible or null</returns>
        private System.Drawing.Bitmap GetSignatureBitmap()
        {
            try
            {
                if (string.IsNullOrEmpty(ResponsePayment.TransactionResult.AdditionalParameters.SignatureData) == false)
                {
                    //With any invalid retrieval of a bitmap, this will kick out an exception.
                    System.Drawing.Bitmap sigBmp = new System.Drawing.Bitmap(232, 144);
                    string xCoord = "";
                    string yCoord = "";
                    string separator = "^";
                    int maxX = 0;
                    int maxY = 0;

                    string signatureData = ResponsePayment.TransactionResult.AdditionalParameters.SignatureData;

                    for (int i = 0; i < signatureData.Length; i++)
                    {
                        char ch = signatureData[i];
                        if (Char.IsDigit(ch) == false)
                        {
                            separator = ch.ToString();

                            if (separator == "^")
                            {//Value contains x and y
                                if (string.IsNullOrEmpty(xCoord) == false && string.IsNullOrEmpty(yCoord) == false &&
                                    yCoord != "65535")
                                {//Value is not empty
                                    int x = Convert.ToInt16(xCoord) + 1;
                                    int y = Convert.ToInt16(yCoord) + 1;

                                    sigBmp.SetPixel(x, y, System.Drawing.Color.Black);

                                    if (x > maxX)
                                    {
                                        maxX = x;
                                    }

                                    if (y > maxY)
                                    {
                                        maxY = x;
                                    }
                                }
                                xCoord = yCoord = "";
                            }
                            else if (separator == "~")
                            {
                                break;
                            }
                            else
                            {//Must be a comma, so we really have completed one or more points.
                                continue;
                            }
                        }
                        else
                        {
                            if (separator == "^")
                            {
                                xCoord += ch.ToString();
                            }
                            else if (separator == ",")
                            {
                                yCoord += ch.ToString();
                            }
                        }

                    }

                    return sigBmp;
                }
                return null;
            }
            catch (Exception e)
            {
                Log(e.ToString());
                m_sResponseText = "Get Signature Bitmap: " + e.Message;
                return null;
            }
        }

        /// <summary>
        /// This functions parses out the cayan card type codes.
        /// </summary>
        /// <param name="sCardType">Somehow it gets a code or a value</param>
        /// <returns>A valid value.</returns>
        private CardType GetCardType(string sCardType)
        {
            switch (sCardType)
            {
                case "AMEX":
                case "1":
                    return CardType.AmericanExpress;

                case "DISCOVER":
                case "2":
                    return CardType.Discover;

                case "JCB":
                case "10":
                    return CardType.JCB;

                case "MASTERCARD":
                case "3":
                    return CardType.MasterCard;

                case "VISA":
                case "4":
                    return CardType.Visa;

                default:
                    return CardType.Unknown;
            }
        }

        /// <summary>
        /// This routine parses out the return line item status code.
        /// </summary>
        /// <param name="response">Response from the web service.</param>
        /// <returns>Appropriate status code.</returns>	
        private LineItem.Enum_Response GetResponseTypeLineItem(string response)
        {
            switch (response.ToUpper())
            {
                case "DENIED":
                    return LineItem.Enum_Response.Denied;

                case "FAILED":
                    return LineItem.Enum_Response.Failed;

                case "SUCCESS":
                    return LineItem.Enum_Response.Success;

                case "ERROR":
                default:
                    return LineItem.Enum_Response.Error;
            }
        }

        /// <summary>
        /// This routine parses out the return Response Type code.
        /// </summary>
        /// <param name="response">Response from Cayan.</param>
        /// <returns>Appropriate status code.</returns>	
        private ResponseType GetResponseType(string response)
        {
            //This doing an ToUpper to ensure case.
            response = response.ToUpper();
            response = response.Replace("%3B", ": ");
            if (response.Contains(":"))
            {
                if (response.Length > response.IndexOf(":"))
                {
                    m_sResponseText = response.Substring(response.IndexOf(":") + 1).Trim();
                }
                response = response.Substring(0, response.IndexOf(":")).Trim();
            }
            switch (response)
            {
                //Approved
                case "APPROVED":
                case "TransactionApproved_NoSignatureCollected":
                case "TRANSACTIONAPPROVED_NOSIGNATURECOLLECTED":
                case "ACCEPTED":
                case "SUCCESS":
                    return ResponseType.Approved;
                //Declined
                case "DECLINED":
                case "DECLINED_DUPLICATE":
                case "DECLINEDDUPLICATE":
                    return ResponseType.Declined;
                //Cancelled
                case "USER_CANCELLED":
                case "USERCANCELLED":
                case "POSCANCELLED":
                    return ResponseType.Cancelled;
                //Error
                case "ERROR":
                case "FAILED":
                case "DENIED":
                case "UNKNOWN":
                case "REFERRAL":
                default:
                    return ResponseType.Error;
            }
        }

        /// <summary>
        /// This routine parses out the return AVS code.
        /// </summary>
        /// <param name="avs">Response from Cayan.</param>
        /// <returns>The AVS code.</returns>	
        private AvsResultType GetAvsResult(string avs)
        {
            switch (avs)
            {
                //MatchBoth
                case "X":
                case "Y":
                case "D":
                case "M":
                    return AvsResultType.MatchBoth;
                //MatchAddr
                case "A":
                case "B":
                    return AvsResultType.MatchAddr;
                //MatchZip
                case "Z":
                case "W":
                case "P":
                    return AvsResultType.MatchZip;
                //NoMatch
                case "N":
                case "C":
                case "I":
                    return AvsResultType.NoMatch;
                //Unavailable
                case "U":
                case "G":
                    return AvsResultType.Unavailable;
                //NotSupported
                case "S":
                    return AvsResultType.NotSupported;
                //Error
                case "R":
                case "E":
                case "O":
                case "5":
                default:
                    return AvsResultType.Error;
            }
        }

        /// <summary>
        /// This routine parses out the return CVV result value.
        /// </summary>
        /// <param name="CvResponse">Response from Cayan.</param>
        /// <returns>The CVV result.</returns>	
        private CvvResultType GetCvvResponse(string CvResponse)
        {
            switch (CvResponse)
            {
                case "M":
                case "Y":
                    return CvvResultType.Match;
                case "N":
                    return CvvResultType.Mismatch;
                case "P":
                    return CvvResultType.NotProcessed;
                case "S":
                    return CvvResultType.NotPresent;
                case "U":
                    return CvvResultType.NotCertified;
                case "X":
                default:
                    return CvvResultType.UnknownResponse;
            }
        }

        /// <summary>
        /// This routine parses out the category type from the enum.
        /// </summary>
        /// <param name="c">Category type.</param>
        /// <returns>The category string.</returns>	
        private string GetLineItemEnumCategoryString(LineItem.Enum_Category c)
        {
            switch (c)
            {
                case LineItem.Enum_Category.None:
                    return "None";
                case LineItem.Enum_Category.Ebt:
                    return "Ebt";
                case LineItem.Enum_Category.Fuel:
                    return "Fuel";
                default:
                    return "None";
            }
        }

        /// <summary>
        /// This routine parses out the type from the enum.
        /// </summary>
        /// <param name="t">Type type.</param>
        /// <returns>The type string.</returns>	
        private string GetLineItemEnumTypeString(LineItem.Enum_Type t)
        {
            switch (t)
            {
                case LineItem.Enum_Type.Sku:
                    return "Sku";
                case LineItem.Enum_Type.Misc:
                    return "Misc";
                default:
                    return "Sku";
            }
        }

        /// <summary>
        /// This routine parses out the type from the enum.
        /// </summary>
        /// <param name="p">External payment type.</param>
        /// <returns>The enum type string.</returns>	
        private string GetLineItemEnumExternalPaymentTypeString(LineItem.Enum_ExternalPaymentType p)
        {
            switch (p)
            {
                case LineItem.Enum_ExternalPaymentType.Cash:
                    return "Cash";
                case LineItem.Enum_ExternalPaymentType.Check:
                    return "Check";
                case LineItem.Enum_ExternalPaymentType.StoreCredit:
                    return "StoreCredit";
                case LineItem.Enum_ExternalPaymentType.Other:
                default:
                    return "Other";
            }
        }
        #endregion

        #region Enums

        /// <summary>
        /// Response after canceling a request.
        /// </summary>
        public enum Enum_ResponseCancel
        {
            [System.Runtime.Serialization.EnumMember]
            Cancelled
            ,
            [System.Runtime.Serialization.EnumMember]
            TransactionApproved_NoSignatureCollected
            ,
            [System.Runtime.Serialization.EnumMember]
            Denied
            ,
            [System.Runtime.Serialization.EnumMember]
            Error
        }

        /// <summary>
        /// Response after executing a sale with a keyed account.
        /// </summary>
        public enum Enum_ResponseKeyedSale
        {
            [System.Runtime.Serialization.EnumMember]
            Success
            ,
            [System.Runtime.Serialization.EnumMember]
            Failure
            ,
            [System.Runtime.Serialization.EnumMember]
            Declined
        }

        /// <summary>
        /// Response after checking the status of Cayan.
        /// </summary>
        public enum Enum_ResponseStatusCheck
        {
            [System.Runtime.Serialization.EnumMember]
            Online
            ,
            [System.Runtime.Serialization.EnumMember]
            DOWNLOAD_NEEDED
        }
        #endregion

        #region LineItem Supported Structures

        public class LineItem
        {
            #region Add

            public class Add
            {
                public class Request
                {
                    public class Required
                    {
                        /// <summary>
                        /// Amount must be 1 to 9 characters in the format 00000.00
                        /// </summary>
                        public decimal Amount { get; set; }

                        /// <summary>
                        /// Category must be one of the following values: None; Ebt; Fuel
                        /// </summary>
                        public Enum_Category Category { get; set; }

                        /// <summary>
                        /// Description must be 1 to 35 characters.
                        /// </summary>
                        public string Description { get; set; }

                        /// <summary>
                        /// Quantity must be 1 to 3 characters in the format 000
                        /// </summary>
                        public int Quantity { get; set; }

                        /// <summary>
                        /// TaxAmount must be 1 to 9 characters in the format 00000.0
                        /// </summary>
                        public decimal TaxAmount { get; set; }

                        /// <summary>
                        /// Type must be one of the following values: Sku; Misc
                        /// </summary>
                        public Enum_Type Type { get; set; }

                        /// <summary>
                        /// TypeValue must be 1 to 32 characters.
                        /// </summary>
                        public string TypeValue { get; set; }

                        /// <summary>
                        /// OrderTotal must be 1 to 9 characters in the format 00000.00
                        /// </summary>
                        public decimal OrderTotal { get; set; }

                        /// <summary>
                        /// OrderTax must be 1 to 9 characters in the format 00000.00
                        /// </summary>
                        public decimal OrderTax { get; set; }
                    }

                    public class Optional
                    {
                        /// <summary>
                        /// OPTIONAL.  ItemID must be 1 to 8 characters.
                        /// </summary>
                        public string ItemID { get; set; }

                        /// <summary>
                        /// OPTIONAL.  UPC must be 1 to 13 characters.
                        /// </summary>
                        public string UPC { get; set; }
                    }
                }
            }

            #endregion

            #region Update

            public class Update
            {
                public class Request
                {
                    public class Required
                    {
                        /// <summary>
                        /// TargetItemID must be 1 to 8 characters.
                        /// </summary>
                        public string TargetItemID { get; set; }

                        /// <summary>
                        /// OrderTotal must be 1 to 9 characters in the format 00000.00
                        /// </summary>
                        public decimal OrderTotal { get; set; }

                        /// <summary>
                        /// OrderTax must be 1 to 9 characters in the format 00000.00
                        /// </summary>
                        public decimal OrderTax { get; set; }
                    }

                    public class Optional
                    {
                        /// <summary>
                        /// OPTIONAL.  Amount must be 1 to 9 characters in the format 00000.00
                        /// </summary>
                        public decimal? Amount { get; set; }

                        /// <summary>
                        /// OPTIONAL.  Category must be one of the following values: None; Ebt; Fuel
                        /// </summary>
                        public Enum_Category Category { get; set; }

                        /// <summary>
                        /// OPTIONAL.  Description must be 1 to 35 characters.
                        /// </summary>
                        public string Description { get; set; }

                        /// <summary>
                        /// OPTIONAL.  Quantity must be 1 to 3 characters in the format 000
                        /// </summary>
                        public int? Quantity { get; set; }

                        /// <summary>
                        /// OPTIONAL.  TaxAmount must be 1 to 9 characters in the format 00000.0
                        /// </summary>
                        public decimal? TaxAmount { get; set; }

                        /// <summary>
                        /// OPTIONAL.  Type must be one of the following values: Sku; Misc
                        /// </summary>
                        public Enum_Type Type { get; set; }

                        /// <summary>
                        /// OPTIONAL.  TypeValue must be 1 to 32 characters.
                        /// </summary>
                        public string TypeValue { get; set; }

                        /// <summary>
                        /// OPTIONAL.  UPC must be 1 to 13 characters.
                        /// </summary>
                        public string UPC { get; set; }
                    }
                }
            }

            #endregion

            #region Discount

            public class Discount
            {
                public class Request
                {
                    public class Required
                    {
                        /// <summary>
                        /// Amount must be 1 to 9 characters in the format 00000.00
                        /// </summary>
                        public decimal Amount { get; set; }

                        /// <summary>
                        /// Category must be one of the following values: None; Ebt; Fuel
                        /// </summary>
                        public Enum_Category Category { get; set; }

                        /// <summary>
                        /// Description must be 1 to 35 characters.
                        /// </summary>
                        public string Description { get; set; }

                        /// <summary>
                        /// You can get this value from ResponseLineItem.Add.  ItemID must be 1 to 8 characters.
                        /// </summary>
                        public string ItemID { get; set; }

                        /// <summary>
                        /// Quantity must be 1 to 3 characters in the format 000
                        /// </summary>
                        public int Quantity { get; set; }

                        /// <summary>
                        /// You can get this value from ResponseLineItem.Add.  TargetItemID must be 1 to 8 characters.
                        /// </summary>
                        public string TargetItemID { get; set; }

                        /// <summary>
                        /// TaxAmount must be 1 to 9 characters in the format 00000.0
                        /// </summary>
                        public decimal TaxAmount { get; set; }

                        /// <summary>
                        /// Type must be one of the following values: Sku; Misc
                        /// </summary>
                        public Enum_Type Type { get; set; }

                        /// <summary>
                        /// TypeValue must be 1 to 32 characters.
                        /// </summary>
                        public string TypeValue { get; set; }

                        /// <summary>
                        /// OrderTotal must be 1 to 9 characters in the format 00000.00
                        /// </summary>
                        public decimal OrderTotal { get; set; }

                        /// <summary>
                        /// OrderTax must be 1 to 9 characters in the format 00000.00
                        /// </summary>
                        public decimal OrderTax { get; set; }
                    }

                    public class Optional
                    {
                        /// <summary>
                        /// OPTIONAL.  UPC must be 1 to 13 characters.
                        /// </summary>
                        public string UPC { get; set; }
                    }
                }
            }

            #endregion

            #region Delete

            public class Delete
            {
                public class Request
                {
                    public class Required
                    {
                        /// <summary>
                        /// OPTIONAL.  TargetItemID must be 1 to 8 characters.
                        /// </summary>
                        public string TargetItemID { get; set; }

                        /// <summary>
                        /// OrderTotal must be 1 to 9 characters in the format 00000.00
                        /// </summary>
                        public decimal OrderTotal { get; set; }

                        /// <summary>
                        /// OrderTax must be 1 to 9 characters in the format 00000.00
                        /// </summary>
                        public decimal OrderTax { get; set; }
                    }
                }
            }

            #endregion

            #region DeleteAll

            public class DeleteAll
            {
                public class Request
                {
                    public class Required
                    {
                        /// <summary>
                        /// OrderTotal must be 1 to 9 characters in the format 00000.00
                        /// </summary>
                        public decimal OrderTotal { get; set; }

                        /// <summary>
                        /// OrderTax must be 1 to 9 characters in the format 00000.00
                        /// </summary>
                        public decimal OrderTax { get; set; }
                    }
                }
            }

            #endregion

            #region UpdateTotal

            public class UpdateTotal
            {
                public class Request
                {
                    public class Required
                    {
                        /// <summary>
                        /// OrderTotal must be 1 to 9 characters in the format 00000.00
                        /// </summary>
                        public decimal OrderTotal { get; set; }

                        /// <summary>
                        /// OrderTax must be 1 to 9 characters in the format 00000.00
                        /// </summary>
                        public decimal OrderTax { get; set; }
                    }
                }
            }

            #endregion

            #region EndOrder

            public class EndOrder
            {
                public class Request
                {
                    public class Required
                    {
                        /// <summary>
                        /// ExternalPaymentType must be one of the following values: Other; Cash; Check; StoreCredit
                        /// </summary>
                        public Enum_ExternalPaymentType ExternalPaymentType { get; set; }
                    }
                }
            }
            #endregion

            #region Enums

            /// <summary>
            /// Response to messages.
            /// </summary>
            public enum Enum_Response
            {
                [System.Runtime.Serialization.EnumMember]
                Error
                ,
                [System.Runtime.Serialization.EnumMember]
                Denied
                ,
                [System.Runtime.Serialization.EnumMember]
                Failed
                ,
                [System.Runtime.Serialization.EnumMember]
                Success
            }

            /// <summary>
            /// External payment type.
            /// </summary>
            public enum Enum_ExternalPaymentType
            {
                [System.Runtime.Serialization.EnumMember]
                Other
                ,
                [System.Runtime.Serialization.EnumMember]
                Cash
                ,
                [System.Runtime.Serialization.EnumMember]
                Check
                ,
                [System.Runtime.Serialization.EnumMember]
                StoreCredit
            }

            /// <summary>
            /// Category type.
            /// </summary>
            public enum Enum_Category
            {
                /// <summary>
                /// Ticket items	- Standard for Register/POS
                /// </summary>
                [System.Runtime.Serialization.EnumMember]
                None
                ,
                /// <summary>
                /// EBT Funded items	- Fuel and/or Edge EBT FS pinpad/register only
                /// </summary>
                [System.Runtime.Serialization.EnumMember]
                Ebt
                ,
                /// <summary>
                /// Fuel items	- Non-EBT funded - for all other cashback devices
                /// </summary>
                [System.Runtime.Serialization.EnumMember]
                Fuel
            }

            /// <summary>
            /// Enum_Type
            /// </summary>
            public enum Enum_Type
            {
                [System.Runtime.Serialization.EnumMember]
                Sku
                ,
                [System.Runtime.Serialization.EnumMember]
                Misc
            }
            #endregion
        }
        #endregion

        #region EmvInitiateResponseSchema

        public class EmvInitiateResponseSchema
        {
            /// <remarks/>
            [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
            [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
            [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
            [System.SerializableAttribute()]
            [System.Diagnostics.DebuggerStepThroughAttribute()]
            [System.ComponentModel.DesignerCategoryAttribute("code")]
            public partial class TransactionResult
            {

                private TransactionResultStatus statusField;

                private decimal amountApprovedField;

                private string authorizationCodeField;

                private string cardHolderField;

                private string accountNumberField;

                private TransactionResultPaymentType paymentTypeField;

                private TransactionResultEntryMode entryModeField;

                private string errorMessageField;

                private string tokenField;

                private System.DateTime transactionDateField;

                private TransactionResultTransactionType transactionTypeField;

                private TransactionResultResponseType responseTypeField;

                private string validationKeyField;

                private TransactionResultAdditionalParameters additionalParametersField;

                /// <remarks/>
                public TransactionResultStatus Status
                {
                    get
                    {
                        return this.statusField;
                    }
                    set
                    {
                        this.statusField = value;
                    }
                }

                /// <remarks/>
                public decimal AmountApproved
                {
                    get
                    {
                        return this.amountApprovedField;
                    }
                    set
                    {
                        this.amountApprovedField = value;
                    }
                }

                /// <remarks/>
                public string AuthorizationCode
                {
                    get
                    {
                        return this.authorizationCodeField;
                    }
                    set
                    {
                        this.authorizationCodeField = value;
                    }
                }

                /// <remarks/>
                public string CardHolder
                {
                    get
                    {
                        return this.cardHolderField;
                    }
                    set
                    {
                        this.cardHolderField = value;
                    }
                }

                /// <remarks/>
                public string AccountNumber
                {
                    get
                    {
                        return this.accountNumberField;
                    }
                    set
                    {
                        this.accountNumberField = value;
                    }
                }

                /// <remarks/>
                public TransactionResultPaymentType PaymentType
                {
                    get
                    {
                        return this.paymentTypeField;
                    }
                    set
                    {
                        this.paymentTypeField = value;
                    }
                }

                /// <remarks/>
                public TransactionResultEntryMode EntryMode
                {
                    get
                    {
                        return this.entryModeField;
                    }
                    set
                    {
                        this.entryModeField = value;
                    }
                }

                /// <remarks/>
                public string ErrorMessage
                {
                    get
                    {
                        return this.errorMessageField;
                    }
                    set
                    {
                        this.errorMessageField = value;
                    }
                }

                /// <remarks/>
                public string Token
                {
                    get
                    {
                        return this.tokenField;
                    }
                    set
                    {
                        this.tokenField = value;
                    }
                }

                /// <remarks/>
                [System.Xml.Serialization.XmlElementAttribute(DataType = "date")]
                public System.DateTime TransactionDate
                {
                    get
                    {
                        return this.transactionDateField;
                    }
                    set
                    {
                        this.transactionDateField = value;
                    }
                }

                /// <remarks/>
                public TransactionResultTransactionType TransactionType
                {
                    get
                    {
                        return this.transactionTypeField;
                    }
                    set
                    {
                        this.transactionTypeField = value;
                    }
                }

                /// <remarks/>
                public TransactionResultResponseType ResponseType
                {
                    get
                    {
                        return this.responseTypeField;
                    }
                    set
                    {
                        this.responseTypeField = value;
                    }
                }

                /// <remarks/>
                public string ValidationKey
                {
                    get
                    {
                        return this.validationKeyField;
                    }
                    set
                    {
                        this.validationKeyField = value;
                    }
                }

                /// <remarks/>
                public TransactionResultAdditionalParameters AdditionalParameters
                {
                    get
                    {
                        return this.additionalParametersField;
                    }
                    set
                    {
                        this.additionalParametersField = value;
                    }
                }

                public TransactionResult()
                {
                }
            }

            /// <remarks/>
            [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
            [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
            [System.SerializableAttribute()]
            [System.Diagnostics.DebuggerStepThroughAttribute()]
            [System.ComponentModel.DesignerCategoryAttribute("code")]
            public partial class TransactionResultAdditionalParameters
            {

                private string signatureDataField;

                private TransactionResultAdditionalParametersAmountDetails amountDetailsField;

                private EmvType[] eMVField;

                /// <remarks/>
                public string SignatureData
                {
                    get
                    {
                        return this.signatureDataField;
                    }
                    set
                    {
                        this.signatureDataField = value;
                    }
                }

                /// <remarks/>
                public TransactionResultAdditionalParametersAmountDetails AmountDetails
                {
                    get
                    {
                        return this.amountDetailsField;
                    }
                    set
                    {
                        this.amountDetailsField = value;
                    }
                }

                /// <remarks/>
                [System.Xml.Serialization.XmlElementAttribute("EMV")]
                public EmvType[] EMV
                {
                    get
                    {
                        return this.eMVField;
                    }
                    set
                    {
                        this.eMVField = value;
                    }
                }

                public TransactionResultAdditionalParameters()
                {
                }
            }

            /// <remarks/>
            [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
            [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
            [System.SerializableAttribute()]
            [System.Diagnostics.DebuggerStepThroughAttribute()]
            [System.ComponentModel.DesignerCategoryAttribute("code")]
            public partial class TransactionResultAdditionalParametersAmountDetails
            {

                private decimal userTipField;

                private decimal cashbackField;

                private decimal donationField;

                private decimal surchargeField;

                private TransactionResultAdditionalParametersAmountDetailsDiscount discountField;

                /// <remarks/>
                public decimal UserTip
                {
                    get
                    {
                        return this.userTipField;
                    }
                    set
                    {
                        this.userTipField = value;
                    }
                }

                /// <remarks/>
                public decimal Cashback
                {
                    get
                    {
                        return this.cashbackField;
                    }
                    set
                    {
                        this.cashbackField = value;
                    }
                }

                /// <remarks/>
                public decimal Donation
                {
                    get
                    {
                        return this.donationField;
                    }
                    set
                    {
                        this.donationField = value;
                    }
                }

                /// <remarks/>
                public decimal Surcharge
                {
                    get
                    {
                        return this.surchargeField;
                    }
                    set
                    {
                        this.surchargeField = value;
                    }
                }

                /// <remarks/>
                public TransactionResultAdditionalParametersAmountDetailsDiscount Discount
                {
                    get
                    {
                        return this.discountField;
                    }
                    set
                    {
                        this.discountField = value;
                    }
                }

                public TransactionResultAdditionalParametersAmountDetails()
                {
                }
            }

            /// <remarks/>
            [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
            [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
            [System.SerializableAttribute()]
            [System.Diagnostics.DebuggerStepThroughAttribute()]
            [System.ComponentModel.DesignerCategoryAttribute("code")]
            public partial class TransactionResultAdditionalParametersAmountDetailsDiscount
            {

                private decimal totalField;

                private TransactionResultAdditionalParametersAmountDetailsDiscountDiscountsApplied discountsAppliedField;

                /// <remarks/>
                public decimal Total
                {
                    get
                    {
                        return this.totalField;
                    }
                    set
                    {
                        this.totalField = value;
                    }
                }

                /// <remarks/>
                public TransactionResultAdditionalParametersAmountDetailsDiscountDiscountsApplied DiscountsApplied
                {
                    get
                    {
                        return this.discountsAppliedField;
                    }
                    set
                    {
                        this.discountsAppliedField = value;
                    }
                }

                public TransactionResultAdditionalParametersAmountDetailsDiscount()
                {
                }
            }

            /// <remarks/>
            [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
            [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
            [System.SerializableAttribute()]
            [System.Diagnostics.DebuggerStepThroughAttribute()]
            [System.ComponentModel.DesignerCategoryAttribute("code")]
            public partial class TransactionResultAdditionalParametersAmountDetailsDiscountDiscountsApplied
            {

                private decimal amountField;

                private string typeField;

                private string messageField;

                /// <remarks/>
                public decimal Amount
                {
                    get
                    {
                        return this.amountField;
                    }
                    set
                    {
                        this.amountField = value;
                    }
                }

                /// <remarks/>
                public string Type
                {
                    get
                    {
                        return this.typeField;
                    }
                    set
                    {
                        this.typeField = value;
                    }
                }

                /// <remarks/>
                public string Message
                {
                    get
                    {
                        return this.messageField;
                    }
                    set
                    {
                        this.messageField = value;
                    }
                }

                public TransactionResultAdditionalParametersAmountDetailsDiscountDiscountsApplied()
                {
                }
            }

            /// <remarks/>
            [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
            [System.SerializableAttribute()]
            [System.Diagnostics.DebuggerStepThroughAttribute()]
            [System.ComponentModel.DesignerCategoryAttribute("code")]
            public partial class EmvType
            {

                private EmvTypeApplicationInformation applicationInformationField;

                private EmvTypeCardInformation cardInformationField;

                private EmvTypeApplicationCryptogram applicationCryptogramField;

                private string cvmResultsField;

                private string issuerApplicationDataField;

                private string terminalVerificationResultsField;

                private string unpredictableNumberField;

                private bool unpredictableNumberFieldSpecified;

                private EmvTypeAmount amountField;

                private string posEntryModeField;

                private EmvTypeTerminalInformation terminalInformationField;

                private EmvTypeTransactionInformation transactionInformationField;

                private string cryptogramInformationDataField;

                private string pINStatementField;

                private EmvTypeCvmMethod cvmMethodField;

                /// <remarks/>
                public EmvTypeApplicationInformation ApplicationInformation
                {
                    get
                    {
                        return this.applicationInformationField;
                    }
                    set
                    {
                        this.applicationInformationField = value;
                    }
                }

                /// <remarks/>
                public EmvTypeCardInformation CardInformation
                {
                    get
                    {
                        return this.cardInformationField;
                    }
                    set
                    {
                        this.cardInformationField = value;
                    }
                }

                /// <remarks/>
                public EmvTypeApplicationCryptogram ApplicationCryptogram
                {
                    get
                    {
                        return this.applicationCryptogramField;
                    }
                    set
                    {
                        this.applicationCryptogramField = value;
                    }
                }

                /// <remarks/>
                public string CvmResults
                {
                    get
                    {
                        return this.cvmResultsField;
                    }
                    set
                    {
                        this.cvmResultsField = value;
                    }
                }

                /// <remarks/>
                public string IssuerApplicationData
                {
                    get
                    {
                        return this.issuerApplicationDataField;
                    }
                    set
                    {
                        this.issuerApplicationDataField = value;
                    }
                }

                /// <remarks/>
                public string TerminalVerificationResults
                {
                    get
                    {
                        return this.terminalVerificationResultsField;
                    }
                    set
                    {
                        this.terminalVerificationResultsField = value;
                    }
                }

                /// <remarks/>
                public string UnpredictableNumber
                {
                    get
                    {
                        return this.unpredictableNumberField;
                    }
                    set
                    {
                        this.unpredictableNumberField = value;
                    }
                }

                /// <remarks/>
                [System.Xml.Serialization.XmlIgnoreAttribute()]
                public bool UnpredictableNumberSpecified
                {
                    get
                    {
                        return this.unpredictableNumberFieldSpecified;
                    }
                    set
                    {
                        this.unpredictableNumberFieldSpecified = value;
                    }
                }

                /// <remarks/>
                public EmvTypeAmount Amount
                {
                    get
                    {
                        return this.amountField;
                    }
                    set
                    {
                        this.amountField = value;
                    }
                }

                /// <remarks/>
                public string PosEntryMode
                {
                    get
                    {
                        return this.posEntryModeField;
                    }
                    set
                    {
                        this.posEntryModeField = value;
                    }
                }

                /// <remarks/>
                public EmvTypeTerminalInformation TerminalInformation
                {
                    get
                    {
                        return this.terminalInformationField;
                    }
                    set
                    {
                        this.terminalInformationField = value;
                    }
                }

                /// <remarks/>
                public EmvTypeTransactionInformation TransactionInformation
                {
                    get
                    {
                        return this.transactionInformationField;
                    }
                    set
                    {
                        this.transactionInformationField = value;
                    }
                }

                /// <remarks/>
                public string CryptogramInformationData
                {
                    get
                    {
                        return this.cryptogramInformationDataField;
                    }
                    set
                    {
                        this.cryptogramInformationDataField = value;
                    }
                }

                /// <remarks/>
                public string PINStatement
                {
                    get
                    {
                        return this.pINStatementField;
                    }
                    set
                    {
                        this.pINStatementField = value;
                    }
                }

                /// <remarks/>
                public EmvTypeCvmMethod CvmMethod
                {
                    get
                    {
                        return this.cvmMethodField;
                    }
                    set
                    {
                        this.cvmMethodField = value;
                    }
                }

                public EmvType()
                {
                }
            }

            /// <remarks/>
            [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
            [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
            [System.SerializableAttribute()]
            [System.Diagnostics.DebuggerStepThroughAttribute()]
            [System.ComponentModel.DesignerCategoryAttribute("code")]
            public partial class EmvTypeApplicationInformation
            {

                private string aidField;

                private string applicationLabelField;

                private System.DateTime applicationExpiryDateField;

                private System.DateTime applicationEffectiveDateField;

                private string applicationInterchangeProfileField;

                private string applicationVersionNumberField;

                private string applicationTransactionCounterField;

                private bool applicationTransactionCounterFieldSpecified;

                /// <remarks/>
                public string Aid
                {
                    get
                    {
                        return this.aidField;
                    }
                    set
                    {
                        this.aidField = value;
                    }
                }

                /// <remarks/>
                public string ApplicationLabel
                {
                    get
                    {
                        return this.applicationLabelField;
                    }
                    set
                    {
                        this.applicationLabelField = value;
                    }
                }

                /// <remarks/>
                [System.Xml.Serialization.XmlElementAttribute(DataType = "date")]
                public System.DateTime ApplicationExpiryDate
                {
                    get
                    {
                        return this.applicationExpiryDateField;
                    }
                    set
                    {
                        this.applicationExpiryDateField = value;
                    }
                }

                /// <remarks/>
                [System.Xml.Serialization.XmlElementAttribute(DataType = "date")]
                public System.DateTime ApplicationEffectiveDate
                {
                    get
                    {
                        return this.applicationEffectiveDateField;
                    }
                    set
                    {
                        this.applicationEffectiveDateField = value;
                    }
                }

                /// <remarks/>
                public string ApplicationInterchangeProfile
                {
                    get
                    {
                        return this.applicationInterchangeProfileField;
                    }
                    set
                    {
                        this.applicationInterchangeProfileField = value;
                    }
                }

                /// <remarks/>
                public string ApplicationVersionNumber
                {
                    get
                    {
                        return this.applicationVersionNumberField;
                    }
                    set
                    {
                        this.applicationVersionNumberField = value;
                    }
                }

                /// <remarks/>
                public string ApplicationTransactionCounter
                {
                    get
                    {
                        return this.applicationTransactionCounterField;
                    }
                    set
                    {
                        this.applicationTransactionCounterField = value;
                    }
                }

                /// <remarks/>
                [System.Xml.Serialization.XmlIgnoreAttribute()]
                public bool ApplicationTransactionCounterSpecified
                {
                    get
                    {
                        return this.applicationTransactionCounterFieldSpecified;
                    }
                    set
                    {
                        this.applicationTransactionCounterFieldSpecified = value;
                    }
                }

                public EmvTypeApplicationInformation()
                {
                }
            }

            /// <remarks/>
            [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
            [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
            [System.SerializableAttribute()]
            [System.Diagnostics.DebuggerStepThroughAttribute()]
            [System.ComponentModel.DesignerCategoryAttribute("code")]
            public partial class EmvTypeCardInformation
            {

                private string maskedPanField;

                private int panSequenceNumberField;

                private string cardExpiryDateField;

                /// <remarks/>
                public string MaskedPan
                {
                    get
                    {
                        return this.maskedPanField;
                    }
                    set
                    {
                        this.maskedPanField = value;
                    }
                }

                /// <remarks/>
                public int PanSequenceNumber
                {
                    get
                    {
                        return this.panSequenceNumberField;
                    }
                    set
                    {
                        this.panSequenceNumberField = value;
                    }
                }

                /// <remarks/>
                [System.Xml.Serialization.XmlElementAttribute(DataType = "date")]
                public string CardExpiryDate
                {
                    get
                    {
                        return this.cardExpiryDateField;
                    }
                    set
                    {
                        this.cardExpiryDateField = value;
                    }
                }

                public EmvTypeCardInformation()
                {
                }
            }

            /// <remarks/>
            [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
            [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
            [System.SerializableAttribute()]
            [System.Diagnostics.DebuggerStepThroughAttribute()]
            [System.ComponentModel.DesignerCategoryAttribute("code")]
            public partial class EmvTypeApplicationCryptogram
            {

                private EmvTypeApplicationCryptogramCryptogramType cryptogramTypeField;

                private string cryptogramField;

                /// <remarks/>
                public EmvTypeApplicationCryptogramCryptogramType CryptogramType
                {
                    get
                    {
                        return this.cryptogramTypeField;
                    }
                    set
                    {
                        this.cryptogramTypeField = value;
                    }
                }

                /// <remarks/>
                public string Cryptogram
                {
                    get
                    {
                        return this.cryptogramField;
                    }
                    set
                    {
                        this.cryptogramField = value;
                    }
                }

                public EmvTypeApplicationCryptogram()
                {
                }
            }

            /// <remarks/>
            [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
            [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
            [System.SerializableAttribute()]
            [System.Diagnostics.DebuggerStepThroughAttribute()]
            [System.ComponentModel.DesignerCategoryAttribute("code")]
            public partial class EmvTypeAmount
            {

                private decimal amountAuthorizedField;

                private bool amountAuthorizedFieldSpecified;

                private decimal amountOtherField;

                private bool amountOtherFieldSpecified;

                /// <remarks/>
                public decimal AmountAuthorized
                {
                    get
                    {
                        return this.amountAuthorizedField;
                    }
                    set
                    {
                        this.amountAuthorizedField = value;
                    }
                }

                /// <remarks/>
                [System.Xml.Serialization.XmlIgnoreAttribute()]
                public bool AmountAuthorizedSpecified
                {
                    get
                    {
                        return this.amountAuthorizedFieldSpecified;
                    }
                    set
                    {
                        this.amountAuthorizedFieldSpecified = value;
                    }
                }

                /// <remarks/>
                public decimal AmountOther
                {
                    get
                    {
                        return this.amountOtherField;
                    }
                    set
                    {
                        this.amountOtherField = value;
                    }
                }

                /// <remarks/>
                [System.Xml.Serialization.XmlIgnoreAttribute()]
                public bool AmountOtherSpecified
                {
                    get
                    {
                        return this.amountOtherFieldSpecified;
                    }
                    set
                    {
                        this.amountOtherFieldSpecified = value;
                    }
                }

                public EmvTypeAmount()
                {
                }
            }

            /// <remarks/>
            [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
            [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
            [System.SerializableAttribute()]
            [System.Diagnostics.DebuggerStepThroughAttribute()]
            [System.ComponentModel.DesignerCategoryAttribute("code")]
            public partial class EmvTypeTerminalInformation
            {

                private int terminalTypeField;

                private bool terminalTypeFieldSpecified;

                private string ifdSerialNumberField;

                private string terminalCountryCodeField;

                /// <remarks/>
                public int TerminalType
                {
                    get
                    {
                        return this.terminalTypeField;
                    }
                    set
                    {
                        this.terminalTypeField = value;
                    }
                }

                /// <remarks/>
                [System.Xml.Serialization.XmlIgnoreAttribute()]
                public bool TerminalTypeSpecified
                {
                    get
                    {
                        return this.terminalTypeFieldSpecified;
                    }
                    set
                    {
                        this.terminalTypeFieldSpecified = value;
                    }
                }

                /// <remarks/>
                public string IfdSerialNumber
                {
                    get
                    {
                        return this.ifdSerialNumberField;
                    }
                    set
                    {
                        this.ifdSerialNumberField = value;
                    }
                }

                /// <remarks/>
                public string TerminalCountryCode
                {
                    get
                    {
                        return this.terminalCountryCodeField;
                    }
                    set
                    {
                        this.terminalCountryCodeField = value;
                    }
                }

                public EmvTypeTerminalInformation()
                {
                }
            }

            /// <remarks/>
            [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
            [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
            [System.SerializableAttribute()]
            [System.Diagnostics.DebuggerStepThroughAttribute()]
            [System.ComponentModel.DesignerCategoryAttribute("code")]
            public partial class EmvTypeTransactionInformation
            {

                private EmvTypeTransactionInformationTransactionType transactionTypeField;

                private string transactionCurrencyCodeField;

                /// <remarks/>
                public EmvTypeTransactionInformationTransactionType TransactionType
                {
                    get
                    {
                        return this.transactionTypeField;
                    }
                    set
                    {
                        this.transactionTypeField = value;
                    }
                }

                /// <remarks/>
                public string TransactionCurrencyCode
                {
                    get
                    {
                        return this.transactionCurrencyCodeField;
                    }
                    set
                    {
                        this.transactionCurrencyCodeField = value;
                    }
                }

                public EmvTypeTransactionInformation()
                {
                }
            }

            /// <remarks/>
            [System.SerializableAttribute()]
            [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
            [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
            public enum TransactionResultEntryMode
            {

                /// <remarks/>
                UNKNOWN,

                /// <remarks/>
                MANUAL,

                /// <remarks/>
                SWIPE,

                /// <remarks/>
                PROXIMITY,

                /// <remarks/>
                BARCODE,
            }

            /// <remarks/>
            [System.SerializableAttribute()]
            [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
            [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
            public enum TransactionResultPaymentType
            {

                /// <remarks/>
                VISA,

                /// <remarks/>
                MASTERCARD,

                /// <remarks/>
                AMEX,

                /// <remarks/>
                DISCOVER,

                /// <remarks/>
                DEBIT,

                /// <remarks/>
                GIFT,

                /// <remarks/>
                EBT,

                /// <remarks/>
                LEVELUP,

                /// <remarks/>
                VOYAGER,

                /// <remarks/>
                WEX,

                /// <remarks/>
                JCB,

                /// <remarks/>
                CUP,

                /// <remarks/>
                UNKNOWN,

                /// <remarks/>
                EGC,

                /// <remarks/>
                LOYALTY,

                /// <remarks/>
                GROUPON,
            }

            /// <remarks/>
            [System.SerializableAttribute()]
            [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
            [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
            public enum TransactionResultResponseType
            {

                /// <remarks/>
                SINGLE,

                /// <remarks/>
                MULTI,

                /// <remarks/>
                COMPOUND,

                /// <remarks/>
                UNKNOWN,
            }

            /// <remarks/>
            [System.SerializableAttribute()]
            [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
            [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
            public enum TransactionResultStatus
            {

                /// <remarks/>
                Unknown,

                /// <remarks/>
                Approved,

                /// <remarks/>
                Failed,

                /// <remarks/>
                Declined,

                /// <remarks/>
                DeclinedDuplicate,

                /// <remarks/>
                Referral,

                /// <remarks/>
                UserCancelled,

                /// <remarks/>
                PosCancelled,
            }

            /// <remarks/>
            [System.SerializableAttribute()]
            [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
            [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
            public enum TransactionResultTransactionType
            {

                /// <remarks/>
                UNKNOWN,

                /// <remarks/>
                REFUND,

                /// <remarks/>
                SALE,

                /// <remarks/>
                VOID,

                /// <remarks/>
                FORCE,

                /// <remarks/>
                AUTHORIZATION,

                /// <remarks/>
                REPEATSALE,
            }

            /// <remarks/>
            [System.SerializableAttribute()]
            [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
            [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
            public enum EmvTypeApplicationCryptogramCryptogramType
            {

                /// <remarks/>
                AAC,

                /// <remarks/>
                TC,

                /// <remarks/>
                ARQC,
            }

            /// <remarks/>
            [System.SerializableAttribute()]
            [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
            [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
            public enum EmvTypeCvmMethod
            {

                /// <remarks/>
                SIGNATURE,

                /// <remarks/>
                [System.Xml.Serialization.XmlEnumAttribute("OFFLINE PIN")]
                OFFLINEPIN,

                /// <remarks/>
                [System.Xml.Serialization.XmlEnumAttribute("ONLINE PIN")]
                ONLINEPIN,

                /// <remarks/>
                NONE,

                /// <remarks/>
                OTHER,
            }

            /// <remarks/>
            [System.SerializableAttribute()]
            [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
            [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
            public enum EmvTypeTransactionInformationTransactionType
            {

                /// <remarks/>
                CASH,

                /// <remarks/>
                GOODS,

                /// <remarks/>
                SERVICES,

                /// <remarks/>
                CASHBACK,

                /// <remarks/>
                INQUIRY,

                /// <remarks/>
                PAYMENT,

                /// <remarks/>
                ADMINISTRATIVE,
            }
        }

        public class PaymentResponse
        {
            public EmvInitiateResponseSchema.EmvType EmvType = new EmvInitiateResponseSchema.EmvType();

            public EmvInitiateResponseSchema.TransactionResult TransactionResult = new EmvInitiateResponseSchema.TransactionResult();
        }
        #endregion
    }
}
