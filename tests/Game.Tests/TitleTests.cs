using System;
using System.IO;
using System.Linq;
using form;
using java.io;
using kairo.unity;
using main;
using Xunit;

namespace Game.Tests
{
	public class TitleTests
	{
		/// <summary>From the game screen: the main menu's save soft label writes the slot's saves.</summary>
		private const string SAVE = "LSK\nwait 2\nLSK\nwait 3\n";

		private static string NewGameNamed(string name)
		{
			return GameRun.INTRO + "FIRE\nFIRE\ntext " + name + "\nwait 3\n";
		}

		/// <summary>The y of the last drawn text equal to text, from `screen` lines "x,y text".</summary>
		private static int Y(string output, string text)
		{
			string line = output.Split('\n').Select(l => l.TrimEnd('\r')).Last(l => l.Substring(l.IndexOf(' ') + 1) == text);
			return int.Parse(line.Substring(0, line.IndexOf(' ')).Split(',')[1]);
		}

		[Fact]
		public void FireSkipsTheIntroAndLeftRightMoveBetweenTheTwoItems()
		{
			// The skip only ends the intro: the menu shows, no item is taken.
			string output = GameRun.Run("FIRE\nwait 1\nscreen\n");
			Assert.Contains("100,311 スタート", output);
			Assert.Contains("100,359 ハイスコア", output);
			Assert.DoesNotContain("セーブスロット", output);
			Assert.Contains("記録がありません", GameRun.Run("FIRE\nRIGHT\nFIRE\nwait 1\nscreen\n"));
			Assert.Contains("セーブスロット 1/2", GameRun.Run("FIRE\nRIGHT\nLEFT\nFIRE\nwait 1\nscreen\n"));
		}

		[Fact]
		public void AnEmptySlotStartsANewStoreUnderTheGivenName()
		{
			string saveDir = GameRun.NewSaveDir();
			string output = GameRun.Run(GameRun.INTRO + "FIRE\nwait 1\nscreen\nFIRE\ntext ひかり\nwait 3\nscreen\n" + SAVE, saveDir);
			Assert.Contains("空きスロット", output);
			Assert.Contains("4,16 ひかり", output);
			Assert.Contains("1年1月1週", output);
			Assert.Contains("save: " + Path.Combine(saveDir, "slot1.sav"), output);
		}

		[Fact]
		public void ASlotWithASaveContinuesThatGame()
		{
			string saveDir = GameRun.NewSaveDir();
			GameRun.Run(NewGameNamed("ひかり") + SAVE, saveDir);
			// The slot's menu opens on 続きから; no name is asked.
			string output = GameRun.Run(GameRun.INTRO + "FIRE\nFIRE\nwait 3\nscreen\nFIRE\nwait 3\nscreen\n", saveDir);
			Assert.Contains("続きから", output);
			Assert.Contains("4,16 ひかり", output);
			Assert.Contains("0,400 ﾒﾆｭｰ", output);
			Assert.DoesNotContain("ロードに失敗しました", output);
		}

		[Fact]
		public void DeletingASlotLeavesItEmpty()
		{
			string saveDir = GameRun.NewSaveDir();
			GameRun.Run(NewGameNamed("ひかり") + SAVE, saveDir);
			// 削除する, then はい on the warning.
			string output = GameRun.Run(GameRun.INTRO + "FIRE\nFIRE\nwait 1\nDOWN\nDOWN\nFIRE\nwait 1\nLEFT\nFIRE\nwait 2\nscreen\n", saveDir);
			Assert.Contains("save: " + Path.Combine(saveDir, "system.sav"), output);
			Assert.Contains("空きスロット", output);
			output = GameRun.Run(GameRun.INTRO + "FIRE\nwait 1\nscreen\n", saveDir);
			Assert.Contains("空きスロット", output);
		}

		[Fact]
		public void HighScoresShowTheSavedHighScoreInTheirWindow()
		{
			string saveDir = GameRun.NewSaveDir();
			GameRun.Run(NewGameNamed("ひかり") + SAVE, saveDir);
			string system = Path.Combine(saveDir, "system.sav");
			SaveData sysSave = new SaveData(0, 0, 0, 0);
			sysSave.Deserialize(new ByteArrayInputStream(File.ReadAllBytes(system)));
			sysSave.lngs[0] = 123456;
			sysSave.strs[0] = "ひかり";
			ByteArrayOutputStream os = new ByteArrayOutputStream();
			sysSave.Serialize(os);
			File.WriteAllBytes(system, os.ToByteArray());

			string output = GameRun.Run(GameRun.INTRO + "RIGHT\nFIRE\nwait 1\nscreen\n", saveDir);
			int title = Y(output, "ハイスコア");
			Assert.True(title < Y(output, "ひかり") && Y(output, "ひかり") < Y(output, "123,456点"), output);
		}

