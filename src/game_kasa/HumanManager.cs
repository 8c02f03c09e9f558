/*
 * Runs a fixed pool of 300 walking people on a grid of floors 0..19 and cells 0..29, where slots
 * 0..3 are clerks and the remaining slots are customers. Each frame Update advances the live
 * people and spawns customers from the apart areas, and every 100 frames it re-sends any clerk
 * whose slot is idle; vehicle arrivals spawn batches through the AppearCustomer methods.
 * SetMoveRoute gives someone a destination: GetGoingTenantNew fills and orders the shared
 * goingTenants_ buffer, then GetMoveRouteDataGo searches the TempNode graph after temporarily
 * linking start and goal points into it. Drawing is either a direct pass or a depth-sorted list
 * that is filled with Insert_customerObj, sorted, then drawn and reset. Serialize and Deserialize
 * must walk the slots in the same order with the same condition.
 */
namespace game_kasa {
  using System;
  
  using console = kairo.unity.util.Log;
  public class HumanManager {
    /// <summary>
    /// Size of the human_k pool; per-slot loops, the draw list capacity and serialization all run
    /// over this many slots.
    /// </summary>
    public const int HUMAN_MAX = 300;
    /// <summary>
    /// First customer slot. Slots below it are clerk slots, matched by index to p_data.clerk_id and
    /// CLERK_MOVE_FLOOR, so customer lookup and counting start here.
    /// </summary>
    public const int OFF_CUSTOMER = 4;
    /// <summary>
    /// SetMoveRoute modes: 0 leaves through the current tenant's entrance toward a first tenant, 1
    /// walks on to another tenant, 2 heads for an entrance, and 3 (vehicle arrival) picks
    /// candidates like 0 but is then given the mode 1 commands.
    /// </summary>
    public const int ROUTE_MODE_GO = 0;
    public const int ROUTE_MODE_HASHIGO = 1;
    public const int ROUTE_MODE_RETURN = 2;
    public const int ROUTE_MODE_FROMTRAIN = 3;
    private const int CP_INDEX = 0;
    private const int CP_DY = 1;
    private const int CP_MAX = 2;
    public main.AppData apdat_;
    public data_kasa.PlayerData p_data;
    /// <summary>
    /// Ordered candidate tenants written by GetTenantTopicOlder or GetTenantDisOlder and read by
    /// SetMoveRoute through GetMoveRouteDataGo. Only the first count entries returned by
    /// GetGoingTenantNew are valid; the array only grows and its tail is nulled.
    /// </summary>
    private data_kasa.Tenant[] goingTenants_;
    /// <summary>
    /// Pool of people, allocated once in the constructor; a slot is live when its flg_exist is 1
    /// and free for reuse otherwise.
    /// </summary>
    public Human_K[] human_k;
    /// <summary>
    /// Lazily created by GetInstance.
    /// </summary>
    public static HumanManager instance;
    /// <summary>
    /// Frame counter that wraps at 1000; Update uses it to run the clerk dispatch every 100 frames.
    /// </summary>
    public int frame_;
    public static int apper_rate;
    public static int[] time_stair1;
    public static int[] time_stair2;
    public static int[] time_escalator;
    public static int[] time_elevator;
    public static int[] night_time_stair1;
    public static int[] night_time_stair2;
    public static int[] night_time_escalator;
    public static int[] night_time_elevator;
    public static int time_useTenantMin;
    public static int time_useTenantMax;
    public static int fukidashi_h;
    public static int fukidashi_time_min;
    public static int fukidashi_time_max;
    public static int fukidashi_wait_min;
    public static int fukidashi_wait_max;
    public static float[] human_vx;
    public static float[] V_ELSE;
    public static float[] V_TENANT_IN;
    public static float[] V_TENANT_OUT;
    public static int[] V_ANIME_TIME;
    public static float[] night_human_vx;
    public static float[] night_V_ELSE;
    public static float[] night_V_TENANT_IN;
    public static float[] night_V_TENANT_OUT;
    public static int[] night_V_ANIME_TIME;
    
    public static int[] eva_moveLine;
    public static int tenantOut_stopTime;
    public static int tenantOut_stopDis;
    public static int debug_appearNonRegularRate;
    public static int debug_getHeartRate;
    public static int FLG_USE_FRONTTENANT;
    /// <summary>
    /// Percent chances, indexed by c_data.regular_info, that Ch_goHashigo lets a person continue to
    /// another tenant.
    /// </summary>
    public static int[] HASHIGO_RATE;
    public static int[] SUM_HASHIGO;
    public static int[] NUM_HASHIGO_CUSTOMER;
    /// <summary>
    /// When 1, SetHashigoRouteFlg also sets flg_move flag 1 on a mode 1 route, as SetReturnRouteFlg
    /// does.
    /// </summary>
    public static int hashigo_route;
    public static int appear_fromGround;
    public static int[] DECIDE_TENANT_F_BONUS;
    public static float[] DECIDE_TENANT_P1;
    public static int[] DECIDE_TENANT_P2;
    public static int[] DECIDE_TENANT_P3;
    public static int DE_R;
    public static int[] DE_SAMPLE;
    public static int[] DE_PARSENT;
    /// <summary>
    /// Percent chance that GetGoingTenantNew sends a person straight to the first tenant that has a
    /// positive sale_point.
    /// </summary>
    public static int DECIDE_SALETENANT_RATE;
    /// <summary>
    /// Caps on how many customers a single train, bus or helicopter arrival can spawn.
    /// </summary>
    public static int MAX_FROM_TRAIN;
    public static int MAX_FROM_BUS;
    public static int MAX_FROM_HELI;
    /// <summary>
    /// Depth-sort list of rows [human_k slot index, dy] with 300 rows; draw_index counts the rows
    /// that are in use.
    /// </summary>
    private int[][] draw_data;
    private int draw_index;
    /// <summary>
    /// Inclusive [first floor, last floor] range per clerk, read with human_k.id when regular_info
    /// is 2; for example id 1 limits that clerk to floors 9..12.
    /// </summary>
    public static readonly int[][] CLERK_MOVE_FLOOR;
    /// <summary>
    /// Vector3D instances, one per arrival method, handed to GetGlobalPosFromAdress each time a
    /// person is placed.
    /// </summary>
    private Vector3D appearCustomer_fromTrain_tmp1;
    private Vector3D appearCustomer_fromBus_tmp1;
    private Vector3D appearCustomer_fromHeli_tmp1;
    /// <summary>
    /// Two-slot scratch row that ChangeParam uses to swap draw_data rows.
    /// </summary>
    private int[] temp;
    /// <summary>
    /// Multipliers for a hobby match, indexed by the hobby's position in c_data.hobby_ (first 5,
    /// second 4, third 3).
    /// </summary>
    private static readonly float[] hobby_rate;
    /// <summary>
    /// Candidate lists reused by GetGoingTenantNew; they are cleared at the start of each call
    /// instead of being reallocated.
    /// </summary>
    internal java.util.Vector target_v;
    internal java.util.Vector sale_v;
    public int human_offset;
    public HumanManager() {
      this.apdat_ = null;
      this.p_data = null;
      // Starts empty and is enlarged on demand by the tenant ordering methods.
      this.goingTenants_ = new data_kasa.Tenant[0];
      this.human_k = null;
      this.frame_ = 0;
      this.draw_data = java.util.JTool.MakeArray<int[][]>(new int[]{300, 2});
      this.draw_index = 0;
      this.appearCustomer_fromTrain_tmp1 = new Vector3D();
      this.appearCustomer_fromBus_tmp1 = new Vector3D();
      this.appearCustomer_fromHeli_tmp1 = new Vector3D();
      this.temp = new int[2];
      this.target_v = new java.util.Vector();
      this.sale_v = new java.util.Vector();
      // Each slot is created up front with its own index, so slots are reused afterwards and never
      // reallocated.
      this.human_k = new Human_K[HUMAN_MAX];
      for (int i = 0; i < this.human_k.Length; ++i) {
        this.human_k[i] = new Human_K(i);
      }
      // The AppData and PlayerData singletons are cached here and used by later calls.
      this.apdat_ = main.AppData.GetInstance();
      this.p_data = data_kasa.PlayerData.GetInstance();
    }
    
