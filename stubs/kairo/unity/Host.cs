// Stand-in for the Unity player that ran the framework: the frame loop, input read from text
// commands, and one printed line for each outside effect. Not the engine itself.
using System;
using System.IO;
using kairo.unity.form;
using kairo.unity.ui;

namespace kairo.unity
{
    public static class Host
    {
        /// <summary>Where printed lines of outside effects and `screen` output go.</summary>
        public static TextWriter Out = Console.Out;

        /// <summary>The save folder: SAVE_DIR, else save/ in the working folder.</summary>
        public static string SaveDir
        {
            get
            {
                string dir = saveDir_ ?? Environment.GetEnvironmentVariable("SAVE_DIR");
                if (string.IsNullOrEmpty(dir)) dir = "save";
                Directory.CreateDirectory(dir);
                return dir;
            }
            set { saveDir_ = value; }
        }
        private static string saveDir_;

        public const int SCREEN_WIDTH = 240;
        public const int SCREEN_HEIGHT = 400;

        /// <summary>
        /// Runs frames until the input ends, `quit` comes or no form is left. Each command is one
        /// frame (a key held for it, a tap, a text answer), `wait N` is N frames with no input,
        /// `hold KEY N` is N frames with the key down (pressed in the first) and `screen` prints
        /// the texts that the last frame drew.
        /// </summary>
        public static void Run(FormManagerBase formManager, TextReader input)
        {
            Canvas canvas = Canvas.GetInstance();
            Graphics g = new Graphics();
            Frame(formManager, canvas, g);
            string line;
            while (formManager.GetFormCount() > 0 && (line = input.ReadLine()) != null)
            {
                string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0)
                    continue;
                string arg = words.Length > 1 ? words[1] : "";
                switch (words[0])
                {
                    case "quit":
                        return;
                    case "screen":
                        foreach (string text in g.Texts)
                            Print(text);
                        continue;
                    case "wait":
                        for (int i = int.Parse(arg); i > 0 && formManager.GetFormCount() > 0; i--)
                            Frame(formManager, canvas, g);
                        continue;
                    case "hold":
                        string[] keyFrames = arg.Split(' ');
                        int held = KeyMask(keyFrames[0], line);
                        for (int i = 0; i < int.Parse(keyFrames[1]) && held != 0 && formManager.GetFormCount() > 0; i++)
                        {
                            if (i == 0)
                                canvas.Press(held);
                            else
                                canvas.Hold(held);
                            Frame(formManager, canvas, g);
                        }
                        continue;
                    case "touch":
                        string[] xy = arg.Split(' ');
                        canvas.GetSurfaceManager().Touch(int.Parse(xy[0]), int.Parse(xy[1]));
                        break;
                    case "text":
                        kfw.panel.MainPanel.Answer(arg);
                        break;
                    default:
                        int key = KeyMask(words[0], line);
                        if (key == 0)
                            continue;
                        canvas.Press(key);
                        break;
                }
                Frame(formManager, canvas, g);
            }
        }

        /// <summary>The mask of the key that `Canvas` names so, else 0 with the line printed as unknown.</summary>
        private static int KeyMask(string name, string line)
        {
            var key = typeof(Canvas).GetField(name);
            if (key == null)
            {
                Print("unknown command: " + line);
                return 0;
            }
            return (int)key.GetValue(null);
        }

        private static void Frame(FormManagerBase formManager, Canvas canvas, Graphics g)
        {
            formManager.Frame(g);
            canvas.Release();
            // The soft keys' labels, drawn by the player at the foot of the screen.
            g.SetOrigin(0, 0);
            if (canvas.GetLeftSoftLabel().Length > 0)
                g.DrawString(canvas.GetLeftSoftLabel(), 0, SCREEN_HEIGHT);
            if (canvas.GetRightSoftLabel().Length > 0)
                g.DrawString(canvas.GetRightSoftLabel(), SCREEN_WIDTH / 2, SCREEN_HEIGHT);
        }

        public static void Print(string line)
        {
            Out.WriteLine(line);
            Out.Flush();
        }
    }
}
