namespace JiebaNet.Analyser
{
    /// <summary>
    /// An extracted keyword and its weight.
    /// </summary>
    internal class Keyword
    {
        public string Word { get; set; }

        public double Weight { get; set; }
    }
}
