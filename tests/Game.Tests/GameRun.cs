using System.Diagnostics;
using System.IO;
using System.Linq;
using form;
using kairo.unity;
using kairo.unity.ui;
using main;

namespace Game.Tests
{
	/// <summary>Runs the program as its start does, with an input script and a save folder of its own.</summary>
	public static class GameRun
	{
		/// <summary>Frames that the title's intro takes before its menu takes keys.</summary>
		public const string INTRO = "wait 150\n";
		/// <summary>From the start to the game screen of a new store named すこやか.</summary>
		public const string NEW_GAME = INTRO + "FIRE\nFIRE\ntext すこやか\nwait 3\n";

		public static string NewSaveDir()
		{
			return Directory.CreateTempSubdirectory("game-save").FullName;
		}

		public static string Run(string script, string saveDir = null)
		{
			ProcessStartInfo start = new ProcessStartInfo("dotnet", Path.Combine(System.AppContext.BaseDirectory, "Game.dll"));
			start.RedirectStandardInput = true;
			start.RedirectStandardOutput = true;
			start.RedirectStandardError = true;
			start.Environment["SAVE_DIR"] = saveDir ?? NewSaveDir();
			using (Process process = Process.Start(start))
			{
				process.StandardInput.Write(script);
				process.StandardInput.Close();
				process.ErrorDataReceived += (s, e) => { };
				process.BeginErrorReadLine();
				string output = process.StandardOutput.ReadToEnd();
				process.WaitForExit();
				return output;
			}
		}
	
		/// <summary>A new store named すこやか in this process, its saves kept in a folder of its own.</summary>
		public static AppData NewStore()
		{
			Host.SaveDir = NewSaveDir();
			AppData apdat = AppData.GetInstance();
			apdat.NewGame(0, "すこやか");
			return apdat;
		}

		/// <summary>A new store as NewStore makes it, with its game screen the only form.</summary>
		public static AppData NewStoreOnItsScreen()
		{
			AppData apdat = NewStore();
			FormManager forms = FormManager.GetInstance();
			forms.RemoveAllForms();
			forms.ChangeCurrentForm(apdat.frmTest_);
			return apdat;
		}

		/// <summary>One frame of the form stack with the key (0 for none) held, as the host runs one; its texts.</summary>
		public static string[] Frame(int key)
		{
			Canvas canvas = Canvas.GetInstance();
			if (key != 0)
			{
				canvas.Press(key);
			}
			Graphics g = new Graphics();
			FormManager.GetInstance().Frame(g);
			canvas.Release();
			return g.Texts.Select(line => line.Substring(line.IndexOf(' ') + 1)).ToArray();
		}
	}
}
