/*
 * Shows the high score from the system save (the store's name and its points) until FIRE or the
 * back soft key pops the form.
 */
using kairo.unity.ui;
using main;

namespace form
{
	/// <summary>The high score kept in the system save: the points and the store that made them.</summary>
	public class RankForm : MyFormBase
	{
		private const int SL_BACK = 3;

		public RankForm() : base(6)
		{
		}

		public override bool Init()
		{
			base.Init();
			SetSoftLabel("", AppData.softLabels_[SL_BACK], null, null);
			return true;
		}

		public override bool Update()
		{
			base.Update();
			if (canvas_.CheckKeyPulse(Canvas.FIRE) || apdat_.IsPushSoftLabel(SL_BACK))
				return Pop();
			return true;
		}

		public override void Draw(Graphics g)
		{
			base.Draw(g);
			// The top of the 120-high window, centred in the game height: a height of 400 gives
			// 140.
			int y = (view_.GetGameHeight() - 120) / 2;
			apdat_.DrawWindow(g, 200, 120, (view_.GetGameHeight() - 240) / 2, LT("ハイスコア"));
			g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
			long score = apdat_.sysSave_.lngs[0];
			// A score of zero or less counts as no record yet.
			if (score <= 0)
			{
				g.DrawString(LT("記録がありません"), 120, y + 56, Graphics.HCENTER);
				return;
			}
			g.DrawString(apdat_.sysSave_.strs[0], 120, y + 44, Graphics.HCENTER);
			g.DrawString(AppData.CommaSeparate(score) + LT("点"), 120, y + 68, Graphics.HCENTER);
		}
	}
}
