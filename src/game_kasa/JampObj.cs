using java.io;
using kairo.unity.util;

namespace game_kasa
{
    /// <summary>
    /// A repeating hop: each cycle waits on the ground for wait frames, then spends time frames
    /// in the air on a parabola that peaks at dis. py is the height in 1/10000 pixels (callers
    /// draw at y - py / 10000).
    /// </summary>
    public class JampObj
    {
        public int py;

        private int base_py;
        private int dis;
        private int time;
        private int wait;
        private int cnt;

        public JampObj()
        {
        }

        public JampObj(int base_py, int dis, int time, int wait)
        {
            SetInitData(base_py, dis, time, wait);
        }

        /// <summary>Starts a new cycle: base_py is the ground height, dis the peak above it.</summary>
        public void SetInitData(int base_py, int dis, int time, int wait)
        {
            this.base_py = base_py;
            this.dis = dis;
            this.time = time;
            this.wait = wait;
            cnt = 0;
            py = base_py;
        }

        /// <summary>Advances one frame; true when a cycle has just ended (the hop landed).</summary>
        public bool Update()
        {
            cnt++;
            if (cnt >= GetAllTime())
            {
                cnt = 0;
                py = base_py;
                return true;
            }
            int t = cnt - wait;
            py = base_py;
            if (t > 0 && t < time)
            {
                py += (int)(4L * dis * t * (time - t) / ((long)time * time));
            }
            return false;
        }

        /// <summary>Frames in one cycle.</summary>
        public int GetAllTime()
        {
            return wait + time;
        }

        /// <summary>True while off the ground.</summary>
        public bool ChAir()
        {
            return cnt > wait && cnt < wait + time;
        }

        public void Serialize(OutputStream os)
        {
            StreamUtil.WriteInt(os, base_py);
            StreamUtil.WriteInt(os, dis);
            StreamUtil.WriteInt(os, time);
            StreamUtil.WriteInt(os, wait);
            StreamUtil.WriteInt(os, cnt);
            StreamUtil.WriteInt(os, py);
        }

        public void Deserialize(InputStream stream)
        {
            base_py = StreamUtil.ReadInt(stream);
            dis = StreamUtil.ReadInt(stream);
            time = StreamUtil.ReadInt(stream);
            wait = StreamUtil.ReadInt(stream);
            cnt = StreamUtil.ReadInt(stream);
            py = StreamUtil.ReadInt(stream);
        }
    }
}
