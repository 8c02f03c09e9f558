/*
 * Moves and draws one figure in the building simulation; its data is the data_kasa.Customer in
 * c_data, and when c_data.regular_info is 2 it is drawn from apdat_.clerk and can play clerk
 * actions. Each frame Update resets per-frame flags and calls Script, which runs the head of a
 * queue of int[] commands in script_. The command handlers walk the figure between map blocks, up
 * and down stair chips, through elevators and entrances, into tenant lines and use spaces, and to
 * the register, and finally remove it by setting flg_exist to 0. Planned steps sit in route_data,
 * which Move_driveRoute turns into commands, and handlers share pos, old_pos, v, mpoint_index,
 * cnt_anime and the bit words flg_move and flg_anime. Tenant lines, use slots, stock and the
 * register owner live on the shared Map tenants and are changed in place here. Draw_chInsert and
 * the Insert_ methods hand sprites and overlays to the renderer, and Serialize and Deserialize
 * store most of the state in one fixed field order.
 */
namespace game_kasa {
    /// <summary>
    /// One instance per figure slot. The constructor only sets up singletons and the effect ring;
    /// SetBaseData must run before the first Update to place the figure and clear its flags, script
    /// and route.
    /// </summary>
    public class Human_K {
        /// <summary>
        /// Command ids stored in element 0 of each int[] in script_, and Script chooses a handler
        /// by them. Elements 1 to 3 are normally address x, address y and eva_speed. SCR_MOVE_ROUTE
        /// carries a fifth element and SCR_WAIT has only three.
        /// </summary>
        public const int SCR_MOVE = 0;
        public const int SCR_WAIT = 1;
        public const int SCR_MOVE_ROUTE = 2;
        public const int SCR_STEP_UP = 3;
        public const int SCR_STEP_UP_MAIN = 4;
        public const int SCR_STEP_DOWN = 5;
        public const int SCR_STEP_DOWN_MAIN = 6;
        public const int SCR_ELEVATOR_IN = 7;
        public const int SCR_ELEVATOR_OUT = 8;
        public const int SCR_ELEVATOR_USE = 9;
        public const int SCR_ENTRANCE_IN_PRI = 10;
        public const int SCR_ENTRANCE_IN = 11;
        public const int SCR_ENTRANCE_OUT = 12;
        public const int SCR_TENANT_LINE_PRI = 13;
        public const int SCR_TENANT_LINE = 14;
        public const int SCR_TENANT_USE_TERMINAL = 15;
        public const int SCR_TENANT_USE_BUYITEM = 16;
        public const int SCR_TENANT_USE_DINNER = 17;
        public const int SCR_TENANT_USE_TOLET = 18;
        public const int SCR_TENANT_USE_REST = 19;
        public const int SCR_TENANT_USE_PLAY = 20;
        public const int SCR_TENANT_USE_REFRESH = 21;
        public const int SCR_TENANT_USE_ADMIRE = 22;
        public const int SCR_TENANT_USE_REGI = 23;
        public const int SCR_TENANT_USE_OLD = 24;
        public const int SCR_TENANT_OUT = 25;
        public const int SCR_DRIVE_ROUTE = 26;
        public const int SCR_MOVE_IMPOSSIBLE = 27;
        public const int SCR_MOVE_IMPOSSIBLE_GROUND = 28;
        public const int SCR_GET_HAPPY = 29;
        public const int SCR_GET_HEART = 30;
        public const int SCR_FUKIDASHI2 = 31;
        public const int SCR_USEREGI = 32;
        public const int SCR_JAMP = 33;
        public const int SCR_SEARCH_ROUTE = 34;
        public const int SCR_CLERK_ACTION = 35;
        public const int SCR_MOVE_TENANT_CENTER = 36;

        /// <summary>
        /// Length of inTenant_buyList. The take-item loops stop once inTenant_buyIndex reaches it,
        /// and the use handlers end a stay when it is reached.
        /// </summary>
        public const int INTENANT_BUYITEM_MAX = 15;

        /// <summary>
        /// Bits in flg_anime, set and cleared with BitUtil.On and Off. ANIME_WALK and ANIME_DIRECT
        /// qualify the walk sprite and facing. Draw tests the action bits from ANIME_USEREGI to
        /// ANIME_ADMIRE in an if-else chain, so if several are set the first one in that chain
        /// picks the sprite.
        /// </summary>
        public const int ANIME_WALK = 1;
        public const int ANIME_DIRECT = 2;
        public const int ANIME_USEREGI = 4;
        public const int ANIME_JAMP = 8;
        public const int ANIME_CLERKACT = 16;
        public const int ANIME_TEATIME = 32;
        public const int ANIME_GETITEM = 64;
        public const int ANIME_ROTATE = 128;
        public const int ANIME_TOLET = 256;
        public const int ANIME_REST = 512;
        public const int ANIME_REFRESH = 1024;
        public const int ANIME_ADMIRE = 2048;

        /// <summary>
        /// Bits in flg_move. Update clears FLG_ELEVATOR_HIDE_BACK, FLG_ESCALATOR_USE and
        /// FLG_STAIR_USE at the start of every frame, so the handlers that need them set them again
        /// on each frame. The other bits stay until a handler or SetBaseData clears them.
        /// </summary>
        public const int FLG_RETURNROUTE = 1;
        public const int FLG_HASHIGO = 2;
        public const int FLG_MOVE_IMPOSSIBLE = 4;
        public const int FLG_ELEVATOR_IN = 8;
        public const int FLG_ELEVATOR_HIDE_BACK = 16;
        public const int FLG_ELEVATOR_OUT_CLO = 32;
        public const int FLG_ELEVATOR_OUT_GO = 64;
        public const int FLG_ESCALATOR_USE = 128;
        public const int FLG_BUY = 256;
        public const int FLG_SHOPPING_BAG = 512;
        public const int FLG_NODISP_BAG = 1024;
        public const int FLG_SHOPPING_CAGO = 2048;
        public const int FLG_SHOPPING_TABLE = 4096;
        public const int FLG_STAIR_USE = 8192;

        public const int ITEM_BAG_NUM = 4;

        public const int DRAW_MODE_DRAW = 0;
        public const int DRAW_MODE_ZSORT = 1;
        public const int DRAW_MODE_H_ZSORT = 2;

        /// <summary>
        /// Size of the ef_tenantItem ring. ef_tenantItem_index wraps modulo this, so an eleventh
        /// item effect reuses the slot of the first.
        /// </summary>
        public const int EF_TENANTITEM_NUM = 10;

        /// <summary>
        /// Type ids for GetHumanSpeed. Types 1 to 4 give per-frame speeds that the walking code
        /// feeds to RateChA and RateChB. Type 5 gives how many frames each walk frame is held.
        /// Types 6 to 9 give how many frames a stair, escalator or elevator leg lasts, and the
        /// handlers divide a distance by that count.
        /// </summary>
        public const int GET_TYPE_SPD_VX = 1;
        public const int GET_TYPE_SPD_V_ELSE = 2;
        public const int GET_TYPE_SPD_TENANT_IN = 3;
        public const int GET_TYPE_SPD_TENANT_OUT = 4;
        public const int GET_TYPE_SPD_ANIME_TIME = 5;
        public const int GET_TYPE_SPD_STAIR1 = 6;
        public const int GET_TYPE_SPD_STAIR2 = 7;
        public const int GET_TYPE_SPD_ESCALATOR = 8;
        public const int GET_TYPE_SPD_ELEVATOR = 9;

        //-----------------------------
        static main.AppData apdat_ = null;
        static kairo.unity.ui.Canvas canvas_ = null;
        /// <summary>
        /// PlayerData singleton, read for flg_fever and for the event bits in flg_eventAct3.
        /// </summary>
        data_kasa.PlayerData p_data = null;
        /// <summary>
        /// Insert position used by AddCommand. It is -1 outside Script, and then AddCommand
        /// appends. While a handler runs it starts at 1, just behind the running command at index
        /// 0, and it moves up with each insert, so commands a handler adds run next and in the
        /// order they were added.
        /// </summary>
        int insertScriptIndex_ = -1;

        //------------------------------
        public java.util.Vector script_ = new java.util.Vector();

        /// <summary>
        /// Planned route as int[3] steps {x, floor row, flags}. Move_driveRoute reads and removes
        /// from the end, so the last element is always the next step. A flags value with bit 2 set
        /// marks an elevator step.
        /// </summary>
        public java.util.Vector route_data = new java.util.Vector();
        /// <summary>
        /// Global position that the handlers move. Its z grows toward the back of a block: values
        /// above 96 count as behind the hall, and entrances and elevators use the depth 115.2.
        /// </summary>
        public Vector3D pos = new Vector3D();
        /// <summary>
        /// Previous position. Update saves it before Script and most handlers save it again before
        /// each step, because the crossing tests compare old and new values against a target and
        /// step back to it when a move fails.
        /// </summary>
        public Vector3D old_pos = new Vector3D();
        /// <summary>
        /// Goal inside a tenant, set by SetGoalPos and walked to by the tenant-use handlers through
        /// MoveToGoalPos.
        /// </summary>
        public Vector3D g_pos = new Vector3D();
        /// <summary>
        /// Screen position of pos, refreshed at the end of each Update and read when a heart effect
        /// captures where to show its number.
        /// </summary>
        public Vector3D screen_pos = new Vector3D();
        /// <summary>
        /// Per-frame step. Handlers set it from speeds or leg times, flip its signs toward the
        /// target, and add it to pos.
        /// </summary>
        public Vector3D v = new Vector3D();
        public Vector3D a = new Vector3D();
        public Vector3D elevatorOut_pos = new Vector3D();
        /// <summary>
        /// Set to 0 to remove the figure: on leaving through an entrance, leaving the allowed
        /// column range, giving up in Move_imPossible, or, for regular_info 2, standing on a
        /// missing block. Proc_clerkAction skips figures at 0.
        /// </summary>
        public int flg_exist;
        public int id;
        /// <summary>
        /// Frame counter that Update wraps into 0 to 999. Route retries key off frame % 100, and
        /// the walk sprite off frame modulo the animation period.
        /// </summary>
        public int frame;
        public int flg_anime;
        public int cnt_anime;
        public int flg_move;
        /// <summary>
        /// Walk sprite index, 0 or 1 by facing, set in Insert_zSort and Draw and also used to
        /// offset the marker drawn over regular_info 1 figures.
        /// </summary>
        public int seb_id;
        public int img_id;
        /// <summary>
        /// Set to 5 when InitPosData places the figure at an entrance.
        /// </summary>
        public int floor_number;
        /// <summary>
        /// Current block as {column, floor row}. Update and most handlers recompute it from pos
        /// with GetAddressFromGlobal, and tenants are looked up as
        /// Map.tenant[address[1]][address[0]].
        /// </summary>
        public int[] address = new int[2];
        /// <summary>
        /// Destination block of the current trip. When route_data runs out, Move_driveRoute queues
        /// the final Move and SCR_TENANT_LINE_PRI to it.
        /// </summary>
        public int[] goal_address = new int[2];
        /// <summary>
        /// Chip id the destination tenant must still have. Move_tenantLinePri and
        /// Move_tenantUseRegi compare it with the tenant actually found and reroute or leave when
        /// it differs.
        /// </summary>
        public int goal_tenantId;
        /// <summary>
        /// Frames to stand still after the doors reach mode 0, counted down by Move_elevatorOut
        /// before the figure steps out.
        /// </summary>
        public int wait_elevatorOut;
        /// <summary>
        /// Frame of the bag sprite, set by Proc_tenantUse from c_data.num_buyItem and passed to
        /// DrawSeb on return routes.
        /// </summary>
        public int item_bag;
        /// <summary>
        /// Step index shared by several handlers. In the stair handlers it is the current point of
        /// the stair chip; in the entrance and tenant-use handlers it is the phase 0, 1 or 2. The
        /// entry commands (StepUp, StepDown, EntranceInPri, TenantLinePri, UseTerminal) set it for
        /// the handler that follows.
        /// </summary>
        public int mpoint_index;
        /// <summary>
        /// 0 or 1, chosen at random. It picks the left or right side of an entrance block in
        /// InitPosData and Move_entranceIn.
        /// </summary>
        public int entrance_direct;
        /// <summary>
        /// Speech-bubble state. Regist_fukidashi2 sets the flag, wait_fukidashi then counts down
        /// before the bubble shows, cnt_fukidashi counts how long it shows, and id_fukidashi picks
        /// the image passed to InsertGameObject.
        /// </summary>
        int flg_fukidashi = 0;
        int cnt_fukidashi = 0;
        int wait_fukidashi = 0;
        int id_fukidashi = 0;
        /// <summary>
        /// Happy points still to be moved into c_data.param_happy by Update_getHappyPoint. The
        /// counter and flag beside it drive that transfer and the gauge overlay.
        /// </summary>
        public int getHappyPoint;
        public int cnt_getHappyPoint;
        public bool flg_getHappyPoint;
        /// <summary>
        /// Number of hearts shown by the heart effect. The counter runs from -GET_HEART_WAIT up to
        /// the end time, and the flag keeps the effect active.
        /// </summary>
        public int disp_heartEfPoint;
        public int cnt_getHeartPoint;
        public bool flg_getHeartPoint;
        /// <summary>
        /// Hearts earned. Update_getHappyPoint caps it at 5, and Proc_clerkAction overwrites it
        /// with the clerk bonus.
        /// </summary>
        public int heart_getNum;
        /// <summary>
        /// True once a level threshold was crossed during the current happy transfer, so the hearts
        /// are paid out when the transfer ends.
        /// </summary>
        public bool heart_overLine;
        /// <summary>
        /// Index into apdat_.customer. Deserialize restores c_data from it.
        /// </summary>
        public int c_data_id;
        public data_kasa.Customer c_data;
        /// <summary>
        /// Index into apdat_.clerk, used for the clerk sprite image, tender_ and the slot-release
        /// bonus.
        /// </summary>
        public int clerk_id;
        /// <summary>
        /// 0 or 1, rolled by SetClerkActBonus when a clerk action is queued. With 1 the action
        /// hands out hearts; with 0, Proc_clerkActEnd raises the tenant's slot release.
        /// </summary>
        public int clerk_afterActBonus;
        /// <summary>
        /// Number of take-item rounds left in the current tenant, set by Pripare_inTenant and
        /// counted down once per finished pick-up animation.
        /// </summary>
        public int inTenant_buyNum;
        /// <summary>
        /// One entry per item taken in the current tenant: -1 unused, 0 normal, 1 from a
        /// high-quality slot. Move_tenantUseRegi and Proc_tenantUse pay 1.5 times the income for
        /// entries of 1.
        /// </summary>
        public int[] inTenant_buyList = new int[INTENANT_BUYITEM_MAX];
        /// <summary>
        /// Count of items taken since Pripare_inTenant, and so the next free entry in
        /// inTenant_buyList.
        /// </summary>
        public int inTenant_buyIndex;
        /// <summary>
        /// Incremented once per paid visit in Proc_tenantUse. When the figure exits,
        /// Move_entranceIn adds ten times it to HumanManager.SUM_HASHIGO.
        /// </summary>
        public int hashigo_cnt;
        public int hashigo_useCommonFlor;
        /// <summary>
        /// Jump state. Move_tenantOut replaces it before queuing SCR_JAMP, and Draw lifts the
        /// sprite by its py.
        /// </summary>
        public JampObj jamp_obj = new JampObj();
        /// <summary>
        /// Visibility for this frame. Update sets it true before Script; a hiding SCR_WAIT,
        /// Move_elevatorUse and the waiting stage of Move_elevatorOut set it false, and the insert
        /// and draw paths return early while it is false.
        /// </summary>
        public bool flg_disp = false;
        /// <summary>
        /// Next slot to use in the ef_tenantItem ring.
        /// </summary>
        public int ef_tenantItem_index = 0;
        public EffectObj[] ef_tenantItem = null;
        public int flg_tuseHNum = 0;
        /// <summary>
        /// One-shot marker flag. Draw shows the cursor image above the figure once and clears it.
        /// </summary>
        public bool flg_hitCursor;
        /// <summary>
        /// Frames spent in Move_imPossible; at 30 the figure departs.
        /// </summary>
        int imPossible_cnt = 0;
        internal int startWorkWait_ = 0;
        public short[][] getInterestChips_tmp_;

        //------------------------------
        public Human_K(int id) {
            apdat_ = main.AppData.GetInstance();
            canvas_ = kairo.unity.ui.Canvas.GetInstance();
            p_data = data_kasa.PlayerData.GetInstance();
            this.id = id;
            this.flg_move = 0;

            script_ = new java.util.Vector();
            insertScriptIndex_ = -1;

            ef_tenantItem = new EffectObj[EF_TENANTITEM_NUM];
            for (int i = 0; i < ef_tenantItem.Length; i++) {
                ef_tenantItem[i] = new EffectObj();
            }
        }

        /// <summary>
        /// Frame lengths of the four phases of the happy gauge. GET_HAPPY_END_TIME is computed from
        /// them once, when the class is initialised (10 + 12 + 10 + 10 = 42), so changing a phase
        /// value later does not change the end time.
        /// </summary>
        public static int GET_HAPPY_TIME_P1 = 10;

        public static int GET_HAPPY_TIME_P2 = 12;

        public static int GET_HAPPY_TIME_P3 = 10;

        public static int GET_HAPPY_TIME_P4 = 10;

        public static int GET_HAPPY_END_TIME = GET_HAPPY_TIME_P1 + GET_HAPPY_TIME_P2 + GET_HAPPY_TIME_P3 + GET_HAPPY_TIME_P4;

        /// <summary>
        /// Height in pixels above the feet where Draw_efGage draws the gauge and its number.
        /// </summary>
        public static int GET_HAPPY_H = 25;

        public static int GET_HAPPY_WAIT = 5;

        /// <summary>
        /// Heart effect timing. Regist_getHeartPoint starts the count at -GET_HEART_WAIT (-15), and
        /// Update_getHeartPoint ends it at END + STOP + AFTER (33), so the effect lasts 48 frames
        /// in all.
        /// </summary>
        public static int GET_HEART_END_TIME = 30;

        public static int GET_HEART_HEART_STOP = 2;

        public static int GET_HEART_AFTER = 1;

        public static int GET_HEART_WAIT = 15;

        public static int ANIME_USEREGI_TIME_P1 = 8;

        public static int ANIME_USEREGI_TIME_P2 = 8;

        public static int ANIME_JAMP_TIME = 6;

        /// <summary>
        /// Distance, duration, wait and count given to the JampObj built in Move_tenantOut.
        /// Proc_jamp ends after ANIME_JAMP_NUM times the object's total time.
        /// </summary>
        public static int ANIME_JAMP_DIS = 80000;

        public static int ANIME_JAMP_NUM = 2;

        public static int ANIME_JAMP_WAIT = 3;

        public static int ANIME_JAMP_RATE = 30;

        /// <summary>
        /// A clerk action lasts CLERKACT_FRAME × 2 × CLERKACT_NUM = 160 frames. CLERKACT_RATE is
        /// the range passed to GameUtil.Random when Move, Proc_searchRoute and
        /// Proc_moveTenantCenter decide whether to start one, and a result of 0 starts it.
        /// </summary>
        public static int CLERKACT_RATE = 120;

        public static int CLERKACT_FRAME = 20;

        public static int CLERKACT_NUM = 4;

        /// <summary>
        /// Thresholds read in order by SetClerkActBonus. With these values a roll below 50 gives
        /// bonus 0, and a roll from 50 up to 99 gives 1 because it fails the first entry and passes
        /// the second.
        /// </summary>
        public static readonly int[] CLERK_ACT_RAND = {
            50, 100, 100, 100
        };

        /// <summary>
        /// Runs the queue for this frame. A handler returning true means its command is done: it is
        /// removed and the next one runs in the same frame, so instant commands chain. False leaves
        /// the command at the head and ends the frame. The finally block resets insertScriptIndex_
        /// to -1 after every handler, even one that throws.
        /// </summary>
        public void Script() {
            while (script_.Size() > 0) {
                // Commands a handler adds go in just behind the running command at index 0.
                insertScriptIndex_ = 1;

                try {
                    // The stored array itself, so edits to it last into later frames.
                    int[] temp = GetFirstScript();
                    int id = temp[0];

                    // SCR_MOVE_ROUTE has no work here and is dropped at once.
                    if (id == SCR_MOVE_ROUTE) {
                        script_.RemoveElementAt(0);
                        continue;
                    } else if (id == SCR_MOVE) {
                        // Every handler below follows the same pattern. A handler that calls
                        // ClearScript has already removed its own command, so the head afterwards
                        // is whatever it queued; a true result would then remove that first new
                        // command rather than the handler's own.
                        if (Move(temp[1], temp[2], temp[3])) {
                            script_.RemoveElementAt(0);
                            continue;
                        }
                    } else if (id == SCR_STEP_UP) {
                        if (Move_toStepUp(temp[1], temp[2], temp[3])) {
                            script_.RemoveElementAt(0);
                            continue;
                        }
                    } else if (id == SCR_STEP_UP_MAIN) {
                        if (Move_StepUpMain(temp[1], temp[2], temp[3])) {
                            script_.RemoveElementAt(0);
                            continue;
                        }
                    } else if (id == SCR_STEP_DOWN) {
                        if (Move_toStepDown(temp[1], temp[2], temp[3])) {
                            script_.RemoveElementAt(0);
                            continue;
                        }
                    } else if (id == SCR_STEP_DOWN_MAIN) {
                        if (Move_StepDownMain(temp[1], temp[2], temp[3])) {
                            script_.RemoveElementAt(0);
                            continue;
                        }
                    } else if (id == SCR_ELEVATOR_IN) {
                        if (Move_elevatorIn(temp[1], temp[2], temp[3])) {
                            script_.RemoveElementAt(0);
                            continue;
                        }
                    } else if (id == SCR_ELEVATOR_OUT) {
                        if (Move_elevatorOut(temp[1], temp[2], temp[3])) {
                            script_.RemoveElementAt(0);
                            continue;
                        }
                    } else if (id == SCR_ELEVATOR_USE) {
                        if (Move_elevatorUse(temp[1], temp[2], temp[3])) {
                            script_.RemoveElementAt(0);
                            continue;
                        }
                    } else if (id == SCR_ENTRANCE_IN_PRI) {
                        if (Move_entranceInPri(temp[1], temp[2], temp[3])) {
                            script_.RemoveElementAt(0);
                            continue;
                        }
                    } else if (id == SCR_ENTRANCE_IN) {
                        if (Move_entranceIn(temp[1], temp[2], temp[3])) {
                            script_.RemoveElementAt(0);
                            continue;
                        }
                    } else if (id == SCR_ENTRANCE_OUT) {
                        if (Move_entranceOut(temp[1], temp[2], temp[3])) {
                            script_.RemoveElementAt(0);
                            continue;
                        }
                    } else if (id == SCR_TENANT_LINE_PRI) {
                        if (Move_tenantLinePri(temp[1], temp[2], temp[3])) {
                            script_.RemoveElementAt(0);
                            continue;
                        }
                    } else if (id == SCR_TENANT_LINE) {
                        if (Move_tenantLine(temp[1], temp[2], temp[3])) {
                            script_.RemoveElementAt(0);
                            continue;
                        }
                    } else if (id == SCR_TENANT_OUT) {
                        if (Move_tenantOut(temp[1], temp[2], temp[3])) {
                            script_.RemoveElementAt(0);
                            continue;
                        }
                    } else if (id == SCR_TENANT_USE_TERMINAL) {
                        if (Move_tenantUseTerminal(temp[1], temp[2], temp[3])) {
                            script_.RemoveElementAt(0);
                            continue;
                        }
                    } else if (id == SCR_TENANT_USE_BUYITEM) {
                        if (Move_tenantUse_buyItem(temp[1], temp[2], temp[3])) {
                            script_.RemoveElementAt(0);
                            continue;
                        }
                    } else if (id == SCR_TENANT_USE_DINNER) {
                        if (Move_tenantUse_dinner(temp[1], temp[2], temp[3])) {
                            script_.RemoveElementAt(0);
                            continue;
                        }
                    } else if (id == SCR_TENANT_USE_TOLET) {
                        if (Move_tenantUse_tolet(temp[1], temp[2], temp[3])) {
                            script_.RemoveElementAt(0);
                            continue;
                        }
                    } else if (id == SCR_TENANT_USE_REST) {
                        if (Move_tenantUse_rest(temp[1], temp[2], temp[3])) {
                            script_.RemoveElementAt(0);
                            continue;
                        }
                    } else if (id == SCR_TENANT_USE_PLAY) {
                        if (Move_tenantUse_play(temp[1], temp[2], temp[3])) {
                            script_.RemoveElementAt(0);
                            continue;
                        }
                    } else if (id == SCR_TENANT_USE_REFRESH) {
                        if (Move_tenantUse_refresh(temp[1], temp[2], temp[3])) {
                            script_.RemoveElementAt(0);
                            continue;
                        }
                    } else if (id == SCR_TENANT_USE_ADMIRE) {
                        if (Move_tenantUse_admire(temp[1], temp[2], temp[3])) {
                            script_.RemoveElementAt(0);
                            continue;
                        }
                    } else if (id == SCR_TENANT_USE_REGI) {
                        if (Move_tenantUseRegi(temp[1], temp[2], temp[3])) {
                            script_.RemoveElementAt(0);
                            continue;
                        }
                    } else if (id == SCR_TENANT_USE_OLD) {
                        if (Move_tenantUseOld(temp[1], temp[2], temp[3])) {
                            script_.RemoveElementAt(0);
                            continue;
                        }
                    } else if (id == SCR_DRIVE_ROUTE) {
                        if (Move_driveRoute(temp[1], temp[2], temp[3])) {
                            script_.RemoveElementAt(0);
                            continue;
                        }
                    } else if (id == SCR_MOVE_IMPOSSIBLE) {
                        if (Move_imPossible(temp[1], temp[2], temp[3])) {
                            script_.RemoveElementAt(0);
                            continue;
                        }
                    } else if (id == SCR_MOVE_IMPOSSIBLE_GROUND) {
                        if (Move_imPossibleGround(temp[1], temp[2], temp[3])) {
                            script_.RemoveElementAt(0);
                            continue;
                        }
                    } else if (id == SCR_FUKIDASHI2) {
                        // SCR_FUKIDASHI2 completes at once. Bubbles are run by Regist_fukidashi2
                        // and Update_fukidashi, not by this command.
                        if (Proc_fukidashi(temp[1], temp[2], temp[3])) {
                            script_.RemoveElementAt(0);
                            continue;
                        }
                    } else if (id == SCR_USEREGI) {
                        // SCR_USEREGI has no handler: it stays at the head and stops the queue
                        // every frame until ClearScript removes it.
                        break;
                    } else if (id == SCR_JAMP) {
                        if (Proc_jamp(temp[1], temp[2], temp[3])) {
                            script_.RemoveElementAt(0);
                            continue;
                        }
                    } else if (id == SCR_SEARCH_ROUTE) {
                        if (Proc_searchRoute(temp[1], temp[2], temp[3])) {
                            script_.RemoveElementAt(0);
                            continue;
                        }
                    } else if (id == SCR_CLERK_ACTION) {
                        if (Proc_clerkAction(temp[1], temp[2], temp[3])) {
                            script_.RemoveElementAt(0);
                            continue;
                        }
                    } else if (id == SCR_MOVE_TENANT_CENTER) {
                        if (Proc_moveTenantCenter(temp[1], temp[2], temp[3])) {
                            script_.RemoveElementAt(0);
                            continue;
                        }
                    } else if (id == SCR_WAIT) {
                        // Element 2 is 1 when AddCommandWait was given flg_disp false, so the
                        // figure is hidden on each frame of the wait.
                        if (temp[2] == 1) {
                            flg_disp = false;
                        }
                        // The countdown lives in the stored array. AddCommandWait(3) holds the
                        // queue for three frames: 2, then 1, then 0, which removes it and lets the
                        // next command run in that third frame.
                        temp[1]--;
                        if (temp[1] <= 0) {
                            script_.RemoveElementAt(0);
                            continue;
                        }
                    }

                    // The handler is not finished, or the id has no branch here, so processing
                    // stops for this frame.
                    break;
                } finally {
                    insertScriptIndex_ = -1;
                }
            }
        }

        /// <summary>
        /// Empties the queue, including the running command. When called from inside a handler
        /// (insertScriptIndex_ is not -1), it moves the insert position to 0 so that whatever the
        /// handler queues next becomes the new head, in order.
        /// </summary>
        public void ClearScript() {
            script_.RemoveAllElements();
            if (insertScriptIndex_ != -1) {
                insertScriptIndex_ = 0;
            }
        }

        /// <summary>
        /// Queues a plain walk to a column through AddCommand. The ...2 variants below insert at an
        /// explicit index and leave insertScriptIndex_ unchanged.
        /// </summary>
        public void AddCommandMove(int address_x, int address_y, int eva_speed) {
            int[] temp = {SCR_MOVE, address_x, address_y, eva_speed};
            AddCommand(temp);
        }

        /// <summary>
        /// Move_driveRoute uses this with index 0 to run the walk before itself.
        /// </summary>
        public void AddCommandMove2(int insertIndex, int address_x, int address_y, int eva_speed) {
            int[] temp = {SCR_MOVE, address_x, address_y, eva_speed};
            script_.InsertElementAt(temp, insertIndex);
        }

