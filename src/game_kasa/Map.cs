/*
 * Holds the building as a grid of Tenant cells, 20 floors by 30 columns, and runs its per-frame
 * update, drawing, editing and save/load. Draw paints the ground, sky and outer rails first.
 * SetFlgInDisplay then lays each floor out on screen and writes disp_pos and flg_inDisplay onto
 * tenants, and the rail, vehicle and tenant draws plus the later Draw_step and
 * Draw_tenantActiveObj passes read those values. Editing calls such as Build_route and the
 * SetInitDepart methods place chip models into cells, then recompute edge decoration bits with
 * SetDepartParts and ground reachability with ChMoveGround. GetDestructModeTenant approves a
 * removal only if a breadth-first fill from the ground floor still reaches every other existing
 * cell. Serialize makes two loops over the grid, and Deserialize reads two passes before
 * rebuilding the derived state.
 */
using cfg;
using data_kasa;
using form;
using main;
using java.lang;
using java.util;
using java.io;
using kairo.unity.ui;
using kairo.unity.util;

namespace game_kasa {
    
    /// <summary>
    /// Static helpers such as ChConnectGround read the grid through GetInstance(), so a Map created
    /// with new directly is not the grid they inspect.
    /// </summary>
    public class Map {
        /// <summary>
        /// STEP_Y (15) is used below as the centre column of the buildable span, and SIZE_H (29) as
        /// the last valid column index of the 30-wide grid. SIZE_W appears only as a margin in
        /// Draw_ground.
        /// </summary>
        public const int STEP_X = 30;
        public const int STEP_Y = 15;
        public const int SIZE_W = 60;
        public const int SIZE_H = 29;
        /// <summary>
        /// tenant is indexed [floor][column], with floors 0..19 and columns 0..29. Row OFF_GFLOOR
        /// (5) is the ground row, and rows below it count as basement in the floor label and in the
        /// destruct and build checks.
        /// </summary>
        public const int FLOOR_MAX = 20;
        public const int HOUSENUMBER_MAX = 30;
        public const int OFF_GFLOOR = 5; //一階が何行目か

        private static Map instance = null;
        public main.AppData apdat_;
        public PlayerData p_data;
        public static  int flg_cameraFlg = 1; //0 はステップ　1 はテナント

        /// <summary>
        /// Every cell is filled in the constructor and nothing here replaces it. An empty cell is
        /// one with flg_exist false, which is why the loops index cells without null checks.
        /// </summary>
        public Tenant[][] tenant;
        /// <summary>
        /// Status message text. underExplain_cnt counts down in ChFinishUnderExplain from the 25
        /// that SetUnderExplain sets.
        /// </summary>
        public string underExplain_str;
        private int underExplain_cnt;
        /// <summary>
        /// Advanced by Update and read by Draw_weather to pick animation rows.
        /// </summary>
        public int frame_;
        public bool elevator_mode;

        /// <summary>
        /// World-space anchors. ground_pos is the bottom of row 5 with x forced to -5000 in the
        /// constructor. The depart_ vectors are the building's bottom-left and bottom-right
        /// corners, converted to camera space each frame.
        /// </summary>
        private Vector3D ground_pos = new Vector3D();
        private Vector3D depart_leftBottom = new Vector3D();
        private Vector3D depart_rightBottom = new Vector3D();
        /// <summary>
        /// Static copy of the bottom-left corner, used by GetDpartBaseScreenPos.
        /// </summary>
        public static readonly Vector3D temp_leftBottom = new Vector3D(Camera.DEPART_GLOBAL_LEFT, Camera.DEPART_GLOBAL_BOTTOM, 0f); 
        /// <summary>
        /// Latest camera-space results. Draw_ground, Draw_sky, Draw_skyHigh, Draw_weather,
        /// ChDispHeight and Draw_backRail overwrite these fields as a side effect of their
        /// conversions.
        /// </summary>
        private int[] disp_ground = new int[2];
        private int[] disp_departLB = new int[2];
        private int[] disp_departRB = new int[2];

        /// <summary>
        /// Scratch buffers for Camera conversions and GetTenantDispData, one per call site, so
        /// per-frame conversions need no new arrays. A method that holds two converted points at
        /// once uses two separate buffers.
        /// </summary>
        private int[] draw_floor_tmp1 = new int[2];
        private int[] draw_floor_tmp2 = new int[2];
        private int[] draw_debugFloor_tmp1 = new int[2];
        private int[] draw_debugFloor_tmp2 = new int[2];
        private int[] chDispHeight_tmp = new int[2];
        private int[] draw_ground_tmp1 = new int[2];
        private int[] draw_ground_tmp2 = new int[2];
        private int[] draw_ground_tmp3 = new int[2];
        private int[] draw_weather_tmp = new int[2];
        private int[] draw_sky_tmp = new int[2];
        private int[] draw_skyHigh_tmp = new int[2];
        private int[] getDepartDispPos_tmp1 = new int[2];
        private int[] getTenantDispData_tmp = new int[4];
        private int[] draw_backRail_tmp1 = new int[2];
        private int[] draw_backRail_tmp2 = new int[2];

        /// <summary>
        /// Creates the single Map on first call. The constructor in turn fetches the AppData and
        /// PlayerData singletons.
        /// </summary>
        public static Map GetInstance() {
            if (instance == null) {
                instance = new Map();
            }
            return instance;
        }

        //コンストラクタ
        public Map() {
            // Caches the shared AppData and PlayerData, then fills all 600 cells (20 x 30) with
            // Tenant objects built with their own floor and column.
            this.apdat_ = AppData.GetInstance();
            p_data = PlayerData.GetInstance();
            
            this.tenant = JTool.MakeArray<Tenant[][]>(new int[] {FLOOR_MAX,HOUSENUMBER_MAX});
            for(int i = 0 ; i < FLOOR_MAX ; i++){
                for(int j = 0 ; j < HOUSENUMBER_MAX ; j++){
                    tenant[i][j] = new Tenant(i,j);
                }
            }
            ground_pos = new Vector3D();
            // Only the y of row 5's bottom edge is kept from this conversion; the next line
            // replaces x.
            ground_pos = GetGlobalPosFromAdress(0, 5, ground_pos);
            ground_pos.x = -5000F;
            depart_leftBottom = new Vector3D(Camera.DEPART_GLOBAL_LEFT, Camera.DEPART_GLOBAL_BOTTOM , 0F);
            depart_rightBottom = new Vector3D(Camera.DEPART_GLOBAL_RIGHT, Camera.DEPART_GLOBAL_BOTTOM , 0F); 
        }

        public static int count = 0;
        /// <summary>
        /// Ticks every existing tenant once, then the frame counter.
        /// </summary>
        public void Update(){
            Update_modelObj();
            // Wraps to 0 before it can overflow: at int.MaxValue - 1, adding 1 gives MaxValue, and
            // MaxValue % MaxValue is 0.
            this.frame_ = (this.frame_ + 1) % int.MaxValue;
        }

        /// <summary>
        /// Painter's order: backdrop layers first, then SetFlgInDisplay positions the visible
        /// cells, then rails behind vehicles, then roads and tenants on top. Draw_floor, called
        /// through SetFlgInDisplay, is what writes disp_pos and flg_inDisplay, so the loops below
        /// and the later Draw_step and Draw_tenantActiveObj passes depend on it having run this
        /// frame.
        /// </summary>
        public void Draw(Graphics g){
            Draw_ground(g);
            Draw_sky(g);
            Draw_skyHigh(g);
            Draw_backRail(g);
            SetFlgInDisplay(g);
            VehicleManager vmg = VehicleManager.GetInstance();
            int drawStatus = 0;
            for(int floor = 0 ; floor < FLOOR_MAX ; floor++){
                for(int hno = 0 ; hno < HOUSENUMBER_MAX ; hno++){
                    if(!tenant[floor][hno].flg_inDisplay){
                        continue;
                    }
                    // The rail's look depends only on the floor. It is drawn at each visible
                    // cell's slot, whether or not a tenant exists there.
                    drawStatus = VehicleManager.GetInstance().GetRailDrawStatus(floor);
                    vmg.Draw_rail(g, drawStatus, tenant[floor][hno].disp_pos[0], tenant[floor][hno].disp_pos[1]);
                }
            }
            VehicleManager.GetInstance().Draw_train(g);
            VehicleManager.GetInstance().Draw_bus(g);
            for( int floor = 0 ; floor < FLOOR_MAX ; floor++ ){
                for( int hno = 0 ; hno < HOUSENUMBER_MAX ; hno++ ){
                    if(!tenant[floor][hno].flg_inDisplay){
                        continue;
                    }
                    // An existing cell draws its road one tenant height below its slot, then the
                    // tenant, then its build rectangle. An empty visible cell draws only the build
                    // rectangle.
                    if(tenant[floor][hno].flg_exist){
                        tenant[floor][hno].Draw_road(g, tenant[floor][hno].disp_pos[0], tenant[floor][hno].disp_pos[1] + Camera.MAP_SCREEN_TENANT_H ,floor);
                        tenant[floor][hno].Draw(g, tenant[floor][hno].disp_pos[0], tenant[floor][hno].disp_pos[1]  ,hno ,floor);
                        tenant[floor][hno].Draw_buildRect(g, tenant[floor][hno].disp_pos[0], tenant[floor][hno].disp_pos[1]);
                    }else{
                        tenant[floor][hno].Draw_buildRect(g, tenant[floor][hno].disp_pos[0], tenant[floor][hno].disp_pos[1]);
                    }
                }
            }
        }

        //モデルの描画フラグを更新（どのモデルを描画するか）
        public void SetFlgInDisplay(Graphics g){
            
            //画面外フラグを初期化
            for(int floor = 0 ; floor < FLOOR_MAX ; floor++){
                // Every cell loses visibility first; without this, a cell visible last frame would
                // keep drawing at a stale disp_pos.
                for(int hno = 0 ; hno < HOUSENUMBER_MAX ; hno++){
                    tenant[floor][hno].flg_inDisplay = false;
                }
            }

            // screen_off_y grows by one floor pitch per floor, so floor 0 is laid out at the
            // building's bottom and each higher floor moves up by Get1FloorScreenHeight() pixels.
            // ChDispHeight's answer selects skip (0), lay out with Draw_floor (1) or stop the scan
            // (2).
            int screen_off_y = 0;
            for(int floor = 0 ; floor < FLOOR_MAX ; floor++){
                int num = ChDispHeight(screen_off_y);
                if( num == 0 ){
                    screen_off_y += Get1FloorScreenHeight();
                    continue;
                }else if( num == 1 ) {
                    Draw_floor(g, screen_off_y, floor);
                    screen_off_y += Get1FloorScreenHeight();
                    continue;
                }else if( num == 2 ){
                    break;
                }
            }
        }

        //改札や踊り場などを描画
        public void Draw_step(Graphics g){
            // Draws only cells that both exist and were marked visible by the latest Draw, at the
            // disp_pos that Draw stored.
            for(int floor = 0 ; floor < FLOOR_MAX ; floor++){
                for(int hno = 0 ; hno < HOUSENUMBER_MAX ; hno++){
                    if(!tenant[floor][hno].flg_exist) continue;
                    if(!tenant[floor][hno].flg_inDisplay) continue;
                    tenant[floor][hno].Draw_step(g, tenant[floor][hno].disp_pos[0], tenant[floor][hno].disp_pos[1]  ,hno ,floor);
                }
            }
        }

