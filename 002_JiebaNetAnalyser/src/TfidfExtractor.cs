/*
 * Ranks the keywords of one text by TF-IDF. A sentence is cut into words, either by the plain
 * segmenter or by the part-of-speech segmenter filtered to the allowed tags. Short words and stop
 * words are dropped, and each remaining word's count share is multiplied by its IDF value, with
 * the median IDF used for unknown words. Both public extractors share this weighting step and
 * differ only in returning bare words or word-weight pairs.
 */
using JiebaNet.Segmenter;
using JiebaNet.Segmenter.Common;
using JiebaNet.Segmenter.PosSeg;
using System.Collections.Generic;
using System.Linq;

namespace JiebaNet.Analyser
{
    internal class TfidfExtractor : KeywordExtractor
    {
        /// <summary>
        /// Read once per type, so every instance starts from the configured IDF file.
        /// </summary>
        private static readonly string DefaultIdfFile = ConfigManager.IdfFile;
        private const int DefaultTopK = 20;

        private JiebaSegmenter Tokenizer { get; set; }
        private PosSegmenter PosTokenizer { get; set; }
        private IdfLoader Loader { get; set; }
        private IDictionary<string, double> IdfFreq { get; set; }
        private double MedianIdf { get; set; }

        public TfidfExtractor(JiebaSegmenter segmenter = null)
        {
            // With no segmenter given, a new one is made; the part-of-speech segmenter wraps
            // whichever one is used.
            if (segmenter.IsNull())
            {
                segmenter = new JiebaSegmenter();
            }

            this.Tokenizer = segmenter;
            this.PosTokenizer = new PosSegmenter(Tokenizer);

            SetStopWords(ConfigManager.StopWordsFile);
            // If the configured stop-word file yields nothing, the built-in default set is used
            // instead.
            if (StopWords.IsEmpty())
            {
                StopWords.UnionWith(DefaultStopWords);
            }

            Loader = new IdfLoader(DefaultIdfFile);
            IdfFreq = Loader.IdfFreq;
            MedianIdf = Loader.MedianIdf;
        }

        /// <summary>
        /// The IDF table and median are read again from the loader after the path change, so later
        /// extractions use the new file's values.
        /// </summary>
        public void SetIdfPath(string idfPath)
        {
            Loader.SetNewPath(idfPath);
            IdfFreq = Loader.IdfFreq;
            MedianIdf = Loader.MedianIdf;
        }

        private IEnumerable<string> FilterCutByPos(string sentence, IEnumerable<string> allowPos)
        {
            return from w in PosTokenizer.Cut(sentence, true)
                   where allowPos.Contains(w.Flag)
                   select w.Word;
        }

        private IDictionary<string, double> extractPairWeight(string sentence, IEnumerable<string> allowPos)
        {
            IEnumerable<string> wds = null;
            if (allowPos.IsNotEmpty())
            {
                wds = FilterCutByPos(sentence, allowPos);
            }
            else
            {
                wds = Tokenizer.Cut(sentence, false, true);
            }

            Dictionary<string, double> wordWeights = new Dictionary<string, double>();
            foreach (var w in wds)
            {
                if (string.IsNullOrEmpty(w))
                {
                    continue;
                }
                // Words under two characters after trimming are skipped, but the untrimmed word is
                // still the key that gets counted.
                if (w.Trim().Length < 2)
                {
                    continue;
                }
                // The lookup is done on the lowercased word, so the stop-word set is expected to
                // hold lowercase entries.
                if (StopWords.Contains(w.ToLower()))
                {
                    continue;
                }

                wordWeights[w] = wordWeights.Lookup(w, 0.0) + 1.0;
            }

            double sumWeight = wordWeights.Values.Sum();
            // The keys are copied first, so the loop does not enumerate the dictionary it writes
            // to.
            foreach (var word in wordWeights.Keys.ToList())
            {
                // Example: counts {a:3, b:1} give a sum of 4, so with an IDF of 2.0, a ends at
                // 3*2.0/4 = 1.5. With no words at all, the loop does not run and nothing is
                // divided.
                wordWeights[word] *= IdfFreq.Lookup(word, MedianIdf) / sumWeight;
            }

            return wordWeights;
        }

        public override IEnumerable<string> ExtractTags(string sentence, int topK = DefaultTopK, IEnumerable<string> allowPos = null)
        {
            // A zero or negative topK falls back to 20.
            if (topK <= 0)
            {
                topK = DefaultTopK;
            }

            var wordWeights = extractPairWeight(sentence, allowPos);

            // Highest weight comes first, and at most topK words are returned.
            return (from p in wordWeights.OrderByDescending(w => w.Value)
                    select p.Key).Take(topK);
        }

        public override IEnumerable<Keyword> ExtractTagsWithWeight(string sentence, int topK = DefaultTopK, IEnumerable<string> allowPos = null)
        {
            if (topK <= 0)
            {
                topK = DefaultTopK;
            }

            var wordWeights = extractPairWeight(sentence, allowPos);

            return (from p in wordWeights.OrderByDescending(w => w.Value)
                    select new Keyword
                    {
                      Word = p.Key,
                      Weight = p.Value
                    }).Take(topK);
        }
    }
}
