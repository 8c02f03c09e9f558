using kairo.unity.form;
using kairo.unity.surface;
using kairo.unity.ui;
using kairo.unity.util;
using main;

namespace form
{
	/// <summary>
	/// The base of every form of the game: the shared helpers for texts, money, soft labels and
	/// the touch values of the settings.
	/// </summary>
	public class MyFormBase : FormBase
	{
		public const int BUTTON_UP = Canvas.KEY_SELECT_U;
		public const int BUTTON_DOWN = Canvas.KEY_SELECT_D;
		public const int BUTTON_LEFT = Canvas.KEY_SELECT_L;
		public const int BUTTON_RIGHT = Canvas.KEY_SELECT_R;
		public const int BUTTON_PUSH = Canvas.KEY_DECIDE;
		public const int BUTTON_MENU = Canvas.LSK;

		// The settings that SubForm.CONFIG_VALUES names by touch type 0x06 to 0x0B, in that order.
		private static readonly int[] CONFIG_SAVE_INDEX = {
			AppData.S_QUALITY, AppData.S_SPEED, AppData.S_BGMVOLUME, AppData.S_SEVOLUME, AppData.S_CURRENCY, AppData.S_ORIENTATION
		};

		public static surface.GameView view_ = surface.GameView.GetInstance();
		protected static IApplication app_ = IApplication.GetCurrentApp();
		protected AppData apdat_;
		protected Canvas canvas_;
		protected FormManager formMan_;
		private string leftLabel_ = "";
		private string rightLabel_ = "";

		public MyFormBase(int id) : base(id)
		{
		}

		public override bool Init()
		{
			apdat_ = AppData.GetInstance();
			canvas_ = Canvas.GetInstance();
			formMan_ = FormManager.GetInstance();
			return base.Init();
		}

		/// <summary>The bottom form starts a frame's drawing, so the last frame's touch areas go.</summary>
		public override void Draw(Graphics g)
		{
			view_.BeginDraw(this, FormManager.GetInstance().GetForm(0) == this);
			base.Draw(g);
		}

		/// <summary>Back on top, the form's own soft labels show again.</summary>
		public override bool Resume()
		{
			Canvas.GetInstance().SetSoftLabel(leftLabel_, rightLabel_, null, null);
			return base.Resume();
		}

		/// <summary>On top, and no form opened this frame to go over it at the frame's end.</summary>
		public bool Active()
		{
			return FormManager.GetInstance().GetTopForm() == this && !FormManager.GetInstance().IsOpening();
		}

		public bool Push(FormBase form)
		{
			return FormManager.GetInstance().Push(form);
		}

		public bool Pop()
		{
			return FormManager.GetInstance().Pop();
		}

		public void SetSoftLabel(string left, string right)
		{
			SetSoftLabel(left, right, null, null);
		}

		public void SetSoftLabel(string left, string right, object leftImage, object rightImage)
		{
			leftLabel_ = left ?? "";
			rightLabel_ = right ?? "";
			Canvas.GetInstance().SetSoftLabel(leftLabel_, rightLabel_, leftImage, rightImage);
		}

		public string GetLeftSoftLabel()
		{
			return leftLabel_;
		}

		public string GetRightSoftLabel()
		{
			return rightLabel_;
		}

		/// <summary>The value of a setting (touch types 0x06 to 0x0B) from the system save.</summary>
		public virtual int GetTouchValue(int type, int index)
		{
			int config = (type >> 16) - 6;
			if (config < 0 || config >= CONFIG_SAVE_INDEX.Length)
				return 0;
			return AppData.GetInstance().sysSave_.ints[CONFIG_SAVE_INDEX[config]];
		}

		public virtual void SetTouchValue(int type, int value)
		{
			int config = (type >> 16) - 6;
			if (config < 0 || config >= CONFIG_SAVE_INDEX.Length)
				return;
			AppData apdat = AppData.GetInstance();
			apdat.sysSave_.ints[CONFIG_SAVE_INDEX[config]] = value;
			SoundPlayer.GetInstance().SetVolume(AppData.KIND_BGM, apdat.sysSave_.ints[AppData.S_BGMVOLUME] * 51);
			SoundPlayer.GetInstance().SetVolume(AppData.KIND_SE, apdat.sysSave_.ints[AppData.S_SEVOLUME] * 51);
		}

		/// <summary>A tap on one of the form's touch areas; true lets the view's default handling run.</summary>
		public virtual bool OnTouchEvent(TouchEvent e)
		{
			return true;
		}

		/// <summary>A touch value: the touch type in the upper 16 bits, the value (signed: -1 fits) in the lower.</summary>
		public static int Tv(int type, int value)
		{
			return type | (value & 0xFFFF);
		}

		internal virtual int[] DrawWindow(Graphics g, int width, int height, string title, int sideSpace, int topSpace, int bottomSpace, int barArwSpace, int flag)
		{
			AppData.GetInstance().DrawWindow(g, width, height, 0, title);
			return new int[8];
		}

		public static bool Jp()
		{
			return Language.Japanese();
		}

		/// <summary>The text in the player's language.</summary>
		public static string LT(string text)
		{
			return text;
		}

		/// <summary>The text with its &lt;0&gt;, &lt;1&gt;... filled from the tab-separated args.</summary>
		public static string LT(string text, string args)
		{
			return StringUtil.Replace(LT(text), args);
		}

		/// <summary>
		/// The font of a spec "size[,style][,+step]": "10,,+2" is size 12, ",+8" the default size
		/// plus 8.
		/// </summary>
		public static Font LF(string spec)
		{
			string[] parts = spec.Split(',');
			Font font = new Font();
			int size = parts[0].Length > 0 ? int.Parse(parts[0]) : font.GetSize();
			for (int i = 1; i < parts.Length; i++)
				if (parts[i].StartsWith("+") || parts[i].StartsWith("-"))
					size += int.Parse(parts[i]);
			font.SetSize(size);
			return font;
		}

		/// <summary>
		/// Money in the chosen currency: value in units of 万円, e.g. YEN("万円", 1500) is
		/// "1,500万円", or "$150,000" when dollars are chosen (1万円 as $100).
		/// </summary>
		public static string YEN(string unit, long value)
		{
			if (AppData.GetInstance().sysSave_.ints[AppData.S_CURRENCY] == 1)
				return "$" + AppData.CommaSeparate(value * 100);
			return AppData.CommaSeparate(value) + unit;
		}
	}
}