    static HumanManager() {
      HumanManager.instance = null;
      HumanManager.apper_rate = 10;
      HumanManager.time_stair1 = new int[]{25, 20, 25};
      HumanManager.time_stair2 = new int[]{25, 20, 25};
      HumanManager.time_escalator = new int[]{15, 15, 15};
      HumanManager.time_elevator = new int[]{5, 5, 5};
      HumanManager.night_time_stair1 = new int[]{10, 10, 10};
      HumanManager.night_time_stair2 = new int[]{10, 10, 10};
      HumanManager.night_time_escalator = new int[]{8, 8, 8};
      HumanManager.night_time_elevator = new int[]{2, 2, 2};
      HumanManager.time_useTenantMin = 80;
      HumanManager.time_useTenantMax = 10;
      HumanManager.fukidashi_h = 6;
      HumanManager.fukidashi_time_min = 16;
      HumanManager.fukidashi_time_max = 20;
      HumanManager.fukidashi_wait_min = 5;
      HumanManager.fukidashi_wait_max = 7;
      HumanManager.human_vx = new float[]{16, 22, 10};
      HumanManager.V_ELSE = new float[]{10, 15, 8};
      HumanManager.V_TENANT_IN = new float[]{11, 15, 8};
      HumanManager.V_TENANT_OUT = new float[]{3.5f, 3.5f, 3.5f};
      HumanManager.V_ANIME_TIME = new int[]{6, 4, 6};
      HumanManager.night_human_vx = new float[]{45, 45, 45};
      HumanManager.night_V_ELSE = new float[]{40, 40, 40};
      HumanManager.night_V_TENANT_IN = new float[]{40, 40, 40};
      HumanManager.night_V_TENANT_OUT = new float[]{10, 10, 10};
      HumanManager.night_V_ANIME_TIME = new int[]{6, 4, 6};
      HumanManager.eva_moveLine = new int[]{15, 50, 33};
      HumanManager.tenantOut_stopTime = 5;
      HumanManager.tenantOut_stopDis = 35;
      HumanManager.debug_appearNonRegularRate = 50;
      HumanManager.debug_getHeartRate = 50;
      HumanManager.FLG_USE_FRONTTENANT = 1;
      // Cumulative-looking thresholds compared against a 0..99 style draw in Ch_goHashigo:
      // regular_info 0 gives 75, 1 gives 95, 2 gives 100.
      HumanManager.HASHIGO_RATE = new int[]{75, 95, 100};
      HumanManager.SUM_HASHIGO = new int[3];
      HumanManager.NUM_HASHIGO_CUSTOMER = new int[3];
      HumanManager.hashigo_route = 0;
      HumanManager.appear_fromGround = 1;
      HumanManager.DECIDE_TENANT_F_BONUS = new int[3];
      HumanManager.DECIDE_TENANT_P1 = new float[3];
      HumanManager.DECIDE_TENANT_P2 = new int[]{1, 1, 1};
      HumanManager.DECIDE_TENANT_P3 = new int[3];
      HumanManager.DE_R = 0;
      HumanManager.DE_SAMPLE = new int[]{10, 30, 70};
      HumanManager.DE_PARSENT = new int[3];
      HumanManager.DECIDE_SALETENANT_RATE = 40;
      HumanManager.MAX_FROM_TRAIN = 10;
      HumanManager.MAX_FROM_BUS = 5;
      HumanManager.MAX_FROM_HELI = 15;
      // Rows are in clerk slot order 0..3, with each row holding an inclusive floor range.
      HumanManager.CLERK_MOVE_FLOOR = new int[4][]{new int[]{13, 16}, new int[]{9, 12}, new int[]{5, 8}, new int[]{2, 4}};
      // Read only for m 0..2 of the hobby loop in GetTenantTopicOlder.
      HumanManager.hobby_rate = new float[]{5, 4, 3};
    }
    
    /// <summary>
    /// Lazy singleton; the first call builds the whole 300-slot pool.
    /// </summary>
    public static HumanManager GetInstance() {
      if (HumanManager.instance == null) {
        HumanManager.instance = new HumanManager();
      }
      return HumanManager.instance;
    }
    
    /// <summary>
    /// 定期処理
    /// </summary>
    public void Update() {
      // Because 1000 is a multiple of 100, the modulo-100 check below fires once every 100 calls
      // even across the wrap.
      this.frame_ = (this.frame_ + 1) % 1000;
      // Only live slots are advanced, and that includes clerk slots 0..3.
      for (int i = 0; i < HumanManager.HUMAN_MAX; ++i) {
        if (this.human_k[i].flg_exist == 1) {
          this.human_k[i].Update();
        }
      }
      Human_K human_K_ = default(Human_K);
      // New customers spawn only while ChReturnHour_entrance() is false; people already walking
      // keep moving either way.
      if (!data_kasa.PlayerData.GetInstance().ChReturnHour_entrance()) {
        if (data_kasa.PlayerData.GetInstance().flg_fever == 1) {
          // In fever mode each apart area except the one with id_ 1 produces through
          // Proc_appearCntFeverVer; otherwise every area uses Proc_appearCnt. A null result just
          // means nobody appears this frame.
          for (int i = 0; i < this.apdat_.apart_area.Length; ++i) {
            if (this.apdat_.apart_area[i].id_ == 1) {} else {
              human_K_ = this.apdat_.apart_area[i].Proc_appearCntFeverVer();
              this.Customer_comeDepart(human_K_);
            }
          }
        } else {
          for (int i = 0; i < this.apdat_.apart_area.Length; ++i) {
            data_kasa.ApartArea apartArea = this.apdat_.apart_area[i];
            human_K_ = apartArea.Proc_appearCnt();
            this.Customer_comeDepart(human_K_);
          }
        }
      }
      // The clerk dispatch below runs only on frames that are multiples of 100.
      if ((this.frame_ % 100) != 0) {
        return;
      }
      // A clerk slot is re-dispatched when a clerk is assigned (clerk_id not -1) and the slot is
      // idle. If SetMoveRoute fails the slot stays idle and is retried 100 frames later.
      for (int i = 0; i < 4; ++i) {
        if (this.p_data.clerk_id[i] == -1) {} else {
          if (this.human_k[i].flg_exist == 0) {
            this.human_k[i].SetBaseData();
            bool flag = this.SetMoveRoute(this.human_k[i], 0);
            if (!flag) {} else {
              // The door opened is the one at the person's current cell, the place they leave
              // from.
              data_kasa.Tenant tenant = Map.GetInstance().tenant[this.human_k[i].address[1]][this.human_k[i].address[0]];
              tenant.entrance.OpenCommand();
              this.human_k[i].flg_exist = 1;
            }
          }
        }
      }
    }
    
    /// <summary>
    /// Gives a freshly produced customer a mode 0 route. Only when a route is found is the person
    /// made live and counted, so a failed search leaves the slot free with no counters changed.
    /// </summary>
    private void Customer_comeDepart(Human_K h) {
      if (h == null) {
        return;
      }
      bool flag = this.SetMoveRoute(h, 0);
      if (flag) {
        data_kasa.Tenant tenant = Map.GetInstance().tenant[h.address[1]][h.address[0]];
        tenant.entrance.OpenCommand();
        h.flg_exist = 1;
        // Visit counters are updated per person and per player (year, all-time, and the month
        // bucket picked by save_.ints[2]).
        h.c_data.num_comeDepart++;
        h.c_data.flg_inDepart = true;
        h.clerk_id = -1;
        data_kasa.PlayerData playerData = data_kasa.PlayerData.GetInstance();
        playerData.numCustomer_year++;
        playerData.CntCustomerAllTime();
        playerData.depart_month_numCostomer[this.apdat_.save_.ints[2]]++;
        // During fever each non-clerk arrival (regular_info not 2) also earns one heart, recorded
        // both on the player and on the person.
        if (((data_kasa.PlayerData.GetInstance().flg_fever == 1) && (h.c_data.regular_info != 2) )) {
          playerData.AddHeart(1);
          h.Regist_getHeartPoint(1);
        }
      }
    }
    
    /// <summary>
    /// 描画
    /// </summary>
    public void Draw(kairo.unity.ui.Graphics g) {
      // Draws live people in slot order without depth sorting; Draw_zSortObj is the sorted path.
      for (int i = 0; i < HumanManager.HUMAN_MAX; ++i) {
        if (this.human_k[i].flg_exist == 1) {
          this.human_k[i].Draw_chInsert(g);
        }
      }
    }
    
    public void Draw_debug(kairo.unity.ui.Graphics g) {
      for (int i = 0; i < HumanManager.HUMAN_MAX; ++i) {
        if (this.human_k[i].flg_exist == 1) {
          this.human_k[i].Draw_debug(g);
        }
      }
    }
    
    /// <summary>
    /// Marks a route as a return: flg_move flag 1 on, flag 2 off.
    /// </summary>
    public void SetReturnRouteFlg(Human_K human_k) {
      human_k.flg_move = kairo.unity.util.BitUtil.On(human_k.flg_move, 1);
      human_k.flg_move = kairo.unity.util.BitUtil.Off(human_k.flg_move, 2);
    }
    
    /// <summary>
    /// Marks a route as a walk to another tenant: flag 2 always on, and flag 1 as well only when
    /// hashigo_route is 1.
    /// </summary>
    public void SetHashigoRouteFlg(Human_K human_k) {
      if ((HumanManager.hashigo_route == 1)) {
        human_k.flg_move = kairo.unity.util.BitUtil.On(human_k.flg_move, 1);
      }
      human_k.flg_move = kairo.unity.util.BitUtil.On(human_k.flg_move, 2);
    }
    
