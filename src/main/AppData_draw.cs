// The game's draw helpers and small utilities on AppData: window frames and boxes, sprite and
// number drawing, scroll bars, command buttons, rectangle tests, clamping, money formatting and
// the parsing of list cells in the data tables.
using System.Globalization;
using System.Text;
using kairo.unity.ui;

namespace main
{
    public partial class AppData
    {
        // Anchor bits as the callers pass them: 1 left, 2 centre, 4 right (16 top is ignored).
        private const int DRAW_ANCHOR_HCENTER = 2;
        private const int DRAW_ANCHOR_RIGHT = 4;

        // Window: the windows' dark outline (form.SubForm.SC_WINDOW_BLACK), cream body, blue title bar.
        private static readonly int DRAW_COL_WND_BODY = Graphics.GetColorOfRGB(250, 242, 222);
        private static readonly int DRAW_COL_WND_TITLEBAR = Graphics.GetColorOfRGB(70, 130, 200);
        // Box inside a window: brown outline, light fill.
        private static readonly int DRAW_COL_BOX_FRAME = Graphics.GetColorOfRGB(169, 119, 86);
        private static readonly int DRAW_COL_BOX_FILL = Graphics.GetColorOfRGB(254, 249, 235);
        // DrawBox2 kinds: { outline, fill }.
        private static readonly int[][] DRAW_COL_BOX2 = new int[][]
        {
            new int[] { Graphics.GetColorOfRGB(185, 229, 245), Graphics.GetColorOfRGB(240, 250, 255) },
            new int[] { Graphics.GetColorOfRGB(200, 200, 200), Graphics.GetColorOfRGB(245, 245, 245) },
        };
        // Scroll bar styles 1 and 2: { track, thumb }.
        private static readonly int[][] DRAW_COL_SCROLL = new int[][]
        {
            new int[] { Graphics.GetColorOfRGB(214, 206, 190), Graphics.GetColorOfRGB(169, 119, 86) },
            new int[] { Graphics.GetColorOfRGB(185, 229, 245), Graphics.GetColorOfRGB(60, 100, 200) },
        };

        // Window geometry: centred on (120, 120), a 16 pixel title bar on top.
        private const int DRAW_WND_CENTER = 120;
        private const int DRAW_WND_TITLE_H = 16;
        // A command button is 17 pixels high, starting 3 above the text.
        private const int DRAW_CMD_H = 17;
        // Fallback digit width when a sprite bank reports none.
        private const int DRAW_DIGIT_W = 8;

        // DrawSeb hands the bank a one-image set; reused so drawing allocates nothing.
        private readonly Image[] drawSebImages_ = new Image[1];

        /// <summary>
        /// A window of width x height centred on (120, 120 + offsetY), with the title centred in
        /// its title bar. The content area starts 16 pixels below the top.
        /// </summary>
        public void DrawWindow(Graphics g, int width, int height, int offsetY, string title)
        {
            int left = DRAW_WND_CENTER - width / 2;
            int top = DRAW_WND_CENTER - height / 2 + offsetY;
            g.SetColor(form.SubForm.SC_WINDOW_BLACK);
            g.DrawRect(left, top, width, height);
            g.SetColor(DRAW_COL_WND_BODY);
            g.FillRect(left + 1, top + 1, width - 1, height - 1);
            g.SetColor(DRAW_COL_WND_TITLEBAR);
            g.FillRect(left + 1, top + 1, width - 1, DRAW_WND_TITLE_H - 1);
            if (title != null)
            {
                g.SetColor(form.SubForm.SC_WINDOW_TITLE);
                g.DrawString(title, DRAW_WND_CENTER, top + 2, DRAW_ANCHOR_HCENTER);
            }
            g.SetColor(form.SubForm.SC_WINDOW_BLACK);
        }

        /// <summary>A framed box from corner (x1, y1) to corner (x2, y2).</summary>
        public void DrawBox(Graphics g, int x1, int y1, int x2, int y2)
        {
            g.SetColor(DRAW_COL_BOX_FRAME);
            g.DrawRect(x1, y1, x2 - x1, y2 - y1);
            g.SetColor(DRAW_COL_BOX_FILL);
            g.FillRect(x1 + 1, y1 + 1, x2 - x1 - 1, y2 - y1 - 1);
            g.SetColor(form.SubForm.SC_WINDOW_BLACK);
        }

