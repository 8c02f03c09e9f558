// Stand-in for the framework's sprite bank (kairo.unity.ui), the element of
// ResourceManager.seb: blank content, one frame whose sprite is a placeholder rectangle.
// Drawing calls are accepted and draw nothing.
namespace kairo.unity.ui
{
    public class Seb
    {
        private int frame_;

        /// <summary>Advances the bank's own animation by one frame.</summary>
        public void Frame()
        {
            frame_ = (frame_ + 1) % GetMaxFrame();
        }

        public int GetMaxFrame()
        {
            return 1;
        }

        /// <summary>
        /// A sprite of a frame: { 0, image index, source x, source y, width, height, offset x,
        /// offset y }, here a placeholder of the default image size on image 0.
        /// </summary>
        public int[] GetSprite(int frame, int part)
        {
            return new int[] { 0, 0, 0, 0, Image.DEFAULT_SIZE, Image.DEFAULT_SIZE, 0, 0 };
        }

        /// <summary>Draws the current animation frame.</summary>
        public void Draw(Graphics g, float x, float y, Image[] images, int flags)
        {
        }

        public void DrawFrame(Graphics g, float x, float y, Image[] images, int frame)
        {
        }

        public void DrawFrame(Graphics g, float x, float y, Image[] images, int frame, int flags)
        {
        }
    }
}
