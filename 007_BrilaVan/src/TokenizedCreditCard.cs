/*
 * Holds the masked card details and token for one card returned from the vault. The FirstSix,
 * LastFour and Expiration setters cut longer input down to a fixed length, while the other
 * properties store values as given. Those three setters read value.Length, so assigning null to
 * them throws.
 */
using System.Linq;

namespace BrilaVan
{
    /// <summary>
    /// TokenizedCreditCard object represents the credit card returned from the vault.
    /// </summary>
    public class TokenizedCreditCard
    {
        private string firstSix;
        private string lastFour;
        private string typeOfCard;
        private string expiration;
        private string token;
        private string billingName;
        private string billingAddress;
        private string billingZip;

        public string FirstSix
        {
            get { return firstSix; }
            // Keeps only the leading six characters, so "4111111111111111" becomes "411111"; a
            // string of six or fewer characters is stored unchanged.
            set { if (value.Length > 6) { firstSix = value.Substring(0, 6); } else { firstSix = value; } }
        }
        public string LastFour
        {
            get { return lastFour; }
            // Keeps only the trailing four characters, so "4111111111111111" becomes "1111".
            set { if (value.Length > 4) { lastFour = value.Substring(value.Length - 4); } else { lastFour = value; } }
        }
        public string TypeOfCard
        {
            get { return typeOfCard; }
            set { typeOfCard = value; }
        }
        public string Expiration
        {
            get { return expiration; }
            // Keeps only the leading four characters, so "122599" becomes "1225".
            set { if (value.Length > 4) { expiration = value.Substring(0, 4); } else { expiration = value; } }
        }
        public string BillingName
        {
            get { return billingName; }
            set { billingName = value; }
        }
        public string BillingAddress
        {
            get { return billingAddress; }
            set { billingAddress = value; }
        }
        public string BillingZip
        {
            get { return billingZip; }
            set { billingZip = value; }
        }
        public string Token
        {
            get { return token; }
            set { token = value; }
        }
    }
}
