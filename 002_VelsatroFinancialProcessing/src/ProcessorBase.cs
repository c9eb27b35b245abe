/*
 * Common base for the payment processor classes. It holds, as properties, the request inputs and
 * the result fields that every processor shares, and it supplies do-nothing defaults for the
 * request, wait and response methods that subclasses override. ProcessorByType creates the
 * matching subclass for a ChargeEngine value. A caller sets the inputs, calls a request method,
 * then WaitForResponse and ProcessResponse, and reads m_Response, m_sResponseText and the other
 * result properties. It also provides file logging under the common application data folder and a
 * JSON check.
 */
using System;
using System.Net;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Velsatro.Financial.Processing
{
    public class ProcessorBase : IProcessor
    {
        /// <summary>
        /// File name appended to logFolder by Log and GetLogPath.
        /// </summary>
        private string strlogFile = "FinancialProcessing.log";

        /// <summary>
        /// Every processor construction makes TLS 1.2 the only protocol in ServicePointManager.
        /// That setting is shared by the whole process, so construction undoes any earlier
        /// UnsetSecurity.
        /// </summary>
        public ProcessorBase()
        {
            m_sApprovalCode = "";
            m_Response = ResponseType.Pending;
            SetSecurity();
        }

        public string m_sResponseText { get; set; }
        public CreditCard m_creditCard { get; set; }
        public DebitCard m_debitCard { get; set; }
        public Check m_checks { get; set; }
        /// <summary>
        /// These are virtual so a subclass can replace them, and TrustCommerce overrides several
        /// with its own auto-properties or backing fields.
        /// </summary>
        public virtual ResponseType m_Response { get; set; }
        public virtual string m_sApprovalCode { get; set; }
        public virtual AvsResultType m_AvsResult { get; set; }
        public virtual string m_sTroutD { get; set; }
        public virtual string m_sTicket { get; set; }
        public virtual bool Manual { get; set; }
        public virtual string customerName { get; set; }
        public virtual bool IsDebug { get; set; }      
        public virtual CvvResultType m_CvvResponse { get; set; }
        public virtual bool UseMPD { get; set; }
   
        public virtual int OrderId { get; set; }
        public virtual string TransId { get; set; }
        public virtual decimal Amount { get; set; }
        public virtual bool cardholderPresent { get; set; }
        public virtual bool bRecurringCharge { get; set; }

        public virtual string SecurePrimaryAccountNumber { get; set; }

        #region NetworkMerchant
        public virtual string Merchant { get; set; }
        public virtual string PayerIdentifier { get; set; }
        public virtual string DeviceIpAddress { get; set; }
        public virtual string QueryString { get; set; }
        public virtual string UrlAfterHostedPage { get; set; }
        public virtual string UrlHostedPage { get; set; }
        #endregion

        /// <summary>
        /// Computed on every read as the common application data folder plus "\sc_cache\". The
        /// trailing separator lets strlogFile be appended directly.
        /// </summary>
        public virtual string logFolder { get { return System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData).Trim() + "\\sc_cache\\"; } }
        public virtual bool SupportsHostedPage { get; set; }

        public virtual ChargeEngine Processor
        {
            get { return ChargeEngine.Unknown;}
        }

        /// <summary>
        /// Picks a processor for a ChargeEngine value. Any unlisted value gets a plain
        /// ProcessorBase, whose request methods do nothing, whose WaitForResponse returns false and
        /// whose Processor is Unknown.
        /// </summary>
        public static IProcessor ProcessorByType(ChargeEngine engine)
        {
            switch (engine)
            {
                case ChargeEngine.PayMoverII:
                    return new PayMoverII();
                case ChargeEngine.TrustCommerce:
                    return new TrustCommerce();
                case ChargeEngine.PCCharge:
                    return new PCCharge();
                case ChargeEngine.Cayan:
                    return new Cayan();
                case ChargeEngine.Elterel:
                    return new Elterel();                  
                case ChargeEngine.OpenEdge:
                    return new OpenEdge();

                case ChargeEngine.FirstAmerican:
                    return new FirstAmerican();
                case ChargeEngine.FullsteamPay:
                    return new FullsteamPay();

                default:
                  return new ProcessorBase();                   
            }
        }

        /// <summary>
        /// Returns the full log file path, creating the folder if needed. It returns an empty
        /// string if the folder cannot be made or any step throws.
        /// </summary>
        private string GetLogPath()
        {
            try
            {
                if (!Directory.Exists(logFolder))
                {
                    System.IO.Directory.CreateDirectory(logFolder);
                }
                if (Directory.Exists(logFolder))
                {
                    return logFolder + strlogFile;

                }
                else
                {
                    return string.Empty;
                }
            }
            catch (Exception)
            {                
                return string.Empty;
            }

        }

        /// <summary>
        /// Appends one line, prefixed with the local date and time, opening and closing the file on
        /// each call. Every exception is swallowed, so a logging failure never stops a transaction.
        /// </summary>
        protected void Log(string msg)
        {
            try
            {
                if (!Directory.Exists(logFolder))
                {
                    System.IO.Directory.CreateDirectory(logFolder);
                }
                if (Directory.Exists(logFolder))
                {
                    using (StreamWriter s = new StreamWriter(logFolder + strlogFile, true))
                    {
                        s.WriteLine(DateTime.Now + " " + msg);
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// This method and the ones below are empty hooks that a subclass overrides for the
        /// operations its processor supports.
        /// </summary>
        public virtual void AchRequest()
        {

        }
        
        public virtual void SendSaleRequest()
        {

        }

        public virtual void SendDebitRequest(bool bRefund)
        {

        }

        public virtual void ProcessResponse()
        {

        }

        /// <summary>
        /// False tells the caller that the base class produces no response.
        /// </summary>
        public virtual bool WaitForResponse()
        {
            return false;
        }

        public virtual void RemoveMPDToken()
        {
           
        }

        public virtual void AuthOnlyRequest()
        {
           
        }

        public virtual void VoidTransactionRequest()
        {
          
        }

        public void SetSecurity()
        {
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
        }

        /// <summary>
        /// Widens the process-wide protocol set to TLS 1.0, 1.1 and 1.2. The next processor
        /// constructor narrows it back to 1.2 only.
        /// </summary>
        public void UnsetSecurity()
        {
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
        }

        #region Helper
        /// <summary>
        /// Returns true when the string parses as any JSON token. On any parse failure it logs the
        /// exception text and returns false, so the caller never sees the exception.
        /// </summary>
        public bool ValidateJSON(string s)
        {

            try
            {
                JToken.Parse(s);
                return true;
            }

            catch (JsonReaderException jex)
            {
                Log(jex.ToString());
                return false;
            }
            catch (Exception ex) //some other exception
            {
                Log(ex.ToString());
                return false;
            }

        }
        #endregion
    }
}
