// Stand-in for the framework's Sound (kairo.unity.ui): no audio, only whether it plays.
namespace kairo.unity.ui
{
    public class Sound
    {
        public const int STATUS_STOP = 0;
        public const int STATUS_PLAY = 1;

        private int state_ = STATUS_STOP;

        public int GetState()
        {
            return state_;
        }

        public void Play()
        {
            state_ = STATUS_PLAY;
        }

        public void Stop()
        {
            state_ = STATUS_STOP;
        }
    }
}
