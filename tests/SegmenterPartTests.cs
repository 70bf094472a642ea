/*
 * Unit tests for the parts around the segmenter: two Counter types, keyword spans and case
 * matching, spelling suggestions, the shared word dictionary with its Total, and a frequency trie.
 * The dictionary tests change WordDictionary.Instance and move its file aside, so each of them
 * restores what it changed before it ends.
 */
using System.Linq;
using JiebaNet.Segmenter;
using JiebaNet.Segmenter.Common;
using JiebaNet.Segmenter.Finalseg;
using JiebaNet.Segmenter.Norvig;
using JiebaNet.Segmenter.PosSeg;
using Xunit;

// Several tests change the shared word dictionary, so they must not run side by side.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace JiebaNet.Tests
{
    public class CounterTests
    {
        [Fact]
        public void CountsRanksSubtractsAndUnites()
        {
            var counter = new JiebaNet.Segmenter.Counter<string>(new[] { "a", "b", "a", "c", "a", "b" });
            Assert.Equal(3, counter["a"]);
            // A key never counted reads as 0 rather than throwing.
            Assert.Equal(0, counter["z"]);
            // Ordered by count: a 3, b 2, c 1.
            Assert.Equal(new[] { "a", "b", "c" }, counter.MostCommon().Select(kv => kv.Key));
            Assert.Equal(new[] { "a" }, counter.MostCommon(1).Select(kv => kv.Key));

            counter.Subtract(new[] { "c", "c", "b" });
            // Subtract goes below zero: c is 1 - 2 = -1.
            Assert.Equal(-1, counter["c"]);
            // c, at -1, is not listed; b is now 2 - 1 = 1.
            Assert.Equal(new[] { "a", "b" }, counter.MostCommon().Select(kv => kv.Key));

            var other = new JiebaNet.Segmenter.Counter<string>(new[] { "b", "b", "b", "d" });
            // Union keeps the larger count of each key: b is max(1, 3) = 3, d comes from other
            // alone, and c reads 0.
            var union = counter.Union(other);
            Assert.Equal(3, union["a"]);
            Assert.Equal(3, union["b"]);
            Assert.Equal(0, union["c"]);
            Assert.Equal(1, union["d"]);
        }

        [Fact]
        public void CommonCounterAddsAndSubtractsAnotherCounter()
        {
            var counter = new JiebaNet.Segmenter.Common.Counter<string>(new[] { "x", "y", "x" });
            var other = new JiebaNet.Segmenter.Common.Counter<string>(new[] { "x", "z" });
            // Add sums the counts: x is 2 + 1 = 3, z is 0 + 1 = 1.
            counter.Add(other);
            Assert.Equal(3, counter["x"]);
            Assert.Equal(1, counter["z"]);
            counter.Subtract(other);
            // Taking other away twice from x 3 and z 1 leaves x 1 and z -1; y, never in other,
            // stays 1.
            counter.Subtract(other);
            Assert.Equal(1, counter["x"]);
            Assert.Equal(-1, counter["z"]);
            // z, at -1, is not listed.
            Assert.Equal(new[] { "x", "y" }, counter.MostCommon().Select(kv => kv.Key));
            // Union with other lifts z from -1 to other's 1.
            Assert.Equal(1, counter.Union(other)["z"]);
        }
    }

    public class KeywordProcessorTests
    {
        [Fact]
        public void FindsKeywordsMidSentenceWithSpans()
        {
            var kp = new KeywordProcessor();
            // Matching ignores case by default, so "big apple" in the text matches Big Apple and
            // is reported as New York.
            kp.AddKeyword("Big Apple", "New York");
            kp.AddKeyword("python");
            const string text = "I moved to the big apple to write Python daily";

            var spans = kp.ExtractKeywordSpans(text).ToList();
            Assert.Equal(new[] { "New York", "python" }, spans.Select(t => t.Word));
            // EndIndex is one past the match: "big apple" is nine characters from 15, so it ends
            // at 24, and "Python" runs from 34 to 40.
            Assert.Equal(new[] { 15, 34 }, spans.Select(t => t.StartIndex));
            Assert.Equal(new[] { 24, 40 }, spans.Select(t => t.EndIndex));
            // raw gives the text as it is written in the sentence, not the reported name.
            Assert.Equal(new[] { "big apple", "Python" }, kp.ExtractKeywords(text, raw: true));

            Assert.True(kp.Contains("BIG APPLE"));
            kp.RemoveKeyword("Big Apple");
            Assert.False(kp.Contains("big apple"));
            // After the removal only python remains, reported in the case it was added in.
            Assert.Equal(new[] { "python" }, kp.ExtractKeywords(text));
        }

        [Fact]
        public void CaseSensitiveProcessorMatchesExactCaseOnly()
        {
            var kp = new KeywordProcessor(caseSensitive: true);
            kp.AddKeyword("Java");
            // With case-sensitive matching, the lower-case java is not found.
            Assert.Empty(kp.ExtractKeywords("i like java"));
            Assert.Equal(new[] { "Java" }, kp.ExtractKeywords("i like Java"));
        }
    }

    public class SpellCheckerTests
    {
        [Fact]
        public void SuggestsDictionaryWordsWithinTwoEdits()
        {
            var checker = new NorvigSpellChecker();
            // A word that is already in the dictionary is suggested alone.
            Assert.Equal(new[] { "北京大学" }, checker.Suggests("北京大学"));
            Assert.Contains("北京大学", checker.Suggests("北京大雪"));
            // Each misspelling is within two edits: one replaced character (雪 for 学), one swap of
            // neighbours (京北), or a replacement plus a deletion (北京大雪雪).
            Assert.Contains("北京大学", checker.Suggests("京北大学"));
            Assert.Contains("北京大学", checker.Suggests("北京大雪雪"));
        }
    }

    public class WordDictionaryTests
    {
        [Fact]
        public void AddAndDeleteChangeWordsAndTotal()
        {
            var dict = WordDictionary.Instance;
            var total = dict.Total;
            Assert.True(dict.HasWord("北京大学"));
            // A prefix of a word is not a word: HasWord is false for 北京大 although 北京大学 is stored.
            Assert.False(dict.HasWord("北京大"));
            Assert.False(dict.HasWord("测试词"));

            dict.AddWord("测试词", 50);
            Assert.True(dict.HasWord("测试词"));
            Assert.Equal(total + 50, dict.Total);
            dict.AddWord("测试词", 20);
            // Adding an existing word replaces its frequency, so Total is total + 20, not total +
            // 70.
            Assert.Equal(total + 20, dict.Total);

            dict.DeleteWord("测试词");
            Assert.False(dict.HasWord("测试词"));
            // Deleting the word brings Total back to where it started.
            Assert.Equal(total, dict.Total);
        }

        [Fact]
        public void SuggestsFrequencyAboveItsSegments()
        {
            var dict = WordDictionary.Instance;
            // 2300 / 562450 * 6300 / 562450 * 562450 is 25.8, so one above its floor.
            Assert.Equal(26, dict.SuggestFreq("北京人", new[] { "北京", "人" }));
            // A word's own frequency wins when it is larger.
            Assert.Equal(1000, dict.SuggestFreq("北京大学", new[] { "北京", "大学" }));
            // A word the dictionary lacks gets frequency 1.
            Assert.Equal(1, dict.GetWordFreqWithDefault("没有的词"));
        }

        [Fact]
        public void MissingDictionaryFileFailsInsteadOfLoadingEmpty()
        {
            var file = ConfigManager.MainDictFile;
            // The file is moved aside so that a new WordDictionary finds none; the finally block
            // moves it back so later tests can still load it.
            System.IO.File.Move(file, file + ".moved");
            try
            {
                // The constructor is not public, so it runs through reflection, which wraps what
                // it throws in TargetInvocationException with the cause in InnerException.
                var error = Assert.Throws<System.Reflection.TargetInvocationException>(
                    () => System.Activator.CreateInstance(typeof(WordDictionary), nonPublic: true));
                Assert.IsType<System.IO.FileNotFoundException>(error.InnerException);
            }
            finally
            {
                System.IO.File.Move(file + ".moved", file);
            }
        }
    }

    public class FrequencyTrieTests
    {
        [Fact]
        public void InsertsAndLooksUpWordsPrefixesAndChildren()
        {
            var trie = new Trie();
            // Insert gives the word's frequency after adding: 3, then 3 + 2 = 5.
            Assert.Equal(3, trie.Insert("abc", 3));
            Assert.Equal(5, trie.Insert("abc", 2));
            trie.Insert("abd");
            trie.Insert(" x ");

            Assert.True(trie.Contains("abc"));
            // The word inserted as " x " is expected to be found as x, without its spaces.
            Assert.True(trie.Contains("x"));
            // ab is only a prefix, so Contains is false and its frequency is 0, while
            // ContainsPrefix is true.
            Assert.False(trie.Contains("ab"));
            Assert.True(trie.ContainsPrefix("ab"));
            Assert.False(trie.ContainsPrefix("b"));
            Assert.Equal(5, trie.GetFrequency("abc"));
            Assert.Equal(0, trie.GetFrequency("ab"));
            Assert.Equal(new[] { 'c', 'd' }, trie.ChildChars("ab").OrderBy(c => c));
            // abc has no children, and ChildChars gives null for it, not an empty set.
            Assert.Null(trie.ChildChars("abc"));
            // A word made only of spaces is rejected with ArgumentException.
            Assert.Throws<System.ArgumentException>(() => trie.Insert("  "));
        }
    }
}
