/*
 * Checks the TF-IDF extractor against weights worked out by hand on one fixed text, and TextRank
 * on a small graph built by hand. A word's weight is its count over the 12 counted words times its
 * IDF. A word that the IDF table lacks gets the table's median instead.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using JiebaNet.Analyser;
using JiebaNet.Analyser.TextRank;
using Xunit;

namespace JiebaNet.Tests
{
    public class TfidfExtractorTests
    {
        // Counted words (two characters or more, no stop words): 研究, 新词 and 数据 twice;
        // 需要, 模型, 重要, 北京大学, 自然语言 and 处理 once; 12 in all. 新词 is not in idf.txt.
        private const string Text = "我们研究新词，新词需要数据。他们说数据和模型很重要，我们在北京大学研究自然语言处理。";

        /// <summary>
        /// The median of the idf.txt values that these tests expect; 新词 gets it because the table
        /// lacks 新词.
        /// </summary>
        private const double MedianIdf = 8.56;

        [Fact]
        public void RanksByTermFrequencyTimesIdfWithoutStopWordsOrSingleCharacters()
        {
            var extractor = new TfidfExtractor();
            Assert.Equal(new[] { "新词", "数据", "研究", "自然语言", "模型", "处理", "北京大学", "重要", "需要" },
                extractor.ExtractTags(Text));

            var weights = extractor.ExtractTagsWithWeight(Text).ToDictionary(k => k.Word, k => k.Weight);
            // 新词 appears twice: 2 × 8.56 / 12 ≈ 1.427.
            Assert.Equal(2 * MedianIdf / 12, weights["新词"], 9);
            Assert.Equal(2 * 8.00 / 12, weights["研究"], 9);
            // 自然语言 appears once, so its weight is its own IDF over 12.
            Assert.Equal(9.94 / 12, weights["自然语言"], 9);

            Assert.Equal(new[] { "新词", "数据", "研究" }, extractor.ExtractTags(Text, 3));
            // A topK of 0 gives all nine counted words, not none.
            Assert.Equal(9, extractor.ExtractTagsWithWeight(Text, 0).Count());
        }

        [Fact]
        public void AllowPosKeepsOnlyWordsWithListedTags()
        {
            var extractor = new TfidfExtractor();
            Assert.Equal(new[] { "数据", "自然语言", "模型" }, extractor.ExtractTags(Text, allowPos: new[] { "n" }));
        }

        [Fact]
        public void SetIdfPathChangesRanking()
        {
            var path = Path.GetTempFileName();
            // Only three words get an IDF; the six other counted words fall back to the new
            // median.
            File.WriteAllLines(path, new[] { "模型 20", "数据 1", "研究 2" });
            var extractor = new TfidfExtractor();
            extractor.SetIdfPath(path);
            // The file is gone before extraction, so the test relies on SetIdfPath having read it
            // by then.
            File.Delete(path);

            var keywords = extractor.ExtractTagsWithWeight(Text).ToList();
            Assert.Equal("模型", keywords[0].Word);
            // The median of 1, 2 and 20 is 2.
            Assert.Equal(2 * 2.0 / 12, keywords.Single(k => k.Word == "新词").Weight, 9);
        }

        [Fact]
        public void StopWordsFromFileReplaceTheDefaults()
        {
            var extractor = new TfidfExtractor();
            var path = Path.GetTempFileName();
            File.WriteAllLines(path, new[] { "新词", "数据" });
            extractor.SetStopWords(path);
            File.Delete(path);
            // With only the file's words as stop words, the defaults 我们 and 他们 count again; 我们
            // appears twice and ranks second.
            Assert.Equal(new[] { "研究", "我们" }, extractor.ExtractTags(Text, 2));

            // The file no longer exists, and SetStopWords on a missing path leaves no stop words,
            // so 他们 comes back.
            extractor.SetStopWords(path);
            Assert.Contains("他们", extractor.ExtractTags(Text));
        }
    }

    public class TextRankExtractorTests
    {
        [Fact]
        public void BestLinkedWordRanksFirst()
        {
            var textRank = new TextRankExtractor();
            textRank.AddEdge("中心", "一", 1);
            textRank.AddEdge("中心", "二", 1);
            textRank.AddEdge("中心", "三", 1);
            textRank.AddEdge("一", "二", 1);

            IDictionary<string, double> ranks = textRank.Rank();
            // The word linked to all three others is expected to rank highest, at exactly 1.0.
            Assert.Equal(1.0, ranks["中心"], 9);
            Assert.True(ranks["一"] < ranks["中心"] && ranks["二"] < ranks["中心"]);
            Assert.True(ranks["三"] < ranks["一"] && ranks["三"] < ranks["二"]);
            Assert.True(ranks["三"] > 0);

            // An extractor with no edges ranks nothing.
            Assert.Empty(new TextRankExtractor().Rank());
        }
    }
}
