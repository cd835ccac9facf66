/*
 * Extension helpers over sequences, lists and strings: batching into fixed-size arrays, building
 * dictionaries where the first element with each key wins, and forward or backward index searches
 * by value or predicate, with optional start and count windows. Segments and ApplyOnEach are
 * iterators and do their work only as the result is enumerated; the other methods consume their
 * source when called. The search methods return -1 when nothing matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cyritor.Shared.Helper
{
    public static class LinqHelper
    {
        /// <summary>
        /// Splits the elements into arrays of at most max elements.
        /// </summary>
        public static IEnumerable<T[]> Segments<T>(this IEnumerable<T> enumerable, int max)
        {
            if (enumerable == null)
            {
                throw new ArgumentNullException(nameof(enumerable));
            }

            // Buffer reused for each batch; ToArray copies it out before Clear, so yielded arrays
            // are not affected by later batches.
            var items = new List<T>();

            foreach (var item in enumerable)
            {
                items.Add(item);
                // Example: seven items with max 3 yield [a,b,c], [d,e,f] and then [g] from the
                // trailing check below. With max 0 or less the count never equals max, so
                // everything comes out as one final array.
                if (items.Count == max)
                {
                    yield return items.ToArray();
                    items.Clear();
                }
            }

            // Emits the partial last batch; an empty source yields nothing.
            if (items.Count > 0)
            {
                yield return items.ToArray();
            }
        }

        /// <summary>
        /// Computes elements into key-value-pairs with distinct keys. 
        /// According to keySelector function equals are pushed away from the dictionary.
        /// </summary>
        public static Dictionary<TKey, TSource> ToDistinctDictionary<TKey, TSource>(this IEnumerable<TSource> source,
            Func<TSource, TKey> keySelector)
        {
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }

            if (keySelector == null)
            {
                throw new ArgumentNullException("keySelector");
            }

            var result = new Dictionary<TKey, TSource>();

            foreach (TSource item in source)
            {
                TKey key = keySelector(item);
                // Later elements whose key is already present are skipped, so for keys a, b, a the
                // first a-element is kept. A null key makes ContainsKey throw
                // ArgumentNullException.
                if (!result.ContainsKey(key))
                {
                    result.Add(key, item);
                }
            }

            return result;
        }

        /// <summary>
        /// Computes elements into key-value-pairs with distinct keys. 
        /// According to keySelector function equals are pushed away from the dictionary.
        /// </summary>
        public static Dictionary<TKey, TValue> ToDistinctDictionary<TSource, TKey, TValue>(
            this IEnumerable<TSource> source, Func<TSource, TKey> keySelector, Func<TSource, TValue> valueSelector)
        {
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }

            if (keySelector == null)
            {
                throw new ArgumentNullException("keySelector");
            }

            if (valueSelector == null)
            {
                throw new ArgumentNullException("valueSelector");
            }

            var result = new Dictionary<TKey, TValue>();

            foreach (TSource item in source)
            {
                TKey key = keySelector(item);
                // valueSelector runs only for the first element of each key, because duplicates
                // are skipped before it is called.
                if (!result.ContainsKey(key))
                {
                    result.Add(key, valueSelector(item));
                }
            }

            return result;
        }

        /// <summary>
        /// Invokes callback on every element in order, consuming the source immediately.
        /// </summary>
        public static void ForEach<TSource>(this IEnumerable<TSource> source, Action<TSource> callback)
        {
            foreach (TSource item in source)
            {
                callback(item);
            }
        }

        public static int IndexOf<TSource>(this IEnumerable<TSource> source, TSource needle)
        {
            int index = 0;
            foreach (TSource item in source)
            {
                // Uses object.Equals, so an Equals override on the element type applies, and a
                // null needle matches the first null element.
                if (Equals(item, needle))
                {
                    return index;
                }

                index++;
            }

            return -1;
        }

        public static int IndexOf<TSource>(this IEnumerable<TSource> source, Predicate<TSource> predicate)
        {
            int index = 0;
            foreach (TSource item in source)
            {
                if (predicate(item))
                {
                    return index;
                }

                index++;
            }

            return -1;
        }

        public static int IndexOf<TSource>(this IEnumerable<TSource> source, Predicate<TSource> predicate, int startIndex, int count = -1)
        {
            int index = 0;

            // Enumerates from startIndex; the returned index is relative to the whole source, so
            // startIndex is added back.
            foreach (var TType in source.Skip(startIndex))
            {
                // count is inclusive at the far end: with startIndex 2 and count 3, positions 2
                // through 5 are tested before -1 is returned. A count of -1 means no limit.
                if (count != -1 && index > count)
                {
                    return -1;
                }

                if (predicate.Invoke(TType))
                {
                    return startIndex + index;
                }

                index++;
            }

            return -1;
        }

        public static int IndexOf<TSource>(this IReadOnlyList<TSource> source, Predicate<TSource> predicate,
            int startIndex, int count = -1)
        {
            // end is an inclusive index clamped to the last element: with 10 items, startIndex 4
            // and count 3, indices 4 to 7 are tested. An empty list gives end -1, so the loop does
            // not run.
            int end = count == -1 ? source.Count - 1 : Math.Min(source.Count - 1, startIndex + count);
            for (int i = startIndex; i <= end; ++i)
            {
                if (predicate(source[i]))
                {
                    return i;
                }
            }

            return -1;
        }

        public static int LastIndexOf<TSource>(this IReadOnlyList<TSource> list, Predicate<TSource> predicate)
        {
            for (int i = list.Count - 1; i >= 0; i--)
            {
                if (predicate(list[i]))
                {
                    return i;
                }
            }

            return -1;
        }

        public static int LastIndexOf<TSource>(this IEnumerable<TSource> source, Predicate<TSource> predicate)
        {
            // Copies the sequence into an array so the list overload can walk it backwards.
            return LastIndexOf(source.ToArray(), predicate);
        }

        public static int LastIndexOf<TSource>(this IReadOnlyList<TSource> list, Predicate<TSource> predicate, int startIndex, int count = -1)
        {
            // startIndex must point at an existing element, so an empty list always throws here.
            if (startIndex < 0 || startIndex > list.Count - 1) { throw new ArgumentOutOfRangeException(); }
            // Searches backwards down to end inclusive: startIndex 8 with count 3 tests 8, 7, 6
            // and 5, and end is clamped at 0.
            int end = count == -1 ? 0 : Math.Max(0, startIndex - count);
            for (int i = startIndex; i >= end; i--)
            {
                if (predicate(list[i]))
                {
                    return i;
                }
            }

            return -1;
        }

        public static int IndexOf(this string source, Predicate<char> predicate, int startIndex, int count = -1)
        {
            // Same inclusive window as the list overload, applied to the string's characters.
            int end = count == -1 ? source.Length - 1 : Math.Min(source.Length - 1, startIndex + count);
            for (int i = startIndex; i <= end; ++i)
            {
                if (predicate(source[i]))
                {
                    return i;
                }
            }

            return -1;
        }

        public static int LastIndexOf(this string source, Predicate<char> predicate, int startIndex, int count = -1)
        {
            if (startIndex < 0 || startIndex > source.Length - 1) { throw new ArgumentOutOfRangeException(); }
            // Backward window as in the list overload: startIndex 5 with count 2 checks 5, 4 and
            // 3.
            int end = count == -1 ? 0 : Math.Max(0, startIndex - count);
            for (int i = startIndex; i >= end; i--)
            {
                if (predicate(source[i]))
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// Lazily runs action on each element just before yielding it, so nothing happens until the
        /// result is enumerated, and enumerating twice runs the action twice.
        /// </summary>
        public static IEnumerable<TSource> ApplyOnEach<TSource>(this IEnumerable<TSource> source, Action<TSource> action)
        {
            foreach (TSource item in source)
            {
                action(item);
                yield return item;
            }
        }
    }
}
