using System;
using System.Linq;
using data_kasa;
using form;
using kairo.unity;
using kairo.unity.ui;
using main;
using Xunit;

namespace Game.Tests
{
	/// <summary>The main menu and its sub-menus, building, the tenant windows.</summary>
	public class MenuTests
	{
		/// <summary>The texts that the screens drew, one a line, without their positions.</summary>
		private static string[] Texts(string output)
		{
			return output.Split('\n').Select(line => line.TrimEnd('\r')).Where(line => line.Contains(' '))
				.Select(line => line.Substring(line.IndexOf(' ') + 1)).ToArray();
		}

		/// <summary>Asserts that each text was drawn, in this order, as a text of its own.</summary>
		private static void AssertInOrder(string output, params string[] texts)
		{
			string[] drawn = Texts(output);
			int at = 0;
			foreach (string text in texts)
			{
				int found = Array.IndexOf(drawn, text, at);
				Assert.True(found >= 0, "not drawn after the texts before it: " + text);
				at = found + 1;
			}
		}

		[Fact]
		public void EachMenuItemOpensItsWindow()
		{
			string output = GameRun.Run(GameRun.NEW_GAME
				+ "LSK\nwait 5\nscreen\n"
				+ "DOWN\nDOWN\nFIRE\nwait 5\nscreen\n"
				+ "FIRE\nwait 5\nscreen\nRSK\nwait 3\n"
				+ "LSK\nwait 5\nUP\nUP\nFIRE\nwait 5\nscreen\n"
				+ "DOWN\nDOWN\nFIRE\nwait 5\nscreen\nRSK\nwait 3\n"
				+ "LSK\nwait 5\nDOWN\nFIRE\nwait 5\nscreen\n"
				+ "DOWN\nFIRE\nwait 12\nscreen\nFIRE\nwait 12\nFIRE\nwait 12\nscreen\nRIGHT\nwait 3\nscreen\n");
			AssertInOrder(output,
				"建築", "行動", "情報", "ｼｽﾃﾑ", "撮影",
				"全体情報", "施設一覧", "お客一覧", "収支一覧", "ﾌﾛｱ辞典",
				"全体情報", "すこやか", "全国ﾗﾝｸ",
				"セーブ", "設定変更", "遊び方", "ｹﾞｰﾑ終了",
				"遊び方 1/6", "【デパートをつくろう】",
				"ﾗﾝｸｱｯﾌﾟ", "宣伝する",
				"宣伝をするとお客さんが増えま",
				"広告宣伝の方針", "合計広告費", "0万円", "ﾁﾗｼ配布", "しない",
				"合計広告費", "10万円", "ﾁﾗｼ配布", "する");
			// The items that the game unlocks later are not offered to a new store.
			string[] drawn = Texts(output);
			Assert.DoesNotContain("投資", drawn);
			Assert.DoesNotContain("店舗購入", drawn);
			Assert.DoesNotContain("店員変更", drawn);
			Assert.DoesNotContain("SALE開催", drawn);
		}

		[Fact]
		public void AShopIsBuiltForItsPriceAndDestructed()
		{
			const string INFO = "LSK\nwait 5\nDOWN\nDOWN\nFIRE\nwait 5\nFIRE\nwait 8\nscreen\nRSK\nwait 3\n";
			string output = GameRun.Run(GameRun.NEW_GAME
				+ "LSK\nwait 5\nFIRE\nwait 12\nscreen\nFIRE\nwait 12\nFIRE\nwait 12\nscreen\n"
				+ "RIGHT\nwait 5\nscreen\nFIRE\nwait 5\nRIGHT\nRIGHT\nFIRE\nwait 12\nRSK\nwait 3\nscreen\n"
				+ INFO
				+ "LSK\nwait 5\nFIRE\nwait 8\nDOWN\nwait 2\nFIRE\nwait 5\nFIRE\nwait 12\nRSK\nwait 3\nscreen\n"
				+ INFO);
			AssertInOrder(output,
				// The first time, the build list is explained before it takes the keys.
				"ここではお店や階段を建てられ", "通路", "撤去", "配置替え",
				"花屋", "180万円",
				"1F 花屋", "2,820",
				"全体維持費", "40万",
				"1F", "2,820",
				"全体維持費", "32万");
		}