    /// <summary>
    /// 移動ポイント集合を取得する
    /// </summary>
    public java.util.Vector GetMovePoint(int address_x, int address_y) {
      // Only x is clamped into 0..29; address_y is used as given and must be a valid floor row.
      if ((address_x > 29)) {
        address_x = 29;
      } else if ((address_x < 0)) {
        address_x = 0;
      }
      java.util.Vector v = new java.util.Vector();
      data_kasa.Tenant[][] tenant = Map.GetInstance().tenant;
      int num = 0;
      int num2 = 0;
      // Starting at the clamped x, each loop steps by DIRECT[2][0] or DIRECT[3][0] while the next
      // cell exists, so num and num2 bound the unbroken run of existing cells that holds the
      // start.
      int num3 = address_x;
      num = num3;
      while ((true)) {
        num3 += GameUtil.DIRECT[2][0];
        if (((num3 < 0) || (num3 > 29) )) {
          break;
        }
        if (!tenant[address_y][num3].flg_exist) {
          break;
        }
        num = num3;
      }
      num3 = address_x;
      num2 = num3;
      while ((true)) {
        num3 += GameUtil.DIRECT[3][0];
        if (((num3 < 0) || (num3 > 29) )) {
          break;
        }
        if (!tenant[address_y][num3].flg_exist) {
          break;
        }
        num2 = num3;
      }
      // On floor 5 the run found above is replaced by columns 2 and 3 of GetSetSpaceAddress().
      if ((address_y == 5)) {
        int[] setSpaceAddress = Map.GetInstance().GetSetSpaceAddress();
        num = setSpaceAddress[2];
        num2 = setSpaceAddress[3];
      }
      // Only move points with a nonzero flg_connect in the range num..num2 are returned. An empty
      // result tells the route builders that this cell has no link into the graph.
      for (int i = num; i <= num2; ++i) {
        if ((tenant[address_y][i].move_point.flg_connect != 0)) {
          v.AddElement(tenant[address_y][i].move_point);
        }
      }
      return v;
    }
    
    /// <summary>
    /// 上下移動できるかどうかに関わらずオブジェクトを取得する
    /// </summary>
    public Human_K GetHumanObj() {
      // Returns the first idle customer slot from OFF_CUSTOMER up, or null when all 296 customer
      // slots are live; clerk slots are never handed out.
      int start = HumanManager.OFF_CUSTOMER;
      for (int i = start; i < HumanManager.HUMAN_MAX; ++i) {
        if (this.human_k[i].flg_exist == 1) {
          continue;
        }
        return this.human_k[i];
      }
      return null;
    }
    
    
    /// <summary>
    /// route_data entries are [x, floor], so the floor indexes the outer array.
    /// </summary>
    public MovePoint GetNode(int[] route_data) {
      return Map.GetInstance().tenant[route_data[1]][route_data[0]].move_point;
    }
    
    /// <summary>
    /// Counts live customers only; clerk slots 0..3 are excluded.
    /// </summary>
    public int GetActiveHumanNum() {
      int num = 0;
      for (int index = HumanManager.OFF_CUSTOMER; index < HumanManager.HUMAN_MAX; ++index) {
        if (this.human_k[index].flg_exist == 1) {
          ++num;
        }
      }
      return num;
    }
    
    /// <summary>
    /// Chooses a destination and queues movement commands for the person, returning false when no
    /// candidate or no route exists. Mode 1 can fall back to mode 2 through recursion; mode 3 is
    /// searched like 0 and then handled as 1.
    /// </summary>
    public bool SetMoveRoute(Human_K human_k, int route_mode) {
      // A non-clerk asked to continue first rolls Ch_goHashigo; when the roll fails the person is
      // sent home through mode 2 instead.
      if ((HumanManager.ROUTE_MODE_HASHIGO == route_mode)) {
        if ((human_k.c_data.regular_info != 2)) {
          bool flag = this.Ch_goHashigo(human_k);
          if (!flag) {
            return this.SetMoveRoute(human_k, 2);
          }
        }
      }
      if (route_mode == 0) {
        int goingTenantNew = this.GetGoingTenantNew(route_mode, human_k);
        if (goingTenantNew == 0) {
          return false;
        }
        human_k.route_data = this.GetMoveRouteDataGo(human_k.address[0], human_k.address[1], this.goingTenants_, goingTenantNew, human_k);
      } else if ((route_mode == 1)) {
        int num = this.GetGoingTenantNew(route_mode, human_k);
        if (num == 0) {
          if ((human_k.c_data.regular_info == 2)) {
            return false;
          }
          return this.SetMoveRoute(human_k, 2);
        }
        human_k.route_data = this.GetMoveRouteDataGo(human_k.address[0], human_k.address[1], this.goingTenants_, num, human_k);
      } else if ((route_mode == 2)) {
        int goingTenantNew = this.GetGoingTenantNew(route_mode, human_k);
        if (goingTenantNew == 0) {
          return false;
        }
        human_k.route_data = this.GetMoveRouteDataGo(human_k.address[0], human_k.address[1], this.goingTenants_, goingTenantNew, human_k);
      } else if ((route_mode == 3)) {
        int num2 = this.GetGoingTenantNew(route_mode, human_k);
        if (num2 == 0) {
          return false;
        }
        human_k.route_data = this.GetMoveRouteDataGo(human_k.address[0], human_k.address[1], this.goingTenants_, num2, human_k);
        // From here on mode 3 gets the mode 1 commands: no entrance-out command, drive route, and
        // hashigo flags.
        route_mode = 1;
      }
      // GetMoveRouteDataGo returns null when no candidate in goingTenants_ is reachable.
      if ((human_k.route_data == null)) {
        return false;
      }
      // Only mode 0 begins with leaving through the current entrance. Every mode takes route
      // element 0 as the goal cell.
      if ((route_mode == 0)) {
        human_k.AddCommandEntranceOut(human_k.address[0], human_k.address[1], 1000);
        human_k.AddCommandDriveRoute(human_k.address[0], human_k.address[1], 1000);
        int[] array = (int[])human_k.route_data.ElementAt(0);
        human_k.goal_address[0] = array[0];
        human_k.goal_address[1] = array[1];
      } else if ((route_mode == 1)) {
        human_k.AddCommandDriveRoute(human_k.address[0], human_k.address[1], 1000);
        int[] array2 = (int[])human_k.route_data.ElementAt(0);
        human_k.goal_address[0] = array2[0];
        human_k.goal_address[1] = array2[1];
        this.SetHashigoRouteFlg(human_k);
      } else if ((route_mode == 2)) {
        human_k.AddCommandDriveRoute(human_k.address[0], human_k.address[1], 1000);
        int[] array3 = (int[])human_k.route_data.ElementAt(0);
        human_k.goal_address[0] = array3[0];
        human_k.goal_address[1] = array3[1];
        // A return also queues entering the goal entrance, given priority through
        // AddCommandEntranceInPri, before the flags are set.
        human_k.AddCommandEntranceInPri(array3[0], array3[1], 1000);
        this.SetReturnRouteFlg(human_k);
      }
      human_k.goal_tenantId = Map.GetInstance().tenant[human_k.goal_address[1]][human_k.goal_address[0]].chip_tenant.id_;
      // flg_tuseHNum holds a bit per house number visited on the current floor, so it is cleared
      // when the goal lies on another floor.
      if ((human_k.goal_address[1] != human_k.address[1])) {
        human_k.flg_tuseHNum = 0;
      }
      // The bit is taken from the goal tenant's head cell (body_x[0], body_y[0]); for example a
      // head cell with house_number 7 sets bit 128.
      data_kasa.Tenant tenant = Map.GetInstance().tenant[human_k.goal_address[1]][human_k.goal_address[0]];
      data_kasa.Tenant tenant2 = Map.GetInstance().tenant[tenant.body_y[0]][tenant.body_x[0]];
      human_k.flg_tuseHNum = kairo.unity.util.BitUtil.On(human_k.flg_tuseHNum, 1 << tenant2.house_number);
      return true;
    }
    
    
    /// <summary>
    /// Picks a floor between 5 and now_floor, or -1. With d = now_floor - 5: floor 5 always gives
    /// -1; otherwise a draw of Random(|d| + 1) equal to 0 gives -1, and a larger draw r gives an
    /// offset r - 1 from floor 5 toward now_floor.
    /// </summary>
    public int GetHashigoFloor(int now_floor) {
      int num = -1;
      int num2 = now_floor - 5;
      if ((num2 == 0)) {
        num = -1;
      } else if ((num2 > 0)) {
        num = GameUtil.Random(num2 + 1) - 1;
      } else {
        num = GameUtil.Random(-num2 + 1) - 1;
      }
      if ((num == -1)) {
        return -1;
      }
      // Example: now_floor 3 gives d -2; a draw of 2 gives num 1, which is negated to -1 and then
      // becomes floor 4.
      if ((now_floor < 5)) {
        num *= -1;
      }
      num += 5;
      return num;
    }
    