        /// <summary>A lighter inner box from (x1, y1) to (x2, y2); kind picks the colours.</summary>
        public void DrawBox2(Graphics g, int x1, int y1, int x2, int y2, int kind)
        {
            int[] col = DRAW_COL_BOX2[Clamp(kind, 0, DRAW_COL_BOX2.Length - 1)];
            g.SetColor(col[0]);
            g.DrawRect(x1, y1, x2 - x1, y2 - y1);
            g.SetColor(col[1]);
            g.FillRect(x1 + 1, y1 + 1, x2 - x1 - 1, y2 - y1 - 1);
            g.SetColor(form.SubForm.SC_WINDOW_BLACK);
        }

        /// <summary>
        /// Frame of a sprite bank drawn from one image, so a bank shared by several sheets (the
        /// people) draws the sheet given.
        /// </summary>
        public void DrawSeb(Graphics g, int x, int y, Seb seb, Image img, int frame)
        {
            drawSebImages_[0] = img;
            seb.DrawFrame(g, x, y, drawSebImages_, frame, -1);
            drawSebImages_[0] = null;
        }

        /// <summary>
        /// The first sprite of a frame of a resCom2_ bank stretched to width x height at (x, y).
        /// </summary>
        public void DrawSebScale(Graphics g, int x, int y, Seb seb, int frame, int width, int height)
        {
            int[] sp = seb.GetSprite(frame, 0);
            g.DrawScaledImage(resCom2_.img[sp[1]], x, y, width, height, sp[2], sp[3], sp[4], sp[5]);
        }

        /// <summary>Bounding rectangle { x, y, width, height } of a frame drawn at (x, y).</summary>
        public int[] GetBRectSeb(Seb seb, int x, int y, int frame)
        {
            int[] sp = seb.GetSprite(frame, 0);
            return new int[] { x + sp[6], y + sp[7], sp[4], sp[5] };
        }

        /// <summary>A number, left-aligned, with the digits of resCom2_ bank sebId.</summary>
        public void DrawNumImage(Graphics g, int sebId, long value, int x, int y)
        {
            DrawNumImage(g, sebId, string.Empty, value, string.Empty, x, y, 0, 1);
        }

        /// <summary>A number with the digits of resCom2_ bank sebId, space pixels between digits.</summary>
        public void DrawNumImage(Graphics g, int sebId, long value, int x, int y, int space, int anchor)
        {
            DrawNumImage(g, sebId, string.Empty, value, string.Empty, x, y, space, anchor);
        }

        /// <summary>
        /// A number in digit sprites, with head and tail text around it in the recorded string.
        /// Negative values draw the digits of the absolute value (callers draw the sign sprite).
        /// </summary>
        public void DrawNumImage(Graphics g, int sebId, string head, long value, string tail, int x, int y, int space, int anchor)
        {
            DrawDigits(g, sebId, head + value.ToString(CultureInfo.InvariantCulture) + tail, x, y, space, anchor);
        }

        /// <summary>An amount of money (in the game's unit) in digit sprites.</summary>
        public void DrawMoneyNumImage(Graphics g, int sebId, long value, int x, int y, int space, int anchor)
        {
            DrawDigits(g, sebId, value.ToString(CultureInfo.InvariantCulture), x, y, space, anchor);
        }

        /// <summary>A number in digit sprites with commas every three digits.</summary>
        public void DrawNumImageCoommnma(Graphics g, int sebId, long value, int x, int y, int space, int anchor)
        {
            DrawDigits(g, sebId, CommaSeparate(value), x, y, space, anchor);
        }

        /// <summary>An amount of money in digit sprites with commas every three digits.</summary>
        public void DrawMoneyNumImageCoommnma(Graphics g, int sebId, long value, int x, int y, int space, int anchor)
        {
            DrawDigits(g, sebId, CommaSeparate(value), x, y, space, anchor);
        }

