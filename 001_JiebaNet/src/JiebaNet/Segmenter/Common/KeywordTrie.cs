/*
 * Stores string values under string keys in a trie whose root is the trie itself. Get walks one
 * child per character of the key and gives null as soon as a character has no child. Add builds
 * the path and sets the value only on the last character's node. Contains, Remove and the indexer
 * all go through these two methods.
 */
namespace JiebaNet.Segmenter.Common
{
    internal class KeywordTrie : KeywordTrieNode
    {
        public KeywordTrie() : base(null)
        {
            Count = 0;
        }

        /// <summary>
        /// Number of distinct words stored in this trie.
        /// </summary>
        public int Count { get; set; }

        public string this[string key]
        {
            get { return Get(key); }
            set { Add(key, value); }
        }

        public bool Contains(string word)
        {
            return Get(word) != null;
        }

        public void Remove(string word)
        {
            this[word] = null;
        }

        public string Get(string key)
        {
            KeywordTrieNode node = this;
            foreach (var ch in key)
            {
                node = node.GetChild(ch);
                if (node == null)
                {
                    return null;
                }
            }

            // An empty key walks no characters, so Get returns the root's own value.
            return node.Value;
        }

        public void Add(string key, string value)
        {
            KeywordTrieNode node = this;
            KeywordTrieNode existing = null;
            for (var i = 0; i < key.Length; i++)
            {
                // Only the last character gets the value; Add("ab", "x") adds 'a' with null and
                // false, then 'b' with "x" and true.
                if (i >= key.Length - 1)
                {
                    // existing is read before AddChild, so storing a key that already has a value
                    // leaves Count unchanged.
                    existing = node.GetChild(key[i]);
                    node = node.AddChild(key[i], value, true);
                    if (existing == null || !existing.HasValue)
                    {
                        Count++;
                    }
                }
                else
                {
                    node = node.AddChild(key[i], null, false);
                }
            }
        }
    }
}