        /// <summary>
        /// Same visibility rule as Draw_step, applied to Draw_activeObj. It must follow Draw in the
        /// frame so that positions are current.
        /// </summary>
        public void Draw_tenantActiveObj(Graphics g){
            for( int floor = 0 ; floor < FLOOR_MAX ; floor++ ){
                for( int hno = 0 ; hno < HOUSENUMBER_MAX ; hno++ ){
                    if(!tenant[floor][hno].flg_exist) continue;
                    if(!tenant[floor][hno].flg_inDisplay) continue;
                    tenant[floor][hno].Draw_activeObj(g, tenant[floor][hno].disp_pos[0], tenant[floor][hno].disp_pos[1]  ,hno ,floor);
                }
            }
        }

        /// <summary>
        /// Steps screen_off_y per floor exactly as SetFlgInDisplay does, so the debug text lands on
        /// the same floor positions. It does not change any visibility flag.
        /// </summary>
        public void Draw_debugInfo(Graphics g){
            int screen_off_y = 0;
            for(int floor = 0 ; floor < FLOOR_MAX ; floor++){
                int num = ChDispHeight(screen_off_y);
                if( num == 0 ){
                    screen_off_y += Get1FloorScreenHeight();
                    continue;
                }else if( num == 1 ) {
                    Draw_debugFloor(g, screen_off_y, floor);
                    screen_off_y += Get1FloorScreenHeight();
                    continue;
                }else if( num == 2 ){
                    break;
                }
            }
        }

        /// <summary>
        /// Lays out one floor. It finds the floor's top-left origin in camera space, walks the 30
        /// column slots from left to right, and records disp_pos and flg_inDisplay for each slot
        /// the visibility test accepts. It also draws a floor label when MyConfig.DEBUG_CMD_TEMP is
        /// 1.
        /// </summary>
        public void Draw_floor(Graphics g, int screen_off_y, int floor_num){
            int[] disp_departLB = Camera.ConvertGlobalToCamera(depart_leftBottom, draw_floor_tmp1);
            int[] disp_departRB = Camera.ConvertGlobalToCamera(depart_rightBottom,draw_floor_tmp2);
            // Lifts both corners by this floor's offset. Screen y grows downward here: roads are
            // drawn at y plus the tenant height, below the slot.
            disp_departLB[1] -= screen_off_y;
            disp_departRB[1] -= screen_off_y;

            //背景描画始点
            int x0 = disp_departLB[0] - Camera.MAP_SCREEN_ADD_Z_ADD_X;
            // y0 is the top of the tenant row: the building bottom minus the passage and tenant
            // heights, minus one more pixel.
            int y0 = disp_departLB[1] - Camera.MAP_SCREEN_PASSAGE_LEN - Camera.MAP_SCREEN_TENANT_H - 1;

            //駅全体の背景の長さ
            int len = disp_departRB[0] + Camera.MAP_SCREEN_ADD_Z_ADD_X - (disp_departLB[0] - Camera.MAP_SCREEN_ADD_Z_ADD_X);
            // len is the building width plus MAP_SCREEN_ADD_Z_ADD_X on each side. The walk stops
            // at the first slot whose right edge would pass it.
            int roop = 0;
            int train_draw = VehicleManager.GetInstance().GetTrainDrawStatus(floor_num);
            // roop is the column index and offx the pixel offset. Each slot advances by one tenant
            // width plus the side margin, starting one margin in, so column c sits at x0 + MA_SIDE
            // + c * (TENANT_W + MA_SIDE).
            for( int offx = 0 + Camera.MAP_SCREEN_TENANT_MA_SIDE ; roop < HOUSENUMBER_MAX ; roop++){

                if( offx + Camera.MAP_SCREEN_TENANT_W > len ){
                    break;
                }
                // The tenant is passed together with the slot's top-left corner, so the test can
                // work from the widened box that GetTenantDispData builds from its decoration
                // bits.
                int chType = ChDispWidth2(tenant[floor_num][roop], x0 + offx, y0);
                
                //画面外
                if(chType == 0){
                    offx += (Camera.MAP_SCREEN_TENANT_W + Camera.MAP_SCREEN_TENANT_MA_SIDE);
                    continue;
                }
                //画面内
                else if( chType == 1 ){
                    // disp_pos is the slot's top-left corner. Every column of a floor gets the
                    // same y.
                    tenant[floor_num][roop].flg_inDisplay = true;
                    tenant[floor_num][roop].disp_pos[0] = x0 + offx;
                    tenant[floor_num][roop].disp_pos[1] = y0;
                    offx += (Camera.MAP_SCREEN_TENANT_W + Camera.MAP_SCREEN_TENANT_MA_SIDE);
                    continue;
                }
                //もう描画する場所はない
                else if(chType == 2){
                    break;
                }
            }

            //階数を表示
            if(MyConfig.DEBUG_CMD_TEMP == 1 ){
                g.SetColor( Graphics.GetColorOfRGB( 0, 255, 0 ) );
                // Row 5 shows as 1F and row 6 as 2F. Lower rows show as basement levels: row 4
                // gives val = -(4 - 5 + 1 - 1) = 1, so 地下1F, and row 0 gives 地下5F.
                if( floor_num - OFF_GFLOOR + 1 >= 1 ){
                    g.DrawString( 
                                 "" + ( floor_num - OFF_GFLOOR + 1 ) + "F",
                                 disp_departLB[0] + 10, disp_departLB[1], 64);
                }else{
                    int val = floor_num - OFF_GFLOOR + 1 - 1;
                    val *= -1;
                    g.DrawString( 
                                 "地下" + ( val ) + "F",
                                 disp_departLB[0] + 10, disp_departLB[1], 64);
                }
            }
        }

        /// <summary>
        /// Repeats Draw_floor's slot walk but uses the plain pixel-range test ChDispWidth. For each
        /// existing tenant it prints a nonzero temp_param3 as a percentage; it neither sets
        /// visibility nor stores positions.
        /// </summary>
        public void Draw_debugFloor(Graphics g, int screen_off_y, int floor_num){
            int[] disp_departLB = Camera.ConvertGlobalToCamera(depart_leftBottom, draw_debugFloor_tmp1);
            int[] disp_departRB = Camera.ConvertGlobalToCamera(depart_rightBottom, draw_debugFloor_tmp2);
            disp_departLB[1] -= screen_off_y;
            disp_departRB[1] -= screen_off_y;

            //背景描画始点
            int x0 = disp_departLB[0] - Camera.MAP_SCREEN_ADD_Z_ADD_X;
            // y0 here leaves out the tenant height that Draw_floor subtracts, so the text's y, y0
            // - MAP_SCREEN_TENANT_H + 5, lands 5 pixels below the top of the tenant slot that
            // Draw_floor lays out.
            int y0 = disp_departLB[1] - Camera.MAP_SCREEN_PASSAGE_LEN - 1;

            //駅全体の背景の長さ
            int len = disp_departRB[0] + Camera.MAP_SCREEN_ADD_Z_ADD_X - (disp_departLB[0] - Camera.MAP_SCREEN_ADD_Z_ADD_X); 
            int roop = 0;
            for( int offx = 0 + Camera.MAP_SCREEN_TENANT_MA_SIDE ; roop < HOUSENUMBER_MAX ; roop++){

                if( offx + Camera.MAP_SCREEN_TENANT_W > len ){
                    break;
                }
                int chType = ChDispWidth(x0 + offx, x0 + offx + Camera.MAP_SCREEN_TENANT_W);
                //画面外
                if(chType == 0){
                    offx += (Camera.MAP_SCREEN_TENANT_W + Camera.MAP_SCREEN_TENANT_MA_SIDE);
                    continue;
                }
                //画面内
                else if( chType == 1 ){
                    if(tenant[floor_num][roop].flg_exist){

                        //デバッグ情報 congestionrate
                        Tenant debug_tenant = tenant[floor_num][roop];
                        if(debug_tenant.temp_param3 != 0){
                            // The text is drawn twice, black first and then yellow one pixel to
                            // the left, which gives the yellow text a dark edge.
                            g.SetColor( Graphics.GetColorOfRGB( 0, 0, 0 ) );
                            g.DrawString("" + debug_tenant.temp_param3 + "%",
                                         x0 + offx + 5, y0 - Camera.MAP_SCREEN_TENANT_H + 5);
                            g.SetColor( Graphics.GetColorOfRGB( 255, 255, 0 ) );
                            g.DrawString("" + debug_tenant.temp_param3 + "%",
                                         x0 + offx + 5 - 1, y0 - Camera.MAP_SCREEN_TENANT_H + 5);
                        }
                    }
                    offx += (Camera.MAP_SCREEN_TENANT_W + Camera.MAP_SCREEN_TENANT_MA_SIDE);
                    continue;
                }
                //もう描画する場所はない
                else if(chType == 2){
                    break;
                }
            }
        }

        //floor の高さチェック
        public int ChDispHeight(int screen_off_y){
            int floorH = Get1FloorScreenHeight();
            // Side effect: overwrites the disp_departLB field with the building's bottom-left
            // corner in camera space.
            disp_departLB = Camera.ConvertGlobalToCamera(depart_leftBottom, chDispHeight_tmp);

            //floor の上部のy座標
            int topy = disp_departLB[1] - screen_off_y;
            int topy2 = disp_departLB[1] - screen_off_y - floorH - 240;
            return 1;
        }

        //指定した x の座標がフレーム内になくても画面内に入ってたらtrueにする
        public int ChDispWidth(int left_x, int right_x){
            // Horizontal test only. A span with its right edge at or past x = 0 counts as visible
            // unless its left edge is past x = 240. Examples: (-10, 20) gives 1, (-50, -5) gives
            // 0, (250, 280) gives 2.
            if(left_x < 0){
                if(right_x < 0){
                    return 0;   
                }
                return 1;
            }else{
                if(left_x > 240){
                    return 2;
                }
                return 1;
            }
        }
        /// <summary>
        /// Takes the four values from GetTenantDispData. Overlap with the view gives 1. Otherwise
        /// the result is 2 when the first value lies past VIEW_W and 0 when it does not, so a box
        /// that is off only at the top or bottom also reports 0.
        /// </summary>
        public int ChDispWidth(int[] pos_data){
            bool flg = AppData.ColRect(
                                       pos_data[0],
                                       pos_data[1],
                                       pos_data[2],
                                       pos_data[3],
                                       0, 0,
                                       form.TestForm.VIEW_W, form.TestForm.VIEW_H);
            if(flg){
                return 1;
            }
            if(pos_data[0] > form.TestForm.VIEW_W ){
                return 2;
            }
            return 0;
        }
        public int ChDispWidth2(Tenant tenant, int camera_left_x, int camera_top_y){
            int[] disp_data = GetTenantDispData(tenant, camera_left_x, camera_top_y);
            return 1;
        }

        /// <summary>
        /// Vertical pitch between floors on screen: passage, tenant height and top margin. It is
        /// both the per-floor offset in SetFlgInDisplay and the row step in GetDepartDispPos.
        /// </summary>
        public int Get1FloorScreenHeight(){
            return Camera.MAP_SCREEN_PASSAGE_LEN + Camera.MAP_SCREEN_TENANT_H + Camera.MAP_SCREEN_TENANT_MA_TOP;
        }

