// Stand-in for java.lang.Integer: a boxed int that compares by value (Vector.IndexOf and
// RemoveElement rely on that) and Java's parseInt.
namespace java.lang
{
    public class JInteger
    {
        private readonly int value_;

        public JInteger(int value)
        {
            value_ = value;
        }

        public int IntValue()
        {
            return value_;
        }

        public override bool Equals(object obj)
        {
            return obj is JInteger other && other.value_ == value_;
        }

        public override int GetHashCode()
        {
            return value_;
        }

        /// <summary>Java's parseInt: optional sign, decimal digits only; anything else throws.</summary>
        public static int ParseInt(string s)
        {
            long v = JLong.ParseLong(s);
            if (v < int.MinValue || v > int.MaxValue)
            {
                throw new System.FormatException("For input string: \"" + s + "\"");
            }
            return (int)v;
        }
    }
}
