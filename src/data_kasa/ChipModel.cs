/*
 * Parses one tab-separated row of chip data into public fields, then derives a few values from
 * them. A caller either uses the (no, src) constructor, which calls Load at once, or uses the
 * empty constructor and calls Load later. Until Load runs, the fixed-size arrays hold zeros and
 * like_floor, fukidashi_id_ and mpoint_data are null. Load reads the columns strictly in sequence
 * with one running index, so the column order of the source row is the contract. GetNumNextLvUp
 * and GetLvUpBonus turn the three-number tables in necess_lvUpNum and bonus_lvUp into capped,
 * level-dependent values.
 */
using System;

using main;
using kairo.unity.util;

namespace data_kasa {
public class ChipModel : BaseData {
	
	/// <summary>
	/// Possible values of category_, which Load reads from the fifth column.
	/// </summary>
	public const int CATEGORY_ENVIRONMENT = 0;
	public const int CATEGORY_WORKSHOP = 1;
	public const int CATEGORY_SIGHTSEEING = 2;
	// type_ values: those of Tenant.TYPE_*, a floor being a route and the two kinds of step
	// stairs and escalators.
	public const int TYPE_TENANT = Tenant.TYPE_TENANT;
	public const int TYPE_FLOOR = Tenant.TYPE_ROUTE;
	public const int TYPE_STEP = Tenant.TYPE_STAIR;
	public const int TYPE_TAISYO = Tenant.TYPE_ESCALATOR;
	public const int TYPE_ELEVATOR = Tenant.TYPE_ELEVATOR;
	public const int TYPE_ENTRANCE = Tenant.TYPE_ENTRANCE;
	/// <summary>
	/// Bit values for flag_. Each is a distinct power of two, so several can be combined in one int
	/// and tested independently.
	/// </summary>
	public const int FLAG_INIT = 1;
	public const int FLAG_CONTINUE = 2;
	public const int FLAG_TRAIN = 4;
	public const int FLAG_HELI = 8;
	public const int FLAG_BUS = 16;
	public const int FLAG_BUILD_ONLY_GROUND = 32;
	public const int FLAG_BUILD_ONLY_UNDERG = 64;
	
	public ChipModel()
	{
	}
	public ChipModel(int no, string src)
	{
		Load(no, src);
	}
	
	/// <summary>
	/// Holds the row number passed to Load, not a column of the row.
	/// </summary>
	public int	 	sort_;
	/// <summary>
	/// Each two-element array takes two consecutive columns, with index 0 read first.
	/// </summary>
	public int[] quality_ = new int[2];
	public int[] topic_ = new int[2];
	public int[] serving_ = new int[2];
	public int[] romance_ = new int[2];
	public int[] income_ = new int[2];
	public int[] upkeep_	= new int[2];
	public int[] stock_ = new int[2];
	public int	 	build_cost_;
	public int	 	buy_price_;
	/// <summary>
	/// Three-number tables laid out as [0] base, [1] per-level step and [2] cap; GetNumNextLvUp and
	/// GetLvUpBonus read them.
	/// </summary>
	public int[] necess_lvUpNum = new int[3];
	public int[] bonus_lvUp = new int[3];
	public int	 	num_itemEquip;
	public int[] service_id = new int[5];
	public int	 	rareItem_id;
	/// <summary>
	/// Null when its column is empty; otherwise it holds the floor values remapped by Load.
	/// </summary>
	public int[]	like_floor;
	public int	 	season_id;
	
	public string name_;
	public string base_name_;
	public int	 	kind_;
	public int	 	category_;
	public int	 	img_;
	public int	 	seb_;
	public int	 	frame_;
	public int	 	type_;		
	public int	 	size_yoko_;	
	public int	 	size_tate_;	
	public int[] screen_offset = new int[4];
	public int[][]	mpoint_data;
	public int		haveNum_;
	public string 	explain_;
	public int 		proc_id_;
	public int 		regiIcon_id_;
	public int 		getItemIcon_id_;
	/// <summary>
	/// Unlike like_floor, an empty column gives a zero-length array here, not null.
	/// </summary>
	public int[]	fukidashi_id_;
	public int 		store_lv_;	
	public int 		getHeart_min_;	
	public int 		getHeart_max_;
	public int		removal_;
	public int 		buildWait_;
	
