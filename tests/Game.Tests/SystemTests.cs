using System;
using System.Buffers.Binary;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

namespace Game.Tests
{
	/// <summary>The system windows: save and load, clear points and the high score, the config window, the manual.</summary>
	public class SystemTests
	{
		/// <summary>From the game screen: the main menu, then its soft key ｾｰﾌﾞ; the save window saves at once.</summary>
		private const string SAVE = "LSK\nwait 3\nLSK\nwait 5\n";
		/// <summary>From the title: the start item, the first slot's save, 続きから.</summary>
		private const string LOAD = GameRun.INTRO + "FIRE\nwait 3\nFIRE\nwait 3\nFIRE\nwait 3\n";
		/// <summary>From the game screen: the main menu, then ｼｽﾃﾑ (セーブ, 設定変更, 遊び方, ハイスコア, ｹﾞｰﾑ終了).</summary>
		private const string SYSTEM_MENU = "LSK\nwait 3\nDOWN\nDOWN\nDOWN\nFIRE\nwait 5\n";

		private static string Repeat(string commands, int times)
		{
			return string.Concat(Enumerable.Repeat(commands, times));
		}

		[Fact]
		public void AStoreSavedFromTheMenuLoadsBackFromTheTitle()
		{
			string saveDir = GameRun.NewSaveDir();
			// The first shop of the 店舗 list (花屋, 180万円) three cells right of the entrance.
			// The build list's first-time talk comes before it.
			string build = "LSK\nwait 3\nFIRE\nwait 10\nFIRE\nwait 12\nFIRE\nwait 12\nRIGHT\nwait 3\nFIRE\nwait 10\n"
				+ "RIGHT\nwait 3\nRIGHT\nwait 3\nRIGHT\nwait 3\nFIRE\nwait 10\nRSK\nwait 3\n";
			string saved = GameRun.Run(GameRun.NEW_GAME + build + SAVE + "screen\n", saveDir);
			Assert.Contains("ゲームセーブ完了", saved);
			Assert.Contains("212,2 2,820", saved);

			string loaded = GameRun.Run(GameRun.INTRO + "FIRE\nwait 3\nscreen\n" + "FIRE\nwait 3\nFIRE\nwait 3\n"
				+ "RIGHT\nwait 3\nRIGHT\nwait 3\nRIGHT\nwait 3\nscreen\n", saveDir);
			string[] slots = loaded.Substring(0, loaded.IndexOf("データを選択してください")).Split('\n');
			Assert.Contains(slots, line => line.EndsWith(" すこやか"));
			Assert.Contains(slots, line => line.EndsWith(" 2,820万円"));
			string game = loaded.Substring(loaded.IndexOf("データを選択してください"));
			Assert.Contains("4,16 すこやか\n", game);
			Assert.Contains("212,2 2,820\n", game);
			Assert.Contains("4,2 1年1月1週\n", game);
			Assert.Contains("4,344 1F 花屋\n", game);
		}

		/// <summary>Sets the store's clock in its save to the last moment of the 15th year's March.</summary>
		private static void SetEveOfTheEnding(string slotFile, byte[] save)
		{
			// The game save starts with its ints row: the count, then year, month, week and the time
			// in the week at 1 to 4, zero-based and big-endian.
			byte[] edited = (byte[])save.Clone();
			int[] values = { 15, 2, 3, 10799 };
			for (int i = 0; i < values.Length; i++)
				BinaryPrimitives.WriteInt32BigEndian(edited.AsSpan(4 + 4 * (i + 1)), values[i]);
			File.WriteAllBytes(slotFile, edited);
		}

