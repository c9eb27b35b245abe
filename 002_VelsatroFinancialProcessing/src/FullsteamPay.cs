using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Security.Authentication;
using System.Text;
using System.IO;
using Newtonsoft.Json;

namespace Velsatro.Financial.Processing
{
    /// <summary>
    /// IsUsingDevice is false from construction and never set in this class, so charges go through
    /// the token branch and GenerateToken always posts card data to the host.
    /// </summary>
    public class FullsteamPay : ProcessorBase, IWelcome
    {
        private bool IsUsingDevice = false;
        private int TerminalId = 0;
        public CardEntryContext cardEntryContext;
        public enum CardEntryContext
        {
            NotApplicable = 0,
            PointOfSaleCardPresent = 1,
            PointOfSaleCardNotPresentMailOrder = 3,
            PointOfSaleCardNotPresentPhoneOrder = 4,
            WebConsumerInitiated = 5,
            WebMerchantEnteredMailOrder = 6,
            WebMerchantEnteredPhoneOrder = 7,
            IVR = 8,
            CardOnFileRecurring = 9,
            CardOnFileInstallment = 10,
            CardOnFileConsumerInitiated = 11,
            CardOnFileMerchantInitiatedMailOrder = 12,
            CardOnFileMerchantInitiatedPhoneOrder = 13,
        }
        private enum CardTypeFsp
        {
            None = 0,
            Visa = 1,
            Mastercard = 2,
            Discover = 3,
            AmericanExpress = 4,
            PersonalChecking = 5,
            PersonalSavings = 6,
            BusinessChecking = 7,
            BusinessSavings = 8,
            OtherCard = 9,
        }
        private enum TransactionType
        {
            ChargeWithToken,
            TokenizeWithHost,
            Void,
            ChargeWithTerminal,
            TokenizeWithTerminal,
            TransactionDetails,
            Signature,
            AuthenticationKey,
        }

        private String Required_MerchantId = String.Empty;
        private String Required_UserId = String.Empty;
        private String Required_Password = String.Empty;
        public String Response_Json = String.Empty;
        FullsteamPayJson.PostContractForSignatureWithTerminalRequestContract TerminalMessages = new FullsteamPayJson.PostContractForSignatureWithTerminalRequestContract();

        public FullsteamPay()
        { 
            if (String.IsNullOrWhiteSpace(DeviceIpAddress)) { 
                DeviceIpAddress = String.Empty;
            }
            m_debitCard = new DebitCard();
            m_creditCard = new CreditCard();
            m_checks = new Check();

            UseMPD = true;
            Merchant = "";
            Manual = false;
            cardholderPresent = true;
            bRecurringCharge = false;
            m_AvsResult = AvsResultType.NotSupported;
            m_CvvResponse = CvvResultType.NotProcessed;

            IsDebug = true;

            if (IsDebug)
            {
                this.Required_UserId = "YOUR_API_USER";
                this.Required_Password = "YOUR_API_PASSWORD";
                this.Required_MerchantId = "YOUR_MERCHANT_ID";
            }
        }


        #region interface members
        public CreditCard GetCreditCard() {
            return this.m_creditCard;
        }
        #endregion

