// Stand-in for java.lang.Math: abs, which (unlike System.Math.Abs) never throws.
namespace java.lang
{
    public static class JMath
    {
        public static int Abs(int a)
        {
            return a < 0 ? unchecked(-a) : a;
        }

        public static float Abs(float a)
        {
            return System.Math.Abs(a);
        }
    }
}
