/*
 * Drives a file-exchange charge engine. Each request becomes a one-row XML_REQUEST table whose
 * columns come from the DTD\stnd.xdr schema, and that table is written to user1.inx in a shared
 * folder. The reply is read back from user1.oux in the same folder. The folder comes from the
 * "atomic path" setting of storage commander.ini, read once in the constructor. Calls go in order:
 * SendSaleRequest or RequestReport, then WaitForResponse to poll the folder until a reply exists,
 * then ProcessResponse to map the reply's first row onto the shared result fields of
 * ProcessorBase, with processingStatus moving through Sending, Waiting, Receiving and then Done or
 * Error.
 */
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace Velsatro.Financial.Processing
{
    public class PCCharge : ProcessorBase
    {
        /// <summary>
        /// Set true to end every polling loop in WaitForResponse early. WaitForResponse also sets
        /// it on timeout and after its final pause, and only the constructor clears it, so it is
        /// still true after any wait returns.
        /// </summary>
        public bool bStopProcessing = false;
        public Status processingStatus;

        /// <summary>
        /// Holds the outgoing request. Its XML_REQUEST table is added by each request method, and
        /// DataSet.Tables.Add throws on a second table with the same name, so one instance can send
        /// only one request.
        /// </summary>
        private DataSet dsIn;
        /// <summary>
        /// Receives the reply that ProcessResponse reads from user1.oux.
        /// </summary>
        private DataSet dsOut;
        /// <summary>
        /// Exchange folder prefixed to every file name. When it is read from the ini file it ends
        /// in a backslash, so file names can be appended directly.
        /// </summary>
        private string m_sPath;

        /// <summary>
        /// Windows ini reader, used only by the constructor to look up the exchange folder.
        /// </summary>
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);

        public String ProcessorId = "";
        public String MerchantId = "";
        /// <summary>
        /// Fixed when the instance is created, from the 12-hour clock time, so 14:05:09 gives
        /// "020509". It is sent as TICKET_NUM.
        /// </summary>
        public String Ticket = System.DateTime.Now.ToString("hhmmss");

        /// <summary>
        /// The number of each member, not its name, goes into the COMMAND column, converted with
        /// Convert.ToInt16 in SendSaleRequest.
        /// </summary>
        public enum ActionCodes : int
        {
            Sale = 1, Credit = 2, VoidSale = 3, PreAuthorization = 4, PostAuthorization = 5, VoidCredit = 6, VoidPostAuthorization = 7, ProcurementCardSale = 8,
             ProcurementCardCredit = 9, ProcurementCardPostAuthorization = 10, IncrementalHotel = 11, GratuityResturaunt = 12, SaleWithGratuity = 13, Book = 14,
             Ship = 15, VoidBook = 16, PurchasingCardShip = 17, MICR = 18, Phone = 19, DL = 20, DoubleId = 21, VoidCheck = 22, ManagerOverride = 23, BatchInquiry = 24,
             BatchSettle = 25, BatchCloseAll = 26, PrintSummary = 80, PrintTransDetail = 81, PrintAuthorizeBatch = 82, PrintSettleBatch = 83, PrintCheckReport = 84
        }

        public PCCharge()
        {
            bStopProcessing = false;

            dsIn = new DataSet("XML_FILE");
            dsOut = new DataSet();
            processingStatus = Status.Ready;
            m_creditCard = new CreditCard();

            // A missing key or file yields the empty default. That leaves m_sPath empty, so the
            // exchange files resolve against the current directory, and values longer than the
            // 255-character buffer are cut off.
            StringBuilder sReturn = new StringBuilder(255);
            GetPrivateProfileString("settings", "atomic path", "", sReturn, 255, "storage commander.ini");
            m_sPath = sReturn.ToString().Trim();

            // Adds the separator so that concatenations such as m_sPath + "user1.inx" form a path,
            // so "C:\pc" becomes "C:\pc\". An empty path stays empty.
            if (!String.IsNullOrEmpty(m_sPath) && !m_sPath.EndsWith("\\"))
            {
                m_sPath = m_sPath + "\\";
            }
        }

        /// <summary>
        /// The setter stores the value as given, without the constructor's trailing-backslash step,
        /// so the value must already end in a separator.
        /// </summary>
        public string pchargePath
        {
            get
            {
                return m_sPath;
            }

            set
            {
                m_sPath = value;
            }
        }

        /// <summary>
        /// Default sale entry point from ProcessorBase. It sends ActionCodes.Sale, which is 1.
        /// </summary>
        public override void SendSaleRequest()
        {
            SendSaleRequest(ActionCodes.Sale);
        }

        /// <summary>
        /// Runs four busy-wait stages in order, each restarting the clock: wait for user1.inx to
        /// disappear, wait while user1.pro exists, wait for user1.oux to appear, then pause about
        /// two seconds. It returns false only when the first or third stage timed out, and either
        /// timeout sets bStopProcessing so the later stages are skipped.
        /// </summary>
        public override bool WaitForResponse()
        {
            processingStatus = Status.Waiting;

            DateTime dtTime = DateTime.Now;
            TimeSpan ts;
            bool bTimedOut = false;

            while (!bStopProcessing && File.Exists(m_sPath + "user1.inx"))
            {
                ts = DateTime.Now.Subtract(dtTime);
                // TimeSpan.Minutes is the minutes component, which equals the whole minutes
                // elapsed for waits under an hour, so this trips after two minutes.
                if (ts.Minutes >= 2)
                {
                    bStopProcessing = true;
                    bTimedOut = true;
                    m_sResponseText = "Input file not picked up by pccharge(inx), transaction canceled.";
                    m_Response = ResponseType.Error;
                    // Removing the unread request keeps it from being picked up after the caller
                    // has already been told of the error.
                    try
                    {
                        File.Delete(m_sPath + "user1.inx");
                    }
                    catch (System.Exception)
                    {
                        // The request is still there for the engine to charge, so it is not
                        // reported as canceled.
                        m_sResponseText = "Input file not picked up by pccharge(inx) and could not be removed; it may still be charged.";
                    }
                }
            }

            dtTime = DateTime.Now;
            // A timeout in this stage only moves on, without marking an error, and leaves the
            // decision to the next stage.
            while (!bStopProcessing && File.Exists(m_sPath + "user1.pro"))
            {
                ts = DateTime.Now.Subtract(dtTime);
                if (ts.Minutes >= 2)
                {
                    break;
                }
            }

            dtTime = DateTime.Now;
            // If the first stage timed out, bStopProcessing is already true, so this loop and the
            // final pause are skipped.
            while (!bStopProcessing && !File.Exists(m_sPath + "user1.oux"))
            {
                ts = DateTime.Now.Subtract(dtTime);
                if (ts.Minutes >= 2)
                {
                    bStopProcessing = true;
                    bTimedOut = true;
                    m_sResponseText = "response file not recieved from pccharge (user1.oux)";
                    m_Response = ResponseType.Error;
                }
            }

            dtTime = DateTime.Now;
            // A pause of about two seconds, measured with TimeSpan.Seconds, which counts whole
            // seconds within the first minute. It ends by setting bStopProcessing, which is why
            // the flag is true after every return.
            while (!bStopProcessing)
            {
                ts = DateTime.Now.Subtract(dtTime);
                if (ts.Seconds >= 2)
                {
                    bStopProcessing = true;
                }
            }

            // The user1.pro stage never counts as a timeout. If bStopProcessing was set by the
            // caller, this returns true even when no user1.oux exists, and ProcessResponse then
            // sets Status.Error.
            return !bTimedOut;
        }

        /// <summary>
        /// Resets the result fields. If user1.oux exists, it loads the file into dsOut, deletes it
        /// and reads only row 0 of the first table. With no file, or a file that yields no tables,
        /// only processingStatus becomes Error and m_Response keeps its earlier value.
        /// </summary>
        public override void ProcessResponse()
        {
            m_sResponseText = "";
            m_sApprovalCode = "";
            m_AvsResult = AvsResultType.None;
            m_CvvResponse = CvvResultType.None;

            processingStatus = Status.Receiving;

            if (File.Exists(m_sPath + "user1.oux"))
            {
                dsOut.ReadXml(m_sPath + "user1.oux");
                // Deleting the file right after reading keeps the third stage of a later
                // WaitForResponse from finding this old reply at once.
                File.Delete(m_sPath + "user1.oux");

                // Stays Pending if the reply has no result column.
                m_Response = ResponseType.Pending;

                if (dsOut.Tables.Count > 0)
                {
                    if (dsOut.Tables[0].Columns.Contains("result"))
                    {
                        m_sResponseText = dsOut.Tables[0].Rows[0]["result"].ToString();

                        // The match is exact and case-sensitive, so any other text, for example
                        // lower-case "approved", maps to Error.
                        switch (m_sResponseText)
                        {
                            case "CAPTURED":
                            case "APPROVED":
                                m_Response = ResponseType.Approved;
                                break;
                            case "NOT CAPTURED":
                            case "NOT APPROVED":
                                m_Response = ResponseType.Declined;
                                break;
                            case "CANCELLED":
                                m_Response = ResponseType.Cancelled;
                                break;
                            default:
                                m_Response = ResponseType.Error;
                                break;
                        }
                    }

                    if (dsOut.Tables[0].Columns.Contains("auth_code"))
                    {
                        m_sApprovalCode = dsOut.Tables[0].Rows[0]["auth_code"].ToString();
                    }
                    if (dsOut.Tables[0].Columns.Contains("TROUTD"))
                    {
                        m_sTroutD = dsOut.Tables[0].Rows[0]["TROUTD"].ToString();
                    }
                    if (dsOut.Tables[0].Columns.Contains("ticket"))
                    {
                        m_sTicket = dsOut.Tables[0].Rows[0]["ticket"].ToString();
                    }

                    if (dsOut.Tables[0].Columns.Contains("avs_code"))
                    {
                        // Codes Z and 0 keep the None set at the top of the method. An unlisted
                        // code maps to Error, not None.
                        switch (dsOut.Tables[0].Rows[0]["avs_code"].ToString())
                        {
                            case "Z":
                            case "0":
                                break;
                            case "A":
                            case "B":
                                m_AvsResult = AvsResultType.MatchAddr;
                                break;
                            case "C":
                            case "N":
                                m_AvsResult = AvsResultType.NoMatch;
                                break;
                            case "E":
                                m_AvsResult = AvsResultType.Error;
                                break;
                            case "G":
                            case "I":
                            case "S":
                                m_AvsResult = AvsResultType.NotSupported;
                                break;
                            case "D":
                            case "M":
                            case "X":
                            case "Y":
                                m_AvsResult = AvsResultType.MatchBoth;
                                break;
                            case "P":
                            case "W":
                                m_AvsResult = AvsResultType.MatchZip;
                                break;
                            case "R":
                            case "U":
                                m_AvsResult = AvsResultType.Unavailable;
                                break;
                            default:
                                m_AvsResult = AvsResultType.Error;
                                break;
                        }
                    }

                    if (dsOut.Tables[0].Columns.Contains("cvv2_code"))
                    {
                        // An unlisted code, including an empty one, becomes UnknownResponse. The
                        // None set at the top survives only when the column is absent.
                        switch (dsOut.Tables[0].Rows[0]["cvv2_code"].ToString())
                        {
                            case "M":
                                m_CvvResponse = CvvResultType.Match;
                                break;
                            case "N":
                                m_CvvResponse = CvvResultType.Mismatch;
                                break;
                            case "P":
                                m_CvvResponse = CvvResultType.NotProcessed;
                                break;
                            case "S":
                                m_CvvResponse = CvvResultType.NotPresent;
                                break;
                            case "U":
                                m_CvvResponse = CvvResultType.NotCertified;
                                break;
                            default:
                                m_CvvResponse = CvvResultType.UnknownResponse;
                                break;
                        }
                    }

                    // Done is set even when result was missing or mapped to Error, so m_Response,
                    // not processingStatus, carries the outcome.
                    processingStatus = Status.Done;
                }
                else
                {
                    processingStatus = Status.Error;
                }
            }
            else
            {
                processingStatus = Status.Error;
            }
        }

        /// <summary>
        /// Builds a one-row report request holding only USER_ID and COMMAND and writes it to
        /// user1.inx. It is followed by WaitForResponse and ProcessResponse, as a sale is.
        /// </summary>
        public void RequestReport(ReportActions ra)
        {
            DataTable dtInParams = dsIn.Tables.Add("XML_REQUEST");
            // The columns come from the schema file, so every name assigned below must exist there
            // or the assignment throws.
            dtInParams.ReadXmlSchema(m_sPath + "DTD\\stnd.xdr");

            DataRow dr = dtInParams.NewRow();
            dr["USER_ID"] = "User1";
            dr["COMMAND"] = ra;

            dtInParams.Rows.Add(dr);

            processingStatus = Status.Sending;

            dsIn.WriteXml(m_sPath + "user1.inx");
        }

        /// <summary>
        /// Fills the XML_REQUEST row from the card and the ProcessorBase properties, then writes
        /// user1.inx. m_creditCard is created by the constructor and must be filled before this
        /// call.
        /// </summary>
        public void SendSaleRequest(ActionCodes ac)
        {
            DataTable dtInParams = dsIn.Tables.Add("XML_REQUEST");
            dtInParams.ReadXmlSchema(m_sPath + "DTD\\stnd.xdr");

            DataRow dr = dtInParams.NewRow();
            dr["USER_ID"] = "User1";
            dr["COMMAND"] = Convert.ToInt16(ac);
            dr["PROCESSOR_ID"] = ProcessorId;
            dr["MERCH_NUM"] = MerchantId;
            dr["ACCT_NUM"] = m_creditCard.Account;
            // Five-character dates drop the middle character, so "12/25" becomes "1225". Dates of
            // any other length are sent unchanged.
            if (m_creditCard.ExpDate.Length == 5)
            {
                dr["EXP_DATE"] = m_creditCard.ExpDate.Substring(0, 2) + m_creditCard.ExpDate.Substring(3, 2);
            }
            else
            {
                dr["EXP_DATE"] = m_creditCard.ExpDate;
            }
            // Manual true writes "0" and Manual false writes "1".
            if (Manual == true)
            {
                dr["MANUAL_FLAG"] = "0";
            }
            else
            {
                dr["MANUAL_FLAG"] = "1";
            }

            // Zero is sent as a fixed, space-padded nine-character string. Other amounts are
            // rounded to cents and not padded; decimal Math.Round rounds halves to even, so 1.005
            // becomes "1.00" and 1234.5 becomes "1234.50".
            if (Amount == decimal.Zero)
            {
                dr["TRANS_AMOUNT"] = "     0.00";
            }
            else
            {
                dr["TRANS_AMOUNT"] = Math.Round(Amount,2).ToString("#####0.00", CultureInfo.InvariantCulture);
            }
            dr["TRACK_DATA"] = m_creditCard.TrackII;
            dr["ZIP_CODE"] = m_creditCard.Zip;
            dr["STREET"] = m_creditCard.Address;
            dr["TICKET_NUM"] = Ticket;
            // Falls back to the first and last names joined by a space. With both empty, this
            // sends a single space.
            if (String.IsNullOrEmpty(m_creditCard.Name) == false)
            {
                dr["CARDHOLDER"] = m_creditCard.Name;
            }
            else
            {
                dr["CARDHOLDER"] = m_creditCard.FirstName + " " + m_creditCard.LastName;
            }
            if (bRecurringCharge == true)
            {
                dr["PERIODIC_PAYMENT_FLAG"] = "1";
            }
            else
            {
                dr["PERIODIC_PAYMENT_FLAG"] = "0";
            }
            if (cardholderPresent == true)
            {
                dr["PRESENT_FLAG"] = '1';
            }
            else
            {
                dr["PRESENT_FLAG"] = '0';
            }

            dtInParams.Rows.Add(dr);

            processingStatus = Status.Sending;

            // Writing the file hands the request over. WaitForResponse's first stage waits for
            // this file to disappear.
            dsIn.WriteXml(m_sPath + "user1.inx");
        }

    }
}