        /// <summary>
        /// Adds one block height at a time, starting from y = 0, until the running total exceeds
        /// DEPART_GLOBAL_TOP, so the result is at least 1. Example: block height 10 and top 25 give
        /// totals 10, 20 and 30 and return 3.
        /// </summary>
        public int GetFloorNum(){
            int num = 0;
            float focusY = 0F;
            while(true){
                num ++;
                focusY += Camera.DEPART_GLOBAL_BLOCK_H;
                if(focusY > Camera.DEPART_GLOBAL_TOP){
                    break;
                }
            }
            return num;
        }

        //一番奥の床だけこっちを使う
        public void Draw_ground(Graphics g){
            // Draws one row of ground tiles along the ground line. It returns early when that
            // line, minus the passage length, lies more than SIZE_W pixels below the bottom of the
            // view.
            disp_ground = Camera.ConvertGlobalToCamera(ground_pos, draw_ground_tmp1);
            if(disp_ground[1] - Camera.MAP_SCREEN_PASSAGE_LEN > form.TestForm.VIEW_H + Map.SIZE_W){
                return;
            }
            // Two tile images: tile2 is used for the buildable columns, tile1 for all other
            // columns.
            Image tile1 = apdat_.resCom_.img[9];
            Image tile2 = apdat_.resCom_.img[46];
            int[] sa = GetSetSpaceAddress();

            int[] disp_dpLB = Camera.ConvertGlobalToCamera(depart_leftBottom, draw_ground_tmp2);
            int[] disp_dpRB = Camera.ConvertGlobalToCamera(depart_rightBottom, draw_ground_tmp3);
            
            //背景描画始点
            int x0 = disp_dpLB[0];
            int y0 = disp_dpLB[1] - Camera.MAP_SCREEN_PASSAGE_LEN - Camera.MAP_SCREEN_TENANT_H - 1;

            //駅全体の背景の長さ
            int len = ( disp_dpRB[0] + Camera.MAP_SCREEN_ADD_Z_ADD_X ) - (disp_dpLB[0] - Camera.MAP_SCREEN_ADD_Z_ADD_X); 
            int roop = 0;
            // The walk starts six tile widths left of the building, plus one side margin, and
            // covers at most 46 tiles (30 + 4 + 12). Tiles advance by one tenant width with no
            // margin, unlike the floor slots.
            for( int offx = 0 + Camera.MAP_SCREEN_TENANT_MA_SIDE - Camera.MAP_SCREEN_TENANT_W * 6; roop < 30 + 4 + 12 ; ){

                int chType = 0;
                // A tile is visible when it overlaps 0..VIEW_W. A tile wholly to the left is
                // skipped, and the first tile wholly to the right is still drawn before the walk
                // ends.
                if( x0 + offx + Camera.MAP_SCREEN_TENANT_W >= 0 && x0 + offx <= form.TestForm.VIEW_W ){
                   chType = 1;
                }else if(x0 + offx < 0){
                    chType = 0;
                }else{
                    chType = 2;
                }
                
                //画面外
                if(chType == 0){
                    offx += (Camera.MAP_SCREEN_TENANT_W + 0);
                    roop ++;
                    continue;
                }
                //画面内
                else if( chType == 1 ){
                    // roop counts tiles from the walk's start, so the buildable range is matched
                    // as GetSetSpaceAddress's left..right shifted by 4. With left 6 and right 23,
                    // tiles 10 through 27 get tile2.
                    if( roop >= (sa[2] + 4) && roop <= (sa[3] + 4)){
                        g.DrawImage(tile2, x0 + offx, disp_ground[1] - Camera.MAP_SCREEN_PASSAGE_LEN);
                    }else{
                        g.DrawImage(tile1, x0 + offx, disp_ground[1] - Camera.MAP_SCREEN_PASSAGE_LEN);
                    }
                    offx += (Camera.MAP_SCREEN_TENANT_W + 0);
                    roop ++;
                    continue;
                }
                //もう描画する場所はない
                else if(chType == 2){
                    
                    if( roop >= (sa[2] + 4) && roop <= (sa[3] + 4)){
                        g.DrawImage(tile2, x0 + offx, disp_ground[1] - Camera.MAP_SCREEN_PASSAGE_LEN);
                    }else{
                        g.DrawImage(tile1, x0 + offx, disp_ground[1] - Camera.MAP_SCREEN_PASSAGE_LEN);
                    }
                    offx += (Camera.MAP_SCREEN_TENANT_W + 0);
                    roop ++;
                    break;
                }
            }
        }
        
        //空の壁紙
        public void Draw_weather(Graphics g){
            // Draws nothing once save_.ints[3] + 1 reaches 3. Fever replaces the current weather
            // before the sun and cloud checks, and sun or cloud also draws nothing.
            if(apdat_.save_.ints[3] + 1 >= 3){
                return;
            }
            int now_weather = PlayerData.GetInstance().now_weather;
            if( PlayerData.GetInstance().flg_fever == 1){
                now_weather = PlayerData.WEATHER_FEVER;
            }
            
            if( now_weather == PlayerData.WEATHER_SUN ){
                return;
            }else if( now_weather == PlayerData.WEATHER_CLOUD ){
                return;
            }

            disp_ground = Camera.ConvertGlobalToCamera(ground_pos, draw_weather_tmp);
            Image img = null;
            img = apdat_.resCom_.img[82];
            int imgLen = img.GetWidth();
            int drawCnt = 0;
            for( int test = disp_ground[0] + imgLen ; test <= 0 ; test += imgLen ){
                drawCnt ++; 
            }

            int img_y = 0;
            int speed = 0;

            if( now_weather == PlayerData.WEATHER_RAIN ){
                speed = PlayerData.WEATHER_SPEED_RAIN;
                // % and * bind left to right, so this is ((frame_ % speed) * 2) / speed. That is 0
                // for the first half of each period and 1 for the second: with speed 10, frame 3
                // gives row 0 and frame 7 gives row 32.
                img_y = 32 * ((frame_ % speed * 2) / speed);
            }else if( now_weather == PlayerData.WEATHER_SNOW ){
                speed = PlayerData.WEATHER_SPEED_SNOW;
                img_y = 64 + (32 * ((frame_ % speed * 2) / speed));
            }else if(  now_weather == PlayerData.WEATHER_CLOUD ){
                speed = PlayerData.WEATHER_SPEED_CLOUD;
                img_y = 128 + (32 * ((frame_ % speed * 2) / speed));
            }else if(  now_weather == PlayerData.WEATHER_FEVER ){
                speed = PlayerData.WEATHER_SPEED_CLOUD;
                img_y = 128 + (32 * ((frame_ % speed * 2) / speed));
            }
                             
            // Tiles (240 / imgLen) + 2 copies across from x = 0 at y = 22, passing img_y and a
            // height of 32 as the source band of the sheet.
            for( int dr = 0 ; dr < (240 / imgLen) + 2 ; dr ++ ){
                g.DrawImage(img,0 + (imgLen * dr),22,0,img_y,imgLen,32);
            }
        }

        //空の描画
        public void Draw_sky(Graphics g){
            // Picks the sky image from save_.ints[3] and the current weather, with fever counted
            // as sun. It tiles that image across the width 720 pixels above the ground line and
            // blends it with alpha alp. When save_.ints[3] + 1 is 3 or 4, it first lays the plain
            // weather sky underneath.
            disp_ground = Camera.ConvertGlobalToCamera(ground_pos, draw_sky_tmp);
            int now_weather = PlayerData.GetInstance().now_weather;
            int next_weather = PlayerData.GetInstance().next_weather;
            if( PlayerData.GetInstance().flg_fever == 1){
                now_weather = PlayerData.WEATHER_SUN;
            }
            Image img2 = null;
            if(apdat_.save_.ints[3] + 1 >= 3){
                img2 = apdat_.resCom_.img[122];
            }else if(now_weather == PlayerData.WEATHER_SUN ){
                img2 = apdat_.resCom_.img[26];
            }else{
                img2 = apdat_.resCom_.img[81];
            }
            int imgLen = img2.GetWidth();
            int drawCnt = 0;
            // Counts whole image widths from the ground's x up to 0, so the tiles stay aligned to
            // the ground while starting near the left edge. Ground x -250 and width 100 give
            // drawCnt 2 and a base of -50; x2 starting at -3 then adds three more tiles to the
            // left.
            for( int test = disp_ground[0] + imgLen ; test <= 0 ; test += imgLen ){
                drawCnt ++; 
            }
                             
            //特殊　day4_start
            int alp = 0xff;
            int heightCorrect = 720;
            if(apdat_.save_.ints[3] + 1 == 3){
                // Rises linearly with save_.ints[4]: 0 at 0, 127 at 5400, and 255 at 10800, where
                // it is capped.
                alp = apdat_.save_.ints[4] * 255 / 10800;
                if(alp > 255){
                    alp = 0xff;
                }
                if(now_weather == PlayerData.WEATHER_SUN ){
                    for( int x2 = -3 ; x2 < form.TestForm.VIEW_W / imgLen + 2 ; x2 ++ ){
                        g.DrawImage(apdat_.resCom_.img[26],
                                              disp_ground[0] + imgLen * drawCnt + imgLen * x2 ,
                                              disp_ground[1] - Camera.MAP_SCREEN_PASSAGE_LEN - heightCorrect);
                    }
                }else{
                    for( int x2 = -3 ; x2 < form.TestForm.VIEW_W / imgLen + 2 ; x2 ++ ){
                        g.DrawImage(apdat_.resCom_.img[81],
                                              disp_ground[0] + imgLen * drawCnt + imgLen * x2 ,
                                              disp_ground[1] - Camera.MAP_SCREEN_PASSAGE_LEN - heightCorrect);
                    }
                }
            }
            //特殊　day4_end
            if(apdat_.save_.ints[3] + 1 == 4){
                // Stays 255 until ints[4] reaches 10680, then falls by 255 over the next 120:
                // 10740 gives 255 - 127 = 128, and 10800 gives 0.
                if(apdat_.save_.ints[4] >= 10680){
                    alp = 0xff - ((apdat_.save_.ints[4] - 10680) * 255 / 120);
                }
                if(alp > 255){
                    alp = 0xff;
                }
                // In this case the underlay follows next_weather instead of now_weather.
                if(next_weather == PlayerData.WEATHER_SUN ){
                    for( int x2 = -3 ; x2 < form.TestForm.VIEW_W / imgLen + 2 ; x2 ++ ){
                        g.DrawImage(apdat_.resCom_.img[26],
                                              disp_ground[0] + imgLen * drawCnt + imgLen * x2 ,
                                              disp_ground[1] - Camera.MAP_SCREEN_PASSAGE_LEN - heightCorrect);
                    }
                }else{
                    for( int x2 = -3 ; x2 < form.TestForm.VIEW_W / imgLen + 2 ; x2 ++ ){
                        g.DrawImage(apdat_.resCom_.img[81],
                                              disp_ground[0] + imgLen * drawCnt + imgLen * x2 ,
                                              disp_ground[1] - Camera.MAP_SCREEN_PASSAGE_LEN - heightCorrect);
                    }
                }
            }

            // alp is passed to AppData.Clamp with bounds 0 and 0xff. The chosen sky is then drawn
            // in render mode 1 with alp and its complement, and mode 0 with 0xff, 0 is restored
            // afterwards so later drawing does not use the blend settings.
            alp = AppData.Clamp(alp, 0, 0xff);
            g.SetRenderMode(1, alp, 0xff - alp);
            for( int x2 = -3 ; x2 < form.TestForm.GetGameWidth() / imgLen + 2 ; x2 ++ ){
                g.DrawImage(img2,
                                      disp_ground[0] + imgLen * drawCnt + imgLen * x2 ,
                                      disp_ground[1] - Camera.MAP_SCREEN_PASSAGE_LEN - 720);
            }
            g.SetRenderMode(0, 0xff, 0x00);
            apdat_.frmTest_.SetAllDraw();
        }

