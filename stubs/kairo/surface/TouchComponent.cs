// Stand-in for the framework's TouchComponent (kairo.unity.surface): one touch area that a form
// registered while drawing. The game's view fills the fields and hit-tests taps against them.
namespace kairo.unity.surface
{
    public class TouchComponent
    {
        public int id;
        public int value;
        /// <summary>The rectangle of the area.</summary>
        public int x;
        public int y;
        public int w;
        public int h;
        public TouchOption option;
        /// <summary>Where and with which frame the area's sprite was painted, if it has one.</summary>
        public int paintX;
        public int paintY;
        public int paintFrame;
    }
}
