/*
 * Parses a comment row of id, type and text. Any further tab-separated columns are joined back
 * with tabs, so the comment text may itself contain tabs.
 */
using System;

using main;
using kairo.unity.util;

namespace data_kasa {
public class CustomerComment : BaseData {
	
	public const int FLAG_INIT = 1;
	
	public CustomerComment(int no,string src)
	{
		Load(no,src);
	}
	
	public int type_;
	public string comment_;
	
	public void Load(int no,string src)
	{
		int num = 0;
		string[] arr_column = StringUtil.Split(src,"\t");
		id_			= java.lang.JInteger.ParseInt(arr_column[num++]);
		type_		= java.lang.JInteger.ParseInt(arr_column[num++]);
		comment_	= arr_column[num++];
		while(num < arr_column.Length) {
			comment_ = comment_ + "\t" + arr_column[num++];
		}
	}
}
}
