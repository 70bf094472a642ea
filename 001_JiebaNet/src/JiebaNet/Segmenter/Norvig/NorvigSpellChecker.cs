/*
 * Suggests dictionary words close to a given word by edit distance. The constructor fills a trie
 * with every word of positive frequency and builds a map from each such word's second character to
 * the first characters seen with it. GetEdits1 generates deletes and transposes at every position,
 * but uses the trie and that map to restrict replacements and insertions to character sequences
 * found in the dictionary. Suggests returns the word itself if it is known, otherwise known
 * one-edit candidates, otherwise known two-edit candidates, each time ordered by descending
 * frequency.
 */
namespace JiebaNet.Segmenter.Norvig
{
    using System.Collections.Generic;
    using System.Linq;
    using JiebaNet.Segmenter.Common;
    using JiebaNet.Segmenter.Finalseg;

    internal class NorvigSpellChecker : ISpellChecker
    {
        internal static readonly WordDictionary WordDict;

        internal readonly Trie WordTrie;
        /// <summary>
        /// Keyed by a word's second character, holding every first character that precedes it in
        /// some dictionary word; for example, words "ab" and "cb" give 'b' -&gt; {a, c}.
        /// </summary>
        internal readonly Dictionary<char, HashSet<char>> LetterDict;

        static NorvigSpellChecker()
        {
            WordDict = WordDictionary.Instance;
        }

        public NorvigSpellChecker()
        {
            var wordDict = WordDictionary.Instance;
            WordTrie = new Trie();
            LetterDict = new Dictionary<char, HashSet<char>>();
            foreach (var pair in wordDict.Freq)
            {
                // Words with zero or negative frequency enter neither the trie nor LetterDict.
                if (pair.Value <= 0)
                {
                    continue;
                }

                WordTrie.Insert(pair.Key, pair.Value);

                // Single-character words still go into the trie but have no second character to
                // index.
                if (pair.Key.Length < 2)
                {
                    continue;
                }

                if (!LetterDict.ContainsKey(pair.Key[1]))
                {
                    LetterDict[pair.Key[1]] = new HashSet<char>();
                }

                LetterDict[pair.Key[1]].Add(pair.Key[0]);
            }
        }

        internal ISet<string> GetEdits1(string word)
        {
            var splits = new List<WordExplanation>();
            var i = 0;
            // Runs to word.Length inclusive, giving Length+1 splits; for "ab" these are ("","ab"),
            // ("a","b") and ("ab","").
            while (i <= word.Length)
            {
                splits.Add(new WordExplanation { Prefix = word.Substring(0, i), Suffix = word.Substring(i) });
                i += 1;
            }

            var deletes = splits.Where(s => !string.IsNullOrEmpty(s.Suffix))
                                .Select(s => s.Prefix + s.Suffix.Substring(1));

            var transposes = splits.Where(s => s.Suffix.Length > 1)
                                   .Select(s => s.Prefix + s.Suffix[1] + s.Suffix[0] + s.Suffix.Substring(2));

            var replaces = new HashSet<string>();
            // Words shorter than two characters get no replacements and no insertions, only
            // deletes and transposes.
            if (word.Length > 1)
            {
                if (LetterDict.ContainsKey(word[1]))
                {
                    foreach (var c in LetterDict[word[1]])
                    {
                        if (c == word[0])
                        {
                            continue;
                        }

                        replaces.Add(c + word.Substring(1));
                    }
                }

                // Walks the trie along the word's own prefix, so a replacement at idx only uses
                // children of the node reached by word[0..idx-1]. The loop ends once that prefix
                // leaves the trie or the node has no children.
                var node = Extensions.Lookup(WordTrie.Root.Children, word[0]);
                for (var idx = 1; node.IsNotNull() && node.Children.IsNotEmpty() && idx < word.Length; idx++)
                {
                    foreach (var c in node.Children.Keys)
                    {
                        replaces.Add(word.Substring(0, idx) + c + word.Substring(idx + 1));
                    }

                    node = Extensions.Lookup(node.Children, word[idx]);
                }
            }

            var inserts = new HashSet<string>();
            if (word.Length > 1)
            {
                // Characters that precede word[0] as a second character in the dictionary may be
                // inserted in front of the word.
                if (LetterDict.ContainsKey(word[0]))
                {
                    foreach (var c in LetterDict[word[0]])
                    {
                        inserts.Add(c + word);
                    }
                }

                var node = Extensions.Lookup(WordTrie.Root.Children, word[0]);
                // At step idx the node matches word[0..idx], so each of its children is inserted
                // right after that prefix; the node advances only while a next character remains.
                for (var idx = 0; node.IsNotNull() && node.Children.IsNotEmpty() && idx < word.Length; idx++)
                {
                    foreach (var c in node.Children.Keys)
                    {
                        inserts.Add(word.Substring(0, idx + 1) + c + word.Substring(idx + 1));
                    }

                    if (idx < word.Length - 1)
                    {
                        node = Extensions.Lookup(node.Children, word[idx + 1]);
                    }
                }
            }

            var edits = new HashSet<string>();
            edits.UnionWith(deletes);
            edits.UnionWith(transposes);
            edits.UnionWith(replaces);
            edits.UnionWith(inserts);
            return edits;
        }

        internal ISet<string> GetEdits2(string word)
        {
            var result = new HashSet<string>();
            foreach (var edit in GetEdits1(word))
            {
                // Only second-level edits that are dictionary words are kept.
                result.UnionWith(GetEdits1(edit).Where(e => WordDictionary.Instance.HasWord(e)));
            }

            return result;
        }

        internal ISet<string> GetKnownWords(IEnumerable<string> words)
        {
            return new HashSet<string>(words.Where(w => WordDictionary.Instance.HasWord(w)));
        }

        public IEnumerable<string> Suggests(string word)
        {
            if (WordDict.HasWord(word))
            {
                return new[] { word };
            }

            var candidates = GetKnownWords(GetEdits1(word));
            if (candidates.IsNotEmpty())
            {
                return candidates.OrderByDescending(c => WordDict.GetWordFreqWithDefault(c));
            }

            // The set is empty at this point, so the result is just the known two-edit words, and
            // possibly an empty sequence.
            candidates.UnionWith(GetEdits2(word));
            return candidates.OrderByDescending(c => WordDict.GetWordFreqWithDefault(c));
        }
    }
}
