/*
 * Shared helpers for the game's movement and door code. They cover linear range mapping, clamping,
 * random offsets, rectangle overlap, key mapping, and formulas that give a starting velocity and a
 * per-frame acceleration for covering a distance in a set number of frames. The motion formulas
 * assume a step that adds acceleration to velocity and then velocity to position, as
 * EffectObj.Update does. Every member is static except Bezier and Pow.
 */
using data_kasa;

using java.lang;
using java.util;

namespace game_kasa
{
    public class GameUtil
    {
        /// <summary>
        /// Indexed by UP, DOWN, LEFT and RIGHT. Up here is y -1, while in DIRECT it is y +1.
        /// DRAW_DIRECT also has a fifth entry of {0,0}.
        /// </summary>
        public static readonly int[][] DRAW_DIRECT =
        {
            new int[]
            {0, - 1},
            new int[]
            {0, 1},
            new int[]
            {- 1, 0},
            new int[]
            {1, 0},
            new int[2]
        };

        public const int UP = 0;

        public const int DOWN = 1;

        public const int LEFT = 2;

        public const int RIGHT = 3;

        public static readonly int[][] DIRECT =
        {
            new int[]
            {0, 1},
            new int[]
            {0, - 1},
            new int[]
            {- 1, 0},
            new int[]
            {1, 0}
        };

        private static readonly JRandom random = new JRandom();

        //0~256(283)のemaパラメータを0~80に変換
        public static int ConvertGameEva(int param)
        {
            if (param < 256)
            {
                return RateConvert(param, 0, 256, 0, 80, true);
            }
            return RateConvert(param, 256, 1000, 80, 100, true);
        }

        /// <summary>
        /// A linear map with integer division that truncates toward zero. With ch_limit set, an x
        /// outside the source range returns the nearer target end, whichever way the source range
        /// runs. For example, (5,0,10,0,100) gives 50 and (15,0,10,0,100) gives 100. A zero-width
        /// source range returns c2min.
        /// </summary>
        public static int RateConvert(int x, int c1min, int c1max, int c2min, int c2max, bool ch_limit = true)
        {
            if (ch_limit)
            {
                if (((x < c1min) && (c1min < c1max)) || ((x > c1min) && (c1min > c1max)))
                {
                    return c2min;
                }
                if (((x > c1max) && (c1min < c1max)) || ((x < c1max) && (c1min > c1max)))
                {
                    return c2max;
                }
            }

            if ((c1max - c1min) == 0)
            {
                return c2min;
            }

            int result = (((x - c1min) * (c2max - c2min)) / (c1max - c1min)) + c2min;

            return result;
        }

        /// <summary>
        /// The long overload keeps the product from overflowing int. Unlike the int version,
        /// ch_limit has no default here.
        /// </summary>
        public static long RateConvert(long x, long c1min, long c1max, long c2min, long c2max, bool ch_limit)
        {
            if (ch_limit)
            {
                if (((x < c1min) && (c1min < c1max)) || ((x > c1min) && (c1min > c1max)))
                {
                    return c2min;
                }
                if (((x > c1max) && (c1min < c1max)) || ((x < c1max) && (c1min > c1max)))
                {
                    return c2max;
                }
            }

            if ((c1max - c1min) == 0)
            {
                return c2min;
            }

            long result = (((x - c1min) * (c2max - c2min)) / (c1max - c1min)) + c2min;
            return result;
        }

        public static float RateConvert(float x, float c1min, float c1max, float c2min, float c2max, bool ch_limit)
        {
            if (ch_limit)
            {
                if (((x < c1min) && (c1min < c1max)) || ((x > c1min) && (c1min > c1max)))
                {
                    return c2min;
                }
                if (((x > c1max) && (c1min < c1max)) || ((x < c1max) && (c1min > c1max)))
                {
                    return c2max;
                }
            }

            if ((c1max - c1min) == 0)
            {
                return c2min;
            }

            float result = (((x - c1min) * (c2max - c2min)) / (c1max - c1min)) + c2min;

            return result;
        }

