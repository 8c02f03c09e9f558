/*
 * Parses one tab-separated clerk row into public fields. The only constructor takes the row text
 * and calls Load, so every Clerk is built from a row. Load reads 18 columns in a fixed order with
 * one running index, so the row layout must match it column for column.
 */
using System;

using main;
using kairo.unity.util;

namespace data_kasa {
public class Clerk : BaseData {
	
	public Clerk(int no, string src)
	{
		Load(no, src);
	}
	
	public const int FLAG_INIT = 1;
	/// <summary>
	/// Static and writable, so this is one value shared by every Clerk, not a per-clerk setting.
	/// </summary>
	public static int DISCOVER_RARESKILL = 0;
	
	public string name_;
	public int imgId_;
	public int sebId_walk;
	public int sebId_action;
	public string comeFrom_;
	public string age_;
	public int tender_;
	public int sharp_;
	public int contract_;
	public int salary_;
	public int bonus_tenantKind_;
	public int bonus_param_;
	public string explain_;
	public int talkId_employ_;
	public int talkId_sack_;
	public int needHeartNum_;
	public int appear_lv_;
	/// <summary>
	/// Bitmask read from the last column; FLAG_INIT is its only named bit here.
	/// </summary>
	public int flag_;		
	
	public void Load(int no, string src)
	{
		int num = 0;
		// The order here is the row layout: tender_ follows age_, and appear_lv_ comes just before
		// flag_.
		string[] arr_column = StringUtil.Split(src, "\t");
		id_			=		java.lang.JInteger.ParseInt(arr_column[num++]);
		name_		=		arr_column[num++];
		imgId_		=		java.lang.JInteger.ParseInt(arr_column[num++]);
		sebId_walk	=		java.lang.JInteger.ParseInt(arr_column[num++]);
		sebId_action=		java.lang.JInteger.ParseInt(arr_column[num++]);
		comeFrom_	=		arr_column[num++];
		age_		=		arr_column[num++];
		tender_ 	=		java.lang.JInteger.ParseInt(arr_column[num++]);
		sharp_		=		java.lang.JInteger.ParseInt(arr_column[num++]);
		contract_	=		java.lang.JInteger.ParseInt(arr_column[num++]);
		salary_		=		java.lang.JInteger.ParseInt(arr_column[num++]);
		bonus_tenantKind_=	java.lang.JInteger.ParseInt(arr_column[num++]);
		bonus_param_=		java.lang.JInteger.ParseInt(arr_column[num++]);
		explain_	=		arr_column[num++];
		talkId_employ_=		java.lang.JInteger.ParseInt(arr_column[num++]);
		talkId_sack_=		java.lang.JInteger.ParseInt(arr_column[num++]);
		appear_lv_	=		java.lang.JInteger.ParseInt(arr_column[num++]);
		flag_		=		java.lang.JInteger.ParseInt(arr_column[num++]);
	}
}
}
