// Stand-in for the framework's TouchOption (kairo.unity.surface): the options of one touch
// area, kept in public fields for the game's view to read when it hit-tests a tap.
namespace kairo.unity.surface
{
    public class TouchOption
    {
        /// <summary>Flag bits: Create(int) sets them, Flag(int) adds to them.</summary>
        public int flag;
        /// <summary>Create(int[]): the scroll bar's values (count, shown count, value type).</summary>
        public int[] values;
        /// <summary>Drag(...): the six drag values as given, or null.</summary>
        public int[] drag;
        /// <summary>Margin(...): how far the area reaches past its left, right, top and bottom side, or null.</summary>
        public int[] margin;
        /// <summary>ExtendValues(...): the further values that a tap on the area gives, or null.</summary>
        public int[] extendValues;

        public static TouchOption Create()
        {
            return new TouchOption();
        }

        public static TouchOption Create(int flag)
        {
            TouchOption o = new TouchOption();
            o.flag = flag;
            return o;
        }

        public static TouchOption Create(int[] values)
        {
            TouchOption o = new TouchOption();
            o.values = values;
            return o;
        }

        public static TouchOption Drag(int x, int y, int w, int h, int step, int extra)
        {
            TouchOption o = new TouchOption();
            o.drag = new int[] { x, y, w, h, step, extra };
            return o;
        }

        public TouchOption Margin(int left, int right, int top, int bottom)
        {
            margin = new int[] { left, right, top, bottom };
            return this;
        }

        public TouchOption ExtendValues(int value)
        {
            extendValues = new int[] { value };
            return this;
        }

        public TouchOption Flag(int flag)
        {
            this.flag |= flag;
            return this;
        }
    }
}