		[Fact]
		public void TheTenantWindowsShowTheShopAndItsServices()
		{
			string output = GameRun.Run(GameRun.NEW_GAME
				+ "LEFT\nLEFT\nwait 3\nFIRE\nwait 5\nscreen\n"
				+ "DOWN\nwait 3\nscreen\nDOWN\nwait 3\nscreen\n"
				+ "DOWN\nwait 3\nFIRE\nwait 5\nscreen\nFIRE\nwait 5\nscreen\nFIRE\nwait 5\nscreen\n");
			AssertInOrder(output,
				"ﾃﾅﾝﾄ情報 1/3", "ベーカリー", "1号店", "ｻｰﾋﾞｽの導入",
				"ﾃﾅﾝﾄ情報 2/3", "ﾎﾞｰﾅｽ名", "1F相性抜群",
				"ﾃﾅﾝﾄ情報 3/3", "月間利益", "年間利益",
				"ｻｰﾋﾞｽ導入", "？？？？", "決定キーで習得に挑戦します",
				"ラッピングを導入したいです", "導入する", "見送る",
				// A new store's 10 hearts do not pay the 30 that the service costs.
				"ﾊｰﾄが足りません");
		}

		/// <summary>The texts drawn after the first drawn text equal to title, count of them.</summary>
		private static string[] After(string output, string title, int count)
		{
			string[] drawn = Texts(output);
			int at = Array.IndexOf(drawn, title);
			Assert.True(at >= 0, "not drawn: " + title);
			return drawn.Skip(at + 1).Take(count).ToArray();
		}

		[Fact]
		public void TheIncomeAndFacilityListsShowTheLedgersAndTheShops()
		{
			const string INFO = "LSK\nwait 5\nDOWN\nDOWN\nFIRE\nwait 5\n";
			string output = GameRun.Run(GameRun.NEW_GAME
				// A flower shop built on 1F for 180万, as AShopIsBuiltForItsPriceAndDestructed builds it.
				+ "LSK\nwait 5\nFIRE\nwait 12\nFIRE\nwait 12\nFIRE\nwait 12\n"
				+ "RIGHT\nwait 5\nFIRE\nwait 5\nRIGHT\nRIGHT\nFIRE\nwait 12\nRSK\nwait 3\n"
				+ INFO + "DOWN\nDOWN\nDOWN\nFIRE\nwait 8\nscreen\nRIGHT\nwait 3\nscreen\nRSK\nwait 3\n"
				+ INFO + "DOWN\nFIRE\nwait 8\nscreen\nLEFT\nLEFT\nLEFT\nwait 3\nscreen\n");
			// This year's ledgers: the build is an expense of the build ledger and counts in the
			// year's profit; last year's are empty.
			Assert.Equal(new[] { "今年", "収入", "支出", "建築", "0万", "180万", "店舗", "0万", "0万", "店員", "0万", "0万",
				"投資", "0万", "0万", "その他", "0万", "0万", "年間利益", "-180万" }, After(output, "収支一覧 1/2", 20));
			Assert.Equal(new[] { "去年", "収入", "支出", "建築", "0万", "0万", "店舗", "0万", "0万", "店員", "0万", "0万",
				"投資", "0万", "0万", "その他", "0万", "0万", "年間利益", "0万" }, After(output, "収支一覧 2/2", 20));
			// The shops by floor with their level, the new one among them, and the stairs that
			// the store starts with; left pages back from the first column to the upkeep.
			Assert.Equal(new[] { "ﾌﾛｱ", "店名", "Lv", "1F", "ベーカリー", "1", "1F", "花屋", "1", "1F", "花屋", "1", "2F", "雑貨屋", "1",
				"2F", "ハンバーガー店", "1", "階段", "2", "エスカレーター", "0", "エレベーター", "0" }, After(output, "施設一覧 1/7", 24));
			Assert.Equal(new[] { "ﾌﾛｱ", "店名", "維持費", "1F", "ベーカリー", "8万", "1F", "花屋", "8万", "1F", "花屋", "8万",
				"2F", "雑貨屋", "8万", "2F", "ハンバーガー店", "8万" }, After(output, "施設一覧 5/7", 18));
		}

