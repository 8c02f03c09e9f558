/*
 * One investment project record. It is parsed from a tab-separated row, grouped per area by
 * ApartArea.SetTaskData, and read by ApartArea when a project is unlocked, run and completed.
 */
namespace data_kasa
{
  using kairo.unity.util;
  using java.lang;
  using main;
	
	public class ApartProject2 : BaseData {
		public const int FLAG_INIT = 1;
		public const int FLAG_PLEASE = 2;

		public string name_; //投資計画の名前
		public int area_id_; //投資計画の場所
		public int block_id_; //ブロックの何番目に影響が出るのか。項からはじめて参照
		public int task_id_; //依頼ID

    public string comment_; //説明用コメント

    public int c_id; //依頼してきたお客さんのid
    public string name_request_; //依頼内容 

    public int cost_; //費用
    public int develop_term_; //工期
    public int event_id_; //終わったときに何処に影響を及ぼすのか
		/// <summary>
		/// Paired by index with term_tenantLv_. ApartArea.Update_week reads term_tenantLv_[i] for
		/// each term_tenantId_[i], so the level array must be at least as long.
		/// </summary>
		public int[] term_tenantId_; //解禁条件・必要になるテナントID
		public int[] term_tenantLv_; //解禁条件・必要になるテナントレベル
    public int event_param_; //どの位影響を与えるのか

		public int flag_;

    public ApartProject2(int no, string src) {
      Load(no, src);
    }

    /// <summary>
    /// Leaves every field at its default, including null arrays.
    /// </summary>
    public ApartProject2() {
    }
    

		/// <summary>
		/// Needs fifteen tab-separated fields in order: id, name, area, block, task id, comment,
		/// requester, request text, cost, term, tenant ids, tenant levels, event id, event
		/// parameter, flag. With fewer fields, an index throws.
		/// </summary>
		public void Load(int no, string src) {
	    int ptr = 0;
	    string[] strs = StringUtil.Split(src, "\t");
	    id_ = JInteger.ParseInt(strs[ptr++]);
	    name_ = strs[ptr++];
	    area_id_ = JInteger.ParseInt(strs[ptr++]);
	    block_id_ = JInteger.ParseInt(strs[ptr++]);
	    task_id_ = JInteger.ParseInt(strs[ptr++]);
	    comment_ = strs[ptr++];
	    c_id = JInteger.ParseInt(strs[ptr++]);
	    name_request_ = strs[ptr++];
	    cost_ = JInteger.ParseInt(strs[ptr++]);
	    develop_term_ = JInteger.ParseInt(strs[ptr++]);
		term_tenantId_ = AppData.GetIntArray(strs[ptr++]);
		term_tenantLv_ = AppData.GetIntArray(strs[ptr++]);
	    event_id_ = JInteger.ParseInt(strs[ptr++]);
	    event_param_ = JInteger.ParseInt(strs[ptr++]);
	    flag_ = JInteger.ParseInt(strs[ptr++]);
		}

	}

} // namespace data_kasa
