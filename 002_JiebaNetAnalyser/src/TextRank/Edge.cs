/*
 * Describes one directed, weighted link from one string vertex to another.
 */
namespace JiebaNet.Analyser.TextRank
{
    internal class Edge
    {
        public string StartVertex { get; set; }
        public string EndVertex { get; set; }
        public double Weight { get; set; }
    }
}
