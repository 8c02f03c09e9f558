/*
 * Moves an effect on two axes, x at index 0 and y at index 1, as an offset that starts at 0. It
 * travels for END_TIME frames and then stays in place for stop_time more frames before it ends.
 * SetInitData chooses a starting velocity and acceleration by mode and sets flg_exist. Update then
 * advances one frame per call after counting down wait. Serialize and Deserialize save the motion
 * state only while flg_exist is set. GetEffectParam is separate: it fills a single static array
 * that all callers share.
 */
using data_kasa;

using java.io;

using kairo.unity.util;

namespace game_kasa
{
    using InputStream = java.io.InputStream;
    using OutputStream = java.io.OutputStream;


    public class EffectObj
    {
        /// <summary>
        /// The constructor leaves flg_exist false, so Update and Serialize do almost nothing until
        /// SetInitData runs.
        /// </summary>
        public EffectObj()
        {
            pos = new int[2];
            v = new int[2];
            a = new int[2];
            DIS = new int[2];
            START_POS = new int[2];
        }

        public void SetInitData(int in_img_id, int in_ef_id, int move_mode, int dis_x, int dis_y,
                                int end_time, int in_wait, int in_stopTime, int start_posX, int start_posY)
        {
            flg_exist = true;
            img_id = in_img_id;
            ef_id = in_ef_id;
            time = 0;
            DIS[0] = dis_x;
            DIS[1] = dis_y;
            END_TIME = end_time;
            wait = in_wait;
            stop_time = in_stopTime;
            pos[0] = 0;
            pos[1] = 0;
            // Constant speed uses integer division, so the remainder is lost. For example,
            // dis_x=100 with END_TIME=30 gives v=3, and the offset ends at 90, not 100. The
            // END_TIME 0 branch keeps the division from dividing by zero.
            if (move_mode == EFMODE_VELOCITY)
            {
                if (END_TIME == 0)
                {
                    v[0] = v[1] = 0;
                }
                else
                {
                    v[0] = DIS[0] / END_TIME;
                    v[1] = DIS[1] / END_TIME;
                }

                a[0] = a[1] = 0;
            }
            else
            {
                // Eases out to a stop. For dis=100 and END_TIME=11, SetVStop gives 20 and SetAStop
                // gives about -1.82, which truncates to -1. The int casts therefore change the
                // distance actually covered. Any other move_mode keeps whatever v and a held
                // before.
                if (move_mode == EFMODE_V0)
                {
                    v[0] = (int) GameUtil.SetVStop(DIS[0], END_TIME);
                    v[1] = (int) GameUtil.SetVStop(DIS[1], END_TIME);
                    a[0] = (int) GameUtil.SetAStop(DIS[0], END_TIME);
                    a[1] = (int) GameUtil.SetAStop(DIS[1], END_TIME);
                }
            }

            // START_POS is only stored, saved and restored here. Update moves pos, which is an
            // offset from 0.
            START_POS[0] = start_posX;
            START_POS[1] = start_posY;
        }

        public void Update()
        {
            if (!flg_exist)
            {
                return;
            }
            
            // While wait is above 0, time does not advance, so the whole motion is shifted later
            // by the wait.
            if (wait > 0)
            {
                wait--;
                return;
            }

            // Acceleration is added before the position moves, which matches the step the GameUtil
            // motion formulas assume. With END_TIME=30 and stop_time=10, the effect moves while
            // time is 0 to 29, holds still, and ends when time reaches 40.
            if (time < END_TIME)
            {
                for (int i = 0; i < 2; i++)
                {
                    v[i] += a[i];
                    pos[i] += v[i];
                }
            }

            time++;

            if (time >= END_TIME + stop_time)
            {
                flg_exist = false;
            }
        }

        public void Serialize(OutputStream os)
        {
            // A dead effect writes only the flag. Deserialize stops at the same point, so a dead
            // effect's other fields keep whatever values they already held.
            StreamUtil.WriteBoolean(os, flg_exist);

            if (!flg_exist)
            {
                return;
            }
            
            StreamUtil.WriteInt(os, img_id);
            StreamUtil.WriteInt(os, ef_id);
            StreamUtil.WriteInt(os, wait);
            StreamUtil.WriteInt(os, stop_time);
            StreamUtil.WriteInt(os, pos[0]);
            StreamUtil.WriteInt(os, pos[1]);
            StreamUtil.WriteInt(os, v[0]);
            StreamUtil.WriteInt(os, v[1]);
            StreamUtil.WriteInt(os, a[0]);
            StreamUtil.WriteInt(os, a[1]);
            StreamUtil.WriteInt(os, time);
            StreamUtil.WriteInt(os, DIS[0]);
            StreamUtil.WriteInt(os, DIS[1]);
            StreamUtil.WriteInt(os, END_TIME);
            StreamUtil.WriteInt(os, START_POS[0]);
            StreamUtil.WriteInt(os, START_POS[1]);
        }

        public void Deserialize(InputStream stream)
        {
            flg_exist = StreamUtil.ReadBoolean(stream);
            if (!flg_exist)
            {
                return;
            }
            
            img_id = StreamUtil.ReadInt(stream);
            ef_id = StreamUtil.ReadInt(stream);
            wait = StreamUtil.ReadInt(stream);
            stop_time = StreamUtil.ReadInt(stream);
            pos[0] = StreamUtil.ReadInt(stream);
            pos[1] = StreamUtil.ReadInt(stream);
            v[0] = StreamUtil.ReadInt(stream);
            v[1] = StreamUtil.ReadInt(stream);
            a[0] = StreamUtil.ReadInt(stream);
            a[1] = StreamUtil.ReadInt(stream);
            time = StreamUtil.ReadInt(stream);
            DIS[0] = StreamUtil.ReadInt(stream);
            DIS[1] = StreamUtil.ReadInt(stream);
            END_TIME = StreamUtil.ReadInt(stream);
            START_POS[0] = StreamUtil.ReadInt(stream);
            START_POS[1] = StreamUtil.ReadInt(stream);
        }

        /// <summary>
        /// Every call returns the same static array, so a later call overwrites what an earlier
        /// caller holds. For 71, ef_id%16*14 and ef_id/16*14 give the cell position in a grid 16
        /// cells wide with 14-unit cells. For example, ef_id=18 gives 28,14. For 75, only indices 0
        /// and 4 are written. Any other img_id returns the array unchanged.
        /// </summary>
        public static int[] GetEffectParam(int img_id, int ef_id)
        {
            if (img_id == 71)
            {
                ef_param[0] = ef_id % 16*14;
                ef_param[1] = ef_id / 16*14;
                ef_param[2] = 14;
                ef_param[3] = 14;
                ef_param[4] = 71;
            }
            else if (img_id == 75)
            {
                ef_param[0] = 7;
                ef_param[4] = 75;
            }
            return ef_param;
        }

        public int GetWait()
        {
            return wait;
        }

        public const int EFMODE_VELOCITY = 0;

        public const int EFMODE_V0 = 1;

        public const int EFID_TENANTICON = 0;

        public const int EFID_TENANTICON_NUM = 64;

        public bool flg_exist;

        public int img_id;

        public int ef_id;

        public int wait;

        public int stop_time;

        public int[] pos;

        public int[] v;

        public int[] a;

        public int time;

        public int[] DIS;

        public int END_TIME;

        public int[] START_POS;

        internal static int[] ef_param = new int[5];
    }
}
