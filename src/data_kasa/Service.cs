/*
 * Holds one service entry's fixed parameters, read from a tab-separated text line. The columns are
 * a name, a kind, four score values, income and upkeep, stock and price figures, a description,
 * challenge cost and difficulty, and a flag word.
 */
using System;

using kairo;
using kairo.unity.util;
using kairo.unity;

namespace data_kasa
{
    /// <summary>
    /// The constructor fills every field through Load; id_ and flag_ are inherited from BaseData.
    /// </summary>
    public class Service : BaseData
    {
        // *************************************************************
        // ÞŮVXĚReł
        // *************************************************************
        public const int KIND_NORMAL = 0;
        public const int KIND_LOVE = 1;
        public const int KIND_SPEND = 2;
        public const int KIND_ATTACK = 3;
        /// <summary>
        /// kind_ is read as a plain integer, so Load does not check that it is one of these five
        /// values.
        /// </summary>
        public const int KIND_LIMIT = 4;

        // *************************************************************
        // FLAGĚReł
        // *************************************************************
        public const int FLAG_INIT = (1 << 0);

        // *************************************************************
        // 2~ĚöĚ~iid=0Ě=¸ilūLAVXĚš®Ť
        // *************************************************************
        public const int HIGHQUALITYITEM_ID = 0;
        // *************************************************************
        // »Ê2ÌüKiĚÝnü®­ŠĄČĚĹAÇŚŐĚł
        // *************************************************************
        public static int RATE_GETHQITEM = 15;

        // *************************************************************
        // Xg
        // *************************************************************
        public String name_;
        /// <summary>
        /// name_ and explain_ keep the raw column text; every other field is parsed as an integer.
        /// </summary>
        public int kind_;
        public int quality_;
        public int topic_;
        public int serving_;
        public int romance_;
        public int income_;
        public int upkeep_;
        public int stockMax_;
        public int buy_price_;
        public String explain_;
        public int challenge_cost_;
        public int challenge_difficult_;


        // *************************************************************
        // XmĚńÓ
        // *************************************************************
        public Service(int no, String src)
        {

            Load(no, src);
        }



        // *************************************************************
        // îďe[^ĚŹÝ
        // *************************************************************
        public void Load(int no, String src)
        {
            int loop = 0;
            // Columns are read left to right by the shared counter, so the line needs 15
            // tab-separated fields in the order assigned below; a short line fails on the array
            // index.
            String[] ary = StringUtil.Split(src, "\t");
            id_ = java.lang.JInteger.ParseInt(ary[loop++]);
            name_ = ary[loop++];
            kind_ = java.lang.JInteger.ParseInt(ary[loop++]);
            quality_ = java.lang.JInteger.ParseInt(ary[loop++]);
            topic_ = java.lang.JInteger.ParseInt(ary[loop++]);
            serving_ = java.lang.JInteger.ParseInt(ary[loop++]);
            romance_ = java.lang.JInteger.ParseInt(ary[loop++]);
            income_ = java.lang.JInteger.ParseInt(ary[loop++]);
            upkeep_ = java.lang.JInteger.ParseInt(ary[loop++]);
            stockMax_ = java.lang.JInteger.ParseInt(ary[loop++]);
            buy_price_ = java.lang.JInteger.ParseInt(ary[loop++]);
            explain_ = ary[loop++];
            challenge_cost_ = java.lang.JInteger.ParseInt(ary[loop++]);
            challenge_difficult_ = java.lang.JInteger.ParseInt(ary[loop++]);
            flag_ = java.lang.JInteger.ParseInt(ary[loop++]);
        }

    }

}
