using System;
using kairo.unity;
using kairo.unity.ui;
using form;

namespace main
{
	/// <summary>The start: the game's hub and form stack, the title, then the host's frame loop.</summary>
	public static class Program
	{
		public static void Main(string[] args)
		{
			Start(Console.In);
		}

		public static void Start(System.IO.TextReader input)
		{
			AppData.GetInstance();
			FormManager formMan = FormManager.GetInstance();
			Canvas.GetInstance().SetSurfaceManager(surface.GameView.GetInstance());
			formMan.Push(new TitleForm());
			Host.Run(formMan, input);
		}
	}
}
