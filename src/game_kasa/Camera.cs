using form;

namespace game_kasa
{
    /// <summary>
    /// The view onto the store and the conversions between its three coordinate systems:
    /// - global: the simulation's units (Vector3D), 6 per pixel; x to the right, y up, z the depth
    ///   into a floor, which shows as height on screen (a 16 px passage is z 0 to 96);
    /// - screen: the store's pixel layout, y up, with the left edge of column 15 (Map.STEP_Y) at
    ///   x 0 and the bottom of the ground floor (Map.OFF_GFLOOR) at y 0;
    /// - camera: pixels on the view, y down, (0, 0) its top left corner.
    /// A cell is 32 px wide and 48 px high: a 32 px shop over a 16 px passage.
    /// </summary>
    public class Camera
    {
        public const int MAP_SCREEN_TENANT_W = 32;
        public const int MAP_SCREEN_TENANT_H = 32;
        public const int MAP_SCREEN_PASSAGE_LEN = 16;
        // Cells touch: no gap beside or above them, and no sideways shift for depth.
        public const int MAP_SCREEN_TENANT_MA_SIDE = 0;
        public const int MAP_SCREEN_TENANT_MA_TOP = 0;
        public const int MAP_SCREEN_ADD_Z_ADD_X = 0;

        private const int FLOOR_SCREEN_H = MAP_SCREEN_TENANT_H + MAP_SCREEN_PASSAGE_LEN + MAP_SCREEN_TENANT_MA_TOP;

        public const int DEPART_SCREEN_LEFT = -MAP_SCREEN_TENANT_W * Map.STEP_Y;                                  // -480
        public const int DEPART_SCREEN_RIGHT = DEPART_SCREEN_LEFT + MAP_SCREEN_TENANT_W * Map.HOUSENUMBER_MAX;    // 480
        public const int DEPART_SCREEN_BOTTOM = -FLOOR_SCREEN_H * Map.OFF_GFLOOR;                                 // -240
        public const int DEPART_SCREEN_TOP = DEPART_SCREEN_BOTTOM + FLOOR_SCREEN_H * Map.FLOOR_MAX;               // 720

        // Global units per pixel: a stair point 16 px deep is z 96, and the helicopter lands at z
        // 126 on its shadow drawn 21 px up.
        private const int GLOBAL_PER_PIXEL = 6;

        public const float DEPART_GLOBAL_BLOCK_W = MAP_SCREEN_TENANT_W * GLOBAL_PER_PIXEL;           // 192
        public const float DEPART_GLOBAL_BLOCK_H = FLOOR_SCREEN_H * GLOBAL_PER_PIXEL;                // 288
        public const float DEPART_GLOBAL_LEFT = DEPART_SCREEN_LEFT * GLOBAL_PER_PIXEL;               // -2880
        public const float DEPART_GLOBAL_RIGHT = DEPART_SCREEN_RIGHT * GLOBAL_PER_PIXEL;             // 2880
        public const float DEPART_GLOBAL_BOTTOM = DEPART_SCREEN_BOTTOM * GLOBAL_PER_PIXEL;           // -1440
        public const float DEPART_GLOBAL_TOP = DEPART_SCREEN_TOP * GLOBAL_PER_PIXEL;                 // 4320

        /// <summary>Room in pixels kept below the lowest floor when the view is at its lowest.</summary>
        public static int CURSOR_MOVE_Y_DOWN = 48;
        /// <summary>Touch radius in pixels for picking on the map; FLG_DISP_HITR 1 shows it.</summary>
        public static int HIT_R = 16;
        public static int FLG_DISP_HITR = 0;
        /// <summary>Pixels per frame that the view moves when it follows or refocuses.</summary>
        public static int modosuSpeedDefault = 16;

        /// <summary>
        /// 0 free, 1 moving onto scope_obj, 2 following it, 3 moving to a focus point, 5 building
        /// (set by the build list).
        /// </summary>
        public int camera_mode;
        /// <summary>The Human_K that the view follows in modes 1 and 2.</summary>
        public object scope_obj;

        private static Camera instance = null;

        // The screen point at the middle of the view, and the range it may take.
        private float center_x;
        private float center_y;
        private float limit_left = float.MinValue;
        private float limit_right = float.MaxValue;
        private float limit_bottom = float.MinValue;
        private float limit_top = float.MaxValue;
        private float focus_x;
        private float focus_y;

        public static Camera GetInstance()
        {
            if (instance == null)
            {
                instance = new Camera();
            }
            return instance;
        }

        public Camera()
        {
            // The two middle entrances, with the ground CURSOR_MOVE_Y_DOWN above the bottom edge.
            center_x = 0;
            center_y = TestForm.VIEW_H / 2 - CURSOR_MOVE_Y_DOWN;
        }

