// Stand-in for the framework's StringUtil (kairo.unity.util): splitting, placeholder filling and
// padding of the game's texts.
using System.Text;

namespace kairo.unity.util
{
    public static class StringUtil
    {
        /// <summary>Splits at every separator and keeps empty pieces: "a\t\tb" gives "a", "", "b".</summary>
        public static string[] Split(string text, string separator)
        {
            return text.Split(separator);
        }

        /// <summary>
        /// The one caller (SubForm.MakeEvent) passes false for all three flags, which is the plain
        /// split above; the stand-in does nothing else with them.
        /// </summary>
        public static string[] Split(string text, string separator, bool flag1, bool flag2, bool flag3)
        {
            return Split(text, separator);
        }

        /// <summary>
        /// Fills the placeholders &lt;0&gt;, &lt;1&gt;... of text from the tab-separated args, in
        /// one pass: Replace("&lt;0&gt;の&lt;1&gt;", "A\tB") is "AのB". A placeholder with no
        /// matching arg and other tags such as &lt;br&gt; stay as they are; null args leave the
        /// text unchanged.
        /// </summary>
        public static string Replace(string text, string args)
        {
            if (text == null || args == null)
            {
                return text;
            }
            string[] values = Split(args, "\t");
            StringBuilder sb = new StringBuilder();
            int i = 0;
            while (i < text.Length)
            {
                if (text[i] == '<')
                {
                    int close = text.IndexOf('>', i + 1);
                    int n;
                    if (close > i + 1 && IsDigits(text, i + 1, close)
                        && int.TryParse(text.Substring(i + 1, close - i - 1), out n) && n < values.Length)
                    {
                        sb.Append(values[n]);
                        i = close + 1;
                        continue;
                    }
                }
                sb.Append(text[i]);
                i++;
            }
            return sb.ToString();
        }

        /// <summary>Replaces every occurrence of from with to.</summary>
        public static string Replace(string text, string from, string to)
        {
            return text.Replace(from, to);
        }

        /// <summary>Pads text on the left with pad up to width characters: ("7", 2, '0') is "07".</summary>
        public static string FormatString(string text, int width, char pad)
        {
            return text.PadLeft(width, pad);
        }

        /// <summary>The one caller (TitleForm) passes false; the result is the same as above.</summary>
        public static string FormatString(string text, int width, char pad, bool flag)
        {
            return FormatString(text, width, pad);
        }

        private static bool IsDigits(string text, int start, int end)
        {
            for (int i = start; i < end; i++)
            {
                if (text[i] < '0' || text[i] > '9')
                {
                    return false;
                }
            }
            return true;
        }
    }
}