        // Draws the digits of text with frames 0-9 of resCom2_.seb[sebId] (a comma leaves half a
        // digit of room, other characters take no room), placed by anchor, then records the whole
        // text as a string at the anchor point.
        private void DrawDigits(Graphics g, int sebId, string text, int x, int y, int space, int anchor)
        {
            Seb seb = resCom2_.seb[sebId];
            int total = 0;
            foreach (char c in text)
            {
                total += DigitAdvance(seb, c, space);
            }
            int dx = x;
            if ((anchor & DRAW_ANCHOR_RIGHT) != 0)
            {
                dx -= total;
            }
            else if ((anchor & DRAW_ANCHOR_HCENTER) != 0)
            {
                dx -= total / 2;
            }
            foreach (char c in text)
            {
                if (c >= '0' && c <= '9')
                {
                    seb.DrawFrame(g, dx, y, resCom2_.img, c - '0', -1);
                }
                dx += DigitAdvance(seb, c, space);
            }
            g.DrawString(text, x, y, anchor & 7);
        }

        private static int DigitAdvance(Seb seb, char c, int space)
        {
            if (c >= '0' && c <= '9')
            {
                int w = seb.GetSprite(c - '0', 0)[4];
                return (w > 0 ? w : DRAW_DIGIT_W) + space;
            }
            if (c == ',')
            {
                return DRAW_DIGIT_W / 2 + space;
            }
            return 0;
        }

