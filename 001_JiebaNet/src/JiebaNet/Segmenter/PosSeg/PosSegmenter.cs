using System.Collections.Generic;
using System.Linq;
using JiebaNet.Segmenter.Finalseg;

namespace JiebaNet.Segmenter.PosSeg
{
    /// <summary>
    /// Cuts with the segmenter it is given and tags each word from the word dictionary.
    /// </summary>
    internal class PosSegmenter
    {
        private readonly JiebaSegmenter segmenter;

        public PosSegmenter(JiebaSegmenter segmenter)
        {
            this.segmenter = segmenter;
        }

        /// <summary>
        /// A word the dictionary has no tag for, punctuation and ASCII among them, is tagged x.
        /// </summary>
        public IEnumerable<WordPos> Cut(string sentence, bool hmm = true)
        {
            var tags = WordDictionary.Instance.Tags;
            return segmenter.Cut(sentence, false, hmm).Select(w => new WordPos(w, tags.Lookup(w, "x")));
        }
    }
}
