// Stand-in for the framework's Language (kairo.unity.util): the game runs in Japanese, the
// language its texts are written in. A text that is a key of the game's table (res/language.txt,
// "key<TAB>text" a row) turns into that text; any other text stays as it is.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace kairo.unity.util
{
    public static class Language
    {
        private static Dictionary<string, string> table_;

        public static bool Japanese()
        {
            return true;
        }

        /// <summary>The key's text from the table, else the text as it is; every caller passes true for the flag.</summary>
        public static string TranslateText(string text, bool flag)
        {
            if (table_ == null)
            {
                table_ = new Dictionary<string, string>();
                string path = Path.Combine(AppContext.BaseDirectory, "res", "language.txt");
                foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
                {
                    string[] cells = line.Split('\t');
                    if (cells.Length == 2 && !line.StartsWith("#"))
                        table_[cells[0]] = cells[1];
                }
            }
            string value;
            return text != null && table_.TryGetValue(text, out value) ? value : text;
        }
    }
}
