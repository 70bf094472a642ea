/*
 * Immutable singly linked node holding one character and a reference to the next node.
 */
namespace JiebaNet.Segmenter.PosSeg
{
    internal class Pair
    {
        public char Character { get; private set; }

        public Pair Next { get; private set; }

        public Pair(char character, Pair next)
        {
            Character = character;
            Next = next;
        }
    }
}