        /// <summary>
        /// Entry check of a climb. It resets mpoint_index and must be followed by SCR_STEP_UP_MAIN
        /// for the same block.
        /// </summary>
        public void AddCommandStepUp(int address_x, int address_y, int eva_speed) {
            int[] temp = {SCR_STEP_UP, address_x, address_y, eva_speed};
            AddCommand(temp);
        }

        public void AddCommandStepUp2(int insertIndex, int address_x, int address_y, int eva_speed) {
            int[] temp = {SCR_STEP_UP, address_x, address_y, eva_speed};
            script_.InsertElementAt(temp, insertIndex);
        }

        /// <summary>
        /// Walks the stair points upward; it relies on mpoint_index being -1 from SCR_STEP_UP.
        /// </summary>
        public void AddCommandStepUpMain(int address_x, int address_y, int eva_speed) {
            int[] temp = {SCR_STEP_UP_MAIN, address_x, address_y, eva_speed};
            AddCommand(temp);
        }

        public void AddCommandStepUpMain2(int insertIndex, int address_x, int address_y, int eva_speed) {
            int[] temp = {SCR_STEP_UP_MAIN, address_x, address_y, eva_speed};
            script_.InsertElementAt(temp, insertIndex);
        }

        /// <summary>
        /// Entry check of a descent. It sets mpoint_index to the point count for
        /// SCR_STEP_DOWN_MAIN.
        /// </summary>
        public void AddCommandStepDown(int address_x, int address_y, int eva_speed) {
            int[] temp = {SCR_STEP_DOWN, address_x, address_y, eva_speed};
            AddCommand(temp);
        }

        public void AddCommandStepDown2(int insertIndex, int address_x, int address_y, int eva_speed) {
            int[] temp = {SCR_STEP_DOWN, address_x, address_y, eva_speed};
            script_.InsertElementAt(temp, insertIndex);
        }

        public void AddCommandStepDownMain(int address_x, int address_y, int eva_speed) {
            int[] temp = {SCR_STEP_DOWN_MAIN, address_x, address_y, eva_speed};
            AddCommand(temp);
        }

        public void AddCommandStepDownMain2(int insertIndex, int address_x, int address_y, int eva_speed) {
            int[] temp = {SCR_STEP_DOWN_MAIN, address_x, address_y, eva_speed};
            script_.InsertElementAt(temp, insertIndex);
        }

        /// <summary>
        /// Queues joining the elevator line and boarding at an elevator hall block.
        /// </summary>
        public void AddCommandElevatorIn(int address_x, int address_y, int eva_speed) {
            int[] temp = {SCR_ELEVATOR_IN, address_x, address_y, eva_speed};
            AddCommand(temp);
        }

        public void AddCommandElevatorIn2(int insertIndex, int address_x, int address_y, int eva_speed) {
            int[] temp = {SCR_ELEVATOR_IN, address_x, address_y, eva_speed};
            script_.InsertElementAt(temp, insertIndex);
        }

        /// <summary>
        /// Queues leaving the car at the current block. Move_driveRoute places it after the last
        /// ride leg.
        /// </summary>
        public void AddCommandElevatorOut(int address_x, int address_y, int eva_speed) {
            int[] temp = {SCR_ELEVATOR_OUT, address_x, address_y, eva_speed};
            AddCommand(temp);
        }

        public void AddCommandElevatorOut2(int insertIndex, int address_x, int address_y, int eva_speed) {
            int[] temp = {SCR_ELEVATOR_OUT, address_x, address_y, eva_speed};
            script_.InsertElementAt(temp, insertIndex);
        }

        /// <summary>
        /// One floor of an elevator ride per command.
        /// </summary>
        public void AddCommandElevatorUse(int address_x, int address_y, int eva_speed) {
            int[] temp = {SCR_ELEVATOR_USE, address_x, address_y, eva_speed};
            AddCommand(temp);
        }

        public void AddCommandElevatorUse2(int insertIndex, int address_x, int address_y, int eva_speed) {
            int[] temp = {SCR_ELEVATOR_USE, address_x, address_y, eva_speed};
            script_.InsertElementAt(temp, insertIndex);
        }

        /// <summary>
        /// Queues the exit through an entrance. It opens the door and inserts SCR_ENTRANCE_IN
        /// behind itself.
        /// </summary>
        public void AddCommandEntranceInPri(int address_x, int address_y, int eva_speed) {
            int[] temp = {SCR_ENTRANCE_IN_PRI, address_x, address_y, eva_speed};
            AddCommand(temp);
        }

        public void AddCommandEntranceInPri2(int insertIndex, int address_x, int address_y, int eva_speed) {
            int[] temp = {SCR_ENTRANCE_IN_PRI, address_x, address_y, eva_speed};
            script_.InsertElementAt(temp, insertIndex);
        }

        public void AddCommandEntranceIn(int address_x, int address_y, int eva_speed) {
            int[] temp = {SCR_ENTRANCE_IN, address_x, address_y, eva_speed};
            AddCommand(temp);
        }

        public void AddCommandEntranceIn2(int insertIndex, int address_x, int address_y, int eva_speed) {
            int[] temp = {SCR_ENTRANCE_IN, address_x, address_y, eva_speed};
            script_.InsertElementAt(temp, insertIndex);
        }

        /// <summary>
        /// Queues the walk in from an entrance. It expects mpoint_index 0, as InitPosData leaves
        /// it.
        /// </summary>
        public void AddCommandEntranceOut(int address_x, int address_y, int eva_speed) {
            int[] temp = {SCR_ENTRANCE_OUT, address_x, address_y, eva_speed};
            AddCommand(temp);
        }

        public void AddCommandEntranceOut2(int insertIndex, int address_x, int address_y, int eva_speed) {
            int[] temp = {SCR_ENTRANCE_OUT, address_x, address_y, eva_speed};
            script_.InsertElementAt(temp, insertIndex);
        }

        /// <summary>
        /// Queues the check before joining a tenant line. It inserts SCR_TENANT_LINE for
        /// goal_address behind itself.
        /// </summary>
        public void AddCommandTenantLinePri(int address_x, int address_y, int eva_speed) {
            int[] temp = {SCR_TENANT_LINE_PRI, address_x, address_y, eva_speed};
            AddCommand(temp);
        }

        public void AddCommandTenantLinePri2(int insertIndex, int address_x, int address_y, int eva_speed) {
            int[] temp = {SCR_TENANT_LINE_PRI, address_x, address_y, eva_speed};
            script_.InsertElementAt(temp, insertIndex);
        }

        public void AddCommandTenantLine(int address_x, int address_y, int eva_speed) {
            int[] temp = {SCR_TENANT_LINE, address_x, address_y, eva_speed};
            AddCommand(temp);
        }

        public void AddCommandTenantLine2(int insertIndex, int address_x, int address_y, int eva_speed) {
            int[] temp = {SCR_TENANT_LINE, address_x, address_y, eva_speed};
            script_.InsertElementAt(temp, insertIndex);
        }

        /// <summary>
        /// Queues stepping out of a tenant front to the stop line.
        /// </summary>
        public void AddCommandTenantOut(int address_x, int address_y, int eva_speed) {
            int[] temp = {SCR_TENANT_OUT, address_x, address_y, eva_speed};
            AddCommand(temp);
        }

        public void AddCommandTenantOut2(int insertIndex, int address_x, int address_y, int eva_speed) {
            int[] temp = {SCR_TENANT_OUT, address_x, address_y, eva_speed};
            script_.InsertElementAt(temp, insertIndex);
        }

        /// <summary>
        /// Queues the place-claiming step run by the head of a tenant line.
        /// </summary>
        public void AddCommandTenantUseTerminal(int address_x, int address_y, int eva_speed) {
            int[] temp = {SCR_TENANT_USE_TERMINAL, address_x, address_y, eva_speed};
            AddCommand(temp);
        }

        public void AddCommandTenantUseTerminal1(int insertIndex, int address_x, int address_y, int eva_speed) {
            int[] temp = {SCR_TENANT_USE_TERMINAL, address_x, address_y, eva_speed};
            script_.InsertElementAt(temp, insertIndex);
        }

        public void AddCommandTenantUse_buyItem(int address_x, int address_y, int eva_speed) {
            int[] temp = {SCR_TENANT_USE_BUYITEM, address_x, address_y, eva_speed};
            AddCommand(temp);
        }

        public void AddCommandTenantUse_buyItem2(int insertIndex, int address_x, int address_y, int eva_speed) {
            int[] temp = {SCR_TENANT_USE_BUYITEM, address_x, address_y, eva_speed};
            script_.InsertElementAt(temp, insertIndex);
        }

        public void AddCommandTenantUse_dinner(int address_x, int address_y, int eva_speed) {
            int[] temp = {SCR_TENANT_USE_DINNER, address_x, address_y, eva_speed};
            AddCommand(temp);
        }

        public void AddCommandTenantUse_dinner2(int insertIndex, int address_x, int address_y, int eva_speed) {
            int[] temp = {SCR_TENANT_USE_DINNER, address_x, address_y, eva_speed};
            script_.InsertElementAt(temp, insertIndex);
        }

        public void AddCommandTenantUse_tolet(int address_x, int address_y, int eva_speed) {
            int[] temp = {SCR_TENANT_USE_TOLET, address_x, address_y, eva_speed};
            AddCommand(temp);
        }

        public void AddCommandTenantUse_tolet2(int insertIndex, int address_x, int address_y, int eva_speed) {
            int[] temp = {SCR_TENANT_USE_TOLET, address_x, address_y, eva_speed};
            script_.InsertElementAt(temp, insertIndex);
        }

        public void AddCommandTenantUse_rest(int address_x, int address_y, int eva_speed) {
            int[] temp = {SCR_TENANT_USE_REST, address_x, address_y, eva_speed};
            AddCommand(temp);
        }

        public void AddCommandTenantUse_rest2(int insertIndex, int address_x, int address_y, int eva_speed) {
            int[] temp = {SCR_TENANT_USE_REST, address_x, address_y, eva_speed};
            script_.InsertElementAt(temp, insertIndex);
        }

        public void AddCommandTenantUse_play(int address_x, int address_y, int eva_speed) {
            int[] temp = {SCR_TENANT_USE_PLAY, address_x, address_y, eva_speed};
            AddCommand(temp);
        }

        public void AddCommandTenantUse_play2(int insertIndex, int address_x, int address_y, int eva_speed) {
            int[] temp = {SCR_TENANT_USE_PLAY, address_x, address_y, eva_speed};
            script_.InsertElementAt(temp, insertIndex);
        }

        public void AddCommandTenantUse_refresh(int address_x, int address_y, int eva_speed) {
            int[] temp = {SCR_TENANT_USE_REFRESH, address_x, address_y, eva_speed};
            AddCommand(temp);
        }

        public void AddCommandTenantUse_refresh2(int insertIndex, int address_x, int address_y, int eva_speed) {
            int[] temp = {SCR_TENANT_USE_REFRESH, address_x, address_y, eva_speed};
            script_.InsertElementAt(temp, insertIndex);
        }

        public void AddCommandTenantUse_admire(int address_x, int address_y, int eva_speed) {
            int[] temp = {SCR_TENANT_USE_ADMIRE, address_x, address_y, eva_speed};
            AddCommand(temp);
        }

        public void AddCommandTenantUse_admire2(int insertIndex, int address_x, int address_y, int eva_speed) {
            int[] temp = {SCR_TENANT_USE_ADMIRE, address_x, address_y, eva_speed};
            script_.InsertElementAt(temp, insertIndex);
        }

        /// <summary>
        /// Queues walking to the register and paying. Callers set regiUseCustomerId and g_pos
        /// first.
        /// </summary>
        public void AddCommandTenantUseRegi(int address_x, int address_y, int eva_speed) {
            int[] temp = {SCR_TENANT_USE_REGI, address_x, address_y, eva_speed};
            AddCommand(temp);
        }

        public void AddCommandTenantUseRegi2(int insertIndex, int address_x, int address_y, int eva_speed) {
            int[] temp = {SCR_TENANT_USE_REGI, address_x, address_y, eva_speed};
            script_.InsertElementAt(temp, insertIndex);
        }

        public void AddCommandTenantUseOld(int address_x, int address_y, int eva_speed) {
            int[] temp = {SCR_TENANT_USE_OLD, address_x, address_y, eva_speed};
            AddCommand(temp);
        }

        public void AddCommandTenantUseOld2(int insertIndex, int address_x, int address_y, int eva_speed) {
            int[] temp = {SCR_TENANT_USE_OLD, address_x, address_y, eva_speed};
            script_.InsertElementAt(temp, insertIndex);
        }

        /// <summary>
        /// Queues reading the next step of route_data. The command stays queued behind the commands
        /// it inserts until the route is used up.
        /// </summary>
        public void AddCommandDriveRoute(int address_x, int address_y, int eva_speed) {
            int[] temp = {SCR_DRIVE_ROUTE, address_x, address_y, eva_speed};
            AddCommand(temp);
        }

        /// <summary>
        /// Queues the 30-frame give-up that ends in Depart_out.
        /// </summary>
        public void AddCommandMoveImpossible(int address_x, int address_y, int eva_speed) {
            int[] temp = {SCR_MOVE_IMPOSSIBLE, address_x, address_y, eva_speed};
            AddCommand(temp);
        }

        /// <summary>
        /// Queues the wait that retries route planning every 100 frames.
        /// </summary>
        public void AddCommandMoveImpossibleGround(int address_x, int address_y, int eva_speed) {
            int[] temp = {SCR_MOVE_IMPOSSIBLE_GROUND, address_x, address_y, eva_speed};
            AddCommand(temp);
        }

        public void AddCommandGetHappy(int address_x, int address_y, int eva_speed) {
            int[] temp = {SCR_GET_HAPPY, address_x, address_y, eva_speed};
            AddCommand(temp);
        }

        public void AddCommandGetHeart(int address_x, int address_y, int eva_speed) {
            int[] temp = {SCR_GET_HEART, address_x, address_y, eva_speed};
            AddCommand(temp);
        }

        public void AddCommandFukidashi(int address_x, int address_y, int eva_speed) {
            int[] temp = {SCR_FUKIDASHI2, address_x, address_y, eva_speed};
            AddCommand(temp);
        }

        public void AddCommandUseRegi(int address_x, int address_y, int eva_speed) {
            int[] temp = {SCR_USEREGI, address_x, address_y, eva_speed};
            AddCommand(temp);
        }

        /// <summary>
        /// Queues a jump. Callers set jamp_obj first, since Proc_jamp only advances it.
        /// </summary>
        public void AddCommandJamp(int address_x, int address_y, int eva_speed) {
            int[] temp = {SCR_JAMP, address_x, address_y, eva_speed};
            AddCommand(temp);
        }

        /// <summary>
        /// Queues the route retry that runs once per 100 frames.
        /// </summary>
        public void AddCommandSearchRoute(int address_x, int address_y, int eva_speed) {
            int[] temp = {SCR_SEARCH_ROUTE, address_x, address_y, eva_speed};
            AddCommand(temp);
        }

        /// <summary>
        /// Rolls clerk_afterActBonus at queue time, so Proc_clerkAction and Proc_clerkActEnd use
        /// the roll made when the action was queued.
        /// </summary>
        public void AddCommandClerkAction(int address_x, int address_y, int eva_speed) {
            SetClerkActBonus();
            int[] temp = {SCR_CLERK_ACTION, address_x, address_y, eva_speed};
            AddCommand(temp);
        }

        /// <summary>
        /// Used with index 0 to play the action before the command that is running.
        /// </summary>
        public void AddCommandClerkAction2(int insertIndex, int address_x, int address_y, int eva_speed) {
            SetClerkActBonus();
            int[] temp = {SCR_CLERK_ACTION, address_x, address_y, eva_speed};
            script_.InsertElementAt(temp, insertIndex);
        }

        public void AddCommandMoveTenantCenter(int address_x, int address_y, int eva_speed) {
            int[] temp = {SCR_MOVE_TENANT_CENTER, address_x, address_y, eva_speed};
            AddCommand(temp);
        }

        public void AddCommandMoveTenantCenter2(int insertIndex, int address_x, int address_y, int eva_speed) {
            int[] temp = {SCR_MOVE_TENANT_CENTER, address_x, address_y, eva_speed};
            script_.InsertElementAt(temp, insertIndex);
        }

        /// <summary>
        /// Five-element command; Script drops SCR_MOVE_ROUTE without acting on it.
        /// </summary>
        public void AddCommandMoveRoute(int x, int y, int rapid, int offset) {
            int[] temp = {SCR_MOVE_ROUTE, x, y, rapid, offset};
            AddCommand(temp);
        }

        public void AddCommandMoveRoute(int[] pos, int rapid, int offset) {
            int[] temp = {SCR_MOVE_ROUTE, pos[0], pos[1], rapid, offset};
            AddCommand(temp);
        }

        /// <summary>
        /// Element 2 stores the inverse of flg_disp: 1 hides the figure while the wait runs.
        /// </summary>
        public void AddCommandWait(int wait, bool flg_disp) {
            int[] temp = {SCR_WAIT, wait, flg_disp ? 0 : 1};
            AddCommand(temp);
        }

        /// <summary>
        /// Waits while staying visible.
        /// </summary>
        public void AddCommandWait(int wait) {
            AddCommandWait(wait, true);
        }

        /// <summary>
        /// Appends when called outside Script. Inside a handler it inserts at insertScriptIndex_
        /// and moves that position up, so three calls from one handler run right after it in call
        /// order.
        /// </summary>
        public void AddCommand(int[] script) {
            if (insertScriptIndex_ == -1) {
                script_.AddElement(script);
            } else {
                script_.InsertElementAt(script, insertScriptIndex_);
                insertScriptIndex_++;
            }
        }

        //-----------------------------

        int[] move_tmp1 = new int[2];

        Vector3D move_tmp2 = new Vector3D();

        Vector3D move_tmp3 = new Vector3D();

        Vector3D move_tmp4 = new Vector3D();

        Vector3D move_tmp5 = new Vector3D();

        /// <summary>
        /// Walks one frame toward column address_x along a fixed z lane, and returns true once the
        /// current column lies inside the destination tenant's width. A regular_info 2 figure may
        /// first break off into a clerk action. Leaving existing blocks outside row 5 removes
        /// regular_info 2 figures and reroutes the others.
        /// </summary>
        public bool Move(int address_x, int address_y, int eva_speed) {
            if (c_data.regular_info == 2) {
                // On a roll of 0 a clerk action is inserted at index 0, ahead of this move.
                // Returning false keeps the move at index 1, so it resumes after the 160-frame
                // action.
                int rate = game_kasa.GameUtil.Random(CLERKACT_RATE);
                if (rate == 0) {
                    AddCommandClerkAction2(0, address_x, address_y, eva_speed);
                    return false;
                }
            }

            float addvx = 0;
            float addvz = 0;
            Vector3D point1 = null;
            Vector3D point2 = null;
            float tmpz = 0;
            // Return-route exit: columns -1 and 30 lie off the map, so x aims ten blocks past
            // them. This branch never returns true; it keeps walking until Update removes the
            // figure for leaving the allowed columns or the ±5000 x limit.
            if (kairo.unity.util.BitUtil.Check(flg_move, FLG_RETURNROUTE) && address_y == 5) {
                if (address_x == -1 || address_x == 30) {
                    addvx = 0;
                    addvz = 0;
                    point1 = Map.GetInstance().GetGlobalPosFromAdress(address[0], address[1], move_tmp2);
                    point2 = Map.GetInstance().GetGlobalPosFromAdress(address_x, address_y, move_tmp3);
                    tmpz = 0;
                    // Lane for return routes: eva_moveLine[1] passed to RateConvert with the range
                    // 0–100 onto 96–0.
                    tmpz = GameUtil.RateConvert((float)HumanManager.eva_moveLine[1], 0f, 100f, 96f, 0f, true);
                    point1.z = tmpz;

                    if (address_x == -1) {
                        point2.x = point2.x - Camera.DEPART_GLOBAL_BLOCK_W * 10;
                        point1.x = point1.x;
                    } else if (address_x == 30) {
                        point2.x = point2.x + Camera.DEPART_GLOBAL_BLOCK_W * 10;
                        point1.x = point1.x + Camera.DEPART_GLOBAL_BLOCK_W;
                    }

                    // RateChA and RateChB turn the x and z distances and the speed into the x and
                    // z step sizes.
                    addvx = GameUtil.RateChA(
                            java.lang.JMath.Abs(point1.x - pos.x),
                            java.lang.JMath.Abs(point1.z - pos.z),
                            GetHumanSpeed(GET_TYPE_SPD_VX, c_data.regular_info));
                    addvz = GameUtil.RateChB(
                            java.lang.JMath.Abs(point1.x - pos.x),
                            java.lang.JMath.Abs(point1.z - pos.z),
                            GetHumanSpeed(GET_TYPE_SPD_VX, c_data.regular_info));

                    /* 移動量が小さいので、誤魔化す */
                    if ((old_pos.z - point1.z) * (pos.z + addvz - point1.z) <= 0) {
                        // The product is zero or negative when the previous z and the next z lie
                        // on opposite sides of the lane, or on it, meaning this step reaches or
                        // crosses it; z is then snapped onto the lane. For example, lane 48 with
                        // old z 50 and next z 47 gives 2 × -1 = -2.
                        pos.z = point1.z;
                    }
                    // Once on the lane the whole speed goes into x.
                    if (point1.z == pos.z) {
                        addvx = GetHumanSpeed(GET_TYPE_SPD_VX, c_data.regular_info);
                        addvz = 0;
                    }

                    v.Set(addvx, 0, addvz);
                    // Signs point x toward the destination block and z toward the lane.
                    if (pos.x > point2.x) {
                        v.x = -v.x;
                    }
                    if (pos.z > point1.z) {
                        v.z = -v.z;
                    }
                    pos.Add(v);
                    return false;
                }
            }

            // Refreshes the current block from pos before the tenant checks.
            address = Map.GetInstance().GetAddressFromGlobal(pos, address);

            data_kasa.Tenant tmpTenant = Map.GetInstance().tenant[address[1]][address[0]];
            // Standing on a block without a tenant outside row 5. A regular_info 2 figure is
            // removed, and true drops the command. Others clear the queue and wait in
            // SCR_MOVE_IMPOSSIBLE, which departs them after 30 frames.
            if (!tmpTenant.flg_exist && address[1] != 5) {
                if (c_data.regular_info == 2) {
                    flg_exist = 0;
                    return true;
                } else {
                    ClearScript();
                    AddCommandMoveImpossible(address_x, address_y, eva_speed);
                    flg_move = kairo.unity.util.BitUtil.On(flg_move, FLG_MOVE_IMPOSSIBLE);
                    return false;
                }
            }
            // Saved for the lane crossing test and so a step that lands off the floor can be
            // undone.
            old_pos.Set(pos);

            addvx = 0;
            addvz = 0;
            point1 = Map.GetInstance().GetGlobalPosFromAdress(address[0], address[1], move_tmp4);
            point2 = Map.GetInstance().GetGlobalPosFromAdress(address_x, address_y, move_tmp5);

            //z座標を決める
            tmpz = 0;
            // Three lanes by kind: eva_moveLine[2] for regular_info 2, [1] on a return route, and
            // [0] otherwise.
            if (c_data.regular_info == 2) {
                tmpz = GameUtil.RateConvert((float)HumanManager.eva_moveLine[2], 0f, 100f, 96f, 0f, true);
            } else {
                if (kairo.unity.util.BitUtil.Check(flg_move, FLG_RETURNROUTE)) {
                    tmpz = GameUtil.RateConvert((float)HumanManager.eva_moveLine[1], 0f, 100f, 96f, 0f, true);
                } else {
                    tmpz = GameUtil.RateConvert((float)HumanManager.eva_moveLine[0], 0f, 100f, 96f, 0f, true);
                }
            }
            point1.z = tmpz;

            data_kasa.Tenant t = Map.GetInstance().tenant[address_y][address_x];
            // Arrival counts anywhere across the destination tenant's width. With address_x 4 and
            // size_yoko_ 3, columns 4 to 6 end the move; a block without chip_tenant counts as one
            // column.
            int sizeWidth = 1;
            if (t.chip_tenant != null) {
                sizeWidth = t.chip_tenant.size_yoko_;
            }
            if (address[0] >= address_x && address[0] <= address_x + (sizeWidth - 1))return true;

            // Moving right, x is measured to the right edge of the current block; moving left, to
            // its left edge, which is the block origin.
            if (address[0] < address_x) {
                point1.x += Camera.DEPART_GLOBAL_BLOCK_W;
            } else if (address[0] > address_x) {
                point1.x += 0;
            }

            addvx = GameUtil.RateChA(
                    java.lang.JMath.Abs(point1.x - pos.x),
                    java.lang.JMath.Abs(point1.z - pos.z),
                    GetHumanSpeed(GET_TYPE_SPD_VX, c_data.regular_info));
            addvz = GameUtil.RateChB(
                    java.lang.JMath.Abs(point1.x - pos.x),
                    java.lang.JMath.Abs(point1.z - pos.z),
                    GetHumanSpeed(GET_TYPE_SPD_VX, c_data.regular_info));

            /* 移動量が小さいので、誤魔化す */
            if ((old_pos.z - point1.z) * (pos.z + addvz - point1.z) <= 0) {
                pos.z = point1.z;
            }
            if (point1.z == pos.z) {
                addvx = GetHumanSpeed(GET_TYPE_SPD_VX, c_data.regular_info);
                addvz = 0;
            }

            v.Set(addvx, 0, addvz);
            if (pos.x > point2.x) {
                v.x = -v.x;
            }
            if (pos.z > point1.z) {
                v.z = -v.z;
            }
            pos.Add(v);
            // Checks where the step landed using a separate buffer, so address keeps the block the
            // figure stood on before the step.
            int[] tmpAddress = Map.GetInstance().GetAddressFromGlobal(pos, move_tmp1);
            tmpTenant = Map.GetInstance().tenant[tmpAddress[1]][tmpAddress[0]];
            // The step left the floor, so it is undone. A regular_info 2 figure replans with mode
            // 1, queues SCR_SEARCH_ROUTE if that fails, and drops this move by returning true.
            // Others clear the queue and replan with mode 2: success sets FLG_RETURNROUTE, and
            // failure waits in SCR_MOVE_IMPOSSIBLE_GROUND.
            if (!tmpTenant.flg_exist && tmpAddress[1] != 5) {
                pos.Set(old_pos);
                if (c_data.regular_info == 2) {
                    bool rack = HumanManager.GetInstance().SetMoveRoute(this, 1);
                    if (!rack) {
                        AddCommandSearchRoute(address_x, address_y, eva_speed);
                    }
                    return true;
                } else {
                    ClearScript();
                    bool rack = HumanManager.GetInstance().SetMoveRoute(this, 2);
                    if (!rack) {
                        AddCommandMoveImpossibleGround(address_x, address_y, eva_speed);
                        flg_move = kairo.unity.util.BitUtil.On(flg_move, FLG_MOVE_IMPOSSIBLE);
                    } else {
                        flg_move = kairo.unity.util.BitUtil.On(flg_move, FLG_RETURNROUTE);
                    }
                    return false;
                }
            }

            return false;
        }

        Vector3D move_StepUpMain_tmp1 = new Vector3D();

        Vector3D move_StepUpMain_tmp2 = new Vector3D();

        /// <summary>
        /// Entry check of a climb. It resets mpoint_index to -1, meaning the figure is not yet on
        /// the first stair point, for Move_StepUpMain, and completes at once when the block has a
        /// stair chip. Without one the queue is cleared and the route replanned with mode 1,
        /// falling back to SCR_MOVE_IMPOSSIBLE_GROUND.
        /// </summary>
        public bool Move_toStepUp(int address_x, int address_y, int eva_speed) {
            mpoint_index = -1;

            data_kasa.Tenant t = Map.GetInstance().tenant[address_y][address_x];
            if (t.chip_step == null) {
                ClearScript();
                bool rack = HumanManager.GetInstance().SetMoveRoute(this, 1);
                if (!rack) {
                    AddCommandMoveImpossibleGround(address_x, address_y, eva_speed);
                    flg_move = kairo.unity.util.BitUtil.On(flg_move, FLG_MOVE_IMPOSSIBLE);
                }
                return false;
            }

            return true;
        }