        /// <summary>
        /// Get token for an unencrypted credit card.  This token can be used for subsequent requests like charge, clearTextCredit, verifyToken.
        /// </summary>
        public void GenerateToken() 
        {
            // PayerIdentifier is cleared first so that a failed or thrown request leaves it empty,
            // and SendSaleRequest then refuses to charge.
            try
            {
                //clear the PayerIdentifier
                this.PayerIdentifier = String.Empty;

                //generate the transaction data where we don't use the device.
                if (!IsUsingDevice)
                {
                    FullsteamPayJson.ClearTextCardTokenRequest request = new FullsteamPayJson.ClearTextCardTokenRequest();
                    //The PerformAccountVerification will test to make sure the card is valid.  If it is false, it will not.  This is an optional parameter and isn't required.
                    request.PerformAccountVerification = true;
                    //The CardEntryContext tells us how the card is being charged.  If you leave this null, 'NotApplicable' is used.
                    request.CardEntryContext = Convert.ToInt64(CardEntryContext.CardOnFileRecurring);
                        // The card and billing values here are fixed; the request never uses
                        // m_creditCard or other caller data.
                        request.ClearTextCardData = new FullsteamPayJson.ClearTextCardData(); 
                        request.ClearTextCardData.CardNumber = "4895281000000006";
                        request.ClearTextCardData.ExpirationMonth = 12;
                        request.ClearTextCardData.ExpirationYear = 2025;
                        request.ClearTextCardData.BillingInformation = new FullsteamPayJson.Information(); 
                        //This Address1 and Address2 is the customer's billing address.  An example is: '123 Sample Street' and 'Suite A' respectively.
                        request.ClearTextCardData.BillingInformation.Address1 = "123 Sample Street";
                        request.ClearTextCardData.BillingInformation.Address2 = "Suite A";
                        //Business Name is optional, if not included, it will be left null.
                        request.ClearTextCardData.BillingInformation.BusinessName = "Northwind Software, LLC.";
                        //Name on Account is for the customer's name on the card.
                        request.ClearTextCardData.BillingInformation.NameOnAccount = "Jane Doe";
                        //City, State, and Zip are the customer's physical address.
                        request.ClearTextCardData.BillingInformation.City = "Springfield";
                        request.ClearTextCardData.BillingInformation.State = "CA";
                        request.ClearTextCardData.BillingInformation.Zip = "90000";
                        //Country is typical 'US'.
                        request.ClearTextCardData.BillingInformation.Country = "US";
                        //Email is the customer's email address.
                        request.ClearTextCardData.BillingInformation.Email = "jane.doe@mail.example";
                        //First Name and Last Name is the customer's first and last name respectively.  These are distinct and separate from Name on Account.
                        request.ClearTextCardData.BillingInformation.FirstName = "Jane";
                        request.ClearTextCardData.BillingInformation.LastName = "Doe";
                    //This converts the object to a JSON string.
                    string json = JsonConvert.SerializeObject(request);
                    //This send the message via HTTP Post.
                    SendMessage(json, TransactionType.TokenizeWithHost);
                    //This will convert the response to a C# object
                    FullsteamPayJson.ClearTextCardTokenResponse response = FullsteamPayJson.ClearTextCardTokenResponse.FromJson(Response_Json);
                    if (response != null)
                    {
                        // IsSuccessful is converted with Convert.ToBoolean, so a missing value
                        // counts as failure and PayerIdentifier stays empty.
                        if (Convert.ToBoolean(response.IsSuccessful))
                        {
                            this.PayerIdentifier = response.Token;
                            this.Log("Received a payer ID: " + this.PayerIdentifier);
                        }
                        else
                        {
                            this.Log("Did not receive a payer ID");
                        }
                    }
                    else
                    {
                        this.m_sResponseText = "There was no response from this request.  Did not receive a payer ID.";
                        this.Log(this.m_sResponseText);
                        // This return skips UnsetSecurity, unlike the other exits of this method.
                        return;
                    }
                }

                UnsetSecurity();
            }
            catch (Exception ex)
            {
                Log(ex.ToString());
                UnsetSecurity();
            }
        }

