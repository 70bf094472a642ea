/*
 * Checks JiebaSegmenter's three modes on one sentence. Mixed ASCII and punctuation must cut into
 * pieces that join back into the input. Adding and then deleting a dictionary word must change the
 * cut. The HMM segmenter on its own must keep ASCII whole and cope with characters it has never
 * seen.
 */
using JiebaNet.Segmenter;
using JiebaNet.Segmenter.Finalseg;
using Xunit;

namespace JiebaNet.Tests
{
    public class SegmentationTests
    {
        // 新词 is not in the dictionary; 北京大学 is, beside its prefixes 北京 and 大学.
        private const string Sentence = "我们在北京大学研究新词发现";

        private readonly JiebaSegmenter segmenter = new JiebaSegmenter();

        [Fact]
        public void DefaultModeTakesBestRouteAndHmmJoinsUnknownWord()
        {
            Assert.Equal(new[] { "我们", "在", "北京大学", "研究", "新词", "发现" }, segmenter.Cut(Sentence));
        }

        [Fact]
        public void WithoutHmmUnknownWordStaysSingle()
        {
            // Without the HMM, 新 and 词 stay as the single-character pieces of the best route.
            Assert.Equal(new[] { "我们", "在", "北京大学", "研究", "新", "词", "发现" }, segmenter.Cut(Sentence, hmm: false));
        }

        [Fact]
        public void CutAllGivesOverlappingWords()
        {
            // 北京 and 大学 appear beside 北京大学 because CutAll gives every longer word that starts at a
            // position, and 大学 starts inside 北京大学.
            Assert.Equal(new[] { "我们", "在", "北京", "北京大学", "大学", "研究", "新", "词", "发现" },
                segmenter.Cut(Sentence, cutAll: true));
        }

        [Fact]
        public void MixedTextKeepsAsciiRunsWholeAndJoinsBack()
        {
            const string text = "他用Python 3写程序，处理中文文本。";
            var words = segmenter.Cut(text);
            // The regex splits at the space, so Python and 3 are separate runs, and the space and
            // the full-width comma come back as pieces of their own.
            Assert.Equal(new[] { "他", "用", "Python", " ", "3", "写", "程序", "，", "处理", "中文", "文本", "。" }, words);
            Assert.Equal(text, string.Concat(words));
            Assert.Contains("Python", segmenter.Cut(text, cutAll: true));
        }

        [Fact]
        public void AddedWordIsFoundAndDeletedOneIsNot()
        {
            // The frequency 5000 makes 词发现 win the route over 词 and 发现; the dictionary is shared,
            // so the word is deleted again.
            WordDictionary.Instance.AddWord("词发现", 5000);
            Assert.Contains("词发现", segmenter.Cut(Sentence, hmm: false));
            WordDictionary.Instance.DeleteWord("词发现");
            Assert.DoesNotContain("词发现", segmenter.Cut(Sentence, hmm: false));
        }

        [Fact]
        public void HmmSegmenterKeepsAsciiWholeAndCopesWithUnseenCharacters()
        {
            ISentenceSegmenter hmm = new FinalSegmenter();
            Assert.Equal(new[] { "李明", "用", "C", "语言" }, hmm.Cut("李明用C语言"));
            // Characters with no emission row get MinProb in every state, so the test checks only
            // that they all come back.
            Assert.Equal("龘靐", string.Concat(hmm.Cut("龘靐")));
        }
    }
}