		[Fact]
		public void TheQuitLabelAsksAndTheSiteLabelOpensTheSite()
		{
			string output = GameRun.Run(GameRun.INTRO + "LSK\nRSK\nwait 2\nscreen\n");
			Assert.StartsWith("browser: https://homepage.example/\n", output);
			Assert.Contains("ゲームを終了します", output);
			// いいえ: back on the title with its labels.
			output = GameRun.Run(GameRun.INTRO + "RSK\nwait 2\nRIGHT\nFIRE\nwait 1\nscreen\n");
			Assert.DoesNotContain("ゲームを終了します", output);
			Assert.Contains("120,400 終了", output);
			// はい: the program has ended, so `screen` prints nothing.
			Assert.Equal("", GameRun.Run(GameRun.INTRO + "RSK\nwait 2\nFIRE\nwait 1\nscreen\n"));
		}

		[Fact]
		public void TheLineupListsTheLineupDataAndAnItemOpensItsPage()
		{
			// Holding the left soft key past 40 frames turns on the title's hidden mode (☆).
			string output = GameRun.Run(GameRun.INTRO + "hold LSK 41\nKEY_SELECT_R1\nwait 1\nscreen\nDOWN\nFIRE\nwait 1\nRSK\nwait 1\nscreen\n");
			// One press of the held key: the site label opens the browser once at most.
			Assert.True(output.Split("browser: https://homepage.example/").Length <= 2);
			Assert.Contains("サンプルニュース", output);
			Assert.Contains("街の商店街を育てる経営ゲー", output);
			Assert.Contains("browser: https://apps.example/101?pid=30", output);
			// 戻る goes back to the title.
			Assert.EndsWith("120,400 終了", output.TrimEnd());
		}

		[Fact]
		public void TheDebugScreenStaysShutInTheShippedBuild()
		{
			string output = GameRun.Run(GameRun.NEW_GAME + "KEY_SELECT_L1\nwait 1\nscreen\n");
			Assert.Contains("0,400 ﾒﾆｭｰ", output);
			Assert.DoesNotContain("次のページへ", output);
		}

		[Fact]
		public void TheDebugScreensModesChangeTheTuningValues()
		{
			Host.SaveDir = GameRun.NewSaveDir();
			StringWriter output = new StringWriter();
			Host.Out = output;
			int appearRate = game_kasa.HumanManager.apper_rate;
			int daySecond = AppData.DAY_SECOND;
			int frameTime = AppData.FRAME_TIME;
			try
			{
				AppData.GetInstance();
				FormManager formMan = FormManager.GetInstance();
				formMan.Push(new DebugTestForm());
				// Mode 0, page 0, row 5: お客さんの出現間隔. L1 goes to mode 2, where row 14 is
				// １週の体感時間; then L1 once more to mode 1, the windows.
				Host.Run(formMan, new StringReader(
					"DOWN\nDOWN\nDOWN\nDOWN\nDOWN\nRIGHT\n"
					+ "KEY_SELECT_L1\nUP\nUP\nRIGHT\nwait 1\nscreen\n"
					+ "KEY_SELECT_L1\nwait 1\nscreen\nRSK\n"));
				Assert.Equal(appearRate + 1, game_kasa.HumanManager.apper_rate);
				Assert.Equal(daySecond + 1, AppData.DAY_SECOND);
				Assert.Equal(10800 / ((daySecond + 1) * 20), AppData.FRAME_TIME);
				Assert.Contains("１週の体感時間", output.ToString());
				Assert.Contains("ch_会話 ID=", output.ToString());
				Assert.Equal(0, formMan.GetFormCount());
			}
			finally
			{
				Host.Out = Console.Out;
				game_kasa.HumanManager.apper_rate = appearRate;
				AppData.DAY_SECOND = daySecond;
				AppData.FRAME_TIME = frameTime;
			}
		}

		[Fact]
		public void TheDebugLayoutLaysItsFloorsWithTheFloorChipWhateverTheBuildPicked()
		{
			// The build window last picked 階段; the layout's floors still carry no step, and its
			// stairs stand in the one column beside the left edge.
			AppData apdat = GameRun.NewStore();
			apdat.frmTest_.buildNo_ = data_kasa.Tenant.TENANT_ID_STAIRS1;
			game_kasa.Map map = game_kasa.Map.GetInstance();
			map.SetDebugDepartTenant(0);
			int left = map.GetSetSpaceAddress()[2];
			Assert.NotNull(map.tenant[1][left + 1].chip_step);
			Assert.Null(map.tenant[1][left + 2].chip_step);
		}
	}
}
