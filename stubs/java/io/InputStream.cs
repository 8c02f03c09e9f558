// Stand-in for java.io.InputStream: bytes read one at a time, -1 at the end.
namespace java.io
{
    public abstract class InputStream
    {
        /// <summary>The next byte as 0..255, or -1 at the end.</summary>
        public abstract int Read();

        /// <summary>Reads up to len bytes into b at off; the count read, or -1 at the end.</summary>
        public virtual int Read(byte[] b, int off, int len)
        {
            if (len == 0)
            {
                return 0;
            }
            int c = Read();
            if (c == -1)
            {
                return -1;
            }
            b[off] = (byte)c;
            int i = 1;
            for (; i < len; i++)
            {
                c = Read();
                if (c == -1)
                {
                    break;
                }
                b[off + i] = (byte)c;
            }
            return i;
        }

        public virtual void Close()
        {
        }
    }
}
