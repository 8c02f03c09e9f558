using System;
using System.Linq;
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
	}
}
