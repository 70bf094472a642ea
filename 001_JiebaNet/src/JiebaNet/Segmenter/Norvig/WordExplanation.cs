namespace JiebaNet.Segmenter.Norvig
{
    /// <summary>
    /// One split of a word into the part before a position and the part from it on.
    /// </summary>
    internal class WordExplanation
    {
        public string Prefix { get; set; }

        public string Suffix { get; set; }
    }
}
