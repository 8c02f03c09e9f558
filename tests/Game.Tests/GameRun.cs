using System.Diagnostics;
using System.IO;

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
	}
}