		[Fact]
		public void TheEndOfTheFifteenthYearCountsTheClearPointsAndKeepsTheHighScore()
		{
			string saveDir = GameRun.NewSaveDir();
			string slotFile = Path.Combine(saveDir, "slot1.sav");
			GameRun.Run(GameRun.NEW_GAME + SAVE, saveDir);
			byte[] newStore = File.ReadAllBytes(slotFile);
			SetEveOfTheEnding(slotFile, newStore);
			// Each step of the count waits for FIRE; the talks take FIRE too. Then the game ends
			// from ｼｽﾃﾑ > ｹﾞｰﾑ終了, unsaved (the steps repeat in case a talk came up first).
			string ending = Repeat("wait 20\nscreen\nFIRE\n", 75)
				+ Repeat("FIRE\nwait 2\n" + SYSTEM_MENU + "DOWN\nDOWN\nDOWN\nDOWN\nFIRE\nwait 3\nFIRE\nwait 3\n", 5);

			string first = GameRun.Run(LOAD + "screen\n" + ending, saveDir);
			Assert.Contains("4,2 16年4月1週", first);
			Assert.Contains("120,125 ｸﾘｱﾎﾟｲﾝﾄ発表", first);
			Assert.Contains("最終資金額は…\n120,195 2,968万円", first);
			Assert.Contains("店舗の発見数は…\n120,195 4店舗", first);
			// The talks come in their order: the opening one before the count, the new high score,
			// then the closing one.
			int opening = first.IndexOf("これまでの成果をまとめてみま");
			int count = first.IndexOf("ｸﾘｱﾎﾟｲﾝﾄ発表");
			int result = first.IndexOf("なんと4,296点!");
			int closing = first.IndexOf("これからもデパートは続いてい");
			Assert.True(opening >= 0 && opening < count && count < result && result < closing);
			// The cleared flag (ints[11], after the count of the ints row) unlocks the speed setting.
			byte[] system = File.ReadAllBytes(Path.Combine(saveDir, "system.sav"));
			Assert.Equal(1, BinaryPrimitives.ReadInt32BigEndian(system.AsSpan(4 + 4 * 11)));

			// The high score and its store are in the system save: the title's high scores show
			// them, and the same ending again does not beat them.
			SetEveOfTheEnding(slotFile, newStore);
			string second = GameRun.Run(GameRun.INTRO + "RIGHT\nwait 3\nFIRE\nwait 3\nscreen\nFIRE\nwait 3\nLEFT\nwait 3\n"
				+ "FIRE\nwait 3\nFIRE\nwait 3\nFIRE\nwait 3\n" + ending, saveDir);
			string ranking = second.Substring(0, second.IndexOf("1F 出入口"));
			Assert.Contains("すこやか\n", ranking);
			Assert.Contains("4,296点\n", ranking);
			Assert.Contains("ﾊｲｽｺｱ  :\n213,260 4,296点", second);
			Assert.Contains("今回は4,296点でした。", second);
			Assert.DoesNotContain("ハイスコア更新です", second);
		}

		[Fact]
		public void TheConfigWindowKeepsItsValuesInTheSystemSave()
		{
			string saveDir = GameRun.NewSaveDir();
			// 設定変更; BGM (the third row) one step up, 通貨単位 (the fifth) to ドル, a tap on 画面回転's
			// 自動, then 戻る.
			string config = SYSTEM_MENU + "DOWN\nFIRE\nwait 5\n";
			string changed = GameRun.Run(GameRun.NEW_GAME + config + "screen\n"
				+ "DOWN\nwait 2\nDOWN\nwait 2\nRIGHT\nwait 2\nDOWN\nwait 2\nDOWN\nwait 2\nRIGHT\nwait 3\n"
				+ "touch 121 245\nwait 3\nscreen\nRSK\nwait 3\nscreen\n", saveDir);
			string[] screens = changed.Split("120,97 設定\n");
			Assert.Contains("29,173 BGM\n82,173 3\n", screens[1]);
			Assert.Contains("29,173 BGM\n82,173 4\n", screens[2]);
			Assert.Contains("save: " + Path.Combine(saveDir, "system.sav"), screens[2]);
			string after = screens[2].Substring(screens[2].IndexOf("save: "));
			Assert.Contains("150,2 $\n236,2 300,000\n", after);
			// The system save's ints row: the count, then the values; 自動 is -1 at 3 (S_ORIENTATION).
			byte[] system = File.ReadAllBytes(Path.Combine(saveDir, "system.sav"));
			Assert.Equal(-1, BinaryPrimitives.ReadInt32BigEndian(system.AsSpan(4 + 4 * 3)));

			string again = GameRun.Run(GameRun.NEW_GAME + config + "screen\n", saveDir);
			Assert.Contains("150,2 $\n236,2 300,000\n", again);
			Assert.Contains("29,173 BGM\n82,173 4\n", again);
		}

		[Fact]
		public void TheManualTurnsItsPagesAndEndsWithTheAboutPage()
		{
			string[] pages = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "res", "manual.txt"), Encoding.UTF8)
				.Where(line => line.Length > 0 && !line.StartsWith("#")).ToArray();
			string output = GameRun.Run(GameRun.NEW_GAME + SYSTEM_MENU + "DOWN\nDOWN\nFIRE\nwait 5\nscreen\n"
				+ "RIGHT\nwait 3\nscreen\nLEFT\nwait 3\nLEFT\nwait 3\nscreen\nRSK\nwait 3\nscreen\n");
			string[] screens = output.Split("120,400 戻る\n");
			Assert.Contains("120,112 遊び方 1/" + pages.Length + "\n48,150 " + pages[0].Split("<br>")[0] + "\n", screens[0]);
			Assert.Contains("120,112 遊び方 2/" + pages.Length + "\n48,150 " + pages[1].Split("<br>")[0] + "\n", screens[1]);
			Assert.Contains("120,112 遊び方 " + pages.Length + "/" + pages.Length + "\n120,150 このゲームについて\n", screens[2]);
			Assert.DoesNotContain("遊び方", screens[3]);
			Assert.Contains("0,400 ﾒﾆｭｰ", screens[3]);
		}
	}
}
