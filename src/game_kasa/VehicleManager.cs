/*
 * Moves and draws the trains, buses and helicopters that visit tenant cells on the map and hand
 * off customers to HumanManager. Each vehicle kind lives in parallel fixed-size arrays indexed by
 * slot, and a round-robin index picks the slot that the next Start call overwrites. Update runs
 * one frame of a per-vehicle state machine, STANDBY to GOING to STOP to RETURN and back to
 * STANDBY; a vehicle leaves STANDBY only through the private Init methods, which Start_vehicle
 * calls for every existing slot. The draw methods turn global positions into camera positions, and
 * the rail status methods choose per-floor rail sprites from the existing vehicles' floors and the
 * static flg_train1F and flg_bus1F flags. Serialize and Deserialize write and read the same fields
 * in the same order.
 */
using System;
using kairo.unity.io;
using kairo.unity.ui;
using kairo.unity.util;

using data_kasa;

using java.lang;
using java.util;

using main;
using form;

using Image = kairo.unity.ui.Image;

namespace game_kasa{
	/// <summary>
	/// Single shared instance, obtained through GetInstance; all vehicle state sits in public or
	/// private arrays of length TRAIN_MAX, BUS_MAX or HELI_MAX.
	/// </summary>
	public class VehicleManager{

	//---------------------------
	//	static
	//---------------------------

		public const int TRAIN_MAX = 2;
		/// <summary>
		/// Return values of GetTrainDrawStatus, read by Draw_rail; the bus values start at 10, so
		/// Draw_rail tells train codes from bus codes with a single comparison against
		/// BUS_DRAW_STATUS_NONE.
		/// </summary>
		public const int TRAIN_DRAW_STATUS_NONE = 0;
		public const int TRAIN_DRAW_STATUS_RAIL_UNDERG = 1;
		public const int TRAIN_DRAW_STATUS_RAIL = 2;
		public const int TRAIN_DRAW_STATUS_1F = 3;
		public const int TRAIN_DRAW_STATUS_AMOUNG = 4;
		/// <summary>
		/// Cruise speed in global units per Update call; the AX value is added to velocity each
		/// call while a train slows, and its negation is added while it speeds up again.
		/// </summary>
		public const float TRAIN_SPEED_VX = 25.0f;
		public const float TRAIN_SPEED_AX = -1;

		/// <summary>
		/// Mode values of the per-vehicle state machine; Update moves a vehicle from GOING to STOP
		/// to RETURN and finally back to STANDBY.
		/// </summary>
		const int VEHICLE_MODE_STANDBY = 0;
		const int VEHICLE_MODE_GOING = 1;
		const int VEHICLE_MODE_STOP = 2;
		const int VEHICLE_MODE_RETURN = 3;
		/// <summary>
		/// Number of Update calls a vehicle stays in STOP before it switches to RETURN.
		/// </summary>
		const int TRAIN_MAX_STOPCNT =50;
		const int BUS_MAX_STOPCNT =50;
		const int HELI_MAX_STOPCNT =50;
		public const int BUS_MAX = 2;
		/// <summary>
		/// Bus counterparts of the train draw codes, offset by 10 so they never equal a train code.
		/// </summary>
		public const int BUS_DRAW_STATUS_NONE = 10;
		public const int BUS_DRAW_STATUS_RAIL_UNDERG = 11;
		public const int BUS_DRAW_STATUS_RAIL = 12;
		public const int BUS_DRAW_STATUS_1F = 13;
		public const int BUS_DRAW_STATUS_AMOUNG = 14;
		public const float BUS_SPEED_VX = 25.0f;
		public const float BUS_SPEED_AX = -1;

		public const int HELI_MAX = 3;
		/// <summary>
		/// The helicopter spawns and leaves this many block heights above its goal floor; HELI_VY
		/// is the fastest descent speed, and it is negative because landing lowers y.
		/// </summary>
		const int HELI_INIT_ADD_ADDRESS_Y = 3;
		const float HELI_INIT_VX = 30.0f;
		const float HELI_VY = -20.0f;

		/// <summary>
		/// The customerNum values are passed to HumanManager as the number of customers to spawn
		/// when a vehicle of that kind arrives at a tenant with ch_movingGround set.
		/// </summary>
		public static int train_customerNum = 20;
		public static int train_customerWaitMax = 60;
		public static int train_customerW = 20;

		public static int bus_customerNum = 5;
		public static int bus_customerWaitMax = 60;
		public static int bus_customerW = 8;

		public static int heli_customerNum = 10;
		public static int heli_customerWaitMax = 60;
		public static int heli_customerW = 8;

	//---------------------------
	//	フィールド
	//---------------------------

		public main.AppData apdat_;

		/// <summary>
		/// Created lazily by GetInstance.
		/// </summary>
		private static VehicleManager instance = null;

		//電車
		public Vector3D[] train_pos;
		/// <summary>
		/// Per-train velocity and acceleration; Update_train adds a to v and then v to pos on every
		/// call.
		/// </summary>
		public Vector3D[] train_v;
		public Vector3D[] train_a;		//加速度
		public bool[] train_flgExist;
		public int[] train_floor;
		/// <summary>
		/// Each train's stop column: it slows from one column before this one and halts on reaching
		/// the column after it.
		/// </summary>
		public int[] train_stopAddressX;		//停車するアドレスX
		/// <summary>
		/// Per-train [x, y] map address, recomputed from train_pos by Map.GetAddressFromGlobal.
		/// </summary>
		public int[][] train_address;
		/// <summary>
		/// Private mode and stop counter, so trains leave STANDBY only through InitTrain.
		/// </summary>
		int[] train_mode;
		int[] train_stopCnt;
		/// <summary>
		/// Slot that the next StartTrain call claims; it wraps modulo TRAIN_MAX.
		/// </summary>
		public int now_trainIndex;

		/// <summary>
		/// Set to 1 by StartTrain for floor 5 and read from the save stream; Draw_rail draws the
		/// extra train rail images only while it is 0.
		/// </summary>
		public static int flg_train1F;

		//バス
		public Vector3D[] bus_pos;
		public Vector3D[] bus_v;
		public Vector3D[] bus_a;		//加速度
		public bool[] bus_flgExist;
		public int[] bus_floor;
		public int[] bus_stopAddressX;		//停車するアドレスX
		public int[][] bus_address;
		int[] bus_mode;
		int[] bus_stopCnt;
		public int now_busIndex;
		/// <summary>
		/// StartBus sets this to 1 or 0 from the floor, and Update_bus clears it whenever an
		/// existing bus is on another floor; Draw_rail reads it for bus rails.
		/// </summary>
		public static int flg_bus1F;

		//ヘリコプター
		public Vector3D[] heli_pos;
		/// <summary>
		/// Position before the current frame's step, saved at the start of each GOING frame and
		/// used to detect that the goal was crossed.
		/// </summary>
		public Vector3D[] heli_oldPos;
		/// <summary>
		/// Landing point while GOING; when STOP ends it is replaced by an exit point at x ±5000 at
		/// cruise altitude.
		/// </summary>
		public Vector3D[] heli_goalPos;
		/// <summary>
		/// Landed position copied when RETURN begins, so lift-off and the first horizontal leg can
		/// ease away from it.
		/// </summary>
		public Vector3D[] heli_startPos;
		public Vector3D[] heli_v;
		public Vector3D[] heli_a;
		public bool[] heli_flgExist;
		public int[] heli_muki;						//右向きなら１、左向きなら０
		/// <summary>
		/// Goal [x, y] map address given to StartHeli; DeleteHeli matches on it.
		/// </summary>
		public int[][] heli_goalAddress;
		public int[][] heli_address;
		/// <summary>
		/// Public mode and stop counter; heli_stopCnt is reused by every pause sub-phase and is
		/// reset to 0 each time one ends.
		/// </summary>
		public int[] heli_mode;
		public int[] heli_stopCnt;

		/// <summary>
		/// Sub-phase within GOING or RETURN: 0 horizontal flight, 1 short pause, 2 vertical flight,
		/// 3 landed pause (GOING only).
		/// </summary>
		public int[] heli_movePoint;

		/// <summary>
		/// Slot that the next StartHeli call claims; it wraps modulo HELI_MAX.
		/// </summary>
		public int now_heliIndex;

