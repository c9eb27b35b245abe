using System;
using System.Collections.Specialized;
using System.Globalization;
using com.elterel;

namespace Velsatro.Financial.Processing
{
    /// <summary>
    /// A hosted-page processor: a sale is a manifest of the merchant, amount and order, encrypted
    /// with THPCrypt and carried in the address of the payment page; the page returns its result as
    /// a query string, which ProcessResponse reads.
    /// </summary>
    public class Elterel : ProcessorBase
    {
        private string PageAddress = string.Empty;
        private string HostPassword = string.Empty;
        private string DomainKey = string.Empty;

        public Elterel()
        {
            SupportsHostedPage = true;
        }

        public void SetAuthenticationData(string PageAddress, string MerchantId, string HostPassword, string DomainKey)
        {
            this.PageAddress = PageAddress;
            Merchant = MerchantId;
            this.HostPassword = HostPassword;
            this.DomainKey = DomainKey;
        }

        /// <summary>
        /// Sets UrlHostedPage to the payment page with the encrypted manifest; on a key that
        /// THPCrypt refuses, the result is an error and there is no page.
        /// </summary>
        public override void SendSaleRequest()
        {
            try
            {
                string manifest = THPCrypt.encryptManifest(Merchant, HostPassword, Amount.ToString("0.00", CultureInfo.InvariantCulture), OrderId.ToString(), DomainKey);
                UrlHostedPage = PageAddress + "?m=" + Renvitix.HttpUtility.UrlEncode(Merchant) + "&x=" + manifest;
                if (!string.IsNullOrWhiteSpace(UrlAfterHostedPage))
                {
                    UrlHostedPage += "&r=" + Renvitix.HttpUtility.UrlEncode(UrlAfterHostedPage);
                }
            }
            catch (Exception ex)
            {
                UrlHostedPage = string.Empty;
                m_Response = ResponseType.Error;
                m_sResponseText = ex.Message;
                Log(ex.ToString());
            }
        }

        /// <summary>
        /// Reads Status (Approved, else declined), Approval, Details and Order from QueryString.
        /// </summary>
        public override void ProcessResponse()
        {
            if (string.IsNullOrEmpty(QueryString))
            {
                return;
            }
            Log("QueryString: " + QueryString);
            NameValueCollection values = System.Web.HttpUtility.ParseQueryString(QueryString.TrimStart('?'));
            m_Response = values["Status"] == "Approved" ? ResponseType.Approved : ResponseType.Declined;
            m_sApprovalCode = values["Approval"] ?? string.Empty;
            m_sResponseText = values["Details"] ?? string.Empty;
            int order;
            if (int.TryParse(values["Order"], out order))
            {
                OrderId = order;
            }
        }
    }
}