        /// <summary>
        /// Follows the stair chip's mpoint_data one leg per target point, from -1 (the current
        /// position) to the last point. Points in the first half lie on this block and the rest on
        /// the block at move_point.upper_address. With 4 points the legs are -1→0 and 0→1 walked on
        /// the lower block, 1→2 timed, and 2→3 walked on the upper block; reaching 3 returns true.
        /// </summary>
        public bool Move_StepUpMain(int address_x, int address_y, int eva_speed) {
            data_kasa.Tenant t = Map.GetInstance().tenant[address_y][address_x];
            data_kasa.Tenant t_upper = Map.GetInstance().tenant[t.move_point.upper_address[1]][t.move_point.upper_address[0]];

            // An escalator (type_ 3) may only be entered from its entry column: body_x[1], or
            // body_x[1] + 1 when the tenant has direct 1. From any other column the climb is
            // abandoned.
            bool flg_onup = false;
            if (t.chip_step != null && t.chip_step.type_ == 3) {
                int inAddress_x = t.body_x[1];
                if (t.direct == 1)
                    inAddress_x = t.body_x[1] + 1;
                if (address_x != inAddress_x)
                    flg_onup = true;
            }

            if (t.chip_step == null || flg_onup) {
                // When the check fails with mpoint_index at 1 the figure gives up through
                // SCR_MOVE_IMPOSSIBLE; at any other index the route is replanned.
                if (mpoint_index == 1) {
                    ClearScript();
                    AddCommandMoveImpossible(address_x, address_y, eva_speed);
                    flg_move = kairo.unity.util.BitUtil.On(flg_move, FLG_MOVE_IMPOSSIBLE);
                    return false;
                } else {
                    ClearScript();
                    bool rack = HumanManager.GetInstance().SetMoveRoute(this, 1);
                    if (!rack) {
                        AddCommandMoveImpossibleGround(address_x, address_y, eva_speed);
                        flg_move = kairo.unity.util.BitUtil.On(flg_move, FLG_MOVE_IMPOSSIBLE);
                    }
                    return false;
                }
            }

            Vector3D point1 = null;
            Vector3D point2 = null;
            // Index of the point this leg aims at.
            int mpoint2_index = mpoint_index + 1;

            // Half the point count splits the chip between blocks. With 6 points, indices 0 to 2
            // use this block's origin and 3 to 5 use the upper block's.
            if (mpoint_index < t.chip_step.mpoint_data.Length / 2) {
                point1 = Map.GetInstance().GetGlobalPosFromAdress(address_x, address_y, move_StepUpMain_tmp1);
            } else {
                point1 = Map.GetInstance().GetGlobalPosFromAdress(t_upper.house_number, t_upper.floor, move_StepUpMain_tmp1);
            }
            if (mpoint2_index < t.chip_step.mpoint_data.Length / 2) {
                point2 = Map.GetInstance().GetGlobalPosFromAdress(address_x, address_y, move_StepUpMain_tmp2);
            } else {
                point2 = Map.GetInstance().GetGlobalPosFromAdress(t_upper.house_number, t_upper.floor, move_StepUpMain_tmp2);
            }

            // With direct 1 the chip's x is mirrored across MAP_SCREEN_TENANT_W, shifted 5 more
            // for escalators. Chip pixels are then scaled into global units: x by
            // DEPART_GLOBAL_BLOCK_W / MAP_SCREEN_TENANT_W, and z as 96 × y / 16, so chip y 8 gives
            // z 48.
            if (mpoint_index != -1) {
                int mpoint_x = t.chip_step.mpoint_data[mpoint_index][0];
                if (t.direct == 1) {
                    if (t.chip_step.type_ == 3) {
                        mpoint_x = Camera.MAP_SCREEN_TENANT_W - mpoint_x - 5;
                    } else {
                        mpoint_x = Camera.MAP_SCREEN_TENANT_W - mpoint_x;
                    }
                }
                int mpoint2_x = t.chip_step.mpoint_data[mpoint2_index][0];
                if (t.direct == 1) {
                    if (t.chip_step.type_ == 3) {
                        mpoint2_x = Camera.MAP_SCREEN_TENANT_W - mpoint2_x - 5;
                    } else {
                        mpoint2_x = Camera.MAP_SCREEN_TENANT_W - mpoint2_x;
                    }
                }
                int mpoint_y = t.chip_step.mpoint_data[mpoint_index][1];
                int mpoint2_y = t.chip_step.mpoint_data[mpoint2_index][1];
                point1.x += Camera.DEPART_GLOBAL_BLOCK_W * mpoint_x / Camera.MAP_SCREEN_TENANT_W;
                point1.z = 96f * mpoint_y / 16f;
                point2.x += Camera.DEPART_GLOBAL_BLOCK_W * mpoint2_x / Camera.MAP_SCREEN_TENANT_W;
                point2.z = 96f * mpoint2_y / 16f;
            } else {
                int mpoint2_x = t.chip_step.mpoint_data[mpoint2_index][0];
                if (t.direct == 1)
                    mpoint2_x = Camera.MAP_SCREEN_TENANT_W - mpoint2_x;
                int mpoint2_y = t.chip_step.mpoint_data[mpoint2_index][1];

                point2.x += Camera.DEPART_GLOBAL_BLOCK_W * mpoint2_x / Camera.MAP_SCREEN_TENANT_W;
                point2.z = 96f * mpoint2_y / 16f;
            }

            // The leg that crosses from the lower half to the upper half moves at a constant
            // velocity covering point1 to point2, y included, in `time` frames. For example, dx 40
            // with time 20 gives 2 per frame. Chip id_ 1, 2 or 3 picks stair1, stair2 or escalator
            // time, and any other id keeps stair1.
            if (mpoint_index < t.chip_step.mpoint_data.Length / 2 && mpoint2_index >= t.chip_step.mpoint_data.Length / 2) {
                int time = (int)GetHumanSpeed(GET_TYPE_SPD_STAIR1, c_data.regular_info);
                int type = t.chip_step.id_;
                if (type == 1) {
                    time = (int)GetHumanSpeed(GET_TYPE_SPD_STAIR1, c_data.regular_info);
                } else if (type == 2) {
                    time = (int)GetHumanSpeed(GET_TYPE_SPD_STAIR2, c_data.regular_info);
                } else if (type == 3) {
                    time = (int)GetHumanSpeed(GET_TYPE_SPD_ESCALATOR, c_data.regular_info);
                }

                float addvx = (point2.x - point1.x) / time;
                float addvy = (point2.y - point1.y) / time;
                float addvz = (point2.z - point1.z) / time;
                v.Set(addvx, addvy, addvz);
                // On an escalator the walk cycle stops and FLG_ESCALATOR_USE makes Draw_chInsert
                // use depth 48. Update clears both every frame, so they are set again on each
                // frame of the leg.
                if (t.chip_step.type_ == 3) {
                    flg_anime = kairo.unity.util.BitUtil.Off(flg_anime, ANIME_WALK);
                    flg_move = kairo.unity.util.BitUtil.On(flg_move, FLG_ESCALATOR_USE);
                }
                if (t.chip_step.type_ == 2) {
                    flg_move = kairo.unity.util.BitUtil.On(flg_move, FLG_STAIR_USE);
                }
            } else {
                // Other legs walk at the V_ELSE speed in x and z only, leaving y unchanged.
                float addvx = 0;
                float addvz = 0;
                addvx = GameUtil.RateChA(
                        java.lang.JMath.Abs(point2.x - pos.x),
                        java.lang.JMath.Abs(point2.z - pos.z),
                        GetHumanSpeed(GET_TYPE_SPD_V_ELSE, c_data.regular_info));
                addvz = GameUtil.RateChB(
                        java.lang.JMath.Abs(point2.x - pos.x),
                        java.lang.JMath.Abs(point2.z - pos.z),
                        GetHumanSpeed(GET_TYPE_SPD_V_ELSE, c_data.regular_info));
                v.Set(addvx, 0, addvz);
                if (pos.x > point2.x) {
                    v.x = -v.x;
                }
                if (pos.z > point2.z) {
                    v.z = -v.z;
                }
            }
            old_pos.Set(pos);
            pos.Add(v);

            // Snaps each axis that reached or crossed its target this frame. A leg ends only when
            // all three axes match exactly.
            if ((old_pos.x - point2.x) * (pos.x - point2.x) <= 0) {
                pos.x = point2.x;
            }
            if ((old_pos.y - point2.y) * (pos.y - point2.y) <= 0) {
                pos.y = point2.y;
            }
            if ((old_pos.z - point2.z) * (pos.z - point2.z) <= 0) {
                pos.z = point2.z;
            }
            // Moves on to the next point; the climb ends on the last index, Length - 1.
            if (pos.x == point2.x && pos.y == point2.y && pos.z == point2.z) {
                mpoint_index++;
                if (mpoint_index == t.chip_step.mpoint_data.Length - 1) {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Entry check of a descent. The stair chip belongs to the block below
        /// (move_point.downer_address). mpoint_index is set to the point count, one past the last
        /// index, to mark "not yet on the stair" for Move_StepDownMain, which walks the points in
        /// reverse.
        /// </summary>
        public bool Move_toStepDown(int address_x, int address_y, int eva_speed) {
            data_kasa.Tenant t = Map.GetInstance().tenant[address_y][address_x];
            data_kasa.Tenant t_downer = Map.GetInstance().tenant[t.move_point.downer_address[1]][t.move_point.downer_address[0]];

            if (t_downer.chip_step == null) {
                ClearScript();
                bool rack = HumanManager.GetInstance().SetMoveRoute(this, 1);
                if (!rack) {
                    AddCommandMoveImpossibleGround(address_x, address_y, eva_speed);
                    flg_move = kairo.unity.util.BitUtil.On(flg_move, FLG_MOVE_IMPOSSIBLE);
                }
                return false;
            }
            mpoint_index = t_downer.chip_step.mpoint_data.Length;

            return true;
        }

        Vector3D move_StepDownMain_tmp1 = new Vector3D();

        Vector3D move_StepDownMain_tmp2 = new Vector3D();

        /// <summary>
        /// Counterpart of Move_StepUpMain, walking mpoint_data from the top. Points with an index
        /// of at least half the count lie on this upper block and the rest on the block below. With
        /// 4 points the legs are 4→3 from pos, 3→2 walked above, 2→1 timed, and 1→0 walked below;
        /// reaching 0 returns true.
        /// </summary>
        public bool Move_StepDownMain(int address_x, int address_y, int eva_speed) {
            data_kasa.Tenant t = Map.GetInstance().tenant[address_y][address_x];
            data_kasa.Tenant t_downer = Map.GetInstance().tenant[t.move_point.downer_address[1]][t.move_point.downer_address[0]];

            bool flg_onup = false;
            // Going down, the escalator entry column is body_x[1] + 1, or body_x[1] for direct 1,
            // which is the opposite of the climb.
            if (t_downer.chip_step != null && t_downer.chip_step.type_ == 3) {
                int inAddress_x = t_downer.body_x[1] + 1;
                if (t_downer.direct == 1)
                    inAddress_x = t_downer.body_x[1];
                if (address_x != inAddress_x)
                    flg_onup = true;
            }

            if (t_downer.chip_step == null || flg_onup) {
                // A failure with mpoint_index at 2 gives up through SCR_MOVE_IMPOSSIBLE; otherwise
                // the route is replanned.
                if (mpoint_index == 2) {
                    ClearScript();
                    AddCommandMoveImpossible(address_x, address_y, eva_speed);
                    flg_move = kairo.unity.util.BitUtil.On(flg_move, FLG_MOVE_IMPOSSIBLE);
                    return false;
                } else {
                    ClearScript();
                    bool rack = HumanManager.GetInstance().SetMoveRoute(this, 1);
                    if (!rack) {
                        AddCommandMoveImpossibleGround(address_x, address_y, eva_speed);
                        flg_move = kairo.unity.util.BitUtil.On(flg_move, FLG_MOVE_IMPOSSIBLE);
                    }
                    return false;
                }
            }

            Vector3D point1 = null;
            Vector3D point2 = null;
            int mpoint2_index = mpoint_index - 1;

            // Indices in the upper half use this block's origin, and the rest use the lower
            // block's.
            if (mpoint_index >= t_downer.chip_step.mpoint_data.Length / 2) {
                point1 = Map.GetInstance().GetGlobalPosFromAdress(t.house_number, t.floor, move_StepDownMain_tmp1);
            } else {
                point1 = Map.GetInstance().GetGlobalPosFromAdress(t_downer.house_number, t_downer.floor, move_StepDownMain_tmp1);
            }
            if (mpoint2_index >= t_downer.chip_step.mpoint_data.Length / 2) {
                point2 = Map.GetInstance().GetGlobalPosFromAdress(t.house_number, t.floor, move_StepDownMain_tmp2);
            } else {
                point2 = Map.GetInstance().GetGlobalPosFromAdress(t_downer.house_number, t_downer.floor, move_StepDownMain_tmp2);
            }

            // mpoint_index equal to the point count marks the first leg, which starts from pos.
            if (mpoint_index != t_downer.chip_step.mpoint_data.Length) {
                int mpoint_x = t_downer.chip_step.mpoint_data[mpoint_index][0];
                if (t_downer.direct == 1) {
                    if (t_downer.chip_step.type_ == 3) {
                        mpoint_x = Camera.MAP_SCREEN_TENANT_W - mpoint_x - 5;
                    } else {
                        mpoint_x = Camera.MAP_SCREEN_TENANT_W - mpoint_x;
                    }
                }
                int mpoint2_x = t_downer.chip_step.mpoint_data[mpoint2_index][0];
                if (t_downer.direct == 1) {
                    if (t_downer.chip_step.type_ == 3) {
                        mpoint2_x = Camera.MAP_SCREEN_TENANT_W - mpoint2_x - 5;
                    } else {
                        mpoint2_x = Camera.MAP_SCREEN_TENANT_W - mpoint2_x;
                    }
                }
                int mpoint_y = t_downer.chip_step.mpoint_data[mpoint_index][1];
                int mpoint2_y = t_downer.chip_step.mpoint_data[mpoint2_index][1];
                point1.x += Camera.DEPART_GLOBAL_BLOCK_W * mpoint_x / Camera.MAP_SCREEN_TENANT_W;
                point1.z = 96f * mpoint_y / 16f;
                point2.x += Camera.DEPART_GLOBAL_BLOCK_W * mpoint2_x / Camera.MAP_SCREEN_TENANT_W;
                point2.z = 96f * mpoint2_y / 16f;
            } else {
                int mpoint2_x = t_downer.chip_step.mpoint_data[mpoint2_index][0];
                if (t_downer.direct == 1)
                    mpoint2_x = Camera.MAP_SCREEN_TENANT_W - mpoint2_x;
                int mpoint2_y = t_downer.chip_step.mpoint_data[mpoint2_index][1];

                point2.x += Camera.DEPART_GLOBAL_BLOCK_W * mpoint2_x / Camera.MAP_SCREEN_TENANT_W;
                point2.z = 96f * mpoint2_y / 16f;
            }

            // The leg that crosses from the upper half to the lower half is timed, as on the way
            // up.
            if (mpoint_index >= t_downer.chip_step.mpoint_data.Length / 2 && mpoint2_index < t_downer.chip_step.mpoint_data.Length / 2) {
                int time = (int)GetHumanSpeed(GET_TYPE_SPD_STAIR1, c_data.regular_info);
                int type = t_downer.chip_step.id_;
                if (type == 1) {
                    time = (int)GetHumanSpeed(GET_TYPE_SPD_STAIR1, c_data.regular_info);
                } else if (type == 2) {
                    time = (int)GetHumanSpeed(GET_TYPE_SPD_STAIR2, c_data.regular_info);
                } else if (type == 3) {
                    time = (int)GetHumanSpeed(GET_TYPE_SPD_ESCALATOR, c_data.regular_info);
                }

                float addvx = (point2.x - point1.x) / time;
                float addvy = (point2.y - point1.y) / time;
                float addvz = (point2.z - point1.z) / time;
                v.Set(addvx, addvy, addvz);
                if (t_downer.chip_step.type_ == 3) {
                    flg_anime = kairo.unity.util.BitUtil.Off(flg_anime, ANIME_WALK);
                    flg_move = kairo.unity.util.BitUtil.On(flg_move, FLG_ESCALATOR_USE);
                }
                if (t_downer.chip_step.type_ == 2) {
                    flg_move = kairo.unity.util.BitUtil.On(flg_move, FLG_STAIR_USE);
                }
            } else {
                float addvx = 0;
                float addvz = 0;
                addvx = GameUtil.RateChA(
                        java.lang.JMath.Abs(point2.x - pos.x),
                        java.lang.JMath.Abs(point2.z - pos.z),
                        GetHumanSpeed(GET_TYPE_SPD_V_ELSE, c_data.regular_info));
                addvz = GameUtil.RateChB(
                        java.lang.JMath.Abs(point2.x - pos.x),
                        java.lang.JMath.Abs(point2.z - pos.z),
                        GetHumanSpeed(GET_TYPE_SPD_V_ELSE, c_data.regular_info));
                v.Set(addvx, 0, addvz);
                if (pos.x > point2.x) {
                    v.x = -v.x;
                }
                if (pos.z > point2.z) {
                    v.z = -v.z;
                }
            }
            old_pos.Set(pos);
            pos.Add(v);

            if ((old_pos.x - point2.x) * (pos.x - point2.x) <= 0) {
                pos.x = point2.x;
            }
            if ((old_pos.y - point2.y) * (pos.y - point2.y) <= 0) {
                pos.y = point2.y;
            }
            if ((old_pos.z - point2.z) * (pos.z - point2.z) <= 0) {
                pos.z = point2.z;
            }
            // Steps down one point; the descent ends at index 0.
            if (pos.x == point2.x && pos.y == point2.y && pos.z == point2.z) {
                mpoint_index--;
                if (mpoint_index == 0) {
                    return true;
                }
            }

            return false;
        }

        Vector3D move_elevatorIn_tmp1 = new Vector3D();

        /// <summary>
        /// Joins the elevator hall's line in goalTenant.procession, waits for the car, boards, then
        /// walks to the back of the block at z 115.2. It completes once the elevator reports mode
        /// 1, or on arrival when the block has no elevator object. Without a chip_tenant the trip
        /// is replanned with mode 2.
        /// </summary>
        public bool Move_elevatorIn(int address_x, int address_y, int eva_speed) {
            data_kasa.Tenant goalTenant = Map.GetInstance().tenant[address_y][address_x];
            if (goalTenant.chip_tenant == null) {
                flg_move = kairo.unity.util.BitUtil.Off(flg_move, FLG_ELEVATOR_IN);
                ClearScript();
                bool rack = HumanManager.GetInstance().SetMoveRoute(this, 2);
                if (!rack) {
                    ClearScript();
                    AddCommandMoveImpossibleGround(address_x, address_y, eva_speed);
                    flg_move = kairo.unity.util.BitUtil.On(flg_move, FLG_MOVE_IMPOSSIBLE);
                }
                return false;
            }

            // Until boarded (FLG_ELEVATOR_IN), the figure finds its id in the line or takes the
            // first free (-1) slot. When the line is full it waits and retries next frame.
            if (goalTenant.elevator != null && !kairo.unity.util.BitUtil.Check(flg_move, FLG_ELEVATOR_IN)) {
                int mode = goalTenant.elevator.mode;
                int id = this.id;
                int index = -1;
                // The search stops at the first -1 because the line is kept packed from index 0 by
                // the shifting below.
                for (int i = 0; i < goalTenant.procession.Length; i++) {
                    if (goalTenant.procession[i] == id) {
                        index = i;
                        break;
                    } else if (goalTenant.procession[i] == -1) {
                        break;
                    }
                }
                if (index == -1) {
                    for (int i = 0; i < goalTenant.procession.Length; i++) {
                        if (goalTenant.procession[i] == -1) {
                            goalTenant.procession[i] = id;
                            index = i;
                            break;
                        }
                    }
                }
                if (index == -1) {
                    return false;
                }

                // Stands still while the car is not in mode 0 or still has wait_cnt left.
                if (mode != 0 || (mode == 0 && goalTenant.elevator.wait_cnt > 0)) {
                    flg_anime = kairo.unity.util.BitUtil.Off(flg_anime, ANIME_WALK);
                    return false;
                } else {
                    // Only the first num_inElevator figures in line board. Boarding shifts this id
                    // out of the line and lowers num_inElevator, so as later indices drop the
                    // capacity drops too. For example, line [A,B,C] with capacity 2 boards A (line
                    // [B,C], capacity 1), then B (line [C], capacity 0), and C waits.
                    if (index < goalTenant.elevator.num_inElevator) {
                        for (int i = index; i < goalTenant.procession.Length - 1; i++) {
                            goalTenant.procession[i] = goalTenant.procession[i + 1];
                        }
                        goalTenant.procession[goalTenant.procession.Length - 1] = -1;
                        flg_move = kairo.unity.util.BitUtil.On(flg_move, FLG_ELEVATOR_IN);
                        goalTenant.elevator.num_inElevator--;
                        goalTenant.elevator.door_cnt = 0;
                    } else {
                        flg_anime = kairo.unity.util.BitUtil.Off(flg_anime, ANIME_WALK);
                        return false;
                    }
                }
            }

            // Walks to the centre of the hall block, at the back.
            address = Map.GetInstance().GetAddressFromGlobal(pos, address);
            Vector3D point = Map.GetInstance().GetGlobalPosFromAdress(address_x, address_y, move_elevatorIn_tmp1);
            point.z = 115.2f; //゛5"のy座標
            point.x += Camera.DEPART_GLOBAL_BLOCK_W / 2;
            float addvx = 0;
            float addvz = 0;
            addvx = GameUtil.RateChA(
                    java.lang.JMath.Abs(point.x - pos.x),
                    java.lang.JMath.Abs(point.z - pos.z),
                    GetHumanSpeed(GET_TYPE_SPD_V_ELSE, c_data.regular_info));
            addvz = GameUtil.RateChB(
                    java.lang.JMath.Abs(point.x - pos.x),
                    java.lang.JMath.Abs(point.z - pos.z),
                    GetHumanSpeed(GET_TYPE_SPD_V_ELSE, c_data.regular_info));
            v.Set(addvx, 0, addvz);
            old_pos.Set(pos);
            if (pos.x > point.x) {
                v.x = -v.x;
            }
            if (pos.z > point.z) {
                v.z = -v.z;
            }
            pos.Add(v);
            if ((old_pos.x - point.x) * (pos.x - point.x) <= 0) {
                pos.x = point.x;
            }
            if ((old_pos.z - point.z) * (pos.z - point.z) <= 0) {
                pos.z = point.z;
            }

            // Past z 96 the figure is drawn behind the hall. Update clears this bit each frame, so
            // it is set again for as long as the figure stays there.
            if (pos.z > 96f) {
                flg_move = kairo.unity.util.BitUtil.On(flg_move, FLG_ELEVATOR_HIDE_BACK);
            }
            // On arrival, a boarded figure waits for mode 1 and then clears FLG_ELEVATOR_IN, so
            // its next elevator trip queues from the start.
            if (pos.x == point.x && pos.z == point.z) {
                flg_anime = kairo.unity.util.BitUtil.Off(flg_anime, ANIME_WALK);
                if (kairo.unity.util.BitUtil.Check(flg_move, FLG_ELEVATOR_IN) && goalTenant.elevator != null) {
                    if (goalTenant.elevator.mode != 1) {
                        return false;
                    } else {
                        flg_move = kairo.unity.util.BitUtil.Off(flg_move, FLG_ELEVATOR_IN);
                        return true;
                    }
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// Leaves the car at the current block in three stages tracked by two flg_move bits. Before
        /// FLG_ELEVATOR_OUT_CLO it waits (hidden while z &gt; 96) for mode 1, then sets the bit and
        /// picks an x. With CLO set it waits for mode 0, then sets FLG_ELEVATOR_OUT_GO and leaves
        /// pro_inElevator. With GO set it waits wait_elevatorOut frames, walks forward to z 76.8
        /// and completes, clearing both bits.
        /// </summary>
        public bool Move_elevatorOut(int address_x, int address_y, int eva_speed) {
            address = Map.GetInstance().GetAddressFromGlobal(pos, address);
            data_kasa.Tenant t = Map.GetInstance().tenant[address[1]][address[0]];
            // Clearing both stage bits lets a later exit start from the first stage after the
            // replan.
            if (t.chip_tenant == null || t.elevator == null) {
                flg_move = kairo.unity.util.BitUtil.Off(flg_move, FLG_ELEVATOR_OUT_CLO);
                flg_move = kairo.unity.util.BitUtil.Off(flg_move, FLG_ELEVATOR_OUT_GO);
                ClearScript();
                bool rack = HumanManager.GetInstance().SetMoveRoute(this, 2);
                if (!rack) {
                    ClearScript();
                    AddCommandMoveImpossibleGround(address_x, address_y, eva_speed);
                    flg_move = kairo.unity.util.BitUtil.On(flg_move, FLG_MOVE_IMPOSSIBLE);
                }
                return false;
            }

            if (pos.z > 96f) {
                flg_move = kairo.unity.util.BitUtil.On(flg_move, FLG_ELEVATOR_HIDE_BACK);
                if (!kairo.unity.util.BitUtil.Check(flg_move, FLG_ELEVATOR_OUT_CLO)) {
                    flg_disp = false;
                }
            }

            // The figure stands still during both waiting stages.
            flg_anime = kairo.unity.util.BitUtil.Off(flg_anime, ANIME_WALK);
            if (!kairo.unity.util.BitUtil.Check(flg_move, FLG_ELEVATOR_OUT_GO)) {
                int id = this.id;
                int index = -1;
                // The same packed-list search as boarding, on the car's pro_inElevator list; a
                // full list waits.
                for (int i = 0; i < t.elevator.pro_inElevator.Length; i++) {
                    if (t.elevator.pro_inElevator[i] == id) {
                        index = i;
                        break;
                    } else if (t.elevator.pro_inElevator[i] == -1) {
                        break;
                    }
                }
                if (index == -1) {
                    for (int i = 0; i < t.elevator.pro_inElevator.Length; i++) {
                        if (t.elevator.pro_inElevator[i] == -1) {
                            t.elevator.pro_inElevator[i] = id;
                            index = i;
                            break;
                        }
                    }
                }
                if (index == -1) {
                    return false;
                }

                int mode = t.elevator.mode;
                if (!kairo.unity.util.BitUtil.Check(flg_move, FLG_ELEVATOR_OUT_CLO)) {
                    if (mode == 1) {
                        flg_move = kairo.unity.util.BitUtil.On(flg_move, FLG_ELEVATOR_OUT_CLO);
                        Vector3D point = Map.GetInstance().GetGlobalPosFromAdress(address[0], address[1], move_elevatorOut_tmp1);
                        // GameUtil.Random(101) is passed through RateConvert from 0–100 onto
                        // 30%–70% of the block width, so figures leaving together spread out
                        // across the door.
                        float tmpx = GameUtil.RateConvert((float)GameUtil.Random(101), 0f, 100f,
                                Camera.DEPART_GLOBAL_BLOCK_W * 30 / 100, Camera.DEPART_GLOBAL_BLOCK_W * 70 / 100, true);
                        pos.x = point.x + tmpx;
                    }
                } else {
                    if (mode == 0) {
                        flg_move = kairo.unity.util.BitUtil.On(flg_move, FLG_ELEVATOR_OUT_GO);
                        // Leaving the car's list shifts the rest forward, as the hall line does on
                        // boarding.
                        for (int i = index; i < t.elevator.pro_inElevator.Length - 1; i++) {
                            t.elevator.pro_inElevator[i] = t.elevator.pro_inElevator[i + 1];
                        }
                        t.elevator.pro_inElevator[t.elevator.pro_inElevator.Length - 1] = -1;
                    }
                }
                // Every frame before FLG_ELEVATOR_OUT_GO ends here.
                return false;
            }
            flg_anime = kairo.unity.util.BitUtil.On(flg_anime, ANIME_WALK);

            // Counts down the after-door wait with the walk cycle off.
            if (this.wait_elevatorOut > 0) {
                flg_anime = kairo.unity.util.BitUtil.Off(flg_anime, ANIME_WALK);
                wait_elevatorOut--;
                return false;
            }

            Vector3D point1 = Map.GetInstance().GetGlobalPosFromAdress(address[0], address[1], move_elevatorOut_tmp2);
            // Walks straight forward, keeping x.
            point1.x = pos.x;
            point1.z = 76.8f;
            float addvx = 0;
            float addvz = 0;
            addvx = GameUtil.RateChA(
                    java.lang.JMath.Abs(point1.x - pos.x),
                    java.lang.JMath.Abs(point1.z - pos.z),
                    GetHumanSpeed(GET_TYPE_SPD_V_ELSE, c_data.regular_info));
            addvz = GameUtil.RateChB(
                    java.lang.JMath.Abs(point1.x - pos.x),
                    java.lang.JMath.Abs(point1.z - pos.z),
                    GetHumanSpeed(GET_TYPE_SPD_V_ELSE, c_data.regular_info));
            v.Set(addvx, 0, addvz);
            if (pos.x > point1.x) {
                v.x = -v.x;
            }
            if (pos.z > point1.z) {
                v.z = -v.z;
            }
            old_pos.Set(pos);
            pos.Add(v);
            if ((old_pos.x - point1.x) * (pos.x - point1.x) <= 0) {
                pos.x = point1.x;
            }
            if ((old_pos.z - point1.z) * (pos.z - point1.z) <= 0) {
                pos.z = point1.z;
            }

            if (pos.x == point1.x && pos.z == point1.z) {
                flg_move = kairo.unity.util.BitUtil.Off(flg_move, FLG_ELEVATOR_OUT_CLO);
                flg_move = kairo.unity.util.BitUtil.Off(flg_move, FLG_ELEVATOR_OUT_GO);
                return true;
            }
            return false;
        }

        Vector3D move_elevatorOut_tmp1 = new Vector3D();

        Vector3D move_elevatorOut_tmp2 = new Vector3D();

        Vector3D move_elevatorUse_tmp1 = new Vector3D();

        Vector3D move_elevatorUse_tmp2 = new Vector3D();

        /// <summary>
        /// One floor of the ride per command. The figure is hidden and moves from the centre of its
        /// block to the centre of block (address_x, address_y), both at z 115.2. y changes by
        /// DEPART_GLOBAL_BLOCK_H / time per frame, so a floor takes `time` frames (GetHumanSpeed
        /// type 9, clamped to 1–100).
        /// </summary>
        public bool Move_elevatorUse(int address_x, int address_y, int eva_speed) {
            flg_disp = false;
            data_kasa.Tenant goalTenant = Map.GetInstance().tenant[address_y][address_x];
            if (goalTenant.chip_tenant == null) {
                ClearScript();
                AddCommandMoveImpossible(address_x, address_y, eva_speed);
                flg_move = kairo.unity.util.BitUtil.On(flg_move, FLG_MOVE_IMPOSSIBLE);
                return false;
            }
            address = Map.GetInstance().GetAddressFromGlobal(pos, address);

            Vector3D point1 = Map.GetInstance().GetGlobalPosFromAdress(address[0], address[1], move_elevatorUse_tmp1);
            point1.z = 115.2f; //゛5"のy座標
            point1.x += Camera.DEPART_GLOBAL_BLOCK_W / 2;
            Vector3D point2 = Map.GetInstance().GetGlobalPosFromAdress(address_x, address_y, move_elevatorUse_tmp2);
            point2.z = 115.2f; //゛5"のy座標
            point2.x += Camera.DEPART_GLOBAL_BLOCK_W / 2;

            int time = (int)GetHumanSpeed(GET_TYPE_SPD_ELEVATOR, c_data.regular_info);
            float addvx = (point2.x - point1.x) / time;
            float addvy = Camera.DEPART_GLOBAL_BLOCK_H / time;
            float addvz = (point2.z - point1.z) / time;
            // Descends when the figure is above the target.
            if (pos.y > point2.y)
                addvy = -addvy;

            v.Set(addvx, addvy, addvz);
            old_pos.Set(pos);
            if (pos.x > point2.x) {
                v.x = -v.x;
            }
            if (pos.z > point2.z) {
                v.z = -v.z;
            }
            pos.Add(v);

            if ((old_pos.x - point2.x) * (pos.x - point2.x) <= 0) {
                pos.x = point2.x;
            }
            if ((old_pos.y - point2.y) * (pos.y - point2.y) <= 0) {
                pos.y = point2.y;
            }
            if ((old_pos.z - point2.z) * (pos.z - point2.z) <= 0) {
                pos.z = point2.z;
            }
            if (pos.x == point2.x && pos.y == point2.y && pos.z == point2.z) {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Starts an exit through an entrance: opens its door, sets phase 0, and queues
        /// SCR_ENTRANCE_IN for the block the figure stands on (address, not the parameters).
        /// Because that command is inserted just behind this one, it runs in the same frame once
        /// this returns true. Without a chip or entrance the trip is replanned with mode 2.
        /// </summary>
        public bool Move_entranceInPri(int address_x, int address_y, int eva_speed) {
            data_kasa.Tenant goalTenant = Map.GetInstance().tenant[address_y][address_x];
            if (goalTenant.chip_tenant == null || goalTenant.entrance == null) {
                ClearScript();
                bool rack = HumanManager.GetInstance().SetMoveRoute(this, 2);
                if (!rack) {
                    ClearScript();
                    AddCommandMoveImpossibleGround(address_x, address_y, eva_speed);
                    flg_move = kairo.unity.util.BitUtil.On(flg_move, FLG_MOVE_IMPOSSIBLE);
                }
                return false;
            }

            goalTenant.entrance.OpenCommand();

            mpoint_index = 0;
            AddCommandEntranceIn(address[0], address[1], 1000);

            return true;
        }

        Vector3D move_entranceIn_tmp1 = new Vector3D();

        /// <summary>
        /// Two-phase walk out through an entrance block. Phase 0 goes to the centre at the back (z
        /// 115.2); phase 1 goes to the left or right edge of the block, picked at random. Reaching
        /// that edge removes the figure and books its visit.
        /// </summary>
        public bool Move_entranceIn(int address_x, int address_y, int eva_speed) {
            data_kasa.Tenant goalTenant = Map.GetInstance().tenant[address_y][address_x];
            if (goalTenant.chip_tenant == null) {
                ClearScript();
                bool rack = HumanManager.GetInstance().SetMoveRoute(this, 2);
                if (!rack) {
                    ClearScript();
                    AddCommandMoveImpossibleGround(address_x, address_y, eva_speed);
                    flg_move = kairo.unity.util.BitUtil.On(flg_move, FLG_MOVE_IMPOSSIBLE);
                }
                return false;
            }

            address = Map.GetInstance().GetAddressFromGlobal(pos, address);
            Vector3D point = null;
            float addvx = 0;
            float addvz = 0;

            if (mpoint_index == 0) {
                point = Map.GetInstance().GetGlobalPosFromAdress(address_x, address_y, move_entranceIn_tmp1);
                point.z = 115.2f; //゛5"のy座標
                point.x += Camera.DEPART_GLOBAL_BLOCK_W / 2;
                addvx = GameUtil.RateChA(
                        java.lang.JMath.Abs(point.x - pos.x),
                        java.lang.JMath.Abs(point.z - pos.z),
                        GetHumanSpeed(GET_TYPE_SPD_V_ELSE, c_data.regular_info));
                addvz = GameUtil.RateChB(
                        java.lang.JMath.Abs(point.x - pos.x),
                        java.lang.JMath.Abs(point.z - pos.z),
                        GetHumanSpeed(GET_TYPE_SPD_V_ELSE, c_data.regular_info));
                v.Set(addvx, 0, addvz);
                old_pos.Set(pos);
                if (pos.x > point.x) {
                    v.x = -v.x;
                }
                if (pos.z > point.z) {
                    v.z = -v.z;
                }
                pos.Add(v);
                if ((old_pos.x - point.x) * (pos.x - point.x) <= 0) {
                    pos.x = point.x;
                }
                if ((old_pos.z - point.z) * (pos.z - point.z) <= 0) {
                    pos.z = point.z;
                }

                if (pos.z > 96f) {
                    flg_move = kairo.unity.util.BitUtil.On(flg_move, FLG_ELEVATOR_HIDE_BACK);
                }

                if (pos.x == point.x && pos.z == point.z) {
                    mpoint_index = 1;
                    // Side for phase 1: 0 keeps the block's left x, and 1 adds a full block width.
                    entrance_direct = GameUtil.Random(2);
                    return false;
                }
            } else {
                point = Map.GetInstance().GetGlobalPosFromAdress(address_x, address_y, move_entranceIn_tmp1);
                point.z = 115.2f; //゛5"のy座標
                point.x += entrance_direct * Camera.DEPART_GLOBAL_BLOCK_W;
                addvx = GameUtil.RateChA(
                        java.lang.JMath.Abs(point.x - pos.x),
                        java.lang.JMath.Abs(point.z - pos.z),
                        GetHumanSpeed(GET_TYPE_SPD_V_ELSE, c_data.regular_info));
                addvz = GameUtil.RateChB(
                        java.lang.JMath.Abs(point.x - pos.x),
                        java.lang.JMath.Abs(point.z - pos.z),
                        GetHumanSpeed(GET_TYPE_SPD_V_ELSE, c_data.regular_info));
                v.Set(addvx, 0, addvz);
                old_pos.Set(pos);
                if (pos.x > point.x) {
                    v.x = -v.x;
                }
                if (pos.z > point.z) {
                    v.z = -v.z;
                }
                pos.Add(v);
                if ((old_pos.x - point.x) * (pos.x - point.x) <= 0) {
                    pos.x = point.x;
                }
                if ((old_pos.z - point.z) * (pos.z - point.z) <= 0) {
                    pos.z = point.z;
                }

                if (pos.z > 96f) {
                    flg_move = kairo.unity.util.BitUtil.On(flg_move, FLG_ELEVATOR_HIDE_BACK);
                }

                if (pos.x == point.x && pos.z == point.z) {
                    flg_exist = 0;
                    // Adds ten per paid visit to the totals kept per regular_info, counts the
                    // figure, and tells the customer data it departed.
                    HumanManager.SUM_HASHIGO[c_data.regular_info] += (hashigo_cnt * 10);
                    HumanManager.NUM_HASHIGO_CUSTOMER[c_data.regular_info]++;
                    c_data.Depart_out();
                    return true;
                }
            }

            return false;
        }

        Vector3D move_entranceOut_tmp1 = new Vector3D();

        /// <summary>
        /// Walks in from an entrance. Phase 0 moves along x to the centre of the current block at
        /// the current z; phase 1 moves straight along z to 84 at that x. mpoint_index must be 0 at
        /// the start, which InitPosData ensures.
        /// </summary>
        public bool Move_entranceOut(int address_x, int address_y, int eva_speed) {
            address = Map.GetInstance().GetAddressFromGlobal(pos, address);
            data_kasa.Tenant goalTenant = Map.GetInstance().tenant[address[1]][address[0]];
            if (goalTenant.chip_tenant == null) {
                ClearScript();
                bool rack = HumanManager.GetInstance().SetMoveRoute(this, 2);
                if (!rack) {
                    ClearScript();
                    AddCommandMoveImpossibleGround(address_x, address_y, eva_speed);
                    flg_move = kairo.unity.util.BitUtil.On(flg_move, FLG_MOVE_IMPOSSIBLE);
                }
                return false;
            }

            if (pos.z > 96f) {
                flg_move = kairo.unity.util.BitUtil.On(flg_move, FLG_ELEVATOR_HIDE_BACK);
            }

            Vector3D point = null;
            float addvx = 0;
            float addvz = 0;
            if (mpoint_index == 0) {
                point = Map.GetInstance().GetGlobalPosFromAdress(address[0], address[1], move_entranceOut_tmp1);
                point.x += Camera.DEPART_GLOBAL_BLOCK_W / 2;
                point.z = pos.z;
                addvx = GameUtil.RateChA(
                        java.lang.JMath.Abs(point.x - pos.x),
                        java.lang.JMath.Abs(point.z - pos.z),
                        GetHumanSpeed(GET_TYPE_SPD_V_ELSE, c_data.regular_info));
                addvz = GameUtil.RateChB(
                        java.lang.JMath.Abs(point.x - pos.x),
                        java.lang.JMath.Abs(point.z - pos.z),
                        GetHumanSpeed(GET_TYPE_SPD_V_ELSE, c_data.regular_info));
                v.Set(addvx, 0, addvz);
                if (pos.x > point.x) {
                    v.x = -v.x;
                }
                if (pos.z > point.z) {
                    v.z = -v.z;
                }
                old_pos.Set(pos);
                pos.Add(v);
                if ((old_pos.x - point.x) * (pos.x - point.x) <= 0) {
                    pos.x = point.x;
                }
                if ((old_pos.z - point.z) * (pos.z - point.z) <= 0) {
                    pos.z = point.z;
                }

                if (pos.x == point.x && pos.z == point.z) {
                    mpoint_index = 1;
                    return false;
                }
            } else {
                point = Map.GetInstance().GetGlobalPosFromAdress(address[0], address[1], move_entranceOut_tmp1);
                point.x = pos.x;
                point.z = 84f; //玄関ドア前
                addvx = GameUtil.RateChA(
                        java.lang.JMath.Abs(point.x - pos.x),
                        java.lang.JMath.Abs(point.z - pos.z),
                        GetHumanSpeed(GET_TYPE_SPD_V_ELSE, c_data.regular_info));
                addvz = GameUtil.RateChB(
                        java.lang.JMath.Abs(point.x - pos.x),
                        java.lang.JMath.Abs(point.z - pos.z),
                        GetHumanSpeed(GET_TYPE_SPD_V_ELSE, c_data.regular_info));
                v.Set(addvx, 0, addvz);
                if (pos.x > point.x) {
                    v.x = -v.x;
                }
                if (pos.z > point.z) {
                    v.z = -v.z;
                }
                old_pos.Set(pos);
                pos.Add(v);
                if ((old_pos.x - point.x) * (pos.x - point.x) <= 0) {
                    pos.x = point.x;
                }
                if ((old_pos.z - point.z) * (pos.z - point.z) <= 0) {
                    pos.z = point.z;
                }

                if (pos.x == point.x && pos.z == point.z) {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Check before joining a line. It resets the phase and the happy counter and queues
        /// SCR_TENANT_LINE for goal_address behind itself. If the tenant owning the target block
        /// (looked up through body_x[0] and body_y[0]) no longer has goal_tenantId, ClearScript
        /// also drops that line command and the route is replanned with mode 1.
        /// </summary>
        public bool Move_tenantLinePri(int address_x, int address_y, int eva_speed) {
            mpoint_index = 0;
            cnt_getHappyPoint = 0;
            AddCommandTenantLine(goal_address[0], goal_address[1], 1000);

            data_kasa.Tenant goalTenant = Map.GetInstance().tenant[address_y][address_x];
            if (goalTenant.chip_tenant != null) {
                data_kasa.Tenant bodyTenant = Map.GetInstance().tenant[goalTenant.body_y[0]][goalTenant.body_x[0]];
                if (bodyTenant.chip_tenant.id_ != goal_tenantId) {
                    ClearScript();
                    bool rack = HumanManager.GetInstance().SetMoveRoute(this, 1);
                    if (!rack) {
                        ClearScript();
                        AddCommandMoveImpossibleGround(address_x, address_y, eva_speed);
                        flg_move = kairo.unity.util.BitUtil.On(flg_move, FLG_MOVE_IMPOSSIBLE);
                    }
                    return false;
                }
            }
            return true;
        }

        Vector3D move_tenantLine_tmp1 = new Vector3D();

        /// <summary>
        /// Keeps the figure in the tenant's procession and walks it to its place in a snaking line.
        /// At index 0 it hands over to SCR_TENANT_USE_TERMINAL. A closed tenant, a chip type_ other
        /// than 0, or a full line sends the figure on through SetMoveRoute mode 1.
        /// </summary>
        public bool Move_tenantLine(int address_x, int address_y, int eva_speed) {
            if (!ChTenantExist(address_x, address_y, eva_speed)) {
                return false;
            }
            data_kasa.Tenant goalTenant = Map.GetInstance().tenant[address_y][address_x];

            if (goalTenant.flg_business == false || goalTenant.chip_tenant.type_ != 0) {
                bool rack = HumanManager.GetInstance().SetMoveRoute(this, 1);
                if (!rack) {
                    ClearScript();
                    AddCommandMoveImpossibleGround(address_x, address_y, eva_speed);
                    flg_move = kairo.unity.util.BitUtil.On(flg_move, FLG_MOVE_IMPOSSIBLE);
                    return false;
                }
                return true;
            }

            address = Map.GetInstance().GetAddressFromGlobal(pos, address);

            // Line lookup: stop at this id, at the first free slot, or when slot
            // num_procession[size - 1] is held by another figure, which counts as full. With
            // num_procession 3, four figures fit in slots 0 to 3, and a fifth finds slot 3 taken
            // and leaves.
            int id = this.id;
            int index = -1;
            for (int i = 0; i < goalTenant.procession.Length; i++) {
                if (goalTenant.procession[i] == id) {
                    index = i;
                    break;
                } else if (goalTenant.procession[i] == -1) {
                    break;
                } else if (i == data_kasa.Tenant.num_procession[goalTenant.size_yoko[0] - 1] + 1 - 1) {
                    bool rack = HumanManager.GetInstance().SetMoveRoute(this, 1);
                    // When GameUtil.Random(100) is below 33 the figure shows bubble 2 or 3 on
                    // leaving the full line.
                    int rand = GameUtil.Random(100);
                    if (rand < 33) {
                        int message_no = 2;
                        if (GameUtil.Random(100) < 50) {
                            message_no = 3;
                        }
                        Regist_fukidashi2(message_no, 5);
                    }
                    // Without FLG_HASHIGO the shopping-bag bit is cleared when the line is full.
                    if (!kairo.unity.util.BitUtil.Check(flg_move, FLG_HASHIGO)) {
                        flg_move =
                            kairo.unity.util.BitUtil.Off(flg_move, FLG_SHOPPING_BAG);
                    }

                    if (!rack) {
                        ClearScript();
                        AddCommandMoveImpossibleGround(address_x, address_y, eva_speed);
                        flg_move = kairo.unity.util.BitUtil.On(flg_move, FLG_MOVE_IMPOSSIBLE);
                        return false;
                    }
                    return true;
                }
            }

            // Joins at the first free slot, which keeps the line packed.
            if (index == -1) {
                for (int i = 0; i < goalTenant.procession.Length; i++) {
                    if (goalTenant.procession[i] == -1) {
                        goalTenant.procession[i] = id;
                        index = i;
                        break;
                    }
                }
            }

            // Place for an index: row = index / lineYokoNum and column = index % lineYokoNum. z
            // runs from the start line to the end line by row; x runs from the end x to the start
            // x on even rows and back on odd rows, facing the other way, so the line snakes. With
            // 3 per row, index 4 is row 1, column 1.
            Vector3D point = Map.GetInstance().GetGlobalPosFromAdress(address_x, address_y, move_tenantLine_tmp1);
            int tenantSize = goalTenant.size_yoko[0];
            int lineYokoNum = data_kasa.Tenant.num_lineYoko[tenantSize - 1];
            int lineTateNum = data_kasa.Tenant.num_lineTate[tenantSize - 1];
            float tmpx;
            float tmpy = GameUtil.RateConvert((float)data_kasa.Tenant.eva_startLine_z[tenantSize - 1], 0f, 100f,
                    96f, 0f, true);
            float tmpy2 = GameUtil.RateConvert((float)data_kasa.Tenant.eva_endLine_z[tenantSize - 1], 0f, 100f,
                    96f, 0f, true);
            int tateIndex = index / lineYokoNum;
            tmpy = GameUtil.RateConvert(tateIndex, 0, lineTateNum - 1, tmpy, tmpy2, true);
            float tmpx2 = GameUtil.RateConvert(data_kasa.Tenant.eva_startLine_x[tenantSize - 1], 0, 100, 0,
                    Camera.DEPART_GLOBAL_BLOCK_W * tenantSize, true);
            float tmpx3 = GameUtil.RateConvert(data_kasa.Tenant.eva_endLine_x[tenantSize - 1], 0, 100, 0,
                    Camera.DEPART_GLOBAL_BLOCK_W * tenantSize, true);
            int yokoIndex = index % lineYokoNum;
            if (tateIndex % 2 == 0) {
                tmpx = GameUtil.RateConvert(yokoIndex, 0, lineYokoNum - 1, tmpx3, tmpx2, true);
                flg_anime = kairo.unity.util.BitUtil.On(flg_anime, ANIME_DIRECT);
            } else {
                tmpx = GameUtil.RateConvert(yokoIndex, 0, lineYokoNum - 1, tmpx2, tmpx3, true);
                flg_anime = kairo.unity.util.BitUtil.Off(flg_anime, ANIME_DIRECT);
            }
            point.x += tmpx;
            point.z += tmpy;

            MoveToGoalPos(SCR_TENANT_LINE, point, pos, old_pos);

            if (pos.x == point.x && pos.z == point.z) {
                flg_anime = kairo.unity.util.BitUtil.Off(flg_anime, ANIME_WALK);
            }

            // The head of the line hands over at once, even before reaching its place.
            // Move_tenantUseTerminal keeps walking it to the head spot while it waits for room.
            if (index == 0) {
                cnt_anime = 0;
                AddCommandTenantUseTerminal(address_x, address_y, eva_speed);
                return true;
            }
            return false;
        }

        Vector3D move_tenantOut_tmp1 = new Vector3D();

        /// <summary>
        /// Steps out of a tenant front along z to the HumanManager.tenantOut_stopDis line at the
        /// same x. On arrival, if c_data.Ch_regularRoadTenant accepts this tenant, a new JampObj is
        /// made and SCR_JAMP is queued to play right after.
        /// </summary>
        public bool Move_tenantOut(int address_x, int address_y, int eva_speed) {
            address = Map.GetInstance().GetAddressFromGlobal(pos, address);

            Vector3D point = Map.GetInstance().GetGlobalPosFromAdress(address[0], address[1], move_tenantOut_tmp1);
            point.x = pos.x;
            float tmpz = 0;
            tmpz = GameUtil.RateConvert((float)HumanManager.tenantOut_stopDis, 0f, 100f, 96f, 0f, true);
            point.z = tmpz;
            float addvx = 0;
            float addvz = 0;
            addvx = GameUtil.RateChA(
                    java.lang.JMath.Abs(point.x - pos.x),
                    java.lang.JMath.Abs(point.z - pos.z),
                    GetHumanSpeed(GET_TYPE_SPD_TENANT_OUT, c_data.regular_info));
            addvz = GameUtil.RateChB(
                    java.lang.JMath.Abs(point.x - pos.x),
                    java.lang.JMath.Abs(point.z - pos.z),
                    GetHumanSpeed(GET_TYPE_SPD_TENANT_OUT, c_data.regular_info));
            v.Set(addvx, 0, addvz);
            if (pos.x > point.x) {
                v.x = -v.x;
            }
            if (pos.z > point.z) {
                v.z = -v.z;
            }
            old_pos.Set(pos);
            pos.Add(v);
            if ((old_pos.x - point.x) * (pos.x - point.x) <= 0) {
                pos.x = point.x;
            }
            if ((old_pos.z - point.z) * (pos.z - point.z) <= 0) {
                pos.z = point.z;
            }

            if (pos.x == point.x && pos.z == point.z) {
                data_kasa.Tenant t = Map.GetInstance().tenant[address[1]][address[0]];
                if (t.chip_tenant != null && c_data.Ch_regularRoadTenant(this, t.chip_tenant.id_)) {
                    jamp_obj = new JampObj(0, ANIME_JAMP_DIS, ANIME_JAMP_TIME, ANIME_JAMP_WAIT);
                    AddCommandJamp(address_x, address_y, eva_speed);
                }

                return true;
            }

            return false;
        }

        public bool Move_tenantUseOld(int address_x, int address_y, int eva_speed) {
            return false;
        }

        /// <summary>
        /// Runs while the figure heads the line. By the tenant's proc_id_ it claims a place (the
        /// register for 0, a userSpace slot for the others), sets g_pos with SetGoalPos, prepares
        /// the buy list, queues the matching use command, and drops the head of the line with
        /// Proc_goProcession. When no place is free it walks to the head-of-line spot and tries
        /// again next frame.
        /// </summary>
        public bool Move_tenantUseTerminal(int address_x, int address_y, int eva_speed) {
            if (!ChTenantExist(address_x, address_y, eva_speed)) {
                return false;
            }
            data_kasa.Tenant goalTenant = Map.GetInstance().tenant[address_y][address_x];
            int proid = goalTenant.chip_tenant.proc_id_;

            int index = -1;
            // Register-only tenant. With the register free it claims it at once with one item
            // already taken; with no stock the figure moves on instead.
            if (proid == 0) {
                if (goalTenant.tenantData.regiUseCustomerId == -1) {
                    mpoint_index = 0;
                    if (goalTenant.tenantData.stock > 0) {
                        Pripare_inTenant(proid, goalTenant);

                        // Pripare_inTenant runs first because it clears inTenant_buyList and its
                        // index.
                        int itemType = 0;
                        goalTenant.tenantData.stock--;
                        this.inTenant_buyList[this.inTenant_buyIndex++] = itemType;
                        goalTenant.tenantData.regiUseCustomerId = this.id;
                        SetGoalPos(2, address_x, address_y);
                        AddCommandTenantUseRegi(address_x, address_y, eva_speed);
                        Proc_goProcession(goalTenant);
                        return true;
                    } else {
                        return ChangeGoTenant_Hashigo(address_x, address_y, eva_speed);
                    }
                }
            } else if (proid == 1) {
                // First free use slot among NUM_USEPOINT[size - 1], which depends on the tenant
                // width; the goal is a random use point.
                for (int i = 0; i < data_kasa.TenantData.NUM_USEPOINT[goalTenant.size_yoko[0] - 1]; i++) {
                    if (goalTenant.tenantData.userSpace[i] == -1) {
                        index = i;
                        break;
                    }
                }
                if (index != -1) {
                    goalTenant.tenantData.userSpace[index] = id;
                    mpoint_index = 0;
                    SetGoalPos(0, address_x, address_y);
                    Pripare_inTenant(proid, goalTenant);
                    AddCommandTenantUse_buyItem(address_x, address_y, eva_speed);
                    Proc_goProcession(goalTenant);
                    return true;
                }
            } else if (proid == 2) {
                int tmpNum = 0;
                for (int i = 0; i < data_kasa.TenantData.NUM_USEPOINT[goalTenant.size_yoko[0] - 1]; i++) {
                    if (goalTenant.tenantData.userSpace[i] == -1) {
                        tmpNum++;
                    }
                }
                if (tmpNum > 0) {
                    int rand = game_kasa.GameUtil.Random(tmpNum);
                    for (int i = 0; i < data_kasa.TenantData.NUM_USEPOINT[goalTenant.size_yoko[0] - 1]; i++) {
                        if (goalTenant.tenantData.userSpace[i] == -1) {
                            if (rand == 0) {
                                index = i;
                            } else {
                                rand--;
                            }
                        }
                    }
                }
                // Takes the chosen slot and sits at the use point matching it (goal 3).
                if (index != -1) {
                    goalTenant.tenantData.userSpace[index] = id;
                    mpoint_index = 0;
                    SetGoalPos(3, address_x, address_y);
                    Pripare_inTenant(proid, goalTenant);
                    AddCommandTenantUse_dinner(address_x, address_y, eva_speed);
                    Proc_goProcession(goalTenant);
                    return true;
                }
            } else if (proid == 3) {
                // Only the first three slots. Like proc 0, one item is taken up front, and the
                // customer count and regular-road data are booked here because this use never
                // reaches a register.
                for (int i = 0; i < 3; i++) {
                    if (goalTenant.tenantData.userSpace[i] == -1) {
                        index = i;
                        break;
                    }
                }
                if (index != -1) {
                    mpoint_index = 0;
                    if (goalTenant.tenantData.stock > 0) {
                        Pripare_inTenant(proid, goalTenant);
                        int itemType = 0;
                        goalTenant.tenantData.stock--;
                        inTenant_buyList[inTenant_buyIndex++] = itemType;

                        goalTenant.tenantData.userSpace[index] = id;
                        SetGoalPos(4, address_x, address_y);
                        goalTenant.tenantData.CntCustomer(goalTenant);
                        c_data.Set_regularRoadParam(this, goalTenant.chip_tenant.id_, goalTenant.tenantData);
                        AddCommandTenantUse_tolet(address_x, address_y, eva_speed);
                        Proc_goProcession(goalTenant);
                        return true;
                    } else {
                        return ChangeGoTenant_Hashigo(address_x, address_y, eva_speed);
                    }
                }
            } else if (proid == 4) {
                // Single slot 0, with the goal at three quarters across the block (goal 5); it
                // also books the customer here, as there is no register.
                for (int i = 0; i < 1; i++) {
                    if (goalTenant.tenantData.userSpace[i] == -1) {
                        index = i;
                        break;
                    }
                }
                if (index != -1) {
                    mpoint_index = 0;
                    if (goalTenant.tenantData.stock > 0) {
                        Pripare_inTenant(proid, goalTenant);
                        int itemType = 0;
                        goalTenant.tenantData.stock--;
                        inTenant_buyList[inTenant_buyIndex++] = itemType;

                        goalTenant.tenantData.userSpace[index] = id;
                        SetGoalPos(5, address_x, address_y);
                        AddCommandTenantUse_rest(address_x, address_y, eva_speed);
                        Proc_goProcession(goalTenant);
                        goalTenant.tenantData.CntCustomer(goalTenant);
                        c_data.Set_regularRoadParam(this, goalTenant.chip_tenant.id_, goalTenant.tenantData);
                        return true;
                    } else {
                        return ChangeGoTenant_Hashigo(address_x, address_y, eva_speed);
                    }
                }
            } else if (proid == 5) {
                for (int i = 0; i < data_kasa.TenantData.NUM_USEPOINT[goalTenant.size_yoko[0] - 1]; i++) {
                    if (goalTenant.tenantData.userSpace[i] == -1) {
                        index = i;
                        break;
                    }
                }
                if (index != -1) {
                    goalTenant.tenantData.userSpace[index] = id;
                    mpoint_index = 0;
                    SetGoalPos(0, address_x, address_y);
                    Pripare_inTenant(proid, goalTenant);
                    AddCommandTenantUse_play(address_x, address_y, eva_speed);
                    Proc_goProcession(goalTenant);
                    return true;
                }
            } else if (proid == 6) {
                for (int i = 0; i < data_kasa.TenantData.NUM_USEPOINT[goalTenant.size_yoko[0] - 1]; i++) {
                    if (goalTenant.tenantData.userSpace[i] == -1) {
                        index = i;
                        break;
                    }
                }
                if (index != -1) {
                    goalTenant.tenantData.userSpace[index] = id;
                    mpoint_index = 0;
                    SetGoalPos(0, address_x, address_y);
                    Pripare_inTenant(proid, goalTenant);
                    AddCommandTenantUse_refresh(address_x, address_y, eva_speed);
                    Proc_goProcession(goalTenant);
                    return true;
                }
            } else if (proid == 7) {
                int tmpNum = 0;
                for (int i = 0; i < data_kasa.TenantData.NUM_USEPOINT[goalTenant.size_yoko[0] - 1]; i++) {
                    if (goalTenant.tenantData.userSpace[i] == -1) {
                        tmpNum++;
                    }
                }
                if (tmpNum > 0) {
                    int rand = game_kasa.GameUtil.Random(tmpNum);
                    for (int i = 0; i < data_kasa.TenantData.NUM_USEPOINT[goalTenant.size_yoko[0] - 1]; i++) {
                        if (goalTenant.tenantData.userSpace[i] == -1) {
                            if (rand == 0) {
                                index = i;
                            } else {
                                rand--;
                            }
                        }
                    }
                }
                if (index != -1) {
                    goalTenant.tenantData.userSpace[index] = id;
                    mpoint_index = 0;
                    SetGoalPos(3, address_x, address_y);
                    Pripare_inTenant(proid, goalTenant);
                    AddCommandTenantUse_admire(address_x, address_y, eva_speed);
                    Proc_goProcession(goalTenant);
                    return true;
                }
            } else {
                //現在使わないサービスは他でほするが、なんかあったら
                for (int i = 0; i < goalTenant.tenantData.userSpace.Length; i++) {
                    if (goalTenant.tenantData.userSpace[i] == -1) {
                        index = i;
                        break;
                    }
                }
                if (index != -1) {
                    goalTenant.tenantData.userSpace[index] = id;
                    mpoint_index = 0;
                    SetGoalPos(0, address_x, address_y);
                    Pripare_inTenant(proid, goalTenant);
                    AddCommandTenantUse_buyItem(address_x, address_y, eva_speed);
                    Proc_goProcession(goalTenant);
                    return true;
                }
            }

            // No place free: the figure waits at the head spot (end-line x, start-line z), facing
            // ANIME_DIRECT.
            Vector3D point = Map.GetInstance().GetGlobalPosFromAdress(address_x, address_y, move_tenantUseTerminal_tmp1);
            int tenantSize = goalTenant.size_yoko[0];
            float tmpy = GameUtil.RateConvert((float)data_kasa.Tenant.eva_startLine_z[tenantSize - 1], 0f, 100f,
                    96f, 0f, true);
            float tmpx2 = GameUtil.RateConvert(data_kasa.Tenant.eva_startLine_x[tenantSize - 1], 0, 100, 0,
                    Camera.DEPART_GLOBAL_BLOCK_W * tenantSize, true);
            float tmpx3 = GameUtil.RateConvert(data_kasa.Tenant.eva_endLine_x[tenantSize - 1], 0, 100, 0,
                    Camera.DEPART_GLOBAL_BLOCK_W * tenantSize, true);
            point.x += tmpx3;
            point.z += tmpy;

            MoveToGoalPos(SCR_TENANT_LINE, point, pos, old_pos);
            if (pos.x == point.x && pos.z == point.z) {
                flg_anime = kairo.unity.util.BitUtil.Off(flg_anime, ANIME_WALK);
                flg_anime = kairo.unity.util.BitUtil.On(flg_anime, ANIME_DIRECT);
            }

            return false;
        }

        Vector3D move_tenantUseTerminal_tmp1 = new Vector3D();

        /// <summary>
        /// Three phases in mpoint_index. Phase 0 walks to g_pos and takes items; if none were taken
        /// at all, the slot is freed and the figure moves on. Phase 1 plays a 22-frame pick-up and
        /// uses up one round; with rounds, stock and list room left a new random use point is
        /// chosen and phase 0 repeats. Phase 2 walks to the entrance side, waits for the register,
        /// claims it, and hands over to SCR_TENANT_USE_REGI.
        /// </summary>
        public bool Move_tenantUse_buyItem(int address_x, int address_y, int eva_speed) {
            if (!ChTenantExist(address_x, address_y, eva_speed)) {
                // Tenant gone: the basket and pick-up display are dropped; ChTenantExist has
                // already replanned.
                flg_move = kairo.unity.util.BitUtil.Off(flg_move,
                        FLG_NODISP_BAG);
                flg_move = kairo.unity.util.BitUtil.Off(flg_move,
                        FLG_SHOPPING_CAGO);
                flg_anime = kairo.unity.util.BitUtil.Off(flg_anime, ANIME_GETITEM);
                return false;
            }
            data_kasa.Tenant goalTenant = Map.GetInstance().tenant[address_y][address_x];
            // Basket shown and bag hidden for the whole stay. Move_tenantUseRegi clears both at
            // the end.
            flg_move = kairo.unity.util.BitUtil.On(flg_move,
                    FLG_NODISP_BAG);
            flg_move = kairo.unity.util.BitUtil.On(flg_move,
                    FLG_SHOPPING_CAGO);

            if (mpoint_index == 0) {
                MoveToGoalPos(SCR_TENANT_USE_BUYITEM, g_pos, pos, old_pos);
                if (pos.x == g_pos.x && pos.z == g_pos.z) {
                    GetItem_inTenant(goalTenant, address_x, address_y);
                    // inTenant_buyIndex counts every item since Pripare_inTenant, so 0 means
                    // nothing could be taken (closed tenant or no stock).
                    if (inTenant_buyIndex == 0) {
                        Proc_goUseSpace(goalTenant);
                        flg_move = kairo.unity.util.BitUtil.Off(flg_move,
                                FLG_NODISP_BAG);
                        flg_move = kairo.unity.util.BitUtil.Off(flg_move,
                                FLG_SHOPPING_CAGO);
                        return ChangeGoTenant_Hashigo(address_x, address_y, eva_speed);
                    } else {
                        mpoint_index = 1;
                    }
                }
            } else if (mpoint_index == 1) {
                cnt_anime++;
                flg_anime = kairo.unity.util.BitUtil.On(flg_anime,
                        ANIME_GETITEM);
                if (cnt_anime >= 22) {
                    cnt_anime = 0;
                    mpoint_index = 0;
                    flg_anime = kairo.unity.util.BitUtil.Off(flg_anime,
                            ANIME_GETITEM);
                    SetFukidashiFromTenant(goalTenant);
                    this.inTenant_buyNum--;
                    if (this.inTenant_buyNum <= 0 || this.inTenant_buyIndex >= this.inTenant_buyList.Length
                            || goalTenant.tenantData.stock == 0) {
                        SetGoalPos(1, address_x, address_y);
                        mpoint_index = 2;
                        Proc_goUseSpace(goalTenant);
                    } else {
                        SetGoalPos(0, address_x, address_y);
                        mpoint_index = 0;
                    }
                }
            } else if (mpoint_index == 2) {
                MoveToGoalPos(SCR_TENANT_USE_BUYITEM, g_pos, pos, old_pos);
                // A regiUseCustomerId of -1 means the register is free. Claiming it here keeps
                // other figures waiting in their phase 2.
                if (pos.x == g_pos.x && pos.z == g_pos.z && goalTenant.tenantData.regiUseCustomerId == -1) {
                    flg_move = kairo.unity.util.BitUtil.Off(flg_move,
                            FLG_SHOPPING_CAGO);
                    mpoint_index = 0;
                    goalTenant.tenantData.regiUseCustomerId = this.id;
                    SetGoalPos(2, address_x, address_y);
                    AddCommandTenantUseRegi(address_x, address_y, eva_speed);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Same shape as Move_tenantUse_buyItem with a single 56-frame ANIME_TEATIME round, after
        /// which the slot is freed and the figure heads for the register.
        /// </summary>
        public bool Move_tenantUse_dinner(int address_x, int address_y, int eva_speed) {
            if (!ChTenantExist(address_x, address_y, eva_speed)) {
                flg_move = kairo.unity.util.BitUtil.Off(flg_move,
                        FLG_NODISP_BAG);
                flg_anime = kairo.unity.util.BitUtil.Off(flg_anime, ANIME_TEATIME);
                return false;
            }
            data_kasa.Tenant goalTenant = Map.GetInstance().tenant[address_y][address_x];
            flg_move = kairo.unity.util.BitUtil.On(flg_move, FLG_NODISP_BAG);

            if (mpoint_index == 0) {
                MoveToGoalPos(SCR_TENANT_USE_DINNER, g_pos, pos, old_pos);
                if (pos.x == g_pos.x && pos.z == g_pos.z) {
                    GetDinner_inTenant(goalTenant, address_x, address_y);
                    if (inTenant_buyIndex == 0) {
                        Proc_goUseSpace(goalTenant);
                        flg_move = kairo.unity.util.BitUtil.Off(flg_move, FLG_NODISP_BAG);
                        return ChangeGoTenant_Hashigo(address_x, address_y, eva_speed);
                    } else {
                        mpoint_index = 1;
                    }
                }
            } else if (mpoint_index == 1) {
                cnt_anime++;
                flg_anime = kairo.unity.util.BitUtil.On(flg_anime, ANIME_TEATIME);
                if (cnt_anime >= 56) {
                    cnt_anime = 0;
                    flg_anime = kairo.unity.util.BitUtil.Off(flg_anime, ANIME_TEATIME);
                    flg_anime = kairo.unity.util.BitUtil.Off(flg_anime, ANIME_DIRECT);
                    SetGoalPos(1, address_x, address_y);
                    mpoint_index = 2;
                    SetFukidashiFromTenant(goalTenant);
                    Proc_goUseSpace(goalTenant);
                }
            } else if (mpoint_index == 2) {
                MoveToGoalPos(SCR_TENANT_USE_DINNER, g_pos, pos, old_pos);
                if (pos.x == g_pos.x && pos.z == g_pos.z && goalTenant.tenantData.regiUseCustomerId == -1) {
                    mpoint_index = 0;
                    goalTenant.tenantData.regiUseCustomerId = this.id;
                    SetGoalPos(2, address_x, address_y);
                    AddCommandTenantUseRegi(address_x, address_y, eva_speed);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Walks to g_pos (block centre, goal 4) and plays ANIME_TOLET for 56 frames. Draw draws
        /// nothing during that time. Then it frees the slot, clears the buy list, may show a
        /// bubble, awards hearts and moves on, with no register.
        /// </summary>
        public bool Move_tenantUse_tolet(int address_x, int address_y, int eva_speed) {
            if (!ChTenantExist(address_x, address_y, eva_speed)) {
                flg_anime = kairo.unity.util.BitUtil.Off(flg_anime, ANIME_TOLET);
                flg_move = kairo.unity.util.BitUtil.Off(flg_move, FLG_NODISP_BAG);
                return false;
            }
            data_kasa.Tenant goalTenant = Map.GetInstance().tenant[address_y][address_x];
            flg_move = kairo.unity.util.BitUtil.On(flg_move, FLG_NODISP_BAG);

            if (mpoint_index == 0) {
                MoveToGoalPos(SCR_TENANT_USE_DINNER, g_pos, pos, old_pos);
                if (pos.x == g_pos.x && pos.z == g_pos.z) {
                    mpoint_index = 1;
                }
            } else if (mpoint_index == 1) {
                cnt_anime++;
                flg_anime = kairo.unity.util.BitUtil.On(flg_anime, ANIME_TOLET);
                if (cnt_anime >= 56) {
                    cnt_anime = 0;
                    mpoint_index = 0;
                    Proc_goUseSpace(goalTenant);
                    flg_anime = kairo.unity.util.BitUtil.Off(flg_anime, ANIME_TOLET);
                    flg_move = kairo.unity.util.BitUtil.Off(flg_move, FLG_NODISP_BAG);
                    Out_inTenant();
                    SetFukidashiFromTenant(goalTenant);
                    GetHeartFromTenant(goalTenant);
                    return ChangeGoTenant_Hashigo(address_x, address_y, eva_speed);
                }
            }
            return false;
        }

        /// <summary>
        /// Like Move_tenantUse_tolet, with a 35-frame ANIME_REST.
        /// </summary>
        public bool Move_tenantUse_rest(int address_x, int address_y, int eva_speed) {
            if (!ChTenantExist(address_x, address_y, eva_speed)) {
                flg_anime = kairo.unity.util.BitUtil.Off(flg_anime, ANIME_REST);
                flg_move = kairo.unity.util.BitUtil.Off(flg_move, FLG_NODISP_BAG);
                return false;
            }
            data_kasa.Tenant goalTenant = Map.GetInstance().tenant[address_y][address_x];
            flg_move = kairo.unity.util.BitUtil.On(flg_move, FLG_NODISP_BAG);

            if (mpoint_index == 0) {
                MoveToGoalPos(SCR_TENANT_USE_DINNER, g_pos, pos, old_pos);
                if (pos.x == g_pos.x && pos.z == g_pos.z) {
                    mpoint_index = 1;
                }
            } else if (mpoint_index == 1) {
                cnt_anime++;
                flg_anime = kairo.unity.util.BitUtil.On(flg_anime, ANIME_REST);
                if (cnt_anime >= 35) {
                    cnt_anime = 0;
                    mpoint_index = 0;
                    Proc_goUseSpace(goalTenant);
                    flg_anime = kairo.unity.util.BitUtil.Off(flg_anime, ANIME_REST);
                    flg_move = kairo.unity.util.BitUtil.Off(flg_move, FLG_NODISP_BAG);
                    Out_inTenant();
                    SetFukidashiFromTenant(goalTenant);
                    GetHeartFromTenant(goalTenant);
                    return ChangeGoTenant_Hashigo(address_x, address_y, eva_speed);
                }
            }
            return false;
        }

        /// <summary>
        /// Like Move_tenantUse_buyItem, taking items with GetPlay_inTenant and showing
        /// ANIME_USEREGI for the 22-frame rounds.
        /// </summary>
        public bool Move_tenantUse_play(int address_x, int address_y, int eva_speed) {
            if (!ChTenantExist(address_x, address_y, eva_speed)) {
                flg_move = kairo.unity.util.BitUtil.Off(flg_move,
                        FLG_NODISP_BAG);
                flg_anime = kairo.unity.util.BitUtil.Off(flg_anime, ANIME_USEREGI);
                return false;
            }
            data_kasa.Tenant goalTenant = Map.GetInstance().tenant[address_y][address_x];
            flg_move = kairo.unity.util.BitUtil.On(flg_move,
                    FLG_NODISP_BAG);


            if (mpoint_index == 0) {
                MoveToGoalPos(SCR_TENANT_USE_BUYITEM, g_pos, pos, old_pos);
                if (pos.x == g_pos.x && pos.z == g_pos.z) {
                    GetPlay_inTenant(goalTenant, address_x, address_y);
                    if (inTenant_buyIndex == 0) {
                        Proc_goUseSpace(goalTenant);
                        flg_move = kairo.unity.util.BitUtil.Off(flg_move,
                                FLG_NODISP_BAG);
                        return ChangeGoTenant_Hashigo(address_x, address_y, eva_speed);
                    } else {
                        mpoint_index = 1;
                    }
                }
            } else if (mpoint_index == 1) {
                cnt_anime++;
                flg_anime = kairo.unity.util.BitUtil.On(flg_anime,
                        ANIME_USEREGI);
                if (cnt_anime >= 22) {
                    cnt_anime = 0;
                    mpoint_index = 0;
                    flg_anime = kairo.unity.util.BitUtil.Off(flg_anime,
                            ANIME_USEREGI);
                    SetFukidashiFromTenant(goalTenant);
                    this.inTenant_buyNum--;
                    if (this.inTenant_buyNum <= 0 || this.inTenant_buyIndex >= this.inTenant_buyList.Length
                            || goalTenant.tenantData.stock == 0) {
                        SetGoalPos(1, address_x, address_y);
                        mpoint_index = 2;
                        Proc_goUseSpace(goalTenant);
                    } else {
                        SetGoalPos(0, address_x, address_y);
                        mpoint_index = 0;
                    }
                }
            } else if (mpoint_index == 2) {
                MoveToGoalPos(SCR_TENANT_USE_BUYITEM, g_pos, pos, old_pos);
                if (pos.x == g_pos.x && pos.z == g_pos.z && goalTenant.tenantData.regiUseCustomerId == -1) {
                    mpoint_index = 0;
                    goalTenant.tenantData.regiUseCustomerId = this.id;
                    SetGoalPos(2, address_x, address_y);
                    AddCommandTenantUseRegi(address_x, address_y, eva_speed);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Like Move_tenantUse_buyItem, taking items with GetRefresh_inTenant and showing
        /// ANIME_REFRESH for the 22-frame rounds.
        /// </summary>
        public bool Move_tenantUse_refresh(int address_x, int address_y, int eva_speed) {
            if (!ChTenantExist(address_x, address_y, eva_speed)) {
                flg_move = kairo.unity.util.BitUtil.Off(flg_move,
                        FLG_NODISP_BAG);
                flg_anime = kairo.unity.util.BitUtil.Off(flg_anime, ANIME_REFRESH);
                return false;
            }
            data_kasa.Tenant goalTenant = Map.GetInstance().tenant[address_y][address_x];
            flg_move = kairo.unity.util.BitUtil.On(flg_move,
                    FLG_NODISP_BAG);


            if (mpoint_index == 0) {
                MoveToGoalPos(SCR_TENANT_USE_BUYITEM, g_pos, pos, old_pos);
                if (pos.x == g_pos.x && pos.z == g_pos.z) {
                    GetRefresh_inTenant(goalTenant, address_x, address_y);
                    if (inTenant_buyIndex == 0) {
                        Proc_goUseSpace(goalTenant);
                        flg_move = kairo.unity.util.BitUtil.Off(flg_move,
                                FLG_NODISP_BAG);
                        return ChangeGoTenant_Hashigo(address_x, address_y, eva_speed);
                    } else {
                        mpoint_index = 1;
                    }
                }
            } else if (mpoint_index == 1) {
                cnt_anime++;
                flg_anime = kairo.unity.util.BitUtil.On(flg_anime,ANIME_REFRESH);
                if (cnt_anime >= 22) {
                    cnt_anime = 0;
                    mpoint_index = 0;
                    flg_anime = kairo.unity.util.BitUtil.Off(flg_anime,ANIME_REFRESH);
                    SetFukidashiFromTenant(goalTenant);
                    this.inTenant_buyNum--;
                    if (this.inTenant_buyNum <= 0 || this.inTenant_buyIndex >= this.inTenant_buyList.Length
                            || goalTenant.tenantData.stock == 0) {
                        SetGoalPos(1, address_x, address_y);
                        mpoint_index = 2;
                        Proc_goUseSpace(goalTenant);
                    } else {
                        SetGoalPos(0, address_x, address_y);
                        mpoint_index = 0;
                    }
                }
            } else if (mpoint_index == 2) {
                MoveToGoalPos(SCR_TENANT_USE_BUYITEM, g_pos, pos, old_pos);
                if (pos.x == g_pos.x && pos.z == g_pos.z && goalTenant.tenantData.regiUseCustomerId == -1) {
                    mpoint_index = 0;
                    goalTenant.tenantData.regiUseCustomerId = this.id;
                    SetGoalPos(2, address_x, address_y);
                    AddCommandTenantUseRegi(address_x, address_y, eva_speed);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Like Move_tenantUse_dinner, with a 56-frame ANIME_ADMIRE round after taking items with
        /// GetAdmire_inTenant.
        /// </summary>
        public bool Move_tenantUse_admire(int address_x, int address_y, int eva_speed) {
            if (!ChTenantExist(address_x, address_y, eva_speed)) {
                flg_move = kairo.unity.util.BitUtil.Off(flg_move, FLG_NODISP_BAG);
                flg_anime = kairo.unity.util.BitUtil.Off(flg_anime, ANIME_ADMIRE);
                return false;
            }
            data_kasa.Tenant goalTenant = Map.GetInstance().tenant[address_y][address_x];
            flg_move = kairo.unity.util.BitUtil.On(flg_move, FLG_NODISP_BAG);

            if (mpoint_index == 0) {
                MoveToGoalPos(SCR_TENANT_USE_DINNER, g_pos, pos, old_pos);
                if (pos.x == g_pos.x && pos.z == g_pos.z) {
                    GetAdmire_inTenant(goalTenant, address_x, address_y);
                    if (inTenant_buyIndex == 0) {
                        flg_move = kairo.unity.util.BitUtil.Off(flg_move, FLG_NODISP_BAG);
                        Proc_goUseSpace(goalTenant);
                        return ChangeGoTenant_Hashigo(address_x, address_y, eva_speed);
                    } else {
                        mpoint_index = 1;
                    }
                }
            } else if (mpoint_index == 1) {
                cnt_anime++;
                flg_anime = kairo.unity.util.BitUtil.On(flg_anime, ANIME_ADMIRE);
                if (cnt_anime >= 56) {
                    cnt_anime = 0;
                    flg_anime = kairo.unity.util.BitUtil.Off(flg_anime, ANIME_ADMIRE);
                    flg_anime = kairo.unity.util.BitUtil.Off(flg_anime, ANIME_DIRECT);
                    SetGoalPos(1, address_x, address_y);
                    mpoint_index = 2;
                    SetFukidashiFromTenant(goalTenant);
                    Proc_goUseSpace(goalTenant);
                }
            } else if (mpoint_index == 2) {
                MoveToGoalPos(SCR_TENANT_USE_DINNER, g_pos, pos, old_pos);
                if (pos.x == g_pos.x && pos.z == g_pos.z && goalTenant.tenantData.regiUseCustomerId == -1) {
                    mpoint_index = 0;
                    goalTenant.tenantData.regiUseCustomerId = this.id;
                    SetGoalPos(2, address_x, address_y);
                    AddCommandTenantUseRegi(address_x, address_y, eva_speed);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Phase 0 walks to the register spot (goal 2) and on arrival checks that the tenant still
        /// has goal_tenantId. Phase 1 plays a 22-frame payment, registering the money display on
        /// its first frame. At the end it frees the register, books the visit with Proc_tenantUse,
        /// queues SCR_TENANT_OUT, and plans the next trip.
        /// </summary>
        public bool Move_tenantUseRegi(int address_x, int address_y, int eva_speed) {
            if (!ChTenantExist(address_x, address_y, eva_speed)) {
                flg_anime = kairo.unity.util.BitUtil.Off(flg_anime, ANIME_USEREGI);
                flg_move = kairo.unity.util.BitUtil.Off(flg_move, FLG_NODISP_BAG);
                flg_move = kairo.unity.util.BitUtil.Off(flg_move, FLG_SHOPPING_CAGO);
                return false;
            }
            data_kasa.Tenant goalTenant = Map.GetInstance().tenant[address_y][address_x];
            flg_move = kairo.unity.util.BitUtil.On(flg_move, FLG_NODISP_BAG);
            if (mpoint_index == 0) {
                MoveToGoalPos(SCR_TENANT_USE_BUYITEM, g_pos, pos, old_pos);
                if (pos.x == g_pos.x && pos.z == g_pos.z) {
                    mpoint_index = 1;
                    // The tenant was replaced during the visit: release the register, show bubble
                    // 2, clear the queue, and leave without paying.
                    if (goalTenant.chip_tenant.id_ != goal_tenantId) {
                        cnt_anime = 0;
                        mpoint_index = 0;
                        flg_anime = kairo.unity.util.BitUtil.Off(flg_anime, ANIME_USEREGI);
                        flg_move = kairo.unity.util.BitUtil.On(flg_move, FLG_NODISP_BAG);
                        flg_move = kairo.unity.util.BitUtil.Off(flg_move, FLG_SHOPPING_CAGO);
                        flg_anime = kairo.unity.util.BitUtil.Off(flg_anime, ANIME_DIRECT);
                        goalTenant.tenantData.regiUseCustomerId = -1;
                        Regist_fukidashi2(2, 5);
                        ClearScript();
                        AddCommandTenantOut(address[0], address[1], 1000);
                        return ChangeGoTenant_Hashigo(address_x, address_y, eva_speed);
                    }
                    // Register icon effect in the next ring slot, just left of the figure.
                    if (goalTenant.chip_tenant.regiIcon_id_ != -1) {
                        int[] point = Camera.ConvertGlobalToScreen(pos);
                        ef_tenantItem[ef_tenantItem_index].SetInitData(
                                71,
                                goalTenant.chip_tenant.regiIcon_id_,
                                0, 0, 0, 2, 6, 9, point[0] - 10, point[1] + 3);
                        ef_tenantItem_index = (ef_tenantItem_index + 1) % ef_tenantItem.Length;

                    }
                    SetFukidashiFromTenant(goalTenant);
                }
            } else if (mpoint_index == 1) {
                flg_anime = kairo.unity.util.BitUtil.On(flg_anime, ANIME_USEREGI);
                // Money per visit: one GetIncome per item taken, times 1.5 (integer 15 / 10) for
                // items marked 1. Income 40 with list [0,1,0] gives 40 + 60 + 40 = 140. That sum
                // goes to Regist_money c_data.buy_num times, the i-th delayed by i ×
                // MONEY_NUM_FRAME + MONEY_WAIT.
                if (cnt_anime == 0 && goalTenant.tenantData.GetIncome() > 0) {
                    int income = goalTenant.tenantData.GetIncome();
                    int incomeUnitMoney = 0;
                    for (int i = 0; i < this.inTenant_buyIndex; i++) {
                        income = goalTenant.tenantData.GetIncome();
                        if (this.inTenant_buyList[i] == 1) {
                            income = income * 15 / 10;
                        }
                        incomeUnitMoney += income;
                    }
                    for (int i = 0; i < c_data.buy_num; i++) {
                        goalTenant.Regist_money(incomeUnitMoney, 0 + i * data_kasa.Tenant.MONEY_NUM_FRAME + data_kasa.Tenant.MONEY_WAIT);
                    }
                }
                cnt_anime++;
                if (cnt_anime >= 22) {
                    cnt_anime = 0;
                    mpoint_index = 0;
                    flg_anime = kairo.unity.util.BitUtil.Off(flg_anime, ANIME_USEREGI);
                    flg_move = kairo.unity.util.BitUtil.Off(flg_move, FLG_NODISP_BAG);
                    flg_move = kairo.unity.util.BitUtil.Off(flg_move, FLG_SHOPPING_CAGO);
                    flg_anime = kairo.unity.util.BitUtil.Off(flg_anime, ANIME_DIRECT);
                    goalTenant.tenantData.regiUseCustomerId = -1;
                    // Proc_tenantUse may move pos.x to the tenant exit, so SCR_TENANT_OUT starts
                    // from there.
                    Proc_tenantUse(address_x, address_y);
                    AddCommandTenantOut(address[0], address[1], 1000);
                    return ChangeGoTenant_Hashigo(address_x, address_y, eva_speed);
                }
            }
            return false;
        }

        /// <summary>
        /// Turns the next step of route_data (its last element) into movement commands inserted at
        /// the front of the queue. This command stays queued behind them and runs again when they
        /// finish. Floor changes become stair or elevator sequences. When the route is used up it
        /// queues the final approach and returns true.
        /// </summary>
        public bool Move_driveRoute(int address_x, int address_y, int eva_speed) {
            int length = route_data.Size();
            // Route used up. A regular_info 2 figure goes to the centre of the tenant it stands
            // in. A return route outside FLG_HASHIGO queues nothing more. Otherwise the figure
            // walks to goal_address and joins its line. Commands added here land behind this one,
            // which true then removes.
            if (length == 0) {
                if (c_data.regular_info == 2) {
                    data_kasa.Tenant nextTenant = Map.GetInstance().tenant[address[1]][address[0]];
                    int adresssleft = nextTenant.body_x[0];
                    int adresssdown = nextTenant.body_y[0];
                    AddCommandMoveTenantCenter(adresssleft, adresssdown, 1000);
                    return true;
                } else if (kairo.unity.util.BitUtil.Check(flg_move, FLG_RETURNROUTE)
                        && !kairo.unity.util.BitUtil.Check(flg_move, FLG_HASHIGO)) {
                } else {
                    AddCommandMove(goal_address[0], goal_address[1], 1000);
                    AddCommandTenantLinePri(goal_address[0], goal_address[1], 1000);
                }
                return true;
            }
            // v is the next step and v2 the step after it; a change of floor between them counts
            // as a turn.
            int[] v = (int[])route_data.ElementAt(length - 1);
            int[] v2 = null;
            if (length >= 2) {
                v2 = (int[])route_data.ElementAt(length - 2);
            }

            bool flg_turn = false;
            if (v2 == null) {
                flg_turn = false;
            } else if (v[1] != v2[1]) {
                flg_turn = true;
            }

            if (flg_turn) {
                AddCommandMove2(0, v[0], v[1], 1000);
                if (kairo.unity.util.BitUtil.Check(v[2], 2)
                        && kairo.unity.util.BitUtil.Check(v2[2], 2)
                        && v[0] == v2[0]) {
                    AddCommandElevatorIn2(1, v[0], v[1], 1000);
                    int num = 2;
                    int numElevatorUse = 0;
                    int[] v3 = null;
                    for (int i = length - 2; i >= 0; i--) {
                        v3 = v2;
                        v2 = (int[])route_data.ElementAt(i);
                        if (kairo.unity.util.BitUtil.Check(v2[2], 2)
                                && v3[0] == v2[0]) {
                            AddCommandElevatorUse2(num, v2[0], v2[1], 1000);
                            num++;
                            numElevatorUse++;
                        } else
                            break;
                    }
                    AddCommandElevatorOut2(num, v3[0], v3[1], 1000);
                    for (int i = 0; i < numElevatorUse; i++) {
                        route_data.RemoveElementAt(length - (1 + i));
                    }
                } else if (v2[1] > v[1]) {
                    AddCommandStepUp2(1, v[0], v[1], 1000);
                    AddCommandStepUpMain2(2, v[0], v[1], 1000);
                    route_data.RemoveElementAt(length - 1);
                } else {
                    AddCommandStepDown2(1, v[0], v[1], 1000);
                    AddCommandStepDownMain2(2, v[0], v[1], 1000);
                    route_data.RemoveElementAt(length - 1);
                }
                return false;
            }
            // Same floor: walk to v and drop it.
            AddCommandMove2(0, v[0], v[1], 1000);
            route_data.RemoveElementAt(length - 1);
            return false;
        }

        /// <summary>
        /// Gives up after 30 frames: the customer departs and flg_exist is cleared, which ends the
        /// figure rather than the command.
        /// </summary>
        public bool Move_imPossible(int address_x, int address_y, int eva_speed) {
            imPossible_cnt++;
            if (imPossible_cnt >= 30) {
                c_data.Depart_out();
                imPossible_cnt = 0;
                flg_exist = 0;
            }
            return false;
        }

        /// <summary>
        /// Holds a figure that has no route. If the target block is gone it switches to
        /// SCR_MOVE_IMPOSSIBLE. Otherwise, on frames 0, 100, up to 900, it clears the queue and
        /// replans with mode 2. A failure queues this command again, shows bubble 41, and once per
        /// game pushes talk form 57 under EVENT_ACT_INIT_NONROUTE_GROUND. Success clears
        /// FLG_MOVE_IMPOSSIBLE and the bubble.
        /// </summary>
        public bool Move_imPossibleGround(int address_x, int address_y, int eva_speed) {
            data_kasa.Tenant t = Map.GetInstance().tenant[address_y][address_x];
            if (!t.flg_exist) {
                ClearScript();
                AddCommandMoveImpossible(address_x, address_y, eva_speed);
                flg_move = kairo.unity.util.BitUtil.On(flg_move, FLG_MOVE_IMPOSSIBLE);
                return false;
            }
            if (frame % 100 == 0) {
                ClearScript();
                bool rack = HumanManager.GetInstance().SetMoveRoute(this, 2);
                if (!rack) {
                    AddCommandMoveImpossibleGround(address_x, address_y, eva_speed);
                    Regist_fukidashi2(41, 5);

                    if (!kairo.unity.util.BitUtil.Check(data_kasa.PlayerData.GetInstance().flg_eventAct, data_kasa.PlayerData.EVENT_ACT_INIT_NONROUTE_GROUND)) {
                        data_kasa.PlayerData.GetInstance().flg_eventAct = kairo.unity.util.BitUtil.On(data_kasa.PlayerData.GetInstance().flg_eventAct, data_kasa.PlayerData.EVENT_ACT_INIT_NONROUTE_GROUND);
                        apdat_.frmTest_.Push(form.SubForm.MakeTalkForm(57, null));
                    }
                } else {
                    flg_move = kairo.unity.util.BitUtil.Off(flg_move, FLG_MOVE_IMPOSSIBLE);
                    flg_fukidashi = 0;
                }
            }
            return false;
        }

        /// <summary>
        /// Moves getHappyPoint into c_data.param_happy over the first GET_HAPPY_END_TIME -
        /// GET_HAPPY_TIME_P4 frames (32). Each frame moves the remainder divided by the frames
        /// left, so the last frame of that span moves all that is left; 320000 over 32 frames moves
        /// 10000 a frame. Negative counts are a start delay. At the end time any hearts earned are
        /// paid out.
        /// </summary>
        public bool Update_getHappyPoint() {
            if (!flg_getHappyPoint) {
                return false;
            }

            if (cnt_getHappyPoint < 0) {
                cnt_getHappyPoint++;
                return false;
            }

            if (cnt_getHappyPoint < GET_HAPPY_END_TIME - GET_HAPPY_TIME_P4) {
                c_data.param_happy += getHappyPoint / (GET_HAPPY_END_TIME - GET_HAPPY_TIME_P4 - cnt_getHappyPoint);
                getHappyPoint -= getHappyPoint / (GET_HAPPY_END_TIME - GET_HAPPY_TIME_P4 - cnt_getHappyPoint);

                // The level threshold is GetSatisfactoryPoint × 10000, the same scale Draw_efGage
                // divides out. Crossing it carries the excess into the next level and earns one
                // heart, capped at 5.
                int pointMaxOfLv = c_data.GetSatisfactoryPoint(c_data.satisfactory_grade, c_data.satisfactory_lv) * 10000;
                if (c_data.param_happy > pointMaxOfLv) {
                    c_data.param_happy -= pointMaxOfLv;
                    c_data.satisfactory_lv++;
                    heart_getNum++;
                    if (heart_getNum > 5) {
                        heart_getNum = 5;
                    }
                    heart_overLine = true;
                }
            }


            cnt_getHappyPoint++;
            if (cnt_getHappyPoint >= GET_HAPPY_END_TIME) {
                flg_getHappyPoint = false;
                cnt_getHappyPoint = 0;

                if (heart_overLine) {
                    data_kasa.PlayerData.GetInstance().AddHeart(heart_getNum);
                    Regist_getHeartPoint(heart_getNum);
                }
            }

            return true;
        }

        /// <summary>
        /// Advances the heart effect started by Regist_getHeartPoint at -15. At count 15 it
        /// captures the screen position, so the rising number stays where the figure stood, and at
        /// 33 the effect ends.
        /// </summary>
        public bool Update_getHeartPoint() {
            if (!flg_getHeartPoint) {
                return false;
            }

            if (cnt_getHeartPoint == 15) {
                heart_screenPos[0] = (int)screen_pos.x;
                heart_screenPos[1] = (int)screen_pos.y;
            }

            cnt_getHeartPoint++;
            if (cnt_getHeartPoint >= (GET_HEART_END_TIME + GET_HEART_HEART_STOP + GET_HEART_AFTER)) {
                flg_getHeartPoint = false;
                cnt_getHeartPoint = 0;
            }

            return true;
        }

        /// <summary>
        /// Starts at -GET_HEART_WAIT, so the effect shows after 15 frames.
        /// </summary>
        public void Regist_getHeartPoint(int in_disp_efPoint) {
            flg_getHeartPoint = true;
            cnt_getHeartPoint = -GET_HEART_WAIT;
            disp_heartEfPoint = in_disp_efPoint;
        }

        public bool Proc_fukidashi(int address_x, int address_y, int eva_speed) {
            return true;
        }

        /// <summary>
        /// Plays the jump: JampObj advances each frame, and the command ends after GetAllTime() ×
        /// ANIME_JAMP_NUM frames, resetting cnt_anime.
        /// </summary>
        public bool Proc_jamp(int address_x, int address_y, int eva_speed) {
            flg_anime = kairo.unity.util.BitUtil.On(flg_anime, ANIME_JAMP);
            jamp_obj.Update();
            cnt_anime++;
            if (cnt_anime >= jamp_obj.GetAllTime() * ANIME_JAMP_NUM) {
                cnt_anime = 0;
                flg_anime = kairo.unity.util.BitUtil.Off(flg_anime, ANIME_JAMP);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Retries planning once per 100 frames, on frames ending in 99. On other frames a
        /// regular_info 2 figure may start a clerk action, inserted ahead of this command.
        /// </summary>
        public bool Proc_searchRoute(int address_x, int address_y, int eva_speed) {
            if (c_data.regular_info == 2) {
                int rate = game_kasa.GameUtil.Random(CLERKACT_RATE);
                if (rate == 0 && frame % 100 != 99) {
                    AddCommandClerkAction2(0, address_x, address_y, eva_speed);
                    return false;
                }
            }

            if (frame % 100 != 99) {
                return false;
            }
            bool rack = HumanManager.GetInstance().SetMoveRoute(this, 1);
            if (!rack) {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Plays a 160-frame clerk action. With clerk_afterActBonus 1, from frame 91 on (160 × 57 /
        /// 100 in integers) each frame gives hearts to every present figure with index 4 to 299
        /// standing in the same block and not already showing a heart effect, and adds them to
        /// PlayerData. The number is 1 to 5, scaled from the clerk's tender_. Bonus 0 is applied by
        /// Proc_clerkActEnd when the action ends.
        /// </summary>
        public bool Proc_clerkAction(int address_x, int address_y, int eva_speed) {
            flg_anime = kairo.unity.util.BitUtil.On(flg_anime, ANIME_CLERKACT);
            if (clerk_afterActBonus == 1 && cnt_anime >= CLERKACT_FRAME * 2 * CLERKACT_NUM * 57 / 100) {
                data_kasa.Clerk clerk = apdat_.clerk[clerk_id];
                heart_getNum = GameUtil.RateConvert(clerk.tender_, 0, 100, 1, 5, true);
                int pop_heart = heart_getNum;
                if (pop_heart != 0) {
                    Human_K[] allMan = HumanManager.GetInstance().human_k;
                    for (int i = 4; i < 300; i++) {
                        if (allMan[i].flg_exist == 0) {
                            continue;
                        }

                        if (address[0] != allMan[i].address[0] || address[1] != allMan[i].address[1]) {
                            continue;
                        }
                        // flg_getHeartPoint stays set for the 48 frames of a heart effect, so a
                        // figure already rewarded is skipped until its effect ends.
                        if (allMan[i].flg_getHeartPoint) {
                            continue;
                        }
                        allMan[i].Regist_getHeartPoint(pop_heart);
                        data_kasa.PlayerData.GetInstance().AddHeart(pop_heart);
                        if (flg_fukidashi == 0) {
                            // Values above 28 are folded back to 24. Regist_fukidashi2 sets
                            // flg_fukidashi, so only the first rewarded figure triggers a bubble.
                            int efId = GameUtil.Random(8) + 24;
                            if (efId > 28) {
                                efId = 24;
                            }
                            Regist_fukidashi2(efId, 5);
                        }
                    }
                }
            }

            cnt_anime++;
            if (cnt_anime >= CLERKACT_FRAME * 2 * CLERKACT_NUM) {
                cnt_anime = 0;
                flg_anime = kairo.unity.util.BitUtil.Off(flg_anime, ANIME_CLERKACT);
                Proc_clerkActEnd();
                return true;
            }
            return false;
        }

        Vector3D proc_moveTenantCenter_tmp1 = new Vector3D();

        /// <summary>
        /// Walks a regular_info 2 figure to the middle of the tenant starting at (address_x,
        /// address_y), half its size_yoko[0] blocks in, on lane eva_moveLine[2]. There it plans a
        /// route with mode 1, falling back to SCR_SEARCH_ROUTE.
        /// </summary>
        public bool Proc_moveTenantCenter(int address_x, int address_y, int eva_speed) {
            if (c_data.regular_info == 2) {
                int rate = game_kasa.GameUtil.Random(CLERKACT_RATE);
                if (rate == 0) {
                    AddCommandClerkAction2(0, address_x, address_y, eva_speed);
                    return false;
                }
            }

            data_kasa.Tenant tenant = Map.GetInstance().tenant[address_y][address_x];
            Vector3D point = Map.GetInstance().GetGlobalPosFromAdress(address_x, address_y, proc_moveTenantCenter_tmp1);
            float tmpx = Camera.DEPART_GLOBAL_BLOCK_W * tenant.size_yoko[0] / 2;
            point.x += tmpx;
            float tmpz = GameUtil.RateConvert((float)HumanManager.eva_moveLine[2], 0f, 100f, 96f, 0f, true);
            point.z = tmpz;
            float addvx = 0;
            float addvz = 0;
            addvx = GameUtil.RateChA(
                    java.lang.JMath.Abs(point.x - pos.x),
                    java.lang.JMath.Abs(point.z - pos.z),
                    GetHumanSpeed(GET_TYPE_SPD_TENANT_IN, c_data.regular_info));
            addvz = GameUtil.RateChB(
                    java.lang.JMath.Abs(point.x - pos.x),
                    java.lang.JMath.Abs(point.z - pos.z),
                    GetHumanSpeed(GET_TYPE_SPD_TENANT_IN, c_data.regular_info));
            v.Set(addvx, 0, addvz);
            old_pos.Set(pos);
            if (pos.x > point.x) {
                v.x = -v.x;
            }
            if (pos.z > point.z) {
                v.z = -v.z;
            }
            pos.Add(v);
            if ((old_pos.x - point.x) * (pos.x - point.x) <= 0) {
                pos.x = point.x;
            }
            if ((old_pos.z - point.z) * (pos.z - point.z) <= 0) {
                pos.z = point.z;
            }

            if (pos.x == point.x && pos.z == point.z) {
                bool rack = HumanManager.GetInstance().SetMoveRoute(this, 1);
                if (!rack) {
                    AddCommandSearchRoute(address_x, address_y, eva_speed);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the stored head array itself, so changes to it last, or null on an empty queue.
        /// </summary>
        public int[] GetFirstScript() {
            if (script_.Size() == 0) {
                return null;
            }
            return (int[])script_.FirstElement();
        }

        public void SetQueue(int type, int xi, int yi, int offset) {
            SetQueue(type, xi, yi, 0, -1);
        }

        public void SetQueue(int type, int xi, int yi, int offset, int waitTime) {
        }

        public bool StartWork() {
            return StartWork(true);
        }

        public bool StartWork(bool fukidashi) {
            WorkEnd();
            return true;
        }

        public void WorkEnd() {
        }

        /// <summary>
        /// Per-frame entry point: range checks, frame defaults, the command queue, then timers,
        /// facing, screen position and effects.
        /// </summary>
        public void Update() {
            // frame cycles through 0 to 999.
            this.frame = (this.frame + 1) % 1000;

            address = Map.GetInstance().GetAddressFromGlobal(pos, address);
            // Allowed columns depend on PlayerData.now_HNNum n: from 15 - n/2 - 1 to 15 - n/2 + n
            // + 1. With n = 10 that is 9 to 21. Outside that range, or beyond x ±5000, the figure
            // is removed before its script runs.
            if (address[0] < 15 - data_kasa.PlayerData.now_HNNum / 2 - 1
                    || address[0] > 15 - data_kasa.PlayerData.now_HNNum / 2
                            + data_kasa.PlayerData.now_HNNum + 1) {
                this.flg_exist = 0;
                return;
            }
            if (pos.x < -5 * 1000 || pos.x > 5 * 1000) {
                this.flg_exist = 0;
                return;
            }

            // Defaults for this frame. Handlers switch these off or on again as needed, and the
            // draw code reads the result.
            flg_disp = true;
            flg_anime = kairo.unity.util.BitUtil.On(flg_anime, ANIME_WALK);
            flg_move = kairo.unity.util.BitUtil.Off(flg_move, FLG_ELEVATOR_HIDE_BACK);
            flg_move =
                kairo.unity.util.BitUtil.Off(flg_move, FLG_ESCALATOR_USE);
            flg_move = kairo.unity.util.BitUtil.Off(flg_move, FLG_STAIR_USE);

            // Saving old_pos before the script lets the facing check below compare the whole
            // frame's movement.
            old_pos.Set(pos);
            Script();

            // The return-hour check runs after the script, so it sees the head left by this frame.
            SetChReturnHour();
            Update_getHeartPoint();
            Update_fukidashi();

            // Facing follows x movement; a frame with no x change keeps the last facing.
            if (pos.x > old_pos.x) {
                flg_anime = kairo.unity.util.BitUtil.On(flg_anime, ANIME_DIRECT);
            } else if (pos.x < old_pos.x) {
                flg_anime = kairo.unity.util.BitUtil.Off(flg_anime, ANIME_DIRECT);
            }
            Camera.ConvertGlobalToScreen(pos, screen_pos);

            for (int i = 0; i < ef_tenantItem.Length; i++) {
                ef_tenantItem[i].Update();
            }
        }

        int[] draw_chInsert = new int[2];

        /// <summary>
        /// Registers the figure for drawing. It is culled when off-camera. Normally it is inserted
        /// through HumanManager.Insert_customerObj by screen y; behind the hall (depth 20) or on
        /// stairs and escalators (48) it is inserted at a fixed depth through Insert_zSort. The
        /// gauge, heart and bubble overlays follow.
        /// </summary>
        public void Draw_chInsert(kairo.unity.ui.Graphics g) {
            if (!flg_disp) {
                return;
            }
            int[] disp = Camera.ConvertGlobalToCamera(pos, draw_chInsert);
            bool rack = Camera.ChDisplayable(disp[0], disp[1] - 12, 7, 12);
            if (!rack) {
                return;
            }
            int depth = 50 + disp[1];

            if (kairo.unity.util.BitUtil.Check(flg_move, FLG_ELEVATOR_HIDE_BACK)) {
                depth = 20;
            } else if (kairo.unity.util.BitUtil.Check(flg_move, FLG_ESCALATOR_USE)) {
                depth = 48;
            } else if (kairo.unity.util.BitUtil.Check(flg_move, FLG_STAIR_USE)) {
                depth = 48;
            }

            if (depth != 50 + disp[1]) {
                Insert_zSort(disp, depth);
            } else {
                HumanManager.GetInstance().Insert_customerObj(id, disp[1]);
            }

            Insert_efGage(disp, depth);
            Insert_efHeart(disp, depth);
            Insert_fukidashi(disp);
        }

        /// <summary>
        /// Inserts the sprite at a fixed depth. Standing figures use frame 0, and walking ones
        /// cycle by frame.
        /// </summary>
        public void Insert_zSort(int[] disp_pos, int depth) {
            if (!flg_disp) {
                return;
            }
            int seb_frame = frame % apdat_.resHuman_.seb[seb_id].GetMaxFrame();
            if (kairo.unity.util.BitUtil.Check(flg_anime, ANIME_DIRECT)) {
                seb_id = 1;
            } else {
                seb_id = 0;
            }
            if (!kairo.unity.util.BitUtil.Check(flg_anime, ANIME_WALK)) {
                seb_frame = 0;
            }
            apdat_.frmTest_.InsertGameObject(
                    2, id,
                    depth, img_id, seb_id, seb_frame, disp_pos[0], disp_pos[1], false, -1);
        }

        int[] draw_tmp1 = new int[2];

        Vector3D draw_tmp2 = new Vector3D();

        /// <summary>
        /// Draws the figure. A regular_info 2 figure uses clerk sprites and returns early. Other
        /// figures pick the sprite from the first matching action bit in flg_anime, then draw item
        /// effects, the jump, the markers, the basket, the ticket, refresh and the bag.
        /// </summary>
        public void Draw(kairo.unity.ui.Graphics g) {
            int[] disp = Camera.ConvertGlobalToCamera(pos, draw_tmp1);
            Vector3D tmpPos1 = Map.GetInstance().GetScreenPosFromAdress(address[0], address[1], draw_tmp2);
            int[] disp2 = Camera.ConvertScreenToCamera(tmpPos1);

            // A figure without customer data is logged and skipped.
            if (c_data == null) {
                kairo.unity.util.Log.Info("■Human_K.java draw() c_data == null, human_id = " + id, null);
            }

            if (c_data == null) {
                return;
            }

            int seb_start = 0;
            int seb_frame = 0;

            // Marker under the figure the camera follows in camera modes 1 and 2.
            if ((object)Camera.GetInstance().scope_obj == this) {
                if (Camera.GetInstance().camera_mode == 1 || Camera.GetInstance().camera_mode == 2) {
                    g.DrawImage(apdat_.resCom2_.img[118], disp[0] - 8, disp[1] - 6);
                }
            }

            if (c_data.regular_info == 2) {
                if (kairo.unity.util.BitUtil.Check(flg_anime, ANIME_CLERKACT)) {
                    int add_seb = 0;
                    if (kairo.unity.util.BitUtil.Check(flg_anime, ANIME_DIRECT)) {
                        add_seb = 1;
                    }
                    // Clerk action frame alternates every CLERKACT_FRAME frames. From half the
                    // action (80 frames) the sprite switches to the other facing.
                    seb_frame = (cnt_anime / CLERKACT_FRAME) % 2;
                    seb_start = 31 + add_seb;
                    if (cnt_anime >= CLERKACT_FRAME * 2 * CLERKACT_NUM / 2) {
                        seb_start += 1 - 2 * add_seb;
                    }
                } else {
                    // Walk frame: frame % (T × 4) / T steps through 0 to 3, each held T frames,
                    // where T is GetHumanSpeed type 5. With T 5, frame 13 gives 13 / 5 = 2.
                    seb_frame = frame % (int)(GetHumanSpeed(GET_TYPE_SPD_ANIME_TIME, c_data.regular_info) * 4);
                    seb_frame /= (int)GetHumanSpeed(GET_TYPE_SPD_ANIME_TIME, c_data.regular_info);
                    if (kairo.unity.util.BitUtil.Check(flg_anime, ANIME_DIRECT)) {
                        seb_start = 30;
                    } else {
                        seb_start = 29;
                    }

                    if (!kairo.unity.util.BitUtil.Check(flg_anime, ANIME_WALK)) {
                        seb_frame = 0;
                    }

                }

                // Behind the hall the sprite is clipped to a 28 × 40 box set from the block's
                // screen position, so only the part in the opening shows.
                if (kairo.unity.util.BitUtil.Check(flg_move, FLG_ELEVATOR_HIDE_BACK)) {
                    g.ClipRect(disp2[0] + 2, disp2[1] - 48 + 8, 28, 40, true);
                }
                if (c_data.regular_info == 2) {
                    apdat_.DrawSeb(g, disp[0], disp[1], apdat_.resCom2_.seb[seb_start], apdat_.resCom2_.img[apdat_.clerk[clerk_id].imgId_], seb_frame);
                } else {
                    apdat_.DrawSeb(g, disp[0], disp[1], apdat_.resHuman_.seb[seb_start], apdat_.resHuman_.img[apdat_.clerk[clerk_id].imgId_], seb_frame);
                }
                if (kairo.unity.util.BitUtil.Check(flg_move, FLG_ELEVATOR_HIDE_BACK)) {
                    g.PopClip();
                }

                if (flg_hitCursor) {
                    flg_hitCursor = false;
                    g.DrawImage(apdat_.resCom2_.img[26], disp[0] - 4, disp[1] - 40);
                }
                return;
            }

            // regular_info 1 figures get the marker image drawn over the head.
            bool is_vip = false;
            if (c_data.regular_info == 1) {
                is_vip = true;
            }
            // Action sprites in priority order. USEREGI and GETITEM show frame 1 during counts 1
            // to 14 and frame 0 otherwise.
            if (kairo.unity.util.BitUtil.Check(flg_anime, ANIME_USEREGI)) {
                seb_start = 4;
                if (cnt_anime > 14) {
                    seb_frame = 0;
                } else if (cnt_anime > 0) {
                    seb_frame = 1;
                } else {
                    seb_frame = 0;
                }
            } else if (kairo.unity.util.BitUtil.Check(flg_anime, ANIME_JAMP)) {
                seb_start = 6;
                if (jamp_obj.ChAir()) {
                    seb_frame = 1;
                } else {
                    seb_frame = 0;
                }
            } else if (kairo.unity.util.BitUtil.Check(flg_anime, ANIME_TEATIME)) {
                seb_start = 10;
                seb_frame = (cnt_anime % 16) / 8;
            } else if (kairo.unity.util.BitUtil.Check(flg_anime, ANIME_GETITEM)) {
                seb_start = 11;
                if (kairo.unity.util.BitUtil.Check(flg_anime, ANIME_DIRECT)) {
                    seb_start += 1;
                }
                if (cnt_anime > 14) {
                    seb_frame = 0;
                } else if (cnt_anime > 0) {
                    seb_frame = 1;
                } else {
                    seb_frame = 0;
                }
            } else if (kairo.unity.util.BitUtil.Check(flg_anime, ANIME_ROTATE)) {
                seb_start = 13;
                seb_frame = (cnt_anime % 8) / 2;
            } else if (kairo.unity.util.BitUtil.Check(flg_anime, ANIME_REFRESH)) {
                seb_start = 13;
                seb_frame = (cnt_anime % 8) / 2;
            } else if (kairo.unity.util.BitUtil.Check(flg_anime, ANIME_TOLET)) {
                // ANIME_TOLET draws nothing, so the figure is out of sight during the use.
                return;
            } else if (kairo.unity.util.BitUtil.Check(flg_anime, ANIME_REST)) {
                seb_start = 10;
                seb_frame = 0;
            } else if (kairo.unity.util.BitUtil.Check(flg_anime, ANIME_ADMIRE)) {
                seb_start = 13;
                if (kairo.unity.util.BitUtil.Check(flg_anime, ANIME_DIRECT)) {
                    seb_frame = 2;
                } else {
                    seb_frame = 1;
                }
            } else {
                seb_frame = frame % (int)(GetHumanSpeed(GET_TYPE_SPD_ANIME_TIME, c_data.regular_info) * 4);
                seb_frame /= (int)GetHumanSpeed(GET_TYPE_SPD_ANIME_TIME, c_data.regular_info);
                if (kairo.unity.util.BitUtil.Check(flg_anime, ANIME_DIRECT)) {
                    seb_id = 1;
                } else {
                    seb_id = 0;
                }

                if (!kairo.unity.util.BitUtil.Check(flg_anime, ANIME_WALK)) {
                    seb_frame = 0;
                }

                if (kairo.unity.util.BitUtil.Check(flg_move, FLG_ELEVATOR_HIDE_BACK)) {
                    g.ClipRect(disp2[0] + 2, disp2[1] - 48 + 8, 28, 40, true);
                }

                seb_start = seb_id;
                if (c_data.regular_info == 2) {
                    seb_start = seb_id;
                } else if (c_data.regular_info == 1) {
                    is_vip = true;
                }
            }

            // Item effects past their wait are drawn from their start position, rising by pos[1] /
            // 10000 pixels.
            for (int i = 0; i < ef_tenantItem.Length; i++) {
                if (ef_tenantItem[i].flg_exist == false) {
                    continue;
                }
                if (ef_tenantItem[i].wait > 0) {
                    continue;
                }
                int[] ef_param = EffectObj.GetEffectParam(ef_tenantItem[i].img_id, ef_tenantItem[i].ef_id);
                int[] disp_ef = Camera.ConvertScreenToCamera(ef_tenantItem[i].START_POS);
                g.DrawImage(apdat_.resCom2_.img[ef_param[4]], disp_ef[0] - 7, disp_ef[1] - 15 - ef_tenantItem[i].pos[1] / 10000, ef_param[0], ef_param[1], ef_param[2], ef_param[3]);
            }
            // A jump lifts the sprite by jamp_obj.py / 10000. The two dark lines act as a shadow
            // and stay on the ground.
            if (kairo.unity.util.BitUtil.Check(flg_anime, ANIME_JAMP)) {
                apdat_.DrawSeb(g, disp[0], disp[1] - jamp_obj.py / 10000, apdat_.resHuman_.seb[seb_start], apdat_.resHuman_.img[img_id], seb_frame);
                if (is_vip) {
                    g.DrawImage(apdat_.resCom2_.img[68], disp[0] - 8 + 7 * seb_id, disp[1] - jamp_obj.py / 10000 - 24);
                }
                //影描く
                g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(39, 39, 39));
                g.DrawLine(disp[0] - 4, disp[1], disp[0] + 4, disp[1], 1);
                g.DrawLine(disp[0] - 5, disp[1] - 1, disp[0] + 5, disp[1] - 1, 1);
                return;
            }

            if ((object)Camera.GetInstance().scope_obj == this) {
                if (Camera.GetInstance().camera_mode == 1 || Camera.GetInstance().camera_mode == 2) {
                    g.DrawImage(apdat_.resCom2_.img[118], disp[0] - 8, disp[1] - 6);
                }
            }
            apdat_.DrawSeb(g, disp[0], disp[1], apdat_.resHuman_.seb[seb_start], apdat_.resHuman_.img[img_id], seb_frame);
            if (is_vip) {
                g.DrawImage(apdat_.resCom2_.img[68], disp[0] - 8 + 7 * seb_id, disp[1] - 24);
            }
            if (flg_hitCursor) {
                flg_hitCursor = false;
                g.DrawImage(apdat_.resCom2_.img[26], disp[0] - 4, disp[1] - 40);
            }

            //お客さんの手にショッピングカゴの画像書く
            if (kairo.unity.util.BitUtil.Check(flg_move,
                    FLG_SHOPPING_CAGO)) {
                seb_frame = 0;
                int x3 = 4;
                if (kairo.unity.util.BitUtil.Check(flg_anime,
                        ANIME_DIRECT)) {
                    seb_frame = 1;
                    x3 = -4;
                }
                apdat_.DrawSeb(g, disp[0] + x3, disp[1] - 2,
                        apdat_.resCom2_.seb[38],
                        apdat_.resCom2_.img[74],
                        seb_frame);
            }
            //飲食チケットを描く
            if (kairo.unity.util.BitUtil.Check(flg_anime,
                    ANIME_TEATIME)) {
                g.DrawImage(apdat_.resCom2_.img[73], disp[0] - 15, disp[1] - 9);
            }
            if (kairo.unity.util.BitUtil.Check(flg_anime,
                    ANIME_REFRESH)) {
                seb_frame = (cnt_anime % 8) / 2;
                apdat_.DrawSeb(g, disp[0], disp[1],
                        apdat_.resCom2_.seb[40],
                        apdat_.resCom2_.img[76],
                        seb_frame);
            }

            // The bag shows only after a purchase with FLG_SHOPPING_BAG set, when FLG_NODISP_BAG
            // is off and AppData.FLG_SHOPPING_BAG is 1. The FLG_HASHIGO and return-route forms use
            // different sprites, and the return-route one uses item_bag as its frame.
            if (kairo.unity.util.BitUtil.Check(flg_move,
                    FLG_BUY)
                    && kairo.unity.util.BitUtil.Check(flg_move,
                            FLG_SHOPPING_BAG)
                    && !kairo.unity.util.BitUtil.Check(flg_move,
                            FLG_NODISP_BAG)
                    && main.AppData.FLG_SHOPPING_BAG == 1) {
                seb_frame = 0;
                if (kairo.unity.util.BitUtil.Check(flg_anime,
                        ANIME_DIRECT)) {
                    seb_frame = 1;
                }

                if (kairo.unity.util.BitUtil.Check(flg_move,
                        FLG_HASHIGO)) {
                    apdat_.DrawSeb(g, disp[0] - 6 + 12 * seb_frame, disp[1] + 1,
                            apdat_.resCom2_.seb[7],
                            apdat_.resCom2_.img[6],
                            seb_frame);
                } else if (kairo.unity.util.BitUtil.Check(flg_move,
                        FLG_RETURNROUTE)) {
                    int tmpseb_frame_y = 0;
                    if (kairo.unity.util.BitUtil.Check(flg_anime,
                            ANIME_WALK)) {
                        tmpseb_frame_y = -1;
                    }
                    apdat_.DrawSeb(g, disp[0] - 6 + 12 * seb_frame, disp[1] - 3 + tmpseb_frame_y,
                            apdat_.resCom2_.seb[8],
                            apdat_.resCom2_.img[7],
                            item_bag);
                }
            }

            // Matches the clip pushed in the walk branch for figures behind the hall.
            if (kairo.unity.util.BitUtil.Check(flg_move, FLG_ELEVATOR_HIDE_BACK)) {
                g.PopClip();
            }
        }

        /// <summary>
        /// Gauge fill width runs 0 to 20 from param_happy / 10000 over the level threshold. The
        /// fill's source row moves down 3 pixels per heart, up to 4. The remaining getHappyPoint /
        /// 10000 is printed beside it.
        /// </summary>
        public void Draw_efGage(kairo.unity.ui.Graphics g, int dx, int dy) {
            int pointMaxOfLv = c_data.GetSatisfactoryPoint(c_data.satisfactory_grade, c_data.satisfactory_lv);
            int tmpx = GameUtil.RateConvert(c_data.param_happy / 10000, 0, pointMaxOfLv, 0, 20, true);
            int heartNum = heart_getNum;
            if (heartNum > 4) heartNum = 4;

            g.DrawImage(apdat_.resCom2_.img[20], dx - 6, dy - GET_HAPPY_H, 0, 0, 24, 7);
            g.DrawImage(apdat_.resCom2_.img[20], dx - 6 + 2, dy - GET_HAPPY_H + 2, 2, 7 + 3 * heartNum, tmpx, 3);

            int tmpHappyPoint = getHappyPoint / 10000;
            apdat_.DrawNumImage(g, 20, string.Empty, (long)tmpHappyPoint, string.Empty, dx - 8, dy - GET_HAPPY_H, 0, 4);
        }

        /// <summary>
        /// Inserted while the happy count is between 0 and the 42-frame end time.
        /// </summary>
        public void Insert_efGage(int[] disp_pos, int depth) {
            if (flg_getHappyPoint) {
                if (cnt_getHappyPoint >= 0) {
                    if (cnt_getHappyPoint <= GET_HAPPY_TIME_P1 + GET_HAPPY_TIME_P2 + GET_HAPPY_TIME_P3 + GET_HAPPY_TIME_P4) {
                        apdat_.frmTest_.InsertGameObject(
                                9,
                                id, depth,
                                0, 0, 0, disp_pos[0], disp_pos[1], false, -1);
                    }
                }
            }
        }

        /// <summary>
        /// The heart animation frame comes from the count, mapped from 1–29 onto the sheet's
        /// frames. Past frame 3 and count 15, the number image for 1 to 5 hearts (row disp - 1 of
        /// HEART_IMG_RECT) is drawn at the position captured in Update_getHeartPoint, centred on
        /// its width and lifted by HEART_IMG_OY[frame]. Counts of 0 or less draw no number, and
        /// above 5 show 5.
        /// </summary>
        public void Draw_efHeart(kairo.unity.ui.Graphics g, int dx, int dy) {
            int seb_frame = GameUtil.RateConvert(cnt_getHeartPoint, 1, GET_HEART_END_TIME - 1, 0, apdat_.resCom2_.seb[12].GetMaxFrame() - 1, true);
            apdat_.DrawSeb(g, dx, dy, apdat_.resCom2_.seb[12], apdat_.resCom2_.img[21], seb_frame);

            int disp_efPoint = disp_heartEfPoint;
            if (disp_efPoint > 5) disp_efPoint = 5;
            disp_efPoint--;
            if (disp_efPoint < 0) return;

            if (seb_frame > 3 && cnt_getHeartPoint > 15) {
                int[] disp = Camera.ConvertScreenToCamera(heart_screenPos);
                g.DrawImage(
                        apdat_.resCom2_.img[21],
                        disp[0] - HEART_IMG_RECT[disp_efPoint][2] / 2,
                        disp[1] - HEART_IMG_OY[seb_frame],
                        HEART_IMG_RECT[disp_efPoint][0],
                        HEART_IMG_RECT[disp_efPoint][1],
                        HEART_IMG_RECT[disp_efPoint][2],
                        HEART_IMG_RECT[disp_efPoint][3]);
            }
        }

        /// <summary>
        /// Inserted for counts 0 to 31; the extra frame before the effect ends draws nothing.
        /// </summary>
        public void Insert_efHeart(int[] disp_pos, int depth) {
            if (flg_getHeartPoint) {
                if (cnt_getHeartPoint >= 0) {
                    if (cnt_getHeartPoint < GET_HEART_END_TIME + GET_HEART_HEART_STOP) {
                        apdat_.frmTest_.InsertGameObject(
                                10,
                                id, depth,
                                0, 0, 0, disp_pos[0], disp_pos[1], false, -1);
                    }
                }
            }
        }

        /// <summary>
        /// Source rectangles of the 1- to 5-heart number images, in the order DrawImage takes them
        /// after the destination. Element 2 is the width used for centring.
        /// </summary>
        internal int[][] HEART_IMG_RECT = new int[][] {
            new int[] {0, 10, 11, 10},
            new int[] {11, 10, 16, 10},
            new int[] {27, 10, 21, 10},
            new int[] {0, 20, 20, 10},
            new int[] {20, 20, 23, 10}
        };

        /// <summary>
        /// Upward offset of the number per animation frame; the first four are 0 because
        /// Draw_efHeart shows the number only from frame 4.
        /// </summary>
        internal int[] HEART_IMG_OY = {
            0, 0, 0, 0, 23, 30, 33, 35, 34, 34
        };

        /// <summary>
        /// Screen position captured at heart count 15.
        /// </summary>
        int[] heart_screenPos = new int[2];

        int[] draw_debug_tmp = new int[2];

        public void Draw_debug(kairo.unity.ui.Graphics g) {
            if (!flg_disp) {
                return;
            }
            int[] disp = Camera.ConvertGlobalToCamera(pos, draw_debug_tmp);
            bool rack = Camera.ChDisplayable(disp[0], disp[1] - 11, 7, 11);
            if (!rack) {
                return;
            }
        }

        Vector3D setGoalPos_tmp1 = new Vector3D();

        /// <summary>
        /// Resets a figure for reuse. It places the figure at a random entrance with InitPosData,
        /// takes img_id from c_data, and clears the flags, route, script, and the hashigo, happy,
        /// heart and bubble state. A spawn at z 115.2 lies behind 96, so the figure starts with
        /// FLG_ELEVATOR_HIDE_BACK.
        /// </summary>
        public void SetBaseData() {
            InitPosData();
            if (c_data != null) {
                img_id = c_data.imgId_;
            }
            flg_move = 0;
            if (pos.z > 96f) {
                flg_move = kairo.unity.util.BitUtil.On(flg_move, FLG_ELEVATOR_HIDE_BACK);
            }
            if (this.route_data != null && route_data.Size() != 0) {
                route_data.RemoveAllElements();
            }
            if (script_.Size() != 0) {
                script_.RemoveAllElements();
            }
            this.flg_anime = 0;
            hashigo_cnt = 0;
            hashigo_useCommonFlor = 0;

            flg_getHappyPoint = false;
            flg_getHeartPoint = false;
            heart_getNum = 0;
            heart_overLine = false;
            flg_fukidashi = 0;
        }

        /// <summary>
        /// Picks a random entrance tenant and stands the figure at its back (z 115.2), in from the
        /// left or right edge by entrance_direct: 0 gives W/10 and 1 gives W/10 + 8W/10 = 9W/10 of
        /// a block. mpoint_index 0 readies Move_entranceOut. With no entrances the position is left
        /// as it was.
        /// </summary>
        public void InitPosData() {
            java.util.Vector floorEntrance_tenant = HumanManager.GetInstance().GetEntrancesTenant();
            if (floorEntrance_tenant.Size() <= 0) {
                return;
            }

            data_kasa.Tenant entranceTenant = (data_kasa.Tenant)floorEntrance_tenant.ElementAt(GameUtil.Random(floorEntrance_tenant.Size()));

            pos = new Vector3D();
            pos = Map.GetInstance().GetGlobalPosFromAdress(entranceTenant.house_number, entranceTenant.floor, pos);
            mpoint_index = 0;
            entrance_direct = GameUtil.Random(2);
            pos.x = pos.x + Camera.DEPART_GLOBAL_BLOCK_W / 10 + Camera.DEPART_GLOBAL_BLOCK_W * 8 / 10 * entrance_direct;
            pos.z = 115.2f;
            floor_number = 5;
            address = Map.GetInstance().GetAddressFromGlobal(pos, address);
        }

        /// <summary>
        /// Bubble timing: the wait runs down first, then cnt. When cnt drops below 0 the bubble
        /// closes and cnt is reset to 30.
        /// </summary>
        private bool Update_fukidashi() {
            if (flg_fukidashi == 0) {
                return false;
            }
            if (wait_fukidashi > 0) {
                wait_fukidashi--;
                return true;
            } else {
                cnt_fukidashi--;
                if (cnt_fukidashi < 0) {
                    flg_fukidashi = 0;
                    cnt_fukidashi = 30;
                }
            }
            return true;
        }

        /// <summary>
        /// Shown only after its wait and while AppData.FLG_FUKIDASHI_DISP is on. It is drawn 21 +
        /// fukidashi_h pixels above the feet at fixed depth 310.
        /// </summary>
        private void Insert_fukidashi(int[] disp_pos) {
            if (flg_fukidashi == 0) {
                return;
            }
            if (wait_fukidashi > 0) {
                return;
            }
            if (main.AppData.FLG_FUKIDASHI_DISP == 0) {
                return;
            }

            apdat_.frmTest_.InsertGameObject(
                    1000, 0, 310,
                    78, 41, id_fukidashi, disp_pos[0],
                    disp_pos[1] - (21 + HumanManager.fukidashi_h), false, -1);
        }

        /// <summary>
        /// Replaces any current bubble. Duration and delay are drawn at random within
        /// HumanManager's fukidashi ranges.
        /// </summary>
        public void Regist_fukidashi2(int fukidashi_id, int wait) {
            this.id_fukidashi = fukidashi_id;
            flg_fukidashi = 1;
            cnt_fukidashi = GameUtil.RateConvert(
                    GameUtil.Random(101), 0, 100, HumanManager.fukidashi_time_min,
                    HumanManager.fukidashi_time_max, true);
            wait_fukidashi = GameUtil.RateConvert(
                    GameUtil.Random(101), 0, 100, HumanManager.fukidashi_wait_min,
                    HumanManager.fukidashi_wait_max, true);
        }

        /// <summary>
        /// Writes the figure state in a fixed order that Deserialize reads back field for field, so
        /// a new field must go into both at the same place. Most ints are written as 16-bit shorts
        /// and must fit in -32768 to 32767. Bubble, happy and heart effect state and the effect
        /// ring are not saved.
        /// </summary>
        public void Serialize(java.io.OutputStream os) {
            kairo.unity.util.StreamUtil.WriteShort(os, (short)this.flg_exist);
            kairo.unity.util.StreamUtil.WriteShort(os, (short)this.id);
            kairo.unity.util.StreamUtil.WriteInt(os, this.frame);
            int[] tmp = null;

            apdat_.SerializeScripts(os, script_);

            if (route_data == null) {
                kairo.unity.util.StreamUtil.WriteShort(os, (short)0);
            } else {
                // Each route step is written with all its ints while Deserialize reads three per
                // step, so steps must be int[3].
                kairo.unity.util.StreamUtil.WriteShort(os, (short)route_data.Size());
                for (int i = 0; i < route_data.Size(); i++) {
                    tmp = (int[])route_data.ElementAt(i);
                    for (int j = 0; j < tmp.Length; j++) {
                        kairo.unity.util.StreamUtil.WriteShort(os, (short)tmp[j]);
                    }
                }
            }


            kairo.unity.util.StreamUtil.WriteFloat(os, this.pos.x);
            kairo.unity.util.StreamUtil.WriteFloat(os, this.pos.y);
            kairo.unity.util.StreamUtil.WriteFloat(os, this.pos.z);
            kairo.unity.util.StreamUtil.WriteFloat(os, this.old_pos.x);
            kairo.unity.util.StreamUtil.WriteFloat(os, this.old_pos.y);
            kairo.unity.util.StreamUtil.WriteFloat(os, this.old_pos.z);
            kairo.unity.util.StreamUtil.WriteFloat(os, this.g_pos.x);
            kairo.unity.util.StreamUtil.WriteFloat(os, this.g_pos.y);
            kairo.unity.util.StreamUtil.WriteFloat(os, this.g_pos.z);
            kairo.unity.util.StreamUtil.WriteFloat(os, this.screen_pos.x);
            kairo.unity.util.StreamUtil.WriteFloat(os, this.screen_pos.y);
            kairo.unity.util.StreamUtil.WriteFloat(os, this.screen_pos.z);
            kairo.unity.util.StreamUtil.WriteFloat(os, this.v.x);
            kairo.unity.util.StreamUtil.WriteFloat(os, this.v.y);
            kairo.unity.util.StreamUtil.WriteFloat(os, this.v.z);
            kairo.unity.util.StreamUtil.WriteFloat(os, this.a.x);
            kairo.unity.util.StreamUtil.WriteFloat(os, this.a.y);
            kairo.unity.util.StreamUtil.WriteFloat(os, this.a.z);
            kairo.unity.util.StreamUtil.WriteFloat(os, this.elevatorOut_pos.x);
            kairo.unity.util.StreamUtil.WriteFloat(os, this.elevatorOut_pos.y);
            kairo.unity.util.StreamUtil.WriteFloat(os, this.elevatorOut_pos.z);
            kairo.unity.util.StreamUtil.WriteInt(os, this.flg_anime);
            kairo.unity.util.StreamUtil.WriteShort(os, (short)this.cnt_anime);
            kairo.unity.util.StreamUtil.WriteInt(os, this.flg_move);
            kairo.unity.util.StreamUtil.WriteShort(os, (short)this.seb_id);
            kairo.unity.util.StreamUtil.WriteShort(os, (short)this.img_id);
            kairo.unity.util.StreamUtil.WriteShort(os, (short)this.floor_number);
            for (int i = 0; i < 2; i++) {
                kairo.unity.util.StreamUtil.WriteShort(os, (short)this.address[i]);
            }
            for (int i = 0; i < 2; i++) {
                kairo.unity.util.StreamUtil.WriteShort(os, (short)this.goal_address[i]);
            }
            kairo.unity.util.StreamUtil.WriteShort(os, (short)this.goal_tenantId);
            kairo.unity.util.StreamUtil.WriteShort(os, (short)this.wait_elevatorOut);
            kairo.unity.util.StreamUtil.WriteShort(os, (short)this.item_bag);
            kairo.unity.util.StreamUtil.WriteShort(os, (short)this.mpoint_index);
            kairo.unity.util.StreamUtil.WriteShort(os, (short)this.entrance_direct);
            kairo.unity.util.StreamUtil.WriteShort(os, (short)this.c_data_id);
            kairo.unity.util.StreamUtil.WriteShort(os, (short)this.clerk_id);
            kairo.unity.util.StreamUtil.WriteShort(os, (short)this.clerk_afterActBonus);
            kairo.unity.util.StreamUtil.WriteShort(os, (short)this.inTenant_buyNum);
            for (int i = 0; i < inTenant_buyList.Length; i++) {
                kairo.unity.util.StreamUtil.WriteShort(os, (short)inTenant_buyList[i]);
            }
            kairo.unity.util.StreamUtil.WriteShort(os, (short)this.inTenant_buyIndex);
            kairo.unity.util.StreamUtil.WriteShort(os, (short)this.hashigo_cnt);
            kairo.unity.util.StreamUtil.WriteShort(os, (short)this.hashigo_useCommonFlor);
            this.jamp_obj.Serialize(os);
        }

        /// <summary>
        /// Reads in the order Serialize writes. The script list is rebuilt by
        /// apdat_.DeserializeScripts. Route steps are appended to route_data as read. c_data is
        /// looked up from apdat_.customer by the restored index.
        /// </summary>
        public void Deserialize(java.io.InputStream stream) {
            this.flg_exist = kairo.unity.util.StreamUtil.ReadShort(stream);
            this.id = kairo.unity.util.StreamUtil.ReadShort(stream);
            this.frame = kairo.unity.util.StreamUtil.ReadInt(stream);

            this.script_ = apdat_.DeserializeScripts(stream);

            int tmpLength = kairo.unity.util.StreamUtil.ReadShort(stream);
            for (int j = 0; j < tmpLength; j++) {
                int[] tmp = new int[3];
                tmp[0] = kairo.unity.util.StreamUtil.ReadShort(stream);
                tmp[1] = kairo.unity.util.StreamUtil.ReadShort(stream);
                tmp[2] = kairo.unity.util.StreamUtil.ReadShort(stream);
                route_data.AddElement(tmp);
            }

            this.pos.x = kairo.unity.util.StreamUtil.ReadFloat(stream);
            this.pos.y = kairo.unity.util.StreamUtil.ReadFloat(stream);
            this.pos.z = kairo.unity.util.StreamUtil.ReadFloat(stream);
            this.old_pos.x = kairo.unity.util.StreamUtil.ReadFloat(stream);
            this.old_pos.y = kairo.unity.util.StreamUtil.ReadFloat(stream);
            this.old_pos.z = kairo.unity.util.StreamUtil.ReadFloat(stream);
            this.g_pos.x = kairo.unity.util.StreamUtil.ReadFloat(stream);
            this.g_pos.y = kairo.unity.util.StreamUtil.ReadFloat(stream);
            this.g_pos.z = kairo.unity.util.StreamUtil.ReadFloat(stream);
            this.screen_pos.x = kairo.unity.util.StreamUtil.ReadFloat(stream);
            this.screen_pos.y = kairo.unity.util.StreamUtil.ReadFloat(stream);
            this.screen_pos.z = kairo.unity.util.StreamUtil.ReadFloat(stream);
            this.v.x = kairo.unity.util.StreamUtil.ReadFloat(stream);
            this.v.y = kairo.unity.util.StreamUtil.ReadFloat(stream);
            this.v.z = kairo.unity.util.StreamUtil.ReadFloat(stream);
            this.a.x = kairo.unity.util.StreamUtil.ReadFloat(stream);
            this.a.y = kairo.unity.util.StreamUtil.ReadFloat(stream);
            this.a.z = kairo.unity.util.StreamUtil.ReadFloat(stream);
            this.elevatorOut_pos.x = kairo.unity.util.StreamUtil.ReadFloat(stream);
            this.elevatorOut_pos.y = kairo.unity.util.StreamUtil.ReadFloat(stream);
            this.elevatorOut_pos.z = kairo.unity.util.StreamUtil.ReadFloat(stream);
            this.flg_anime = kairo.unity.util.StreamUtil.ReadInt(stream);
            this.cnt_anime = kairo.unity.util.StreamUtil.ReadShort(stream);
            this.flg_move = kairo.unity.util.StreamUtil.ReadInt(stream);
            this.seb_id = kairo.unity.util.StreamUtil.ReadShort(stream);
            this.img_id = kairo.unity.util.StreamUtil.ReadShort(stream);
            this.floor_number = kairo.unity.util.StreamUtil.ReadShort(stream);
            for (int i = 0; i < 2; i++) {
                this.address[i] = kairo.unity.util.StreamUtil.ReadShort(stream);
            }
            for (int i = 0; i < 2; i++) {
                this.goal_address[i] = kairo.unity.util.StreamUtil.ReadShort(stream);
            }
            this.goal_tenantId = kairo.unity.util.StreamUtil.ReadShort(stream);
            this.wait_elevatorOut = kairo.unity.util.StreamUtil.ReadShort(stream);
            this.item_bag = kairo.unity.util.StreamUtil.ReadShort(stream);
            this.mpoint_index = kairo.unity.util.StreamUtil.ReadShort(stream);
            this.entrance_direct = kairo.unity.util.StreamUtil.ReadShort(stream);
            this.c_data_id = kairo.unity.util.StreamUtil.ReadShort(stream);
            this.c_data = apdat_.customer[c_data_id];
            this.clerk_id = kairo.unity.util.StreamUtil.ReadShort(stream);
            this.clerk_afterActBonus = kairo.unity.util.StreamUtil.ReadShort(stream);
            this.inTenant_buyNum = kairo.unity.util.StreamUtil.ReadShort(stream);
            for (int i = 0; i < inTenant_buyList.Length; i++) {
                inTenant_buyList[i] = kairo.unity.util.StreamUtil.ReadShort(stream);
            }
            this.inTenant_buyIndex = kairo.unity.util.StreamUtil.ReadShort(stream);
            this.hashigo_cnt = kairo.unity.util.StreamUtil.ReadShort(stream);
            this.hashigo_useCommonFlor = kairo.unity.util.StreamUtil.ReadShort(stream);
            this.jamp_obj.Deserialize(stream);
        }

        /// <summary>
        /// After a clerk action with bonus 0, calls UpPoint_slotRelease with this clerk on the
        /// tenant that owns the current block. Bonus 1 was paid out as hearts during the action. A
        /// block without tenant data or a chip does nothing.
        /// </summary>
        public void Proc_clerkActEnd() {
            data_kasa.Clerk mainClerk = apdat_.clerk[clerk_id];
            data_kasa.Tenant nowTenant = Map.GetInstance().tenant[this.address[1]][this.address[0]];
            data_kasa.Tenant bodyTenant = Map.GetInstance().tenant[nowTenant.body_y[0]][nowTenant.body_x[0]];
            data_kasa.PlayerData playerData = data_kasa.PlayerData.GetInstance();
            if (bodyTenant.tenantData == null || bodyTenant.chip_tenant == null) {
                return;
            }
            if (clerk_afterActBonus == 0) {
                bodyTenant.tenantData.UpPoint_slotRelease(apdat_.clerk[clerk_id]);
            } else if (clerk_afterActBonus == 1) {
                //do nothing;
            }
        }

        /// <summary>
        /// Draws the bonus: the first CLERK_ACT_RAND entry above a 0–99 roll gives its index. With
        /// the current table that is 0 below 50 and 1 from 50.
        /// </summary>
        public void SetClerkActBonus() {
            int rand = GameUtil.Random(100);
            clerk_afterActBonus = 0;
            for (int i = 0; i < CLERK_ACT_RAND.Length; i++) {
                if (rand < CLERK_ACT_RAND[i]) {
                    clerk_afterActBonus = i;
                    break;
                }
            }
        }

        /// <summary>
        /// Guard used by the line and tenant-use handlers. When the block has lost its chip or data
        /// it clears the queue and replans with mode 2 (or queues SCR_MOVE_IMPOSSIBLE_GROUND), and
        /// returns false so the caller stops at once and keeps the new head.
        /// </summary>
        public bool ChTenantExist(int address_x, int address_y, int eva_speed) {
            data_kasa.Tenant goalTenant = Map.GetInstance().tenant[address_y][address_x];
            if (goalTenant.chip_tenant == null || goalTenant.tenantData == null) {
                ClearScript();
                bool rack = HumanManager.GetInstance().SetMoveRoute(this, 2);
                if (!rack) {
                    AddCommandMoveImpossibleGround(address_x, address_y, eva_speed);
                    flg_move = kairo.unity.util.BitUtil.On(flg_move, FLG_MOVE_IMPOSSIBLE);
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// One step toward goal_pos at the in-tenant speed, snapping each axis once it is reached
        /// or crossed. Only SCR_TENANT_LINE, SCR_TENANT_USE_BUYITEM and SCR_TENANT_USE_DINNER give
        /// a speed; any other id leaves v at zero, so the figure does not move. The pos and old_pos
        /// arguments are changed in place.
        /// </summary>
        public void MoveToGoalPos(int script_id, Vector3D goal_pos, Vector3D pos, Vector3D old_pos) {
            float addvx = 0;
            float addvz = 0;
            if (script_id == SCR_TENANT_LINE || script_id == SCR_TENANT_USE_BUYITEM || script_id == SCR_TENANT_USE_DINNER) {
                addvx = GameUtil.RateChA(
                        java.lang.JMath.Abs(goal_pos.x - pos.x),
                        java.lang.JMath.Abs(goal_pos.z - pos.z),
                        GetHumanSpeed(GET_TYPE_SPD_TENANT_IN, c_data.regular_info));
                addvz = GameUtil.RateChB(
                        java.lang.JMath.Abs(goal_pos.x - pos.x),
                        java.lang.JMath.Abs(goal_pos.z - pos.z),
                        GetHumanSpeed(GET_TYPE_SPD_TENANT_IN, c_data.regular_info));
            }
            v.Set(addvx, 0, addvz);
            old_pos.Set(pos);
            if (pos.x > goal_pos.x) {
                v.x = -v.x;
            }
            if (pos.z > goal_pos.z) {
                v.z = -v.z;
            }
            pos.Add(v);
            if ((old_pos.x - goal_pos.x) * (pos.x - goal_pos.x) <= 0) {
                pos.x = goal_pos.x;
            }
            if ((old_pos.z - goal_pos.z) * (pos.z - goal_pos.z) <= 0) {
                pos.z = goal_pos.z;
            }
        }

        /// <summary>
        /// Sets g_pos inside the tenant at (address_x, address_y), 96 deeper than the block origin.
        /// Id 0 is a random use point between USEPOINT_LINE_LEFT and RIGHT (with 4 points, choice 2
        /// lies two thirds across); 3 is the use point of this figure's userSpace slot; 1 is the
        /// entrance x plus a tenth of a block; 2 is the entrance x; 4 is the block centre; 5 is
        /// three quarters across.
        /// </summary>
        public void SetGoalPos(int goalPos_id, int address_x, int address_y) {
            data_kasa.Tenant goalTenant = Map.GetInstance().tenant[address_y][address_x];
            if (goalPos_id == 0) {
                Vector3D point = Map.GetInstance().GetGlobalPosFromAdress(address_x, address_y, setGoalPos_tmp1);
                int tenantSize = goalTenant.size_yoko[0];
                float tmpx1 = GameUtil.RateConvert(data_kasa.TenantData.USEPOINT_LINE_LEFT[tenantSize - 1], 0, 100, 0, Camera.DEPART_GLOBAL_BLOCK_W * tenantSize, true);
                float tmpx2 = GameUtil.RateConvert(data_kasa.TenantData.USEPOINT_LINE_RIGHT[tenantSize - 1], 0, 100, 0, Camera.DEPART_GLOBAL_BLOCK_W * tenantSize, true);
                int rand = GameUtil.Random(data_kasa.TenantData.NUM_USEPOINT[tenantSize - 1]);
                float tmpxGoal = GameUtil.RateConvert(rand, 0, data_kasa.TenantData.NUM_USEPOINT[tenantSize - 1] - 1, tmpx1, tmpx2, true);
                g_pos.x = point.x + tmpxGoal;
                g_pos.z = point.z + 96f;
            } else if (goalPos_id == 3) {
                int index = 0;
                for (int i = 0; i < data_kasa.TenantData.NUM_USEPOINT[goalTenant.size_yoko[0] - 1]; i++) {
                    if (goalTenant.tenantData.userSpace[i] == id) {
                        index = i;
                        break;
                    }
                }
                Vector3D point = Map.GetInstance().GetGlobalPosFromAdress(address_x, address_y, setGoalPos_tmp1);
                int tenantSize = goalTenant.size_yoko[0];
                float tmpx1 = GameUtil.RateConvert(data_kasa.TenantData.USEPOINT_LINE_LEFT[tenantSize - 1], 0, 100, 0, Camera.DEPART_GLOBAL_BLOCK_W * tenantSize, true);
                float tmpx2 = GameUtil.RateConvert(data_kasa.TenantData.USEPOINT_LINE_RIGHT[tenantSize - 1], 0, 100, 0, Camera.DEPART_GLOBAL_BLOCK_W * tenantSize, true);
                float tmpxGoal = GameUtil.RateConvert(index, 0, data_kasa.TenantData.NUM_USEPOINT[tenantSize - 1] - 1, tmpx1, tmpx2, true);
                g_pos.x = point.x + tmpxGoal;
                g_pos.z = point.z + 96f;
            } else if (goalPos_id == 1) {
                Vector3D point = Map.GetInstance().GetGlobalPosFromAdress(address_x, address_y, setGoalPos_tmp1);
                int tenantSize = goalTenant.size_yoko[0];
                float tmpx = GameUtil.RateConvert(data_kasa.Tenant.eva_entrance[tenantSize - 1], 0, 100, 0, Camera.DEPART_GLOBAL_BLOCK_W * tenantSize, true);
                g_pos.x = point.x + tmpx + Camera.DEPART_GLOBAL_BLOCK_W / 10;
                g_pos.z = point.z + 96f;
            } else if (goalPos_id == 2) {
                Vector3D point = Map.GetInstance().GetGlobalPosFromAdress(address_x, address_y, setGoalPos_tmp1);
                int tenantSize = goalTenant.size_yoko[0];
                float tmpx = GameUtil.RateConvert(data_kasa.Tenant.eva_entrance[tenantSize - 1], 0, 100, 0, Camera.DEPART_GLOBAL_BLOCK_W * tenantSize, true);
                g_pos.x = point.x + tmpx;
                g_pos.z = point.z + 96f;
            } else if (goalPos_id == 4) {
                Vector3D point = Map.GetInstance().GetGlobalPosFromAdress(address_x, address_y, setGoalPos_tmp1);
                g_pos.x = point.x + Camera.DEPART_GLOBAL_BLOCK_W / 2;
                g_pos.z = point.z + 96f;
            } else if (goalPos_id == 5) {
                Vector3D point = Map.GetInstance().GetGlobalPosFromAdress(address_x, address_y, setGoalPos_tmp1);
                g_pos.x = point.x + Camera.DEPART_GLOBAL_BLOCK_W * 3 / 4;
                g_pos.z = point.z + 96f;
            }
        }

        Vector3D proc_tenantUse_tmp1 = new Vector3D();

        /// <summary>
        /// Books a paid visit: counts the customer, increments hashigo_cnt, updates regular-road
        /// data, and pays the same item sum as Move_tenantUseRegi through Proc_income. A sum of at
        /// least 100 sets FLG_SHOPPING_TABLE in flg_eventAct3 and runs the event, once per game. It
        /// then sets the bag flags, clears the buy list, awards hearts, and may move pos.x to the
        /// tenant exit.
        /// </summary>
        public void Proc_tenantUse(int address_x, int address_y) {
            data_kasa.Tenant tenant = Map.GetInstance().tenant[address_y][address_x];
            if (tenant.tenantData == null) {
                return;
            }
            tenant.tenantData.CntCustomer(tenant);
            hashigo_cnt++;
            c_data.Set_regularRoadParam(this, tenant.chip_tenant.id_, tenant.tenantData);

            if (tenant.tenantData.GetIncome() > 0) {
                int income = tenant.tenantData.GetIncome();
                int incomeUnitMoney = 0;
                for (int i = 0; i < this.inTenant_buyIndex; i++) {
                    income = tenant.tenantData.GetIncome();
                    if (this.inTenant_buyList[i] == 1) {
                        income = income * 15 / 10;
                    }
                    incomeUnitMoney += income;
                }
                tenant.tenantData.Proc_income(incomeUnitMoney);

                if (incomeUnitMoney >= 100 && !kairo.unity.util.BitUtil.Check(p_data.flg_eventAct3, FLG_SHOPPING_TABLE)) {
                    p_data.flg_eventAct3 = kairo.unity.util.BitUtil.On(p_data.flg_eventAct3, FLG_SHOPPING_TABLE);
                    main.AppData.GetInstance().ExecEvent(SCR_TENANT_USE_REST, main.AppData.GetInstance().save_.strs[0] + "\t" + tenant.chip_tenant.name_);
                }
                flg_move = kairo.unity.util.BitUtil.On(flg_move, FLG_BUY);
                flg_move = kairo.unity.util.BitUtil.On(flg_move, FLG_SHOPPING_BAG);
                c_data.num_buyItem++;
                // num_buyItem is passed to RateConvert from 1–3 onto bag frames 0–3, clamped.
                item_bag = GameUtil.RateConvert(c_data.num_buyItem, 1, 3, 0, 3, true);
            }

            Out_inTenant();
            GetHeartFromTenant(tenant);

            Vector3D point = Map.GetInstance().GetGlobalPosFromAdress(address_x, address_y, proc_tenantUse_tmp1);
            int tenantSize = tenant.size_yoko[0];
            float tmpx = GameUtil.RateConvert(data_kasa.Tenant.eva_exit[tenantSize - 1], 0, 100, 0, Camera.DEPART_GLOBAL_BLOCK_W * tenantSize, true);
            // With FLG_USE_FRONTTENANT 0 the figure jumps to the exit x (eva_exit) before stepping
            // out.
            if (HumanManager.FLG_USE_FRONTTENANT == 0) {
                pos.x = point.x + tmpx;
            } else {
                pos.x = pos.x;
            }
        }

        /// <summary>
        /// Drops the head of the tenant's line and shifts the rest forward, filling the end with
        /// -1; the caller must be at index 0.
        /// </summary>
        public void Proc_goProcession(data_kasa.Tenant tenant) {
            for (int i = 0; i < tenant.procession.Length - 1; i++) {
                tenant.procession[i] = tenant.procession[i + 1];
            }
            tenant.procession[tenant.procession.Length - 1] = -1;
        }

        /// <summary>
        /// Frees this figure's userSpace slot so the next figure at the line head can claim it.
        /// </summary>
        public void Proc_goUseSpace(data_kasa.Tenant tenant) {
            int index = 0;
            for (int i = 0; i < tenant.tenantData.userSpace.Length; i++) {
                if (tenant.tenantData.userSpace[i] == id) {
                    index = i;
                    break;
                }
            }
            tenant.tenantData.userSpace[index] = -1;
        }

        /// <summary>
        /// Starts a tenant stay: clears the buy list and sets inTenant_buyNum. proc ids 1, 2, 5, 7
        /// and 6 read TUSE_PARAM rows 0 to 4, columns 2 and 3; other ids get 1. The level is 0
        /// (regular_info 0) or 30 (regular_info 1) plus the quality scaled to 0–70, mapped across
        /// the row's range, then shifted by AddRand with -1 to 1 within the same bounds.
        /// regular_info 1 with quality 50 gives 30 + 35 = 65.
        /// </summary>
        public void Pripare_inTenant(int tenantUseSpape_id, data_kasa.Tenant tenant) {
            int tenantType = -1;
            if (tenantUseSpape_id == 1) {
                tenantType = 0;
            } else if (tenantUseSpape_id == 2) {
                tenantType = 1;
            } else if (tenantUseSpape_id == 5) {
                tenantType = 2;
            } else if (tenantUseSpape_id == 7) {
                tenantType = 3;
            } else if (tenantUseSpape_id == 6) {
                tenantType = 4;
            }

            int income = 1;
            if (tenantType != -1) {
                int customer_level = 0;
                if (c_data.regular_info == 0) {
                    customer_level = 0;
                } else if (c_data.regular_info == 1) {
                    customer_level = 30;
                }
                int tmpLebel = GameUtil.ConvertGameEva(tenant.tenantData.GetQuality());
                customer_level += GameUtil.RateConvert(tmpLebel, 0, 100, 0, 70, true);

                //customer_level の範囲をランダムに
                income = GameUtil.RateConvert(customer_level, 0, 100, data_kasa.TenantData.TUSE_PARAM[tenantType][2], data_kasa.TenantData.TUSE_PARAM[tenantType][3], true);
                income = GameUtil.AddRand(income, -1, 1, data_kasa.TenantData.TUSE_PARAM[tenantType][2], data_kasa.TenantData.TUSE_PARAM[tenantType][3]);
            }

            inTenant_buyNum = income;
            for (int i = 0; i < this.inTenant_buyList.Length; i++) {
                this.inTenant_buyList[i] = -1;
            }
            this.inTenant_buyIndex = 0;
        }

        /// <summary>
        /// Clears the buy list after a stay so the next tenant starts empty.
        /// </summary>
        public void Out_inTenant() {
            for (int i = 0; i < this.inTenant_buyList.Length; i++) {
                this.inTenant_buyList[i] = -1;
            }
            this.inTenant_buyIndex = 0;
        }

        /// <summary>
        /// True when any service slot i is released (bit 1 &lt;&lt; i of slot_release), switched
        /// on, and has service_id 0.
        /// </summary>
        public bool ChHighQualityItem(data_kasa.Tenant tenant) {
            //限定商品の選択
            for (int i = 0; i < tenant.tenantData.service_id.Length; i++) {
                if (kairo.unity.util.BitUtil.Check(tenant.tenantData.slot_release, (1 << i))
                        && tenant.tenantData.service_onOff[i]
                        && tenant.tenantData.service_id[i] == 0) {
                    //限定商品が見つかったら、その商品を買うように設定
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Takes items for one round. The count comes from the same level as Pripare_inTenant,
        /// mapped across TUSE_PARAM[0] columns 0 and 1, and is doubled while p_data.flg_fever is 1.
        /// Each item uses one stock unit and is marked 1 when a high-quality slot exists and
        /// GameUtil.Random(100) is below RATE_GETHQITEM. Taking stops when the count, the stock or
        /// the 15-entry list runs out.
        /// </summary>
        public void GetItem_inTenant(data_kasa.Tenant tenant, int address_x, int address_y) {
            if (!tenant.flg_business) {
                return;
            }

            int income = 0;
            {
                int customer_level = 0;
                if (c_data.regular_info == 0) {
                    customer_level = 0;
                } else if (c_data.regular_info == 1) {
                    customer_level = 30;
                }
                int tmpLebel = GameUtil.ConvertGameEva(tenant.tenantData.GetQuality());
                customer_level += GameUtil.RateConvert(tmpLebel, 0, 100, 0, 70, true);

                //customer_level の範囲をランダムに
                income = GameUtil.RateConvert(customer_level, 0, 100, data_kasa.TenantData.TUSE_PARAM[0][0], data_kasa.TenantData.TUSE_PARAM[0][1], true);
                income = GameUtil.AddRand(income, -1, 1, data_kasa.TenantData.TUSE_PARAM[0][0], data_kasa.TenantData.TUSE_PARAM[0][1]);

                //feverシステムによる強化
                if (p_data.flg_fever == 1) {
                    income = income * 20 / 10;
                }
            }

            bool useHqItem = ChHighQualityItem(tenant);

            int isHqItem = 0;
            int efwait = 0;
            int getItemId = 0;
            while (income > 0) {
                //限定商品の判定
                isHqItem = 0;
                if (useHqItem) {
                    int rand_ = GameUtil.Random(100);
                    if (rand_ < data_kasa.Service.RATE_GETHQITEM) {
                        isHqItem = 1;
                    }
                }
                if (tenant.tenantData.stock <= 0) {
                    break;
                }
                tenant.tenantData.stock--;
                // inTenant_buyIndex counts across rounds, and the check below stops before it
                // passes the list's end.
                inTenant_buyList[inTenant_buyIndex++] = isHqItem;
                income--;
                int[] point = Camera.ConvertGlobalToScreen(pos);
                int tmpx = -6;
                // The icon starts on the side the figure faces; each icon is delayed 6 more frames
                // than the one before, and high-quality items use icon 0.
                if (kairo.unity.util.BitUtil.Check(flg_anime, ANIME_DIRECT)) {
                    tmpx = 6;
                }
                {
                    getItemId = tenant.chip_tenant.getItemIcon_id_;
                    if (isHqItem == 1) {//限定商品だった場合は
                        getItemId = 0;//限定商品獲得を画像で表すため、、
                    }
                    ef_tenantItem[ef_tenantItem_index].SetInitData(
                            71, getItemId,
                            1, 0, 230000,
                            10, efwait * 6, 8,
                            point[0] + tmpx, point[1]);
                    ef_tenantItem_index = (ef_tenantItem_index + 1)
                            % ef_tenantItem.Length;
                }
                if (inTenant_buyIndex >= inTenant_buyList.Length) {
                    break;
                }
                efwait++;
            }
        }

        /// <summary>
        /// Same as GetItem_inTenant with TUSE_PARAM row 2. The icons are fixed to the left and
        /// delayed by 10 + 4 per item. After the first item, a tenant with a register icon also
        /// gets an effect showing its item icon.
        /// </summary>
        public void GetPlay_inTenant(data_kasa.Tenant tenant, int address_x, int address_y) {
            if (!tenant.flg_business) {
                return;
            }

            int income = 0;
            {
                int customer_level = 0;
                if (c_data.regular_info == 0) {
                    customer_level = 0;
                } else if (c_data.regular_info == 1) {
                    customer_level = 30;
                }
                int tmpLebel = GameUtil.ConvertGameEva(tenant.tenantData.GetQuality());
                customer_level += GameUtil.RateConvert(tmpLebel, 0, 100, 0, 70, true);

                //customer_level の範囲をランダムに
                income = GameUtil.RateConvert(customer_level, 0, 100, data_kasa.TenantData.TUSE_PARAM[2][0], data_kasa.TenantData.TUSE_PARAM[2][1], true);
                income = GameUtil.AddRand(income, -1, 1, data_kasa.TenantData.TUSE_PARAM[2][0], data_kasa.TenantData.TUSE_PARAM[2][1]);

                //feverシステムによる強化
                if (p_data.flg_fever == 1) {
                    income = income * 20 / 10;
                }
            }

            bool useHqItem = ChHighQualityItem(tenant);

            int isHqItem = 0;
            int efwait = 0;
            int getItemId = 0;
            while (income > 0) {
                //限定商品の判定
                isHqItem = 0;
                if (useHqItem) {
                    int rand_ = GameUtil.Random(100);
                    if (rand_ < data_kasa.Service.RATE_GETHQITEM) {
                        isHqItem = 1;
                    }
                }
                if (tenant.tenantData.stock <= 0) {
                    break;
                }
                tenant.tenantData.stock--;
                inTenant_buyList[inTenant_buyIndex++] = isHqItem;
                income--;
                int[] point = Camera.ConvertGlobalToScreen(pos);
                int tmpx = -6;
                {
                    getItemId = tenant.chip_tenant.getItemIcon_id_;
                    if (isHqItem == 1) {//限定商品だった場合は
                        getItemId = 0;//限定商品獲得を画像で表すため、、
                    }
                    ef_tenantItem[ef_tenantItem_index].SetInitData(
                            71, getItemId,
                            1, 0, 230000,
                            10, 10 + efwait * 4, 8,
                            point[0] + tmpx, point[1]);
                    ef_tenantItem_index = (ef_tenantItem_index + 1)
                            % ef_tenantItem.Length;
                }
                if (inTenant_buyIndex >= inTenant_buyList.Length) {
                    break;
                }
                efwait++;

                if (efwait == 1 && tenant.chip_tenant.regiIcon_id_ != -1) {
                    ef_tenantItem[ef_tenantItem_index].SetInitData(
                            71,
                            tenant.chip_tenant.getItemIcon_id_,
                            0, 0, 0, 0,
                            1, 11, point[0] - 8,
                            point[1] + 1);
                    ef_tenantItem_index = (ef_tenantItem_index + 1)
                            % ef_tenantItem.Length;
                }
            }
        }

        /// <summary>
        /// Same as GetItem_inTenant with TUSE_PARAM row 4, icons centred and delayed by 6 per item.
        /// </summary>
        public void GetRefresh_inTenant(data_kasa.Tenant tenant, int address_x, int address_y) {
            if (!tenant.flg_business) {
                return;
            }

            int income = 0;
            {
                int customer_level = 0;
                if (c_data.regular_info == 0) {
                    customer_level = 0;
                } else if (c_data.regular_info == 1) {
                    customer_level = 30;
                }
                int tmpLebel = GameUtil.ConvertGameEva(tenant.tenantData.GetQuality());
                customer_level += GameUtil.RateConvert(tmpLebel, 0, 100, 0, 70, true);

                //customer_level の範囲をランダムに
                income = GameUtil.RateConvert(customer_level, 0, 100, data_kasa.TenantData.TUSE_PARAM[4][0], data_kasa.TenantData.TUSE_PARAM[4][1], true);
                income = GameUtil.AddRand(income, -1, 1, data_kasa.TenantData.TUSE_PARAM[4][0], data_kasa.TenantData.TUSE_PARAM[4][1]);

                //feverシステムによる強化
                if (p_data.flg_fever == 1) {
                    income = income * 20 / 10;
                }
            }

            bool useHqItem = ChHighQualityItem(tenant);

            int isHqItem = 0;
            int efwait = 0;
            int getItemId = 0;
            while (income > 0) {
                //限定商品の判定
                isHqItem = 0;
                if (useHqItem) {
                    int rand_ = GameUtil.Random(100);
                    if (rand_ < data_kasa.Service.RATE_GETHQITEM) {
                        isHqItem = 1;
                    }
                }
                if (tenant.tenantData.stock <= 0) {
                    break;
                }
                tenant.tenantData.stock--;
                inTenant_buyList[inTenant_buyIndex++] = isHqItem;
                income--;
                int[] point = Camera.ConvertGlobalToScreen(pos);
                int tmpx = 0;
                {
                    getItemId = tenant.chip_tenant.getItemIcon_id_;
                    if (isHqItem == 1) {//限定商品だった場合は
                        getItemId = 0;//限定商品獲得を画像で表すため、、
                    }
                    ef_tenantItem[ef_tenantItem_index].SetInitData(
                            71, getItemId,
                            1, 0, 230000,
                            10, efwait * 6, 8,
                            point[0] + tmpx, point[1]);
                    ef_tenantItem_index = (ef_tenantItem_index + 1)
                            % ef_tenantItem.Length;
                }
                if (inTenant_buyIndex >= inTenant_buyList.Length) {
                    break;
                }
                efwait++;
            }
        }

        /// <summary>
        /// Same as GetItem_inTenant with TUSE_PARAM row 1, icons to the left and delayed by 6 per
        /// item.
        /// </summary>
        public void GetDinner_inTenant(data_kasa.Tenant tenant, int address_x, int address_y) {
            if (!tenant.flg_business) {
                return;
            }

            int income = 0;
            {
                int customer_level = 0;
                if (c_data.regular_info == 0) {
                    customer_level = 0;
                } else if (c_data.regular_info == 1) {
                    customer_level = 30;
                }
                int tmpLebel = GameUtil.ConvertGameEva(tenant.tenantData.GetQuality());
                customer_level += GameUtil.RateConvert(tmpLebel, 0, 100, 0, 70, true);

                //customer_level の範囲をランダムに
                income = GameUtil.RateConvert(customer_level, 0, 100, data_kasa.TenantData.TUSE_PARAM[1][0], data_kasa.TenantData.TUSE_PARAM[1][1], true);
                income = GameUtil.AddRand(income, -1, 1, data_kasa.TenantData.TUSE_PARAM[1][0], data_kasa.TenantData.TUSE_PARAM[1][1]);

                //feverシステムによる強化
                if (p_data.flg_fever == 1) {
                    income = income * 20 / 10;
                }
            }

            bool useHqItem = ChHighQualityItem(tenant);

            int isHqItem = 0;
            int efwait = 0;
            int getItemId = 0;
            while (income > 0) {
                //限定商品の判定
                isHqItem = 0;
                if (useHqItem) {
                    int rand_ = GameUtil.Random(100);
                    if (rand_ < data_kasa.Service.RATE_GETHQITEM) {
                        isHqItem = 1;
                    }
                }
                if (tenant.tenantData.stock <= 0) {
                    break;
                }
                tenant.tenantData.stock--;
                inTenant_buyList[inTenant_buyIndex++] = isHqItem;
                income--;
                int[] point = Camera.ConvertGlobalToScreen(pos);
                int tmpx = -6;
                {
                    getItemId = tenant.chip_tenant.getItemIcon_id_;
                    if (isHqItem == 1) {//限定商品だった場合は
                        getItemId = 0;//限定商品獲得を画像で表すため、、
                    }
                    ef_tenantItem[ef_tenantItem_index].SetInitData(
                            71, getItemId,
                            1, 0, 230000,
                            10, efwait * 6, 8,
                            point[0] + tmpx, point[1]);
                    ef_tenantItem_index = (ef_tenantItem_index + 1)
                            % ef_tenantItem.Length;
                }
                if (inTenant_buyIndex >= inTenant_buyList.Length) {
                    break;
                }
                efwait++;
            }
        }

        /// <summary>
        /// Same as GetItem_inTenant with TUSE_PARAM row 3, icons centred and delayed by 20 + 6 per
        /// item.
        /// </summary>
        public void GetAdmire_inTenant(data_kasa.Tenant tenant, int address_x, int address_y) {
            if (!tenant.flg_business) {
                return;
            }

            int income = 0;
            {
                int customer_level = 0;
                if (c_data.regular_info == 0) {
                    customer_level = 0;
                } else if (c_data.regular_info == 1) {
                    customer_level = 30;
                }
                int tmpLebel = GameUtil.ConvertGameEva(tenant.tenantData.GetQuality());
                customer_level += GameUtil.RateConvert(tmpLebel, 0, 100, 0, 70, true);

                //customer_level の範囲をランダムに
                income = GameUtil.RateConvert(customer_level, 0, 100, data_kasa.TenantData.TUSE_PARAM[3][0], data_kasa.TenantData.TUSE_PARAM[3][1], true);
                income = GameUtil.AddRand(income, -1, 1, data_kasa.TenantData.TUSE_PARAM[3][0], data_kasa.TenantData.TUSE_PARAM[3][1]);

                //feverシステムによる強化
                if (p_data.flg_fever == 1) {
                    income = income * 20 / 10;
                }
            }

            bool useHqItem = ChHighQualityItem(tenant);

            int isHqItem = 0;
            int efwait = 0;
            int getItemId = 0;
            while (income > 0) {
                //限定商品の判定
                isHqItem = 0;
                if (useHqItem) {
                    int rand_ = GameUtil.Random(100);
                    if (rand_ < data_kasa.Service.RATE_GETHQITEM) {
                        isHqItem = 1;
                    }
                }
                if (tenant.tenantData.stock <= 0) {
                    break;
                }
                tenant.tenantData.stock--;
                inTenant_buyList[inTenant_buyIndex++] = isHqItem;
                income--;
                int[] point = Camera.ConvertGlobalToScreen(pos);
                int tmpx = 0;
                {
                    getItemId = tenant.chip_tenant.getItemIcon_id_;
                    if (isHqItem == 1) {//限定商品だった場合は
                        getItemId = 0;//限定商品獲得を画像で表すため、、
                    }
                    ef_tenantItem[ef_tenantItem_index].SetInitData(
                            71, getItemId,
                            1, 0, 230000,
                            10, 20 + efwait * 6, 8,
                            point[0] + tmpx, point[1]);
                    ef_tenantItem_index = (ef_tenantItem_index + 1)
                            % ef_tenantItem.Length;
                }
                if (inTenant_buyIndex >= inTenant_buyList.Length) {
                    break;
                }
                efwait++;
            }
        }

        /// <summary>
        /// Plans the next trip with mode 1. On failure it clears the queue and waits in
        /// SCR_MOVE_IMPOSSIBLE_GROUND, returning false so the new head is kept.
        /// </summary>
        public bool ChangeGoTenant_Hashigo(int address_x, int address_y, int eva_speed) {
            bool rack = HumanManager.GetInstance().SetMoveRoute(this, 1);
            if (!rack) {
                ClearScript();
                AddCommandMoveImpossibleGround(address_x, address_y, eva_speed);
                flg_move = kairo.unity.util.BitUtil.On(flg_move, FLG_MOVE_IMPOSSIBLE);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Awards hearts after a use when the chip's getHeart_min_ is positive. The level used in
        /// Pripare_inTenant is mapped between getHeart_min_ and getHeart_max_, shown through
        /// Regist_getHeartPoint, and added to PlayerData.
        /// </summary>
        public void GetHeartFromTenant(data_kasa.Tenant tenant) {
            if (tenant.chip_tenant.getHeart_min_ <= 0) {
                return;
            }

            int customer_level = 0;
            if (c_data.regular_info == 0) {
                customer_level = 0;
            } else if (c_data.regular_info == 1) {
                customer_level = 30;
            }
            int tmpLebel = GameUtil.ConvertGameEva(tenant.tenantData.GetQuality());
            customer_level += GameUtil.RateConvert(tmpLebel, 0, 100, 0, 70, true);
            int income = GameUtil.RateConvert(customer_level, 0, 100, tenant.chip_tenant.getHeart_min_, tenant.chip_tenant.getHeart_max_, true);

            Regist_getHeartPoint(income);
            data_kasa.PlayerData.GetInstance().AddHeart(income);
        }

        public void SetFukidashiFromTenant(data_kasa.Tenant tenant) {
            SetFukidashiFromTenant(tenant, false, 5);
        }

        /// <summary>
        /// Picks one of the chip's bubble ids at random. Nothing happens when the chip has none, a
        /// bubble is already active, or, unless must is true, GameUtil.Random(100) is above 33.
        /// </summary>
        public void SetFukidashiFromTenant(data_kasa.Tenant tenant, bool must, int wait) {
            int[] fukidashi = tenant.chip_tenant.fukidashi_id_;
            if (fukidashi == null) {
                return;
            }
            if (fukidashi.Length == 0) {
                return;
            }
            if (flg_fukidashi == 1) {
                return;
            }
            if (!must && GameUtil.Random(100) > 33) {
                return;
            }
            Regist_fukidashi2(fukidashi[GameUtil.Random(fukidashi.Length)], wait);
        }

        /// <summary>
        /// While PlayerData.ChReturnHour() is true, sends a figure not already on a return route on
        /// a new route. It acts only with an empty queue or a plain SCR_MOVE at the head, so stair,
        /// elevator and tenant sequences finish first. It runs outside Script, so the commands it
        /// gets append. A failed replan waits in SCR_MOVE_IMPOSSIBLE_GROUND, and when
        /// GameUtil.Random(100) is below 33 it shows bubble 2 or 33.
        /// </summary>
        public void SetChReturnHour() {
            if (kairo.unity.util.BitUtil.Check(flg_move, FLG_RETURNROUTE)) {
                return;
            }

            if (!data_kasa.PlayerData.GetInstance().ChReturnHour()) {
                return;
            }

            if (script_.Size() > 0) {
                int[] command = GetFirstScript();
                int id = command[0];
                if (id != Human_K.SCR_MOVE) {
                    return;
                }
            }

            ClearScript();
            bool rack = HumanManager.GetInstance().SetMoveRoute(this, 2);
            if (!rack) {
                AddCommandMoveImpossibleGround(address[0], address[1], 1000);
                flg_move = kairo.unity.util.BitUtil.On(flg_move, FLG_MOVE_IMPOSSIBLE);
            }
            int rand = GameUtil.Random(100);
            if (rand < 33) {
                int eid = 2;
                rand = GameUtil.Random(100);
                if (rand < 50) {
                    eid = 33;
                }
                Regist_fukidashi2(eid, 5);
            }
        }

        public kairo.unity.ui.ResourceManager GetResource() {
            return apdat_.resHuman_;
        }

        /// <summary>
        /// Box of walk sprite 0 at the global x and y for the current frame, from
        /// AppData.GetBRectSeb.
        /// </summary>
        public int[] GetBoundingRect() {
            kairo.unity.ui.ResourceManager rm = GetResource();
            int[] rect = apdat_.GetBRectSeb(rm.seb[0], (int)pos.x, (int)pos.y, frame);
            return rect;
        }

        /// <summary>
        /// 種類ごとの速度・時間を昼夜で切り替えて返す（1〜100に制限）
        /// 1=歩く速度 2=その他の移動速度 3=テナント内の移動速度 4=テナントから出る速度
        /// 5=アニメーションの時間 6-7=階段の時間 8=エスカレーターの時間 9=エレベーターの時間
        /// </summary>
        /// <param name="typeId"></param>
        /// <param name="customerType"></param>
        /// <returns></returns>
        public float GetHumanSpeed(int typeId, int customerType) {

            // Unknown type ids keep 1. Night values apply while PlayerData.ChReturnHour() is true,
            // and customerType indexes the per-kind arrays, so it must be a valid regular_info.
            float value = 1;
            bool flg_night = data_kasa.PlayerData.GetInstance().ChReturnHour();
            if (typeId == GET_TYPE_SPD_VX) {
                value = flg_night ? HumanManager.night_human_vx[customerType] : HumanManager.human_vx[customerType];
            }
            if (typeId == GET_TYPE_SPD_V_ELSE) {
                value = flg_night ? HumanManager.night_V_ELSE[customerType] : HumanManager.V_ELSE[customerType];
            }
            if (typeId == GET_TYPE_SPD_TENANT_IN) {
                value = flg_night ? HumanManager.night_V_TENANT_IN[customerType] : HumanManager.V_TENANT_IN[customerType];
            }
            if (typeId == GET_TYPE_SPD_TENANT_OUT) {
                value = flg_night ? HumanManager.night_V_TENANT_OUT[customerType] : HumanManager.V_TENANT_OUT[customerType];
            }
            if (typeId == GET_TYPE_SPD_ANIME_TIME) {
                value = flg_night ? HumanManager.night_V_ANIME_TIME[customerType] : HumanManager.V_ANIME_TIME[customerType];
            }
            if (typeId == GET_TYPE_SPD_STAIR1) {
                value = flg_night ? HumanManager.night_time_stair1[customerType] : HumanManager.time_stair1[customerType];
            }
            if (typeId == GET_TYPE_SPD_STAIR2) {
                value = flg_night ? HumanManager.night_time_stair2[customerType] : HumanManager.time_stair2[customerType];
            }
            if (typeId == GET_TYPE_SPD_ESCALATOR) {
                value = flg_night ? HumanManager.night_time_escalator[customerType] : HumanManager.time_escalator[customerType];
            }
            if (typeId == GET_TYPE_SPD_ELEVATOR) {
                value = flg_night ? HumanManager.night_time_elevator[customerType] : HumanManager.time_elevator[customerType];
            }
            return main.AppData.Clamp(value, 1, 100);
        }
    }
}