		//その他
		int temp_cnt;

		/// <summary>
		/// Scratch vectors and arrays, reused so the per-frame methods do not allocate; results
		/// that point into them stay valid only until the next call that writes the same buffer.
		/// </summary>
		Vector3D update_train_tmp1 = new Vector3D();

		Vector3D update_bus_tmp1 = new Vector3D();

		int[] draw_train_tmp = new int[2];
		int[] draw_bus_tmp = new int[2];
		int[] draw_heli_tmp = new int[2];

		int[] draw_heliShadow_tmp1 = new int[2];
		int[] draw_heliShadow_tmp2 = new int[2];
		Vector3D draw_heliShadow_tmp3 = new Vector3D();

		/// <summary>
		/// ChInDisplay_train returns chInDisplay_train_tmp2 itself, so the caller's array is
		/// overwritten by the next call; its length 2 matches TRAIN_MAX.
		/// </summary>
		int[] chInDisplay_train_tmp1 = new int[2];

		int[] chInDisplay_train_tmp2 = new int[2];

		int[] chInDisplay_bus_tmp1 = new int[2];
		

		int[] chInDisplay_bus_tmp2 = new int[2];

	//---------------------------
	//	コンストラクタ
	//---------------------------

		public VehicleManager(){

			// Cached AppData used for the image resources and for the form that receives draw
			// requests.
			apdat_=AppData.GetInstance();



			//電車

			train_pos= new Vector3D[TRAIN_MAX];
			train_v = new Vector3D[TRAIN_MAX];
			train_a = new Vector3D[TRAIN_MAX];
			train_flgExist = new bool[TRAIN_MAX];
			train_floor = new int[TRAIN_MAX];
			train_stopAddressX=new int[TRAIN_MAX];
			// Builds a TRAIN_MAX by 2 jagged array, one [x, y] address per train.
			train_address=java.util.JTool.MakeArray<int[][]>(new int[]{TRAIN_MAX, 2});
			train_mode=new int[TRAIN_MAX];
			train_stopCnt=new int[TRAIN_MAX];
			// Every vector is allocated up front because the Start, Init and Deserialize methods
			// change them in place rather than replacing them.
			for(int i=0; i<VehicleManager.TRAIN_MAX; i++){
				train_pos[i]=new Vector3D();
				train_v[i]=new Vector3D();
				train_a[i]=new Vector3D();
				train_flgExist[i]=false;
			}
			now_trainIndex=0;
			//バス

			bus_pos= new Vector3D[BUS_MAX];
			bus_v = new Vector3D[BUS_MAX];
			bus_a = new Vector3D[BUS_MAX];
			bus_flgExist = new bool[BUS_MAX];
			bus_floor = new int[BUS_MAX];
			bus_stopAddressX=new int[BUS_MAX];
			bus_address=java.util.JTool.MakeArray<int[][]>(new int[]{BUS_MAX, 2});
			bus_mode=new int[BUS_MAX];
			bus_stopCnt=new int[BUS_MAX];
			for(int i=0; i<VehicleManager.BUS_MAX; i++){
				bus_pos[i]=new Vector3D();
				bus_v[i]=new Vector3D();
				bus_a[i]=new Vector3D();
				bus_flgExist[i]=false;
			}
			now_busIndex=0;

			//ヘリコプター


			heli_pos= new Vector3D[VehicleManager.HELI_MAX];
			heli_oldPos= new Vector3D[VehicleManager.HELI_MAX];
			heli_goalPos= new Vector3D[VehicleManager.HELI_MAX];
			heli_startPos= new Vector3D[VehicleManager.HELI_MAX];
			heli_v = new Vector3D[VehicleManager.HELI_MAX];
			heli_a = new Vector3D[VehicleManager.HELI_MAX];
			heli_flgExist = new bool[VehicleManager.HELI_MAX];
			heli_muki=new int[VehicleManager.HELI_MAX];
			heli_address = java.util.JTool.MakeArray<int[][]>(new int[]{HELI_MAX, 2});
			heli_goalAddress = java.util.JTool.MakeArray<int[][]>(new int[]{HELI_MAX, 2});
			heli_mode=new int[VehicleManager.HELI_MAX];
			heli_stopCnt=new int[VehicleManager.HELI_MAX];
			heli_movePoint=new int[VehicleManager.HELI_MAX];

			
			for(int i=0; i<VehicleManager.HELI_MAX; i++){
				heli_pos[i]=new Vector3D();
				heli_oldPos[i]=new Vector3D();
				heli_goalPos[i]=new Vector3D();
				heli_startPos[i]=new Vector3D();
				heli_v[i]=new Vector3D();
				heli_a[i]=new Vector3D();
				heli_flgExist[i]=false;
			}
			now_heliIndex=0;
		}

	//---------------------------
	//	メソッド
	//---------------------------

		public static VehicleManager GetInstance(){
			// The first call creates the instance; every later call returns that same object.
			if(instance==null) instance = new VehicleManager();
			return instance;
		}

		//---------------------------
		//	鉄道
		//---------------------------

		public void StartTrain(int stop_address_x, int floor){
		
			// Claims the slot at now_trainIndex even if a train is still using it; with TRAIN_MAX
			// 2, three calls fill slots 0, 1 and then 0 again. The train waits at x -5000 in
			// STANDBY until Start_vehicle calls InitTrain.
			train_flgExist[now_trainIndex]=true;
			// The y coordinate is the global bottom plus one block height per floor, so the train
			// runs at the level of its floor.
			train_pos[now_trainIndex].Set(-5000, Camera.DEPART_GLOBAL_BOTTOM+Camera.DEPART_GLOBAL_BLOCK_H*floor, 0);
			train_v[now_trainIndex].Set(TRAIN_SPEED_VX, 0, 0);
			train_a[now_trainIndex].Set(0, 0, 0);
			train_floor[now_trainIndex]=floor;
			train_stopAddressX[now_trainIndex]=stop_address_x;
			train_mode[now_trainIndex]=VEHICLE_MODE_STANDBY;
			train_stopCnt[now_trainIndex]=0;
			now_trainIndex=(now_trainIndex+1)%TRAIN_MAX;

			// Only floor 5 changes the flag here; a start on any other floor leaves the previous
			// value.
			if(floor==5){
				flg_train1F=1;
			}
		}

		/// <summary>
		/// Same reset as StartTrain, but it puts the train directly into GOING and changes neither
		/// train_flgExist nor now_trainIndex.
		/// </summary>
		void InitTrain(int stop_address_x, int floor, int train_index){
			train_pos[train_index].Set(-5000, Camera.DEPART_GLOBAL_BOTTOM+Camera.DEPART_GLOBAL_BLOCK_H*floor, 0);
			train_v[train_index].Set(TRAIN_SPEED_VX, 0, 0);
			train_a[train_index].Set(0, 0, 0);
			train_floor[train_index]=floor;
			train_stopAddressX[train_index]=stop_address_x;
			train_mode[train_index]=VEHICLE_MODE_GOING;
			train_stopCnt[train_index]=0;
		}

		//---------------------------
		//	バス
		//---------------------------
		
		public void StartBus(int stop_address_x, int floor){
		
			// Same slot scheme as StartTrain, with BUS_MAX 2 slots.
			bus_flgExist[now_busIndex]=true;
			bus_pos[now_busIndex].Set(-5000, Camera.DEPART_GLOBAL_BOTTOM+Camera.DEPART_GLOBAL_BLOCK_H*floor, 0);
			bus_v[now_busIndex].Set(BUS_SPEED_VX, 0, 0);
			bus_a[now_busIndex].Set(0, 0, 0);
			bus_floor[now_busIndex]=floor;
			bus_stopAddressX[now_busIndex]=stop_address_x;
			bus_mode[now_busIndex]=VEHICLE_MODE_STANDBY;
			bus_stopCnt[now_busIndex]=0;
			now_busIndex=(now_busIndex+1)%BUS_MAX;

			// Unlike StartTrain, this sets the flag in both directions, so the most recently
			// started bus decides it.
			if(floor==5){
				flg_bus1F=1;
			}else{
				flg_bus1F=0;
			}
			
		}