    /// <summary>
    /// Only reserves a free customer slot; the caller must set the slot up and mark it live.
    /// </summary>
    public Human_K GenerateCustomer() {
      Human_K humanObj = this.GetHumanObj();
      if ((humanObj == null)) {
        return null;
      }
      return humanObj;
    }
    
    
    /// <summary>
    /// Finds a walking route from the start cell to the first reachable tenant in going_tenant
    /// order. Temporary MovePoints for the start and the goal are linked into the shared graph.
    /// Their edges are added to the permanent floor points and are removed again before it returns,
    /// found or not, or later searches would see stale edges.
    /// </summary>
    public java.util.Vector GetMoveRouteDataGo(int startPoint_address_x, int startPoint_address_y, data_kasa.Tenant[] going_tenant, int tenantNum, Human_K human_k) {
      MovePoint startPoint = null;
      java.util.Vector node = TempNode.GetInstance().node;
      java.util.Vector startFloorPoints = null;
      startFloorPoints = this.GetMovePoint(startPoint_address_x, startPoint_address_y);
      // When the start has no floor move points, only candidates on the start's own floor can be
      // tried, each joined straight to the start. Both points are new objects, so no permanent
      // edges need removing on this path.
      if (startFloorPoints.Size() == 0) {
        startPoint = new MovePoint(startPoint_address_x, startPoint_address_y);
        for (int i = 0; i < tenantNum; ++i) {
          data_kasa.Tenant tenant = going_tenant[i];
          if (tenant.floor != startPoint_address_y) {
            continue;
          }
          MovePoint tenantPoint = new MovePoint(tenant.house_number, tenant.floor);
          tenantPoint.edges_to.AddElement(startPoint);
          tenantPoint.edges_cost.AddElement(new java.lang.JInteger(Map.GetDisAddress(tenantPoint.address[0], startPoint.address[0])));
          startPoint.edges_to.AddElement(tenantPoint);
          startPoint.edges_cost.AddElement(new java.lang.JInteger(Map.GetDisAddress(tenantPoint.address[0], startPoint.address[0])));
          // Both temporary points are in TempNode's node list only for the length of a single
          // search.
          node.AddElement(startPoint);
          node.AddElement(tenantPoint);
          java.util.Vector routeData = TempNode.GetInstance().GetRouteData(startPoint, tenantPoint);
          node.RemoveElement(startPoint);
          node.RemoveElement(tenantPoint);
          // hashigo_useCommonFlor counts successive routes that stay on the person's current floor
          // and resets to 0 when a route changes floors.
          if (routeData != null) {
            if ((human_k.address[1] == tenant.floor)) {
              human_k.hashigo_useCommonFlor++;
            } else {
              human_k.hashigo_useCommonFlor = 0;
            }
            return routeData;
          }
        }
        return null;
      }
      startPoint = new MovePoint(startPoint_address_x, startPoint_address_y);
      // Two-way edges, with cost from GetDisAddress, join the start to each of its floor points;
      // these are the permanent-side edges that every exit path must remove.
      for (int j = 0; j < startFloorPoints.Size(); ++j) {
        MovePoint startFloorPoint = (MovePoint)startFloorPoints.ElementAt(j);
        startPoint.edges_to.AddElement(startFloorPoint);
        startPoint.edges_cost.AddElement(new java.lang.JInteger(Map.GetDisAddress(startPoint.address[0], startFloorPoint.address[0])));
        startFloorPoint.edges_to.AddElement(startPoint);
        startFloorPoint.edges_cost.AddElement(new java.lang.JInteger(Map.GetDisAddress(startPoint.address[0], startFloorPoint.address[0])));
      }
      MovePoint floorPoint = null;
      for (int k = 0; k < tenantNum; ++k) {
        data_kasa.Tenant tenant2 = going_tenant[k];
        // A candidate on the same floor reachable over unbroken cells (see ChConnectRoad) is
        // joined straight to the start instead of through its floor points.
        if (this.ChConnectRoad(startPoint_address_x, startPoint_address_y, tenant2.house_number, tenant2.floor)) {
          MovePoint tenantPoint = new MovePoint(tenant2.house_number, tenant2.floor);
          tenantPoint.edges_to.AddElement(startPoint);
          tenantPoint.edges_cost.AddElement(new java.lang.JInteger(Map.GetDisAddress(tenantPoint.address[0], startPoint.address[0])));
          startPoint.edges_to.AddElement(tenantPoint);
          startPoint.edges_cost.AddElement(new java.lang.JInteger(Map.GetDisAddress(tenantPoint.address[0], startPoint.address[0])));
          node.AddElement(startPoint);
          node.AddElement(tenantPoint);
          java.util.Vector routeData2 = TempNode.GetInstance().GetRouteData(startPoint, tenantPoint);
          node.RemoveElement(startPoint);
          node.RemoveElement(tenantPoint);
          if (routeData2 != null) {
            // On success the permanent start edges are cleared before returning; on failure they
            // stay for the next candidate.
            RemoveEdgesTo(startFloorPoints, startPoint);
            if ((human_k.address[1] == tenant2.floor)) {
              human_k.hashigo_useCommonFlor++;
            } else {
              human_k.hashigo_useCommonFlor = 0;
            }
            return routeData2;
          }
        } else {
          // Candidates whose cell has no floor move points cannot be reached through the graph and
          // are skipped.
          java.util.Vector goalFloorPoints = this.GetMovePoint(tenant2.house_number, tenant2.floor);
          if (goalFloorPoints.Size() == 0) {
            continue;
          }
          MovePoint goalPoint = new MovePoint(tenant2.house_number, tenant2.floor);
          for (int m = 0; m < goalFloorPoints.Size(); ++m) {
            floorPoint = (MovePoint)goalFloorPoints.ElementAt(m);
            goalPoint.edges_to.AddElement(floorPoint);
            goalPoint.edges_cost.AddElement(new java.lang.JInteger(Map.GetDisAddress(goalPoint.address[0], floorPoint.address[0])));
            floorPoint.edges_to.AddElement(goalPoint);
            floorPoint.edges_cost.AddElement(new java.lang.JInteger(Map.GetDisAddress(goalPoint.address[0], floorPoint.address[0])));
          }
          node.AddElement(startPoint);
          node.AddElement(goalPoint);
          java.util.Vector routeData3 = TempNode.GetInstance().GetRouteData(startPoint, goalPoint);
          // Start edges are kept until success or the end of the loop, while goal edges are
          // cleared after every try, so each candidate adds and removes only its own edges.
          if (routeData3 != null) {
            RemoveEdgesTo(startFloorPoints, startPoint);
          }
          RemoveEdgesTo(goalFloorPoints, goalPoint);
          node.RemoveElement(startPoint);
          node.RemoveElement(goalPoint);
          if (routeData3 != null) {
            if ((human_k.address[1] == tenant2.floor)) {
              human_k.hashigo_useCommonFlor++;
            } else {
              human_k.hashigo_useCommonFlor = 0;
            }
            return routeData3;
          }
        }
      }
      // No candidate was reachable; the start edges are cleared here so the shared graph returns
      // to its earlier state.
      RemoveEdgesTo(startFloorPoints, startPoint);
      return null;
    }
    
    
    /// <summary>
    /// 移動を行うためのルートを経路探索で取得する
    /// </summary>
    public java.util.Vector GetMoveRouteData(int startPoint_address_x, int startPoint_address_y, int goalPoint_floor, int route_mode) {
      // Like GetMoveRouteDataGo, but candidates come from a floor (or all entrances in mode 2) and
      // are tried in random order rather than by preference.
      java.util.Vector going_tenant = null;
      MovePoint startPoint = null;
      java.util.Vector node = TempNode.GetInstance().node;
      java.util.Vector startFloorPoints = null;
      // Start and goal both on floor 5, outside mode 2: each going tenant on floor 5 is joined
      // straight to the start, and no floor points are touched.
      if ((startPoint_address_y == goalPoint_floor && ( startPoint_address_y == 5 && (route_mode != 2) ))) {
        startPoint = new MovePoint(startPoint_address_x, startPoint_address_y);
        going_tenant = this.GetGoingTenant(goalPoint_floor);
        int[] randArray = this.GetRandArray(going_tenant.Size());
        for (int index = 0; index < randArray.Length; ++index) {
          data_kasa.Tenant tenant = (data_kasa.Tenant)going_tenant.ElementAt(randArray[index]);
          MovePoint tenantPoint = new MovePoint(tenant.house_number, tenant.floor);
          tenantPoint.edges_to.AddElement(startPoint);
          tenantPoint.edges_cost.AddElement(new java.lang.JInteger(Map.GetDisAddress(tenantPoint.address[0], startPoint.address[0])));
          startPoint.edges_to.AddElement(tenantPoint);
          startPoint.edges_cost.AddElement(new java.lang.JInteger(Map.GetDisAddress(tenantPoint.address[0], startPoint.address[0])));
          node.AddElement(startPoint);
          node.AddElement(tenantPoint);
          java.util.Vector routeData = TempNode.GetInstance().GetRouteData(startPoint, tenantPoint);
          node.RemoveElement(startPoint);
          node.RemoveElement(tenantPoint);
          if (routeData != null) {
            return routeData;
          }
        }
        return null;
      }
      // From here on, the start needs floor move points; without them a message is logged and the
      // search gives up.
      startFloorPoints = this.GetMovePoint(startPoint_address_x, startPoint_address_y);
      if (startFloorPoints.Size() == 0) {
        console.Info("■HumanManager.java getMoveRouteData() 移動ポイントからのSTEP系のパスが存在しません", null);
        return null;
      }
      startPoint = new MovePoint(startPoint_address_x, startPoint_address_y);
      for (int i = 0; i < startFloorPoints.Size(); ++i) {
        MovePoint floorPoint = (MovePoint)startFloorPoints.ElementAt(i);
        startPoint.edges_to.AddElement(floorPoint);
        startPoint.edges_cost.AddElement(new java.lang.JInteger(Map.GetDisAddress(startPoint.address[0], floorPoint.address[0])));
        floorPoint.edges_to.AddElement(startPoint);
        floorPoint.edges_cost.AddElement(new java.lang.JInteger(Map.GetDisAddress(startPoint.address[0], floorPoint.address[0])));
      }
      // Mode 2 targets every entrance cell on any floor; other modes target going tenants on
      // goalPoint_floor.
      if ((route_mode == 2)) {
        going_tenant = this.GetEntrancesTenant();
      } else {
        going_tenant = this.GetGoingTenant(goalPoint_floor);
      }
      int[] randArray2 = this.GetRandArray(going_tenant.Size());
      for (int j = 0; j < randArray2.Length; ++j) {
        data_kasa.Tenant tenant2 = (data_kasa.Tenant)going_tenant.ElementAt(randArray2[j]);
        // Goal links come from goalPoint_floor, while the temporary goal point uses the tenant's
        // own floor.
        java.util.Vector goalFloorPoints = this.GetMovePoint(tenant2.house_number, goalPoint_floor);
        if (goalFloorPoints.Size() == 0) {
          continue;
        }
        MovePoint goalPoint = new MovePoint(tenant2.house_number, tenant2.floor);
        for (int k = 0; k < goalFloorPoints.Size(); ++k) {
          MovePoint goalFloorPoint = (MovePoint)goalFloorPoints.ElementAt(k);
          goalPoint.edges_to.AddElement(goalFloorPoint);
          goalPoint.edges_cost.AddElement(new java.lang.JInteger(Map.GetDisAddress(goalPoint.address[0], goalFloorPoint.address[0])));
          goalFloorPoint.edges_to.AddElement(goalPoint);
          goalFloorPoint.edges_cost.AddElement(new java.lang.JInteger(Map.GetDisAddress(goalPoint.address[0], goalFloorPoint.address[0])));
        }
        node.AddElement(startPoint);
        node.AddElement(goalPoint);
        java.util.Vector routeData2 = TempNode.GetInstance().GetRouteData(startPoint, goalPoint);
        // The same cleanup order as GetMoveRouteDataGo: start edges on success, goal edges on
        // every try, and both points leave node before returning.
        if (routeData2 != null) {
          RemoveEdgesTo(startFloorPoints, startPoint);
        }
        RemoveEdgesTo(goalFloorPoints, goalPoint);
        node.RemoveElement(startPoint);
        node.RemoveElement(goalPoint);
        if (routeData2 != null) {
          return routeData2;
        }
      }
      // Runs only after every candidate failed, so the start edges are removed exactly once.
      RemoveEdgesTo(startFloorPoints, startPoint);
      return null;
    }
    
    
    /// <summary>
    /// 移動を行うためのルートを経路探索で取得する
    /// </summary>
    public java.util.Vector GetMoveRouteDataReturn(int startPoint_address_x, int startPoint_address_y, int goalPoint_floor, int route_data) {
      // Links a temporary start point to its floor move points and lets
      // TempNode.GetRouteDataReturn choose the destination itself.
      java.util.Vector floorPoints = this.GetMovePoint(startPoint_address_x, startPoint_address_y);
      if (floorPoints.Size() == 0) {
        console.Info("■HumanManager.java getMoveRouteDataReturn() 移動ポイントからのSTEP系のパスが存在しません", null);
        return null;
      }
      MovePoint startPoint = new MovePoint(startPoint_address_x, startPoint_address_y);
      for (int i = 0; i < floorPoints.Size(); ++i) {
        MovePoint floorPoint = (MovePoint)floorPoints.ElementAt(i);
        startPoint.edges_to.AddElement(floorPoint);
        startPoint.edges_cost.AddElement(new java.lang.JInteger(Map.GetDisAddress(startPoint.address[0], floorPoint.address[0])));
        floorPoint.edges_to.AddElement(startPoint);
        floorPoint.edges_cost.AddElement(new java.lang.JInteger(Map.GetDisAddress(startPoint.address[0], floorPoint.address[0])));
      }
      TempNode.GetInstance().node.AddElement(startPoint);
      // The edges are removed whatever the result of the search.
      java.util.Vector routeDataReturn = TempNode.GetInstance().GetRouteDataReturn(startPoint);
      // Each floor point got exactly one edge to startPoint in the loop above, so IndexOf finds it
      // and no -1 check is needed.
      for (int j = 0; j < floorPoints.Size(); ++j) {
        MovePoint floorPoint = (MovePoint)floorPoints.ElementAt(j);
        int index = floorPoint.edges_to.IndexOf(startPoint);
        floorPoint.edges_to.RemoveElementAt(index);
        floorPoint.edges_cost.RemoveElementAt(index);
      }
      TempNode.GetInstance().node.RemoveElement(startPoint);
      if (routeDataReturn != null) {
        return routeDataReturn;
      }
      return null;
    }
    
