using System.IO;
using data_kasa;
using form;
using game_kasa;
using kairo.unity;
using kairo.unity.util;
using main;
using Xunit;

namespace Game.Tests
{
	public class StaffTests
	{
		/// <summary>The main menu's 行動, opened from the game screen.</summary>
		private const string ACTION_MENU = "wait 3\nLSK\nwait 3\nDOWN\nwait 2\nFIRE\nwait 5\n";

		/// <summary>FIRE with time for the next page of a talk to show in full.</summary>
		private const string READ = "FIRE\nwait 40\n";

		[Fact]
		public void AClerkIsHiredForTheFloorsAndSacked()
		{
			Host.SaveDir = GameRun.NewSaveDir();
			StringWriter output = new StringWriter();
			Host.Out = output;
			FormManager formMan = FormManager.GetInstance();
			try
			{
				AppData apdat = AppData.GetInstance();
				apdat.NewGame(0, "x");
				PlayerData p_data = PlayerData.GetInstance();
				formMan.RemoveAllForms();
				formMan.ChangeCurrentForm(apdat.frmTest_);
				Host.Run(formMan, new StringReader(ACTION_MENU + "screen\n"));
				Assert.Contains("101,64 ﾗﾝｸｱｯﾌﾟ\n98,95 宣伝する\n", output.ToString());

				// The flag that the finished extension of the upper floors sets; then 店員変更, its
				// hint, the row of 1F-4F, the hint of the list, RIGHT to ﾀﾅｶ and 雇用する.
				p_data.flg_game = BitUtil.On(p_data.flg_game, PlayerData.GAME_OPEN_CLERK);
				formMan.RemoveAllForms();
				formMan.ChangeCurrentForm(apdat.frmTest_);
				output.GetStringBuilder().Clear();
				Host.Run(formMan, new StringReader(ACTION_MENU + "DOWN\nwait 2\n" + READ + READ + READ + READ
					+ "RIGHT\nwait 3\nscreen\nFIRE\nwait 3\nscreen\n" + READ + READ + READ + "screen\n"));
				string[] screens = output.ToString().Split("120,112 ﾌﾛｱﾏﾈｰｼﾞｬｰ設定\n");
				Assert.Contains("84,153 ﾀﾅｶさん\n", screens[0]);
				Assert.Contains("212,2 2,880\n", screens[0]);
				Assert.Contains("119,185 ﾀﾅｶさんを\n119,203 雇用しました!\n", screens[0]);
				Assert.Contains("31,159 1F ⇔  4F\n155,159 ﾀﾅｶ\n24,257 気配り\n90,257 察知力\n155,257 月給 \n"
					+ "78,257 30\n144,257 40\n217,257 12万\n", screens[1]);
				Assert.Equal(1, p_data.clerk_id[2]);
				// Back on the game screen she comes in once a shop of her floors opens (the talks
				// that come meanwhile are read).
				Human_K clerk = HumanManager.GetInstance().human_k[2];
				Host.Run(formMan, new StringReader("RSK\nwait 3\n"));
				int gameForms = formMan.GetFormCount();
				for (int i = 0; i < 50 && (clerk.flg_exist == 0 || formMan.GetFormCount() > gameForms); i++)
				{
					Host.Run(formMan, new StringReader(formMan.GetFormCount() > gameForms ? READ : "wait 20\n"));
				}
				Assert.Equal(1, clerk.flg_exist);

				// 店員変更 again, her row, 解雇する, and her farewell (one page or two).
				Host.Run(formMan, new StringReader(ACTION_MENU + "DOWN\nwait 2\nFIRE\nwait 5\n"));
				int managerForms = formMan.GetFormCount();
				Host.Run(formMan, new StringReader("FIRE\nwait 3\nscreen\nFIRE\nwait 3\n"));
				Assert.Contains("120,127 店員情報\n84,153 ﾀﾅｶさん\n", output.ToString());
				Assert.Contains("120,257 解雇する\n", output.ToString());
				// Her contract fee and salary, each drawn once.
				Assert.Contains("130,214 月給\n106,215 120\n199,215 12\n", output.ToString());
				while (formMan.GetFormCount() > managerForms)
				{
					Host.Run(formMan, new StringReader(READ));
				}
				output.GetStringBuilder().Clear();
				Host.Run(formMan, new StringReader("screen\n"));
				Assert.Contains("31,159 1F ⇔  4F\n155,159 設定なし\n", output.ToString());
				Assert.Equal(-1, p_data.clerk_id[2]);
				Assert.Equal(0, clerk.flg_exist);
			}
			finally
			{
				formMan.RemoveAllForms();
				Host.Out = System.Console.Out;
			}
		}

