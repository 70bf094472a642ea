/*
 * Tallies how many times each key occurs, in a dictionary of counts. Items added one by one raise
 * a key's count by one, and pairs from another counter add that counter's counts. Subtraction can
 * leave a count at zero or below, and the key stays stored, so Count and Total still include it.
 * MostCommon hides such keys.
 */
using System.Collections.Generic;
using System.Linq;

namespace JiebaNet.Segmenter.Common;

internal class Counter<T> : ICounter<T>
{
    private readonly Dictionary<T, int> _data = new Dictionary<T, int>();

    public Counter()
    {
    }

    public Counter(IEnumerable<T> items)
    {
        AddItems(items);
    }

    public int Count => _data.Count;

    /// <summary>
    /// Sums every stored count, including zero or negative ones left by subtraction.
    /// </summary>
    public int Total => _data.Values.Sum();

    public IEnumerable<KeyValuePair<T, int>> Items => _data;

    public int this[T key]
    {
        // A missing key reads as 0 and is not added to the dictionary.
        get
        {
            if (!_data.ContainsKey(key))
            {
                return 0;
            }
            return _data[key];
        }
        set
        {
            _data[key] = value;
        }
    }

    public IEnumerable<KeyValuePair<T, int>> MostCommon(int n = -1)
    {
        // Only positive counts are returned, highest first. A negative n returns them all, and n =
        // 0 returns none.
        var ordered = _data.Where(kv => kv.Value > 0).OrderByDescending(kv => kv.Value);
        if (n < 0)
        {
            return ordered;
        }
        return ordered.Take(n);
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
        var result = new Counter<T>();
        foreach (var kv in _data)
        {
            var count = kv.Value;
            var otherCount = other[kv.Key];
            // Each key keeps the larger of the two counts. For example, {a:2, b:1} united with
            // {a:5, c:3} gives a:5 here and b:1, then c:3 from the loop below.
            result[kv.Key] = count < otherCount ? otherCount : count;
        }

        foreach (var kv in other.Items)
        {
            if (!Contains(kv.Key))
            {
                result[kv.Key] = kv.Value;
            }
        }
        return result;
    }

    public void Remove(T key)
    {
        if (_data.ContainsKey(key))
        {
            _data.Remove(key);
        }
    }

    public void Clear()
    {
        _data.Clear();
    }

    public bool Contains(T key)
    {
        return _data.ContainsKey(key);
    }

    private void AddItems(IEnumerable<T> items)
    {
        foreach (var item in items)
        {
            _data[item] = _data.Lookup(item, 0) + 1;
        }
    }

    private void AddItems(IEnumerable<KeyValuePair<T, int>> pairs)
    {
        foreach (var kv in pairs)
        {
            var key = kv.Key;
            // Reading through the indexer lets a new key start from 0.
            this[key] = this[key] + kv.Value;
        }
    }

    private void SubtractItems(IEnumerable<T> items)
    {
        foreach (var item in items)
        {
            _data[item] = _data.Lookup(item, 0) - 1;
        }
    }

    private void SubtractItems(IEnumerable<KeyValuePair<T, int>> pairs)
    {
        foreach (var kv in pairs)
        {
            var key = kv.Key;
            // A count may drop below zero, and the key is never removed here.
            this[key] = this[key] - kv.Value;
        }
    }
}
