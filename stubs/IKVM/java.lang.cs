// Stand-in for the IKVM runtime's java.lang classes (IKVM.OpenJDK.Core): only the members that
// com.elterel's THPCrypt calls. Strings are encoded as UTF-8, the Java default charset here.
// Errors are thrown as java.lang.Exception with the message Java gives.
using System.Text;

namespace java.lang
{
    public class Object
    {
    }

    public class Exception : System.Exception
    {
        private readonly string message;

        public Exception(string message) : base(message)
        {
            this.message = message;
        }

        public string getMessage()
        {
            return message;
        }
    }

    public static class Integer
    {
        public static string toHexString(int i)
        {
            return ((uint) i).ToString("x");
        }

        /// <summary>
        /// Java throws NumberFormatException and refuses a radix outside 2 to 36; this stub throws
        /// plain Exception and checks the radix only against each digit.
        /// </summary>
        public static int parseInt(string s, int radix)
        {
            if (s == null)
                throw new Exception("null");
            bool negative = s.StartsWith("-");
            int start = negative || s.StartsWith("+") ? 1 : 0;
            long value = 0;
            for (int i = start; i < s.Length; i++)
            {
                int digit = "0123456789abcdefghijklmnopqrstuvwxyz".IndexOf(char.ToLowerInvariant(s[i]));
                if (digit < 0 || digit >= radix || (value = value * radix + digit) > int.MaxValue + (negative ? 1L : 0L))
                    throw new Exception("For input string: \"" + s + "\"");
            }
            if (start == s.Length)
                throw new Exception("For input string: \"" + s + "\"");
            return (int) (negative ? -value : value);
        }
    }

    public static class String
    {
        // A null string is Java's NullPointerException, which has no message.
        public static byte[] instancehelper_getBytes(string s)
        {
            if (s == null)
                throw new Exception(null);
            return Encoding.UTF8.GetBytes(s);
        }

        public static string newhelper(byte[] bytes)
        {
            return Encoding.UTF8.GetString(bytes);
        }
    }

    public class StringBuilder
    {
        private readonly System.Text.StringBuilder builder;

        /// <summary>
        /// A null string gives an empty builder here, where Java throws NullPointerException.
        /// </summary>
        public StringBuilder(string str)
        {
            builder = new System.Text.StringBuilder(str);
        }

        public StringBuilder append(string str)
        {
            builder.Append(str ?? "null");
            return this;
        }

        public string toString()
        {
            return builder.ToString();
        }
    }
}