		/// <summary>
		/// Bus version of InitTrain: it sets GOING and changes neither existence nor the slot
		/// index.
		/// </summary>
		void InitBus(int stop_address_x, int floor, int bus_index){
			bus_pos[bus_index].Set(-5000, Camera.DEPART_GLOBAL_BOTTOM+Camera.DEPART_GLOBAL_BLOCK_H*floor, 0);
			bus_v[bus_index].Set(BUS_SPEED_VX, 0, 0);
			bus_a[bus_index].Set(0, 0, 0);
			bus_floor[bus_index]=floor;
			bus_stopAddressX[bus_index]=stop_address_x;
			bus_mode[bus_index]=VEHICLE_MODE_GOING;
			bus_stopCnt[bus_index]=0;
		}

		//---------------------------
		//	ヘリコプター
		//---------------------------

		public void StartHeli(int goal_addressX, int goal_addressY){
			// Claims the slot at now_heliIndex, overwriting any helicopter still in it.
			heli_flgExist[now_heliIndex]=true;

			// Picks the entry side at random: 1 starts at x 5000 flying left at -30, any other
			// result starts at x -5000 flying right at HELI_INIT_VX.
			int muki=GameUtil.Random(2);
			float pos_x=-5000;
			float vx=HELI_INIT_VX;
			if(muki==1){
				pos_x=5000;
				vx=-30;
			}

			// Starts HELI_INIT_ADD_ADDRESS_Y block heights above the goal floor, with z 48.
			heli_pos[now_heliIndex].Set(pos_x, Camera.DEPART_GLOBAL_BOTTOM+Camera.DEPART_GLOBAL_BLOCK_H*(goal_addressY+HELI_INIT_ADD_ADDRESS_Y), 48);
			heli_v[now_heliIndex].Set(vx, 0, 0);
			heli_a[now_heliIndex].Set(0, 0, 0);
			heli_goalAddress[now_heliIndex][0]=goal_addressX;
			heli_goalAddress[now_heliIndex][1]=goal_addressY;
			heli_mode[now_heliIndex]=VEHICLE_MODE_STANDBY;
			heli_stopCnt[now_heliIndex]=0;
			heli_movePoint[now_heliIndex]=0;

			// The landing point is the goal cell's global position, moved right by 11/10 of a
			// block width and given z 126, the value that the descent's z interpolation ends on.
			Map.GetInstance().SetGlobalPosFromAddress(heli_goalAddress[now_heliIndex][0], heli_goalAddress[now_heliIndex][1], heli_goalPos[now_heliIndex]);

			heli_goalPos[now_heliIndex].x+=Camera.DEPART_GLOBAL_BLOCK_W*11f/10f;
			heli_goalPos[now_heliIndex].y=heli_goalPos[now_heliIndex].y;
			heli_goalPos[now_heliIndex].z=126;

			// The slot index advances only after all goal data has been written to the claimed
			// slot.
			now_heliIndex=(now_heliIndex+1)%HELI_MAX;
		}

		/// <summary>
		/// Repeats the StartHeli setup for an existing slot, including a new random entry side, but
		/// enters GOING and leaves heli_flgExist and now_heliIndex unchanged.
		/// </summary>
		void InitHeli(int goal_addressX, int goal_addressY, int heli_index){
			int muki=GameUtil.Random(2);
			float pos_x=-5000;
			float vx=HELI_INIT_VX;
			if(muki==1){
				pos_x=5000;
				vx=-30;
			}

			heli_pos[heli_index].Set(pos_x, Camera.DEPART_GLOBAL_BOTTOM+Camera.DEPART_GLOBAL_BLOCK_H*(goal_addressY+HELI_INIT_ADD_ADDRESS_Y), 48);
			heli_v[heli_index].Set(vx, 0, 0);
			heli_a[heli_index].Set(0, 0, 0);
			heli_goalAddress[heli_index][0]=goal_addressX;
			heli_goalAddress[heli_index][1]=goal_addressY;
			heli_mode[heli_index]=VEHICLE_MODE_GOING;
			heli_stopCnt[heli_index]=0;
			heli_movePoint[heli_index]=0;

			Map.GetInstance().SetGlobalPosFromAddress(heli_goalAddress[heli_index][0], heli_goalAddress[heli_index][1], heli_goalPos[heli_index]);

			heli_goalPos[heli_index].x+=Camera.DEPART_GLOBAL_BLOCK_W*11f/10f;
			heli_goalPos[heli_index].y=heli_goalPos[heli_index].y;
			heli_goalPos[heli_index].z=126;
		}

		/// <summary>
		/// Matches trains by floor only, ignoring address_x; every existing train on floor
		/// address_y is removed.
		/// </summary>
		public void DeleteTrain(int address_x, int address_y){
			for(int i=0; i<TRAIN_MAX; i++){
				if(train_flgExist[i]==false) continue;
				if(address_y==train_floor[i]){
					train_flgExist[i]=false;
				}
			}
		}

		/// <summary>
		/// Matches buses by floor only, ignoring address_x; every existing bus on that floor is
		/// removed.
		/// </summary>
		public void DeleteBus(int address_x, int address_y){
			for(int i=0; i<BUS_MAX; i++){
				if(bus_flgExist[i]==false) continue;
				if(address_y==bus_floor[i]){
					bus_flgExist[i]=false;
				}
			}
		}

		/// <summary>
		/// Removes only helicopters whose goal address equals both coordinates.
		/// </summary>
		public void DeleteHeli(int address_x, int address_y){
			for(int i=0; i<HELI_MAX; i++){
				if(heli_flgExist[i]==false) continue;
				if(address_x==heli_goalAddress[i][0]
					&& address_y== heli_goalAddress[i][1]){
					heli_flgExist[i]=false;
				}
			}
		}

	//---------------------------
	//	主要メソッド
	//---------------------------

		public void Update(){

			// Wraps to 0 rather than overflowing: at int.MaxValue - 1 the sum is int.MaxValue, and
			// the modulo turns it into 0.
			temp_cnt=(temp_cnt+1)%int.MaxValue;

			// Trains, then buses, then helicopters, each through its own state machine once per
			// call.
			Update_train();
			Update_bus();
			Update_heli();
		}

