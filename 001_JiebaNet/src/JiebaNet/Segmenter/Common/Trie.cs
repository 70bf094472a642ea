namespace JiebaNet.Segmenter.Common
{
    internal class Trie : TrieNode
    {
        public Trie() : base(null)
        {
            Count = 0;
        }

        /// <summary>
        /// Number of distinct words stored in this trie.
        /// </summary>
        public int Count { get; set; }

        public string this[string key]
        {
            get { return Find(key); }
            set { Put(key, value); }
        }

        public bool Contains(string word)
        {
            return Find(word) != null;
        }

        public void Insert(string word)
        {
            this[word] = null;
        }

        private string Find(string key)
        {
            TrieNode node = this;
            // A null on any step means no stored path for this key.
            foreach (var ch in key)
            {
                node = node.GetChild(ch);
                if (node == null)
                {
                    return null;
                }
            }

            return node.Value;
        }

        private void Put(string key, string value)
        {
            TrieNode node = this;
            TrieNode existing = null;
            for (var i = 0; i < key.Length; i++)
            {
                // Only the last character marks a word end and carries the value; an empty key
                // adds nothing and leaves Count unchanged.
                if (i >= key.Length - 1)
                {
                    existing = node.GetChild(key[i]);
                    node = node.AddChild(key[i], value, true);
                    // Count grows only when this word was not already an end, so storing the same
                    // word again, or a new value for it, never counts it twice.
                    if (existing == null || !existing.IsEnd)
                    {
                        Count++;
                    }
                }
                else
                {
                    // Inner characters are added as non-end nodes with no value.
                    node = node.AddChild(key[i], null, false);
                }
            }
        }
    }
}
