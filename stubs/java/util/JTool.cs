// Stand-in for the framework's JTool: Java-style creation of rectangular jagged arrays.
namespace java.util
{
    public static class JTool
    {
        /// <summary>
        /// Like Java's new int[2][12]: MakeArray&lt;int[][]&gt;(2, 12) gives 2 arrays of 12 zeros.
        /// With fewer sizes than the type has levels, the deeper levels stay null.
        /// </summary>
        public static T MakeArray<T>(params int[] sizes)
        {
            return (T)(object)Make(typeof(T), sizes, 0);
        }

        private static System.Array Make(System.Type arrayType, int[] sizes, int level)
        {
            System.Type elementType = arrayType.GetElementType();
            System.Array array = System.Array.CreateInstance(elementType, sizes[level]);
            if (level + 1 < sizes.Length)
            {
                for (int i = 0; i < array.Length; i++)
                {
                    array.SetValue(Make(elementType, sizes, level + 1), i);
                }
            }
            return array;
        }
    }
}
