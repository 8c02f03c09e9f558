// Stand-in for the framework's Image (kairo.unity.ui): no pixels, only a size. Load reads the
// width and height from a PNG header, else uses the default size.
namespace kairo.unity.ui
{
    public class Image
    {
        internal const int DEFAULT_SIZE = 32;

        private readonly int width_;
        private readonly int height_;

        internal Image(int width, int height)
        {
            width_ = width;
            height_ = height;
        }

        public static Image Load(byte[] data)
        {
            // A PNG starts with an 8-byte signature, then the IHDR chunk: length, "IHDR",
            // width and height as big-endian ints at offsets 16 and 20.
            if (data != null && data.Length >= 24 && data[0] == 0x89 && data[1] == 'P'
                && data[2] == 'N' && data[3] == 'G' && data[12] == 'I' && data[13] == 'H'
                && data[14] == 'D' && data[15] == 'R')
                return new Image(BigEndian(data, 16), BigEndian(data, 20));
            return new Image(DEFAULT_SIZE, DEFAULT_SIZE);
        }

        private static int BigEndian(byte[] b, int off)
        {
            return (b[off] << 24) | (b[off + 1] << 16) | (b[off + 2] << 8) | b[off + 3];
        }

        public int GetWidth()
        {
            return width_;
        }

        public int GetHeight()
        {
            return height_;
        }

        /// <summary>Every pixel of the blank image is black (0).</summary>
        public int GetRGBPixel(int x, int y)
        {
            return 0;
        }
    }
}
