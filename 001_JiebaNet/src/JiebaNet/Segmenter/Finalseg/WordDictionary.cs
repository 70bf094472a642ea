/*
 * Loads a space-separated dictionary file once into a process-wide singleton that maps words to
 * frequencies and optional tags, and keeps a running frequency total. Every prefix of each word is
 * also stored, with frequency zero when it is not itself a word. A zero frequency therefore reads
 * as absent in lookups, while the key still marks a possible prefix. AddWord and DeleteWord change
 * the map and total after loading. SuggestFreq combines them to compute a frequency for a word
 * relative to a given split of it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace JiebaNet.Segmenter.Finalseg
{
    internal class WordDictionary
    {
        private static readonly Lazy<WordDictionary> Lazy = new Lazy<WordDictionary>(() => new WordDictionary());

        /// <summary>
        /// Word frequencies, including zero-valued prefix entries; the capacity is preset for a
        /// large dictionary.
        /// </summary>
        internal Dictionary<string, int> Freq = new Dictionary<string, int>(498123);

        /// <summary>
        /// Part-of-speech tag of each word that has one: the third field of a dictionary line, or
        /// the tag given to AddWord.
        /// </summary>
        internal Dictionary<string, string> Tags = new Dictionary<string, string>();

        private static readonly string MainDict = ConfigManager.MainDictFile;

        private WordDictionary()
        {
            LoadDict();
        }

        public static WordDictionary Instance
        {
            get { return Lazy.Value; }
        }

        /// <summary>
        /// Running total kept by LoadDict and AddWord; SuggestFreq divides by it to turn
        /// frequencies into probabilities.
        /// </summary>
        public double Total
        {
            get; set;
        }

        private void LoadDict()
        {
            try
            {
                var sw = Stopwatch.StartNew();
                using (var sr = new StreamReader(MainDict, System.Text.Encoding.UTF8))
                {
                    string line;
                    string[] tokens;

                    while ((line = sr.ReadLine()) != null)
                    {
                        tokens = line.Split(' ');
                        // Lines with fewer than two fields are skipped; a non-numeric frequency
                        // makes int.Parse throw a FormatException, which is rethrown.
                        if (tokens.Length < 2)
                        {
                            continue;
                        }

                        var word = tokens[0];
                        var freq = int.Parse(tokens[1]);

                        Freq[word] = freq;
                        Total += freq;
                        if (tokens.Length > 2)
                        {
                            Tags[word] = tokens[2];
                        }

                        // For "abc" this adds "a" and "ab" with 0 if missing; existing entries,
                        // including real words, are left unchanged.
                        foreach (var i in Enumerable.Range(0, word.Length))
                        {
                            var wfrag = word.Substring(0, i + 1);
                            if (!Freq.ContainsKey(wfrag))
                            {
                                Freq[wfrag] = 0;
                            }
                        }
                    }
                }
                sw.Stop();
            }
            catch (IOException)
            {
                throw;
            }
            catch (FormatException)
            {
                throw;
            }
        }

        public bool HasWord(string word)
        {
            int freq;
            if (Freq.TryGetValue(word, out freq))
            {
                // Zero means prefix-only or deleted, so it counts as not a word.
                return freq > 0;
            }
            return false;
        }
        public bool TryGetWordFreq(string word, out int freq)
        {
            if (Freq.TryGetValue(word, out freq))
            {
                return freq > 0;
            }
            return false;
        }

        public int GetWordFreqWithDefault(string word)
        {
            int freq;
            if (TryGetWordFreq(word, out freq))
            {
                return freq;
            }

            // Unknown words default to 1 so the products in SuggestFreq never collapse to zero.
            return 1;
        }
        public void AddWord(string word, int freq, string tag = null) {
            int oldFreq;
            // The old frequency is removed first so re-adding a word does not count it twice in
            // Total.
            if (TryGetWordFreq(word, out oldFreq)) {
                Total -= oldFreq;
            }

            Freq[word] = freq;
            Total += freq;
            if (tag != null)
            {
                Tags[word] = tag;
            }

            for (var i = 0; i < word.Length; i++)
            {
                var wfrag = word.Substring(0, i + 1);
                if (!Freq.ContainsKey(wfrag))
                {
                    Freq[wfrag] = 0;
                }
            }
        }
        public void DeleteWord(string word)
        {
            // The key stays with frequency 0, so it still acts as a prefix and its tag is kept.
            AddWord(word, 0, null);
        }

        internal int SuggestFreq(string word, IEnumerable<string> segments)
        {
            // Example: segments with frequencies 10 and 20 and Total 1000 give 0.01 × 0.02 =
            // 0.0002, times 1000 is 0.2, truncated to 0, plus 1 gives 1; the word's own frequency
            // wins if larger.
            var freq = 1.0;
            foreach (var seg in segments)
            {
                freq *= GetWordFreqWithDefault(seg) / Total;
            }
            return Math.Max((int)(freq * Total) + 1, GetWordFreqWithDefault(word));
        }
    }
}
