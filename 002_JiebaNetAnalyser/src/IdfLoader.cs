using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace JiebaNet.Analyser
{
    /// <summary>
    /// Reads an IDF table, a line a word as <c>word idf</c>.
    /// </summary>
    internal class IdfLoader
    {
        public IdfLoader(string idfPath)
        {
            SetNewPath(idfPath);
        }

        public IDictionary<string, double> IdfFreq { get; private set; }

        /// <summary>
        /// The middle of the sorted IDF values, the weight of a word the table lacks.
        /// </summary>
        public double MedianIdf { get; private set; }

        public void SetNewPath(string idfPath)
        {
            IdfFreq = new Dictionary<string, double>();
            foreach (var tokens in File.ReadLines(idfPath).Select(l => l.Trim().Split(' ')).Where(t => t.Length == 2))
            {
                IdfFreq[tokens[0]] = double.Parse(tokens[1], CultureInfo.InvariantCulture);
            }

            var sorted = IdfFreq.Values.OrderBy(v => v).ToList();
            MedianIdf = sorted[sorted.Count / 2];
        }
    }
}