		[Fact]
		public void AShopLevelsUpAndItsBonusPointsAreHandedOut()
		{
			AppData apdat = GameRun.NewStoreOnItsScreen();
			FormManager forms = FormManager.GetInstance();
			try
			{
				// The bakery (two cells left of the cursor's entrance) has had the customers of
				// its first level: FIRE on it levels it up.
				TenantData bakery = Enumerable.Range(0, PlayerData.GetInstance().tenantData_v.Size())
					.Select(i => (TenantData)PlayerData.GetInstance().tenantData_v.ElementAt(i))
					.Single(t => t.parent.chip_tenant.name_ == "ベーカリー");
				bakery.tenant_numCustomer = bakery.parent.chip_tenant.GetNumNextLvUp(0);
				GameRun.Frame(Canvas.LEFT);
				GameRun.Frame(Canvas.LEFT);
				GameRun.Frame(Canvas.FIRE);
				// The stats rise from those of level 1 to those of level 2, and the level gives 10
				// bonus points. (A window shows from the frame after it opens.)
				Assert.Equal(new[] { "ﾚﾍﾞﾙｱｯﾌﾟ", "1F", "ベーカリー", "2", "1号店", "Lv2になりました!", "品質", "30", "評判", "25",
					"価格", "3", "維持費", "8", "在庫", "15" }, GameRun.Frame(0).SkipWhile(t => t != "ﾚﾍﾞﾙｱｯﾌﾟ").ToArray());
				for (int i = 0; i < 80; i++)
				{
					GameRun.Frame(0);
				}
				Assert.Equal(new[] { "ﾚﾍﾞﾙｱｯﾌﾟ", "1F", "ベーカリー", "2", "1号店", "Lv2になりました!", "品質", "37", "7", "評判", "32", "7",
					"価格", "3", "維持費", "9", "1", "在庫", "18", "3", "ﾎﾞｰﾅｽﾎﾟｲﾝﾄ", "+10" }, GameRun.Frame(0).SkipWhile(t => t != "ﾚﾍﾞﾙｱｯﾌﾟ").ToArray());
				// Then the points: right gives one to quality.
				GameRun.Frame(Canvas.FIRE);
				GameRun.Frame(0);
				Assert.Equal(new[] { "ﾎﾞｰﾅｽﾎﾟｲﾝﾄ", "1F", "ベーカリー", "2", "1号店", "残りﾎﾞｰﾅｽﾎﾟｲﾝﾄ", "9", "品質", "37", "1", "38",
					"在庫", "18", "18", "決定" }, GameRun.Frame(Canvas.RIGHT).SkipWhile(t => t != "ﾎﾞｰﾅｽﾎﾟｲﾝﾄ").ToArray());
				// Confirming with points left asks first; yes, and the shop keeps the point.
				GameRun.Frame(Canvas.FIRE);
				GameRun.Frame(Canvas.FIRE);
				Assert.Contains("ﾎﾞｰﾅｽﾎﾟｲﾝﾄがまだありますが", GameRun.Frame(0));
				GameRun.Frame(Canvas.FIRE);
				GameRun.Frame(0);
				Assert.Same(apdat.frmTest_, forms.GetTopForm());
				Assert.Equal(38, bakery.GetQuality());
				Assert.Equal(9, bakery.tenant_bonusParam[TenantData.BONUSP_BONUS]);
			}
			finally
			{
				forms.RemoveAllForms();
			}
		}
	}
}
