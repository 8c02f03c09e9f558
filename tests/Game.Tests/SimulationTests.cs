using System;
using System.Linq;
using System.Text;
using data_kasa;
using form;
using game_kasa;
using kairo.unity;
using kairo.unity.ui;
using main;
using Xunit;

namespace Game.Tests
{
	public class SimulationTests
	{
		/// <summary>
		/// The new store's game screen, then rounds of `wait` frames, each ending with the screen
		/// and a FIRE that reads the talk or event window that the simulation may have pushed (on
		/// the game screen FIRE only selects the entrance under the cursor, which does nothing).
		/// </summary>
		private static string[] Play(params (int rounds, int wait)[] phases)
		{
			StringBuilder script = new StringBuilder(GameRun.NEW_GAME + "screen\n");
			foreach ((int rounds, int wait) in phases)
			{
				for (int i = 0; i < rounds; i++)
				{
					script.Append("wait " + wait + "\nscreen\nFIRE\n");
				}
			}
			return GameRun.Run(script.ToString()).Split('\n', StringSplitOptions.RemoveEmptyEntries);
		}

		/// <summary>The money that the status line at the top shows, in 万円.</summary>
		private static long Money(string line)
		{
			return long.Parse(line.Substring("212,2 ".Length).Replace(",", ""));
		}

		/// <summary>Each route entry as "column,floor,flags", the goal first.</summary>
		private static string[] Entries(java.util.Vector route)
		{
			return Enumerable.Range(0, route.Size()).Select(i => string.Join(",", (int[])route.ElementAt(i))).ToArray();
		}

		[Fact]
		public void TimeRunsThroughTheWeeksMonthsAndAYear()
		{
			string[] lines = Play((180, 20), (300, 100));
			Assert.Contains("4,2 1年1月1週", lines);
			Assert.Contains("4,2 1年1月4週", lines);
			Assert.Contains("4,30 閉店時間になりました。", lines);
			Assert.Contains("4,2 1年2月1週", lines);
			Assert.Contains("4,30 維持費を支払い在庫を補充しました", lines);
			Assert.Contains("4,2 2年1月1週", lines);
		}

		[Fact]
		public void CustomersArriveShopAndPay()
		{
			string[] lines = Play((60, 20));
			Assert.Contains("37,170 最初のお客さんがやって来まし", lines);
			string[] money = lines.Where(l => l.StartsWith("212,2 ")).ToArray();
			Assert.Equal(3000, Money(money[0]));
			Assert.True(Money(money[money.Length - 1]) > 3000, money[money.Length - 1]);
		}

		[Fact]
		public void TheTopLineAnnouncesAShopThatCanLevelUp()
		{
			string[] lines = Play((200, 20));
			Assert.Contains(lines, l => l.StartsWith("4,30 1F ") && l.EndsWith("がﾚﾍﾞﾙｱｯﾌﾟ可能です!")
				|| l.StartsWith("4,30 2F ") && l.EndsWith("がﾚﾍﾞﾙｱｯﾌﾟ可能です!"));
		}

		[Fact]
		public void CustomersWalkToAnUpperShopOverTheNearerStairsOrTheElevator()
		{
			AppData apdat = GameRun.NewStore();
			Map map = Map.GetInstance();
			HumanManager hm = HumanManager.GetInstance();
			Human_K human = hm.human_k[HumanManager.OFF_CUSTOMER];
			// From the middle entrance to the shop at 2F column 12: the left stairs (column 11)
			// are nearer than the right ones (18).
			java.util.Vector route = hm.GetMoveRouteDataGo(15, 5, new Tenant[] { map.tenant[6][12] }, 1, human);
			Assert.Equal(new[] { "12,6,0", "11,6,1", "11,5,1", "15,5,0" }, Entries(route));
			// An elevator laid from 1F to 2F at column 17 as the build lays it: from beside it
			// to the shop at 2F column 14 the ride beats the stairs, and its stops carry bit 2.
			TestForm form = apdat.frmTest_;
			ChipModel elevator = apdat.chipModels_K_[Tenant.TENANT_ID_ELEVATOR];
			form.buildNo_ = Tenant.TENANT_ID_ELEVATOR;
			map.Build_route(elevator, 17, 5, 17, 6);
			form.Proc_connectionElevator(elevator, 17, 5, 17, 6);
			TempNode.GetInstance().SetMovePathData();
			java.util.Vector ride = hm.GetMoveRouteDataGo(16, 5, new Tenant[] { map.tenant[6][14] }, 1, human);
			Assert.Equal(new[] { "14,6,0", "17,6,2", "17,5,2", "16,5,0" }, Entries(ride));
		}

