/*
 * Adapts a comparison delegate to IComparer<T>, so sort APIs can take a lambda; results pass
 * through unchanged.
 */
using System;
using System.Collections.Generic;

namespace Light2D
{
    internal class GenericComparer<T> : IComparer<T>
    {
        private Func<T, T, int> comparer;

        public GenericComparer(Func<T, T, int> comparer)
        {
            this.comparer = comparer;
        }

        public int Compare(T x, T y)
        {
            return comparer(x, y);
        }
    }
}
