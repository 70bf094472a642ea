/*
 * Contract for splitting a whole text into a sequence of strings.
 */
using System.Collections.Generic;

namespace JiebaNet.Segmenter
{
    internal interface ITextSplitter
    {
        IEnumerable<string> Split(string text);
    }
}