        /// <summary>
        /// Adds a random value from rand_min to rand_max inclusive, then clamps the sum to the
        /// range ret_min to ret_max. rand_max - rand_min + 1 must be positive, because Random takes
        /// the remainder by it.
        /// </summary>
        public static int AddRand(int value, int rand_min, int rand_max, int ret_min, int ret_max)
        {
            value += Random(rand_max - rand_min + 1) + rand_min;
            if (value < ret_min)
            {
                value = ret_min;
            }
            else
            {
                if (value > ret_max)
                {
                    value = ret_max;
                }
            }
            return value;
        }

        /// <summary>
        /// RateChA and RateChB split X in the ratio a2:b2. For example, a2=1, b2=3 and X=100 give
        /// 25 and 75. A zero sum returns 0.
        /// </summary>
        public static float RateChA(float a2, float b2, float X)
        {
            if (a2 + b2 == 0)
            {
                return 0;
            }
            return X*a2/(a2 + b2);
        }

        public static float RateChB(float a2, float b2, float X)
        {
            if (a2 + b2 == 0)
            {
                return 0;
            }
            return X*b2/(a2 + b2);
        }

        /// <summary>
        /// A quadratic Bezier curve with t in fixed point from 0 to 4096. The weights sum to 4096
        /// squared, which is 0x1000000, so the division brings the result back to coordinates.
        /// t=2048 weights the three points 1/4, 1/2 and 1/4. The result array is reused when one is
        /// given.
        /// </summary>
        public int[] Bezier(long x1, long y1, long x2, long y2, long x3, long y3, int t, int[] result)
        {
            if (result == null)
            {
                result = new int[2];
            }
            long nmkl_x = x1*(4096 - t)*(4096 - t) + 2L*x2*t*(4096 - t) + x3*t*t;
            long nmkl_y = y1*(4096 - t)*(4096 - t) + 2L*y2*t*(4096 - t) + y3*t*t;
            result[0] = (int) (nmkl_x/0x1000000L);
            result[1] = (int) (nmkl_y/0x1000000L);
            return result;
        }

        /// <summary>
        /// Each rectangle spans x to x+w and y-h to y. The comparisons are strict, so rectangles
        /// that only touch edges still count as a hit.
        /// </summary>
        public static bool ChRectHitRect(int x1, int y1, int w1, int h1, int x2, int y2, int w2, int h2)
        {
            if ((x1 + w1) < x2)
            {
                return false;
            }
            if (x1 > (x2 + w2))
            {
                return false;
            }
            if (y1 < (y2 - h2))
            {
                return false;
            }
            if ((y1 - h1) > y2)
            {
                return false;
            }
            return true;
        }

