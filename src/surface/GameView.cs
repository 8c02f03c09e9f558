using System.Collections.Generic;
using kairo.unity;
using kairo.unity.surface;
using kairo.unity.ui;
using form;

namespace surface
{
	/// <summary>
	/// The game's view: the screen size, and the touch areas that the top form registers while it
	/// draws. A tap reaches the top form as a touch event, then as its touch value or a key.
	/// </summary>
	public class GameView : SurfaceManagerBase
	{
		// Touch value types (upper 16 bits): a key press, and the title menu's selection.
		private const int TYPE_KEY = 0x10000;
		private const int TYPE_MENU = 0x30000;
		private const int ID_MENU = 0;
		private const int ID_ARROW = 1;
		private const int ID_DECIDE = 2;
		private const int ID_KEY = 4;

		private static GameView instance_;
		private readonly List<TouchComponent> components_ = new List<TouchComponent>();
		private bool drawingTop_;

		public static GameView GetInstance()
		{
			if (instance_ == null)
				instance_ = new GameView();
			return instance_;
		}

		public int GetGameWidth()
		{
			return Host.SCREEN_WIDTH;
		}

		public int GetGameHeight()
		{
			return Host.SCREEN_HEIGHT;
		}

		public int GetSideSoftWidth()
		{
			return 0;
		}

		public bool IsTouch()
		{
			return true;
		}

		/// <summary>Called as each form starts drawing; only the top form's areas are kept.</summary>
		public void BeginDraw(MyFormBase form, bool bottom)
		{
			if (bottom)
				components_.Clear();
			drawingTop_ = form.Active();
		}

		public void ClearTouchComponent()
		{
			components_.Clear();
		}

		public TouchComponent GetComponent(int id, int value)
		{
			foreach (TouchComponent c in components_)
				if (c.id == id && c.value == value)
					return c;
			return null;
		}

		public TouchEffect AddEffect(int kind, int x, int y, int frame, TouchComponent component)
		{
			return new TouchEffect();
		}

		public static void AddTouch(int id)
		{
			AddTouch(id, 0, null);
		}

		public static void AddTouch(int id, TouchOption option)
		{
			AddTouch(id, 0, option);
		}

		/// <summary>The whole screen as one area.</summary>
		public static void AddTouch(int id, int value, TouchOption option)
		{
			GetInstance().Add(id, 0, 0, Host.SCREEN_WIDTH, Host.SCREEN_HEIGHT, value, option);
		}

		public static void AddTouch(Graphics g, int id, int x, int y, int w, int h)
		{
			AddTouch(g, id, x, y, w, h, 0, null);
		}

		public static void AddTouch(Graphics g, int id, int x, int y, int w, int h, int value)
		{
			AddTouch(g, id, x, y, w, h, value, null);
		}

		public static void AddTouch(Graphics g, int id, int x, int y, int w, int h, int value, TouchOption option)
		{
			GetInstance().Add(id, g.GetOriginX() + x, g.GetOriginY() + y, w, h, value, option);
		}

		/// <summary>An area the size of the sprite's frame.</summary>
		public static void AddTouch(Graphics g, int id, int x, int y, Seb seb, int frame, int value)
		{
			AddTouch(g, id, x, y, seb, frame, value, null);
		}

		public static void AddTouch(Graphics g, int id, int x, int y, Seb seb, int frame, int value, TouchOption option)
		{
			int[] sprite = seb.GetSprite(frame, 0);
			AddTouch(g, id, x, y, sprite[4], sprite[5], value, option);
		}

		private void Add(int id, int x, int y, int w, int h, int value, TouchOption option)
		{
			if (!drawingTop_)
				return;
			TouchComponent c = new TouchComponent();
			c.id = id;
			c.x = x;
			c.y = y;
			c.w = w;
			c.h = h;
			c.value = value;
			c.option = option;
			c.paintX = x;
			c.paintY = y;
			components_.Add(c);
		}

		/// <summary>
		/// A tap: the last area registered under the point (margins included) gets it. The top form
		/// sees it first; unless it takes it, the area's extra values and then its value apply: a key
		/// value presses that key, a typed value selects, or decides when already selected.
		/// </summary>
		public override void Touch(int x, int y)
		{
			MyFormBase form = FormManager.GetInstance().GetTopForm() as MyFormBase;
			for (int i = components_.Count - 1; i >= 0 && form != null; i--)
			{
				TouchComponent c = components_[i];
				int[] m = c.option != null && c.option.margin != null ? c.option.margin : new int[4];
				if (x < c.x - m[0] || x >= c.x + c.w + m[1] || y < c.y - m[2] || y >= c.y + c.h + m[3])
					continue;
				TouchEvent e = new TouchEvent();
				e.component = c;
				if (!form.OnTouchEvent(e))
					return;
				if (c.option != null && c.option.extendValues != null)
					foreach (int v in c.option.extendValues)
						Apply(form, v, false);
				if (c.id == ID_ARROW || c.id == ID_KEY)
					Apply(form, TYPE_KEY | c.value, true);
				else if (c.id == ID_MENU && (c.value & ~0xFFFF) == 0)
					Apply(form, TYPE_MENU | c.value, true);
				else if (c.id == ID_DECIDE && c.value == 0)
					Canvas.GetInstance().Press(Canvas.FIRE);
				else
					Apply(form, c.value, true);
				return;
			}
		}

		private static void Apply(MyFormBase form, int value, bool decide)
		{
			int type = value & ~0xFFFF;
			int index = (short)value;
			if (type == TYPE_KEY)
				Canvas.GetInstance().Press(1 << index);
			else if (type == 0 || (decide && form.GetTouchValue(type, index) == index))
				Canvas.GetInstance().Press(Canvas.FIRE);
			else
				form.SetTouchValue(type, index);
		}
	}
}
