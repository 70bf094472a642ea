using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using JiebaNet.Segmenter.Finalseg;

namespace JiebaNet.Segmenter
{
    /// <summary>
    /// Cuts text into words over the word dictionary, with the HMM segmenter for runs of
    /// characters that the dictionary leaves single.
    /// </summary>
    internal class JiebaSegmenter
    {
        /// <summary>
        /// A run of Han characters (group 1), a run of ASCII letters and digits, or any other
        /// single character.
        /// </summary>
        internal static readonly Regex RegexPieces =
            new Regex(@"([\u4E00-\u9FD5]+)|[a-zA-Z0-9]+|.", RegexOptions.Compiled | RegexOptions.Singleline);

        private static readonly Lazy<ISentenceSegmenter> FinalSeg =
            new Lazy<ISentenceSegmenter>(() => new FinalSegmenter());

        private readonly WordDictionary wordDict = WordDictionary.Instance;

        /// <summary>
        /// Cuts the text: by default along the most probable route through dictionary words, or
        /// into every dictionary word found when cutAll is set. Runs of ASCII letters and digits
        /// come back whole, any other character that is not Han as a piece of its own.
        /// </summary>
        public IEnumerable<string> Cut(string text, bool cutAll = false, bool hmm = true)
        {
            var words = new List<string>();
            foreach (Match m in RegexPieces.Matches(text))
            {
                if (!m.Groups[1].Success)
                {
                    words.Add(m.Value);
                }
                else if (cutAll)
                {
                    words.AddRange(CutAll(m.Value));
                }
                else
                {
                    words.AddRange(CutDag(m.Value, hmm));
                }
            }
            return words;
        }

        /// <summary>
        /// For each position, the end positions of the dictionary words that start there, or the
        /// position itself when none does. Prefix entries (frequency 0) let a word be extended.
        /// </summary>
        private List<List<int>> GetDag(string sentence)
        {
            var dag = new List<List<int>>();
            for (var k = 0; k < sentence.Length; k++)
            {
                var ends = new List<int>();
                for (var i = k; i < sentence.Length && wordDict.Freq.TryGetValue(sentence.Substring(k, i + 1 - k), out var freq); i++)
                {
                    if (freq > 0)
                    {
                        ends.Add(i);
                    }
                }
                if (ends.Count == 0)
                {
                    ends.Add(k);
                }
                dag.Add(ends);
            }
            return dag;
        }

        /// <summary>
        /// From each position, the end of the next word on the best route to the end of the
        /// sentence (Key) and that route's log probability (Freq).
        /// </summary>
        private Pair<int>[] CalcRoute(string sentence, List<List<int>> dag)
        {
            var route = new Pair<int>[sentence.Length + 1];
            route[sentence.Length] = new Pair<int>(0, 0.0);
            var logTotal = Math.Log(wordDict.Total);
            for (var idx = sentence.Length - 1; idx >= 0; idx--)
            {
                route[idx] = dag[idx]
                    .Select(x => new Pair<int>(x, Math.Log(wordDict.GetWordFreqWithDefault(sentence.Substring(idx, x + 1 - idx))) - logTotal + route[x + 1].Freq))
                    .OrderByDescending(p => p.Freq).ThenByDescending(p => p.Key).First();
            }
            return route;
        }

        private IEnumerable<string> CutDag(string sentence, bool hmm)
        {
            var route = CalcRoute(sentence, GetDag(sentence));
            var words = new List<string>();
            var buf = string.Empty;
            for (var x = 0; x < sentence.Length; x = route[x].Key + 1)
            {
                var word = sentence.Substring(x, route[x].Key + 1 - x);
                if (hmm && word.Length == 1)
                {
                    buf += word;
                    continue;
                }
                AddSingles(words, buf);
                buf = string.Empty;
                words.Add(word);
            }
            AddSingles(words, buf);
            return words;
        }

        /// <summary>
        /// A run of two or more single characters that is not itself a word is cut again by the
        /// HMM segmenter; otherwise its characters stay single.
        /// </summary>
        private void AddSingles(List<string> words, string buf)
        {
            if (buf.Length > 1 && !wordDict.HasWord(buf))
            {
                words.AddRange(FinalSeg.Value.Cut(buf));
            }
            else
            {
                words.AddRange(buf.Select(c => c.ToString()));
            }
        }

        private IEnumerable<string> CutAll(string sentence)
        {
            var dag = GetDag(sentence);
            var words = new List<string>();
            var lastEnd = -1;
            for (var k = 0; k < dag.Count; k++)
            {
                // A position with a single candidate not covered by an earlier word gives that
                // candidate, one character or more; otherwise only the longer words starting here
                // are given, as a character inside an earlier word is already covered.
                if (dag[k].Count == 1 && k > lastEnd)
                {
                    words.Add(sentence.Substring(k, dag[k][0] + 1 - k));
                    lastEnd = dag[k][0];
                    continue;
                }
                foreach (var j in dag[k].Where(j => j > k))
                {
                    words.Add(sentence.Substring(k, j + 1 - k));
                    lastEnd = j;
                }
            }
            return words;
        }
    }
}
