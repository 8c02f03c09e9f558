// Stand-in for the framework's SurfaceManagerBase (kairo.unity.surface): the game's view, which
// takes the taps that the host reads from its input.
namespace kairo.unity.surface
{
    public class SurfaceManagerBase
    {
        public virtual void CheckScreenRotation()
        {
        }

        /// <summary>A tap at a screen point; the game's view hands it to the top form.</summary>
        public virtual void Touch(int x, int y)
        {
        }
    }
}
