/*
 * Parses an event row into an id, a name, a type and two command scripts, and offers static
 * helpers over scripts and event arrays. A script is a jagged int array built by ReadScript.
 * CheckScript looks for a command code in the first number of each row, and Search finds an
 * event's array index by id.
 */
using System;

using main;
using kairo.unity.util;

namespace data_kasa {
public class EventData : BaseData {

	public const int TYPE_SYSTEM = 0;

	public const int TERM_NG = 0;
	public const int TERM_MONEY = 1;
	public const int TERM_EVENT = 2;
	public const int TERM_YEAR = 3;
	public const int TERM_MONTH = 4;
	public const int TERM_WEEK = 5;
	public const int TERM_HOUR = 6;
	public const int TERM_FIND_ITEM = 7;
	public const int TERM_FIND_CHIP = 8;
	public const int TERM_COVER_POWER = 9;
	public const int TERM_ESTIMATION_ROOM = 10;
	public const int TERM_ESTIMATION_DISH = 11;
	public const int TERM_ESTIMATION_SPRING = 12;
	public const int TERM_ESTIMATION_FACILITY = 13;
	public const int TERM_ESTIMATION_TOTAL = 14;
	public const int TERM_LOCATION_LEVEL = 15;
	public const int TERM_SPECIAL = 16;

	public const int SCR_MONEY = 0;
	public const int SCR_EVENT = 1;
	public const int SCR_TALK = 2;
	public const int SCR_NEWS = 3;
	public const int SCR_EVTMSG = 4;
	public const int SCR_DELAY = 5;
	public const int SCR_FIND_ITEM = 6;
	public const int SCR_RESEARCH_ITEM = 7;
	public const int SCR_FIND_CHIP = 8;
	public const int SCR_WAIT = 9;
	public const int SCR_FLAG_ON = 10;
	public const int SCR_FLAG_OFF = 11;
	public const int SCR_CUSTOEMR = 12;
	public const int SCR_SPECIAL = 13;
	public const int SCR_HEART = 14;
	public const int SCR_POPULAR = 15;

	public string name_;
	public int type_;
	public int[][] termsScript_;
	public int[][] execsScript_;

	public EventData() {
	}
	/// <summary>
	/// The parameterless constructor leaves every field unset until Load is called.
	/// </summary>
	public EventData(string src) {
		Load(src);
	}

	public void Load(string src)
	{
		int num = 0;
		string[] arr_column = StringUtil.Split(src, "\t");
		id_				= java.lang.JInteger.ParseInt(arr_column[num++]);
		name_			= arr_column[num++];
		type_			= java.lang.JInteger.ParseInt(arr_column[num++]);
		termsScript_ 	= ReadScript(arr_column[num++]);
		execsScript_ 	= ReadScript(arr_column[num++]);
	}

	public static int[][] ReadScript(string source)
	{
		// Null or empty text gives zero rows, never null, so callers can loop without a null
		// check.
		if (source == null || java.lang.StringEx.Length(source) == 0)	return new int[0][];
		// '&' separates commands and ',' separates numbers, so "1,500&3,2,7" becomes
		// {{1,500},{3,2,7}}; rows may differ in length.
		string[] str_line = StringUtil.Split(source, "&");
		int[][] ret = new int[str_line.Length][];
		for (int y = 0; y < str_line.Length; y++)
		{
			string[] str_column = StringUtil.Split(str_line[y], ",");
			ret[y] = new int[str_column.Length];
			for (int x = 0; x < str_column.Length; x++)
			{
				ret[y][x] = java.lang.JInteger.ParseInt(str_column[x]);
			}
		}
		return ret;
	}

	public static bool CheckScript(int[][] script, int scrId)
	{
		bool ret = false;
		for (int i = 0; i < script.Length; i++)
		{
			// Matches only the first number of each row, so every row must have at least one
			// element.
			if (script[i][0] == scrId)	{ ret = true; break; }
		}
		return ret;
	}

	public static int Search(EventData[] events, int id)
	{
		for (int i = 0; i < events.Length; i++)
		{
			// Linear scan by id_ that returns the first match's index, or -1 when none matches.
			if (events[i].id_ == id)	return i;
		}
		return -1;
	}
}
}
