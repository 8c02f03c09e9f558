/*
 * Combines a customer's static row data, parsed by Load from tab-separated text, with per-game
 * state that NewGame resets and that Serialize and Deserialize save and restore. NewGame and
 * Deserialize both size toRegular_numCome from toRegular_param, so Load must run before either.
 * During play, Ch_regularRoadTenant reports whether a tenant kind counts toward this customer
 * becoming regular. Set_regularRoadParam makes that change once a tenant's quality reaches the
 * stored threshold, pushing forms onto AppData's form stack and raising one-time player events.
 * SetSpecislCharaId rewrites the shared static ID_ fields by scanning AppData's customer array.
 */
using System;

using main;
using game_kasa;
using form;
using kairo.unity.util;

namespace data_kasa {
public class Customer : BaseData {
	
	/// <summary>
	/// Bits of flag_; FLAG_REGULAR makes NewGame start the customer as regular.
	/// </summary>
	public const int FLAG_INIT = 1;
	public const int FLAG_REGULAR = 2;
	
	public const int CUSTOMER_ID_ITIGEN	 = 0;
	public const int CUSTOMER_ID_REGULAR = 1;
	public const int CUSTOMER_ID_CLERK   = 2;
	
	public const int REGULAR_BONUS_ID_NONE		= 0;
	public const int REGULAR_BONUS_ID_TENANT	= 1;
	public const int REGULAR_BONUS_ID_CUSTOMER	= 2;
	public const int REGULAR_BONUS_ID_HEART		= 3;
	public const int REGULAR_BONUS_ID_POPULAR	= 4;
	public const int REGULAR_BONUS_ID_CLERK		= 5;
	public const int REGULAR_BONUS_ID_MONEY		= 6;
	
	public const string HISHOKO_NAME = "姫山ﾃﾞﾊﾟｰｺ";
	public const string PUMPKIN_NAME = "ﾊﾟﾝﾌﾟｷﾝ商会";
	
	/// <summary>
	/// Each row is {base, per-level step, cap} for GetSatisfactoryPoint, and its first index
	/// selects the row, 0 to 4.
	/// </summary>
	public static readonly int[][] SATISFACTORY_PARAM = {
		new int[]{ 10,   5,  100},
		new int[]{ 30,  10,  200},
		new int[]{ 70,  20,  300},
		new int[]{100,  30,  500},
		new int[]{1000,100, 5000},
	};
	
	public static int CLERK_OFFSET = 1;
	
	/// <summary>
	/// Defaults that SetSpecislCharaId overwrites with array indexes. A field keeps its default if
	/// no customer matches its image id.
	/// </summary>
	public static int ID_KAIRO = 69;
	public static int ID_ABUFARA = 57;
	public static int ID_TINPANG = 84;
	public static int ID_SOFUKO = 83;
	
	public Customer(int no, string src)
	{
		Load(no, src);
	}

	/// <summary>
	/// Leaves every field at its default except hobby_, which its initializer allocates. Load must
	/// run before NewGame or Deserialize, both of which read toRegular_param.
	/// </summary>
	public Customer() {
	}
	
	public string 	name_;
	public string	job_;
	public int 		imgId_;			
	public int 		apartArea_id_;	
	public int 		appearApart_taskId_;
	public int 		money_;
	public int[] hobby_ = new int[3];		//人形・たたみ・花
	public int[] 	toRegular_kind;	//kindID
	public int[] 	toRegular_param;	//工房・お品書き・美化の基礎品質より
	public string 	toRegular_hintParam;
	public string 	toRegular_hint;	//ヒント文  \は<br>に変換
    public int regularBonus_id_;
    public int regularBonus_param_; //特典ヒント用
	public int[] 	regular_commentId;	//常連客のコメント
	public int 		buy_num;
	public int 		satisfactory_grade;
	public int 		flag_;			
	
	public void Load(int no, string src)
	{
		int num = 0;
		string[] arr_column = StringUtil.Split(src, "\t");
		id_					=	java.lang.JInteger.ParseInt(arr_column[num++]);
		name_				=	arr_column[num++];
		job_				=	arr_column[num++];
		imgId_				=	java.lang.JInteger.ParseInt(arr_column[num++]);
		apartArea_id_		=	java.lang.JInteger.ParseInt(arr_column[num++]);
		appearApart_taskId_	=	java.lang.JInteger.ParseInt(arr_column[num++]);
		money_				=	java.lang.JInteger.ParseInt(arr_column[num++]);
		hobby_[0]			=	java.lang.JInteger.ParseInt(arr_column[num++]);
		hobby_[1]			=	java.lang.JInteger.ParseInt(arr_column[num++]);
		hobby_[2]			=	java.lang.JInteger.ParseInt(arr_column[num++]);
		toRegular_kind		=	AppData.GetIntArray(arr_column[num++]);
		toRegular_param		=	AppData.GetIntArray(arr_column[num++]);
		toRegular_hintParam	= 	arr_column[num++];
		toRegular_hint		=	arr_column[num++];
		toRegular_hint		=	StringUtil.Replace(toRegular_hint, "\\", "<br>");
		regularBonus_id_	=	java.lang.JInteger.ParseInt(arr_column[num++]);
		regularBonus_param_	=	java.lang.JInteger.ParseInt(arr_column[num++]);
		regular_commentId	=	AppData.GetIntArray(arr_column[num++]);
		buy_num				=	java.lang.JInteger.ParseInt(arr_column[num++]);
		satisfactory_grade	=	java.lang.JInteger.ParseInt(arr_column[num++]);
		flag_				=	java.lang.JInteger.ParseInt(arr_column[num++]);
	}
	