        /// <summary>
        /// Get a transaction request.  This will utilize the terminal or use a token provided.
        /// </summary>
        public override void SendSaleRequest() {
            try {
                // Debug mode fills these in the constructor and in SetAuthenticationData;
                // otherwise they stay empty until SetAuthenticationData runs, and every request is
                // refused here.
                if(String.IsNullOrWhiteSpace(this.Required_MerchantId) || 
                    String.IsNullOrWhiteSpace(this.Required_UserId) || 
                    String.IsNullOrWhiteSpace(this.Required_Password))
                {
                    this.m_Response = ResponseType.Error;
                    this.m_sResponseText = "Credentials are missing.  Please contact technical support.";
                    return;
                }
               
                // A charge needs a token from GenerateToken, or one set by the caller, in
                // PayerIdentifier; the cloud terminal branch checks it too, although only the
                // token request sends it.
                if (String.IsNullOrWhiteSpace(this.PayerIdentifier)) { 
                    this.m_sResponseText = "You must supply a payer ID";
                    this.m_Response = ResponseType.Error;
                    return;
                }

                // OrderId becomes the RequestId, so it has to be positive to be accepted here.
                if (this.OrderId <= 0)
                {
                    this.m_sResponseText = "You must supply an order ID";
                    this.m_Response = ResponseType.Error;
                    return;
                }

                if (this.Amount <= 0)
                {
                    this.m_sResponseText = "You must supply a valid amount";
                    this.m_Response = ResponseType.Error;
                    return;
                }

                //if we are using cloud terminals 
                if (IsUsingDevice) 
                {
                    //create a request object
                    FullsteamPayJson.TerminalChargeRequest request = new FullsteamPayJson.TerminalChargeRequest();

                    //Most parameters are optional.  AllowPartialAuthorization is is optional but recommended.  This is not tested, but this will allow a transaction for less than the 'TotalAmount' to take place.  If it is false or null, and the amount requested is for $25 but the card only has $10 on it, it will be a denied transaction.
                    request.AllowPartialAuthorization = true;
                    //TotalAmount is the $ '25.00' value.  This is required and cannot be zero or omitted.
                    request.TotalAmount = this.Amount;
                    //The CardEntryContext tells us how the card is being charged.  If you leave this null, 'NotApplicable' is used.
                    request.CardEntryContext = Convert.ToInt64(CardEntryContext.CardOnFileRecurring);
                    //RequestId is only used if there is a new request that is made with the same information where the terminal may interpret the request as a duplicate.  This could be omitted, but Fullsteam recommends it.
                    request.RequestId = this.OrderId.ToString();
                    // In debug mode the gateway is told to skip duplicate detection, so repeating
                    // an OrderId produces a new charge.
                    if (IsDebug)//This is a force to create a duplicate. 
                    {
                        request.DisableDuplicateDetection = true;
                    }
                    //Convert to a JSON string.
                    string json = JsonConvert.SerializeObject(request);
                    //Send the request.
                    SendMessage(json, TransactionType.ChargeWithTerminal);
                    //Convert the Response to the C# object.
                    FullsteamPayJson.TerminalChargeResponse response = FullsteamPayJson.TerminalChargeResponse.FromJson(Response_Json);   
                    #region response_details
                    if (response != null) //if no response, this is most likely an issue with the server
                    {
                        if(response.IsSuccessful == true) //if the server has responded, and IsSuccessful is true, then it was approved
                        {
                            //fill in information
                            this.m_Response = ResponseType.Approved;
                            this.m_sResponseText = "Approved";
                            // The approval code and the transaction ID are both taken from
                            // response.TransactionId; the chained assignment gives both fields the
                            // same string.
                            this.TransId = (this.m_sApprovalCode = (this.TransId = response.TransactionId.ToString()));
                            // Without IssuerResponseDetails the AVS and CVV results are Error and
                            // UnknownResponse, and without EmvDetails the EMV lines
                            // are blank. AccountDetails is read as present.
                            this.m_CvvResponse = this.GetCvvResponse(response.IssuerResponseDetails?.CvvResponseCode);
                            this.m_AvsResult = this.GetAvsResponse(response.IssuerResponseDetails?.AvsResponseCode);
                            this.m_creditCard.FirstFour = response.AccountDetails.CardBin;
                            // Month and year are joined without padding or a separator, so month 3
                            // and year 2025 give "32025" and month 12 gives "122025".
                            this.m_creditCard.ExpDate = response.AccountDetails.ExpirationMonth.ToString() + response.AccountDetails.ExpirationYear.ToString();
                            this.m_creditCard.LastFour = response.AccountDetails.PaymentAccountLast4;
                            // The gateway's numeric payment method is cast straight to
                            // CardTypeFsp; codes other than the four card brands, including 0 and
                            // the checking or savings codes, map to CardType.Unknown.
                            this.m_creditCard.CardTypeFromDevice = this.GetCardType((CardTypeFsp)Convert.ToInt32(response.AccountDetails.PaymentMethod));
                            // Each approval appends to ReceiptInfo rather than replacing it, so
                            // reusing the same m_creditCard adds the EMV lines again.
                            this.m_creditCard.ReceiptInfo = this.m_creditCard.ReceiptInfo 
                                + "Application Identifier: " + response.EmvDetails?.EmvApplicationIdentifier + Environment.NewLine 
                                + "Application Name" + response.EmvDetails?.EmvApplicationName + Environment.NewLine
                                + "Cryptogram Type" + response.EmvDetails?.EmvCryptogramType + Environment.NewLine
                                + "Cryptogram Value" + response.EmvDetails?.EmvCryptogramValue + Environment.NewLine
                                + "Verification Type" + response.EmvDetails?.EmvVerificationType;
                            this.Log("Approval code: " + this.m_sApprovalCode);  
                        }
                        else
                        {
                            //set a response type that represents something in our system
                            this.m_Response = GetResponseType(response.IssuerResponseDetails.IssuerResponseCode);
                            this.m_sResponseText = String.Empty;
                            this.TransId = response.TransactionId.ToString();
                            if (response.ResponseDetails != null)
                            {
                                foreach (FullsteamPayJson.ResponseDetail detail in response.ResponseDetails)
                                {
                                    if (detail != null && !String.IsNullOrWhiteSpace(detail.Message))
                                    {
                                        this.m_sResponseText += detail.Message;
                                    }
                                }
                            }
                        }

                        //this is for checking any responseDetails found assuming there are any, also used for all kinds of other things
                        if (response.IssuerResponseDetails != null)
                        {
                            if (response.IssuerResponseDetails.AvsResponseDescription != null && !String.IsNullOrWhiteSpace(response.IssuerResponseDetails.AvsResponseDescription))
                            {
                                this.m_sResponseText += " [" + response.IssuerResponseDetails.AvsResponseDescription + "]";
                            }
                            if (response.IssuerResponseDetails.CvvResponseDescription != null && !String.IsNullOrWhiteSpace(response.IssuerResponseDetails.CvvResponseDescription))
                            {
                                this.m_sResponseText += " [" + response.IssuerResponseDetails.CvvResponseDescription + "]";
                            }
                        }
                    }
                    else //if there is no response to the request, we need to indicate so
                    {
                        this.m_Response = ResponseType.Error;
                        this.m_sResponseText = "There was no response from this request.  Not voided.";
                        return;
                    }
                    #endregion
                }
                else //if we are not using cloud terminals 
                {
                    //create a request
                    FullsteamPayJson.CardTokenChargeRequest request = new FullsteamPayJson.CardTokenChargeRequest();
                    //Most parameters are optional.  AllowPartialAuthorization is is optional but recommended.  This is not tested, but this will allow a transaction for less than the 'TotalAmount' to take place.  If it is false or null, and the amount requested is for $25 but the card only has $10 on it, it will be a denied transaction.
                    request.AllowPartialAuthorization = true;
                    //TotalAmount is the $ '25.00' value.  This is required and cannot be zero or omitted.
                    request.TotalAmount = this.Amount;
                    //The CardEntryContext tells us how the card is being charged.  If you leave this null, 'NotApplicable' is used.
                    request.CardEntryContext = Convert.ToInt64(CardEntryContext.CardOnFileRecurring);
                    //The Token is the 'PayerIdentifier'.  When the GenerateToken() method is called, it generates a secure token that represents the customer and 
                    //the card they are using.  The token when applied to a credit card allows you do perform actions on the card that are limited in nature.
                    //The 'PayerIdentifier' will be reused for the refund.  This is not required, but it would mean that if the customer comes back and we want to do another
                    //refund after they have used the storage unit, we don't need the card data, we will only need to make sure a new token is generated.
                    request.Token = this.PayerIdentifier;
                    //RequestId is only used if there is a new request that is made with the same information where the terminal may interpret the request as a duplicate.  This could be omitted, but Fullsteam recommends it.
                    request.RequestId = this.OrderId.ToString();
                    if (IsDebug)//This is a force to create a duplicate.
                    {
                        request.DisableDuplicateDetection = true;
                    }
                    //Convert to a JSON string.
                    string json = JsonConvert.SerializeObject(request);
                    //Send the request.
                    SendMessage(json, TransactionType.ChargeWithToken);
                    //Convert the Response to the C# object.
                    FullsteamPayJson.CardTokenChargeResponse response = FullsteamPayJson.CardTokenChargeResponse.FromJson(Response_Json);
                    #region response_details
                    if (response != null) //if no response, this is most likely an issue with the server
                    {
                        if (response.IsSuccessful == true) //if the server has responded, and IsSuccessful is true, then it was approved
                        {
                            //fill in information
                            this.m_Response = ResponseType.Approved;
                            this.m_sResponseText = "Approved";
                            this.TransId = (this.m_sApprovalCode = (this.TransId = response.TransactionId.ToString()));
                            this.m_CvvResponse = this.GetCvvResponse(response.IssuerResponseDetails?.CvvResponseCode);
                            this.m_AvsResult = this.GetAvsResponse(response.IssuerResponseDetails?.AvsResponseCode);
                            this.Log("Approval code: " + this.m_sApprovalCode);
                        }
                        else
                        {
                            //set a response type that represents something in our system
                            this.m_Response = GetResponseType(response.IssuerResponseDetails.IssuerResponseCode);
                            this.m_sResponseText = String.Empty;
                            this.TransId = response.TransactionId.ToString();
                            if (response.ResponseDetails != null)
                            {
                                foreach (FullsteamPayJson.ResponseDetail detail in response.ResponseDetails)
                                {
                                    if (detail != null && !String.IsNullOrWhiteSpace(detail.Message))
                                    {
                                        this.m_sResponseText += detail.Message;
                                    }
                                }
                            }
                        }

                        //this is for checking any responseDetails found assuming there are any, also used for all kinds of other things
                        if (response.IssuerResponseDetails != null)
                        {
                            if (response.IssuerResponseDetails.AvsResponseDescription != null && !String.IsNullOrWhiteSpace(response.IssuerResponseDetails.AvsResponseDescription))
                            {
                                this.m_sResponseText += " [" + response.IssuerResponseDetails.AvsResponseDescription + "]";
                            }
                            if (response.IssuerResponseDetails.CvvResponseDescription != null && !String.IsNullOrWhiteSpace(response.IssuerResponseDetails.CvvResponseDescription))
                            {
                                this.m_sResponseText += " [" + response.IssuerResponseDetails.CvvResponseDescription + "]";
                            }
                        }
                    }
                    else //if there is no response to the request, we need to indicate so
                    {
                        this.m_Response = ResponseType.Error;
                        this.m_sResponseText = "There was no response from this request.  Not voided.";
                        return;
                    }
                    #endregion
                }

                this.Log("Response: " + this.m_Response.ToString());
                if (!String.IsNullOrWhiteSpace(this.m_sResponseText))
                {
                    this.Log("Response Text: " + this.m_sResponseText);
                }
                this.Log("AVS Response: " + this.m_AvsResult.ToString());
                this.Log("CVV Response: " + this.m_CvvResponse.ToString());
            }
            catch (Exception ex)
            {
                Log(ex.ToString());
                this.m_Response = ResponseType.Error;
                this.m_sResponseText = ex.Message;
                this.UnsetSecurity();
            }

            
        }
        /// <summary>
        /// Joins the non-blank detail messages without separators, so "A" and "B" become "AB"; a
        /// null list leaves the text empty.
        /// </summary>
        private void GetResponseMessage(List<FullsteamPayJson.ResponseDetail> Details)
        {
            this.m_sResponseText = String.Empty;
            if (Details != null)
            {
                foreach (FullsteamPayJson.ResponseDetail detail in Details)
                {
                    if (detail != null && !String.IsNullOrWhiteSpace(detail.Message))
                    {
                        this.m_sResponseText += detail.Message;
                    }
                }
            }
        }
        /// <summary>
        /// Void a transaction that has been allocated by the terminal.  This will only work within 24 hours of the transaction is created.
        /// </summary>
        public override void VoidTransactionRequest()
        {
            try
            {
                if (String.IsNullOrWhiteSpace(this.Required_MerchantId) ||
                     String.IsNullOrWhiteSpace(this.Required_UserId) ||
                     String.IsNullOrWhiteSpace(this.Required_Password))
                {
                    this.m_Response = ResponseType.Error;
                    this.m_sResponseText = "Credentials are missing.  Please contact technical support.";
                    return;
                }

                // The ID "0" is refused as well as blank, since it is the text of a transaction ID
                // that was never set.
                if (String.IsNullOrWhiteSpace(this.TransId) || this.TransId == "0")
                {
                    this.m_Response = ResponseType.Error;
                    this.m_sResponseText = "You must supply a valid Transaction ID";
                    return;
                }

                
                //Create the request.
                FullsteamPayJson.ReverseTransactionRequest request = new FullsteamPayJson.ReverseTransactionRequest();
                //1 - Void -- Reverses the original transaction. This is the default value if none is supplied.
                //2 - Refund -- Issues funds back to the Payment Account used in the original transaction.
                request.ReversalIntent = 1;
                //RequestId is only used if there is a new request that is made with the same information where the terminal may interpret the request as a duplicate.  This could be omitted, but Fullsteam recommends it.
                request.RequestId = this.TransId; 
                //TotalAmountToReverse is not required, and both fields don't need to be null, but if the 'TotalAmountToReverse' isn't included it is assumed to be the full amount.
                request.TotalAmountToReverse = this.Amount;          
                //Convert to JSON transmission.
                string json = JsonConvert.SerializeObject(request);
                //Send the request.
                SendMessage(json, TransactionType.Void, this.TransId);
                //Receive the response.
                FullsteamPayJson.ReverseTransactionResponse response = FullsteamPayJson.ReverseTransactionResponse.FromJson(Response_Json);
                if (response != null) //if no response, this is most likely an issue with the server
                {
                    if (response.IsSuccessful == true)//if the server has responded, and IsSuccessful is true, then it was approved
                    {
                        this.m_Response = ResponseType.Approved;
                        this.m_sResponseText = "Void successful";
                    }
                    else
                    {
                        //set a response type that represents something in our system
                        this.m_Response = GetResponseType(response.IssuerResponseDetails.IssuerResponseCode);

                        //get the response
                        this.GetResponseMessage(response.ResponseDetails);

                    }
                }
                else //if there is no response to the request, we need to indicate so
                {
                    this.m_Response = ResponseType.Error;
                    this.m_sResponseText = "There was no response from this request.  Not voided.";
                    return;
                }

                this.Log("Response: " + this.m_Response.ToString());
                if (!String.IsNullOrWhiteSpace(this.m_sResponseText))
                {
                    this.Log("Response Text: " + this.m_sResponseText);
                }

            }
            catch (Exception ex)
            {
                Log(ex.ToString());
                this.m_Response = ResponseType.Error;
                this.m_sResponseText = ex.Message;
                this.UnsetSecurity();
            }
            
        }

