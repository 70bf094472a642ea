namespace JiebaNet.Segmenter.PosSeg
{
    /// <summary>
    /// A word with its part-of-speech tag.
    /// </summary>
    internal class WordPos
    {
        public WordPos(string word, string flag)
        {
            Word = word;
            Flag = flag;
        }

        public string Word { get; }

        public string Flag { get; }
    }
}
