/*
 * Shows a scrollable list of entries, each with an icon and explanatory text, and on confirm opens
 * a browser to the entry's URL, a site URL or a store page. Load must run first: it fills the
 * static images_, icons_ and lineup_ arrays from the lineup.dat archive, and Init, Update and
 * Render all index those arrays. Update moves focus with the keys, keeps scroll_ so that the
 * focused row lies within the SHOW_MAX visible rows, and switches between the list and a
 * confirmation dialog. Render draws the rows in a 320-unit layout and registers touch areas whose
 * values pass back through GetTouchValue and SetTouchValue.
 */
using java.lang;

using surface;

using kairo.unity.form;
using kairo.unity.ui;
using kairo.unity.io;
using kairo.unity.util;
using kairo.unity.surface;
using Config = cfg.MyConfig;

namespace form
{
    public class LineupForm : MyFormBase
    {
        private const int STATE_SELECT = 0;
        private const int STATE_DIALOG = 1;

        public const int ACTION_NONE = 0;
        public const int ACTION_SITE = 1;
        public const int ACTION_DOWNLOAD = 2;

        private const int FORM_ID = 1;
        private const int STORAGE_INNER = 3;
        private const int APPLI_TYPE_AMAZON = 2;

        private const int KEY_A = 0x100000;
        private const int KEY_UP = 0x20000;
        private const int KEY_DOWN = 0x80000;

        private const int ALIGN_HCENTER = 2;
        private const int RENDER_NORMAL = 0;
        private const int RENDER_ADD = 1;

        private const int TOUCH_SITE = 2;
        private const int TOUCH_FOCUS = 11;
        private const int TOUCH_SCROLL = 15;
        private const int TOUCH_FLAG_INVALID = 64;
        private const int TOUCH_T_FOCUS = 0x20000;
        private const int TOUCH_T_SCROLL = 0x40000;
        private const long TOUCH_T_MASK = 0xFFFF0000L;

        /// <summary>
        /// Parses one tab-separated line in this order: icon number, action and game id, which must
        /// be integers, then an optional explanation and an optional URL in which every &lt;pid&gt;
        /// is replaced by Config.PID. Fewer than three columns, or non-numeric values, throw;
        /// Load's catch absorbs the exception.
        /// </summary>
        public class LineupObj
        {
            public LineupObj(string src)
            {
                string[] arr = StringUtil.Split(src, "\t");

                icon_ = JInteger.ParseInt(arr[0]);
                action_ = JInteger.ParseInt(arr[1]);
                gameId_ = JInteger.ParseInt(arr[2]);
                explain_ = (3 < arr.Length) ? arr[3] : string.Empty;
                url_ = (4 < arr.Length) ? StringUtil.Replace(arr[4], "<pid>", JString.ValueOf(Config.PID)) : string.Empty;
            }

            public int icon_;
            public int action_;
            public int gameId_;
            public string explain_;
            public string url_;
        }

        /// <summary>
        /// FILENAMES and IMAGE_WIDTH are parallel arrays indexed by IMG_WND and IMG_PRT.
        /// IMAGE_WIDTH is the image width that the drawing source coordinates are written against.
        /// </summary>
        internal static readonly string[] FILENAMES = { "lineup_window.png", "lineup_parts.png" };
        internal static readonly int[] IMAGE_WIDTH = { 320, 512 };
        internal static readonly int IMG_WND = 0;
        internal static readonly int IMG_PRT = 1;

        internal static Image[] images_ = null;
        internal static Image[] icons_ = null;

        /// <summary>
        /// Indexed by state; each pair holds the left and right indices into
        /// main.AppData.softLabels_. Both states currently use the same pair.
        /// </summary>
        private static readonly int[][] softLabels_ = {
            new [] { 0, 3 },
            new [] { 0, 3 }
        };

        /// <summary>
        /// The number of rows visible at once, which is also the window size used for scrolling.
        /// </summary>
        internal static readonly int SHOW_MAX = 3;

