using System.Collections.Generic;

namespace JiebaNet.Segmenter
{
    /// <summary>
    /// Contract for proposing dictionary words for a possibly misspelt word, best first.
    /// </summary>
    internal interface ISpellChecker
    {
        IEnumerable<string> Suggests(string word);
    }
}
