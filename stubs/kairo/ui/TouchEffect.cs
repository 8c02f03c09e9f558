// Stand-in for the framework's TouchEffect (kairo.unity.ui): the effect that a tap on a touch
// area plays; only its horizontal speed is set by the game.
namespace kairo.unity.ui
{
    public class TouchEffect
    {
        public float vx_;
    }
}