        public static bool ChRectHitRect(float x1, float y1, float w1, float h1, float x2, float y2, float w2, float h2)
        {
            if ((x1 + w1) < x2)
            {
                return false;
            }
            if (x1 > (x2 + w2))
            {
                return false;
            }
            if (y1 < (y2 - h2))
            {
                return false;
            }
            if ((y1 - h1) > y2)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns 1 for y of 0 or below. Large results wrap on int overflow.
        /// </summary>
        public int Pow(int x, int y)
        {
            int ret = 1;
            if (y > 0)
            {
                ret = x;
            }
            for (int i = 1; i < y; i++)
            {
                ret *= x;
            }
            return ret;
        }

        public static int Random(int n)
        {
            // The remainder's magnitude is below n, so the result falls from 0 to n-1. n must not
            // be 0.
            return JMath.Abs(random.NextInt()%n);
        }

        /// <summary>
        /// max is applied first, so if min is greater than max, the result is min.
        /// </summary>
        public static int Clamp(int val, int min, int max)
        {
            if (val > max)
            {
                val = max;
            }
            if (val < min)
            {
                val = min;
            }
            return val;
        }


        public static long Clamp(long val, long min, long max)
        {
            if (val > max)
            {
                val = max;
            }
            if (val < min)
            {
                val = min;
            }
            return val;
        }

        public static int ClampMin(int val, int min)
        {
            if (val < min)
            {
                return min;
            }

            return val;
        }

        public static int ClampMax(int val, int max)
        {
            if (val > max)
            {
                return max;
            }

            return val;
        }

        public static long ClampMin(long val, long min)
        {
            if (val < min)
            {
                return min;
            }

            return val;
        }

        public static long ClampMax(long val, long max)
        {
            if (val > max)
            {
                return max;
            }

            return val;
        }


        /// <summary>
        /// Returns the index from 0 to 4 of the matching code, or -1 if none matches.
        /// </summary>
        public static int ConvertKeyToGameKey(int input_key)
        {
            int[] key = {131072, 524288, 65536, 262144, 1048576};
            int key_type = - 1;
            for (int i = 0; i < key.Length; i++)
            {
                if (input_key == key[i])
                {
                    key_type = i;
                    break;
                }
            }
            if (key_type == - 1)
            {
                return - 1;
            }
            return key_type;
        }

        public static float SetAMSet(float dis, int t1, int t2)
        {
            if (t1*(t1 + t2) == 0)
            {
                return 0;
            }
            return dis/(t1*(t1 + t2));
        }

        /// <summary>
        /// SetVStop and SetAStop together cover dis in t steps and reach velocity 0 at the last
        /// step. For dis=100 and t=11, v0=20 and a=-20/11. t must be greater than 1.
        /// </summary>
        public static float SetVStop(float dis, int t)
        {
            return 2*dis/(t - 1);
        }

        public static float SetAStop(float dis, int t)
        {
            return - 2*dis/(t*(t - 1));
        }

        /// <summary>
        /// SetVReturn and SetAReturn start at v0 and, after t steps, end with velocity -v0. For
        /// dis=100 and t=8, v0=20 and a=-5, the position goes 15, 25, 30, 30, 25, 15, 0, -20.
        /// </summary>
        public static float SetVReturn(float dis, int t)
        {
            return 2*dis/(t + 2);
        }

        public static float SetAReturn(float dis, int t)
        {
            return - 4*dis/(t*(t + 2));
        }

        public static float SetVVelocity(float dis, int t)
        {
            return dis/t;
        }

        /// <summary>
        /// Ignores its arguments and always returns 0.
        /// </summary>
        public static float SetAVelocity(float dis, int t)
        {
            return 0;
        }

        /// <summary>
        ///*  r=0から徐々に下がってく、三角波 **/
        /// </summary>
        public static float Convert_return(float time, int TIME, float DIS)
        {
            // A parabola that returns 0 outside the range 0 < time <= TIME. It peaks at DIS at the
            // half-way time and is back at 0 at TIME. For example, TIME=10 and DIS=100 give a=-8
            // and v=44, so time 5 gives 100 and time 10 gives 0.
            if (time <= 0)
            {
                return 0;
            }
            if (time > TIME)
            {
                return 0;
            }
            float a = (- 8*DIS)/(TIME*TIME);
            float v = 2*DIS/TIME - (a*(TIME + 2))/4;
            return v*time + ((time*(time + 1))*a)/2;
        }

        /// <summary>
        ///*速度が途中で下がる、加速度で割る場合  **/
        /// </summary>
        public static float SetVdecreV(float decre_rate, float DIS, int TIME)
        {
            // Together with SetAdecreV, chooses v0 and a so that T steps cover DIS while the
            // velocity ends at decre_rate times v0. For decre_rate=0, DIS=100 and T=9, v0=25 and
            // a=-25/9.
            return (2*DIS)/(2*TIME + (TIME + 1)*(decre_rate - 1));
        }

        public static float SetAdecreV(float decre_rate, float DIS, int TIME)
        {
            float a = (2*DIS)/(2*TIME + (TIME + 1)*(decre_rate - 1));
            return ((decre_rate - 1)*a)/TIME;
        }

        /// <summary>
        /// Solves T*v0 + a*T*(T+1)/2 = DIS for v0, given a.
        /// </summary>
        public static float SetV(float a, float DIS, int TIME)
        {
            return (DIS/TIME) - ((a*(TIME + 1))/2);
        }

        public static float GetA_fixV0DIS(float v0, float DIS, int TIME)
        {
            // Solves the same equation for a, given v0. For example, v0=0, DIS=55 and T=10 give
            // a=1, so the steps 1 to 10 add up to 55.
            float a = (2*(DIS - v0*TIME))/((TIME)*(TIME + 1));
            return a;
        }
    }
}