        /// <summary>
        /// Return a signature.
        /// </summary>
        /// <returns>a bitmap of the signature</returns>
        public byte[] GetSignature()
        {
            try
            {

                //create a request to get a signature
                FullsteamPayJson.PostContractForSignatureWithTerminalRequest request = new FullsteamPayJson.PostContractForSignatureWithTerminalRequest();
                // TerminalId is 0 unless this class sets it, and it never does.
                request.TerminalId = this.TerminalId;
                request.Contract = this.TerminalMessages;

                //convert to JSON
                string json = JsonConvert.SerializeObject(request);
                //send the request
                SendMessage(json, TransactionType.Signature);
                //get the response
                FullsteamPayJson.PostContractForSignatureWithTerminalResponse response = FullsteamPayJson.PostContractForSignatureWithTerminalResponse.FromJson(Response_Json);
                //check if there is a response
                if (response != null)
                {
                    // The response text is filled before the success checks, so declined and
                    // failed results keep the gateway's messages.
                    this.GetResponseMessage(response.ResponseDetails);
                    //check if it is true that the request was successful
                    if (Convert.ToBoolean(response.IsSuccessful))
                    {
                        //check to see if the signature was gathered
                        if (Convert.ToBoolean(response.SignatureGathered))
                        {
                            m_Response = ResponseType.Approved;
                            //this pipes the image data in an ASCII format, which is the only returned result
                            return System.Text.Encoding.ASCII.GetBytes(response.SignatureImageData);
                        }
                        else
                        {
                            //the signature was not gathered
                            m_Response = ResponseType.Declined;
                        }
                    }
                    else
                    {
                        //there was some kind of failure 
                        this.m_Response = ResponseType.Error;
                    }
                }
                else
                {
                    this.m_Response = ResponseType.Error;
                    this.m_sResponseText = "Error: There was no response from the terminal.";
                }

                return null;
            }
            catch (Exception ex)
            {
                Log(ex.ToString());
                this.m_Response = ResponseType.Error;
                this.m_sResponseText = ex.Message;
                this.UnsetSecurity();
                return null;
            }
        }

