using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace JiebaNet.Analyser
{
    /// <summary>
    /// Base of the keyword extractors: the stop words that never come back as keywords.
    /// </summary>
    internal abstract class KeywordExtractor
    {
        /// <summary>
        /// Used when no stop-word file gives any.
        /// </summary>
        protected static readonly IEnumerable<string> DefaultStopWords = new[]
        {
            "我们", "你们", "他们", "这个", "那个", "这些", "那些", "什么", "因为", "所以",
            "但是", "如果", "the", "and", "of", "to", "in", "is"
        };

        protected ISet<string> StopWords { get; private set; } = new HashSet<string>();

        /// <summary>
        /// Replaces the stop words with those of the file, one a line; a missing or empty file
        /// leaves none.
        /// </summary>
        public void SetStopWords(string stopWordsFile)
        {
            StopWords = File.Exists(stopWordsFile)
                ? new HashSet<string>(File.ReadLines(stopWordsFile).Select(l => l.Trim()).Where(l => l.Length > 0))
                : new HashSet<string>();
        }

        public abstract IEnumerable<string> ExtractTags(string sentence, int topK = 20, IEnumerable<string> allowPos = null);

        public abstract IEnumerable<Keyword> ExtractTagsWithWeight(string sentence, int topK = 20, IEnumerable<string> allowPos = null);
    }
}
