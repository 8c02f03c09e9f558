/*
 * Runs a tenant's elevator door through a four-state cycle: closed, opening, open, closing. Update
 * is called once per frame to advance the state, and SetAnime then turns it into a frame from 1 to
 * 4. While closed, once wait_cnt reaches 0, ChOpen decides whether to open: it opens for riders in
 * pro_inElevator or for someone at the front of tenant.procession. When the door is fully open,
 * each rider is given a staggered wait_elevatorOut on HumanManager's human_k list.
 */
using data_kasa;
using java.io;
using kairo.unity.util;

namespace game_kasa
{
    using InputStream = java.io.InputStream;
    using OutputStream = java.io.OutputStream;


    public class Elevator
    {
        /// <summary>
        /// A slot holding -1 is empty, and riders are packed from index 0, because the count in
        /// Update stops at the first -1. The elevator starts closed with wait_cnt at 0, so the
        /// first Update already calls ChOpen.
        /// </summary>
        public Elevator(Tenant in_tenant)
        {
            tenant = in_tenant;
            mode = MODE_CLOSE;
            pro_inElevator = new int[MAX_PROCESSTION];
            for (int i = 0; i < pro_inElevator.Length; i++)
            {
                pro_inElevator[i] = -1;
            }
        }

        public void Update()
        {
            // frame wraps at 1000 and is not saved by Serialize.
            frame = (frame + 1)%1000;
            switch (mode)
            {
                case MODE_OPEN:
                    // While open, the door first uses up any wait_cnt set by ChOpen, then counts
                    // door_cnt up to MAX_TO_CLOSE. With riders inside, it therefore stays open
                    // 35+44 frames.
                    if (wait_cnt > 0)
                    {
                        wait_cnt--;
                    }
                    else
                    {
                        door_cnt++;
                        if (door_cnt >= MAX_TO_CLOSE)
                        {
                            door_cnt = 0;
                            mode = MODE_OPEN_C;
                            num_inElevator = MAX_NUM;
                        }
                    }
                    break;

                case MODE_OPEN_C:
                    door_cnt++;
                    if (door_cnt == MAX_ANIMECNT)
                    {
                        door_cnt = 0;
                        mode = MODE_CLOSE;
                        // After closing, the elevator waits MAX_WAIT_TO_OPEN frames before ChOpen
                        // is tried again.
                        wait_cnt = MAX_WAIT_TO_OPEN;
                    }
                    break;

                case MODE_CLOSE:
                    //ドアを開けて入る順をantenntから見る。
                    if (wait_cnt > 0)
                    {
                        wait_cnt--;
                    }
                    else
                    {
                        // ChOpen is reached only once wait_cnt is 0, so its own countdown branch
                        // does not run from here.
                        bool iOpen = ChOpen();
                        if (iOpen)
                        {
                            mode = MODE_CLOSE_O;
                        }
                    }
                    break;

                case MODE_CLOSE_O:
                    door_cnt++;
                    if (door_cnt == MAX_ANIMECNT)
                    {
                        door_cnt = 0;
                        mode = MODE_OPEN;
                        var step = 10;
                        var num = 0;
                        // Counts the occupied slots up to the first empty one.
                        for (var i = 0; i < pro_inElevator.Length; i++)
                        {
                            if (pro_inElevator[i] == -1)
                            {
                                break;
                            }
                            num++;
                        }
                        //ドアから離れる順番によって時間差をつける
                        for (var i = 0; i < num; i++ )
                        {
                            // Spreads the exit waits from 1 to 35 by position, then limits each
                            // gap to the previous rider to step. With num=4, the raw values
                            // 1,12,23,35 become 1,11,21,31. With num=1, the source range has zero
                            // width, so the wait is 1.
                            var w = GameUtil.RateConvert(i, 0, num - 1, 1, MAX_WAIT_OUTCUSTOMER, true);
                            var humanID = pro_inElevator[i];
                            var human_k = HumanManager.GetInstance().human_k;
                            if (i >= 1 && w - human_k[(pro_inElevator[i -1])].wait_elevatorOut > step)
                            {
                                w = human_k[(pro_inElevator[i - 1])].wait_elevatorOut + step;
                            }
                            human_k[humanID].wait_elevatorOut = w;
                        }
                    }
                    break;
            }
            SetAnime();
        }

        /// <summary>
        /// door_cnt stays between 0 and 11 whenever this runs, because Update resets it to 0 on
        /// reaching 12. Opening maps 0 to frame 1 and 11 to frame 4, and door_cnt 6 gives 6*3/11+1
        /// = 2.
        /// </summary>
        public void SetAnime()
        {
            if (mode == MODE_OPEN)
            {
                animeF = 4;
            }
            else
            {
                if (mode == MODE_CLOSE)
                {
                    animeF = 1;
                }
                else
                {
                    if (mode == MODE_OPEN_C)
                    {
                        //closing
                        animeF = GameUtil.RateConvert(door_cnt, 0, MAX_ANIMECNT - 1, 4, 1, true);
                    }
                    else
                    {
                        if (mode == MODE_CLOSE_O)
                        {
                            //opening
                            animeF = GameUtil.RateConvert(door_cnt, 0, MAX_ANIMECNT - 1, 1, 4, true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Riders already inside take priority and also set a 35-frame hold before the door starts
        /// its close countdown. A waiting line only opens the door, without that hold.
        /// </summary>
        public bool ChOpen()
        {
            if (wait_cnt > 0)
            {
                wait_cnt--;
                return false;
            }
            if (pro_inElevator[0] != -1)
            {
                wait_cnt = MAX_WAIT_OUTCUSTOMER;
                num_inElevator = MAX_NUM;

                return true;
            }

            if (tenant.procession[0] != -1)
            {
                num_inElevator = MAX_NUM;

                return true;
            }

            return false;
        }

        public void Serialize(OutputStream os)
        {
            // Each value is cut to a short. frame, animeF and num_inElevator are not saved, and
            // animeF is rebuilt by the next Update. Deserialize reads the same order and relies on
            // both sides having MAX_PROCESSTION slots.
            StreamUtil.WriteShort(os, (short) mode);
            StreamUtil.WriteShort(os, (short) door_cnt);
            StreamUtil.WriteShort(os, (short) wait_cnt);

            for (int i = 0; i < pro_inElevator.Length; i++)
            {
                StreamUtil.WriteShort(os, (short) pro_inElevator[i]);
            }
        }


        public void Deserialize(InputStream stream)
        {
            mode = StreamUtil.ReadShort(stream);
            door_cnt = StreamUtil.ReadShort(stream);
            wait_cnt = StreamUtil.ReadShort(stream);

            for (int i = 0; i < pro_inElevator.Length; i++)
            {
                pro_inElevator[i] = StreamUtil.ReadShort(stream);
            }
        }

        public const int MODE_OPEN = 0;

        public const int MODE_CLOSE = 1;

        public const int MODE_OPEN_C = 2;

        public const int MODE_CLOSE_O = 3;

        public const int MAX_PROCESSTION = 4;

        public int mode;

        public int door_cnt;

        public int wait_cnt;

        public Tenant tenant;

        public int frame;

        public int animeF;

        public int num_inElevator;

        public int[] pro_inElevator = new int[MAX_PROCESSTION];

        /// <summary>
        /// These limits are static and not read-only, so changing one affects every elevator.
        /// </summary>
        public static int MAX_NUM = 12;

        public static int MAX_ANIMECNT = 12;

        public static int MAX_WAIT_OUTCUSTOMER = 35;


        public static int MAX_TO_CLOSE = 44;

        public static int MAX_WAIT_TO_OPEN = 20;
    }
}