        //空の上部を塗りつぶす
        public void Draw_skyHigh(Graphics g){
            // Fills the strip from the top of the view down to the sky image's top edge, 720
            // pixels above the ground line, with the colour of pixel (0, 0) of the matching sky
            // image. Nothing is drawn once that edge is at or above y = 0.
            disp_ground = Camera.ConvertGlobalToCamera(ground_pos, draw_skyHigh_tmp);
            int drawY = disp_ground[1] - Camera.MAP_SCREEN_PASSAGE_LEN - 720;
            if(drawY <= 0){
                return;
            }
            int now_weather = PlayerData.GetInstance().now_weather;
            int next_weather = PlayerData.GetInstance().next_weather;
            if( PlayerData.GetInstance().flg_fever == 1){
                now_weather = PlayerData.WEATHER_SUN;
            }
            Image img2 = null;
            img2 = apdat_.resCom_.img[122];
            Image img = null;
            img = apdat_.resCom_.img[26];
            Image img3 = null;
            img3 = apdat_.resCom_.img[81];
            int alp = 0xff;
            if(apdat_.save_.ints[3] + 1 == 1 || apdat_.save_.ints[3] + 1 == 2){
                if(now_weather == PlayerData.WEATHER_SUN ){
                    g.SetColor(img.GetRGBPixel(0, 0));
                }else{
                    g.SetColor(img3.GetRGBPixel(0, 0));
                }
                g.FillRect(0, 0, TestForm.GetGameWidth(), drawY); 
            }else if(apdat_.save_.ints[3] + 1 == 3){
                if(now_weather == PlayerData.WEATHER_SUN ){
                    g.SetColor(img.GetRGBPixel(0, 0));
                }else{
                    g.SetColor(img3.GetRGBPixel(0, 0));
                }
                g.FillRect(0, 0, TestForm.GetGameWidth(), drawY); 
                alp = apdat_.save_.ints[4] * 255 / 10800;
                if(alp > 255){
                    alp = 0xff;
                }
                g.SetColor(img2.GetRGBPixel(0, 0));
                g.SetRenderMode(1, alp, 0xff - alp);
                g.FillRect(0, 0, TestForm.GetGameWidth(), drawY);
                g.SetRenderMode(0, 0xff, 0x00);
            }else if(apdat_.save_.ints[3] + 1 == 4){
                if(next_weather == PlayerData.WEATHER_SUN ){
                    g.SetColor(img.GetRGBPixel(0, 0));
                }else{
                    g.SetColor(img3.GetRGBPixel(0, 0));
                }
                g.FillRect(0, 0, TestForm.GetGameWidth(), drawY); 
                if(apdat_.save_.ints[4] >= 10680){
                    alp = 0xff - ((apdat_.save_.ints[4] - 10680) * 255 / 120);
                }
                g.SetColor(img2.GetRGBPixel(0, 0));
                g.SetRenderMode(1, alp, 0xff - alp);
                g.FillRect(0, 0,TestForm.GetGameWidth(), drawY);
                g.SetRenderMode(0, 0xff, 0x00);
            }

            if(apdat_.save_.ints[4] >= 10680){
                alp = 0xff - ((apdat_.save_.ints[4] - 10680) * 255 / 120);

                if(alp > 255){
                    alp = 0xff;
                }
                if(alp < 0){
                    alp = 0;
                }
            }
        }

        //部品を配置し直す　全フロア共通
        public void SetDepartParts()
        {
            // Clears every cell's depart_setup and rebuilds it from scratch. The three passes only
            // OR bits in, so the clear is what drops decorations left by cells that were removed.
            // The bits depend on neighbours' flg_exist, so this has to run again after cells are
            // added or removed.
            for (int i = 0; i < 30; i++)
            {
                for (int j = 0; j < FLOOR_MAX; j++)
                {
                    tenant[j][i].depart_setup = 0;
                }
            }
            SetDepartRoofTop();
            SetDepartSideLeft();
            SetDepartSideRight();
        }

        //ルーフトップの設置 - 下のモデルから順に参照
        void SetDepartRoofTop() {
            // Bits set: 0x1 on a cell with nothing above it, and 0x2 and 0x4 on its left and right
            // ends. Row 19 always gets 0x1, and row 4 is skipped. An end bit needs both the side
            // neighbour and the cell diagonally above it to be empty, or the grid edge. Example:
            // cell (10, 6) with (10, 7), (11, 6) and (11, 7) empty but (9, 6) present gets 0x1 |
            // 0x4 = 0x5. The check x + 1 <= SIZE_H keeps x + 1 within 0..29.
            for (int x = 0; x < 30; x++) {
                for (int y = 19; y >= 0; y--) {
                    if (!tenant[y][x].flg_exist) continue;

                    if (y == 19) {
                        tenant[y][x].depart_setup |= 0x1;
                        if (x - 1 >= 0) {
                            if (!tenant[y][x - 1].flg_exist) {
                                tenant[y][x].depart_setup |= 0x2;
                            }
                        } else {
                            tenant[y][x].depart_setup |= 0x2;
                        }
                        if (x + 1 <= Map.SIZE_H) {
                            if (!tenant[y][x + 1].flg_exist) {
                                tenant[y][x].depart_setup |= 0x4;
                            }
                        } else {
                            tenant[y][x].depart_setup |= 0x4;
                        }
                    } else {
                        if (y == 4) continue; //地下一階は除く

                        if (!tenant[y + 1][x].flg_exist) {
                            tenant[y][x].depart_setup |= 0x1;
                            if (x - 1 >= 0) {
                                if ((!tenant[y][x - 1].flg_exist) 
                                    && ((!tenant[y + 1][x - 1].flg_exist))) {
                                    tenant[y][x].depart_setup |= 0x2;
                                }
                            } else {
                                tenant[y][x].depart_setup |= 0x2;
                            }
                            if (x + 1 <= Map.SIZE_H) {
                                if ((!tenant[y][x + 1].flg_exist) 
                                    && (!tenant[y + 1][x + 1].flg_exist)) {
                                    tenant[y][x].depart_setup |= 0x4;
                                }
                            } else {
                                tenant[y][x].depart_setup |= 0x4;
                            }
                        }
                    }
                }
            }
        }

        //左サイド設置 - 左のモデルから順に参照
        void SetDepartSideLeft() {
            // Marks existing cells whose left neighbour is empty or off the grid. Ordinary rows
            // get 0x8. On ground row 5 the bit is 0x20, or 0x80 when the cell two columns to the
            // left exists, that is, across a single-cell gap. Example on row 5: with cells 3 and 5
            // present and 4 empty, cell 5 gets 0x80.
            for (int x = 0; x < 30; x++) {
                for (int y = 0; y < FLOOR_MAX; y++) {
                    if (!tenant[y][x].flg_exist) continue;

                    if (x == 0) {
                        if (y == 5) {
                            tenant[y][x].depart_setup |= 0x20;
                        } else {
                            tenant[y][x].depart_setup |= 0x8;
                        }
                    } else {
                        if (tenant[y][x - 1].flg_exist) continue;

                        if (y == 5) {
                            if (x - 2 >= 0) {
                                if (tenant[y][x - 2].flg_exist) {
                                    tenant[y][x].depart_setup |= 0x80;
                                } else {
                                    tenant[y][x].depart_setup |= 0x20;
                                }
                            } else {
                                tenant[y][x].depart_setup |= 0x20;
                            }
                        } else {
                            tenant[y][x].depart_setup |= 0x8;
                        }
                    }
                }
            }
        }

        //右サイド設置 - 右のモデルから順に参照
        void SetDepartSideRight() {
            // Mirror of SetDepartSideLeft, scanning from column SIZE_H (29) down. Ordinary rows
            // get 0x10, row 5 gets 0x40, or 0x100 across a one-cell gap. In the same example, cell
            // 3 gets 0x100.
            for (int x = Map.SIZE_H; x >= 0; x--) {
                for (int y = 0; y < FLOOR_MAX; y++) {
                    if (!tenant[y][x].flg_exist) continue;

                    if (x == Map.SIZE_H) {
                        if (y == 5) {
                            tenant[y][x].depart_setup |= 0x40;
                        } else {
                            tenant[y][x].depart_setup |= 0x10;
                        }
                    } else {
                        if (tenant[y][x + 1].flg_exist) continue;
                        
                        if (y == 5) {
                            if (x + 2 <= Map.SIZE_H) {
                                if (tenant[y][x + 2].flg_exist) {
                                    tenant[y][x].depart_setup |= 0x100;
                                } else {
                                    tenant[y][x].depart_setup |= 0x40;
                                }
                            } else {
                                tenant[y][x].depart_setup |= 0x40;
                            }
                        } else {
                            tenant[y][x].depart_setup |= 0x10;
                        }
                    }
                }
            }
        }

        public void Update_modelObj(){
            for(int floor = 0 ; floor < FLOOR_MAX ; floor++){
                for(int hno = 0 ; hno < HOUSENUMBER_MAX ; hno++){
                    if(!tenant[floor][hno].flg_exist) continue;
                    tenant[floor][hno].Update();
                }
            }
        }

        /// <summary>
        /// Update does not call this. It ticks only ef_equipBonus on each existing tenant.
        /// </summary>
        public void Update_efEquipBonus(){
            for(int floor = 0 ; floor < FLOOR_MAX ; floor++){
                for(int hno = 0 ; hno < HOUSENUMBER_MAX ; hno++){
                    if(!tenant[floor][hno].flg_exist) continue;
                    tenant[floor][hno].ef_equipBonus.Update();
                }
            }
        }

        //スクリーン座標をアドレスに変換
        public int[] GetAddressFromScreen(float screen_px, float screen_py, int[] var_out){
            // Maps the building's screen spans onto 0..30 columns and 0..20 rows with
            // GameUtil.RateConvert, then truncates to int.
            var_out[0] = (int)GameUtil.RateConvert(screen_px   , Camera.DEPART_SCREEN_LEFT, Camera.DEPART_SCREEN_RIGHT , 0f, 30, true);
            var_out[1] = (int)GameUtil.RateConvert(screen_py, Camera.DEPART_SCREEN_BOTTOM, Camera.DEPART_SCREEN_TOP, 0f, 20, true);
            return var_out;
        }
        /// <summary>
        /// Divides the offset from the building's bottom-left corner by the block size, then clamps
        /// to columns 0..29 and rows 0..19, so a point outside the building snaps to the nearest
        /// edge cell. The +1 on y shifts rows: a point one unit below a block boundary, BOTTOM +
        /// BLOCK_H - 1, already maps to row 1.
        /// </summary>
        public int[] GetAddressFromGlobal(Vector3D pos, int[] var_out){
            float offw = Camera.DEPART_GLOBAL_BLOCK_W;
            float offh = Camera.DEPART_GLOBAL_BLOCK_H;
            var_out[0] = (int)((pos.x - Camera.DEPART_GLOBAL_LEFT)/offw);
            var_out[1] = (int)((pos.y + 1f - Camera.DEPART_GLOBAL_BOTTOM)/offh);

            if(var_out[0] < 0){
                var_out[0] = 0;
            }else if(var_out[0] > Map.SIZE_H){
                var_out[0] = Map.SIZE_H;
            }
            if(var_out[1] < 0){
                var_out[1] = 0;
            }else if(var_out[1] > 19){
                var_out[1] = 19;
            }
            return var_out;
        }

