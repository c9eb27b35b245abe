/*
 * Holds one payment card's data and derives account, name and expiry from raw magnetic-stripe
 * text. A caller sets RawData and calls SplitRawIntoTracks to cut it at '?' into TrackI and
 * TrackII, then calls ParseTrackI and/or ParseTrackII. Both parsers write Account and ExpDate, so
 * whichever runs last wins. CardValid and CardType only read Account, so they need it filled
 * first, either by a parse or directly.
 */
using System;

namespace Merchant 
{
    public class CreditCard 
    {
        public string Account;
        public string ExpDate;
        public string RawData;
        public string TrackI;
        public string TrackII;
        public string First;
        public string Last;
        public string Address;
        public string Zip;
        public string cvv2;
        public string Name;

        /// <summary>
        /// Because fields start empty, SplitRawIntoTracks and ParseTrackII can run on a fresh
        /// object without a null reference; ParseTrackII then leaves Account and ExpDate empty.
        /// </summary>
        public CreditCard()
        {
            Account = "";
            ExpDate = "";
            RawData = "";
            TrackI = "";
            TrackII = "";
            First = "";
            Last = "";
            Address = "";
            Zip = "";
            cvv2 = "";
            Name = "";
        }

        public void SplitRawIntoTracks()
        {
            // Text after a second '?' is ignored. With no '?' the whole of RawData becomes TrackI,
            // and TrackII keeps its previous value.
            string[] tracks = RawData.Split(new char[] { '?' });
            if (tracks.Length > 0)
            {
                TrackI = tracks[0];
            }
            if (tracks.Length > 1)
            {
                TrackII = tracks[1];
            }
        }

        /// <summary>
        /// Expects "%B&lt;account&gt;^LAST/FIRST^YYMM...". The first two characters of the first
        /// field are dropped and the name needs a '/'; any other missing part throws. The expiry is
        /// read only from a third field of at least four characters.
        /// </summary>
        public void ParseTrackI()
        {
            string[] fields = TrackI.Split(new char[] { '^' });

            Account = fields[0].Substring(2);

            string[] names = fields[1].Split(new char[] { '/' });

            Last = names[0];

            First = names[1].TrimStart();

            // Name puts the first name before the last, so "LAST/FIRST" gives "FIRST LAST".
            Name = First + " " + Last;

            if (fields.Length > 2 && fields[2].Length > 3)
            {
                // Swaps the field's leading YYMM into MMYY, so "2512..." gives "1225", the order
                // SendSaleRequest reads as month then year.
                ExpDate = fields[2].Substring(2, 2) + fields[2].Substring(0, 2);
            }
        }

        public void ParseTrackII()
        {
            // The part before '=' loses its first character to become Account, so "x4111=2512"
            // yields Account "4111" and ExpDate "1225".
            string[] fields = TrackII.Split(new char[] { '=' });

            if (fields[0].Length > 0)
            {
                // An empty first field (TrackII empty or starting with '=') leaves Account at its
                // earlier value, such as one set by ParseTrackI.
                Account = fields[0].Substring(1);
            }

            if (fields.Length > 1 && fields[1].Length > 3)
            {
                ExpDate = fields[1].Substring(2, 2) + fields[1].Substring(0, 2);
            }
        }

        public bool CardValid()
        {
            bool returnValue = false;

            int[] digits = new int[16];

            int pos = Account.Length;

            int cardChkSum = 0;

            if (pos > 16)
            {
                return returnValue;
            }
            if (pos < 13)
            {
                return returnValue;
            }
            // Walks from the rightmost digit, adding it as is, then steps one left and doubles
            // that digit; a two-digit product adds as 1 plus its units (14 gives 5). The break
            // ends odd lengths. For "4111111111111111", eight undoubled 1s (8), seven doubled 1s
            // (14) and the doubled 4 (8) sum to 30, which passes.
            for (int index = pos - 1; index >= 0; index--)
            {
                // Subtracting 48, the character code of '0', turns a digit character into its
                // value.
                digits[index] = (Convert.ToChar(Account.Substring(index, 1))) - 48;
                if (digits[index] > 9)
                {
                    cardChkSum += 1 + (digits[index] - 10);
                }
                else
                {
                    cardChkSum += digits[index];
                }
                index -= 1;
                if (index < 0)
                {
                    break;
                }
                digits[index] = ((Convert.ToChar(Account.Substring(index, 1))) - 48) * 2;
                if (digits[index] > 9)
                {
                    cardChkSum += 1 + (digits[index] - 10);
                }
                else
                {
                    cardChkSum += digits[index];
                }
            }
            if ((cardChkSum % 10) == 0)
            {
                returnValue = true;
            }
            return returnValue;
        }


        /// <summary>
        /// Picks a brand from the leading digits and returns "Unknown" for four or fewer characters
        /// or for any unmatched prefix. Cases "3" and "5" parse the prefix with Convert.ToInt16.
        /// </summary>
        public string CardType()
        {
            string returnValue;

            returnValue = "Unknown";

            if (Account.Length <= 4)
            {

                returnValue = "Unknown";
                return returnValue;

            }

            switch (Account.Substring(0, 1))
            {
                case "1":
                    {

                        if ((Account.Substring(0, 4) == "1800") || (Account.Substring(0, 4) == "2131"))
                        {
                            returnValue = "JCB";
                        }
                        break;
                    }

                case "2":
                    {
                        if ((Account.Substring(0, 4) == "2014") || (Account.Substring(0, 4) == "2149"))
                        {
                            returnValue = "enRoute";
                        }
                        break;
                    }

                case "3":
                    {

                        // 34 or 37 is American Express, 300 to 305, 36 or 38 is Diners/Carte Blanche,
                        // and any other number starting with 3 is JCB. A non-digit in the prefix
                        // makes Convert.ToInt16 throw.
                        if (Account.Substring(0, 2) == "34" || Account.Substring(0, 2) == "37")
                        {

                            returnValue = "American Express";

                        }
                        else if ((Convert.ToInt16(Account.Substring(0, 3)) > 299 && Convert.ToInt16(Account.Substring(0, 3)) < 306) || (Account.Substring(0, 2) == "36" || Account.Substring(0, 2) == "38"))
                        {

                            returnValue = "Diners/Carte Blanche";

                        }
                        else
                        {

                            returnValue = "JCB";

                        }
                        break;
                    }

                case "4":
                    {

                        returnValue = "Visa";
                        break;
                    }

                case "5":
                    {

                        // Only two-digit prefixes 51 through 55 count; "50" or "56" stay
                        // "Unknown", and a non-digit second character makes Convert.ToInt16 throw.
                        if ((Convert.ToInt16(Account.Substring(0, 2)) > 50) && (Convert.ToInt16(Account.Substring(0, 2)) < 56))
                        {

                            returnValue = "MasterCard";

                        }
                        break;
                    }

                case "6":
                    {

                        if (Account.Substring(0, 4) == "6011")
                        {

                            returnValue = "Discover";

                        }
                        break;
                    }
            }

            return returnValue;
        }
    }
}
