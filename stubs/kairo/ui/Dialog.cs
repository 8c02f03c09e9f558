// Stand-in for the framework's Dialog (kairo.unity.ui), a device dialog. None is shown here:
// Show prints nothing and answers "no".
namespace kairo.unity.ui
{
    public class Dialog
    {
        public const int TYPE_YESNO = 1;
        public const int RESULT_YES = 1;
        private const int RESULT_NO = 0;

        public Dialog(int type, string title)
        {
        }

        public void SetText(string text)
        {
        }

        public int Show()
        {
            return RESULT_NO;
        }
    }
}