        /// <summary>
        /// Get the transaction details based on the transaction ID.  This is more of a debug / administrative function.
        /// </summary>
        public void GetTransactionDetails()
        {
            // A blank TransId makes this overload do nothing and leaves the previous result fields
            // unchanged.
            if (!String.IsNullOrWhiteSpace(this.TransId))
            {
                this.GetTransactionDetails(this.TransId);
            }
        }

        /// <summary>
        /// This will return the results of the transaction.  Usually this is not necessary.
        /// </summary>
        /// <param name="TransactionID"></param>
        public void GetTransactionDetails(string TransactionID)
        {

            try
            {
                if (String.IsNullOrWhiteSpace(this.Required_MerchantId) ||
                     String.IsNullOrWhiteSpace(this.Required_UserId) ||
                     String.IsNullOrWhiteSpace(this.Required_Password))
                {
                    this.m_Response = ResponseType.Error;
                    this.m_sResponseText = "Credentials are missing.  Please contact technical support.";
                    return; ;
                }

                // No body is sent; SendMessage turns this type into a GET on the transaction's own
                // URL.
                SendMessage(string.Empty, TransactionType.TransactionDetails, TransactionID);
                // The parsed response is not copied into any field; only Response_Json and the log
                // keep the details.
                FullsteamPayJson.ReverseTransactionResponse response = FullsteamPayJson.ReverseTransactionResponse.FromJson(Response_Json);
            }
            catch (Exception ex)
            {
                Log(ex.ToString());
                this.m_Response = ResponseType.Error;
                this.m_sResponseText = ex.Message;
                this.UnsetSecurity();
            }
        }

