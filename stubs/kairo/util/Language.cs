// Stand-in for the framework's Language (kairo.unity.util): the game runs in Japanese, the
// language its texts are written in, so no text is translated.
namespace kairo.unity.util
{
    public static class Language
    {
        public static bool Japanese()
        {
            return true;
        }

        /// <summary>The text as it is; every caller passes true for the flag.</summary>
        public static string TranslateText(string text, bool flag)
        {
            return text;
        }
    }
}
