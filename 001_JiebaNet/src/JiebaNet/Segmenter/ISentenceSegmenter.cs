/*
 * Contract for cutting one sentence into a sequence of string pieces.
 */
using System.Collections.Generic;

namespace JiebaNet.Segmenter
{
    internal interface ISentenceSegmenter
    {
        IEnumerable<string> Cut(string sentence);
    }
}