    /// <summary>Removes the edge to point from each of points that holds one.</summary>
    private static void RemoveEdgesTo(java.util.Vector points, MovePoint point) {
      // edges_to and edges_cost are parallel lists, so the same index is removed from both to keep
      // every cost aligned with its target; only the first match is removed from each point.
      for (int i = 0; i < points.Size(); ++i) {
        MovePoint movePoint = (MovePoint)points.ElementAt(i);
        int index = movePoint.edges_to.IndexOf(point);
        if ((index == -1)) {
          continue;
        }
        movePoint.edges_to.RemoveElementAt(index);
        movePoint.edges_cost.RemoveElementAt(index);
      }
    }
    
    /// <summary>
    /// Permanently joins a move point to the nearest connected move point on each side along its
    /// row, stopping early at a missing cell. Nothing here is undone later, unlike the temporary
    /// links in the route builders.
    /// </summary>
    public void SetStartPath(MovePoint move_point) {
      data_kasa.Tenant[][] tenant = Map.GetInstance().tenant;
      int num = move_point.address[1];
      for (int i = move_point.address[0] + 1; i < 30; ++i) {
        if (!tenant[num][i].flg_exist) {
          break;
        }
        if (tenant[num][i].move_point.flg_connect != 0) {
          tenant[num][i].move_point.edges_to.AddElement(move_point);
          move_point.edges_to.AddElement(tenant[num][i].move_point);
          // The cost is the cell distance times COST_ROUTE; for example a point at x 4 joined to x
          // 7 costs 3 * COST_ROUTE on both edges.
          int value = (i - move_point.address[0]) * TempNode.COST_ROUTE;
          tenant[num][i].move_point.edges_cost.AddElement(new java.lang.JInteger(value));
          move_point.edges_cost.AddElement(new java.lang.JInteger(value));
          break;
        }
      }
      // The same search toward lower x, with at most one link on this side.
      for (int j = move_point.address[0] - 1; j >= 0; --j) {
        if (!tenant[num][j].flg_exist) {
          break;
        }
        if (tenant[num][j].move_point.flg_connect != 0) {
          tenant[num][j].move_point.edges_to.AddElement(move_point);
          move_point.edges_to.AddElement(tenant[num][j].move_point);
          int value2 = (move_point.address[0] - j) * TempNode.COST_ROUTE;
          tenant[num][j].move_point.edges_cost.AddElement(new java.lang.JInteger(value2));
          move_point.edges_cost.AddElement(new java.lang.JInteger(value2));
          break;
        }
      }
    }
    
    /// <summary>
    /// Builds a random order of 0..size-1: each round draws a position among the indices still
    /// unused and takes the index found at that position. An empty array is returned for size 0.
    /// </summary>
    public int[] GetRandArray(int size) {
      int[] array = new int[size];
      bool[] array2 = new bool[Math.Max(12, size)];
      for (int i = 0; i < array2.Length; ++i) {
        array2[i] = false;
      }
      int num = size;
      int num2 = 0;
      int num3 = 0;
      for (int i = 0; i < size; ++i) {
        // Example for size 3: a first draw giving num2 2 picks index 1; the next draw ranges over
        // the two remaining indices 0 and 2.
        num2 = GameUtil.Random(num) + 1;
        num3 = 0;
        for (int j = 0; j < size; ++j) {
          if (!array2[j]) {
            num2--;
          }
          if ((num2 == 0)) {
            num3 = j;
            array2[j] = true;
            break;
          }
        }
        array[i] = num3;
        num--;
      }
      return array;
    }
    
