/*
 * Newtonsoft.Json maps each class field by field through its JsonProperty names, so a C# property
 * can be renamed without changing the wire format. Request classes only carry data to be
 * serialized. Response classes add a static FromJson and share nested types: IssuerResponseDetails
 * and a ResponseDetail list appear in both charge responses and the reversal response, and
 * Information sits inside ClearTextCardData. Every bool, whole number and decimal is nullable, so
 * a field the JSON leaves out reads as null rather than false or zero. A charge by
 * CardTokenChargeRequest names a stored token, while TerminalChargeRequest has no card or token
 * field at all.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Velsatro.Financial.Processing.FullsteamPayJson
{
    /// <summary>
    /// The JSON bodies of the FullsteamPay REST API that FullsteamPay sends and reads. Property
    /// names are the API's camelCase names; each response reads itself with FromJson, which gives
    /// null for an empty body.
    /// </summary>
    public class ClearTextCardTokenRequest
    {
        /// <summary>
        /// Left null, the serializer settings decide whether the field is written as null or
        /// omitted; false is always sent as an explicit false.
        /// </summary>
        [JsonProperty("performAccountVerification")]
        public bool? PerformAccountVerification { get; set; }

        /// <summary>
        /// Sent as a bare number; no names for its values are defined here, so callers pass the
        /// API's code directly.
        /// </summary>
        [JsonProperty("cardEntryContext")]
        public long? CardEntryContext { get; set; }

        [JsonProperty("clearTextCardData")]
        public ClearTextCardData ClearTextCardData { get; set; }
    }

    public class ClearTextCardData
    {
        [JsonProperty("cardNumber")]
        public string CardNumber { get; set; }

        /// <summary>
        /// Month and year are separate numbers rather than one expiration string, so a card's
        /// expiration must be split before it is set here.
        /// </summary>
        [JsonProperty("expirationMonth")]
        public long? ExpirationMonth { get; set; }

        [JsonProperty("expirationYear")]
        public long? ExpirationYear { get; set; }

        [JsonProperty("billingInformation")]
        public Information BillingInformation { get; set; }
    }

    /// <summary>
    /// Every field is an optional string, and none is checked or trimmed before it is sent.
    /// </summary>
    public class Information
    {
        [JsonProperty("address1")]
        public string Address1 { get; set; }

        [JsonProperty("address2")]
        public string Address2 { get; set; }

        [JsonProperty("businessName")]
        public string BusinessName { get; set; }

        [JsonProperty("nameOnAccount")]
        public string NameOnAccount { get; set; }

        [JsonProperty("city")]
        public string City { get; set; }

        [JsonProperty("state")]
        public string State { get; set; }

        [JsonProperty("zip")]
        public string Zip { get; set; }

        [JsonProperty("country")]
        public string Country { get; set; }

        [JsonProperty("email")]
        public string Email { get; set; }

        [JsonProperty("firstName")]
        public string FirstName { get; set; }

        [JsonProperty("lastName")]
        public string LastName { get; set; }
    }

    public class ClearTextCardTokenResponse
    {
        /// <summary>
        /// Null when the body has no isSuccessful, so a success test should compare with true
        /// rather than read the value as a plain bool.
        /// </summary>
        [JsonProperty("isSuccessful")]
        public bool? IsSuccessful { get; set; }

        [JsonProperty("token")]
        public string Token { get; set; }

        /// <summary>
        /// JsonConvert throws on a null string and on malformed JSON. Under Newtonsoft's default
        /// settings, fields in the body that this class lacks are ignored.
        /// </summary>
        public static ClearTextCardTokenResponse FromJson(string json)
        {
            return JsonConvert.DeserializeObject<ClearTextCardTokenResponse>(json);
        }
    }

    public class CardTokenChargeRequest
    {
        [JsonProperty("allowPartialAuthorization")]
        public bool? AllowPartialAuthorization { get; set; }

        /// <summary>
        /// A decimal keeps the amount exact, so 19.99 is serialized as 19.99 and not as a binary
        /// approximation.
        /// </summary>
        [JsonProperty("totalAmount")]
        public decimal? TotalAmount { get; set; }

        [JsonProperty("cardEntryContext")]
        public long? CardEntryContext { get; set; }

        [JsonProperty("token")]
        public string Token { get; set; }

        /// <summary>
        /// The caller supplies this value; nothing here generates or checks it.
        /// </summary>
        [JsonProperty("requestId")]
        public string RequestId { get; set; }

        [JsonProperty("disableDuplicateDetection")]
        public bool? DisableDuplicateDetection { get; set; }
    }

    public class CardTokenChargeResponse
    {
        [JsonProperty("isSuccessful")]
        public bool? IsSuccessful { get; set; }

        [JsonProperty("transactionId")]
        public long? TransactionId { get; set; }

        [JsonProperty("issuerResponseDetails")]
        public IssuerResponseDetails IssuerResponseDetails { get; set; }

        /// <summary>
        /// Null when the body has no responseDetails, so callers must check for null before they
        /// iterate the messages.
        /// </summary>
        [JsonProperty("responseDetails")]
        public List<ResponseDetail> ResponseDetails { get; set; }

        public static CardTokenChargeResponse FromJson(string json)
        {
            return JsonConvert.DeserializeObject<CardTokenChargeResponse>(json);
        }
    }

    /// <summary>
    /// Has no token or card data, unlike CardTokenChargeRequest; only the amount and flags are
    /// sent.
    /// </summary>
    public class TerminalChargeRequest
    {
        [JsonProperty("allowPartialAuthorization")]
        public bool? AllowPartialAuthorization { get; set; }

        [JsonProperty("totalAmount")]
        public decimal? TotalAmount { get; set; }

        [JsonProperty("cardEntryContext")]
        public long? CardEntryContext { get; set; }

        [JsonProperty("requestId")]
        public string RequestId { get; set; }

        [JsonProperty("disableDuplicateDetection")]
        public bool? DisableDuplicateDetection { get; set; }
    }

    public class TerminalChargeResponse
    {
        [JsonProperty("isSuccessful")]
        public bool? IsSuccessful { get; set; }

        [JsonProperty("transactionId")]
        public long? TransactionId { get; set; }

        [JsonProperty("issuerResponseDetails")]
        public IssuerResponseDetails IssuerResponseDetails { get; set; }

        /// <summary>
        /// Only the terminal response carries account and EMV details; the card-token response has
        /// neither.
        /// </summary>
        [JsonProperty("accountDetails")]
        public AccountDetails AccountDetails { get; set; }

        [JsonProperty("emvDetails")]
        public EmvDetails EmvDetails { get; set; }

        [JsonProperty("responseDetails")]
        public List<ResponseDetail> ResponseDetails { get; set; }

        public static TerminalChargeResponse FromJson(string json)
        {
            return JsonConvert.DeserializeObject<TerminalChargeResponse>(json);
        }
    }

    public class IssuerResponseDetails
    {
        [JsonProperty("issuerResponseCode")]
        public string IssuerResponseCode { get; set; }

        [JsonProperty("avsResponseCode")]
        public string AvsResponseCode { get; set; }

        [JsonProperty("avsResponseDescription")]
        public string AvsResponseDescription { get; set; }

        [JsonProperty("cvvResponseCode")]
        public string CvvResponseCode { get; set; }

        [JsonProperty("cvvResponseDescription")]
        public string CvvResponseDescription { get; set; }
    }

    public class AccountDetails
    {
        /// <summary>
        /// Card digits are kept as strings, so leading zeros in the BIN or the last four survive
        /// deserialization.
        /// </summary>
        [JsonProperty("cardBin")]
        public string CardBin { get; set; }

        [JsonProperty("expirationMonth")]
        public long? ExpirationMonth { get; set; }

        [JsonProperty("expirationYear")]
        public long? ExpirationYear { get; set; }

        [JsonProperty("paymentAccountLast4")]
        public string PaymentAccountLast4 { get; set; }

        /// <summary>
        /// A bare number whose values this file does not name.
        /// </summary>
        [JsonProperty("paymentMethod")]
        public long? PaymentMethod { get; set; }
    }

    public class EmvDetails
    {
        [JsonProperty("emvApplicationIdentifier")]
        public string EmvApplicationIdentifier { get; set; }

        [JsonProperty("emvApplicationName")]
        public string EmvApplicationName { get; set; }

        [JsonProperty("emvCryptogramType")]
        public string EmvCryptogramType { get; set; }

        [JsonProperty("emvCryptogramValue")]
        public string EmvCryptogramValue { get; set; }

        [JsonProperty("emvVerificationType")]
        public string EmvVerificationType { get; set; }
    }

    public class ResponseDetail
    {
        [JsonProperty("message")]
        public string Message { get; set; }
    }

    public class ReverseTransactionRequest
    {
        /// <summary>
        /// Sent as a bare number; this file defines no names for its values.
        /// </summary>
        [JsonProperty("reversalIntent")]
        public long? ReversalIntent { get; set; }

        [JsonProperty("requestId")]
        public string RequestId { get; set; }

        /// <summary>
        /// A nullable decimal, so an unset amount stays distinct from a reversal of zero.
        /// </summary>
        [JsonProperty("totalAmountToReverse")]
        public decimal? TotalAmountToReverse { get; set; }
    }

    public class ReverseTransactionResponse
    {
        [JsonProperty("isSuccessful")]
        public bool? IsSuccessful { get; set; }

        [JsonProperty("issuerResponseDetails")]
        public IssuerResponseDetails IssuerResponseDetails { get; set; }

        [JsonProperty("responseDetails")]
        public List<ResponseDetail> ResponseDetails { get; set; }

        public static ReverseTransactionResponse FromJson(string json)
        {
            return JsonConvert.DeserializeObject<ReverseTransactionResponse>(json);
        }
    }

    public class PostContractForSignatureWithTerminalRequest
    {
        [JsonProperty("terminalId")]
        public long? TerminalId { get; set; }

        [JsonProperty("contract")]
        public PostContractForSignatureWithTerminalRequestContract Contract { get; set; }
    }

    /// <summary>
    /// Has no members, so an instance serializes as an empty JSON object, while a null Contract
    /// goes out as null or is omitted, depending on the settings.
    /// </summary>
    public class PostContractForSignatureWithTerminalRequestContract
    {
    }

    public class PostContractForSignatureWithTerminalResponse
    {
        [JsonProperty("isSuccessful")]
        public bool? IsSuccessful { get; set; }

        /// <summary>
        /// Kept apart from IsSuccessful: a call can report success while this flag is false or
        /// null.
        /// </summary>
        [JsonProperty("signatureGathered")]
        public bool? SignatureGathered { get; set; }

        /// <summary>
        /// Kept as the string the API returns; it is not decoded or checked here.
        /// </summary>
        [JsonProperty("signatureImageData")]
        public string SignatureImageData { get; set; }

        /// <summary>
        /// Carries messages on any outcome and is null when the body leaves it out.
        /// </summary>
        [JsonProperty("responseDetails")]
        public List<ResponseDetail> ResponseDetails { get; set; }

        public static PostContractForSignatureWithTerminalResponse FromJson(string json)
        {
            return JsonConvert.DeserializeObject<PostContractForSignatureWithTerminalResponse>(json);
        }
    }
}