        public int[] GetDpartBaseScreenPos(){
            return Camera.ConvertGlobalToScreen(temp_leftBottom);
        }
        /// <summary>
        /// Screen position of a cell: 32 pixels per column and one floor pitch per row from the
        /// building's bottom-left screen point, then converted to camera space. The result is a
        /// shared buffer that the next call overwrites.
        /// </summary>
        public int[] GetDepartDispPos(int[] address){
            int[] base_pos = GetDpartBaseScreenPos();
            int[] tmp = getDepartDispPos_tmp1;
            tmp[0] = base_pos[0] + 32 * address[0];
            tmp[1] = base_pos[1] + Get1FloorScreenHeight() * address[1];
            int[] tmp2 = Camera.ConvertScreenToCamera(tmp);
            tmp[0] = tmp2[0];
            tmp[1] = tmp2[1];
            return tmp;
        }


        //あるタイルから別のタイルにルートを作る
        public void Build_route(ChipModel buildModel ,int start_x ,int start_y , int end_x , int end_y ){
            
            // Fills a straight line of cells between two addresses. The line runs along start_y
            // when the x distance is at least the y distance, and along start_x otherwise; the
            // other end coordinate is dropped. Example: (3, 5) to (8, 6) builds row 5, columns
            // 3..8. Cells that already exist are left alone.
            bool flg = true;
            if( JMath.Abs( end_x - start_x ) < JMath.Abs( end_y - start_y ) ){
                flg = false;
            }
            // A model with id_ 4 always runs vertically and is built as one block. Every cell gets
            // origin (start_x, start_y) after the swap, a height of end - start + 1, and its own
            // Elevator object. Only cells already holding an elevator-type chip are skipped; other
            // existing cells are overwritten.
            if(buildModel.id_ == 4){
                flg = false;
            }
            
            bool flg_tate = false;
            if(buildModel.id_ == 4){
                flg = false;
                flg_tate = true;
            }
            
            int size_yoko = 1;
            int size_tate = 1;
            if(flg){
                // Endpoints are swapped so the loop always ascends, whichever end came first. In
                // the vertical case the swap also makes start_y the lowest row, which becomes the
                // block origin.
                if(start_x > end_x){
                    int tmp = end_x;
                    end_x = start_x;
                    start_x = tmp;
                }
                for(int x = start_x ; x <= end_x ; x++){
                    if(tenant[start_y][x].flg_exist)continue;
                    tenant[start_y][x].Build(buildModel,x,start_y,1,1);
                }
            }else{
                //縦方向に設置
                if(start_y > end_y){
                    int tmp = end_y;
                    end_y = start_y;
                    start_y = tmp;
                }
                for(int y = start_y ; y <= end_y ; y++){
                    if(flg_tate){
                        size_yoko = 1;
                        size_tate = (end_y - start_y) + 1;
                        if(tenant[y][start_x].flg_exist && tenant[y][start_x].chip_tenant != null &&
                           tenant[y][start_x].chip_tenant.type_ == ChipModel.TYPE_ELEVATOR ){
                            continue;
                        }
                        tenant[y][start_x].Build(buildModel,start_x,start_y,size_yoko,size_tate);
                        tenant[y][start_x].elevator = new Elevator(tenant[y][start_x]);
                    }else{
                        if(tenant[y][start_x].flg_exist) continue;
                        tenant[y][start_x].Build(buildModel,start_x,y,1,1);
                    }
                }
            }
            
            // Recomputes edge decoration for the whole grid, since new cells change their
            // neighbours' bits.
            SetDepartParts();
        }

        /// <summary>
        /// Returns 1 when the cell holds a chip tenant whose id_ is not 0, 3 when removal is
        /// refused (with a message via SetUnderExplain), and 0 when the cell can be removed. An
        /// entrance chip is always refused.
        /// </summary>
        public int GetDestructModeTenant(int address_x ,int address_y){
            if(tenant[address_y][address_x].chip_tenant != null && tenant[address_y][address_x].chip_tenant.id_ != 0){

                if(tenant[address_y][address_x].chip_tenant.type_ == ChipModel.TYPE_ENTRANCE){
                    SetUnderExplain("出入り口は撤去できません");
                    return 3;
                }
                return 1;
            }
            //上に建物があったら消せない
            if(address_y >= 5){
                if(address_y + 1 <= 19){
                    if(tenant[address_y + 1][address_x].flg_exist){
                        SetUnderExplain("上の階があります");
                        return 3;
                    }else if( address_y == 5){
                        return 0;
                    }
                }
            }else{
                if(address_y - 1 >= 0){
                    if(tenant[address_y - 1][address_x].flg_exist){
                        SetUnderExplain("下の階があります");
                        return 3;
                    }else if( address_y == 4){
                        return 0;
                    }
                }
            }
            
            //周りがなくなっても他地面と繋がっているかをチェック
            bool flg2 = ChConnectGround(address_x, address_y);
            if(flg2){
                return 0;
            }
            if( address_y >= 5 ){
                SetUnderExplain("宙に浮く場所ができてしまいます");
            }else{
                SetUnderExplain("孤立する場所ができてしまいます");
            }
            return 3;
        }

        public int GetDestructModeStep(int address_x ,int address_y){
            return 2;
        }

        /// <summary>
        /// Shows reason for the next 25 countdown steps. The first time 領域外です appears, a bit in
        /// flg_eventAct2 is set and a talk form is pushed, so later occurrences only show the text.
        /// </summary>
        public void SetUnderExplain(string reason){
            if(reason.Equals("領域外です") && !kairo.unity.util.BitUtil.Check(p_data.flg_eventAct2, PlayerData.EVENT_ACT2_INIT_SELECT_OUT) ){
                p_data.flg_eventAct2 = kairo.unity.util.BitUtil.On(p_data.flg_eventAct2, PlayerData.EVENT_ACT2_INIT_SELECT_OUT);
                apdat_.frmTest_.Push(SubForm.MakeTalkForm(83,null));
            }
            underExplain_str = reason;
            underExplain_cnt = 25;
        }
        public void ResetUnderExplain(){
            underExplain_str = null;
            underExplain_cnt = 0;
        }
        /// <summary>
        /// Counts down by one per call and returns true once the message is null or spent. Starting
        /// from 25, it returns false 26 times (25 down to 0, leaving -1) and then true. The string
        /// itself is kept; only the counter ends the message.
        /// </summary>
        public bool ChFinishUnderExplain(){
            if(underExplain_str == null){
                return true;
            }
            if(underExplain_cnt < 0){
                return true;
            }
            underExplain_cnt --;
            return false;
        }
        
        //拡張部分を含めたテナントの幅を算出
        public int[] GetTenantDispData(Tenant tenant, int left_x, int top_y){

            // Returns a cell's on-screen box widened by its depart_setup decorations, as [left x,
            // top y, right x, bottom y]. The array is a shared buffer that every call reuses.
            int[] out_pos = getTenantDispData_tmp;
            
            int expansion_left = 0;
            int expantion_top = 0;
            int expantion_right = 0;
            int expantion_bottom = 0;
            int ex = tenant.depart_setup;
            int floor = tenant.floor;
            // Side margins: 0x8 and 0x10 give 12 on floors 5 and up and 3 below; 0x20 and 0x40
            // give 20; 0x80 and 0x100 give 13. Later checks win, so a cell with both 0x8 and 0x20
            // uses 20.
            if( ( ex & 0x8 ) != 0 ){
                if(floor >= 5){
                    expansion_left = 12;
                }else{
                    expansion_left = 3;
                }
            }
            if( ( ex & 0x10 ) != 0 ){
                if(floor >= 5){
                    expantion_right = 12;
                }else{
                    expantion_right = 3;
                }
            }
            if( ( ex & 0x20 ) != 0 ){
                expansion_left = 20;
            }
            if( ( ex & 0x40 ) != 0 ){
                expantion_right = 20;
            }
            //右向き側も
            if( ( ex & 0x80 ) != 0 ){
                expansion_left = 13;
            }
            if( ( ex & 0x100 ) != 0 ){
                expantion_right = 13;
            }
            
            // Bit 0x1 raises the top by 20, and 0x2 or 0x4 widen that side to at least 12. On
            // floor 2, 0x1 | 0x2 | 0x8 moves the left margin from 3 to 12; on floor 7 the same
            // bits leave it at 12.
            if( ( ex & 0x1 ) != 0 ){
                expantion_bottom = 20;
                //右向き側に拡張パーツがある場合
                if( ( ex & 0x2 ) != 0 && expansion_left < 12){
                    expansion_left = 12;
                }
                //左向き側
                if( ( ex & 0x4 ) != 0 && expantion_right < 12){
                    expantion_right = 12;
                }
            }
            
            out_pos[0] = left_x - expansion_left;
            //サイズを考慮
            int max_x = Camera.MAP_SCREEN_TENANT_W * tenant.size_yoko[0];
            if(tenant.size_yoko[0] < tenant.size_yoko[1]){
                max_x = Camera.MAP_SCREEN_TENANT_W * tenant.size_yoko[1];
            }else{
                max_x = Camera.MAP_SCREEN_TENANT_W * tenant.size_yoko[0];
            }
            if(max_x == 0){
                max_x = Camera.MAP_SCREEN_TENANT_W;
            }
            out_pos[2] = left_x + max_x + expantion_right;
            out_pos[1] = top_y - expantion_bottom;
            out_pos[3] = top_y + Camera.MAP_SCREEN_TENANT_H + Camera.MAP_SCREEN_PASSAGE_LEN + expantion_top;
            return out_pos;
        }

        //アドレスから実際の座標を変換　左下のxy座標
        public Vector3D GetGlobalPosFromAdress(int address_x, int address_y, Vector3D var_out){
            // Writes the cell's bottom-left world corner, LEFT + BLOCK_W * x and BOTTOM + BLOCK_H
            // * y, into var_out and returns that same object.
            Vector3D out_pos = var_out;

            out_pos.Set(Camera.DEPART_GLOBAL_LEFT, Camera.DEPART_GLOBAL_BOTTOM ,0F);
            out_pos.Set(out_pos.x + Camera.DEPART_GLOBAL_BLOCK_W * (float)address_x, out_pos.y + Camera.DEPART_GLOBAL_BLOCK_H * (float)address_y ,0F);
            
            return out_pos;
        }

        public void SetGlobalPosFromAddress(int address_x, int address_y, Vector3D set_pos){
            // Same computation as GetGlobalPosFromAdress, without returning the vector.
            set_pos.Set(Camera.DEPART_GLOBAL_LEFT, Camera.DEPART_GLOBAL_BOTTOM ,0F);
            
            set_pos.Set(set_pos.x + Camera.DEPART_GLOBAL_BLOCK_W * (float)address_x, set_pos.y + Camera.DEPART_GLOBAL_BLOCK_H * (float)address_y ,0F);
        }

        public Vector3D GetScreenPosFromAdress(int address_x, int address_y, Vector3D var_out){
            
            // Screen-space version that steps by one tenant width per column and by tenant plus
            // passage height per row. This row step leaves out the top margin that
            // Get1FloorScreenHeight includes.
            Vector3D out_pos = var_out;

            out_pos.Set((float)Camera.DEPART_SCREEN_LEFT,(float)Camera.DEPART_SCREEN_BOTTOM ,0F);

            float x = Camera.MAP_SCREEN_TENANT_W;
            float y = Camera.MAP_SCREEN_TENANT_H + Camera.MAP_SCREEN_PASSAGE_LEN;
            
            out_pos.Set(out_pos.x + x * (float)address_x, out_pos.y + y * (float)address_y ,0F);
            
            return out_pos;
        }