        /// <summary>
        /// 状態
        /// </summary>
        private int state_;
        internal static LineupObj[] lineup_ = null;
        /// <summary>
        /// focus_ is the lineup_ index of the selected entry, and scroll_ is the lineup_ index
        /// shown in the top row.
        /// </summary>
        internal int focus_;
        internal int scroll_;

        /// <summary>
        /// フォーカスが当たった時の枠のアニメ番号
        /// </summary>
        internal int animFrame1_;
        /// <summary>
        /// A counter for the dialog button pulse; taking it modulo int.MaxValue wraps it back to 0
        /// instead of letting it overflow.
        /// </summary>
        internal int animFrame2_;

        internal bool anyPush_;

        public LineupForm() : base(FORM_ID) { }

        public override string ToString()
        {
            return "LineupForm:" + state_;
        }

        /// <summary>
        /// Reads everything from one archive in inner storage and closes it in finally. images_ and
        /// lineup_ are assigned before they are filled, so an exception partway through leaves them
        /// partly loaded; the exception is only logged when Config.PRINT is set.
        /// </summary>
        public static void Load()
        {
            JarInflater jar = null;
            try
            {
                jar = new JarInflater(Storage.Read(STORAGE_INNER, false, "lineup.dat"));

                // イメージの読み込み
                images_ = new Image[FILENAMES.Length];
                for (int i = 0; i < images_.Length; i++)
                {
                    images_[i] = Image.Load(jar.GetData(FILENAMES[i]));
                }

                // ラインナップデータの読み込み
                byte[] data = jar.GetData(Config.TRIAL_VERSION ? "lineup_lite.txt" : "lineup.txt");
                // Trimming removes a trailing newline, so the last line does not become an empty
                // entry that would fail to parse.
                string[] lines = StringUtil.Split(JString.New(data).Trim(), "\n");

                lineup_ = new LineupObj[lines.Length];
                for (int i = 0; i < lines.Length; i++)
                {
                    lineup_[i] = new LineupObj(lines[i]);
                }

                // アイコン番号の最大値を求める
                int iconNumMax = 0;
                for (int i = 0; i < lineup_.Length; i++)
                {
                    if (lineup_[i].icon_ >= iconNumMax)
                        iconNumMax = lineup_[i].icon_;
                }

                // アイコン番号に基づいて画像を読み込み
                icons_ = new Image[iconNumMax + 1];
                for (int i = 0; i < lineup_.Length; i++)
                {
                    LineupObj lobj = lineup_[i];
                    if (icons_[lobj.icon_] == null)
                    {
                        icons_[lobj.icon_] = Image.Load(jar.GetData(lobj.icon_ + ".png"));
                    }
                }
            }
            catch (System.Exception e)
            {
                if (Config.PRINT)
                    Log.Info(e);
            }
            finally
            {
                if (jar != null)
                    jar.Close();
                jar = null;
            }
        }

        public override bool Init()
        {
            base.Init();
            focus_ = Config.TRIAL_VERSION ? 1 : 0;  // ライトの場合、情報サイトは選択出来ないので初期選択は先頭から１つずらす
            scroll_ = 0;
            animFrame1_ = 0;
            animFrame2_ = 0;
            anyPush_ = true;

            ChangeState(STATE_SELECT);
            return true;
        }

