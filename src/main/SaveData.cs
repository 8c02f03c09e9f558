using java.io;
using kairo.unity.util;

namespace main
{
    /// <summary>
    /// One save record: fixed-size rows of ints, longs, strings and byte blocks. AppData keeps two,
    /// the game save (save_) and the system save (sysSave_), and names the system save's slots
    /// with its S_* constants.
    /// </summary>
    public class SaveData
    {
        // save_.ints: the year, month and week are zero-based; the callers read the time in the
        // week (0..10799) at 4 and the flag of the ending at 12 by number.
        public const int INT__SLOT = 0;
        public const int INT__YEAR = 1;
        public const int INT__MONTH = 2;
        public const int INT__WEEK = 3;
        public const int INT_NUM = 16;
        // save_.lngs: the money, in 万円.
        public const int LNG__PY = 0;
        public const int LNG_NUM = 2;
        // save_.strs: the store's name.
        public const int STR__NAME = 0;
        public const int STR_NUM = 2;

        public int[] ints;
        public long[] lngs;
        public string[] strs;
        public byte[][] bins;

        public SaveData(int intNum, int lngNum, int strNum, int binNum)
        {
            ints = new int[intNum];
            lngs = new long[lngNum];
            strs = new string[strNum];
            for (int i = 0; i < strs.Length; i++)
            {
                strs[i] = "";
            }
            bins = new byte[binNum][];
            for (int i = 0; i < bins.Length; i++)
            {
                bins[i] = new byte[0];
            }
        }

        /// <summary>Each row is written as its length, then its values.</summary>
        public void Serialize(OutputStream os)
        {
            StreamUtil.WriteInt(os, ints.Length);
            for (int i = 0; i < ints.Length; i++)
            {
                StreamUtil.WriteInt(os, ints[i]);
            }
            StreamUtil.WriteInt(os, lngs.Length);
            for (int i = 0; i < lngs.Length; i++)
            {
                StreamUtil.WriteInt(os, (int)(lngs[i] >> 32));
                StreamUtil.WriteInt(os, (int)lngs[i]);
            }
            StreamUtil.WriteInt(os, strs.Length);
            for (int i = 0; i < strs.Length; i++)
            {
                StreamUtil.WriteString(os, strs[i] ?? "");
            }
            StreamUtil.WriteInt(os, bins.Length);
            for (int i = 0; i < bins.Length; i++)
            {
                StreamUtil.WriteInt(os, bins[i].Length);
                os.Write(bins[i], 0, bins[i].Length);
            }
        }

        /// <summary>
        /// Reads what Serialize wrote. A row read shorter than this record's keeps the defaults
        /// of the slots after it, so a save from a build with fewer slots still loads.
        /// </summary>
        public void Deserialize(InputStream stream)
        {
            int n = StreamUtil.ReadInt(stream);
            if (n > ints.Length)
            {
                System.Array.Resize(ref ints, n);
            }
            for (int i = 0; i < n; i++)
            {
                ints[i] = StreamUtil.ReadInt(stream);
            }
            n = StreamUtil.ReadInt(stream);
            if (n > lngs.Length)
            {
                System.Array.Resize(ref lngs, n);
            }
            for (int i = 0; i < n; i++)
            {
                long high = StreamUtil.ReadInt(stream);
                long low = (uint)StreamUtil.ReadInt(stream);
                lngs[i] = (high << 32) | low;
            }
            n = StreamUtil.ReadInt(stream);
            if (n > strs.Length)
            {
                System.Array.Resize(ref strs, n);
            }
            for (int i = 0; i < n; i++)
            {
                strs[i] = StreamUtil.ReadString(stream);
            }
            n = StreamUtil.ReadInt(stream);
            if (n > bins.Length)
            {
                System.Array.Resize(ref bins, n);
            }
            for (int i = 0; i < n; i++)
            {
                bins[i] = new byte[StreamUtil.ReadInt(stream)];
                for (int j = 0; j < bins[i].Length; j++)
                {
                    bins[i][j] = (byte)stream.Read();
                }
            }
        }
    }
}
