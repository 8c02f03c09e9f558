// Stand-in for java.util.Vector: a growable list of objects. The callers use it both as
// Vector and as Vector<object>; Vector is the Vector<object> of plain objects.
using System.Collections.Generic;

namespace java.util
{
    public class Vector<T>
    {
        private readonly List<T> items_ = new List<T>();

        public int Size()
        {
            return items_.Count;
        }

        public T ElementAt(int index)
        {
            return items_[index];
        }

        public T FirstElement()
        {
            if (items_.Count == 0)
            {
                throw new System.InvalidOperationException("Vector is empty");
            }
            return items_[0];
        }

        public void AddElement(T obj)
        {
            items_.Add(obj);
        }

        public void InsertElementAt(T obj, int index)
        {
            items_.Insert(index, obj);
        }

        public void SetElementAt(T obj, int index)
        {
            items_[index] = obj;
        }

        /// <summary>Index of the first element that Equals obj, or -1.</summary>
        public int IndexOf(T obj)
        {
            return items_.IndexOf(obj);
        }

        public void RemoveElementAt(int index)
        {
            items_.RemoveAt(index);
        }

        /// <summary>Removes the first element that Equals obj; false when there is none.</summary>
        public bool RemoveElement(T obj)
        {
            return items_.Remove(obj);
        }

        public void RemoveAllElements()
        {
            items_.Clear();
        }
    }

    public class Vector : Vector<object>
    {
    }
}
