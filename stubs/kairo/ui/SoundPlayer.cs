// Stand-in for the framework's SoundPlayer (kairo.unity.ui): no audio, only the volume that
// was set for each kind of sound.
using System.Collections.Generic;

namespace kairo.unity.ui
{
    public class SoundPlayer
    {
        private static SoundPlayer instance_;
        private readonly Dictionary<int, int> volumes_ = new Dictionary<int, int>();

        public static SoundPlayer GetInstance()
        {
            if (instance_ == null)
                instance_ = new SoundPlayer();
            return instance_;
        }

        public void SetVolume(int kind, int volume)
        {
            volumes_[kind] = volume;
        }
    }
}
