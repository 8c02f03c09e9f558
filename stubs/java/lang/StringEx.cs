// Stand-in for the framework's StringEx: Java String instance methods as statics.
using System.Text;

namespace java.lang
{
    public static class StringEx
    {
        private static Encoding sjis_;

        public static int Length(string s)
        {
            return s.Length;
        }

        public static char CharAt(string s, int index)
        {
            return s[index];
        }

        /// <summary>Java's substring(begin): from begin to the end.</summary>
        public static string SubstringJ(string s, int begin)
        {
            return s.Substring(begin);
        }

        /// <summary>Java's substring(begin, end): end is exclusive.</summary>
        public static string SubstringJ(string s, int begin, int end)
        {
            return s.Substring(begin, end - begin);
        }

        /// <summary>
        /// The string in Shift_JIS, the handset's default charset: half-width characters are one
        /// byte and full-width ones two, which the callers use as a width (6 px per byte).
        /// </summary>
        public static byte[] GetBytes(string s)
        {
            if (sjis_ == null)
            {
                Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
                sjis_ = Encoding.GetEncoding("shift_jis");
            }
            return sjis_.GetBytes(s);
        }
    }
}
