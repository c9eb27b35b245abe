using System;                       //for Exception
using System.IO;                    //for log file

/*
 * objects to use for making a request to
 * process a credit card or check transaction
 */
namespace Merchant
{
    public class Merchant
    {
        public string m_sResponseText;
        public CreditCard m_creditCard;
        public Checks m_checks;
        public ResponseType m_Response;
        public string m_sApprovalCode;

        /// <summary>
        /// m_AvsResult and m_CvvResponse start at 0, which names no member of their enums. They
        /// change only when a gateway response maps to a listed code.
        /// </summary>
        public AvsResultType m_AvsResult;
        public string m_sTroutD;
        public string m_sTicket;
        public CvvResultType m_CvvResponse;


        public enum AvsResultType
        {
            MatchBoth = 1,
            MatchAddr = 2,
            MatchZip = 3,
            NoMatch = 4,
            Error = 5,
            NotSupported = 6,
            Unavailable = 7,
            None = 8
        }

        /// <summary>
        /// The type of credit card processing software to use.
        /// </summary>
        /// <remarks>
        /// The PayMoverII constant signifies usage of the payment gateway api, while the PCCharge constant
        /// signifies the older PCCharge payment processing implementation.
        /// </remarks>
        public enum ChargeEngine
        {
            PayMoverII = 0,
            PCCharge = 1
        }

        public enum CvvResultType
        {
            Match = 1,
            Mismatch = 2,
            NotProcessed = 3,
            NotPresent = 4,
            NotCertified = 5,
            UnknownResponse = 6,
            Error = 7,
            None = 8
        }

        public enum ResponseType
        {
            Approved = 1,
            Declined = 2,
            Error = 3,
            Pending = 4,
            Cancelled = 5,
            Settled = 6,
        }

        public String logFolder = "";

        /// <summary>
        /// The name is fixed when the instance is built, from a two-digit year then month. An
        /// instance kept past a month end keeps appending to the earlier month's file.
        /// </summary>
        String strlogFile = "BrilaVanLog" + DateTime.Now.ToString("yyMM") + ".txt";

        public Merchant()
        {
            m_sApprovalCode = "";
            m_Response = ResponseType.Pending;
        }

        protected void Log(String msg)
        {
            // An empty or blank folder turns logging off. The folder must not be null, since Trim
            // would throw.
            if (String.IsNullOrEmpty(logFolder.Trim()))
            {
                return;
            }

            logFolder = logFolder.Trim();

            if (logFolder.Length > 0 && logFolder[logFolder.Length - 1] != '\\')
            {
                logFolder += "\\";
            }

            // create a writer and open the file
            StreamWriter tw = new StreamWriter(logFolder + strlogFile, true);

            // write a line of text to the file
            tw.WriteLine(DateTime.Now + " " + msg);

            // close the stream
            tw.Close();
        }

        /// <summary>
        /// These base versions do nothing and leave every result field as it is.
        /// </summary>
        public virtual void AchRequest()
        {
        }

        public virtual void SendSaleRequest()
        {
        }

        public virtual void ProcessResponse()
        {
        }

        public virtual Boolean WaitForResponse() // This function is used if the Charge Engine has non-blocking API.
        {
            return false;
        }
    }
}
