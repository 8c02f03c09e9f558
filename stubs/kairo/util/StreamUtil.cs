// Stand-in for the framework's StreamUtil (kairo.unity.util): big-endian reading and writing of
// numbers, booleans and strings over the Java-style streams, as the save data uses them.
using System;
using System.IO;
using System.Text;
using java.io;

namespace kairo.unity.util
{
    public static class StreamUtil
    {
        public static int ReadInt(InputStream stream)
        {
            byte[] b = ReadBytes(stream, 4);
            return (b[0] << 24) | (b[1] << 16) | (b[2] << 8) | b[3];
        }

        public static short ReadShort(InputStream stream)
        {
            byte[] b = ReadBytes(stream, 2);
            return (short)((b[0] << 8) | b[1]);
        }

        /// <summary>One byte, non-zero is true.</summary>
        public static bool ReadBoolean(InputStream stream)
        {
            return ReadBytes(stream, 1)[0] != 0;
        }

        /// <summary>The float's IEEE bits as a big-endian int.</summary>
        public static float ReadFloat(InputStream stream)
        {
            return BitConverter.Int32BitsToSingle(ReadInt(stream));
        }

        /// <summary>A big-endian unsigned short byte count, then that many bytes of UTF-8.</summary>
        public static string ReadString(InputStream stream)
        {
            int length = (ushort)ReadShort(stream);
            return Encoding.UTF8.GetString(ReadBytes(stream, length));
        }

        public static void WriteInt(OutputStream stream, int value)
        {
            stream.Write(new byte[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value }, 0, 4);
        }

        public static void WriteShort(OutputStream stream, short value)
        {
            stream.Write(new byte[] { (byte)(value >> 8), (byte)value }, 0, 2);
        }

        public static void WriteBoolean(OutputStream stream, bool value)
        {
            stream.Write(value ? 1 : 0);
        }

        public static void WriteFloat(OutputStream stream, float value)
        {
            WriteInt(stream, BitConverter.SingleToInt32Bits(value));
        }

        public static void WriteString(OutputStream stream, string value)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(value);
            WriteShort(stream, (short)bytes.Length);
            stream.Write(bytes, 0, bytes.Length);
        }

        /// <summary>Exactly count bytes; the end of the stream before that is an error.</summary>
        private static byte[] ReadBytes(InputStream stream, int count)
        {
            byte[] b = new byte[count];
            for (int i = 0; i < count; i++)
            {
                int c = stream.Read();
                if (c < 0)
                {
                    throw new EndOfStreamException();
                }
                b[i] = (byte)c;
            }
            return b;
        }
    }
}