        //エレベーターなどが設置可能かどうか
        public bool ChSetSpace(int address_x, int address_y){
            // The buildable region is a rectangle. Rows run 5..5+now_FNum-1 above ground or
            // 5-now_BFNum..4 below, and columns are centred on STEP_Y. With now_HNNum 18 the
            // columns are 6..23; with 7 they are 12..18, because of integer halving. flg_x holds
            // the row result and flg_y the column result.
            bool flg_x = false;
            bool flg_y = false;
            //y チェック
            if(address_y >= 5){
                if(address_y < (5 + PlayerData.now_FNum )){
                    flg_x = true;
                }
            }else{
                if( address_y >= (5 - PlayerData.now_BFNum )){
                    flg_x = true;
                }
            }
            //x チェック
            if(address_x >= ( STEP_Y - PlayerData.now_HNNum / 2 ) && address_x < (STEP_Y - PlayerData.now_HNNum / 2) + PlayerData.now_HNNum){
                flg_y = true;
            }
            if(flg_x && flg_y){
                return true;
            }
            return false;
        }
        //エレベーターなどが設置可能かどうか　サイズも
        public bool ChSetSpace(ChipModel model, int address_x, int address_y){
            // Because the region is a rectangle, checking the origin, the right end of the width
            // and the top end of the height covers the whole footprint. size_tate_ extends upward
            // from address_y.
            bool flg_xy = false;
            flg_xy = ChSetSpace(address_x, address_y);
            if(!flg_xy){
                return false;
            }

            if(model.size_yoko_ > 1){
                flg_xy = ChSetSpace(address_x + model.size_yoko_ - 1, address_y);
                if(!flg_xy){
                    return false;
                }
            }
            if(model.size_tate_ > 1){
                flg_xy = ChSetSpace(address_x, address_y + model.size_tate_ - 1);
                if(!flg_xy){
                    return false;
                }
            }
            return true;
        }

        public int[] GetSetSpaceAddress()
        {
            // Returns a new array [top row, bottom row, left column, right column] of the
            // buildable region. With now_FNum 12, now_BFNum 4 and now_HNNum 18 it gives [16, 1, 6,
            // 23].
            int[] out_pos = new int[4];
            out_pos[0] = 5 + PlayerData.now_FNum - 1;//top
            out_pos[1] = 5 - PlayerData.now_BFNum;//bottom
            out_pos[2] = STEP_Y - PlayerData.now_HNNum / 2;//left
            out_pos[3] = STEP_Y - PlayerData.now_HNNum / 2 + (PlayerData.now_HNNum - 1);//right
            return out_pos;
        }

        public int GetSetSpaceTenantArea()
        {
            // Rows times columns, both counted inclusively: the example above gives 16 * 18 = 288.
            int[] tenant_po = GetSetSpaceAddress();
            
            int area = (GetDisAddress(tenant_po[0], tenant_po[1]) + 1) * (GetDisAddress(tenant_po[2], tenant_po[3]) + 1);

            return area;
        }

        public void Draw_backRail(Graphics g){
            // Extends rails beyond the building on every floor. One walk goes left, starting one
            // tile left of the bottom-left corner; the other goes right, starting 32 pixels left
            // of the bottom-right corner. Each floor's rail is drawn wherever its tile overlaps
            // the test rectangle.
            int[] railInfo = GetRailInfo();
            
            bool flg;
            int offx = 0;
            
            disp_departLB = Camera.ConvertGlobalToCamera(depart_leftBottom, draw_backRail_tmp1);
            disp_departRB = Camera.ConvertGlobalToCamera(depart_rightBottom, draw_backRail_tmp2);
            
            int x0 = disp_departLB[0] - Camera.MAP_SCREEN_TENANT_W;
            int y0 = disp_departLB[1] - (Camera.MAP_SCREEN_TENANT_H + Camera.MAP_SCREEN_PASSAGE_LEN + 1);
            while(true){
                // The leftward walk stops once a tile lies wholly left of x = -500 or starts past
                // 500. Rows step up by tenant plus passage height per floor.
                if(x0 + offx + Camera.MAP_SCREEN_TENANT_W < -500 || x0 + offx > 500){
                    break;
                }
                for(int floor = 0; floor < Map.FLOOR_MAX; floor++){
                    int _x = x0 + offx;
                    int _y = y0 - (Camera.MAP_SCREEN_TENANT_H + Camera.MAP_SCREEN_PASSAGE_LEN) * floor;
                    
                    flg = AppData.ColRect(_x, _y, Camera.MAP_SCREEN_TENANT_W, Camera.MAP_SCREEN_TENANT_H + Camera.MAP_SCREEN_PASSAGE_LEN,
                                          -250, 0, 1000, 1000);
                    if(flg){
                        VehicleManager.GetInstance().Draw_rail(g, railInfo[floor], _x , _y);
                    }
                    
                }
                offx -= Camera.MAP_SCREEN_TENANT_W;
            }
            
            offx = 0;
            x0 = disp_departRB[0] - 32;
            y0 = disp_departRB[1] - (Camera.MAP_SCREEN_TENANT_H + Camera.MAP_SCREEN_PASSAGE_LEN + 1);
            while(true){
                // The rightward walk stops at the first tile that ends at or left of 0 or starts
                // past 1000.
                if(x0 + offx + Camera.MAP_SCREEN_TENANT_W <= 0 || x0 + offx > 1000){
                    break;
                }
                for(int floor = 0; floor < Map.FLOOR_MAX; floor++){
                    int _x = x0 + offx;
                    int _y = y0 - (Camera.MAP_SCREEN_TENANT_H + Camera.MAP_SCREEN_PASSAGE_LEN) * floor;
                    flg = AppData.ColRect(_x, _y, Camera.MAP_SCREEN_TENANT_W, Camera.MAP_SCREEN_TENANT_H + Camera.MAP_SCREEN_PASSAGE_LEN,
                                          0, 0, 1000, 1000);
                    if(flg){
                        VehicleManager.GetInstance().Draw_rail(g, railInfo[floor], _x , _y);
                    }
                }
                offx += Camera.MAP_SCREEN_TENANT_W;
            }
        }
        /// <summary>
        /// Fresh array of per-floor rail status, indexed by floor.
        /// </summary>
        public int[] GetRailInfo(){
            int[] out_pos = new int[Map.FLOOR_MAX];
            for(int i = 0 ; i < out_pos.Length ; i++){
                out_pos[i] = VehicleManager.GetInstance().GetRailDrawStatus(i);
            }
            return out_pos;
        }


        //アドレスでの距離
        public static int GetDisAddress(int ax1, int ay1, int ax2, int ay2){
            // Manhattan distance: (2, 3) to (5, 1) is 3 + 2 = 5.
            return JMath.Abs(ax1 - ax2) + JMath.Abs(ay1 - ay2);
        }
        public static int GetDisAddress(int ax1, int ax2){
            return JMath.Abs(ax1 - ax2);
        }

        //リスト情報をコピー
        public void Copy_routeData(Vector dst_data, Vector src_data){
            // Appends src's elements to dst in order and keeps dst's existing entries. The int[]
            // objects are shared, not cloned, so a later edit to one shows in both lists.
            for(int i = 0 ; i < src_data.Size() ; i++){
                int[] address = (int[])src_data.ElementAt(i);
                dst_data.AddElement(address);
            }
        }


        //指定した場所を削除した場合に他の場所と繋がれないかどうかを判定
        public static bool ChConnectGround(int destruct_x, int destruct_y){
            // Flood fill from row 5. It resets ch_connectGround on existing cells, starts a fill
            // from each existing ground-row cell not yet reached while treating the destruct cell
            // as empty, and returns true only if every other existing cell was reached. It leaves
            // the ch_connectGround flags overwritten.
            Tenant[][] all_tenant = GetInstance().tenant;
            for( int floor = 0 ; floor < FLOOR_MAX ; floor++ ){
                for( int hno = 0 ; hno < HOUSENUMBER_MAX ; hno++ ){
                    if(!all_tenant[floor][hno].flg_exist) continue;
                    all_tenant[floor][hno].ch_connectGround = false;
                }
            }

            for(int addr_x = 0 ; addr_x < HOUSENUMBER_MAX ; addr_x++){
                
                if(!all_tenant[Map.OFF_GFLOOR][addr_x].flg_exist){
                    continue;
                }
                // Cells already reached by an earlier fill are skipped, so each connected group is
                // filled only once.
                if(all_tenant[Map.OFF_GFLOOR][addr_x].ch_connectGround){
                    continue;
                }
                ChRoopConnectGround(all_tenant, addr_x ,Map.OFF_GFLOOR, destruct_x, destruct_y);
            }

            bool flg = true;
            for( int floor = 0 ; floor < FLOOR_MAX ; floor++ ){
                for( int hno = 0 ; hno < HOUSENUMBER_MAX ; hno++ ){
                    if(!all_tenant[floor][hno].flg_exist) continue;
                    if(floor == destruct_y && hno == destruct_x) continue;
                    if(!all_tenant[floor][hno].ch_connectGround){
                        flg = false;
                    }
                }
            }
            return flg;
        }
        /// <summary>
        /// Breadth-first fill, with list as the queue and cnt as its head. The current cell is
        /// marked, and each of its four neighbours that exists, is unmarked, is not the destruct
        /// cell and is not already in the list is appended. The loop ends when the head reaches the
        /// end of the list. Cells are marked only when taken off the queue, so the linear scan of
        /// the list is what keeps a cell from being queued twice.
        /// </summary>
        private static void ChRoopConnectGround(Tenant[][] all_tenant, int address_x, int address_y, int destruct_x, int destruct_y){
            
            Vector list;
            list = new Vector();
            //調べないといけないstep
            int cnt = 0;
            
            while(true) {
                all_tenant[address_y][address_x].ch_connectGround = true;
                
                //左
                if(address_x - 1 >= 0){
                    if(all_tenant[address_y][address_x - 1].flg_exist){
                        if(all_tenant[address_y][address_x - 1].ch_connectGround == false){
                            if(address_x - 1 != destruct_x || address_y != destruct_y){
                                bool flg = false;
                                for(int i = 0 ; i < list.Size() ; i++){
                                    int[] d = (int[])list.ElementAt(i);
                                    if(address_x - 1 == d[0] && address_y == d[1]){
                                        flg = true;
                                        break;
                                    }
                                }
                                if(!flg){
                                    list.AddElement(new int[]{address_x - 1,address_y});
                                }
                            }
                        }
                    }
                }
                //右
                if(address_x + 1 <= Map.SIZE_H ){
                    if(all_tenant[address_y][address_x + 1].flg_exist){
                        if(all_tenant[address_y][address_x + 1].ch_connectGround == false){
                            if(address_x + 1 != destruct_x || address_y != destruct_y){
                                bool flg = false;
                                for(int i = 0 ; i < list.Size() ; i++){
                                    int[] d = (int[])list.ElementAt(i);
                                    if(address_x + 1 == d[0] && address_y == d[1]){
                                        flg = true;
                                        break;
                                    }
                                }
                                if(!flg){
                                    list.AddElement(new int[]{address_x + 1,address_y});
                                }
                            }
                        }
                    }
                }
                //下
                if(address_y - 1 >= 0 ){
                    if(all_tenant[address_y - 1][address_x].flg_exist){
                        if(all_tenant[address_y - 1][address_x].ch_connectGround == false){
                            if(address_x != destruct_x || address_y - 1 != destruct_y){
                                bool flg = false;
                                for(int i = 0 ; i < list.Size() ; i++){
                                    int[] d = (int[])list.ElementAt(i);
                                    if(address_x == d[0] && address_y - 1 == d[1]){
                                        flg = true;
                                        break;
                                    }
                                }
                                if(!flg){
                                    list.AddElement(new int[]{address_x,address_y - 1});
                                }
                            }
                        }
                    }
                }
                //上
                if(address_y + 1 <= 19 ){
                    if(all_tenant[address_y + 1][address_x].flg_exist){
                        if(all_tenant[address_y + 1][address_x].ch_connectGround == false){
                            if(address_x != destruct_x || address_y + 1 != destruct_y){
                                bool flg = false;
                                for(int i = 0 ; i < list.Size() ; i++){
                                    int[] d = (int[])list.ElementAt(i);
                                    if(address_x == d[0] && address_y + 1 == d[1]){
                                        flg = true;
                                        break;
                                    }
                                }
                                if(!flg){
                                    list.AddElement(new int[]{address_x,address_y + 1});
                                }
                            }
                        }
                    }
                }
                
                // Queue exhausted: every cell reachable from the start has been marked.
                if (list.Size() == cnt) {
                    break;
                }
                
                int[] list_data = (int[])list.ElementAt(cnt);
                address_x = list_data[0];
                address_y = list_data[1];
                cnt++;
                continue;
            }
        }

