// Stand-in for the framework's FormBase (kairo.unity.form): one screen on the form stack, with
// the calls that the form manager makes on it.
using kairo.unity.ui;

namespace kairo.unity.form
{
    public class FormBase
    {
        private readonly int id_;

        public FormBase(int id)
        {
            id_ = id;
        }

        public int GetId()
        {
            return id_;
        }

        public virtual bool Init()
        {
            return true;
        }

        public virtual bool Update()
        {
            return true;
        }

        public virtual void Draw(Graphics g)
        {
        }

        public virtual bool Resume()
        {
            return true;
        }

        public virtual bool Finish()
        {
            return true;
        }
    }
}