		[Fact]
		public void TheYearEndsWithItsBestShopTheNationalRankAndItsPrize()
		{
			Host.SaveDir = GameRun.NewSaveDir();
			StringWriter output = new StringWriter();
			Host.Out = output;
			FormManager formMan = FormManager.GetInstance();
			AppData apdat = AppData.GetInstance();
			int speed = apdat.sysSave_.ints[AppData.S_SPEED];
			try
			{
				apdat.NewGame(0, "x");
				PlayerData p_data = PlayerData.GetInstance();
				// December sales of 2,000万円 make the third shop the year's best; the clock two steps
				// before the year's end, at 高速: the frame's first step is the year's last one, and its
				// second waits until the result is read.
				TenantData best = (TenantData)p_data.tenantData_v.ElementAt(2);
				best.report_month_plus[0][11] += 2000;
				int rank = p_data.GetDepartRanking(best);
				int prize = p_data.GetDepartRankingPrice(rank);
				long money = apdat.save_.lngs[SaveData.LNG__PY];
				int[] ints = apdat.save_.ints;
				ints[SaveData.INT__MONTH] = 11;
				ints[SaveData.INT__WEEK] = 3;
				ints[4] = 10800 - 2 * AppData.FRAME_TIME; // the time in the week
				apdat.sysSave_.ints[AppData.S_SPEED] = 1;
				formMan.RemoveAllForms();
				formMan.ChangeCurrentForm(apdat.frmTest_);
				int gameForms = formMan.GetFormCount();
				// The opening talk (three pages), the result with its animation, then the talk of the prize.
				Host.Run(formMan, new StringReader("wait 40\nscreen\n" + READ + "screen\n" + READ + READ
					+ "wait 200\nscreen\n" + READ + "screen\n"));
				string name = best.parent.chip_tenant.name_;
				string[] screens = output.ToString().Split("120,121 結果発表\n");
				Assert.Contains("37,170 今年もっとも売上が高かった店\n", screens[0]);
				Assert.Contains("年間売上は2,000万円で、", screens[0].Replace("\n37,186 ", ""));
				Assert.Contains(name + "がｴﾝﾄﾘｰされました。", screens[0].Replace("\n37,186 ", ""));
				Assert.Contains("120,146 今年の一番売上の高い建物\n67,172 全国ﾗﾝｸ\n159,171 " + rank + "\n178,172 位\n"
					+ "120,245 " + name + " 1号店\n120,265 賞金  " + AppData.CommaSeparate(prize) + "万円ｹﾞｯﾄ\n", screens[1]);
				Assert.EndsWith("212,2 " + AppData.CommaSeparate(money) + "\n236,2 万円\n4,16 x\n236,16 10\n", screens[0]);
				Assert.Contains("4,2 1年12月4週\n212,2 " + AppData.CommaSeparate(money + prize) + "\n", screens[1]);
				Assert.Contains("37,170 全国ランクは" + rank + "位でした。", screens[1]);
				Assert.Equal(1000, p_data.pri_departRank);

				// With the talk read the clock goes on into the next year, and the result does not open again.
				for (int i = 0; i < 10 && formMan.GetFormCount() > gameForms; i++)
				{
					Host.Run(formMan, new StringReader(READ));
				}
				output.GetStringBuilder().Clear();
				Host.Run(formMan, new StringReader("wait 20\nscreen\n"));
				Assert.Contains("4,2 2年1月1週\n", output.ToString());
				Assert.DoesNotContain("結果発表", output.ToString());
			}
			finally
			{
				formMan.RemoveAllForms();
				apdat.sysSave_.ints[AppData.S_SPEED] = speed;
				Host.Out = System.Console.Out;
			}
		}
	}
}
