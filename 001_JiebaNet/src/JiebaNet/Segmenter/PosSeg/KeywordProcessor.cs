/*
 * Finds dictionary keywords in a sentence and reports each one with its display name and character
 * span. Keys sit in a KeywordTrie, lowercased unless the processor is case sensitive, and every
 * lookup, removal and scan lowercases its input the same way. One pass walks the sentence along
 * trie children, treating ASCII letters and underscore as word characters, so a keyword is
 * reported only where a boundary character or the sentence end follows it, preferring the longer
 * of overlapping candidates.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using JiebaNet.Segmenter;
using JiebaNet.Segmenter.Common;
using JiebaNet.Segmenter.PosSeg;

namespace JiebaNet.Segmenter.PosSeg
{
    internal class KeywordProcessor
    {
        private readonly bool caseSensitive;

        public bool CaseSensitive
        {
            get { return this.caseSensitive; }
        }

        private readonly KeywordTrie keywordTrie = new KeywordTrie();
        /// <summary>
        /// Word characters; anything else, including digits, spaces and CJK characters, is a
        /// boundary where a match may end.
        /// </summary>
        private readonly ISet<char> nonWordBoundaries = 
            new HashSet<char>("abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ_");

        public KeywordProcessor(bool caseSensitive = false)
        {
            this.caseSensitive = caseSensitive;            
        }

        public void AddKeyword(string keyword, string cleanName = null)
        {
            this.SetItem(keyword, cleanName);
        }

        public void AddKeywords(IEnumerable<string> keywords)
        {
            foreach (var keyword in keywords)
            {
                AddKeyword(keyword, null);
            }
        }

        public void RemoveKeyword(string keyword)
        {
            // Lowercase to match the form SetItem stored the key in.
            if (!this.CaseSensitive)
            {
                keyword = keyword.ToLower();
            }

            this.keywordTrie.Remove(keyword);
        }

        public void RemoveKeywords(IEnumerable<string> keywords)
        {
            foreach (var keyword in keywords)
            {
                RemoveKeyword(keyword);
            }
        }

        public bool Contains(string word)
        {
            return this.GetKeyword(word).IsNotNull();
        }

        /// <summary>
        /// Returns tokens whose Word is the stored display name and whose StartIndex and EndIndex
        /// are character positions in the sentence, with EndIndex exclusive.
        /// </summary>
        public IEnumerable<Token> ExtractKeywordSpans(string sentence)
        {
            var keywordsExtracted = new List<Token>();
            if (sentence.IsEmpty())
            {
                return keywordsExtracted;
            }

            // Only a local copy is lowercased; ExtractKeywords in raw mode cuts from the caller's
            // original string with the same indices.
            if (!this.CaseSensitive)
            {
                sentence = sentence.ToLower();
            }

            // currentState is the trie node reached from sequenceStartPos; resetCurrentState makes
            // the loop end start a new candidate at the next index.
            KeywordTrieNode currentState = this.keywordTrie;
            var sequenceStartPos = 0;
            var sequenceEndPos = 0;
            var resetCurrentState = false;
            var idx = 0;
            var sentenceLength = sentence.Length;

            while (idx < sentenceLength)
            {
                var ch = sentence[idx];
                // Boundary character: a keyword pending at currentState may end here, or the trie
                // may continue through this character, so look ahead for a longer one.
                if (!this.nonWordBoundaries.Contains(ch))
                {
                    if (currentState.HasValue || currentState.HasChild(ch))
                    {
                        string longestSequenceFound = null;
                        var isLongerSequenceFound = false;

                        if (currentState.HasValue)
                        {
                            longestSequenceFound = currentState.Value;
                            sequenceEndPos = idx;
                        }

                        // A longer keyword counts only where a boundary follows it or at the
                        // sentence end. With keywords "ab" and "ab cd" on "ab cd!", at idx 2 "ab"
                        // is pending, but the lookahead reaches "ab cd" before '!' and sets
                        // sequenceEndPos to 5.
                        if (currentState.HasChild(ch))
                        {
                            var continuedState = currentState.GetChild(ch);
                            var idy = idx + 1;
                            while (idy < sentenceLength)
                            {
                                var innerCh = sentence[idy];
                                if (!this.nonWordBoundaries.Contains(innerCh) && continuedState.HasValue)
                                {
                                    longestSequenceFound = continuedState.Value;
                                    sequenceEndPos = idy;
                                    isLongerSequenceFound = true;
                                }

                                if (continuedState.HasChild(innerCh))
                                {
                                    continuedState = continuedState.GetChild(innerCh);
                                }
                                else
                                {
                                    break;
                                }

                                idy++;
                            }

                            if (idy == sentenceLength && continuedState.HasValue)
                            {
                                longestSequenceFound = continuedState.Value;
                                sequenceEndPos = idy;
                                isLongerSequenceFound = true;
                            }

                            if (isLongerSequenceFound)
                            {
                                // Jump to the end of the longer match; the idx++ below steps over
                                // the boundary that follows it.
                                idx = sequenceEndPos;
                            }
                        }

                        if (longestSequenceFound.IsNotEmpty())
                        {
                            // EndIndex is idx, exclusive.
                            keywordsExtracted.Add(new Token(longestSequenceFound, sequenceStartPos, idx));
                        }

                        currentState = this.keywordTrie;
                        resetCurrentState = true;
                    }
                    else
                    {
                        currentState = this.keywordTrie;
                        resetCurrentState = true;
                    }
                }
                else if (currentState.HasChild(ch))
                {
                    currentState = currentState.GetChild(ch);
                }
                else
                {
                    // Word character that leaves the trie: drop the candidate and skip to the next
                    // boundary, so a keyword never starts inside a word.
                    currentState = this.keywordTrie;
                    resetCurrentState = true;

                    var idy = idx + 1;
                    while (idy < sentenceLength)
                    {
                        if (!this.nonWordBoundaries.Contains(sentence[idy]))
                        {
                            break;
                        }
                        idy++;
                    }
                    idx = idy;
                }

                // A keyword reached through word characters at the last position has no boundary
                // after it, so emit it spanning to the sentence end.
                if (idx + 1 >= sentenceLength && currentState.HasValue)
                {
                    keywordsExtracted.Add(new Token(currentState.Value, sequenceStartPos, sentenceLength));
                }

                idx++;
                if (resetCurrentState)
                {
                    resetCurrentState = false;
                    // The next candidate starts after the character just consumed.
                    sequenceStartPos = idx;
                }
            }

            return keywordsExtracted;
        }

        public IEnumerable<string> ExtractKeywords(string sentence, bool raw = false)
        {
            if (raw)
            {
                // Raw mode yields the text as written in the sentence instead of the display name.
                return ExtractKeywordSpans(sentence).Select(o => sentence.Sub(o.StartIndex, o.EndIndex - o.StartIndex));
            }

            return ExtractKeywordSpans(sentence).Select(o => o.Word);
        }

        private void SetItem(string keyword, string cleanName)
        {
            // A null or empty display name falls back to the keyword in its original case; empty
            // keywords are ignored.
            if (cleanName.IsEmpty() && keyword.IsNotEmpty())
            {
                cleanName = keyword;
            }

            if (keyword.IsNotEmpty() && cleanName.IsNotEmpty())
            {
                if (!this.CaseSensitive)
                {
                    // Only the trie key is lowercased; cleanName keeps its case.
                    keyword = keyword.ToLower();
                }

                this.keywordTrie.Add(keyword, cleanName);
            }
        }

        /// <summary>
        /// Contains treats a non-null result from the trie as present.
        /// </summary>
        private string GetKeyword(string word)
        {
            if (!this.CaseSensitive)
            {
                word = word.ToLower();
            }

            return this.keywordTrie.Get(word);
        }
    }
}
