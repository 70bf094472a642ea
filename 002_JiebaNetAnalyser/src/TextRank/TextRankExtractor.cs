/*
 * Scores the vertices of an undirected, weighted word graph with a PageRank-style iteration.
 * AddEdge stores every link in both endpoint lists. Rank reads those lists to pull each vertex's
 * score from its neighbours, scaled by each link's share of the neighbour's total edge weight. It
 * runs ten in-place passes in sorted key order, then rescales so the top score becomes 1.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace JiebaNet.Analyser.TextRank
{
    internal class TextRankExtractor
    {
        /// <summary>
        /// Weight of neighbour contributions; the remaining 0.15 is a base score added every pass.
        /// </summary>
        private static readonly double _dampingFactor; // Damping Factor

        private IDictionary<string, List<Edge>> _graph;
        public IDictionary<string, List<Edge>> Graph
        {
            get { return _graph; }
            set { _graph = value; }
        }

        static TextRankExtractor()
        {
            _dampingFactor = 0.85; // Damping Factor
        }

        public TextRankExtractor()
        {
            Graph = new Dictionary<string, List<Edge>>();
        }

        /// <summary>
        /// Repeating a pair adds parallel edges, so their weights accumulate in both out-weights
        /// and rank sums.
        /// </summary>
        public void AddEdge(string start, string end, double weight)
        {
            if (!Graph.ContainsKey(start))
            {
                Graph[start] = new List<Edge>();
            }

            if (!Graph.ContainsKey(end))
            {
                Graph[end] = new List<Edge>();
            }

            Graph[start].Add(new Edge()
                {
                    StartVertex = start, 
                    EndVertex = end, 
                    Weight = weight
                });
            // The mirrored edge lets Rank treat links as undirected, reaching each neighbour
            // through EndVertex.
            Graph[end].Add(new Edge()
                {
                    StartVertex = end, 
                    EndVertex = start, 
                    Weight = weight
                });
        }

        public IDictionary<string, double> Rank()
        {
            double minRank = double.MaxValue, maxRank = double.MinValue;
            IDictionary<string, double> ranks = new Dictionary<string, double>();
            // Ranks are overwritten in place, so a fixed order keeps results repeatable.
            var sortedWords = Graph.Keys.OrderBy(k => k).ToList();

            // Returning here also keeps initRank from dividing by zero.
            if (Graph.Count <= 0)
                return ranks;

            // Calculate the out of each word first, equal to the weighted sum of all the edges starting with it
            IDictionary<string, double> out_weights = new Dictionary<string, double>();
            foreach (var edges in Graph)
            {
                out_weights[edges.Key] = edges.Value.Sum(e => e.Weight);
            }

            // All the words are initialized with equal ranks
            double initRank = 1d / Graph.Count;
            foreach (var edges in Graph)
            {
                ranks[edges.Key] = initRank;
            }

            // Updates ranks for 10 iterations
            var count = 0;
            while (true)
            {
                foreach (var word in sortedWords)
                {
                    var rankValues = 0d;
                    foreach (var edge in Graph[word])
                    {
                        // pr(a) = pr(b) * (w(b, a) / out(b)) + pr(c) * (w(c, a) / out(c))
                        rankValues += edge.Weight / out_weights[edge.EndVertex] * ranks[edge.EndVertex];
                    }
                    // With 0.25 this gives 0.15 + 0.85 * 0.25 = 0.3625; later words in the same
                    // pass already read it.
                    ranks[word] = (1 - _dampingFactor) + _dampingFactor * rankValues;
                }

                count++;
                // Exactly ten passes run, with no convergence test.
                if (count >= 10)
                {
                    break;
                }
            }

            // find min/max ranks
            foreach (var rank in ranks.Values)
            {
                if (rank < minRank)
                    minRank = rank;
                if (rank > maxRank)
                    maxRank = rank;
            }

            // Normalize ranks
            foreach (var rank in ranks.ToList())
            {
                // Example: min 0.2, max 1.0 maps the top word to 1 and the lowest to 0.18 / 0.98 ≈
                // 0.18, keeping it above zero.
                ranks[rank.Key] = (rank.Value - minRank/10) / (maxRank - minRank/10);
            }

            return ranks;
        }
    }
}
