// Stand-in for java.lang.Long: Java's parseLong.
namespace java.lang
{
    public static class JLong
    {
        /// <summary>
        /// Java's parseLong: an optional '+' or '-', then one or more decimal digits (any Unicode
        /// decimal digit, as Java accepts). No spaces. Bad input or overflow throws FormatException.
        /// </summary>
        public static long ParseLong(string s)
        {
            if (s == null || s.Length == 0)
            {
                throw Bad(s);
            }
            int i = 0;
            bool negative = false;
            if (s[0] == '-' || s[0] == '+')
            {
                negative = s[0] == '-';
                i = 1;
                if (s.Length == 1)
                {
                    throw Bad(s);
                }
            }
            // Summed as a negative number so that long.MinValue fits.
            long result = 0;
            for (; i < s.Length; i++)
            {
                if (!char.IsDigit(s[i]))
                {
                    throw Bad(s);
                }
                int digit = (int)char.GetNumericValue(s[i]);
                try
                {
                    result = checked(result * 10 - digit);
                }
                catch (System.OverflowException)
                {
                    throw Bad(s);
                }
            }
            if (negative)
            {
                return result;
            }
            if (result == long.MinValue)
            {
                throw Bad(s);
            }
            return -result;
        }

        private static System.FormatException Bad(string s)
        {
            return new System.FormatException(s == null ? "null" : "For input string: \"" + s + "\"");
        }
    }
}
