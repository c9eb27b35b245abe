// Stand-in helper: the card and bank account checks that the gateway stand-ins (and the TCLink
// stand-in) share.
using System;
using System.Linq;

namespace Gateways
{
    static class Cards
    {
        // The Luhn check of a card number of 12 to 19 digits.
        public static bool Luhn(string number)
        {
            if (number == null || number.Length < 12 || number.Length > 19 || !number.All(char.IsDigit))
            {
                return false;
            }
            int sum = 0;
            for (int i = 0; i < number.Length; i++)
            {
                int d = number[number.Length - 1 - i] - '0';
                sum += i % 2 == 1 ? (d * 2 > 9 ? d * 2 - 9 : d * 2) : d;
            }
            return sum % 10 == 0;
        }

        // A card is good through the last day of its expiry month; a two-digit year is 20YY.
        public static bool Expired(int month, int year)
        {
            return new DateTime(year < 100 ? 2000 + year : year, month, 1).AddMonths(1) <= DateTime.Today;
        }

        // An ABA routing number: nine digits whose weighted sum (3, 7, 1) is a multiple of 10.
        public static bool RoutingValid(string routing)
        {
            int[] weights = { 3, 7, 1, 3, 7, 1, 3, 7, 1 };
            return routing != null && routing.Length == 9 && routing.All(char.IsDigit)
                && routing.Select((c, i) => (c - '0') * weights[i]).Sum() % 10 == 0;
        }

        // MMYY; a date that can't be read counts as expired.
        public static bool Expired(string mmyy)
        {
            int month, year;
            return mmyy == null || mmyy.Length != 4 || !int.TryParse(mmyy.Substring(0, 2), out month)
                || !int.TryParse(mmyy.Substring(2), out year) || month < 1 || month > 12 || Expired(month, year);
        }
    }
}
