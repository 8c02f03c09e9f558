// Stand-in for java.io.OutputStream: bytes written one at a time.
namespace java.io
{
    public abstract class OutputStream
    {
        /// <summary>Writes the low 8 bits of b.</summary>
        public abstract void Write(int b);

        public virtual void Write(byte[] b, int off, int len)
        {
            for (int i = 0; i < len; i++)
            {
                Write(b[off + i]);
            }
        }

        public virtual void Flush()
        {
        }

        public virtual void Close()
        {
        }
    }
}