        public override bool Update()
        {
            // フォーカスが当たっているアイテムの枠のアニメフレームを進める
            animFrame1_ = (animFrame1_ + 1) % 20;
            animFrame2_ = (animFrame2_ + 1) % int.MaxValue;

            if (state_ == STATE_SELECT)
            {
                // Focus and scroll are updated from the keys before the focused entry is read
                // below.
                ScrollControl(lineup_.Length, SHOW_MAX);

                // 情報サイトへのリンクのボタン押下判定
                LineupObj obj = lineup_[focus_];
                // Confirm does nothing on ACTION_NONE entries. When Config.APPLI_TYPE is 2, the
                // entry URL opens directly without the dialog; otherwise the dialog opens.
                if (canvas_.CheckKeyPulse(KEY_A) && obj.action_ != ACTION_NONE)
                {
                    if (Config.APPLI_TYPE == APPLI_TYPE_AMAZON)
                    {
                        Canvas.OpenBrowser(obj.url_);
                    }
                    else
                    {
                        ChangeState(STATE_DIALOG);
                    }
                }
                else if (apdat_.IsPushSoftLabel(3))
                {
                    // Soft label 3 leaves the list; this form is popped and Pop's result is
                    // returned.
                    return Pop();
                }
            }
            else if (state_ == STATE_DIALOG)
            {
                if (canvas_.CheckKeyPulse(KEY_A))
                {
                    // The state goes back to select before any browser call, so the dialog closes
                    // whichever action runs.
                    ChangeState(STATE_SELECT);

                    // 情報サイトへ行く場合
                    LineupObj obj = lineup_[focus_];
                    if (obj.action_ == ACTION_SITE)
                    {
                        if (Config.APPLI_TYPE == APPLI_TYPE_AMAZON)
                        {
                            Canvas.OpenBrowser(obj.url_);
                        }
                        else
                        {
                            // Outside appli type 2, the site action opens Config.URL_SITE rather
                            // than the entry's URL, and the download action below opens a store
                            // page built from gameId_.
                            Canvas.OpenBrowser(Config.URL_SITE);
                        }
                        // Returning here skips DrawAllForms for this frame.
                        return true;
                    }
                    // ダウンロードページへ行く場合
                    else if (obj.action_ == ACTION_DOWNLOAD)
                    {
                        if (Config.APPLI_TYPE == APPLI_TYPE_AMAZON)
                        {
                            Canvas.OpenBrowser(obj.url_);
                        }
                        else
                        {
                            Canvas.OpenBrowser("http://phobos.apple.com/WebObjects/MZStore.woa/wa/viewSoftware?id=" + obj.gameId_ + "&mt=8");
                        }
                        return true;
                    }
                }
                else if (apdat_.IsPushSoftLabel(3))
                {
                    ChangeState(STATE_SELECT);
                }
            }

            // All forms are redrawn after input handling on every frame that does not return
            // early.
            formMan_.DrawAllForms();
            return true;
        }

        public override void Draw(Graphics g)
        {
            // カレントフォント
            Font curFont = g.GetFont( null );
            int fontSize = curFont.GetSize();
            
            // カレントスケール
            float scale = g.GetScale();

            // Render lays out in 320 units, so the drawing is set to a 240 x 240 screen and the
            // scale is multiplied by 240 / 320; for example, 1.0 becomes 0.75. The finally block
            // restores the font size, the scale and the render rect even if Render throws.
            g.Screen(240,240);
            g.Scale( 240f * g.GetScale() / 320f );

            try
            {
                Render( g );
            }
            finally
            {
                // カレントフォントサイズを戻す
                g.GetFont( null ).SetSize( fontSize );
                
                // カレントスケールを戻す
                g.Scale( scale );

                // レンダーポイントを原点に戻す
                g.ClearRenderRect();
            }
        }