	/// <summary>
	/// The runtime state below is not read from the row. Serialize saves all of it except
	/// regular_chipModelId.
	/// </summary>
	public bool flg_inDepart;
	public bool flg_inRivalDepart;
	/// <summary>
	/// 1 once the customer is regular and 0 before; Set_regularRoadParam and Ch_regularRoadTenant
	/// both stop at 1.
	/// </summary>
	public int regular_info;
	public int num_comeDepart;
	public int param_happy;
	public int num_buyItem;
	/// <summary>
	/// Per-entry quality thresholds, parallel by index to toRegular_kind.
	/// </summary>
	public int[]  toRegular_numCome;
	public int satisfactory_lv;
	public int regular_chipModelId;
	
	public void NewGame()
	{
		flg_inDepart = false;
		// Customers flagged regular in the data start a new game already regular.
		if(kairo.unity.util.BitUtil.Check(flag_,FLAG_REGULAR)) {
			regular_info = 1;
		}else {
			regular_info = 0;
		}
		// Copies the thresholds so that later changes to toRegular_numCome leave toRegular_param
		// intact.
		toRegular_numCome = new int[toRegular_param.Length];
		for(int i = 0; i < toRegular_param.Length; i++) {
			toRegular_numCome[i] = toRegular_param[i];
		}
		// Guarantees at least one element, so the count Serialize writes matches what Deserialize
		// reads, since Deserialize applies the same minimum of one.
		if(toRegular_numCome.Length == 0)
			toRegular_numCome = new int[1];
	}
	
	///<summary>
	///極秘:セーブ用
	///</summary>
	public void Serialize(java.io.OutputStream os)
	{
		// The field order here must stay in step with Deserialize. Changing one without the other
		// makes every later value load shifted.
		StreamUtil.WriteBoolean(os, flg_inDepart);
		StreamUtil.WriteBoolean(os, flg_inRivalDepart);
		StreamUtil.WriteInt(os, regular_info);

		StreamUtil.WriteInt(os, num_comeDepart);
		StreamUtil.WriteInt(os, param_happy);
		StreamUtil.WriteInt(os, num_buyItem);
		// Writes toRegular_numCome.Length ints with no count prefix; Deserialize recomputes that
		// count from toRegular_param.
		for(int i = 0; i < toRegular_numCome.Length; i++) {
			StreamUtil.WriteInt(os, toRegular_numCome[i]);
		}
		StreamUtil.WriteInt(os, satisfactory_lv);
	}

	///<summary>
	///極秘:ロード用
	///</summary>
	public void Deserialize(java.io.InputStream stream)
	{
		flg_inDepart = StreamUtil.ReadBoolean(stream);
		flg_inRivalDepart = StreamUtil.ReadBoolean(stream);
		regular_info = StreamUtil.ReadInt(stream);

		num_comeDepart = StreamUtil.ReadInt(stream);
		param_happy = StreamUtil.ReadInt(stream);
		num_buyItem = StreamUtil.ReadInt(stream);
		// Sized from the loaded row, so the row data must match what it was when the save was
		// written, or the counts will not line up.
		toRegular_numCome = new int[toRegular_param.Length];
		if(toRegular_numCome.Length == 0)
			toRegular_numCome = new int[1];
		for(int i = 0; i < toRegular_numCome.Length; i++) {
			toRegular_numCome[i] = StreamUtil.ReadInt(stream);
		}
		if(toRegular_numCome.Length == 0)
			toRegular_numCome = new int[1];
		satisfactory_lv = StreamUtil.ReadInt(stream);
	}
	
	///<summary>
	///極秘:	客を出発させない。
	///</summary>
	public void Depart_out(){
		flg_inDepart = false;
		num_buyItem = 0;
	}
	
