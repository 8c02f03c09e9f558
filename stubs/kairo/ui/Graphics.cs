// Stand-in for the framework's Graphics (kairo.unity.ui), the renderer. It draws nothing: it
// records every string drawn, moved by the current origin, in Texts as "x,y text" (the anchor
// point as given, not moved by the anchor), so the host can print a frame's texts. All other
// drawing calls are accepted and ignored; the getters return the state that was set.
using System.Collections.Generic;

namespace kairo.unity.ui
{
    public class Graphics
    {
        // Anchors for DrawString: 1 left, 2 centre, 4 right (callers pass these numbers).
        public const int HCENTER = 2;
        public const int RIGHT = 4;
        // SetRenderMode(1, src, dst) is the alpha blend the callers use.
        public const int RENDER_TYPE_ALPHA = 1;

        public List<string> Texts = new List<string>();

        private int originX_;
        private int originY_;
        private float scale_ = 1f;
        private readonly Font font_ = new Font();

        /// <summary>Clears the recorded texts and resets origin, scale and font size.</summary>
        public void Reset()
        {
            Texts.Clear();
            originX_ = 0;
            originY_ = 0;
            scale_ = 1f;
            font_.SetSize(Font.DEFAULT_SIZE);
        }

        public static int GetColorOfRGB(int r, int g, int b)
        {
            return ((r & 0xff) << 16) | ((g & 0xff) << 8) | (b & 0xff);
        }

        private void Record(string text, float x, float y)
        {
            Texts.Add((int)x + originX_ + "," + ((int)y + originY_) + " " + text);
        }

        public void DrawString(string text, float x, float y)
        {
            Record(text, x, y);
        }

        public void DrawString(string text, float x, float y, int anchor)
        {
            Record(text, x, y);
        }

        public void DrawString(long value, float x, float y, int anchor)
        {
            Record(value.ToString(), x, y);
        }

        /// <summary>In the given font; the font is not recorded.</summary>
        public void DrawString(Font font, string text, float x, float y)
        {
            Record(text, x, y);
        }

        public void DrawString(Font font, string text, float x, float y, int anchor)
        {
            Record(text, x, y);
        }

        public void DrawString2(string text, float x, float y)
        {
            Record(text, x, y);
        }

        public void DrawString2(string text, float x, float y, int anchor)
        {
            Record(text, x, y);
        }

        public void DrawStringBold(string text, float x, float y, int edgeColor)
        {
            Record(text, x, y);
        }

        public void DrawStringBold(string text, float x, float y, int edgeColor, int anchor)
        {
            Record(text, x, y);
        }

        /// <summary>The given font, or with null the current one.</summary>
        public Font GetFont(Font font)
        {
            return font ?? font_;
        }

        public void SetColor(int color)
        {
        }

        public void SetColor(int r, int g, int b)
        {
        }

        public void SetOrigin(int x, int y)
        {
            originX_ = x;
            originY_ = y;
        }

        public int GetOriginX()
        {
            return originX_;
        }

        public int GetOriginY()
        {
            return originY_;
        }

        public float GetScale()
        {
            return scale_;
        }

        public void Scale(float scale)
        {
            scale_ = scale;
        }

        public void Screen(int width, int height)
        {
        }

        public void ClearRenderRect()
        {
        }

        public void SetRenderMode()
        {
        }

        public void SetRenderMode(int mode, int src)
        {
        }

        public void SetRenderMode(int mode, int src, int dst)
        {
        }

        public void SetClip(float x, float y, float w, float h)
        {
        }

        public void ClearClip()
        {
        }

        public void ClipRect(float x, float y, float w, float h, bool intersect)
        {
        }

        public void PopClip()
        {
        }

        public void SetImageClip(float x, float y, float w, float h)
        {
        }

        public void ClearImageClip()
        {
        }

        public void DrawImage(Image img, float x, float y)
        {
        }

        public void DrawImage(Image img, float x, float y, int sx, int sy, int w, int h)
        {
        }

        public void DrawScaledImage(Image img, int dx, int dy, int w, int h, int sx, int sy, int sw, int sh)
        {
        }

        public void DrawLine(float x1, float y1, float x2, float y2)
        {
        }

        public void DrawLine(float x1, float y1, float x2, float y2, float width)
        {
        }

        public void DrawRect(float x, float y, float w, float h)
        {
        }

        public void FillRect(float x, float y, float w, float h)
        {
        }
    }
}