		void Update_train(){

			for(int i=0; i<TRAIN_MAX; i++){
				// Missing and STANDBY trains neither move nor count.
				if(train_flgExist[i]==false) continue;
				if(train_mode[i]==VEHICLE_MODE_STANDBY) continue;
				if(train_mode[i]==VEHICLE_MODE_GOING){
					// The address is refreshed before the slow-down check so that it reflects the
					// position after the previous frame.
					train_address[i]=Map.GetInstance().GetAddressFromGlobal(train_pos[i], train_address[i]);

					//減速
					if(train_address[i][0]>=train_stopAddressX[i]-1 && train_address[i][0]<=train_address[i][0]){
						Vector3D stopVec=Map.GetInstance().GetGlobalPosFromAdress(train_stopAddressX[i]-1, train_floor[i], update_train_tmp1);
						// Maps 0 to two block widths past that column onto target speeds from
						// TRAIN_SPEED_VX down to 2.5.
						float goal_vx = GameUtil.RateConvert(train_pos[i].x-stopVec.x, 0, 2*Camera.DEPART_GLOBAL_BLOCK_W, TRAIN_SPEED_VX, 2.5f, true);
						// While the train is faster than the target it slows by 1 per frame;
						// otherwise it coasts at its current speed.
						if(train_v[i].x>goal_vx){
							train_a[i].x=TRAIN_SPEED_AX;
						}else{
							train_a[i].x=0;
						}
					}

					// Acceleration is applied to velocity before velocity is applied to position,
					// so a change in a takes effect in the same frame.
					train_v[i].Add(train_a[i]);
					train_pos[i].Add(train_v[i]);

					train_address[i]=Map.GetInstance().GetAddressFromGlobal(train_pos[i], train_address[i]);

					// Arrival means the address column has reached the column after the stop
					// column; the train halts there at once.
					if(train_address[i][0]==train_stopAddressX[i]+1){

						train_a[i].Set(0, 0, 0);
						train_v[i].Set(0,0,0);
						train_mode[i]=VEHICLE_MODE_STOP;

						// Tenant cells are indexed [floor][column]; body_x[0] and body_y[0] point
						// to the cell whose ch_movingGround flag decides whether customers appear.
						data_kasa.Tenant[][] new_tenant=Map.GetInstance().tenant;
						int ch_body_x=new_tenant[train_floor[i]][train_stopAddressX[i]].body_x[0];
						int ch_body_y=new_tenant[train_floor[i]][train_stopAddressX[i]].body_y[0];
						data_kasa.Tenant ch_ten=new_tenant[ch_body_y][ch_body_x];
						if(ch_ten.ch_movingGround){
							HumanManager.GetInstance().AppearCustomer_fromTrain(train_customerNum, 
								train_stopAddressX[i], train_floor[i]);
						}

					}
				}else if(train_mode[i]==VEHICLE_MODE_STOP){
					// Waits TRAIN_MAX_STOPCNT frames, then resets the counter so it starts at 0 on
					// the next stop.
					train_stopCnt[i]++;
					if(train_stopCnt[i]>=TRAIN_MAX_STOPCNT){
						train_stopCnt[i]=0;
						train_mode[i]=VEHICLE_MODE_RETURN;
					}
				}else if(train_mode[i]==VEHICLE_MODE_RETURN){
					train_address[i]=Map.GetInstance().GetAddressFromGlobal(train_pos[i], train_address[i]);

					//加速
					if(train_address[i][0]>=train_stopAddressX[i]+1 && train_address[i][0]<=train_address[i][0]+2){
						// Mirror of the slow-down: over two block widths past the column after the
						// stop, the target rises from 2.5 to TRAIN_SPEED_VX, and acceleration is
						// +1 while the train is below it.
						Vector3D stopVec=Map.GetInstance().GetGlobalPosFromAdress(train_stopAddressX[i]+1, train_floor[i], update_train_tmp1);
						float goal_vx = GameUtil.RateConvert(train_pos[i].x-stopVec.x, 0, 2*Camera.DEPART_GLOBAL_BLOCK_W, 2.5f, TRAIN_SPEED_VX, true);
						if(train_v[i].x<goal_vx){
							train_a[i].x=-1*TRAIN_SPEED_AX;
						}else{
							train_a[i].x=0;
						}
					}

					train_v[i].Add(train_a[i]);
					train_pos[i].Add(train_v[i]);

					// Past x 7000 the train goes back to x -5000 and to STANDBY, but
					// train_flgExist stays true, so the slot still counts for the rail status and
					// is restarted by Start_vehicle.
					if(train_pos[i].x>7000){
						train_pos[i].x=-5000;
						train_mode[i]=VEHICLE_MODE_STANDBY;

						apdat_.frmTest_.SetAllDraw();
					}
				}
			}
		}

		void Update_bus(){
			for(int i=0; i<BUS_MAX; i++){
				if(bus_flgExist[i]==false) continue;
				// This runs before the STANDBY skip, so a parked bus on another floor also clears
				// the flag.
				if(bus_floor[i]!=5){
					flg_bus1F=0;
				}
				if(bus_mode[i]==VEHICLE_MODE_STANDBY) continue;
				if(bus_mode[i]==VEHICLE_MODE_GOING){
					bus_address[i]=Map.GetInstance().GetAddressFromGlobal(bus_pos[i], bus_address[i]);

					//減速
					if(bus_address[i][0]>=bus_stopAddressX[i]-1 && bus_address[i][0]<=bus_address[i][0]){
						Vector3D stopVec=Map.GetInstance().GetGlobalPosFromAdress(bus_stopAddressX[i]-1, bus_floor[i], update_bus_tmp1);
						float goal_vx = GameUtil.RateConvert(bus_pos[i].x-stopVec.x, 0, 2*Camera.DEPART_GLOBAL_BLOCK_W, BUS_SPEED_VX, 2.5f, true);
						if(bus_v[i].x>goal_vx){
							bus_a[i].x=BUS_SPEED_AX;
						}else{
							bus_a[i].x=0;
						}
					}

					bus_v[i].Add(bus_a[i]);
					bus_pos[i].Add(bus_v[i]);

					bus_address[i]=Map.GetInstance().GetAddressFromGlobal(bus_pos[i], bus_address[i]);

					// Arrival is detected exactly as for trains.
					if(bus_address[i][0]==bus_stopAddressX[i]+1){

						bus_a[i].Set(0, 0, 0);
						bus_v[i].Set(0,0,0);
						bus_mode[i]=VEHICLE_MODE_STOP;

						data_kasa.Tenant[][] new_tenant=Map.GetInstance().tenant;
						// Unlike the train, the tenant lookup uses the column after the stop
						// column.
						int ch_body_x=new_tenant[bus_floor[i]][bus_stopAddressX[i]+1].body_x[0];
						int ch_body_y=new_tenant[bus_floor[i]][bus_stopAddressX[i]+1].body_y[0];
						data_kasa.Tenant ch_ten=new_tenant[ch_body_y][ch_body_x];
						if(ch_ten.ch_movingGround){
							HumanManager.GetInstance().AppearCustomer_fromBus(bus_customerNum, 
								bus_stopAddressX[i], bus_floor[i]);
						}

					}
				}else if(bus_mode[i]==VEHICLE_MODE_STOP){
					bus_stopCnt[i]++;
					// The bus waits BUS_MAX_STOPCNT frames at the stop.
					if(bus_stopCnt[i]>=BUS_MAX_STOPCNT){
						bus_stopCnt[i]=0;
						bus_mode[i]=VEHICLE_MODE_RETURN;
					}
				}else if(bus_mode[i]==VEHICLE_MODE_RETURN){
					bus_address[i]=Map.GetInstance().GetAddressFromGlobal(bus_pos[i], bus_address[i]);

					//加速
					if(bus_address[i][0]>=bus_stopAddressX[i]+1 && bus_address[i][0]<=bus_address[i][0]+2){
						Vector3D stopVec=Map.GetInstance().GetGlobalPosFromAdress(bus_stopAddressX[i]+1, bus_floor[i], update_bus_tmp1);
						float goal_vx = GameUtil.RateConvert(bus_pos[i].x-stopVec.x, 0, 2*Camera.DEPART_GLOBAL_BLOCK_W, 2.5f, BUS_SPEED_VX, true);
						if(bus_v[i].x<goal_vx){
							bus_a[i].x=-1*BUS_SPEED_AX;
						}else{
							bus_a[i].x=0;
						}
					}

					bus_v[i].Add(bus_a[i]);
					bus_pos[i].Add(bus_v[i]);

					// Buses are sent back to standby once past x 6000, not 7000 as trains are;
					// flgExist also stays true here.
					if(bus_pos[i].x>6000){
						bus_pos[i].x=-5000;
						bus_mode[i]=VEHICLE_MODE_STANDBY;

						apdat_.frmTest_.SetAllDraw();
					}
				}
			}
		}