    /// <summary>
    /// Lists type-0 tenants on one floor, adding each tenant once, at its head cell.
    /// </summary>
    public java.util.Vector GetGoingTenant(int floor) {
      java.util.Vector v = new java.util.Vector();
      data_kasa.Tenant[][] tenant = Map.GetInstance().tenant;
      for (int i = 0; i < 30; ++i) {
        if ((tenant[floor][i].flg_exist && tenant[floor][i].chip_tenant != null )) {
          if (tenant[floor][i].chip_tenant.type_ != 0) {
            continue;
          }
          // A tenant spans several cells that share body_x/body_y, so only the cell equal to its
          // head is added.
          if ((tenant[floor][i].body_x[0] == i && tenant[floor][i].body_y[0] == floor) ) {
            v.AddElement(tenant[floor][i]);
          }
        }
      }
      return v;
    }
    
    /// <summary>
    /// Scans floors 0..19 for type-5 cells; this scan has no head-cell check, so every cell of such
    /// a tenant is added.
    /// </summary>
    public java.util.Vector GetEntrancesTenant() {
      java.util.Vector v = new java.util.Vector();
      data_kasa.Tenant[][] tenant = Map.GetInstance().tenant;
      for (int index = 0; index < 20; ++index) {
        for (int j = 0; j < 30; ++j) {
          if (!tenant[index][j].flg_exist) {} else {
            if (tenant[index][j].chip_tenant == null) {} else {
              if ((tenant[index][j].chip_tenant.type_ == 5)) {
                v.AddElement(tenant[index][j]);
              }
            }
          }
        }
      }
      return v;
    }
    
    /// <summary>
    /// Spawns a train batch from apart area 2, capped at MAX_FROM_TRAIN, placed around the cell
    /// left of the given address. It stops at the first null from Appear.
    /// </summary>
    public void AppearCustomer_fromTrain(int customer_num, int address_x, int address_y) {
      data_kasa.ApartArea apartArea = this.apdat_.apart_area[2];
      int num2 = 0;
      num2 = apartArea.GetNowAppearNum();
      if ((num2 > HumanManager.MAX_FROM_TRAIN)) {
        num2 = HumanManager.MAX_FROM_TRAIN;
      }
      int train_customerW = VehicleManager.train_customerW;
      for (int i = 0; i < num2; ++i) {
        Human_K human_K_ = apartArea.Appear();
        if (human_K_ == null) {
          break;
        }
        // Every batch member starts at the same cell at depth z 108, and then gets a random x
        // offset within plus or minus train_customerW percent of a block width.
        human_K_.pos.Set(Map.GetInstance().GetGlobalPosFromAdress(address_x - 1, address_y, this.appearCustomer_fromTrain_tmp1));
        human_K_.pos.z = 108;
        human_K_.pos.x = human_K_.pos.x + GameUtil.RateConvert(GameUtil.Random(101), 0, 100, -Camera.DEPART_GLOBAL_BLOCK_W * train_customerW / 100.0f, Camera.DEPART_GLOBAL_BLOCK_W * train_customerW / 100.0f, true);
        // The cell address is recomputed from the shifted position, so the route search starts
        // from where the person actually stands.
        human_K_.address = Map.GetInstance().GetAddressFromGlobal(human_K_.pos, human_K_.address);
        // The wait is mapped from the batch position i over 0..count onto
        // 1..train_customerWaitMax, so members start walking at staggered times.
        human_K_.AddCommandWait(GameUtil.RateConvert(i, 0, num2, 1, VehicleManager.train_customerWaitMax, true), false);
        // The person starts hidden; mode 3 gives a route to a tenant without an entrance-out step.
        human_K_.flg_disp = false;
        bool flag = this.SetMoveRoute(human_K_, 3);
        // Like Customer_comeDepart, only a successful route makes the person live and updates the
        // counters; no heart is awarded here.
        if (flag) {
          human_K_.flg_exist = 1;
          human_K_.c_data.num_comeDepart++;
          human_K_.c_data.flg_inDepart = true;
          human_K_.clerk_id = -1;
          data_kasa.PlayerData playerData = data_kasa.PlayerData.GetInstance();
          playerData.numCustomer_year++;
          playerData.CntCustomerAllTime();
          playerData.depart_month_numCostomer[this.apdat_.save_.ints[2]]++;
        }
      }
    }
    
    /// <summary>
    /// The bus version of the train spawn: apart area 0, capped at MAX_FROM_BUS, placed around the
    /// cell right of the given address.
    /// </summary>
    public void AppearCustomer_fromBus(int customer_num, int address_x, int address_y) {
      data_kasa.ApartArea apartArea = this.apdat_.apart_area[0];
      int num = 0;
      num = apartArea.GetNowAppearNum();
      if ((num > HumanManager.MAX_FROM_BUS)) {
        num = HumanManager.MAX_FROM_BUS;
      }
      int bus_customerW = VehicleManager.bus_customerW;
      for (int i = 0; i < num; ++i) {
        Human_K human_K_ = apartArea.Appear();
        if (human_K_ == null) {
          break;
        }
        human_K_.pos.Set(Map.GetInstance().GetGlobalPosFromAdress(address_x + 1, address_y, this.appearCustomer_fromBus_tmp1));
        human_K_.pos.z = 108;
        // The offset is centred half a block to the right, within plus or minus bus_customerW
        // percent of a block width.
        human_K_.pos.x = human_K_.pos.x + GameUtil.RateConvert(GameUtil.Random(101), 0, 100, Camera.DEPART_GLOBAL_BLOCK_W / 2.0f - Camera.DEPART_GLOBAL_BLOCK_W * bus_customerW / 100.0f, Camera.DEPART_GLOBAL_BLOCK_W / 2.0f + Camera.DEPART_GLOBAL_BLOCK_W * bus_customerW / 100.0f, true);
        human_K_.address = Map.GetInstance().GetAddressFromGlobal(human_K_.pos, human_K_.address);
        human_K_.AddCommandWait(GameUtil.RateConvert(i, 0, num, 1, VehicleManager.bus_customerWaitMax, true), false);
        human_K_.flg_disp = false;
        bool flag = this.SetMoveRoute(human_K_, 3);
        if (flag) {
          human_K_.flg_exist = 1;
          human_K_.c_data.num_comeDepart++;
          human_K_.c_data.flg_inDepart = true;
          human_K_.clerk_id = -1;
          data_kasa.PlayerData playerData = data_kasa.PlayerData.GetInstance();
          playerData.numCustomer_year++;
          playerData.CntCustomerAllTime();
          playerData.depart_month_numCostomer[this.apdat_.save_.ints[2]]++;
        }
      }
    }
    
    /// <summary>
    /// The helicopter version: apart area 3, capped at MAX_FROM_HELI, around the cell right of the
    /// address, with an offset centred on that cell.
    /// </summary>
    public void AppearCustomer_fromHeli(int customer_num, int address_x, int address_y) {
      data_kasa.ApartArea apartArea = this.apdat_.apart_area[3];
      int num2 = 0;
      num2 = apartArea.GetNowAppearNum();
      if ((num2 > HumanManager.MAX_FROM_HELI)) {
        num2 = HumanManager.MAX_FROM_HELI;
      }
      int heli_customerW = VehicleManager.heli_customerW;
      for (int i = 0; i < num2; ++i) {
        Human_K human_K_ = apartArea.Appear();
        if (human_K_ == null) {
          break;
        }
        human_K_.pos.Set(Map.GetInstance().GetGlobalPosFromAdress(address_x + 1, address_y, this.appearCustomer_fromHeli_tmp1));
        human_K_.pos.z = 108;
        human_K_.pos.x = human_K_.pos.x + GameUtil.RateConvert(GameUtil.Random(101), 0, 100, -Camera.DEPART_GLOBAL_BLOCK_W * heli_customerW / 100.0f, Camera.DEPART_GLOBAL_BLOCK_W * heli_customerW / 100.0f, true);
        human_K_.address = Map.GetInstance().GetAddressFromGlobal(human_K_.pos, human_K_.address);
        human_K_.AddCommandWait(GameUtil.RateConvert(i, 0, num2, 1, VehicleManager.heli_customerWaitMax, true), false);
        human_K_.flg_disp = false;
        bool flag = this.SetMoveRoute(human_K_, 3);
        if (flag) {
          human_K_.flg_exist = 1;
          human_K_.c_data.num_comeDepart++;
          human_K_.c_data.flg_inDepart = true;
          human_K_.clerk_id = -1;
          data_kasa.PlayerData playerData = data_kasa.PlayerData.GetInstance();
          playerData.numCustomer_year++;
          playerData.CntCustomerAllTime();
          playerData.depart_month_numCostomer[this.apdat_.save_.ints[2]]++;
        }
      }
    }
    
