/*
 * Keeps a character trie of words with frequencies, rooted at a node holding the null character.
 * Each method trims the word and passes it to the root node's Find or Insert starting at index 0,
 * so leading and trailing spaces never reach the nodes. Count and TotalFrequency are kept here,
 * not in the nodes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JiebaNet.Segmenter;
using JiebaNet.Segmenter.Common;

namespace JiebaNet.Segmenter.Common
{
    internal class Trie
    {
        private static readonly char RootChar = '\0';

        internal TrieNode Root;

        public int Count { get; private set; }

        public int TotalFrequency { get; private set; }

        public Trie()
        {
            Root = new TrieNode(RootChar);
            Count = 0;
        }

        public bool Contains(string word)
        {
            CheckWord(word);
            var matched = Root.Find(word.Trim(), 0);
            if (matched.IsNull())
            {
                return false;
            }

            // Finding a node only proves the prefix exists; the word counts as stored only when
            // its node's frequency is positive.
            return matched.Frequency > 0;
        }

        public bool ContainsPrefix(string word)
        {
            CheckWord(word);
            return Root.Find(word.Trim(), 0).IsNotNull();
        }

        public int GetFrequency(string word)
        {
            CheckWord(word);
            var matched = Root.Find(word.Trim(), 0);
            if (matched.IsNull())
            {
                return 0;
            }

            return matched.Frequency;
        }

        public int Insert(string word, int wordFreq = 1)
        {
            CheckWord(word);
            var lenAdded = Root.Insert(word.Trim(), 0, wordFreq);
            // Totals change only when the node insert reports a positive length, so a return of 0
            // leaves Count and TotalFrequency as they were.
            if (lenAdded > 0)
            {
                TotalFrequency = TotalFrequency + wordFreq;
                Count = Count + 1;
            }

            return lenAdded;
        }

        public IEnumerable<char> ChildChars(string word)
        {
            var matched = Root.Find(word.Trim(), 0);
            if (matched.IsNull())
            {
                return null;
            }

            // Null, not an empty sequence, comes back both for an unknown prefix and for a node
            // without children.
            if (matched.Children.IsNull())
            {
                return null;
            }
            return matched.Children.Select(kvp => kvp.Key);
        }

        private void CheckWord(string word)
        {
            // Rejects null, empty and all-whitespace input, so a trimmed word is never empty.
            if (string.IsNullOrWhiteSpace(word))
            {
                throw new ArgumentException("word must not be null or whitespace");
            }
        }
    }
}
