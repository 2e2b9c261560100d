// Stand-in for the Malee reorderable-list package (Malee), not the real library: ReorderableArray<T> is a
// plain list (its items live in the field `array`, so a cloned object gets its own copy), and
// ReorderableListAttribute is only an inspector hint with nothing to draw here.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Malee
{
    [Serializable]
    public class ReorderableArray<T> : IList<T>
    {
        protected List<T> array = new List<T>();

        public T this[int index] { get { return array[index]; } set { array[index] = value; } }
        public int Count { get { return array.Count; } }
        public int Length { get { return array.Count; } }
        public bool IsReadOnly { get { return false; } }

        public void Add(T item) { array.Add(item); }
        public void Insert(int index, T item) { array.Insert(index, item); }
        public bool Remove(T item) { return array.Remove(item); }
        public void RemoveAt(int index) { array.RemoveAt(index); }
        public void Clear() { array.Clear(); }
        public bool Contains(T item) { return array.Contains(item); }
        public int IndexOf(T item) { return array.IndexOf(item); }
        public void CopyTo(T[] target, int arrayIndex) { array.CopyTo(target, arrayIndex); }
        public T[] ToArray() { return array.ToArray(); }
        public IEnumerator<T> GetEnumerator() { return array.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return array.GetEnumerator(); }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class ReorderableListAttribute : PropertyAttribute
    {
        /// <summary>Draw each element on one line in the inspector.</summary>
        public bool singleLine;
    }
}
