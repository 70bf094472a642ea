/*
 * Keeps a count for each distinct key in one dictionary, and every public operation reads or
 * writes that shared dictionary. Adding or subtracting a sequence moves each item's count by one
 * per occurrence, while adding or subtracting another counter moves it by that counter's count.
 * Counts are not clamped at zero, so a key can stay in the dictionary with a zero or negative
 * value until it is removed.
 */
using System.Collections.Generic;
using System.Linq;

#pragma warning disable 1591

namespace JiebaNet.Segmenter
{
    internal class Counter<T> : ICounter<T>
    {

        private Dictionary<T, int> data = new Dictionary<T, int>();

        public Counter()
        {
        }

        public Counter(IEnumerable<T> items)
        {
            AddItems(items);
        }

        public int Count
        {
            get { return data.Count; }
        }

        public int Total
        {
            // Negative and zero counts also enter this sum.
            get { return data.Values.Sum(); }
        }

        public IEnumerable<KeyValuePair<T, int>> Items
        {
            get { return data; }
        }

        public int this[T key]
        {
            // A missing key reads as 0 and is not inserted, so arithmetic through this indexer
            // works for unseen keys.
            get
            {
                if (data.ContainsKey(key))
                {
                    return data[key];
                }
                return 0;
            }
            set
            {
                data[key] = value;
            }
        }

        /// <summary>
        /// The query runs lazily, so later changes show up when it is enumerated. Keys with counts
        /// of zero or below are dropped, and ties keep dictionary order because LINQ ordering is
        /// stable. A negative n returns every positive entry, and n of 0 returns nothing.
        /// </summary>
        public IEnumerable<KeyValuePair<T, int>> MostCommon(int n = -1)
        {

            IOrderedEnumerable<KeyValuePair<T, int>> sorted = from pair in data
                                                              where pair.Value > 0
                                                              orderby pair.Value descending
                                                              select pair;

            if (n >= 0)
            {
                return sorted.Take(n);
            }
            return sorted;
        }

        public void Subtract(IEnumerable<T> items)
        {
            SubtractItems(items);
        }

        public void Subtract(ICounter<T> other)
        {
            SubtractItems(other.Items);
        }

        public void Add(IEnumerable<T> items)
        {
            AddItems(items);
        }

        public void Add(ICounter<T> other)
        {
            AddItems(other.Items);
        }

        public ICounter<T> Union(ICounter<T> other)
        {
            // Takes the larger count for each key. For example, {a:2,b:5} with {a:3,c:1} gives
            // {a:3,b:5,c:1}.
            Counter<T> result = new Counter<T>();
            foreach (KeyValuePair<T, int> current in data)
            {
                int count = current.Value;
                int otherCount = other[current.Key];
                result[current.Key] = (count < otherCount) ? otherCount : count;
            }
            // Keys found only in the other counter keep that counter's count unchanged.
            foreach (KeyValuePair<T, int> current in other.Items)
            {
                if (!Contains(current.Key))
                {
                    result[current.Key] = current.Value;
                }
            }
            return result;
        }

        /// <summary>
        /// Removes a word from this multi set.
        /// </summary>
        /// <param name="key">The value of the word to remove.</param>
        public void Remove(T key)
        {
            if (data.ContainsKey(key))
            {
                data.Remove(key);
            }
        }

        /// <summary>
        /// Removes all entries from this multi set.
        /// </summary>
        public void Clear()
        {
            data.Clear();
        }

        public bool Contains(T key)
        {
            return data.ContainsKey(key);
        }


        private void AddItems(IEnumerable<T> items)
        {
            foreach (T item in items)
            {
                data[item] = Extensions.Lookup(data, item, 0) + 1;
            }
        }

        private void AddItems(IEnumerable<KeyValuePair<T, int>> pairs)
        {
            foreach (var kv in pairs)
            {
                var k = kv.Key;
                // For example, a:2 plus other a:3,b:1 gives a:5,b:1, because the missing b reads
                // as 0.
                this[k] = this[k] + kv.Value;
            }
        }

        private void SubtractItems(IEnumerable<T> items)
        {
            foreach (T item in items)
            {
                data[item] = Extensions.Lookup(data, item, 0) - 1;
            }
        }

        private void SubtractItems(IEnumerable<KeyValuePair<T, int>> pairs)
        {
            foreach (var kv in pairs)
            {
                var k = kv.Key;
                // A result below zero is stored as is.
                this[k] = this[k] - kv.Value;
            }
        }
    }
}