		void Update_heli(){

			for(int i=0; i<HELI_MAX; i++){
				if(heli_flgExist[i]==false) continue;
				// A STANDBY helicopter does not move, though its address is still refreshed below.
				if(heli_mode[i]==VEHICLE_MODE_STANDBY){
				}else if(heli_mode[i]==VEHICLE_MODE_GOING){

					heli_oldPos[i].Set(heli_pos[i]);

					// Speed is HELI_INIT_VX while the helicopter is more than a block width from
					// the landing x and eases toward 3 within that last block; the sign points
					// toward the goal, and heli_muki records the facing.
					if(heli_movePoint[i]==0){	//横移動
						float pos_dx=JMath.Abs(heli_pos[i].x-heli_goalPos[i].x);
						float goal_vx= GameUtil.RateConvert(pos_dx, Camera.DEPART_GLOBAL_BLOCK_W, 0, HELI_INIT_VX, 3.0f, true);
						if(heli_pos[i].x>heli_goalPos[i].x){
							goal_vx=-goal_vx;
							heli_muki[i]=0;
						}else{
							heli_muki[i]=1;
						}

						heli_v[i].Set(goal_vx, 0, 0);
						heli_pos[i].Add(heli_v[i]);

						//オーバーしたら目的地点にもどす
						if((heli_oldPos[i].x-heli_goalPos[i].x)*(heli_pos[i].x-heli_goalPos[i].x)<=0){
							heli_pos[i].x=heli_goalPos[i].x;
							heli_movePoint[i]=1;
						}
					}else if(heli_movePoint[i]==1){	//着陸中の停止
						// After a 5-frame pause the helicopter enters the vertical phase facing 0.
						heli_stopCnt[i]++;
						if(heli_stopCnt[i]>=5){
							heli_stopCnt[i]=0;
							heli_movePoint[i]=2;
							heli_muki[i]=0;
						}
					}else if(heli_movePoint[i]==2){	//着陸
						// Descent speed runs from HELI_VY when more than a block height above the
						// goal to -1 close to it.
						float pos_dy=JMath.Abs(heli_pos[i].y-heli_goalPos[i].y);
						float vy=GameUtil.RateConvert(pos_dy, Camera.DEPART_GLOBAL_BLOCK_H, 0, HELI_VY, -1, true);

						heli_v[i].Set(0, vy, 0);
						heli_pos[i].Add(heli_v[i]);

						// end_posY is the cruise altitude used in StartHeli; z goes from 48 there
						// to the goal z at the landing y, so z follows the descent.
						float end_posY=Camera.DEPART_GLOBAL_BOTTOM+Camera.DEPART_GLOBAL_BLOCK_H*(heli_goalAddress[i][1]+HELI_INIT_ADD_ADDRESS_Y);
						heli_pos[i].z=GameUtil.RateConvert(heli_pos[i].y, end_posY, heli_goalPos[i].y, 48, heli_goalPos[i].z, true);

						//オーバーしたら目的地点にもどす
						if((heli_oldPos[i].y-heli_goalPos[i].y)*(heli_pos[i].y-heli_goalPos[i].y)<=0){
							heli_pos[i].y=heli_goalPos[i].y;
						}

						//Voにして設定地点(絶対)に止める
						if(heli_pos[i].y==heli_goalPos[i].y){
							heli_v[i].Set(0,0,0);
							heli_movePoint[i]=3;
						}
					}else if(heli_movePoint[i]==3){	//着陸中の停止
						// The landed pause lasts until the counter reaches 10, the value of
						// BUS_DRAW_STATUS_NONE; movePoint is set to 2 now so that RETURN begins
						// with the lift-off.
						heli_stopCnt[i]++;
						if(heli_stopCnt[i]>=BUS_DRAW_STATUS_NONE){
							heli_stopCnt[i]=0;
							heli_movePoint[i]=2;
							heli_muki[i]=0;
							heli_mode[i]=VEHICLE_MODE_STOP;

							
							// Unlike trains and buses, customers appear at the body cell's
							// coordinates rather than at the stop address.
							data_kasa.Tenant[][] new_tenant=Map.GetInstance().tenant;
							int ch_body_x=new_tenant[heli_goalAddress[i][1]][heli_goalAddress[i][0]].body_x[0];
							int ch_body_y=new_tenant[heli_goalAddress[i][1]][heli_goalAddress[i][0]].body_y[0];
							data_kasa.Tenant ch_ten=new_tenant[ch_body_y][ch_body_x];

	
							if(ch_ten.ch_movingGround){
								HumanManager.GetInstance().AppearCustomer_fromHeli(heli_customerNum, 
									ch_body_x, ch_body_y);
							}

						}
					}
				}else if(heli_mode[i]==VEHICLE_MODE_STOP){
					// When HELI_MAX_STOPCNT frames have passed, the landed position becomes the
					// start point and a random exit at x ±5000, at cruise altitude and z 48,
					// becomes the new goal.
					heli_stopCnt[i]++;
					if(heli_stopCnt[i]>=HELI_MAX_STOPCNT){
						heli_stopCnt[i]=0;
						heli_mode[i]=VEHICLE_MODE_RETURN;

						heli_startPos[i].Set(heli_pos[i]);

						int muki=GameUtil.Random(2);
						float new_pos_x=-5000;
						if(muki==1){
							new_pos_x=5000;
						}

						heli_goalPos[i].Set(new_pos_x, 
							Camera.DEPART_GLOBAL_BOTTOM+Camera.DEPART_GLOBAL_BLOCK_H*(heli_goalAddress[i][1]+HELI_INIT_ADD_ADDRESS_Y), 48);
						heli_movePoint[i]=2;
					}
				}else if(heli_mode[i]==VEHICLE_MODE_RETURN){
					if(heli_movePoint[i]==2){	//離陸
						float pos_dy=JMath.Abs(heli_pos[i].y-heli_startPos[i].y);
						float vy;
						// Within one block height of the start, upward speed grows from 1 toward
						// 20 with distance; higher up it is based on the distance to the cruise
						// altitude and falls back toward 1.
						if(pos_dy<=Camera.DEPART_GLOBAL_BLOCK_H){
							vy=GameUtil.RateConvert(pos_dy, Camera.DEPART_GLOBAL_BLOCK_H, 0, 20, 1.0f, true);
						}else{
							pos_dy=JMath.Abs(heli_pos[i].y-heli_goalPos[i].y);
							vy=GameUtil.RateConvert(pos_dy, Camera.DEPART_GLOBAL_BLOCK_H, 0, 20, 1.0f, true);
						}


						heli_v[i].Set(0, vy, 0);
						heli_pos[i].Add(heli_v[i]);

						float end_posY=Camera.DEPART_GLOBAL_BOTTOM+Camera.DEPART_GLOBAL_BLOCK_H*(heli_goalAddress[i][1]+HELI_INIT_ADD_ADDRESS_Y);
						// z goes from the start z back to 48 as y rises from the landed height to
						// cruise altitude.
						heli_pos[i].z=GameUtil.RateConvert(heli_pos[i].y, heli_startPos[i].y, end_posY, heli_startPos[i].z, 48, true);

						//オーバーしたら目的地点にもどす
						if((heli_oldPos[i].y-heli_goalPos[i].y)*(heli_pos[i].y-heli_goalPos[i].y)<=0){
							heli_pos[i].y=heli_goalPos[i].y;
						}

						//Voにして設定地点(絶対)に止める
						if(heli_pos[i].y==heli_goalPos[i].y){
							heli_v[i].Set(0,0,0);
							heli_stopCnt[i]=0;
							heli_movePoint[i]=1;
						}
					}else if(heli_movePoint[i]==1){	//停止
						heli_stopCnt[i]++;
						if(heli_stopCnt[i]>=5){
							heli_stopCnt[i]=0;
							heli_movePoint[i]=0;
						}
					}else if(heli_movePoint[i]==0){	//横移動
						// Speed is based on the distance from the start point, so it grows from 3
						// to HELI_INIT_VX over the first block width, heading toward the exit x.
						float pos_dx=JMath.Abs(heli_pos[i].x-heli_startPos[i].x);
						float goal_vx= GameUtil.RateConvert(pos_dx, Camera.DEPART_GLOBAL_BLOCK_W, 0, HELI_INIT_VX, 3.0f, true);
						if(heli_pos[i].x>heli_goalPos[i].x){
							goal_vx=-goal_vx;
							heli_muki[i]=0;
						}else{
							heli_muki[i]=1;
						}

						heli_v[i].Set(goal_vx, 0, 0);
						heli_pos[i].Add(heli_v[i]);

						// Once the exit x has been crossed the helicopter goes to STANDBY; x is
						// not snapped and heli_flgExist stays true.
						if((heli_oldPos[i].x-heli_goalPos[i].x)*(heli_pos[i].x-heli_goalPos[i].x)<=0){
							heli_mode[i]=VEHICLE_MODE_STANDBY;

							apdat_.frmTest_.SetAllDraw();
						}
					}
				}

				// Runs for every existing helicopter in every mode, so Draw_heliShadow always
				// reads a current column.
				heli_address[i]=Map.GetInstance().GetAddressFromGlobal(heli_pos[i], heli_address[i]);

			}
		}

	//---------------------------
	//	描画
	//---------------------------

