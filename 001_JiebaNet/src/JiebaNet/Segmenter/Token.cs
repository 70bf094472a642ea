/*
 * Holds one word with its start and end positions and gives it value equality, where runtime type,
 * word, start and end must all match. The == operator counts two nulls as equal and otherwise
 * defers to Equals, and GetHashCode mixes the same three fields so equal tokens hash alike.
 */
namespace JiebaNet.Segmenter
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
            return Equals(obj as Token);
        }

        public bool Equals(Token other)
        {
            if (other is null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // The exact-type check stops a derived token from equalling a base token with the same
            // fields, which keeps Equals symmetric.
            if (GetType() != other.GetType())
            {
                return false;
            }

            if (Word != other.Word)
            {
                return false;
            }

            if (StartIndex != other.StartIndex)
            {
                return false;
            }

            return EndIndex == other.EndIndex;
        }

        public static bool operator ==(Token left, Token right)
        {
            if (left is null)
            {
                return right is null;
            }

            return left.Equals(right);
        }

        public static bool operator !=(Token left, Token right)
        {
            return !(left == right);
        }

        public override int GetHashCode()
        {
            var hash = 13;
            // The hash becomes ((13*7+hw)*7+hs)*7+he from the three field hashes in order; a null
            // Word makes this call throw.
            hash = hash * 7 + Word.GetHashCode();
            hash = hash * 7 + StartIndex.GetHashCode();
            hash = hash * 7 + EndIndex.GetHashCode();
            return hash;
        }

        public override string ToString()
        {
            return $"<{Word}({StartIndex}, {EndIndex})>";
        }
    }
}
