using System.Text;
using Xunit;

namespace Game.Tests
{
	/// <summary>The customers, the areas, the special floors and the events that the simulation pushes.</summary>
	public class WorldTests
	{
		/// <summary>情報 > お客一覧 from the main menu: 情報 is its third item, its fourth once 投資 is offered.</summary>
		private const string CUSTOMER_LIST = "LSK\nwait 3\nDOWN\nDOWN\nFIRE\nwait 3\nDOWN\nDOWN\nFIRE\nwait 3\n";
		private const string CUSTOMER_LIST_WITH_AREAS = "LSK\nwait 3\nDOWN\nDOWN\nDOWN\nFIRE\nwait 3\nDOWN\nDOWN\nFIRE\nwait 3\n";

		/// <summary>Time passing on the game screen, with FIRE closing the windows that it opens.</summary>
		private static string Play(int times)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < times; i++)
				sb.Append("wait 100\nFIRE\nFIRE\nFIRE\nFIRE\n");
			return sb.ToString();
		}

		[Fact]
		public void TheCustomerListShowsTheCustomersOfTheTableWithTheirHints()
		{
			string output = GameRun.Run(GameRun.NEW_GAME + CUSTOMER_LIST
				+ "RIGHT\nRIGHT\nwait 2\nscreen\n"
				+ "FIRE\nwait 60\nscreen\n"
				+ "FIRE\nwait 2\nRIGHT\nRIGHT\nwait 2\nscreen\n");
			Assert.Contains("お客リスト 2/3", output);
			Assert.Contains("全地域お客数一覧", output);
			Assert.Contains("No,16", output);
			Assert.Contains("全地域お客数", output);
			Assert.Contains("8人", output);
			// No.1, not yet a regular: the hint of customer.txt.
			Assert.Contains("一見情報", output);
			Assert.Contains("花屋の品質", output);
			Assert.Contains("で常連に変化", output);
			Assert.Contains("季節のお花がそろうお店", output);
			Assert.Contains("主婦", output);
			Assert.Contains("お客リスト 3/3", output);
			Assert.Contains("常連一覧", output);
			Assert.Contains("0人", output);
		}

		[Fact]
		public void AnAreaProjectThatIsPaidForFinishesAndBringsItsCustomers()
		{
			// The first projects are offered in the sixth month; the town opens over the store.
			string output = GameRun.Run(GameRun.NEW_GAME + Play(160)
				+ "LSK\nwait 3\nDOWN\nFIRE\nwait 60\nFIRE\nwait 60\nFIRE\nwait 5\n"
				+ "LEFT\nwait 30\nscreen\nFIRE\nwait 2\nFIRE\nwait 2\nscreen\nFIRE\nwait 2\n"
				+ Play(20) + CUSTOMER_LIST_WITH_AREAS + "RIGHT\nRIGHT\nwait 2\nscreen\n");
			Assert.Contains("周辺地域 1/4", output);
			Assert.Contains("住宅街に子どもが遊べる公園をつくります", output);
			Assert.Contains("子どもの遊び場がほしいの", output);
			Assert.Contains("費用 200万円", output);
			// Finished, it finds the customers of 住宅街 that wait for its first project.
			Assert.Contains("全地域お客数一覧", output);
			Assert.Contains("No,5", output);
			Assert.Contains("No,6", output);
			Assert.Contains("10人", output);
		}

		[Fact]
		public void TheSpecialFloorDictionaryShowsTheFloorsKnownFromTheStart()
		{
			// 情報, then ﾌﾛｱ辞典 (its last item), and its first-visit hint.
			string output = GameRun.Run(GameRun.NEW_GAME
				+ "LSK\nwait 3\nDOWN\nDOWN\nFIRE\nwait 3\nUP\nFIRE\nwait 60\nFIRE\nwait 3\nscreen\n");
			Assert.Contains("専門フロア辞典 1/1", output);
			Assert.Contains("グルメ横丁", output);
			Assert.Contains("建設不可", output);
			Assert.Contains("ベーカリー", output);
			Assert.Contains("喫茶店", output);
			Assert.Contains("ハンバーガー店", output);
			Assert.Contains("+15", output);
			Assert.Contains("店内に存在しません", output);
		}

		[Fact]
		public void TheRankUpReminderOpensTheRankUpApplication()
		{
			// After some months the secretary shows the conditions; then 行動 > ﾗﾝｸｱｯﾌﾟ takes
			// the application, which a new store cannot pass yet (no 喫茶店).
			string output = GameRun.Run(GameRun.NEW_GAME + Play(230)
				+ "LSK\nwait 3\nDOWN\nDOWN\nFIRE\nwait 3\nFIRE\nwait 3\nscreen\nFIRE\nwait 3\nscreen\n");
			Assert.Contains("ランクアップ条件", output);
			Assert.Contains("4軒以上", output);
			Assert.Contains("喫茶店を建設する", output);
			Assert.Contains("未達成", output);
			Assert.Contains("申請する", output);
			Assert.DoesNotContain("まだランクアップの審査は受けられません", output);
			Assert.Contains("会話ウィンドウ", output);
		}

		[Fact]
		public void TheFirstCustomerIsAnnouncedInATalk()
		{
			string output = GameRun.Run(GameRun.NEW_GAME + "wait 600\nscreen\n");
			Assert.Contains("会話ウィンドウ", output);
			Assert.Contains("最初のお客さんがやって来まし", output);
			Assert.Contains("姫山ﾃﾞﾊﾟｰｺ", output);
		}
	}
}
