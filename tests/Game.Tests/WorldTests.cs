using System.Linq;
using System.Text;
using data_kasa;
using form;
using kairo.unity.ui;
using main;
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

			// From the first rank on, the store's own area offers projects too, under its name.
			AppData apdat = GameRun.NewStoreOnItsScreen();
			FormManager forms = FormManager.GetInstance();
			PlayerData p_data = PlayerData.GetInstance();
			try
			{
				p_data.depart_lv = 1;
				apdat.save_.ints[SaveData.INT__MONTH] = 5;
				apdat.save_.ints[4] = 10799; // the time in the week, at its last moment
				Assert.Contains("マイデパートに投資計画を追加", Frames(600));
			}
			finally
			{
				// A new game (once a process) keeps the menu flags: the next store starts without 投資.
				p_data.flg_game = 0;
				forms.RemoveAllForms();
			}
		}

		[Fact]
		public void TheSpecialFloorDictionaryShowsTheFloorsAndAFormedFloorLastsWhileItsShopsStandTogether()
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

			// A bakery and a café built beside the burger shop of 2F (columns 15, 16-17) form
			// グルメ横丁, whose shops list its bonuses; it lasts while the three stand together.
			AppData apdat = GameRun.NewStoreOnItsScreen();
			FormManager forms = FormManager.GetInstance();
			TestForm game = apdat.frmTest_;
			bool[] exist = PlayerData.GetInstance().spFloor_numExist;
			try
			{
				game.BuildMode(10);
				GameRun.Frame(Canvas.UP);
				GameRun.Frame(Canvas.FIRE);
				Frames(30);
				game.ChangeState(TestForm.STATE_NORMAL);
				game.BuildMode(12);
				GameRun.Frame(Canvas.RIGHT);
				GameRun.Frame(Canvas.FIRE);
				game.ChangeState(TestForm.STATE_NORMAL);
				Frames(600);
				Assert.True(exist[0]);
				// FIRE on the café, again while a talk that time brought took it.
				for (int i = 0; i < 10 && !(forms.GetTopForm() is SubForm { type_: SubForm.TYPE_TENANT_INFO_2 }); i++)
					GameRun.Frame(Canvas.FIRE);
				GameRun.Frame(0);
				Assert.Equal(new[] { "ﾃﾅﾝﾄ情報 2/3", "ﾎﾞｰﾅｽ名", "効果", "グルメ横丁", "品質", "評判", "+15", "+20" },
					GameRun.Frame(Canvas.DOWN).SkipWhile(t => t != "ﾃﾅﾝﾄ情報 2/3").Take(8).ToArray());
				GameRun.Frame(Canvas.RSK);
				// The bakery moved two columns left, then back; then taken down. (Time stands in
				// these modes: the frames after each only read a talk left over and let the build
				// effect end.)
				game.TenantMoveMode();
				foreach (int key in new[] { Canvas.LEFT, Canvas.FIRE, Canvas.LEFT, Canvas.LEFT, Canvas.FIRE })
					GameRun.Frame(key);
				Assert.False(exist[0]);
				game.TenantMoveMode();
				Frames(30);
				foreach (int key in new[] { Canvas.FIRE, Canvas.RIGHT, Canvas.RIGHT, Canvas.FIRE })
					GameRun.Frame(key);
				Assert.True(exist[0]);
				game.DestructMode();
				Frames(30);
				GameRun.Frame(Canvas.FIRE);
				Assert.False(exist[0]);
			}
			finally
			{
				// The game screen is made once a process, and placing it does not end its build
				// effect: the next store starts it idle.
				game.buildEffectWait_ = 0;
				forms.RemoveAllForms();
			}
		}

		/// <summary>Frames of the game screen, FIRE reading the talks that it opens; the texts that they drew.</summary>
		private static string[] Frames(int count)
		{
			return Enumerable.Range(0, count).SelectMany(i =>
				GameRun.Frame(FormManager.GetInstance().GetTopForm() == AppData.GetInstance().frmTest_ ? 0 : Canvas.FIRE)).ToArray();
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
