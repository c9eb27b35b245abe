namespace Velsatro.Financial.Processing
{
    /// <summary>
    /// A check for an ACH payment: the numbers, account class and type of Merchant.Checks, with the
    /// account holder's name and address, the stored payer token and the receipt text.
    /// </summary>
    public class Check : Merchant.Checks
    {
        public string m_FirstName;
        public string m_LastName;
        public string m_CompanyName;
        public string m_AddressStreet;
        public string m_AddressCity;
        public string m_AddressState;
        public string m_AddressZip;
        public string PayerIdentifierToken;
        public string ReceiptInfo;
    }

    /// <summary>
    /// The account class of a personal checking account, which is billed to a person's name rather
    /// than a company.
    /// </summary>
    public static class ACCOUNTYPE
    {
        public const AccountClass PERSONAL_CHECKING = AccountClass.Personal;
    }
}
