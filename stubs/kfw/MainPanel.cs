// Stand-in for the text-input panel (kfw.panel): Show makes it the open panel, and the host
// answers it with its `text WORDS` command through Answer.
using kairo.unity.ui;

namespace kfw.panel
{
    public class MainPanel
    {
        public delegate void OnFinishMethod(string text);

        private static MainPanel open_;
        private OnFinishMethod method_;

        /// <summary>The panel's title and the text it starts with.</summary>
        public MainPanel(string title, string text)
        {
        }

        public void Show(Canvas canvas, OnFinishMethod method)
        {
            method_ = method;
            open_ = this;
        }

        /// <summary>Closes the open panel and hands the text to its callback; nothing when none is open.</summary>
        public static void Answer(string text)
        {
            MainPanel panel = open_;
            if (panel == null)
            {
                return;
            }
            open_ = null;
            panel.method_(text);
        }
    }
}