	public void Load(int no, string src)
	{
		sort_ = no;
		int num = 0;
		// num advances once per column read, 58 in all. A row with fewer columns fails on
		// indexing, and extra columns are ignored. The column order differs from the field
		// declaration order; for example, size_yoko_ comes after buildWait_.
		string[] arr_column = StringUtil.Split(src, "\t");
		id_			=		java.lang.JInteger.ParseInt(arr_column[num++]);
		kind_		=		java.lang.JInteger.ParseInt(arr_column[num++]);
		name_		=		arr_column[num++];
		base_name_	=		arr_column[num++];
		category_	=		java.lang.JInteger.ParseInt(arr_column[num++]);
		quality_[0]	=		java.lang.JInteger.ParseInt(arr_column[num++]);
		quality_[1]	=		java.lang.JInteger.ParseInt(arr_column[num++]);
		topic_[0]	=		java.lang.JInteger.ParseInt(arr_column[num++]);
		topic_[1]	=		java.lang.JInteger.ParseInt(arr_column[num++]);
		serving_[0]	=		java.lang.JInteger.ParseInt(arr_column[num++]);
		serving_[1]	=		java.lang.JInteger.ParseInt(arr_column[num++]);
		romance_[0]	=		java.lang.JInteger.ParseInt(arr_column[num++]);
		romance_[1]	=		java.lang.JInteger.ParseInt(arr_column[num++]);
		income_[0]	=		java.lang.JInteger.ParseInt(arr_column[num++]);
		income_[1]	=		java.lang.JInteger.ParseInt(arr_column[num++]);		
		upkeep_[0]	=		java.lang.JInteger.ParseInt(arr_column[num++]);
		upkeep_[1]	=		java.lang.JInteger.ParseInt(arr_column[num++]);
		stock_[0]	=		java.lang.JInteger.ParseInt(arr_column[num++]);
		stock_[1]	=		java.lang.JInteger.ParseInt(arr_column[num++]);
		build_cost_ =		java.lang.JInteger.ParseInt(arr_column[num++]);
		buy_price_	=		java.lang.JInteger.ParseInt(arr_column[num++]);		
		// These loop lengths come from the array sizes, so resizing necess_lvUpNum, bonus_lvUp or
		// service_id changes how many columns are read and shifts every later column.
		for(int i = 0; i < necess_lvUpNum.Length; i++) {
			necess_lvUpNum[i] = java.lang.JInteger.ParseInt(arr_column[num++]);
		}
		for(int i = 0; i < bonus_lvUp.Length; i++) {
			bonus_lvUp[i] = java.lang.JInteger.ParseInt(arr_column[num++]);
		}
		num_itemEquip =		java.lang.JInteger.ParseInt(arr_column[num++]);
		for(int i = 0; i < service_id.Length; i++) {
			service_id[i] = java.lang.JInteger.ParseInt(arr_column[num++]);
		}
		rareItem_id	=		java.lang.JInteger.ParseInt(arr_column[num++]);
		string temp	=		arr_column[num++];
		// An empty like_floor column means no entries and leaves like_floor null.
		if(temp.Equals(string.Empty)) {
			like_floor	=		null;
		}else {
		string[] le	=		StringUtil.Split(temp, ",");
			like_floor	=		new int[le.Length];
			for(int i = 0; i < le.Length; i++) {
				// An entry without B maps n to n+5-1, so "1" becomes 5 and "3" becomes 7. An entry
				// with B drops its first character and maps the rest to 5 minus n, so "B1" becomes
				// 4 and "B2" becomes 3. The two ranges meet with no gap.
				int fi = le[i].IndexOf("B");
				if(fi == -1)like_floor[i]	=	java.lang.JInteger.ParseInt(le[i]) + 5 - 1;
				else {
					le[i] = java.lang.StringEx.SubstringJ(le[i], 1);
					like_floor[i]	=	( -java.lang.JInteger.ParseInt(le[i]) +5 );
				}
			}
		}
		season_id	=		java.lang.JInteger.ParseInt(arr_column[num++]);
		img_		=		java.lang.JInteger.ParseInt(arr_column[num++]);
		seb_		=		java.lang.JInteger.ParseInt(arr_column[num++]);
		frame_		=		java.lang.JInteger.ParseInt(arr_column[num++]);
		type_		=		java.lang.JInteger.ParseInt(arr_column[num++]);
		haveNum_	=		java.lang.JInteger.ParseInt(arr_column[num++]);
		explain_	=		arr_column[num++];
		proc_id_	=		java.lang.JInteger.ParseInt(arr_column[num++]);
		regiIcon_id_=		java.lang.JInteger.ParseInt(arr_column[num++]);
		getItemIcon_id_=	java.lang.JInteger.ParseInt(arr_column[num++]);
		temp		=		arr_column[num++];
		if(temp.Equals(string.Empty)) {
			fukidashi_id_=new int[0];
		}else {
		string[] dge	=		StringUtil.Split(temp, ",");
			fukidashi_id_=		new int[dge.Length];
			for(int i = 0; i < dge.Length; i++) {
				fukidashi_id_[i] = java.lang.JInteger.ParseInt(dge[i]);
			}
		}
		store_lv_	=		java.lang.JInteger.ParseInt(arr_column[num++]);
		getHeart_min_=		java.lang.JInteger.ParseInt(arr_column[num++]);
		getHeart_max_=		java.lang.JInteger.ParseInt(arr_column[num++]);
		buildWait_ 	=		java.lang.JInteger.ParseInt(arr_column[num++]);
		size_yoko_ 	=		java.lang.JInteger.ParseInt(arr_column[num++]);
		size_tate_	=		java.lang.JInteger.ParseInt(arr_column[num++]);
		screen_offset[0]=	java.lang.JInteger.ParseInt(arr_column[num++]);
		screen_offset[1]=	java.lang.JInteger.ParseInt(arr_column[num++]);
		screen_offset[2]=	java.lang.JInteger.ParseInt(arr_column[num++]);
		screen_offset[3]=	java.lang.JInteger.ParseInt(arr_column[num++]);
		mpoint_data	=		AppData.GetInt2Array(arr_column[num++]);
		flag_		=		java.lang.JInteger.ParseInt(arr_column[num++]);
	}
	
