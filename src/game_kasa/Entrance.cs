/*
 * Runs an entrance door through the same four states as the elevator. It opens only when
 * OpenCommand is called, and it closes again by itself after MAX_TO_CLOSE frames. Update is called
 * once per frame to advance the state, and SetAnime maps the state and door_cnt to a frame from 1
 * to 4. Serialize and Deserialize carry mode and door_cnt only.
 */
using java.io;

using kairo.unity.util;

namespace game_kasa
{
    using InputStream = java.io.InputStream;
    using OutputStream = java.io.OutputStream;


    public class Entrance
    {
        public Entrance(data_kasa.Tenant in_tenant)
        {
            tenant = in_tenant;
            mode = MODE_CLOSE;
        }

        public void Update()
        {
            frame = (frame + 1) % 1000;
            switch (mode)
            {
                case MODE_OPEN:
                    // Counts up from 0, which is the value OpenCommand resets it to, so each
                    // command restarts the full 44 frames of staying open.
                    door_cnt++;

                    if (door_cnt >= MAX_TO_CLOSE)
                    {
                        door_cnt = 0;
                        mode = MODE_OPEN_C;
                    }
                    break;

                case MODE_OPEN_C:
                    door_cnt++;
                    if (door_cnt == MAX_ANIMECNT)
                    {
                        door_cnt = 0;
                        mode = MODE_CLOSE;
                    }
                    break;

                // A closed door waits here until OpenCommand is called.
                case MODE_CLOSE:
                    break;

                case MODE_CLOSE_O:
                    // Opening counts down from where OpenCommand left door_cnt. From fully closed
                    // it starts at 12 and takes 12 frames. From partway through closing it keeps
                    // the current count, so the door reopens in as many frames as it had spent
                    // closing, for example 5.
                    door_cnt--;
                    if (door_cnt <= 0)
                    {
                        door_cnt = 0;
                        mode = MODE_OPEN;
                    }
                    break;
            }
            SetAnime();
        }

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
                        // This uses the same 4-to-1 mapping as closing, but door_cnt falls here,
                        // so the frame rises. door_cnt 11 gives 1, door_cnt 5 gives (5*-3)/11+4 =
                        // 3, and reaching 0 switches to open, which shows 4.
                        if (mode == MODE_CLOSE_O)
                        {
                            //opening
                            animeF = GameUtil.RateConvert(door_cnt, 0, MAX_ANIMECNT - 1, 4, 1, true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Calling this while the door is opening changes nothing.
        /// </summary>
        public void OpenCommand()
        {
            if (mode == MODE_OPEN)
            {
                door_cnt = 0;
            }
            else
            {
                if (mode == MODE_CLOSE)
                {
                    door_cnt = MAX_ANIMECNT;
                    mode = MODE_CLOSE_O;
                }
                else
                {
                    if (mode == MODE_OPEN_C)
                    {
                        mode = MODE_CLOSE_O;
                    }
                    else
                    {
                        if (mode == MODE_CLOSE_O)
                        {
                        }
                    }
                }
            }
        }

        public void Serialize(OutputStream os)
        {
            // frame and animeF are not saved, and animeF is recomputed on the next Update.
            StreamUtil.WriteInt(os, mode);
            StreamUtil.WriteInt(os, door_cnt);
        }

        public void Deserialize(InputStream stream)
        {
            mode = StreamUtil.ReadInt(stream);
            door_cnt = StreamUtil.ReadInt(stream);
        }

        public const int MODE_OPEN = 0;

        public const int MODE_CLOSE = 1;

        public const int MODE_OPEN_C = 2;

        public const int MODE_CLOSE_O = 3;

        public int mode;

        public int door_cnt;

        public data_kasa.Tenant tenant;

        public int frame;

        public int animeF;

        public static int MAX_ANIMECNT = 12;

        public static int MAX_TO_CLOSE = 44;
    }
}