        /// <summary>
        /// Codes "01", "02", "04" and "05" count as declines; any other code, including null, falls
        /// to Error.
        /// </summary>
        public ResponseType GetResponseType(String response)
        {
            switch (response)
            {
                case "01":
                case "02":
                case "04":
                case "05":
                    return ResponseType.Declined;
                case "20065465654":
                    return ResponseType.Cancelled;
                case "30065465464":
                    return ResponseType.Pending;
                case "40064565464":
                    return ResponseType.Settled;
                default:
                    return ResponseType.Error;
            }
        }

        /// <summary>
        /// Codes are matched exactly and are case-sensitive; a lower-case or null code returns
        /// Error.
        /// </summary>
        private AvsResultType GetAvsResponse(string avsResponse)
        {
            switch (avsResponse)
            {
                case "D":
                case "M":
                case "X":
                case "Y":
                case "J":
                case "K":
                case "F":
                    return AvsResultType.MatchBoth;

                case "A":
                case "B":
                    return AvsResultType.MatchAddr;

                case "T":
                case "W":
                case "P":
                case "Z":
                    return AvsResultType.MatchZip;

                case "N":
                    return AvsResultType.NoMatch;
                
                case "R":
                case "U":
                case "G":
                case "C":
                case "I":
                    return AvsResultType.Unavailable;

                case "S":
                case "E":
                case "0":
                    return AvsResultType.NotSupported;
                
                default:
                    return AvsResultType.Error;
            }
        }

