/*
 * Character trie that accumulates word frequencies. Insert walks one character at a time from
 * wordAt, creating any missing child, and adds wordFreq to the node of the last character,
 * returning that node's new total. Find follows the same path without creating nodes and returns
 * the final node, or null when a character is missing. Each node creates its Children dictionary
 * only on the first insert through it, so leaves keep it null. Calls begin on a root node whose
 * own Char is never matched.
 */
using System;
using System.Collections.Generic;

namespace JiebaNet.Segmenter.Common
{
    internal class TrieNode
    {
        public TrieNode(char letter)
        {
            Char = letter;
            Frequency = 0;
        }

        public int Insert(string word, int wordAt, int wordFreq = 1)
        {
            if (string.IsNullOrEmpty(word))
            {
                return 0;
            }

            var wordLength = word.Length;
            var letter = '\0';
            TrieNode match;
            // The body returns on its first pass, so each level handles one character and
            // recursion on i + 1 does the rest; the final return 0 is reached only when wordAt is
            // at or past the end.
            for (var i = wordAt; i < wordLength; i++)
            {
                if (Children == null)
                {
                    Children = new Dictionary<char, TrieNode>();
                }

                letter = word[i];
                if (!Children.ContainsKey(letter))
                {
                    Children[letter] = new TrieNode(letter);
                }

                match = Children[letter];
                if (i == wordLength - 1)
                {
                    // Example: inserting "ab" twice with the default frequency gives node b a
                    // total of 1, then 2, while node a stays 0.
                    match.Frequency = match.Frequency + wordFreq;
                    return match.Frequency;
                }

                return match.Insert(word, i + 1, wordFreq);
            }

            return 0;
        }

        public TrieNode Find(string word, int wordAt)
        {
            if (string.IsNullOrEmpty(word) || wordAt >= word.Length || Children == null)
            {
                return null;
            }

            if (!Children.ContainsKey(word[wordAt]))
            {
                return null;
            }

            // A returned node with Frequency 0 marks a prefix of inserted words, not a word.
            if (wordAt == word.Length - 1)
            {
                return Children[word[wordAt]];
            }

            return Children[word[wordAt]].Find(word, wordAt + 1);
        }

        #region Properties

        public char Char { get; set; }

        public int Frequency { get; set; }

        public Dictionary<char, TrieNode> Children { get; set; }

        #endregion
    }
}
