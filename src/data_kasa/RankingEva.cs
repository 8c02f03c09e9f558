/*
 * Holds one row of ranking-evaluation parameters read from a tab-separated text line. Load reads
 * them in a fixed column order: an id, four two-element score arrays, two goal values, four month
 * rank-up terms and a flag word.
 */
using System;

using kairo;
using kairo.unity;
using kairo.unity.form;
using kairo.unity.util;
using game_kasa;




namespace data_kasa
{
    /// <summary>
    /// Each instance is filled once by its constructor through Load; the id_ and flag_ it assigns
    /// are inherited from BaseData.
    /// </summary>
    public class RankingEva : BaseData
    {

        public const int FLAG_INIT = (1 << 0);

        /// <summary>
        /// Each of these four arrays takes two consecutive columns, so Load expects exactly two
        /// values per array.
        /// </summary>
        public int   [] eva_income_  = new int  [2];
        public int   [] eva_quality  = new int  [2];
        public int   [] eva_topic    = new int  [2];
        public int   [] eva_older    = new int  [2];
        public int		goal_older;
	    public int		goal_bonus;


        public int monthRankUp_term_income;
	    public int monthRankUp_term_tenantRootNum;
	    public int monthRankUp_term_regularNum;
	    public int monthRankUp_term_tenantId;



        public static int FLG_MONTH_RANK_WIN;
        public static int FLG_RANKING_WIN = 0;



	    // *************************************************************
	    // XmĚńÓ
	    // *************************************************************
        public RankingEva(int no, String src)
        {

            Load(no, src);
        }



        // *************************************************************
	    // îďe[^ĚŹÝ
	    // *************************************************************
        public void Load(int no, String src)
        {
            int loop = 0;
            // Columns are consumed strictly left to right by the loop counter, so the line needs
            // at least 16 tab-separated integer fields in the order assigned below; a short line
            // fails on the array index.
            String[] ary = StringUtil.Split(src, "\t");
            id_				= java.lang.JInteger.ParseInt(ary[loop++]);
            for(int i = 0; i < 2; i++)
            {
                eva_income_			[i] = java.lang.JInteger.ParseInt(ary[loop++]);
            }
            for(int i = 0; i < 2; i++)
            {
                eva_quality			[i] = java.lang.JInteger.ParseInt(ary[loop++]);
            }
            for(int i = 0; i < 2; i++)
            {
                eva_topic			[i] = java.lang.JInteger.ParseInt(ary[loop++]);
            }
            for(int i = 0; i < 2; i++)
            {
                eva_older			[i] = java.lang.JInteger.ParseInt(ary[loop++]);
            }
            goal_older				= java.lang.JInteger.ParseInt(ary[loop++]);
            goal_bonus				= java.lang.JInteger.ParseInt(ary[loop++]);
            monthRankUp_term_income = java.lang.JInteger.ParseInt(ary[loop++]);
            monthRankUp_term_tenantRootNum = java.lang.JInteger.ParseInt(ary[loop++]);
            monthRankUp_term_regularNum = java.lang.JInteger.ParseInt(ary[loop++]);
            monthRankUp_term_tenantId = java.lang.JInteger.ParseInt(ary[loop++]);
            // The flag word is the last column, after the four month rank-up terms.
            flag_ = java.lang.JInteger.ParseInt(ary[loop++]);
        }


    }

}