	///<summary>
	///極秘:工房の常連客ルートパラメータ取得	Tenant
	///</summary>
	public void Set_regularRoadParam(Human_K human_k, int tenant_id, TenantData t_data) {
		// A customer who is already regular is never promoted again.
		if(regular_info == 1) return;
		for(int i = 0; i < toRegular_kind.Length; i++) {
			if(toRegular_kind[i] != tenant_id) continue;
			// toRegular_numCome[i] is the threshold for the i-th listed tenant kind, and quality
			// equal to it is enough.
			if(t_data.GetQuality() >= toRegular_numCome[i]) {
				regular_info = 1;
				PlayerData pd = PlayerData.GetInstance();
				// The talk form appears only for the first customer ever to turn regular, guarded
				// by a one-time player event bit.
				if(!BitUtil.Check(pd.flg_eventAct2,PlayerData.EVENT_ACT2_INIT_REGULAR)) {
					pd.flg_eventAct2 = BitUtil.On(pd.flg_eventAct2,PlayerData.EVENT_ACT2_INIT_REGULAR);
					SubForm sub_ = SubForm.MakeTalkForm(117,AppData.GetInstance().save_.strs[0] + "\t" + t_data.parent.chip_tenant.name_);
					AppData.GetInstance().frmTest_.Push(sub_);
					sub_.humanCharaIndex_= id_;
				}
				// Form 75 carries the customer id, plus in value2_ the chip id of the tenant that
				// triggered the promotion.
				SubForm sub =new SubForm(75,id_);
				sub.value2_ = t_data.parent.chip_tenant.id_;
				AppData.GetInstance().frmTest_.Push(sub);
				regular_chipModelId = t_data.parent.chip_tenant.id_;
				PlayerData.GetInstance().Cal_departSalePoint(2,0);
				bool flg_ = false;
				AppData at_ = AppData.GetInstance();
				// Checks whether any customer is still non-regular. If none is, event 28 fires
				// once, guarded by another player event bit.
				for(int j = 0; j < at_.customer.Length; j++) {
					if(at_.customer[j].regular_info == 0) {
						flg_ = true;
						break;
					}
				}
				if(flg_ == false) {
					if(!BitUtil.Check(pd.flg_eventAct3,PlayerData.EVENT_ACT3_REGULARNUM88)) {
						pd.flg_eventAct3 = BitUtil.On(pd.flg_eventAct3,PlayerData.EVENT_ACT3_REGULARNUM88);
						AppData.GetInstance().ExecEvent(28,AppData.GetInstance().save_.strs[0]);
					}
				}
				// Returns after the first matching entry, so one call promotes at most once and
				// runs these effects once.
				return;
			}
		}
	}
	
	///<summary>
	///極秘:工房ルートの常連ルートか
	///</summary>
	public bool Ch_regularRoadTenant(Human_K human_k, int tenant_id) {
		// Returns true only while the customer is not yet regular and tenant_id appears in
		// toRegular_kind; quality is not checked here.
		if(regular_info == 1) return false;
		for(int i = 0; i < toRegular_kind.Length; i++) {
			if(toRegular_kind[i] == tenant_id) {
				return true;
			}
		}
		return false;
	}

	public int GetSatisfactoryPoint(int satisfactory_id, int satisfactory_lv)
	{	int ret;
		// Linear in level and capped. Id 1 at level 5 gives 30+5*10=80, while id 0 at level 20
		// gives 10+20*5=110, which is cut to 100. The satisfactory_lv parameter hides the field of
		// the same name.
		ret = Customer.SATISFACTORY_PARAM[satisfactory_id][0] + satisfactory_lv * Customer.SATISFACTORY_PARAM[satisfactory_id][1];
		if(ret > Customer.SATISFACTORY_PARAM[satisfactory_id][2]) ret = Customer.SATISFACTORY_PARAM[satisfactory_id][2];
		return ret;
	}

	public static void SetSpecislCharaId()
	{
		// Each image id maps, in this order, to one static ID_ field. The first customer with a
		// matching imgId_ is chosen.
		int[] img_id = {86, 12, 78, 85};
		AppData appData = AppData.GetInstance();
		for (int i = 0; i < appData.customer.Length; i++)
		{
			if (img_id[0] == appData.customer[i].imgId_)		{ Customer.ID_KAIRO = i; break; }
		}
		for (int i = 0; i < appData.customer.Length; i++)
		{
			if (img_id[1] == appData.customer[i].imgId_)		{ Customer.ID_ABUFARA = i; break; }
		}
		for (int i = 0; i < appData.customer.Length; i++)
		{
			if (img_id[2] == appData.customer[i].imgId_)		{ Customer.ID_TINPANG = i; break; }
		}
		for (int i = 0; i < appData.customer.Length; i++)
		{
			if (img_id[3] == appData.customer[i].imgId_)		{ Customer.ID_SOFUKO = i; break; }
		}
		Log.Info("■Customer.java setSpecislCharaId() ID_KAIRO = " + Customer.ID_KAIRO + ", ID_ABUFARA = " + Customer.ID_ABUFARA + ", ID_TINPANG = " + Customer.ID_TINPANG + ", ID_SOFUKO = " + Customer.ID_SOFUKO, null);
	}
}
}