    /// <summary>
    /// Queues a slot for the depth-sorted pass; once 300 rows are queued, further calls are ignored
    /// until Draw_zSortObj resets the list.
    /// </summary>
    public void Insert_customerObj(int index, int dy) {
      if ((this.draw_index >= HumanManager.HUMAN_MAX)) {
        return;
      }
      this.draw_data[this.draw_index][0] = index;
      this.draw_data[this.draw_index][1] = dy;
      this.draw_index++;
    }
    
    /// <summary>
    /// Exchange sort into ascending dy: for each i, later rows with a smaller dy are swapped in.
    /// Example: dy 5, 2, 9 becomes 2, 5, 9 after the first pass.
    /// </summary>
    public void Sort_zSortObj() {
      for (int i = 0; i < this.draw_index; ++i) {
        for (int j = this.draw_index - 1; j > i; --j) {
          // Equal dy values are never swapped.
          if ((this.draw_data[i][1] <= this.draw_data[j][1])) {
            continue;
          }
          this.ChangeParam(this.draw_data[j], this.draw_data[i]);
        }
      }
    }
    
    /// <summary>
    /// Swaps the values of two rows through temp, so each draw_data row object stays in place.
    /// </summary>
    private void ChangeParam(int[] obj1, int[] obj2) {
      for (int i = 0; i < this.temp.Length; ++i) {
        this.temp[i] = obj2[i];
        obj2[i] = obj1[i];
        obj1[i] = this.temp[i];
      }
    }
    
    /// <summary>
    /// Draws in list order, so a larger dy is drawn later and appears on top; the list is then
    /// emptied for the next frame.
    /// </summary>
    public void Draw_zSortObj(kairo.unity.ui.Graphics g) {
      for (int i = 0; i < this.draw_index; ++i) {
        int num = this.draw_data[i][0];
        this.human_k[num].Draw(g);
      }
      this.draw_index = 0;
    }
    
    /// <summary>
    /// Collects the tenants a person may head for in the given mode, orders them into goingTenants_
    /// and returns how many there are (0 means none).
    /// </summary>
    public int GetGoingTenantNew(int route_mode, Human_K human_k) {
      if ((this.target_v.Size() > 0)) {
        this.target_v.RemoveAllElements();
      }
      data_kasa.Tenant tenant = null;
      data_kasa.Tenant[][] tenant2 = Map.GetInstance().tenant;
      // Modes 0 and 3 consider every floor 0..19, and a clerk only its CLERK_MOVE_FLOOR range.
      // Candidates must exist, be open, be type 0, pass ch_movingGround, not be under
      // construction, and be taken at their head cell.
      if (route_mode == 0 || route_mode == 3) {
        int i = 0;
        int j = 19;
        if ((human_k.c_data.regular_info == 2)) {
          i = HumanManager.CLERK_MOVE_FLOOR[human_k.id][0];
          j = HumanManager.CLERK_MOVE_FLOOR[human_k.id][1];
        }
        for (int k = i; k <= j; ++k) {
          for (int l = 0; l < 30; ++l) {
            tenant = tenant2[k][l];
            if (!tenant.flg_exist) {
              continue;
            }
            if (!tenant.flg_business) {
              continue;
            }
            if (tenant.chip_tenant == null) {
              continue;
            }
            if (tenant.chip_tenant.type_ != 0) {
              continue;
            }
            if (!tenant.ch_movingGround) {
              continue;
            }
            if ((tenant.construction_cnt > 0 )) {
              continue;
            }
            int num = tenant.body_x[0];
            int num2 = tenant.body_y[0];
            if ((num != l || num2 != k) ) {
              continue;
            }
            this.target_v.AddElement(tenant);
          }
        }
        // Switching to mode 1 makes GetTenantTopicOlder apply floor-distance weighting to vehicle
        // arrivals.
        if ((route_mode == 3)) {
          route_mode = 1;
        }
      } else if ((route_mode == 1)) {
        int i = 0;
        int j = 0;
        if ((human_k.c_data.regular_info == 2)) {
          i = HumanManager.CLERK_MOVE_FLOOR[human_k.id][0];
          j = HumanManager.CLERK_MOVE_FLOOR[human_k.id][1];
        } else if ((human_k.address[1] >= 5)) {
          i = 5;
          j = human_k.address[1];
        } else {
          i = human_k.address[1];
          j = 5;
        }
        for (int k = i; k <= j; ++k) {
          for (int l = 0; l < 30; ++l) {
            tenant = tenant2[k][l];
            if (!tenant.flg_exist) {
              continue;
            }
            if (!tenant.flg_business) {
              continue;
            }
            if (tenant.chip_tenant == null) {
              continue;
            }
            if (tenant.chip_tenant.type_ != 0) {
              continue;
            }
            if (!tenant.ch_movingGround) {
              continue;
            }
            if ((tenant.construction_cnt > 0 )) {
              continue;
            }
            int num = tenant.body_x[0];
            int num2 = tenant.body_y[0];
            // On the person's own floor, tenants whose head-x bit is set in flg_tuseHNum are also
            // skipped.
            if ((num != l || num2 != k || ( human_k.address[1] == k && kairo.unity.util.BitUtil.Check(human_k.flg_tuseHNum, 1 << num) )) ) {
              continue;
            }
            this.target_v.AddElement(tenant);
          }
        }
      } else if ((route_mode == 2)) {
        // Returns consider only type-5 tenants on floor 5, taken at their head cells.
        for (int l = 0; l < 30; ++l) {
          tenant = tenant2[5][l];
          if ((tenant.chip_tenant == null || tenant.chip_tenant.type_ != 5 )) {
            continue;
          }
          int num = tenant.body_x[0];
          int num2 = tenant.body_y[0];
          if ((num != l || num2 != 5) ) {
            continue;
          }
          this.target_v.AddElement(tenant);
        }
      }
      // A clerk with nothing to visit has flg_tuseHNum cleared, so tenants excluded on its floor
      // become eligible on the next try.
      if ((this.target_v.Size() == 0)) {
        if ((human_k.c_data.regular_info == 2)) {
          human_k.flg_tuseHNum = 0;
        }
        return 0;
      }
      // Only the first candidate with a positive sale_point goes into sale_v, so a sale pick is
      // always a single tenant.
      if ((route_mode != 2)) {
        if ((this.sale_v.Size() > 0)) {
          this.sale_v.RemoveAllElements();
        }
        for (int i = 0; i < this.target_v.Size(); ++i) {
          tenant = (data_kasa.Tenant)this.target_v.ElementAt(i);
          if ((tenant.tenantData == null || tenant.tenantData.sale_point <= 0 )) {
            continue;
          }
          this.sale_v.AddElement(tenant);
          break;
        }
        // When the sale roll succeeds, goingTenants_ holds just that tenant and 1 is returned.
        if ((this.sale_v.Size() > 0 && GameUtil.Random(100) < HumanManager.DECIDE_SALETENANT_RATE )) {
          return this.GetTenantTopicOlder(this.sale_v, route_mode, human_k);
        }
      } else {
        // Returns ignore preference and get a random order.
        return this.GetTenantDisOlder(this.target_v, route_mode, human_k);
      }
      return this.GetTenantTopicOlder(this.target_v, route_mode, human_k);
    }
    