        /// <summary>
        /// Both "P" and "U" map to NotProcessed; null and unlisted codes give UnknownResponse.
        /// </summary>
        private CvvResultType GetCvvResponse(string cvvResponse)
        {
            switch (cvvResponse)
            {
                case "M":
                    return CvvResultType.Match;

                case "N":
                    return CvvResultType.Mismatch;

                case "P":
                    return CvvResultType.NotProcessed;

                case "S":
                    return CvvResultType.NotPresent;

                case "X":
                    return CvvResultType.UnknownResponse;

                case "U":
                    return CvvResultType.NotProcessed;

                default:
                    return CvvResultType.UnknownResponse;
            }


        }

        private CardType GetCardType(CardTypeFsp type)
        {
            switch (type)
            {
                case CardTypeFsp.Visa:
                    return CardType.Visa;

                case CardTypeFsp.Mastercard:
                    return CardType.MasterCard;

                case CardTypeFsp.AmericanExpress:
                    return CardType.AmericanExpress;

                case CardTypeFsp.Discover:
                    return CardType.Discover;


                default:
                    return CardType.Unknown;
            }
        }

        /// <summary>
        /// Please do not use this function, it is forced as Fullsteam requires special authentication.
        /// </summary>
        /// <param name="sMerchantId"></param>
        /// <param name="sUserId"></param>
        /// <param name="sPassword"></param>
        public void SetAuthenticationData(string sMerchantId, string sUserId, string sPassword) {
            // While debug is on, the arguments are ignored and the fixed debug credentials are
            // kept.
            if (IsDebug)
            {
                this.Required_UserId = "YOUR_API_USER";
                this.Required_Password = "YOUR_API_PASSWORD";
                this.Required_MerchantId = "YOUR_MERCHANT_ID";
            }
            else
            {
                this.Required_MerchantId = sMerchantId;
                this.Required_UserId = sUserId;
                this.Required_Password = sPassword;
            }
        }

        /// <summary>
        /// Send a JSON request.
        /// </summary>
        /// <param name="json">The message to be JSONified.</param>
        private void SendMessage(string json, TransactionType transactionType)
        {
            this.SendMessage(json, transactionType, String.Empty);
        }

