// Stand-in for the framework's FormManagerBase (kairo.unity.form): the form stack. The top form
// is updated each frame, then every form is drawn from the bottom up. Forms opened during a frame
// go on the stack at its end, the first one opened on top, so that they show in that order.
using System.Collections.Generic;
using kairo.unity.ui;

namespace kairo.unity.form
{
    public class FormManagerBase
    {
        private readonly List<FormBase> forms_ = new List<FormBase>();
        private readonly List<FormBase> opened_ = new List<FormBase>();
        private Graphics graphics_ = new Graphics();

        public FormManagerBase()
        {
        }

        public int GetFormCount()
        {
            return forms_.Count;
        }

        /// <summary>Index 0 is the bottom form; null past the top.</summary>
        public FormBase GetForm(int index)
        {
            return index < forms_.Count ? forms_[index] : null;
        }

        public FormBase GetTopForm()
        {
            return forms_.Count == 0 ? null : forms_[forms_.Count - 1];
        }

        public bool Push(FormBase form)
        {
            opened_.Add(form);
            return true;
        }

        /// <summary>Whether forms opened during this frame wait to go on the stack at its end.</summary>
        public bool IsOpening()
        {
            return opened_.Count > 0;
        }

        private void Place(FormBase form)
        {
            forms_.Add(form);
            form.Init();
        }

        /// <summary>The forms opened since the last call, the first one opened on top.</summary>
        private void PlaceOpened()
        {
            while (opened_.Count > 0)
            {
                FormBase[] opened = opened_.ToArray();
                opened_.Clear();
                for (int i = opened.Length - 1; i >= 0; i--)
                    Place(opened[i]);
            }
        }

        public bool Pop()
        {
            if (forms_.Count == 0)
                return false;
            FormBase top = GetTopForm();
            forms_.RemoveAt(forms_.Count - 1);
            top.Finish();
            if (forms_.Count > 0)
                GetTopForm().Resume();
            return true;
        }

        /// <summary>
        /// Makes the form the current one: forms above it are closed when it is on the stack,
        /// otherwise it takes the top form's place.
        /// </summary>
        public bool ChangeCurrentForm(FormBase form)
        {
            if (forms_.Contains(form))
            {
                while (GetTopForm() != form)
                {
                    FormBase top = GetTopForm();
                    forms_.RemoveAt(forms_.Count - 1);
                    top.Finish();
                }
                return form.Resume();
            }
            if (forms_.Count > 0)
            {
                FormBase top = GetTopForm();
                forms_.RemoveAt(forms_.Count - 1);
                top.Finish();
            }
            Place(form);
            return true;
        }

        public bool RemoveAllForms()
        {
            opened_.Clear();
            while (forms_.Count > 0)
            {
                FormBase top = GetTopForm();
                forms_.RemoveAt(forms_.Count - 1);
                top.Finish();
            }
            return false;
        }

        public void DrawAllForms()
        {
            foreach (FormBase form in forms_.ToArray())
                form.Draw(graphics_);
        }

        /// <summary>One frame: the top form's update, then the drawing of all forms into g.</summary>
        public void Frame(Graphics g)
        {
            graphics_ = g;
            PlaceOpened();
            if (forms_.Count == 0)
                return;
            PreUpdate();
            GetTopForm().Update();
            Updated();
            PlaceOpened();
            if (forms_.Count == 0)
                return;
            g.Reset();
            PreDraw();
            DrawAllForms();
            Drawn();
        }

        public virtual void Resume()
        {
        }

        protected virtual void PreUpdate()
        {
        }

        protected virtual void Updated()
        {
        }

        protected virtual void PreDraw()
        {
        }

        protected virtual void Drawn()
        {
        }
    }
}