	///<summary>
	///次の強化に必要な売上回数を取得
	///</summary>
	public int GetNumNextLvUp(int now_lv)
	{
		// Linear in now_lv and capped at necess_lvUpNum[2]. With {10,5,30}, level 2 gives
		// 10+5*2=20, while level 5 gives 35, which is cut to 30.
		int num = necess_lvUpNum[0] + necess_lvUpNum[1] * now_lv;
		if(num > necess_lvUpNum[2])num = necess_lvUpNum[2];
		return num;
	}
	
	///<summary>
	///強化ボーナスを取得
	///</summary>
	public int GetLvUpBonus(int now_lv)
	{
		// Uses now_lv-1, so level 1 returns the base bonus_lvUp[0]. With {2,3,10}, level 3 gives
		// 2+3*2=8, while level 4 gives 11, which is cut to 10.
		int num = bonus_lvUp[0] + bonus_lvUp[1] * (now_lv - 1);
		if(num > bonus_lvUp[2])num = bonus_lvUp[2];
		return num;
	}
	
	///<summary>
	///横の幅を取得
	///</summary>
	public int GetWidthNum()
	{
		// Returns size_yoko_ as loaded, with no scaling.
		int wide = size_yoko_;
		return wide;
	}
	
	///<summary>
	///高さの幅を取得
	///</summary>
	public int GetHeightNum()
	{
		int hight = size_tate_;
		return hight;
	}
}
}
