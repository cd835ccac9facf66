/*
 * Hash set whose add, remove, clear, lookup and copy operations lock the inner set, so several
 * threads can use it. Enumeration runs over a cached list snapshot built under that lock. The
 * snapshot is rebuilt only after a change, so repeated enumerations without changes reuse one
 * list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Cyritor.Shared.Classes
{
    public class LockedHashSet<T> : ICollection<T>, IEnumerable<T>, IEnumerable, IReadOnlyCollection<T>
    {
        public int Count => m_hashSet.Count;

        public bool IsReadOnly => false;


        /// <summary>
        /// Drops the snapshot even when the item was already present and the set is unchanged. The
        /// next enumeration then copies the set again.
        /// </summary>
        public bool Add(T item)
        {
            lock (m_hashSet)
            {
                var result = m_hashSet.Add(item);
                m_cached = null;
                return result;
            }
        }


        public void Clear()
        {
            lock (m_hashSet)
            {
                m_hashSet.Clear();
                m_cached = null;
            }
        }


        public bool Contains(T item)
        {
            lock (m_hashSet)
            {
                return m_hashSet.Contains(item);
            }
        }


        public void CopyTo(T[] array, int arrayIndex)
        {
            lock (m_hashSet)
            {
                m_hashSet.CopyTo(array, arrayIndex);
            }
        }


        public bool Remove(T item)
        {
            lock (m_hashSet)
            {
                var result = m_hashSet.Remove(item);
                // Only a removal that actually took an item out drops the snapshot.
                if (result) m_cached = null;
                return result;
            }
        }


        public IEnumerator<T> GetEnumerator()
        {
            lock (m_hashSet)
            {
                // Copies the set lazily on the first enumeration after a change. The cached list
                // is replaced, never modified, so enumerators already handed out keep seeing the
                // old contents while other threads mutate the set.
                if (m_cached == null) m_cached = m_hashSet.ToList();
                return m_cached.GetEnumerator();
            }
        }


        public T[] ToArray()
        {
            lock (m_hashSet)
            {
                return m_hashSet.ToArray();
            }
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        void ICollection<T>.Add(T item) => Add(item);


        private HashSet<T> m_hashSet = new HashSet<T>();
        private IReadOnlyList<T> m_cached;
    }
}