		public void Draw_train(Graphics g){
			// Visibility is computed for all trains first; -1 in the returned array means off
			// screen.
			int[] chInDisplay=ChInDisplay_train();

			for(int i=0; i<TRAIN_MAX; i++){
				if(train_flgExist[i]==false) continue;

				//描画判定
				if(chInDisplay[i]==-1) continue;

				if(train_mode[i]==VEHICLE_MODE_STANDBY) continue;

				// The result points into draw_train_tmp and is overwritten on the next call.
				int[] cam=Camera.ConvertGlobalToCamera(train_pos[i], draw_train_tmp);

				Image img=apdat_.resCom2_.img[49];
				int w=img.GetWidth();
				int h=img.GetHeight();
				// Three copies of image 49 extend left of the camera x, each overlapping the next
				// by 6 pixels: with w 40 their left edges sit at x-108, x-74 and x-40.
				g.DrawImage(apdat_.resCom2_.img[49], (float)(cam[0]-w-w*2+12), (float)(cam[1]-h-Camera.MAP_SCREEN_PASSAGE_LEN-4));
				g.DrawImage(apdat_.resCom2_.img[49], (float)(cam[0]-w-w*1+6), (float)(cam[1]-h-Camera.MAP_SCREEN_PASSAGE_LEN-4));
				g.DrawImage(apdat_.resCom2_.img[49], (float)(cam[0]-w-w*0), (float)(cam[1]-h-Camera.MAP_SCREEN_PASSAGE_LEN-4));
			}
		}

		public void Draw_bus(Graphics g){
			int[] chInDisplay=ChInDisplay_bus();

			for(int i=0; i<BUS_MAX; i++){
				if(bus_flgExist[i]==false) continue;
				if(chInDisplay[i]==-1) continue;
				if(bus_mode[i]==VEHICLE_MODE_STANDBY) continue;

				// The bus image's left edge is at the camera x, and its bottom sits the same
				// distance above the camera y as the train's.
				int[] cam=Camera.ConvertGlobalToCamera(bus_pos[i], draw_bus_tmp);

				Image img=apdat_.resCom2_.img[107];
				int h=img.GetHeight();
				g.DrawImage(apdat_.resCom2_.img[107], (float)(cam[0]), (float)(cam[1]-h-Camera.MAP_SCREEN_PASSAGE_LEN-4));
			}
		}

		public void Draw_heli(Graphics g){

			int[] cam;
			
			// Animation frame from temp_cnt: (temp_cnt%6)/3 gives 0,0,0,1,1,1 during horizontal
			// flight and pauses, and (temp_cnt%4)/2 gives 0,0,1,1 during vertical flight.
			int o=0;	//swing
			for(int i=0; i<HELI_MAX; i++){
				if(heli_flgExist[i]==false) continue;

				if(heli_mode[i]==VEHICLE_MODE_STANDBY) continue;

				
				cam=Camera.ConvertGlobalToCamera(heli_pos[i], draw_heli_tmp);

				// Skips helicopters whose 17 by 10 box above the camera point is not displayable.
				bool ch = Camera.ChDisplayable(cam[0], cam[1]-10, 17, 10);
				if(ch==false) continue;

				if(heli_mode[i]==VEHICLE_MODE_GOING || heli_mode[i]==VEHICLE_MODE_RETURN){
					if(heli_movePoint[i]==0){	//横移動
						o=(temp_cnt%6)/3;
					}else if(heli_movePoint[i]==1){	//停止
						o=(temp_cnt%6)/3;
					}else if(heli_movePoint[i]==2){	//着陸・離陸
						o=(temp_cnt%4)/2;
					}
				}

				// The ordering value follows the screen y, except that z above 96, which is
				// reached only near the landing z of 126, forces a fixed 20.
				int drawIndex=50+cam[1];
				if(heli_pos[i].z>96){
					drawIndex=20;
				}

				// The helicopter is queued on the form with InsertGameObject rather than drawn
				// through g; heli_muki adds 0 or 1 to the value 34.
				apdat_.frmTest_.InsertGameObject(7, 
					i, 
					drawIndex,
					66,34+heli_muki[i],o,
					cam[0], 
					cam[1], 
					false, 
					-1);
			}
		}

		public void Draw_heliShadow(Graphics g){

			int[] cam;
			
			for(int i=0; i<HELI_MAX; i++){
				if(heli_flgExist[i]==false) continue;

				if(heli_mode[i]==VEHICLE_MODE_STANDBY) continue;
				// No shadow is drawn while the helicopter sits landed in STOP.
				if(heli_mode[i]==VEHICLE_MODE_STOP) continue;

				// Also skipped when the tenant cell on the goal floor at the helicopter's current
				// column does not exist.
				data_kasa.Tenant ch_ten=Map.GetInstance().tenant[heli_goalAddress[i][1]][heli_address[i][0]];
				if(ch_ten.flg_exist==false) continue;

				// The shadow is anchored to the goal cell's screen position, while its x follows
				// the helicopter.
				Vector3D ch_pos=Map.GetInstance().GetGlobalPosFromAdress(heli_goalAddress[i][0], heli_goalAddress[i][1], draw_heliShadow_tmp3);
				int[] shadow_cam=Camera.ConvertGlobalToCamera(ch_pos, draw_heliShadow_tmp1);
				cam=Camera.ConvertGlobalToCamera(heli_pos[i], draw_heliShadow_tmp2);


				float end_posY=Camera.DEPART_GLOBAL_BOTTOM+Camera.DEPART_GLOBAL_BLOCK_H*(heli_goalAddress[i][1]+HELI_INIT_ADD_ADDRESS_Y);
				// The shadow offset runs from 11 at cruise altitude to 21 at the landing height;
				// during RETURN it is measured against the start point, because goalPos then holds
				// the exit.
				int shadowPosY=(int)GameUtil.RateConvert(heli_pos[i].y, end_posY, heli_goalPos[i].y, 11, 21, true);
				if(heli_mode[i]==VEHICLE_MODE_RETURN){
					shadowPosY=(int)GameUtil.RateConvert(heli_pos[i].y, end_posY, heli_startPos[i].y, 11, 21, true);
				}

				cam[0]-=3;
				shadow_cam[1]-=shadowPosY;

				g.SetColor(Graphics.GetColorOfRGB(39, 39, 39));
				// Two dark lines, 9 and 11 pixels wide, one above the other, centered 3 pixels
				// left of the helicopter's x.
				g.DrawLine(cam[0]-4, shadow_cam[1], cam[0]+4, shadow_cam[1], 1);
				g.DrawLine(cam[0]-5, shadow_cam[1]-1, cam[0]+5, shadow_cam[1]-1, 1);
			}
		}

		//---------------------------
		//	画面内に居るかどうか
		//---------------------------

		public int[] ChInDisplay_train(){
			// Shared buffer: every entry is reset to -1 first, so trains that are missing or off
			// screen report -1.
			int[] chInDisplay=chInDisplay_train_tmp2;
			for(int i=0; i<chInDisplay.Length; i++){
				chInDisplay[i]=-1;
			}
			for(int i=0; i<TRAIN_MAX; i++){
				if(train_flgExist[i]==false) continue;

				int[] camPos=Camera.ConvertGlobalToCamera(train_pos[i], chInDisplay_train_tmp1);

				Image img=apdat_.resCom2_.img[49];
				int w=img.GetWidth();
				int h=img.GetHeight();

				// Tests the span of the three cars, three image widths left of the camera x,
				// against the game area with AppData.ColRect.
				bool colRes=AppData.ColRect(camPos[0]-w*3, camPos[1]-h-Camera.MAP_SCREEN_PASSAGE_LEN-4,
					camPos[0],  camPos[1]-Camera.MAP_SCREEN_PASSAGE_LEN-4,
					-w*3, 0, 
					TestForm.GetGameWidth(), TestForm.GetGameHeight());

				if(colRes){
					// A visible train reports its floor instead of a flag, so any value other than
					// -1 means visible.
					chInDisplay[i]=train_floor[i];
				}
			}

			return chInDisplay;
		}

		public int[] ChInDisplay_bus(){
			// Same shared-buffer scheme as ChInDisplay_train, with -1 for a bus that is missing or
			// off screen.
			int[] chInDisplay=chInDisplay_bus_tmp2;
			for(int i=0; i<chInDisplay.Length; i++){
				chInDisplay[i]=-1;
			}
			for(int i=0; i<BUS_MAX; i++){
				if(bus_flgExist[i]==false) continue;

				int[] camPos=Camera.ConvertGlobalToCamera(bus_pos[i], chInDisplay_bus_tmp1);

				Image img=apdat_.resCom2_.img[107];
				int w=img.GetWidth();
				int h=img.GetHeight();

				// Tests one image width to the left of the camera x.
				bool colRes=AppData.ColRect(camPos[0]-w*1, camPos[1]-h-Camera.MAP_SCREEN_PASSAGE_LEN-4,
					camPos[0],  camPos[1]-Camera.MAP_SCREEN_PASSAGE_LEN-4,
					-w*1, 0, 
					TestForm.GetGameWidth(), TestForm.GetGameHeight());

				if(colRes){
					chInDisplay[i]=bus_floor[i];
				}
			}

			return chInDisplay;
		}

