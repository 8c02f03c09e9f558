// Stand-in for the framework's TextLayout (kairo.unity.ui): a text box that reveals its text a
// few characters a frame. Lines break at "\n", "<br>" and the box width (widths as Font
// estimates them). Drawing draws each shown line into the Graphics, so it is recorded.
using System.Collections.Generic;

namespace kairo.unity.ui
{
    public class TextLayout
    {
        private string text_ = "";
        private float width_ = 240f;
        private float height_ = 400f;
        private int speed_ = 1000;
        private int shown_;
        private int lineSpace_;
        private int fontSize_ = Font.DEFAULT_SIZE;

        public TextLayout()
        {
        }

        /// <summary>The two flags are accepted and not used.</summary>
        public TextLayout(bool flag1, bool flag2)
        {
        }

        /// <summary>Sets the text and starts revealing it from the beginning.</summary>
        public void SetText(string text)
        {
            text_ = (text ?? "").Replace("<br>", "\n");
            shown_ = 0;
        }

        public void SetSize(float width, float height)
        {
            width_ = width;
            height_ = height;
        }

        /// <summary>Thousandths of a character revealed per frame: 3000 is 3 a frame.</summary>
        public void SetSpeed(int speed)
        {
            speed_ = speed;
        }

        public void SetLineSpace(int lineSpace)
        {
            lineSpace_ = lineSpace;
        }

        /// <summary>Colors are not recorded.</summary>
        public void SetColor(int color)
        {
        }

        public void SetFontSize(int size)
        {
            fontSize_ = size;
        }

        public void Frame()
        {
            if (shown_ < text_.Length * 1000)
                shown_ += speed_;
        }

        public bool IsEnd()
        {
            return shown_ >= text_.Length * 1000;
        }

        public void Flush()
        {
            shown_ = text_.Length * 1000;
        }

        /// <summary>Height of the shown lines: the font size each, the line space between.</summary>
        public int GetHeight()
        {
            int n = Lines(Shown(), width_, fontSize_).Count;
            return n == 0 ? 0 : n * fontSize_ + (n - 1) * lineSpace_;
        }

        public void Draw(Graphics g, float x, float y)
        {
            Draw(g, x, y, 0);
        }

        /// <summary>Draws the shown lines scrolled up by scrollY; lines outside the box are left out.</summary>
        public void Draw(Graphics g, float x, float y, int scrollY)
        {
            DrawLines(g, Lines(Shown(), width_, fontSize_), x, y, height_, fontSize_ + lineSpace_, scrollY);
        }

        /// <summary>
        /// Draws a whole text in a box at once, in the Graphics' font size, every line even past
        /// the box's foot. The anchor's horizontal part (Graphics.HCENTER, Graphics.RIGHT) places
        /// each line in the box; the rest of it and the color are not used.
        /// </summary>
        public static void Draw(Graphics g, string text, float x, float y, float width, float height, int color, int lineSpace, int anchor)
        {
            int size = g.GetFont(null).GetSize();
            List<string> lines = Lines((text ?? "").Replace("<br>", "\n"), width, size);
            if ((anchor & Graphics.HCENTER) != 0)
                x += width / 2;
            else if ((anchor & Graphics.RIGHT) != 0)
                x += width;
            DrawLines(g, lines, x, y, float.MaxValue, size + lineSpace, 0);
        }

        private string Shown()
        {
            int n = shown_ / 1000;
            return n >= text_.Length ? text_ : text_.Substring(0, n);
        }

        private static void DrawLines(Graphics g, List<string> lines, float x, float y, float height, int lineHeight, int scrollY)
        {
            for (int i = 0; i < lines.Count; i++)
            {
                int top = i * lineHeight - scrollY;
                if (top >= 0 && top < height)
                    g.DrawString(lines[i], x, y + top);
            }
        }

        private static List<string> Lines(string text, float width, int size)
        {
            List<string> lines = new List<string>();
            if (text.Length == 0)
                return lines;
            foreach (string part in text.Split('\n'))
            {
                string line = "";
                foreach (char c in part)
                {
                    if (line.Length > 0 && Font.Width(line + c, size) > width)
                    {
                        lines.Add(line);
                        line = "";
                    }
                    line += c;
                }
                lines.Add(line);
            }
            return lines;
        }
    }
}
