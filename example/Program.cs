/*
 * Runs each part of the library once and prints what it gives. The segmenter's three cutting
 * modes, tagging and TF-IDF keywords all work on one sentence. TextRank then runs on a graph built
 * by hand, keywords are found in an English phrase, spelling suggestions are made for one word,
 * and the words of a second sentence are counted.
 */
using System;
using System.Linq;
using JiebaNet.Analyser;
using JiebaNet.Analyser.TextRank;
using JiebaNet.Segmenter;
using JiebaNet.Segmenter.Norvig;
using JiebaNet.Segmenter.PosSeg;

// Works on the sentence given on the command line, or on one holding a word the dictionary
// lacks (新词).
var sentence = args.Length > 0 ? string.Join(" ", args) : "我们在北京大学研究新词发现和自然语言处理。";
var segmenter = new JiebaSegmenter();

Console.WriteLine($"Sentence:  {sentence}");
Console.WriteLine($"Default:   {string.Join("/", segmenter.Cut(sentence))}");
// cutAll gives every dictionary word found, overlapping ones included, so the pieces need not join
// back into the sentence.
Console.WriteLine($"All words: {string.Join("/", segmenter.Cut(sentence, cutAll: true))}");
// With hmm off, runs of single characters stay single rather than going to the HMM segmenter.
Console.WriteLine($"No HMM:    {string.Join("/", segmenter.Cut(sentence, hmm: false))}");
Console.WriteLine($"Tagged:    {string.Join(" ", new PosSegmenter(segmenter).Cut(sentence).Select(w => $"{w.Word}/{w.Flag}"))}");
Console.WriteLine($"TF-IDF:    {string.Join(", ", new TfidfExtractor(segmenter).ExtractTagsWithWeight(sentence, 5).Select(k => $"{k.Word} {k.Weight:F3}"))}");

var textRank = new TextRankExtractor();
// The graph is given by hand here, not taken from the sentence.
textRank.AddEdge("自然语言", "处理", 3);
textRank.AddEdge("自然语言", "研究", 2);
textRank.AddEdge("研究", "数据", 1);
textRank.AddEdge("处理", "文本", 1);
Console.WriteLine($"TextRank:  {string.Join(", ", textRank.Rank().OrderByDescending(r => r.Value).Select(r => $"{r.Key} {r.Value:F3}"))}");

var processor = new KeywordProcessor();
// The second argument is the text reported for a match, so "big apple" in the phrase comes back as
// New York.
processor.AddKeyword("Big Apple", "New York");
processor.AddKeyword("python");
const string text = "I moved to the big apple to write Python daily";
Console.WriteLine($"Keywords in \"{text}\": {string.Join(", ", processor.ExtractKeywordSpans(text).Select(t => $"{t.Word} [{t.StartIndex}, {t.EndIndex})"))}");

Console.WriteLine($"Spelling:  北京大雪 -> {string.Join(", ", new NorvigSpellChecker().Suggests("北京大雪"))}");

// Only words of two characters or more are counted, so punctuation drops out.
var counter = new Counter<string>(segmenter.Cut("我们研究数据，数据需要处理，我们处理数据。").Where(w => w.Length > 1));
Console.WriteLine($"Counter:   {string.Join(", ", counter.MostCommon(3).Select(kv => $"{kv.Key} {kv.Value}"))}");
