/*
 * Holds one receipt layout: two identifiers and their names, a style value, and five header and
 * five trailer lines. Every field starts as an empty string in the constructor and is read back
 * through a parameterless method named after it rather than through a property.
 */
using System.Data.SqlClient;

namespace Velsatro.Financial.Processing
{
    public class receiptSetting
    {
        private string m_TID;
        private string m_MID;
        private string m_TIDName;
        private string m_MIDName;
        /// <summary>
        /// The header and trailer lines are separate numbered fields, 1 to 5 each, with one
        /// accessor per line.
        /// </summary>
        private string m_ReceiptHeader1;
        private string m_ReceiptHeader2;
        private string m_ReceiptHeader3;
        private string m_ReceiptHeader4;
        private string m_ReceiptHeader5;
        private string m_receiptStyle;
        private string m_ReceiptTrailer1;
        private string m_ReceiptTrailer2;
        private string m_ReceiptTrailer3;
        private string m_ReceiptTrailer4;
        private string m_ReceiptTrailer5;
        /// <summary>
        /// Sets all fifteen fields to "", so on a new instance every accessor returns an empty
        /// string rather than null.
        /// </summary>
        public receiptSetting()
        {
            m_TID = "";
            m_MID = "";
            m_ReceiptHeader1 = "";
            m_ReceiptHeader2 = "";
            m_ReceiptHeader3 = "";
            m_ReceiptHeader4 = "";
            m_ReceiptHeader5 = "";
            m_receiptStyle = "";
            m_TIDName = "";
            m_MIDName = "";
            m_ReceiptTrailer1 = "";
            m_ReceiptTrailer2 = "";
            m_ReceiptTrailer3 = "";
            m_ReceiptTrailer4 = "";
            m_ReceiptTrailer5 = "";
        }

        /// <summary>
        /// The accessors are methods, so callers write TID() rather than TID, and each returns its
        /// field unchanged.
        /// </summary>
        public string TID()
        {
            return m_TID;
        }
        public string MID()
        {
            return m_MID;
        }
        public string ReceiptHeader1()
        {
            return m_ReceiptHeader1;
        }
        public string ReceiptHeader2()
        {
            return m_ReceiptHeader2;
        }
        public string ReceiptHeader3()
        {
            return m_ReceiptHeader3;
        }
        public string ReceiptHeader4()
        {
            return m_ReceiptHeader4;
        }
        public string ReceiptHeader5()
        {
            return m_ReceiptHeader5;
        }
        public string ReceiptStyle()
        {
            return m_receiptStyle;
        }
        public string TIDName()
        {
            return m_TIDName;
        }
        public string MIDName()
        {
            return m_MIDName;
        }
        public string ReceiptTrailer1()
        {
            return m_ReceiptTrailer1;
        }
        public string ReceiptTrailer2()
        {
            return m_ReceiptTrailer2;
        }
        public string ReceiptTrailer3()
        {
            return m_ReceiptTrailer3;
        }
        public string ReceiptTrailer4()
        {
            return m_ReceiptTrailer4;
        }
        public string ReceiptTrailer5()
        {
            return m_ReceiptTrailer5;
        }

    }
}