        //地上階から繋がっているテナントかどうかをチェック
        public void ChMoveGround(){
            // Resets both moving-ground flags on existing cells, then re-walks reachability from
            // column STEP_Y of the ground row through each cell's move_point links. Afterwards
            // ch_movingGround is true on every cell the walk reached.
            Tenant[][] all_tenant = GetInstance().tenant;
            for( int floor = 0 ; floor < FLOOR_MAX ; floor++ ){
                for( int hno = 0 ; hno < HOUSENUMBER_MAX ; hno++ ){
                    if(!all_tenant[floor][hno].flg_exist) {continue;}
                    
                    all_tenant[floor][hno].ch_movingGround_finish = false;
                    tenant[floor][hno].ch_movingGround = false;
                }
            }
            ChRoopMoveGround(all_tenant, STEP_Y, Map.OFF_GFLOOR);
            
        }

        //再帰メソッド
        public void ChRoopMoveGround(Tenant[][] tenant, int address_x, int address_y){

            // On the ground row, the run is the whole buildable span from GetSetSpaceAddress,
            // marked whether or not each cell exists. On other rows it is the unbroken stretch of
            // existing cells around address_x. Each cell in the run is marked, and each move_point
            // edge leading to another row, into an existing and unfinished cell, recurses there,
            // so reach spreads floor by floor along the links.
            int start_x = address_x;
            int end_x = address_x;

            //地上階は設置可能範囲全体
            if( address_y == Map.OFF_GFLOOR ){
                int[] pi = GetSetSpaceAddress();
                start_x = pi[2];
                end_x = pi[3];
            }else{

                //まずは左端を探す
                start_x = address_x;
                while(true){
                    if(start_x - 1 < 0) break;
                    if(!tenant[address_y][start_x - 1].flg_exist) break;
                    start_x --;
                }
                //まずは右端を探す
                while(true){
                    if(end_x + 1 >= 30) break;
                    if(!tenant[address_y][end_x + 1].flg_exist) break;
                    end_x ++;
                }
            }
            
            for(int ax = start_x ; ax <= end_x ; ax ++){
                tenant[address_y][ax].ch_movingGround_finish = true;
                tenant[address_y][ax].ch_movingGround = true;
                if(tenant[address_y][ax].move_point.edges_to.Size() > 0){
                    for(int i = 0 ; i < tenant[address_y][ax].move_point.edges_to.Size() ; i ++ ){
                        MovePoint temp = (MovePoint)tenant[address_y][ax].move_point.edges_to.ElementAt(i);
                        // Same-row edges are ignored because the run already covers the row.
                        // ch_movingGround_finish stops revisits, which bounds the recursion.
                        if(temp.address[1] != address_y && 
                           tenant[temp.address[1]][temp.address[0]].flg_exist && 
                           !tenant[temp.address[1]][temp.address[0]].ch_movingGround_finish){

                            ChRoopMoveGround(tenant, temp.address[0], temp.address[1]);
                        }
                    }
                }
            }
        }

        //デフォルトの突き当たり（入口出口を配置する）
        public void SetInitDepartEntrance(int yoko_num){
            // Builds entrances at columns 14 and 15 when those cells are empty, removes entrance
            // chips from every other ground-row column, then builds entrances at both ends of the
            // buildable span unconditionally. Because removal comes first, after the span changes
            // only 14, 15 and the current ends hold entrances. It finishes by rebuilding move
            // paths, ground reachability and a full redraw.
            int[] pi = GetSetSpaceAddress();
            int addr_x = 14;
            ChipModel tenantModel = null;
            //入口出口モデル探索
            for(int i = 0 ; i < apdat_.chipModels_K_.Length ; i ++){
                tenantModel = apdat_.chipModels_K_[i];
                if(tenantModel.type_ == ChipModel.TYPE_ENTRANCE){
                    break;
                }
            }
            Tenant[][] tt = GetInstance().tenant;
            if(!tt[Map.OFF_GFLOOR][addr_x].flg_exist) {
                tt[Map.OFF_GFLOOR][addr_x].Build(tenantModel,addr_x, Map.OFF_GFLOOR, tenantModel.size_yoko_, tenantModel.size_tate_);
                tt[Map.OFF_GFLOOR][addr_x].entrance = new Entrance(tt[Map.OFF_GFLOOR][addr_x]);
            }
            if(!tt[Map.OFF_GFLOOR][addr_x + 1].flg_exist) {
                tt[Map.OFF_GFLOOR][addr_x + 1].Build(tenantModel,addr_x + 1, Map.OFF_GFLOOR, tenantModel.size_yoko_, tenantModel.size_tate_);
                tt[Map.OFF_GFLOOR][addr_x + 1].entrance = new Entrance(tt[Map.OFF_GFLOOR][addr_x + 1]);
            }
            for(int ax = 0 ; ax < HOUSENUMBER_MAX ; ax ++){
                if(!tt[Map.OFF_GFLOOR][ax].flg_exist){
                    continue;
                }
                if(tt[Map.OFF_GFLOOR][ax].chip_tenant == null){
                    continue;
                }
                if(tt[Map.OFF_GFLOOR][ax].chip_tenant.type_ != ChipModel.TYPE_ENTRANCE){
                    continue;
                }
                if(ax == 14 || ax == Map.STEP_Y){
                    continue;
                }
                tt[Map.OFF_GFLOOR][ax].Destruct(1, ax , Map.OFF_GFLOOR);
            }

            //設置範囲の両端にも出入り口を配置
            tt[Map.OFF_GFLOOR][pi[2]].Build(tenantModel, pi[2], Map.OFF_GFLOOR, tenantModel.size_yoko_, tenantModel.size_tate_);
            tt[Map.OFF_GFLOOR][pi[2]].entrance = new Entrance(tt[Map.OFF_GFLOOR][pi[2]]);
            tt[Map.OFF_GFLOOR][pi[3]].Build(tenantModel, pi[3], Map.OFF_GFLOOR, tenantModel.size_yoko_, tenantModel.size_tate_);
            tt[Map.OFF_GFLOOR][pi[3]].entrance = new Entrance(tt[Map.OFF_GFLOOR][pi[3]]);
            
            TempNode.GetInstance().SetMovePathData();
            GetInstance().ChMoveGround();
            apdat_.frmTest_.SetAllDraw();
        }

        //初期状態の配置
        public void SetInitDepartTenant(){
            // Resets the grid to a starting layout: clears existence, lays floor routes on rows 5,
            // 6 and 7, places four models at fixed cells and two step models, then rebuilds the
            // paths. The clear comes first because Build_route leaves existing cells alone.
            for( int floor = 0 ; floor < FLOOR_MAX ; floor++ ){
                for( int hno = 0 ; hno < HOUSENUMBER_MAX ; hno++ ){
                    tenant[floor][hno].flg_exist = false;
                }
            }

            //ルートを作る
            int[] pi = GetSetSpaceAddress();
            int addr_x = 14;
            ChipModel tenantModel = null;
            // There is no break, so the last TYPE_FLOOR model in the list is used.
            for(int i = 0 ; i < apdat_.chipModels_K_.Length ; i ++ ){
                if( apdat_.chipModels_K_[i].type_ == ChipModel.TYPE_FLOOR ){
                    tenantModel = apdat_.chipModels_K_[i];
                }
            }

            // Row 5 spans the full buildable width, row 6 is inset two columns on each side, and
            // row 7 covers three columns from left + 2. With span 6..23: row 5 is 6..23, row 6 is
            // 8..21, and row 7 is 8..10.
            GetInstance().Build_route(tenantModel, pi[2], Map.OFF_GFLOOR, pi[3], Map.OFF_GFLOOR);
            GetInstance().Build_route(tenantModel, pi[2] + 2, Map.OFF_GFLOOR + 1, pi[3] - 2, Map.OFF_GFLOOR + 1);
            GetInstance().Build_route(tenantModel, pi[2] + 2, Map.OFF_GFLOOR + 2, pi[2] + 2 + 2, Map.OFF_GFLOOR + 2);

            // Model indices paired with origins: model 10 at (13, 5), 9 at (16, 5), 11 at (12, 6)
            // and 14 at (14, 6). Each model fills size_yoko_ by size_tate_ cells from its origin,
            // every cell records the same origin, and each starts with construction_cnt 0.
            int[] initTarget = { 10, 9, 11, 14 };
            int[][] address  = 
            {
                new int[] { addr_x - 1, 5 },
                new int[] { addr_x + 2, 5 },
                new int[] { addr_x - 2, 6 },
                new int[] { addr_x, 6 },
            };
            
            for(int i = 0; i < initTarget.Length; i++)
            {
                tenantModel = apdat_.chipModels_K_[initTarget[i]];
                for(int j = 0; j < tenantModel.size_tate_; j++) {
                    for(int k = 0; k < tenantModel.size_yoko_; k++) {
                        tenant[address[i][1] + j][address[i][0] + k].Build(tenantModel, address[i][0], address[i][1], tenantModel.size_yoko_, tenantModel.size_tate_);
                        tenant[address[i][1] + j][address[i][0] + k].construction_cnt = 0;
                    }
                }
                // Only the origin cell of a tenant-type model gets TenantData, which is registered
                // with PlayerData, with cnt_shutter 0 and flg_business false.
                Tenant t = tenant[address[i][1]][address[i][0]];
                if(tenantModel.type_ == ChipModel.TYPE_TENANT){
                    t.tenantData = new TenantData(t);
                    t.tenantData.Build_initParam();
                    PlayerData.GetInstance().SetTenantData(t.tenantData);
                    PlayerData.GetInstance().SetDapartData();
                    t.cnt_shutter = 0;
                    t.flg_business = false;
                }
            }

            ChipModel stepModel = apdat_.chipModels_K_[1];
            // step_direct on the form is set before each step Build: 0 for the left step at left +
            // 2 and 1 for the right step at right - 2. The same direction goes to
            // TempNode.Build_step.
            apdat_.frmTest_.step_direct = 0;
            tenant[Map.OFF_GFLOOR][pi[2] + 2].Build(stepModel,
                                                    pi[2] + 2, Map.OFF_GFLOOR,
                                                    stepModel.size_yoko_, stepModel.size_tate_);
            apdat_.frmTest_.step_direct = 1;
            tenant[Map.OFF_GFLOOR][pi[3] - 2].Build(stepModel,
                                                    pi[3] - 2, Map.OFF_GFLOOR,
                                                    stepModel.size_yoko_, stepModel.size_tate_);
            TempNode.GetInstance().Build_step(stepModel, pi[2] + 2, Map.OFF_GFLOOR, 0);
            TempNode.GetInstance().Build_step(stepModel, pi[3] - 2, Map.OFF_GFLOOR, 1);
            
            // SetMovePathData runs before ChMoveGround, whose walk reads move_point edges.
            TempNode.GetInstance().SetMovePathData();
            GetInstance().ChMoveGround();
            apdat_.frmTest_.SetAllDraw();
        }

