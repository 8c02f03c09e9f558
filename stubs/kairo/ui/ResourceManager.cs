// Stand-in for the framework's ResourceManager (kairo.unity.ui): one set of loaded art and
// sound, here blank placeholders in the counts asked for.
namespace kairo.unity.ui
{
    public class ResourceManager
    {
        public Image[] img;
        public Seb[] seb;
        public Sound[] sound;

        public ResourceManager(int imageCount, int sebCount, int soundCount)
        {
            img = new Image[imageCount];
            for (int i = 0; i < imageCount; i++)
                img[i] = new Image(Image.DEFAULT_SIZE, Image.DEFAULT_SIZE);
            seb = new Seb[sebCount];
            for (int i = 0; i < sebCount; i++)
                seb[i] = new Seb();
            sound = new Sound[soundCount];
            for (int i = 0; i < soundCount; i++)
                sound[i] = new Sound();
        }

        /// <summary>Draws frame of sprite bank sebIndex with this set's images.</summary>
        public void DrawSeb(Graphics g, float x, float y, int sebIndex, int frame)
        {
            seb[sebIndex].DrawFrame(g, x, y, img, frame, -1);
        }

        /// <summary>Stops this set's sounds.</summary>
        public void Dispose()
        {
            foreach (Sound s in sound)
                s.Stop();
        }
    }
}
