// Stand-in for java.util.Random: the same 48-bit linear congruential generator, seeded from
// the time.
namespace java.util
{
    public class JRandom
    {
        private const long Multiplier = 0x5DEECE66DL;
        private const long Mask = (1L << 48) - 1;

        private long seed_;

        public JRandom()
        {
            seed_ = (System.Diagnostics.Stopwatch.GetTimestamp() ^ System.DateTime.UtcNow.Ticks ^ Multiplier) & Mask;
        }

        /// <summary>Any int, negative ones included.</summary>
        public int NextInt()
        {
            seed_ = unchecked(seed_ * Multiplier + 0xBL) & Mask;
            return unchecked((int)(seed_ >> 16));
        }
    }
}