        /// <summary>"1234567" -> "1,234,567"; a minus sign stays in front.</summary>
        public static string CommaSeparate(long value)
        {
            string digits = value.ToString(CultureInfo.InvariantCulture).TrimStart('-');
            StringBuilder sb = new StringBuilder();
            if (value < 0)
            {
                sb.Append('-');
            }
            for (int i = 0; i < digits.Length; i++)
            {
                if (i > 0 && (digits.Length - i) % 3 == 0)
                {
                    sb.Append(',');
                }
                sb.Append(digits[i]);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Vertical scroll bar in a w x h track at (x, y): rows 0..max, showMax of them visible,
        /// the first visible one is value. Nothing is drawn when every row fits.
        /// </summary>
        public void DrawVerticalScroll(Graphics g, int x, int y, int w, int h, int value, int max, int showMax)
        {
            DrawScrollBar(g, x, y, w, h, value, max, showMax, 0, true, false);
        }

        /// <summary>DrawVerticalScroll in the second (blue) style.</summary>
        public void DrawVerticalScroll2(Graphics g, int x, int y, int w, int h, int value, int max, int showMax)
        {
            DrawScrollBar(g, x, y, w, h, value, max, showMax, 1, true, false);
        }

        /// <summary>Page indicator: pages 0..max, value is the current one, one segment each.</summary>
        public void DrawVerticalScrollPage(Graphics g, int x, int y, int w, int h, int value, int max, int showMax)
        {
            DrawScrollBar(g, x, y, w, h, value, max, showMax, 0, true, true);
        }

        /// <summary>DrawVerticalScrollPage in the second (blue) style.</summary>
        public void DrawVerticalScrollPage2(Graphics g, int x, int y, int w, int h, int value, int max, int showMax)
        {
            DrawScrollBar(g, x, y, w, h, value, max, showMax, 1, true, true);
        }

        /// <summary>Horizontal scroll bar: the track runs w pixels along x and is h pixels thick.</summary>
        public void DrawHorizontallScroll(Graphics g, int x, int y, int w, int h, int value, int max, int showMax)
        {
            DrawScrollBar(g, x, y, w, h, value, max, showMax, 0, false, false);
        }

        private static void DrawScrollBar(Graphics g, int x, int y, int w, int h, int value, int max, int showMax, int style, bool vertical, bool page)
        {
            int count = max + 1;
            if (showMax < 1 || count <= showMax)
            {
                return;
            }
            int len = vertical ? h : w;
            int range = count - showMax;
            value = Clamp(value, 0, range);
            int bar = ClampMin(len * showMax / count, 2);
            // A page bar sits on the value's own segment; a row bar slides over the free length.
            int pos = page ? len * value / count : (len - bar) * value / range;
            g.SetColor(DRAW_COL_SCROLL[style][0]);
            g.FillRect(x, y, w, h);
            g.SetColor(DRAW_COL_SCROLL[style][1]);
            if (vertical)
            {
                g.FillRect(x, y + pos, w, bar);
            }
            else
            {
                g.FillRect(x + pos, y, bar, h);
            }
        }

        /// <summary>
        /// A command label at (x, y) placed by anchor. When active it gets the selection box and,
        /// with cursor set and owner on top, the cursor sprite at its right end. Returns the
        /// button rectangle { x, y, width, height } (margin widens it) for its touch area.
        /// </summary>
        public int[] DrawCommand(Graphics g, string str, int x, int y, int anchor, bool active, int margin, bool cursor, form.SubForm owner, int loopCounter)
        {
            int textW = g.GetFont(null).StringWidth(str);
            int left = x;
            if ((anchor & DRAW_ANCHOR_RIGHT) != 0)
            {
                left -= textW;
            }
            else if ((anchor & DRAW_ANCHOR_HCENTER) != 0)
            {
                left -= textW / 2;
            }
            int pad = 4 + margin;
            int[] rect = new int[] { left - pad, y - 3, textW + pad * 2, DRAW_CMD_H };
            if (active)
            {
                g.SetColor(form.SubForm.SC_WINDOW_SELECT);
                g.FillRect(rect[0], rect[1], rect[2], rect[3]);
                if (cursor && IsTopForm(owner))
                {
                    // The cursor sways one pixel in a 20-frame cycle.
                    int sway = loopCounter % 20 / 10;
                    resCom2_.seb[0].Draw(g, rect[0] + rect[2] + 6 + sway, y + 5, resCom2_.img, -1);
                }
            }
            g.SetColor(form.SubForm.SC_WINDOW_BLACK);
            g.DrawString(str, x, y, anchor & 7);
            return rect;
        }

        /// <summary>Outline of a w x h rectangle at (x, y) with its four corner pixels left out.</summary>
        public static void DrawRect3(Graphics g, int x, int y, int w, int h)
        {
            g.DrawLine(x + 1, y, x + w - 1, y);
            g.DrawLine(x + 1, y + h, x + w - 1, y + h);
            g.DrawLine(x, y + 1, x, y + h - 1);
            g.DrawLine(x + w, y + 1, x + w, y + h - 1);
        }

        /// <summary>
        /// Splits the span start..end into num equal parts with space pixels between them and
        /// returns part index as { left, right }.
        /// </summary>
        public int[] GetEvenlyDivisionArea(int start, int end, int num, int index, int space)
        {
            int part = (end - start - space * (num - 1)) / num;
            int left = start + (part + space) * index;
            return new int[] { left, left + part };
        }

        /// <summary>Whether rectangles (x, y, width, height) 1 and 2 overlap.</summary>
        public static bool ColRect(int x1, int y1, int w1, int h1, int x2, int y2, int w2, int h2)
        {
            return x1 < x2 + w2 && x2 < x1 + w1 && y1 < y2 + h2 && y2 < y1 + h1;
        }

        public static int Clamp(int value, int min, int max)
        {
            return value < min ? min : (value > max ? max : value);
        }

        public static long Clamp(long value, long min, long max)
        {
            return value < min ? min : (value > max ? max : value);
        }

        public static float Clamp(float value, float min, float max)
        {
            return value < min ? min : (value > max ? max : value);
        }

        public static int ClampMin(int value, int min)
        {
            return value < min ? min : value;
        }

        public static long ClampMin(long value, long min)
        {
            return value < min ? min : value;
        }

        public static int ClampMax(int value, int max)
        {
            return value > max ? max : value;
        }

        public static long ClampMax(long value, long max)
        {
            return value > max ? max : value;
        }

        /// <summary>A data cell "3,5,8" as { 3, 5, 8 }; an empty cell gives an empty array.</summary>
        public static int[] GetIntArray(string src)
        {
            if (src == null || src.Trim().Length == 0)
            {
                return new int[0];
            }
            string[] cells = src.Split(',');
            int[] result = new int[cells.Length];
            for (int i = 0; i < cells.Length; i++)
            {
                result[i] = int.Parse(cells[i].Trim(), CultureInfo.InvariantCulture);
            }
            return result;
        }

        /// <summary>
        /// A data cell of groups split by '/', each a comma list: "0,4/8,-12" gives
        /// { { 0, 4 }, { 8, -12 } }; an empty cell gives an empty array.
        /// </summary>
        public static int[][] GetInt2Array(string src)
        {
            if (src == null || src.Trim().Length == 0)
            {
                return new int[0][];
            }
            string[] groups = src.Split('/');
            int[][] result = new int[groups.Length][];
            for (int i = 0; i < groups.Length; i++)
            {
                result[i] = GetIntArray(groups[i]);
            }
            return result;
        }
    }
}
