// Stand-in for the framework's TouchEvent (kairo.unity.surface): a tap or drag on a touch area.
namespace kairo.unity.surface
{
    public class TouchEvent
    {
        public TouchComponent component;
        public int type;
    }
}
