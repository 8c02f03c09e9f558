// Stand-in for java.util.Vector: a growable list of objects.
using System.Collections.Generic;

namespace java.util
{
    public class Vector
    {
        private readonly List<object> items_ = new List<object>();

        public int Size()
        {
            return items_.Count;
        }

        public object ElementAt(int index)
        {
            return items_[index];
        }

        public object FirstElement()
        {
            if (items_.Count == 0)
            {
                throw new System.InvalidOperationException("Vector is empty");
            }
            return items_[0];
        }

        public void AddElement(object obj)
        {
            items_.Add(obj);
        }

        public void InsertElementAt(object obj, int index)
        {
            items_.Insert(index, obj);
        }

        public void SetElementAt(object obj, int index)
        {
            items_[index] = obj;
        }

        /// <summary>Index of the first element that Equals obj, or -1.</summary>
        public int IndexOf(object obj)
        {
            return items_.IndexOf(obj);
        }

        public void RemoveElementAt(int index)
        {
            items_.RemoveAt(index);
        }

        /// <summary>Removes the first element that Equals obj; false when there is none.</summary>
        public bool RemoveElement(object obj)
        {
            return items_.Remove(obj);
        }

        public void RemoveAllElements()
        {
            items_.Clear();
        }
    }
}