        public void Render(Graphics g)
        {
            Font font = g.GetFont(null);

            // 画面描画位置のオフセット
            const int y_ofs = -70;

            // ウィンドウ描画
            DrawImage(g, IMG_WND, 0, 0, 0, 0, 320, 320);

            // タイトル文字描画
            font.SetSize(16);
            g.SetColor(27, 158, 250);
            g.DrawString("サンプルニュース", 160, 14, ALIGN_HCENTER);
            font.SetSize(0);

            // アイテム描画
            g.SetColor(255, 255, 255);
            // i is the on-screen row (0..SHOW_MAX-1) and n is the lineup index starting at
            // scroll_. The row pitch is 73, so row 2 sits at 123 + 146 - 70 = 199. Slots past the
            // end of the list stay empty.
            for (int i = 0, n = scroll_; i < SHOW_MAX; i++, n++)
            {
                // データ数を超えたら描画しない
                if (n >= lineup_.Length)
                {
                    continue;
                }

                LineupObj obj = lineup_[n];

                // カーソル描画
                if (n == focus_)
                {
                    // The focused row uses the highlighted frame plus two markers whose source x
                    // moves by one sprite width when animFrame1_ / 10 is 1.
                    DrawImage(g, IMG_PRT, 33, 123 + i * 73 + y_ofs, 1, 1, 254, 70);
                    DrawImage(g, IMG_PRT, 110, 170 + i * 73 + y_ofs, 299 + 21 * (animFrame1_ / 10), 26, 20, 22);
                    DrawImage(g, IMG_PRT, 252, 168 + i * 73 + y_ofs, 280 + 30 * (animFrame1_ / 10), 1, 29, 24);
                }
                else
                {
                    DrawImage(g, IMG_PRT, 33, 123 + i * 73 + y_ofs, 1, 74, 254, 70);
                }

                // フォーカスタッチのあたり判定
                TouchOption optFocus = TouchOption.Create().Margin(120, -10, 3, 3);
                if (state_ != STATE_SELECT)
                    optFocus.Flag(TOUCH_FLAG_INVALID);
                GameView.AddTouch(g, TOUCH_FOCUS, 33, 123 + i * 73 + y_ofs, 254, 70, TOUCH_T_FOCUS | n, optFocus);

                // アイコン描画
                DrawIcon(g, 42, 123 + i * 73 + 8 + y_ofs, obj.icon_);

                // 文字描画
                TextLayout.Draw(g, obj.explain_,
                    117, (float)(int)(((123 + i * 55+12) - 80) * 1.34),
                    156f, 30,
                    Graphics.GetColorOfRGB(255, 255, 255),
                    6,
                    34);
            }
            // ---アイテム描画ここまで---

            // スクロールのあたり判定
            TouchOption optScroll = TouchOption.Create(new [] { lineup_.Length, SHOW_MAX, TOUCH_T_FOCUS });
            if (state_ != STATE_SELECT)
                optScroll.Flag(TOUCH_FLAG_INVALID);
            // Registers the scroll bar touch strip at x 293 and 218 units tall, with the entry
            // count, SHOW_MAX and the focus type as options; it is disabled outside the select
            // state.
            GameView.AddTouch(g, TOUCH_SCROLL, 293, 122 + y_ofs, 8, 218, TOUCH_T_SCROLL, optScroll);


            // The hint line below the list follows the focused entry's action; ACTION_NONE shows
            // no hint.
            LineupObj obj2 = lineup_[focus_];
            g.SetColor(255, 255, 255);
            font.SetSize(14);
            if (obj2.action_ == ACTION_SITE)
            {
                g.DrawString("サンプルパークに飛びます", 160, 291, ALIGN_HCENTER);
            }
            else if (obj2.action_ == ACTION_DOWNLOAD)
            {
                g.DrawString("アプリ紹介ページに飛びます", 160, 291, ALIGN_HCENTER);
            }

            // グループスクロールボタン描画
            int animFrame = animFrame1_ / 10;
            // Draws the left and right arrow buttons, each with two animation frames chosen by
            // animFrame1_ / 10.
            DrawImage(g, IMG_PRT, 13, 360 + y_ofs, 341 + 40 * animFrame, 1, 38, 30);
            DrawImage(g, IMG_PRT, 272, 360 + y_ofs, 420 + 36 * animFrame, 1, 35, 30);

            // 情報サイトへのリンクダイアログ描画
            if (state_ == STATE_DIALOG)
            {
                // The dialog background stretches a 20 x 128 source slice across the full 320
                // width.
                DrawScaledImage(g, IMG_PRT, 0, 173 + y_ofs, 320, 128, 258, 2, 20, 128);
                DrawImage(g, IMG_PRT, 96, 263 + y_ofs, 147, 175, 127, 28);

                GameView.AddTouch(g, TOUCH_SITE, 96, 263 + y_ofs, 127, 28);

                // The pulsing overlay on the dialog button is drawn only when the view is not in
                // touch mode.
                if (!MyFormBase.view_.IsTouch())
                {
                    // The step (animFrame2_ / 2) % 16 advances every two frames, widening the copy
                    // by rs and fading it through ra. Example: step 5 gives rs 10 and ra 132, so
                    // the button is drawn 10 wider and 5 taller, centered on the button. The
                    // largest step, 15, gives ra 12, so ra stays non-negative.
                    int rs = 2 * ((animFrame2_ / 2) % 16);
                    int ra = 192 - 12 * ((animFrame2_ / 2) % 16);
                    if (ra < 0)
                    {
                        ra = 0;
                    }
                    g.SetRenderMode(RENDER_ADD, ra, 255 - ra);
                    DrawScaledImage(g, IMG_PRT, 96 - rs / 2, 263 - rs / 4 + y_ofs, 127 + rs, 28 + rs / 2, 147, 175, 127, 28);
                    // Restores normal blending so that later drawing is not additive.
                    g.SetRenderMode(RENDER_NORMAL, 255, 0);
                }

                // タイトル文字描画
                font.SetSize(16);
                g.SetColor(255, 255, 255);
                if (obj2.action_ == ACTION_SITE)
                {
                    g.DrawString("サンプルパークへ接続します", 160, 142, ALIGN_HCENTER);
                }
                else
                {
                    g.DrawString("アプリ紹介ページへ接続します", 160, 142, ALIGN_HCENTER);
                }
                g.DrawString("サイトへ行く", 160, 199, ALIGN_HCENTER);

                DrawImage(g, IMG_PRT, 8, 264 + y_ofs, 280 + 32 * animFrame, 49, 31, 32);   // 左
                DrawImage(g, IMG_PRT, 280, 264 + y_ofs, 376 - 32 * animFrame, 49, 31, 32);   // 右
            }
        }

