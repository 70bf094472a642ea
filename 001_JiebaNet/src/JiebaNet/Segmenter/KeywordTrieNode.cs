using System.Collections.Generic;
using System.Linq;

namespace JiebaNet.Segmenter
{
    /// <summary>
    /// Each child edge is one char. A non-null value on a node marks that the path from the root
    /// spells a word.
    /// </summary>
    internal class KeywordTrieNode
    {
        private IDictionary<char, KeywordTrieNode> Children;
        private string __value;

        /// <summary>
        /// Initializes a new instance of the <see cref="KeywordTrieNode"/> class
        /// with the given value, which may be null.
        /// </summary>
        /// <param name="value"></param>
        public KeywordTrieNode(string value = null)
        {
            this.Children = new Dictionary<char, KeywordTrieNode>();
            this.SetValue(value);
        }

        public string Value
        {
            get { return __value; }
            set { this.SetValue(value); }
        }

        private void SetValue(string value)
        {
            this.__value = value;
        }

        /// <summary>
        /// A node is a leaf when it holds a value.
        /// </summary>
        public bool HasValue
        {
            get
            {
                // Only null is tested, so an empty string value still makes the node a word end.
                return this.Value.IsNotNull();
            }
        }

        /// <summary>
        /// Gets the child <see cref="KeywordTrieNode"/> for the given char, creating it with the given value
        /// if it does not exist. An existing child gets the value only if overwrite is set.
        /// </summary>
        /// <param name="c">char</param>
        /// <param name="value">value of the child</param>
        /// <param name="overwrite">whether an existing child's value is replaced</param>
        /// <returns>Returns the <see cref="KeywordTrieNode"/> that contains the given char</returns>
        public KeywordTrieNode AddChild(char c, string value = null, bool overwrite = false)
        {
            // Null here means the char has no child, since stored children are never null.
            var child = Children.Lookup(c);
            if (child.IsNull())
            {
                child = new KeywordTrieNode(value);
                Children[c] = child;
            }
            else if (overwrite)
            {
                // Overwriting with null removes the child's word-end status but keeps the node and
                // its subtree.
                child.Value = value;
            }
            return child;
        }

        public KeywordTrieNode GetChild(char c)
        {
            // Returns null when the char has no child; HasChild answers the same question without
            // the lookup result.
            return Children.Lookup(c);
        }

        public bool HasChild(char c)
        {
            return Children.ContainsKey(c);
        }
    }
}
