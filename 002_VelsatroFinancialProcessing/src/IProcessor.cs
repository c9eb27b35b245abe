/*
 * Declares what a caller works with on a payment processor. The inputs of a request, such as the
 * card, debit card or check, the amount and the order id, are set through properties. Request
 * methods such as SendSaleRequest, AuthOnlyRequest and AchRequest sit beside reply-typed
 * properties such as m_Response (ResponseType), m_AvsResult and m_CvvResponse.
 */
namespace Velsatro.Financial.Processing
{
    /// <summary>
    /// What a caller uses of a processor that ProcessorBase.ProcessorByType gives.
    /// </summary>
    public interface IProcessor
    {
        string m_sResponseText { get; set; }
        CreditCard m_creditCard { get; set; }
        DebitCard m_debitCard { get; set; }
        Check m_checks { get; set; }
        ResponseType m_Response { get; set; }
        string m_sApprovalCode { get; set; }
        AvsResultType m_AvsResult { get; set; }
        string m_sTroutD { get; set; }
        string m_sTicket { get; set; }
        bool Manual { get; set; }
        string customerName { get; set; }
        bool IsDebug { get; set; }
        CvvResultType m_CvvResponse { get; set; }
        bool UseMPD { get; set; }
        int OrderId { get; set; }
        string TransId { get; set; }
        decimal Amount { get; set; }
        bool cardholderPresent { get; set; }
        bool bRecurringCharge { get; set; }
        string SecurePrimaryAccountNumber { get; set; }
        string Merchant { get; set; }
        string PayerIdentifier { get; set; }
        string DeviceIpAddress { get; set; }
        string QueryString { get; set; }
        string UrlAfterHostedPage { get; set; }
        string UrlHostedPage { get; set; }
        /// <summary>
        /// logFolder and Processor are the only members with no setter, so through this interface a
        /// caller can read them but never assign them.
        /// </summary>
        string logFolder { get; }
        bool SupportsHostedPage { get; set; }
        ChargeEngine Processor { get; }

        void AchRequest();
        void SendSaleRequest();
        void SendDebitRequest(bool bRefund);
        void ProcessResponse();
        bool WaitForResponse();
        void RemoveMPDToken();
        void AuthOnlyRequest();
        void VoidTransactionRequest();
        void SetSecurity();
        void UnsetSecurity();
        bool ValidateJSON(string s);
    }
}