	//---------------------------
	//	描画（レール関係）
	//---------------------------

		public int GetTrainDrawStatus(int ch_floor){
			//地上階以上なら
			if(ch_floor>=5){
				int last_floor=-1;
				//移動中のデータの中に現在の階があったら
				for(int i=0; i<TRAIN_MAX; i++){
					if(train_flgExist[i]){
						if(ch_floor==train_floor[i]){
							return TRAIN_DRAW_STATUS_RAIL;
						}
						if(last_floor<train_floor[i]){
							last_floor=train_floor[i];
						}
					}
				}
				//動いていなかったら
				if(last_floor==-1) return TRAIN_DRAW_STATUS_NONE;
				if(ch_floor==5){
					// Floor 5 with no train on it gets 1F only if the highest train is at floor 5
					// or above, so trains only below 5 give NONE.
					if(last_floor>=5) return TRAIN_DRAW_STATUS_1F;
					return TRAIN_DRAW_STATUS_NONE;
				}
				//現在の階が動いている列車の最上階よりも上ならば
				if(ch_floor>last_floor){
					return TRAIN_DRAW_STATUS_NONE;
				}else{
					return TRAIN_DRAW_STATUS_AMOUNG;
				}
			}

			// Below floor 5 only a train on exactly that floor draws a rail.
			for(int i=0; i<TRAIN_MAX; i++){
				if(train_flgExist[i]){
					if(ch_floor==train_floor[i]){
						return TRAIN_DRAW_STATUS_RAIL_UNDERG;
					}
				}
			}
			return TRAIN_DRAW_STATUS_NONE;
		}

		/// <summary>
		/// Same scheme for buses, except that floor 5 gets 1F whenever any bus exists, even if all
		/// buses are below floor 5.
		/// </summary>
		public int GetRailDrawStatus(int ch_floor){
			//地上階以上なら
			if(ch_floor>=5){
				int last_floor=-1;
				//移動中のデータの中に現在の階があったら
				for(int i=0; i<BUS_MAX; i++){
					if(bus_flgExist[i]){
						if(ch_floor==bus_floor[i]){
							return BUS_DRAW_STATUS_RAIL;
						}
						if(last_floor<bus_floor[i]){
							last_floor=bus_floor[i];
						}
					}
				}
				//動いていなかったら
				if(last_floor==-1) return BUS_DRAW_STATUS_NONE;
				if(ch_floor==5){
					return BUS_DRAW_STATUS_1F;
				}
				//現在の階が動いているバスの最上階よりも上ならば
				if(ch_floor>last_floor){
					return BUS_DRAW_STATUS_NONE;
				}else{
					return BUS_DRAW_STATUS_AMOUNG;
				}
			}

			for(int i=0; i<BUS_MAX; i++){
				if(bus_flgExist[i]){
					if(ch_floor==bus_floor[i]){
						return BUS_DRAW_STATUS_RAIL_UNDERG;
					}
				}
			}
			// Returns 0, which Draw_rail treats as the train NONE code and draws nothing for.
			return TRAIN_DRAW_STATUS_NONE;
		}

		public void Draw_rail(Graphics g, int rail_status, int dx, int dy){
			// Codes 10 and above are bus codes and lower codes are train codes; a NONE code draws
			// nothing.
			if(rail_status>=BUS_DRAW_STATUS_NONE){
				if(rail_status==BUS_DRAW_STATUS_NONE){
				}else if(rail_status==BUS_DRAW_STATUS_RAIL_UNDERG){
					g.DrawImage(apdat_.resCom2_.img[54], dx, dy);
				}else if(rail_status==BUS_DRAW_STATUS_RAIL){
					// A RAIL floor draws its rail image, plus image 51 one tenant height lower
					// while the matching 1F flag is 0.
					g.DrawImage(apdat_.resCom2_.img[108], dx, dy);
					if(flg_bus1F==0){
						g.DrawImage(apdat_.resCom2_.img[51], dx, dy+Camera.MAP_SCREEN_TENANT_H); 
					}
				}else if(rail_status==BUS_DRAW_STATUS_1F){
					if(flg_bus1F==0){
						g.DrawImage(apdat_.resCom2_.img[53], dx, dy);
					}
				}else if(rail_status==BUS_DRAW_STATUS_AMOUNG){
					if(flg_bus1F==0){
						g.DrawImage(apdat_.resCom2_.img[52], dx, dy);
					}
				}
			}else{
				if(rail_status==TRAIN_DRAW_STATUS_NONE){
				}else if(rail_status==TRAIN_DRAW_STATUS_RAIL_UNDERG){
					g.DrawImage(apdat_.resCom2_.img[54], dx, dy);
				}else if(rail_status==TRAIN_DRAW_STATUS_RAIL){
					g.DrawImage(apdat_.resCom2_.img[50], dx, dy);
					if(flg_train1F==0){
						g.DrawImage(apdat_.resCom2_.img[51], dx, dy+Camera.MAP_SCREEN_TENANT_H); 
					}
				}else if(rail_status==TRAIN_DRAW_STATUS_1F){
					if(flg_train1F==0){
						g.DrawImage(apdat_.resCom2_.img[53], dx, dy);
					}
				}else if(rail_status==TRAIN_DRAW_STATUS_AMOUNG){
					if(flg_train1F==0){
						g.DrawImage(apdat_.resCom2_.img[52], dx, dy);
					}
				}
			}

		}

	//---------------------------
	//	セーブ・ロード
	//---------------------------

		public void Start_vehicle(){
			// Reinitializes every existing slot into GOING at x -5000, which drops the saved
			// position, velocity, mode and counters; helicopters also get a new random entry side.
			for(int i=0; i<VehicleManager.TRAIN_MAX; i++){
				if(train_flgExist[i]==false) continue;
				
				InitTrain(train_stopAddressX[i], train_floor[i], i);
			}
			
			for(int i=0; i<VehicleManager.BUS_MAX; i++){
				if(bus_flgExist[i]==false) continue;
				
				InitBus(bus_stopAddressX[i], bus_floor[i], i);
			}
			
			for(int i=0; i<VehicleManager.HELI_MAX; i++){
				if(heli_flgExist[i]==false) continue;
				
				InitHeli(heli_goalAddress[i][0], heli_goalAddress[i][1], i);
			}
		}