		[Fact]
		public void AClimberOfAWideStairComesOutOnItsUpperEnd()
		{
			AppData apdat = GameRun.NewStore();
			Map map = Map.GetInstance();
			// A wide stair from 2F columns 12-13 up to 3F, laid as the build lays a step: it rises
			// to the right, so it is entered at column 12 and left at 13 (3F has columns 11-13).
			ChipModel stairs = apdat.chipModels_K_[Tenant.TENANT_ID_STAIRS2];
			apdat.frmTest_.step_direct = 0;
			map.tenant[6][12].Build(stairs, 12, 6, 2, 1);
			map.tenant[6][13].Build(stairs, 12, 6, 2, 1);
			TempNode.GetInstance().SetMovePathData();
			Assert.Equal(new[] { 13, 7 }, map.tenant[6][12].move_point.upper_address);

			Human_K human = HumanManager.GetInstance().human_k[HumanManager.OFF_CUSTOMER];
			human.c_data = apdat.customer[1];
			human.pos = map.GetGlobalPosFromAdress(12, 6, new Vector3D());
			human.AddCommandStepUp(12, 6, 1000);
			human.AddCommandStepUpMain(12, 6, 1000);
			for (int i = 0; i < 1000 && human.script_.Size() > 0; i++)
			{
				human.Script();
			}
			Assert.Equal(0, human.script_.Size());
			Assert.Equal(new[] { 13, 7 }, map.GetAddressFromGlobal(human.pos, new int[2]));
		}

		[Fact]
		public void ABusComesWithTheMonthBringsCustomersAndGoes()
		{
			AppData apdat = GameRun.NewStoreOnItsScreen();
			FormManager forms = FormManager.GetInstance();
			try
			{
				// The build list's bus stop, put on 1F at columns 17-18 (the cursor starts at 15).
				Assert.True(apdat.frmTest_.BuildMode(Tenant.TENANT_ID_BUS));
				GameRun.Frame(Canvas.RIGHT);
				GameRun.Frame(Canvas.RIGHT);
				GameRun.Frame(Canvas.FIRE);
				for (int i = 0; i < 10; i++)
				{
					GameRun.Frame(0);
				}
				GameRun.Frame(Canvas.RSK);
				Assert.Equal(Tenant.TENANT_ID_BUS, Map.GetInstance().tenant[5][18].chip_tenantId);
				VehicleManager vm = VehicleManager.GetInstance();
				int bus = Array.IndexOf(vm.bus_flgExist, true);
				Assert.NotEqual(-1, bus);

				// It waits out of sight until the month starts, then drives in, lets its
				// passengers off (at the stop, where people from the entrances never are) and
				// drives away. The windows that the game pushes are read as they come.
				HumanManager hm = HumanManager.GetInstance();
				bool arrived = false;
				for (int i = 0; i < 6000 && !(arrived && vm.bus_pos[bus].x == -5000); i++)
				{
					GameRun.Frame(i % 20 == 19 ? Canvas.FIRE : 0);
					if (apdat.save_.ints[SaveData.INT__MONTH] == 0)
					{
						Assert.Equal(-5000, vm.bus_pos[bus].x);
					}
					arrived |= hm.human_k.Any(h => h.flg_exist == 1 && h.pos.z == 108 && h.address[1] == 5 && h.address[0] >= 17);
				}
				Assert.True(arrived);
				Assert.Equal(-5000, vm.bus_pos[bus].x);
				Assert.Equal(1, apdat.save_.ints[SaveData.INT__MONTH]);
			}
			finally
			{
				forms.RemoveAllForms();
			}
		}
	}
}
