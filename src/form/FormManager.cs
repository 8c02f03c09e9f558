/*
 * Runs a single shared form manager that paces the frame loop, measures the frame rate and watches
 * which form is on top, on top of FormManagerBase. Updated sleeps until 1000 / tagFps_ ms have
 * passed since the previous frame, checking screen rotation while it waits. It then stores the
 * frame interval in subTime_ and counts frames, so that fps_ is published about once per second
 * before the base update runs. PreUpdate compares the current top form with the one recorded on
 * the previous frame and adjusts a SubForm's wait_ or touchInvalidTime_ when the top form changes.
 */
using System;

using java.lang;

using kairo.unity.ui;
using kairo.unity.surface;
using kairo.unity.form;

namespace form
{
    public class FormManager : FormManagerBase
    {
        private const int FORM_ID_MESSAGE = 2;
        private const int FORM_ID_SUB = 4;
        private const int SUB_TYPE_HUMAN = 0;

        /// <summary>
        /// Creates the shared instance on the first call; every later call returns that same
        /// object.
        /// </summary>
        public static FormManager GetInstance()
        {
            if (instance_ == null)
            {
                instance_ = new FormManager();
            }
            return instance_;
        }

        public override void Resume()
        {
            base.Resume();
        }

        protected override void PreUpdate()
        {
            base.PreUpdate();

            // The lastTopForm* fields hold the top form's id, type and chara as seen on the
            // previous PreUpdate, so a change between two frames can be detected here.
            FormBase topForm = GetTopForm();
            if (topForm.GetId() == FORM_ID_SUB)
            {
                SubForm subForm = (SubForm)topForm;
                // The same sub form stays on top, it is of the human type on both frames, and only
                // humanCharaIndex_ changed: wait_ is set to 5.
                if (topForm.GetId() == lastTopFormId_ && subForm.type_ == SUB_TYPE_HUMAN && subForm.type_ == lastTopFormType_ && subForm.humanCharaIndex_ != lastTopFormChara_)
                {
                    subForm.wait_ = 5;
                }
                // A human-type sub form that directly replaces the message form on top gets its
                // touchInvalidTime_ stamped with the current time.
                if (lastTopFormId_ == FORM_ID_MESSAGE && subForm.type_ == SUB_TYPE_HUMAN)
                {
                    subForm.touchInvalidTime_ = JSystem.CurrentTimeMillis();
                }
                lastTopFormType_ = subForm.type_;
                lastTopFormChara_ = subForm.humanCharaIndex_;
            }
            // The id is recorded for every top form. Any other form shown between two sub-form
            // frames therefore makes the same-id check fail on the next sub frame.
            lastTopFormId_ = topForm.GetId();
        }

        protected override void Updated()
        {
            main.AppData app = main.AppData.GetInstance();

            int tagFps = tagFps_;
            // Example: with tagFps_ 21, sleep is 1000 / 21 = 47 ms, so if 30 ms have passed the
            // loop sleeps 17 ms. A target of 0 would divide by zero here.
            long subTime = JSystem.CurrentTimeMillis() - oldTime_;
            int sleep = 1000 / tagFps;
            // When fpsUnlimited_ is true, the wait is skipped and the frame runs at once.
            while (subTime < sleep && !fpsUnlimited_)
            {
                try
                {
                    Canvas canvas = Canvas.GetInstance();
                    kairo.unity.surface.SurfaceManagerBase surfaceManager = canvas.GetSurfaceManager();
                    JThread.Sleep(sleep - subTime);
                    JThread.Sleep(0);

                    // 画面回転のチェック
                    surfaceManager.CheckScreenRotation();
                }
                catch (System.Exception)
                {
                    // Thread.Sleeepで割り込みが発生しても問題なし
                }
                subTime = JSystem.CurrentTimeMillis() - oldTime_;
                // A negative elapsed time means the clock went backwards. oldTime_ is reset, and
                // subTime is set to sleep so that the loop ends.
                if (subTime < 0)
                {
                    oldTime_ = JSystem.CurrentTimeMillis();
                    subTime = sleep;
                }
            }
            oldTime_ = JSystem.CurrentTimeMillis();
            // A zero interval is never stored; subTime_ is at least 1 ms.
            if (subTime == 0)
                subTime = 1;
            subTime_ = (int)subTime;

            // fpsTime_ starts at 0, so the first frame closes a window at once with fps_ clamped
            // to 1. After that, frames are counted for one second and fps_ takes the count.
            if (JSystem.CurrentTimeMillis() - fpsTime_ >= 1000)
            {
                fps_ = frameCount_;
                if (fps_ <= 0)
                    fps_ = 1;
                frameCount_ = 0;
                fpsTime_ = JSystem.CurrentTimeMillis();
            }
            else
                frameCount_++;

            base.Updated();
        }

        protected override void PreDraw()
        {
            base.PreDraw();
        }

        protected override void Drawn()
        {
            base.Drawn();
        }

        /// <summary>
        /// フレームレートを取得する
        /// </summary>
        /// <returns>フレームレート</returns>
        public int GetFps()
        {
            return fps_;
        }

        /// <summary>
        /// 目標フレームレートを設定する
        /// </summary>
        /// <param name="fps">目標フレームレート</param>
        public void SetTargetFps(int fps)
        {
            tagFps_ = fps;
        }

        /// <summary>
        /// 目標フレームレートを取得する
        /// </summary>
        /// <returns>目標フレームレート</returns>
        public int GetTargetFps()
        {
            return tagFps_;
        }

        /// <summary>
        /// 振動を開始する
        /// </summary>
        /// <param name="ms">時間（ミリ秒）</param>
        public void StartVibrator(int ms)
        {
            Canvas.Vibrator(ms);
        }

        /// <summary>
        /// 振動を停止する
        /// </summary>
        public void StopVibrator()
        {
            vibeFlag_ = 0;
        }

        /// <summary>
        /// Sets the defaults: a target of 21 fps, fps_ 1 until the first window closes, and -1 as
        /// the last top-form id and type so the first PreUpdate never matches a previous form.
        /// </summary>
        internal FormManager()
            : base()
        {
            oldTime_ = JSystem.CurrentTimeMillis();
            tagFps_ = 21;
            fps_ = 1;
            lastTopFormId_ = -1;
            lastTopFormType_ = -1;
        }

        private static FormManager instance_ = null;

        private long oldTime_;
        private long subTime_;
        private long fpsTime_;

        private bool fpsUnlimited_;
        private int tagFps_;
        private int fps_;
        private int frameCount_;

        private int vibeTime_;

        private int vibeFlag_;
        
        private int lastTopFormId_;
        private int lastTopFormType_;
        private int lastTopFormChara_;
    }
}