		/// <summary>
		/// Stream layout: the two flags, then for each slot of each kind a boolean followed by its
		/// fields only when it is true; Deserialize must keep exactly this order. now_trainIndex,
		/// now_busIndex and now_heliIndex are not written.
		/// </summary>
		public void Serialize(java.io.OutputStream os){
			StreamUtil.WriteInt(os, flg_train1F);
			StreamUtil.WriteInt(os, flg_bus1F);

			for(int i=0; i<VehicleManager.TRAIN_MAX; i++){
				StreamUtil.WriteBoolean(os, train_flgExist[i]);
				if(train_flgExist[i]==false) continue;
				StreamUtil.WriteFloat(os, train_pos[i].x);
				StreamUtil.WriteFloat(os, train_pos[i].y);
				StreamUtil.WriteFloat(os, train_pos[i].z);

				StreamUtil.WriteFloat(os, train_v[i].x);
				StreamUtil.WriteFloat(os, train_v[i].y);
				StreamUtil.WriteFloat(os, train_v[i].z);
				StreamUtil.WriteFloat(os, train_a[i].x);
				StreamUtil.WriteFloat(os, train_a[i].y);
				StreamUtil.WriteFloat(os, train_a[i].z);
				
				StreamUtil.WriteInt(os, train_floor[i]);
				StreamUtil.WriteInt(os, train_stopAddressX[i]);
				StreamUtil.WriteInt(os, train_address[i][0]);
				StreamUtil.WriteInt(os, train_address[i][1]);
				StreamUtil.WriteInt(os, train_mode[i]);
				StreamUtil.WriteInt(os, train_stopCnt[i]);
			}

			for(int i=0; i<VehicleManager.BUS_MAX; i++){
				StreamUtil.WriteBoolean(os, bus_flgExist[i]);
				if(bus_flgExist[i]==false) continue;
				StreamUtil.WriteFloat(os, bus_pos[i].x);
				StreamUtil.WriteFloat(os, bus_pos[i].y);
				StreamUtil.WriteFloat(os, bus_pos[i].z);

				StreamUtil.WriteFloat(os, bus_v[i].x);
				StreamUtil.WriteFloat(os, bus_v[i].y);
				StreamUtil.WriteFloat(os, bus_v[i].z);
				StreamUtil.WriteFloat(os, bus_a[i].x);
				StreamUtil.WriteFloat(os, bus_a[i].y);
				StreamUtil.WriteFloat(os, bus_a[i].z);
				
				StreamUtil.WriteInt(os, bus_floor[i]);
				StreamUtil.WriteInt(os, bus_stopAddressX[i]);
				StreamUtil.WriteInt(os, bus_address[i][0]);
				StreamUtil.WriteInt(os, bus_address[i][1]);
				StreamUtil.WriteInt(os, bus_mode[i]);
				StreamUtil.WriteInt(os, bus_stopCnt[i]);
			}

			for(int i=0; i<VehicleManager.HELI_MAX; i++){
				StreamUtil.WriteBoolean(os, heli_flgExist[i]);
				if(heli_flgExist[i]==false) continue;
				StreamUtil.WriteFloat(os, heli_pos[i].x);
				StreamUtil.WriteFloat(os, heli_pos[i].y);
				StreamUtil.WriteFloat(os, heli_pos[i].z);

				StreamUtil.WriteFloat(os, heli_oldPos[i].x);
				StreamUtil.WriteFloat(os, heli_oldPos[i].y);
				StreamUtil.WriteFloat(os, heli_oldPos[i].z);

				StreamUtil.WriteFloat(os, heli_goalPos[i].x);
				StreamUtil.WriteFloat(os, heli_goalPos[i].y);
				StreamUtil.WriteFloat(os, heli_goalPos[i].z);

				StreamUtil.WriteFloat(os, heli_startPos[i].x);
				StreamUtil.WriteFloat(os, heli_startPos[i].y);
				StreamUtil.WriteFloat(os, heli_startPos[i].z);

				StreamUtil.WriteFloat(os, heli_v[i].x);
				StreamUtil.WriteFloat(os, heli_v[i].y);
				StreamUtil.WriteFloat(os, heli_v[i].z);
				StreamUtil.WriteFloat(os, heli_a[i].x);
				StreamUtil.WriteFloat(os, heli_a[i].y);
				StreamUtil.WriteFloat(os, heli_a[i].z);

				StreamUtil.WriteInt(os, heli_muki[i]);
				StreamUtil.WriteInt(os, heli_address[i][0]);
				StreamUtil.WriteInt(os, heli_address[i][1]);
				StreamUtil.WriteInt(os, heli_goalAddress[i][0]);
				StreamUtil.WriteInt(os, heli_goalAddress[i][1]);
				StreamUtil.WriteInt(os, heli_mode[i]);
				StreamUtil.WriteInt(os, heli_stopCnt[i]);
				StreamUtil.WriteInt(os, heli_movePoint[i]);
			}

		}

		public void Deserialize(java.io.InputStream stream){
			// Reads in the exact order written by Serialize, into the vectors the constructor
			// allocated.
			flg_train1F=StreamUtil.ReadInt(stream);
			flg_bus1F=StreamUtil.ReadInt(stream);

			for(int i=0; i<VehicleManager.TRAIN_MAX; i++){
				train_flgExist[i]=StreamUtil.ReadBoolean(stream);
				// For a slot read as missing nothing more is read, and its other fields keep their
				// previous contents.
				if(train_flgExist[i]==false) continue;
				train_pos[i].x=StreamUtil.ReadFloat(stream);
				train_pos[i].y=StreamUtil.ReadFloat(stream);
				train_pos[i].z=StreamUtil.ReadFloat(stream);

				train_v[i].x=StreamUtil.ReadFloat(stream);
				train_v[i].y=StreamUtil.ReadFloat(stream);
				train_v[i].z=StreamUtil.ReadFloat(stream);
				train_a[i].x=StreamUtil.ReadFloat(stream);
				train_a[i].y=StreamUtil.ReadFloat(stream);
				train_a[i].z=StreamUtil.ReadFloat(stream);

				train_floor[i]=StreamUtil.ReadInt(stream);
				train_stopAddressX[i]=StreamUtil.ReadInt(stream);
				train_address[i][0]=StreamUtil.ReadInt(stream);
				train_address[i][1]=StreamUtil.ReadInt(stream);
				train_mode[i]=StreamUtil.ReadInt(stream);
				train_stopCnt[i]=StreamUtil.ReadInt(stream);
			}

			for(int i=0; i<VehicleManager.BUS_MAX; i++){
				bus_flgExist[i]=StreamUtil.ReadBoolean(stream);
				if(bus_flgExist[i]==false) continue;
				bus_pos[i].x=StreamUtil.ReadFloat(stream);
				bus_pos[i].y=StreamUtil.ReadFloat(stream);
				bus_pos[i].z=StreamUtil.ReadFloat(stream);

				bus_v[i].x=StreamUtil.ReadFloat(stream);
				bus_v[i].y=StreamUtil.ReadFloat(stream);
				bus_v[i].z=StreamUtil.ReadFloat(stream);
				bus_a[i].x=StreamUtil.ReadFloat(stream);
				bus_a[i].y=StreamUtil.ReadFloat(stream);
				bus_a[i].z=StreamUtil.ReadFloat(stream);

				bus_floor[i]=StreamUtil.ReadInt(stream);
				bus_stopAddressX[i]=StreamUtil.ReadInt(stream);
				bus_address[i][0]=StreamUtil.ReadInt(stream);
				bus_address[i][1]=StreamUtil.ReadInt(stream);
				bus_mode[i]=StreamUtil.ReadInt(stream);
				bus_stopCnt[i]=StreamUtil.ReadInt(stream);
			}

			// Helicopter fields come last, in the same order as Serialize, ending with
			// heli_movePoint.
			for(int i=0; i<VehicleManager.HELI_MAX; i++){
				heli_flgExist[i]=StreamUtil.ReadBoolean(stream);
				if(heli_flgExist[i]==false) continue;
				heli_pos[i].x=StreamUtil.ReadFloat(stream);
				heli_pos[i].y=StreamUtil.ReadFloat(stream);
				heli_pos[i].z=StreamUtil.ReadFloat(stream);

				heli_oldPos[i].x=StreamUtil.ReadFloat(stream);
				heli_oldPos[i].y=StreamUtil.ReadFloat(stream);
				heli_oldPos[i].z=StreamUtil.ReadFloat(stream);

				heli_goalPos[i].x=StreamUtil.ReadFloat(stream);
				heli_goalPos[i].y=StreamUtil.ReadFloat(stream);
				heli_goalPos[i].z=StreamUtil.ReadFloat(stream);

				heli_startPos[i].x=StreamUtil.ReadFloat(stream);
				heli_startPos[i].y=StreamUtil.ReadFloat(stream);
				heli_startPos[i].z=StreamUtil.ReadFloat(stream);

				heli_v[i].x=StreamUtil.ReadFloat(stream);
				heli_v[i].y=StreamUtil.ReadFloat(stream);
				heli_v[i].z=StreamUtil.ReadFloat(stream);
				heli_a[i].x=StreamUtil.ReadFloat(stream);
				heli_a[i].y=StreamUtil.ReadFloat(stream);
				heli_a[i].z=StreamUtil.ReadFloat(stream);
				
				heli_muki[i]=StreamUtil.ReadInt(stream);
				heli_address[i][0]=StreamUtil.ReadInt(stream);
				heli_address[i][1]=StreamUtil.ReadInt(stream);
				heli_goalAddress[i][0]=StreamUtil.ReadInt(stream);
				heli_goalAddress[i][1]=StreamUtil.ReadInt(stream);
				heli_mode[i]=StreamUtil.ReadInt(stream);
				heli_stopCnt[i]=StreamUtil.ReadInt(stream);
				heli_movePoint[i]=StreamUtil.ReadInt(stream);
			}

		}

	}
}
