/*
 * Immutable value recording a word with its start and end index, compared by value: two tokens are
 * equal only when word, start and end all match, and the hash code mixes the same three fields, so
 * equal tokens always hash alike.
 */
using System;

namespace JiebaNet.Segmenter.Common
{
    internal class Token
    {
        public Token(string word, int startIndex, int endIndex)
        {
            Word = word;
            StartIndex = startIndex;
            EndIndex = endIndex;
        }

        public string Word { get; }

        public int StartIndex { get; }

        public int EndIndex { get; }

        public override bool Equals(object obj)
        {
            // The as cast yields null for objects that are not a Token, which makes the typed
            // Equals return false for them.
            return Equals(obj as Token);
        }

        public bool Equals(Token other)
        {
            if (ReferenceEquals(this, other))
            {
                return true;
            }

            if (ReferenceEquals(other, null))
            {
                return false;
            }

            // Token is not sealed, so this check keeps a derived instance from equalling a base
            // Token with the same fields.
            if (GetType() != other.GetType())
            {
                return false;
            }

            return Word == other.Word
                && StartIndex == other.StartIndex
                && EndIndex == other.EndIndex;
        }

        public static bool operator ==(Token left, Token right)
        {
            // Null on the left is settled here before any call on it, so null == null is true and
            // null == token is false without throwing.
            if (ReferenceEquals(left, null))
            {
                return ReferenceEquals(right, null);
            }

            return left.Equals(right);
        }

        public static bool operator !=(Token left, Token right)
        {
            return !(left == right);
        }

        public override int GetHashCode()
        {
            // Unchecked lets the multiply-and-add wrap around on overflow instead of throwing when
            // overflow checking is enabled.
            unchecked
            {
                int hashCode = 13;
                hashCode = (hashCode * 7) + Word.GetHashCode();
                hashCode = (hashCode * 7) + StartIndex.GetHashCode();
                hashCode = (hashCode * 7) + EndIndex.GetHashCode();
                return hashCode;
            }
        }

        public override string ToString()
        {
            return $"<{Word}({StartIndex}, {EndIndex})>";
        }
    }
}
