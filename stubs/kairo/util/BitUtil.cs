// Stand-in for the framework's BitUtil (kairo.unity.util): the flag helpers over int bit masks.
namespace kairo.unity.util
{
    public static class BitUtil
    {
        public const int BIT14 = 1 << 14;
        public const int BIT15 = 1 << 15;
        public const int BIT16 = 1 << 16;
        public const int BIT17 = 1 << 17;
        public const int BIT18 = 1 << 18;
        public const int BIT19 = 1 << 19;
        public const int BIT20 = 1 << 20;
        public const int BIT23 = 1 << 23;

        /// <summary>flags with the bits of mask set.</summary>
        public static int On(int flags, int mask)
        {
            return flags | mask;
        }

        /// <summary>flags with the bits of mask cleared.</summary>
        public static int Off(int flags, int mask)
        {
            return flags & ~mask;
        }

        /// <summary>True when any bit of mask is set in flags.</summary>
        public static bool Check(int flags, int mask)
        {
            return (flags & mask) != 0;
        }
    }
}
