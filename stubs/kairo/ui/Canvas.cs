// Stand-in for the framework's Canvas (kairo.unity.ui): key state, soft labels and the view.
// Keys are bit masks, one bit per key code; the host presses a key for one frame.
using kairo.unity.surface;

namespace kairo.unity.ui
{
    public class Canvas
    {
        public const int LEFT = 1 << 16;
        public const int UP = 1 << 17;
        public const int RIGHT = 1 << 18;
        public const int DOWN = 1 << 19;
        public const int FIRE = 1 << 20;
        public const int LSK = 1 << 21;
        public const int RSK = 1 << 22;
        public const int KEY_SELECT_L = LEFT;
        public const int KEY_SELECT_U = UP;
        public const int KEY_SELECT_R = RIGHT;
        public const int KEY_SELECT_D = DOWN;
        public const int KEY_DECIDE = FIRE;
        public const int KEY_SELECT_L1 = 1 << 10;
        public const int KEY_SELECT_R1 = 1 << 11;

        private static Canvas instance_;
        private int state_;
        private int pulse_;
        private string leftLabel_ = "";
        private string rightLabel_ = "";
        private SurfaceManagerBase surfaceManager_ = new SurfaceManagerBase();

        public static Canvas GetInstance()
        {
            if (instance_ == null)
                instance_ = new Canvas();
            return instance_;
        }

        /// <summary>Holds the keys down for the coming frame.</summary>
        public void Press(int mask)
        {
            state_ |= mask;
            pulse_ |= mask;
        }

        /// <summary>Keeps the keys down for the coming frame, with no new pulse.</summary>
        public void Hold(int mask)
        {
            state_ |= mask;
        }

        /// <summary>Lets every key go after a frame.</summary>
        public void Release()
        {
            state_ = 0;
            pulse_ = 0;
        }

        public bool CheckKeyPulse(int mask)
        {
            return (pulse_ & mask) != 0;
        }

        public bool CheckKeyRepeat(int mask)
        {
            return (pulse_ & mask) != 0;
        }

        public bool CheckKeyState(int mask)
        {
            return (state_ & mask) != 0;
        }

        public void ClearKeyBuffer()
        {
            pulse_ = 0;
        }

        /// <summary>Keys already down count as handled: they give no more pulses.</summary>
        public void DecideKeyState()
        {
            pulse_ = 0;
        }

        public void SetSoftLabel(string left, string right, object leftImage, object rightImage)
        {
            leftLabel_ = left ?? "";
            rightLabel_ = right ?? "";
        }

        public string GetLeftSoftLabel()
        {
            return leftLabel_;
        }

        public string GetRightSoftLabel()
        {
            return rightLabel_;
        }

        public void UpdateSoftLabel()
        {
        }

        public void SetLinearFilterEnable(bool enable)
        {
        }

        public SurfaceManagerBase GetSurfaceManager()
        {
            return surfaceManager_;
        }

        public void SetSurfaceManager(SurfaceManagerBase surfaceManager)
        {
            surfaceManager_ = surfaceManager;
        }

        public static void OpenBrowser(string url)
        {
            Host.Print("browser: " + url);
        }

        public static void Vibrator(int ms)
        {
        }
    }
}