        public override bool Resume()
        {
            return true;
        }

        public override bool Finish()
        {
            return true;
        }

        /// <summary>
        /// The soft labels are set from the new state's pair before state_ is assigned.
        /// </summary>
        private void ChangeState(int state)
        {
            int[] keys = softLabels_[state];
            if (keys != null)
            {
                base.SetSoftLabel(
                    main.AppData.softLabels_[keys[0]],
                    main.AppData.softLabels_[keys[1]]);
            }

            state_ = state;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Touch types carry data in their low 16 bits; masking with TOUCH_T_MASK keeps only the
        /// type, so for example TOUCH_T_FOCUS | 2 maps to focus_. Other types are handled by the
        /// base class.
        /// </summary>
        public override int GetTouchValue(int type, int index)
        {
            type = (int)(type & TOUCH_T_MASK);
            switch (type)
            {
                case TOUCH_T_FOCUS: return focus_;
                case TOUCH_T_SCROLL: return scroll_;
                default: return base.GetTouchValue(type, index);
            }
        }

        public override void SetTouchValue(int type, int value)
        {
            type = (int)(type & TOUCH_T_MASK);
            switch (type)
            {
                case TOUCH_T_FOCUS:
                    focus_ = value;
                    break;
                case TOUCH_T_SCROLL:
                    scroll_ = value;
                    break;
                default:
                    base.SetTouchValue(type, value);
                    break;
            }
        }

        /// <summary>
        /// Adding num before the modulo wraps Up from 0 to num - 1, and Down wraps from the last
        /// entry to 0. An empty list returns without changing anything.
        /// </summary>
        private void ScrollControl(int num, int showMax)
        {
            if (num <= 0)
            {
                return;
            }

            if (canvas_.CheckKeyRepeat(KEY_UP))
            {
                focus_ = (focus_ - 1 + num) % num;
            }
            else if (canvas_.CheckKeyRepeat(KEY_DOWN))
            {
                focus_ = (focus_ + 1) % num;
            }

            ScrollUpdate(num, showMax);
        }

        public void ScrollUpdate(int num, int showMax)
        {
            ScrollUpdate(num, showMax, focus_);
        }

        /// <summary>
        /// Scrolls the minimum amount that makes value visible. With showMax 3 and scroll_ 0, value
        /// 4 gives scroll_ 2, and value 1 with scroll_ 2 gives scroll_ 1. The loop then pulls the
        /// window back so it never runs past the end; for example, num 4 with scroll_ 3 becomes 1.
        /// </summary>
        public void ScrollUpdate(int num, int showMax, int value)
        {
            if (num <= 0)
            {
                return;
            }

            if (value >= scroll_ + showMax)
            {
                scroll_ = value - (showMax - 1);
            }
            if (value < scroll_)
            {
                scroll_ = value;
            }
            while (scroll_ > 0 && num < scroll_ + showMax)
            {
                scroll_--;
            }
        }

        public static void DrawIcon(Graphics g, int x, int y, int icon)
        {
            // Reads icons_ as filled by Load, indexed by the entry's icon number.
            g.DrawImage(icons_[icon], x, y);
        }

        /// <summary>
        /// The source rectangle, given in IMAGE_WIDTH units, is scaled by the actual width divided
        /// by IMAGE_WIDTH, with +0.1 before truncation; the destination keeps its unscaled size.
        /// Example: a 1024-wide parts image gives scale 2, so the source (1, 74, 254, 70) becomes
        /// (2, 148, 508, 140).
        /// </summary>
        public static void DrawImage(Graphics g, int imgId, int dx, int dy, int sx, int sy, int width, int height)
        {
            double scale = (double)images_[imgId].GetWidth() / (double)IMAGE_WIDTH[imgId];
            g.DrawScaledImage(images_[imgId], dx, dy, width, height, (int)(sx * scale + 0.1), (int)(sy * scale + 0.1), (int)(width * scale + 0.1), (int)(height * scale + 0.1));
        }

        /// <summary>
        /// Works like DrawImage except that the destination size and the source size are separate,
        /// so a source slice can be stretched.
        /// </summary>
        public static void DrawScaledImage(Graphics g, int imgId, int dx, int dy, int width, int height, int sx, int sy, int swidth, int sheight)
        {
            double scale = (double)images_[imgId].GetWidth() / (double)IMAGE_WIDTH[imgId];
            g.DrawScaledImage(images_[imgId], dx, dy, width, height, (int)(sx * scale + 0.1), (int)(sy * scale + 0.1), (int)(swidth * scale + 0.1), (int)(sheight * scale + 0.1));
        }

        /// <summary>
        /// Every call returns this same buffer, so callers must copy sy and sh before the next
        /// call.
        /// </summary>
        private static int[] drawVerticalScroll_tmp = new int[2];

        /// <summary>
        /// The thumb position and length are proportional: sy = y + value * h / (maximum + 1) and
        /// sh = largeChange * h / (maximum + 1). maximum is first raised to at least largeChange -
        /// 1. Example: h 218, value 2, maximum 9 and largeChange 3 give sy = y + 43 and sh = 65.
        /// The thumb is clipped at the bottom, and null is returned when it has no height.
        /// </summary>
        public static int[] DrawVerticalScroll(Graphics g, int x, int y, int w, int h, int value, int maximum, int largeChange, bool touch)
        {
            if (maximum < largeChange - 1)
            {
                maximum = largeChange - 1;
            }
            if (maximum < 0)
            {
                maximum = 0;
            }
            int sy = y + value * h / (maximum + 1);
            int sh = largeChange * h / (maximum + 1);
            if (sy + sh > y + h)
            {
                sh = y + h - sy;
            }
            if (sh <= 0)
            {
                return null;
            }

            // 現在の押下状態から描画モードを決定する
            int mode = touch ? 46 : 0;

            // スクロールバー描画
            DrawImage(g, IMG_PRT, x - 2, sy, 1, 145 + mode, 12, 2);
            // The bar is drawn as a 2-unit top cap, a middle stretched from 43 units, and a 2-unit
            // bottom cap; touch shifts the source y down by 46 to use the pressed sprites.
            DrawScaledImage(g, IMG_PRT, x - 2, sy + 1, 12, sh - 2, 1, 146 + mode, 12, 43);
            DrawImage(g, IMG_PRT, x - 2, sy + sh - 2, 1, 188 + mode, 12, 2);

            drawVerticalScroll_tmp[0] = sy;
            drawVerticalScroll_tmp[1] = sh;
            return drawVerticalScroll_tmp;
        }
    }
}
