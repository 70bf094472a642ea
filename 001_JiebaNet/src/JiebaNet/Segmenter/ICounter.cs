using System.Collections.Generic;

namespace JiebaNet.Segmenter
{
    /// <summary>
    /// Read side of a word tally that another counter adds, subtracts or unites with.
    /// </summary>
    internal interface ICounter<T>
    {
        IEnumerable<KeyValuePair<T, int>> Items { get; }

        int this[T key] { get; }
    }
}