        /// <summary>
        /// Sets the range of the view from the buildable area (Map.GetSetSpaceAddress): one cell
        /// beyond it at the sides, the roof and a floor of sky above it, CURSOR_MOVE_Y_DOWN below
        /// its lowest floor. An area smaller than the view is centred, or kept on its lowest floor.
        /// </summary>
        public void SetCameraLimitData()
        {
            int[] space = Map.GetInstance().GetSetSpaceAddress();
            float left = DEPART_SCREEN_LEFT + MAP_SCREEN_TENANT_W * (space[2] - 1);
            float right = DEPART_SCREEN_LEFT + MAP_SCREEN_TENANT_W * (space[3] + 2);
            float bottom = DEPART_SCREEN_BOTTOM + FLOOR_SCREEN_H * space[1];
            float top = DEPART_SCREEN_BOTTOM + FLOOR_SCREEN_H * (space[0] + 2);
            float half_w = TestForm.VIEW_W / 2;
            float half_h = TestForm.VIEW_H / 2;

            limit_left = left + half_w;
            limit_right = right - half_w;
            if (limit_left > limit_right)
            {
                limit_left = (left + right) / 2;
                limit_right = limit_left;
            }
            limit_bottom = bottom - CURSOR_MOVE_Y_DOWN + half_h;
            limit_top = top - half_h;
            if (limit_top < limit_bottom)
            {
                limit_top = limit_bottom;
            }
            Clamp();
        }

        /// <summary>Follows the person with that index in HumanManager.human_k.</summary>
        public void SetScopeMode(int human_id)
        {
            scope_obj = HumanManager.GetInstance().human_k[human_id];
            camera_mode = 1;
        }

        /// <summary>Moves the view to centre on a screen point, then leaves it free.</summary>
        public void SetAutoFocusMode(Vector3D screen_pos)
        {
            focus_x = screen_pos.x;
            focus_y = screen_pos.y;
            scope_obj = null;
            camera_mode = 3;
        }

        /// <summary>Once a frame: moves the view as its mode asks and keeps it in range.</summary>
        public void Update()
        {
            if (camera_mode == 1 || camera_mode == 2)
            {
                Human_K human = scope_obj as Human_K;
                if (human == null || human.flg_exist != 1)
                {
                    camera_mode = 0;
                    scope_obj = null;
                }
                else if (MoveTo(human.screen_pos.x, human.screen_pos.y))
                {
                    camera_mode = 2;
                }
            }
            else if (camera_mode == 3)
            {
                if (MoveTo(focus_x, focus_y))
                {
                    camera_mode = 0;
                }
            }
            Clamp();
        }

        public static int[] ConvertGlobalToScreen(Vector3D pos)
        {
            return new int[] { Floor(ScreenX(pos)), Floor(ScreenY(pos)) };
        }

        public static Vector3D ConvertGlobalToScreen(Vector3D pos, Vector3D var_out)
        {
            var_out.Set(ScreenX(pos), ScreenY(pos), 0f);
            return var_out;
        }

        public static int[] ConvertScreenToCamera(int[] screen_pos)
        {
            return ToCamera(screen_pos[0], screen_pos[1], new int[2]);
        }

        public static int[] ConvertScreenToCamera(Vector3D screen_pos)
        {
            return ToCamera(screen_pos.x, screen_pos.y, new int[2]);
        }

        /// <summary>Writes the camera position of pos into var_out and returns it.</summary>
        public static int[] ConvertGlobalToCamera(Vector3D pos, int[] var_out)
        {
            return ToCamera(ScreenX(pos), ScreenY(pos), var_out);
        }

        /// <summary>True when the rectangle (camera pixels) overlaps the view.</summary>
        public static bool ChDisplayable(int x, int y, int w, int h)
        {
            return x < TestForm.VIEW_W && x + w > 0 && y < TestForm.VIEW_H && y + h > 0;
        }

        private static float ScreenX(Vector3D pos)
        {
            return DEPART_SCREEN_LEFT + (pos.x - DEPART_GLOBAL_LEFT) / GLOBAL_PER_PIXEL;
        }

        // Depth raises a point on screen at the same scale as height.
        private static float ScreenY(Vector3D pos)
        {
            return DEPART_SCREEN_BOTTOM + (pos.y - DEPART_GLOBAL_BOTTOM + pos.z) / GLOBAL_PER_PIXEL;
        }

        private static int[] ToCamera(float screen_x, float screen_y, int[] var_out)
        {
            Camera c = GetInstance();
            var_out[0] = Floor(screen_x - (c.center_x - TestForm.VIEW_W / 2));
            var_out[1] = Floor((c.center_y + TestForm.VIEW_H / 2) - screen_y);
            return var_out;
        }

        private static int Floor(float v)
        {
            return (int)System.Math.Floor(v);
        }

        /// <summary>Steps the centre toward the point (kept in range); true once it is there.</summary>
        private bool MoveTo(float x, float y)
        {
            x = System.Math.Clamp(x, limit_left, limit_right);
            y = System.Math.Clamp(y, limit_bottom, limit_top);
            float step = System.Math.Max(1, modosuSpeedDefault);
            center_x = Approach(center_x, x, step);
            center_y = Approach(center_y, y, step);
            return center_x == x && center_y == y;
        }

        private static float Approach(float from, float to, float step)
        {
            if (System.Math.Abs(to - from) <= step)
            {
                return to;
            }
            return from < to ? from + step : from - step;
        }

        private void Clamp()
        {
            center_x = System.Math.Clamp(center_x, limit_left, limit_right);
            center_y = System.Math.Clamp(center_y, limit_bottom, limit_top);
        }
    }
}