        /// <summary>
        /// Requests go to an empty base URL unless IsDebug is true, and the constructor always sets
        /// IsDebug to true.
        /// </summary>
        private void SendMessage(string json, TransactionType transactionType, String TransactionID)
        {
            this.Response_Json = String.Empty;
            bool isDebugTransactionType = false;
            //probe for when this transaction is requested
            if (transactionType == TransactionType.TransactionDetails)
            {
                isDebugTransactionType = true;
            }

            // Tokenization bodies carry clear card numbers, so for that type only a marker is
            // logged and never the JSON itself.
            if (!isDebugTransactionType)
            {
                if (!String.IsNullOrWhiteSpace(json))
                {
                    if (transactionType == TransactionType.TokenizeWithHost)
                    {
                        this.Log("Posting card data for tokenization.");
                    }
                    else
                    {
                        this.Log(Environment.NewLine + json);
                    }
                }
                else
                {
                    this.Log("No JSON to post.");
                }
            }

            try
            {
                SetSecurity();

                // TransactionDetails sends no body, so it is the one type allowed past this check
                // with an empty string.
                if (
                    transactionType != TransactionType.TransactionDetails
                    && 
                    !ValidateJSON(json))
                {
                    this.m_Response = ResponseType.Error;
                    this.m_sResponseText = "Error: The JSON is not formatted correctly.";
                    this.UnsetSecurity();
                    return;
                }

                String url = String.Empty;
                if (IsDebug)
                {
                    url = "https://tempintegration-fullsteam-api.azurewebsites.net";
                }
                else
                {
                    url = String.Empty;
                }

                String baseUrl = url;

                switch (transactionType)
                {
                    case TransactionType.AuthenticationKey:
                        url += "/api/authenticationKey/token/create";
                        break;
                    case TransactionType.ChargeWithTerminal:
                        url += "/api/transaction/card/cloudTerminal/charge";
                        break;
                    case TransactionType.ChargeWithToken:
                        url += "/api/transaction/card/token/charge";
                        break;
                    case TransactionType.Signature:
                        url += "/api/contract/cloudTerminal/getSignature";
                        break;
                    case TransactionType.TokenizeWithHost:
                        url += "/api/token/card/clearText/create";
                        break;
                    case TransactionType.TokenizeWithTerminal:
                        url += "/api/token/card/cloudTerminal/create";
                        break;
                    //here is the transaction details location
                    case TransactionType.TransactionDetails:
                        url += "/api/transaction/{TransactionID}";
                        break;
                    case TransactionType.Void:
                        url += "/api/transaction/{TransactionID}/reverse";
                        break;
                    default:
                        break;
                }

                // If the base URL is empty and no route was appended, the URL is unchanged and the
                // request stops here without calling UnsetSecurity, unlike the JSON check above.
                if (baseUrl == url)
                {
                    this.m_Response = ResponseType.Error;
                    this.m_sResponseText = "There was a problem determining the Post URL (Contract Northwind Support).";
                    return;
                }

                // Void and transaction details need the ID in the path, so an empty ID stops here
                // before any web request is built.
                if (url.Contains("{TransactionID}") && String.IsNullOrWhiteSpace(TransactionID))
                {
                    this.m_Response = ResponseType.Error;
                    this.m_sResponseText = "Transaction ID must be supplied for this request.";
                    this.Log(this.m_sResponseText);
                    return;
                }

                if (url.Contains("{TransactionID}"))
                {
                    url = url.Replace("{TransactionID}", TransactionID);
                }

                this.Log(url);

                //build out the request
                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
                // TransactionDetails is the only type sent as GET with no body; every other type
                // posts the JSON written below.
                httpWebRequest.Method = (isDebugTransactionType ? "GET" : "POST");
                httpWebRequest.ContentType = "application/json";
                httpWebRequest.Accept = "application/json";
                // Credentials go in custom headers on every call, including the GET for
                // transaction details.
                httpWebRequest.Headers.Add("Username: " + this.Required_UserId);
                httpWebRequest.Headers.Add("Password: " + this.Required_Password);
                httpWebRequest.Headers.Add("Merchant: " + this.Required_MerchantId);


                if (!isDebugTransactionType)
                {
                    //Parse the request information for JSON
                    using (StreamWriter streamWriter = new StreamWriter(httpWebRequest.GetRequestStream()))
                    {
                        streamWriter.Write(json);
                        streamWriter.Flush();
                        streamWriter.Close();
                    }
                }


                // GetResponse throws on HTTP error statuses, so Response_Json stays empty and the
                // catch below logs the error without setting m_Response.
                using (StreamReader streamReader = new StreamReader(((HttpWebResponse)httpWebRequest.GetResponse()).GetResponseStream()))
                {
                    this.Response_Json = streamReader.ReadToEnd();
                    if (!String.IsNullOrWhiteSpace(this.Response_Json))
                    {
                        this.Log(Environment.NewLine + this.Response_Json);
                    }
                    else
                    {
                        this.Log("No response JSON.");
                    }
                }

                // Each exit from this try that follows SetSecurity calls UnsetSecurity, except the
                // two URL errors above, which return without it.
                UnsetSecurity();
            }
            catch (Exception ex)
            {
                Log(ex.ToString());
                UnsetSecurity();
            }
        }

    }
}