    /// <summary>
    /// Copies the candidates into goingTenants_, gives each a random weight from its topic value
    /// and sorts so the highest draw comes first. Returns the count and empties target_v.
    /// </summary>
    public int GetTenantTopicOlder(java.util.Vector target_v, int route_mode, Human_K human_k) {
      data_kasa.Tenant tenant = null;
      int size = target_v.Size();
      int num = 0;
      // The buffer only grows; entries past size are nulled so that stale tenants are not left
      // behind.
      if ((this.goingTenants_.Length < size)) {
        this.goingTenants_ = new data_kasa.Tenant[size];
      }
      for (int j = 0; j < size; ++j) {
        this.goingTenants_[j] = (data_kasa.Tenant)target_v.ElementAt(j);
      }
      for (int k = size; k < this.goingTenants_.Length; ++k) {
        this.goingTenants_[k] = null;
      }
      int num2 = human_k.address[1];
      for (int l = 0; l < size; ++l) {
        tenant = this.goingTenants_[l];
        num = GameUtil.ConvertGameEva(tenant.tenantData.GetTopic());
        // In mode 1, tenants on other floors are scaled down with integer maths: 75 percent at 1
        // floor away, 40 at 2, 20 beyond. For example a score of 80 two floors away becomes 32.
        if (route_mode == 1) {
          if ((tenant.floor != num2)) {
            if ((( num2 - tenant.floor == 1 ) || (tenant.floor - num2 == 1) )) {
              num = num * 75 / 100;
            } else if ((( num2 - tenant.floor == 2 ) || (tenant.floor - num2 == 2) )) {
              num = num * 40 / 100;
            } else {
              num = num * 20 / 100;
            }
          }
        }
        // The score is multiplied by 5 for each toRegular_kind entry equal to the tenant's chip
        // id.
        for (int m = 0; m < human_k.c_data.toRegular_kind.Length; ++m) {
          if ((tenant.chip_tenant != null && human_k.c_data.toRegular_kind[m] != tenant.chip_tenant.id_ )) {
            continue;
          }
          num *= 5;
        }
        // A hobby match multiplies by hobby_rate for that hobby's position, and several matches
        // compound.
        for (int m = 0; m < human_k.c_data.hobby_.Length; ++m) {
          if ((tenant.chip_tenant.kind_ == human_k.c_data.hobby_[m])) {
            num = (int)(num * HumanManager.hobby_rate[m]);
          }
        }
        // The weight becomes a random draw below the score, which is then negated so that the
        // ascending sort puts the largest draw first. For example draws of 63 and 7 give -63 and
        // -7, and the 63 tenant leads. A score of 0 stays 0.
        tenant.temp_param1 = num;
        if ((tenant.temp_param1 > 0)) {
          tenant.temp_param1 = GameUtil.Random(tenant.temp_param1);
        }
        tenant.temp_param1 *= -1;
      }
      // Sorts only the filled part of the buffer.
      this.QuickSort(this.goingTenants_, 0, size - 1);
      target_v.RemoveAllElements();
      return size;
    }
    
    /// <summary>
    /// Despite its name, this method orders the candidates randomly: it draws and removes from
    /// target_v until empty, filling goingTenants_ in draw order.
    /// </summary>
    public int GetTenantDisOlder(java.util.Vector target_v, int route_mode, Human_K human_k) {
      int size = target_v.Size();
      if ((this.goingTenants_.Length < size)) {
        this.goingTenants_ = new data_kasa.Tenant[size];
      }
      for (int i = 0; i < size; ++i) {
        this.goingTenants_[i] = (data_kasa.Tenant)target_v.ElementAt(i);
      }
      for (int j = size; j < this.goingTenants_.Length; ++j) {
        this.goingTenants_[j] = null;
      }
      for (int k = 0; k < size; ++k) {
        if ((target_v.Size() <= 0)) {
          break;
        }
        int index = GameUtil.Random(target_v.Size());
        this.goingTenants_[k] = (data_kasa.Tenant)target_v.ElementAt(index);
        target_v.RemoveElementAt(index);
      }
      return size;
    }
    
    /// <summary>
    /// Sorts by temp_param1 in ascending order. Pivot returns -1 when the whole range is equal,
    /// which ends the recursion.
    /// </summary>
    private void QuickSort(data_kasa.Tenant[] a, int i, int j) {
      if ((i == j)) {
        return;
      }
      // The pivot value is the larger of the first two distinct values, so both partitions are
      // non-empty and every recursive range has i <= j.
      int num = this.Pivot(a, i, j);
      if ((num != -1)) {
        int num2 = this.Partition(a, i, j, a[num].temp_param1);
        this.QuickSort(a, i, num2 - 1);
        this.QuickSort(a, num2, j);
      }
    }
    
    /// <summary>
    /// Skips the leading run of values equal to a[i] and returns the index holding the larger of
    /// a[i] and the first differing value.
    /// </summary>
    private int Pivot(data_kasa.Tenant[] a, int i, int j) {
      int num = i + 1;
      while ((num <= j && a[i].temp_param1 == a[num].temp_param1) ) {
        ++num;
      }
      if ((num > j)) {
        return -1;
      }
      if ((a[i].temp_param1 >= a[num].temp_param1)) {
        return i;
      }
      return num;
    }
    
    /// <summary>
    /// Hoare-style split into values below x then values at or above x, returning the first index
    /// of the upper part. Example: [-3, -7, -3] with x -3 swaps to [-7, -3, -3] and returns 1.
    /// </summary>
    private int Partition(data_kasa.Tenant[] a, int i, int j, int x) {
      int num = i;
      for (int num2 = j; (num <= num2); ++num, num2--) {
        while ((num <= j && a[num].temp_param1 < x) ) {
          ++num;
        }
        while ((num2 >= i && a[num2].temp_param1 >= x) ) {
          num2--;
        }
        if ((num > num2)) {
          break;
        }
        data_kasa.Tenant tenant = a[num];
        a[num] = a[num2];
        a[num2] = tenant;
      }
      return num;
    }
    
    /// <summary>
    /// True when two cells are on the same floor and joined by a run of existing cells; floor 5 is
    /// treated as always connected.
    /// </summary>
    public bool ChConnectRoad(int address_x1, int address_y1, int address_x2, int address_y2) {
      if ((address_y1 != address_y2)) {
        return false;
      }
      if ((address_y1 == 5)) {
        return true;
      }
      if ((address_x1 == address_x2)) {
        return true;
      }
      int num = 1;
      if ((address_x1 > address_x2)) {
        num = -1;
      }
      // Walks one cell at a time toward x2 and fails at the first missing cell or at the grid
      // edge; x2 itself must exist. For example, 3 to 6 checks cells 4, 5 and 6.
      int i = address_x1;
      data_kasa.Tenant[][] tenant = Map.GetInstance().tenant;
      while ((true)) {
        i += num;
        if ((i < 0 || i > 29) ) {
          return false;
        }
        if (!tenant[address_y1][i].flg_exist) {
          return false;
        }
        if ((i == address_x2)) {
          return true;
        }
      }
    }
    
    /// <summary>
    /// Decides whether a person continues to another tenant rather than going home.
    /// </summary>
    public bool Ch_goHashigo(Human_K human_k) {
      // On floor 5 the chance is a fixed 15 out of 100, whatever regular_info is.
      if ((human_k.address[1] == 5)) {
        if ((GameUtil.Random(100) < 15)) {
          return true;
        }
        return false;
      }
      data_kasa.Tenant tenant = Map.GetInstance().tenant[human_k.address[1]][human_k.address[0]];
      // Standing in a kind-5 tenant always continues.
      if ((tenant.chip_tenant != null && tenant.chip_tenant.kind_ == 5 )) {
        return true;
      }
      int num = 0;
      // With integer division, a non-negative business_value below 40 lowers the rate by 10
      // points; for example regular_info 0 then needs a draw below 65.
      if ((this.p_data.business_value / 20 < 2)) {
        num = -10;
      }
      if ((GameUtil.Random(100) < HumanManager.HASHIGO_RATE[human_k.c_data.regular_info] + num)) {
        return true;
      }
      return false;
    }
    
    /// <summary>
    /// Assigns a clerk to slot index and sends them out at once; if no route is found the slot
    /// stays idle and Update retries it every 100 frames.
    /// </summary>
    public void SetClerkData(int index, data_kasa.Clerk clerk) {
      this.p_data.clerk_id[index] = clerk.id_;
      this.human_k[index].SetBaseData();
      this.human_k[index].c_data = this.apdat_.customer[0];
      this.human_k[index].clerk_id = clerk.id_;
      // regular_info 2 marks a clerk: it limits floors to CLERK_MOVE_FLOOR, blocks hearts and sets
      // the 100 rate in HASHIGO_RATE.
      this.human_k[index].c_data.regular_info = 2;
      bool flag = this.SetMoveRoute(this.human_k[index], 0);
      if (!flag) { return; }
      data_kasa.Tenant tenant = Map.GetInstance().tenant[this.human_k[index].address[1]][this.human_k[index].address[0]];
      tenant.entrance.OpenCommand();
      this.human_k[index].flg_exist = 1;
    }
    
    /// <summary>
    /// Writes flg_exist for every slot, then full data for clerk slots 0..3 always and for
    /// customers only when live. For example an idle slot 10 writes a single int.
    /// </summary>
    public void Serialize(java.io.OutputStream os) {
      for (int i = 0; i < HumanManager.HUMAN_MAX; ++i) {
        kairo.unity.util.StreamUtil.WriteInt(os, this.human_k[i].flg_exist);
        if ((this.human_k[i].flg_exist != 1 && i >= 4) ) {
          continue;
        }
        this.human_k[i].Serialize(os);
      }
    }
    
    /// <summary>
    /// Must mirror Serialize exactly: flg_exist is read first and decides, through the same test,
    /// whether the slot's data follows.
    /// </summary>
    public void Deserialize(java.io.InputStream stream) {
      for (int i = 0; i < HumanManager.HUMAN_MAX; ++i) {
        this.human_k[i].flg_exist = kairo.unity.util.StreamUtil.ReadInt(stream);
        if ((this.human_k[i].flg_exist != 1 && i >= 4) ) {
          continue;
        }
        this.human_k[i].Deserialize(stream);
      }
    }
  }
}
