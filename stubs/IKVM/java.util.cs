// Stand-in for the IKVM runtime's java.util.Calendar: only the members that com.elterel's
// THPCrypt calls, on the local time when the instance is made (MONTH counts from 0, as in Java).
using System;

namespace java.util
{
    public class Calendar
    {
        public const int YEAR = 1;
        public const int MONTH = 2;
        public const int DAY_OF_MONTH = 5;

        private readonly DateTime time = DateTime.Now;

        public static Calendar getInstance()
        {
            return new Calendar();
        }

        public int get(int field)
        {
            switch (field)
            {
                case YEAR:
                    return time.Year;
                case MONTH:
                    return time.Month - 1;
                case DAY_OF_MONTH:
                    return time.Day;
                default:
                    throw new NotSupportedException("Calendar field " + field);
            }
        }
    }
}
