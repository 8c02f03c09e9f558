// Stand-in for the framework's Font (kairo.unity.ui). No glyphs: StringWidth estimates the
// width from the size, half the size for ASCII and half-width katakana, the size for others.
namespace kairo.unity.ui
{
    public class Font
    {
        internal const int DEFAULT_SIZE = 12;

        private int size_ = DEFAULT_SIZE;

        public int GetSize()
        {
            return size_;
        }

        /// <summary>A size of 0 or less means the default size.</summary>
        public void SetSize(int size)
        {
            size_ = size > 0 ? size : DEFAULT_SIZE;
        }

        public int StringWidth(string s)
        {
            return Width(s, size_);
        }

        internal static int Width(string s, int size)
        {
            int w = 0;
            foreach (char c in s ?? "")
                w += (c < 0x80 || (c >= 0xff61 && c <= 0xff9f)) ? size / 2 : size;
            return w;
        }
    }
}
