/*
 * Adapts an equality delegate and a hash delegate to IEqualityComparer<T> for hashing collections
 * and LINQ.
 */
using System;
using System.Collections.Generic;

namespace Light2D
{
    internal class GenericEqualityComparer<T> : IEqualityComparer<T>
    {
        private Func<T, T, bool> distinct;
        private Func<T, int> hash;

        public GenericEqualityComparer(Func<T, T, bool> distinct, Func<T, int> hash)
        {
            this.distinct = distinct;
            this.hash = hash;
        }

        public bool Equals(T x, T y)
        {
            // The same reference, including two nulls, is equal without calling distinct; a single
            // null is unequal, so distinct never receives null.
            if (object.ReferenceEquals(x, y))
            {
                return true;
            }

            if (object.ReferenceEquals(x, null) || object.ReferenceEquals(y, null))
            {
                return false;
            }

            return distinct(x, y);
        }

        public int GetHashCode(T obj)
        {
            return hash(obj);
        }
    }
}
