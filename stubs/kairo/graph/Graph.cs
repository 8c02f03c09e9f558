// Stand-in for the framework's Graph (kairo.unity.graph): easing between two values.
namespace kairo.unity.graph
{
    public static class Graph
    {
        /// <summary>
        /// The value at frame t of a move from start to end over duration frames; t is held to
        /// 0..duration. Type 0 (the only one the game uses) is linear, and so is every type here.
        /// </summary>
        public static int Easing(int start, int end, int duration, int t, int type)
        {
            if (duration <= 0 || t >= duration)
                return end;
            if (t <= 0)
                return start;
            return start + (end - start) * t / duration;
        }
    }
}