        public void SetDebugDepartTenant(int mode){
            // Debug layout with 18 columns, 4 basement rows and 12 upper rows, which gives rows
            // 1..16 and columns 6..23. It adds entrances and camera limits and floors every row.
            // It then fills cells with model 7 one by one (mode 0) or model 8 every second column
            // (mode 1), skipping ground-row columns 6, 14, 15 and 23, and puts a step at column 7
            // on each row.
            PlayerData power = PlayerData.GetInstance();
            PlayerData.now_HNNum = 18;
            PlayerData.now_BFNum = 4;
            PlayerData.now_FNum = 12;
            
            GetInstance().SetInitDepartEntrance(PlayerData.now_HNNum);
            Camera.GetInstance().SetCameraLimitData();
            //ルートを作る
            int[] pi = GetSetSpaceAddress();
            int addr_x = 14;
            ChipModel tenantModel = null;
            Tenant[][] tt = GetInstance().tenant;
            for(int i = 0 ; i < apdat_.chipModels_K_.Length ; i ++ ){
                if( apdat_.chipModels_K_[i].type_ == ChipModel.TYPE_FLOOR ){
                    tenantModel = apdat_.chipModels_K_[i];
                }
            }
            // Upper rows 5..16 and basement rows 4 down to 1 each get a full-width floor route.
            for(int i = 0 ; i < PlayerData.now_FNum ; i ++){
                GetInstance().Build_route(tenantModel, pi[2], Map.OFF_GFLOOR + i, pi[3], Map.OFF_GFLOOR + i);
            }
            for(int i = 0 ; i < PlayerData.now_BFNum ; i ++){
                GetInstance().Build_route(tenantModel, pi[2], Map.OFF_GFLOOR - 1 - i, pi[3], Map.OFF_GFLOOR - 1 - i);
            }
            if(mode == 0){
                int mtype = 7;
                tenantModel = apdat_.chipModels_K_[mtype];
                // y runs 1..16, which matches the buildable rows for these settings.
                for( int y = 1 ; y <= PlayerData.now_BFNum + PlayerData.now_FNum ; y ++ ){
                    for( int x = pi[2] ; x <= pi[3] ; x ++ ){
                        if(y == Map.OFF_GFLOOR && (x == pi[2] || x == pi[3] || x == addr_x || x == addr_x + 1) ){
                            continue;
                        }
                        tt[y][x].Build(tenantModel,x,y,tenantModel.size_yoko_,tenantModel.size_tate_);
                        tt[y][x].construction_cnt = 0;

                        Tenant t = tt[y][x];
                        if(tenantModel.type_ == ChipModel.TYPE_TENANT){
                            t.tenantData = new TenantData(t);
                            t.tenantData.Build_initParam();
                            PlayerData.GetInstance().SetTenantData(t.tenantData);
                            PlayerData.GetInstance().SetDapartData();
                            t.cnt_shutter = 0;
                            t.flg_business = false;
                        }
                    }   
                }
            }else if(mode == 1){
                int mtype = 8;
                tenantModel = apdat_.chipModels_K_[mtype];
                for( int y = 1 ; y <= PlayerData.now_BFNum + PlayerData.now_FNum ; y ++ ){
                    // Each placement builds size_yoko_ adjacent cells that share the same origin
                    // x.
                    for( int x = pi[2] ; x <= pi[3] ; x += 2 ){
                        if(y == Map.OFF_GFLOOR && (x == pi[2] || x == pi[3] || x == addr_x || x == addr_x + 1) ){
                            continue;
                        }
                        for(int i = 0 ; i < tenantModel.size_yoko_ ; i ++ ){
                            tt[y][x + i].Build(tenantModel,x,y,tenantModel.size_yoko_,tenantModel.size_tate_);
                            tt[y][x + i].construction_cnt = 0;
                        }
                        
                        Tenant t = tt[y][x];
                        if(tenantModel.type_ == ChipModel.TYPE_TENANT){
                            t.tenantData = new TenantData(t);
                            t.tenantData.Build_initParam();
                            PlayerData.GetInstance().SetTenantData(t.tenantData);
                            PlayerData.GetInstance().SetDapartData();
                            t.cnt_shutter = 0;
                            t.flg_business = false;
                        }
                    }   
                }
            }
            
            ChipModel stepModel = apdat_.chipModels_K_[1];
            apdat_.frmTest_.step_direct = 0;

            for(int i = 1 ; i <= PlayerData.now_BFNum + PlayerData.now_FNum ; i ++){
                tt[i][pi[2] + 1].Build(stepModel,
                                       pi[2] + 1, i,
                                       stepModel.size_yoko_, stepModel.size_tate_);

                TempNode.GetInstance().Build_step(stepModel, pi[2] + 1, i, 0);
            }

            TempNode.GetInstance().SetMovePathData();
            GetInstance().ChMoveGround();
            apdat_.frmTest_.SetAllDraw();
        }

        /// <summary>
        /// Two full loops over all 600 cells: Tenant.Serialize for every cell, then Serialize2 for
        /// every cell. Deserialize reads in the same two-pass order.
        /// </summary>
        public void Serialize(OutputStream os){
            for(int floor = 0 ; floor < FLOOR_MAX ; floor++ ){
                for(int hno = 0 ; hno < HOUSENUMBER_MAX ; hno++ ){
                    tenant[floor][hno].Serialize(os);
                }
            }
            for(int floor = 0 ; floor < FLOOR_MAX ; floor++ ){
                for(int hno = 0 ; hno < HOUSENUMBER_MAX ; hno++ ){
                    tenant[floor][hno].Serialize2(os);
                }
            }
        }

        public void Deserialize(InputStream stream){
            int floor;
            int hno;
            for(floor = 0 ; floor < FLOOR_MAX ; floor++ ){
                for(hno = 0 ; hno < HOUSENUMBER_MAX ; hno++ ){
                    Tenant t = tenant[floor][hno];
                    // Pass one: each cell starts with its existence flag, and only existing cells
                    // carry the remaining fields. The read order here therefore has to match what
                    // Tenant.Serialize writes.
                    t.flg_exist = StreamUtil.ReadBoolean(stream);
                    if(t.flg_exist == false){
                        continue;
                    }
                    t.floor = StreamUtil.ReadShort(stream);
                    t.house_number = StreamUtil.ReadShort(stream);
                    t.direct = StreamUtil.ReadShort(stream);
                    int i;
                    for(i = 0 ; i < 2 ; i ++){
                        t.body_x[i] = StreamUtil.ReadShort(stream);
                    }
                    for(i = 0 ; i < 2 ; i ++){
                        t.body_y[i] = StreamUtil.ReadShort(stream);
                    }
                    for(i = 0 ; i < 2 ; i ++){
                        t.size_yoko[i] = StreamUtil.ReadShort(stream);
                    }
                    for(i = 0 ; i < 2 ; i ++){
                        t.size_tate[i] = StreamUtil.ReadShort(stream);
                    }
                    
                    t.construction_cnt = StreamUtil.ReadShort(stream);
                    // depart_setup is read here, but SetDepartParts at the end recomputes it from
                    // the loaded grid.
                    t.depart_setup = StreamUtil.ReadInt(stream);
                    for(i = 0 ; i < 4 ; i ++){
                        t.procession[i] = StreamUtil.ReadShort(stream);
                    }
                    t.ch_connectGround = StreamUtil.ReadBoolean(stream);
                    t.ch_movingGround = StreamUtil.ReadBoolean(stream);
                    t.chip_tenantId = StreamUtil.ReadShort(stream);
                    t.chip_stepId = StreamUtil.ReadShort(stream);
                    t.flg_business = StreamUtil.ReadBoolean(stream);
                    t.cnt_shutter = StreamUtil.ReadShort(stream);
                    t.cnt_shutterFukidashi = StreamUtil.ReadShort(stream);
                }
            }

            // Pass two resolves model ids to chip models and reads each type's extra data in cell
            // order. Elevators get an Elevator plus connection and TempNode setup, entrances get
            // an Entrance, and tenant-type cells get TenantData on their origin cell only.
            for(floor = 0 ; floor < FLOOR_MAX ; floor++ ){
                for(hno = 0 ; hno < HOUSENUMBER_MAX ; hno++ ){
                    Tenant t = tenant[floor][hno];
                    
                    if(t.chip_tenantId != -1){
                        t.chip_tenant = apdat_.chipModels_K_[t.chip_tenantId];
                        if(t.chip_tenant.type_ == ChipModel.TYPE_ELEVATOR){
                            t.elevator = new Elevator(t);
                            t.elevator.Deserialize(stream);
                            apdat_.frmTest_.Proc_connectionElevator(t.chip_tenant,
                                                                    t.house_number, t.floor,
                                                                    t.house_number, t.floor);
                            TempNode.GetInstance().Build_elevator(t.house_number, t.floor);
                        }else if(t.chip_tenant.type_ == ChipModel.TYPE_ENTRANCE){
                            t.entrance = new Entrance(t);
                            t.entrance.Deserialize(stream);
                        }else if(t.chip_tenant.type_ == ChipModel.TYPE_TENANT){
                            // A multi-cell tenant shares one TenantData, held on the cell that
                            // matches body_x[0] and body_y[0].
                            if(t.body_x[0] == t.house_number && t.body_y[0] == t.floor){
                                t.tenantData = new TenantData(t);
                                t.tenantData.Deserialize(stream);
                                PlayerData.GetInstance().SetTenantData(t.tenantData);
                            }
                        }
                    }
                    
                    if(t.chip_stepId != -1){
                        t.chip_step = apdat_.chipModels_K_[t.chip_stepId];
                        // A step is registered with TempNode once, from the cell that matches
                        // body_x[1] and body_y[1].
                        if(t.house_number == t.body_x[1] && t.floor == t.body_y[1]){
                            if(t.chip_step.type_ == ChipModel.TYPE_STEP || t.chip_step.type_ == ChipModel.TYPE_TAISYO){
                                TempNode.GetInstance().Build_step(t.chip_step, t.house_number, t.floor, t.direct);
                            }    
                        }
                    }
                }
            }
            // Derived state comes last, because decoration bits and ground reachability depend on
            // the whole grid being loaded.
            GetInstance().SetDepartParts();
            GetInstance().ChMoveGround();
        }
    }
}
