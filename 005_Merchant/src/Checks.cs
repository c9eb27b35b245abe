using System;

namespace Merchant
{
    /// <summary>
    /// Holds the check's routing, account and check numbers plus the account class and type sent
    /// with a check debit.
    /// </summary>
    public class Checks
    {
        public string m_CheckNumber;
        public string m_RoutingNumber;
        public string m_AccountNumber;
        public AccountClass m_AccountClass;
        public AccountType m_AccountType;
        private string m_lastError;
        /**
         * @return The most recent error message
         */
        public string LastError
        {
            get
            {
                return m_lastError;
            }
        }

        public Checks()
        {
            m_AccountClass = AccountClass.Personal;
            m_AccountType = AccountType.Checking;
        }

        /** Parses check data into m_RoutingNumber, m_AccountNumber & m_CheckNumber.
         * \param rawData Contains the check data
         * 
         * The check data must hold the routing number, the account number and the check number,
         * separated by 'T' and 'A' markers.
         * 
         * \returns true if all three numbers can be extracted from the input string, false otherwise
         */
        public bool ParseData(string rawData)
        {
            // All outputs are cleared first, so a failed parse leaves empty numbers, never values
            // from an earlier call.
            m_lastError = "";
            m_CheckNumber = m_RoutingNumber = m_AccountNumber = "";
            // Upper-casing lets lowercase 't' and 'a' act as markers too. A null rawData throws
            // here instead of returning false.
            rawData = rawData.ToUpper();
            if (rawData.Length == 0)
            {
                m_lastError = "No Data";
                return false;
            }

            if (rawData.Contains("T") == false || rawData.Contains("A") == false)
            {
                m_lastError = "Required delimiters do not exist";
                return false;
            }

            // The markers may come in any order and runs of them count as one, so the parts are
            // taken by position. For example "T123456789T5551234A1001" gives routing 123456789,
            // account 5551234 and check 1001.
            string[] checkInfo = rawData.Split(new char[] { 'T', 'A' }, StringSplitOptions.RemoveEmptyEntries);

            if (checkInfo.Length == 3)
            {
                m_RoutingNumber = checkInfo[0];
                m_AccountNumber = checkInfo[1];
                m_CheckNumber = checkInfo[2];
            }
            else
            {
                m_lastError = "No all data is present in raw data";
                return false;
            }
            return true;
        }

        public enum AccountClass  {Personal, Business};
        public enum AccountType { Savings, Checking };       
    }
}
