using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using JiebaNet.Segmenter.ReflectionCompat;

namespace JiebaNet.Segmenter.Finalseg
{
    /// <summary>
    /// Cuts runs of Han characters with a hidden Markov model whose states are B (a character
    /// begins a word), E (ends it), M (is inside it) and S (is a word alone).
    /// </summary>
    internal class FinalSegmenter : ISentenceSegmenter
    {
        private const string States = "BEMS";

        /// <summary>
        /// The emission of a character the model has never seen, in every state.
        /// </summary>
        private const double MinProb = -3.14e100;

        private readonly double[] startProbs = new double[States.Length];
        private readonly double[][] transProbs = new double[States.Length][];
        private readonly Dictionary<char, double[]> emitProbs = new Dictionary<char, double[]>();

        /// <summary>
        /// Reads the model: a line a key, each followed by four log probabilities in the order
        /// B E M S. The key is "start" for the start probabilities, a state for the
        /// transitions out of it, or else a character for its emissions.
        /// </summary>
        public FinalSegmenter()
        {
            foreach (var line in File.ReadLines(ConfigManager.HmmModelFile, Encoding.UTF8))
            {
                var tokens = line.Split(' ');
                var probs = tokens.Skip(1).Select(p => double.Parse(p, CultureInfo.InvariantCulture)).ToArray();
                if (tokens[0] == "start")
                {
                    probs.CopyTo(startProbs, 0);
                }
                else if (tokens[0].Length == 1 && States.Contains(tokens[0][0]))
                {
                    transProbs[States.IndexOf(tokens[0][0])] = probs;
                }
                else
                {
                    emitProbs[tokens[0][0]] = probs;
                }
            }
        }

        public IEnumerable<string> Cut(string sentence)
        {
            var words = new List<string>();
            foreach (Match m in JiebaSegmenter.RegexPieces.Matches(sentence))
            {
                if (m.Groups[1].Success)
                {
                    words.AddRange(CutHan(m.Value));
                }
                else
                {
                    words.Add(m.Value);
                }
            }
            return words;
        }

        private IEnumerable<string> CutHan(string sentence)
        {
            var states = Viterbi(sentence);
            var begin = 0;
            for (var i = 0; i < sentence.Length; i++)
            {
                // A word ends at E or S; B and M carry on into the next character.
                if (states[i] == 'E' || states[i] == 'S')
                {
                    yield return sentence.Substring(begin, i + 1 - begin);
                    begin = i + 1;
                }
            }
        }

        /// <summary>
        /// The most likely state of each character; the sequence ends in E or S.
        /// </summary>
        private char[] Viterbi(string sentence)
        {
            var probs = new double[States.Length];
            var paths = new Node[States.Length];
            for (var s = 0; s < States.Length; s++)
            {
                probs[s] = startProbs[s] + Emit(s, sentence[0]);
                paths[s] = new Node(States[s], null);
            }

            for (var t = 1; t < sentence.Length; t++)
            {
                var newProbs = new double[States.Length];
                var newPaths = new Node[States.Length];
                for (var s = 0; s < States.Length; s++)
                {
                    var best = Enumerable.Range(0, States.Length).OrderByDescending(p => probs[p] + transProbs[p][s]).First();
                    newProbs[s] = probs[best] + transProbs[best][s] + Emit(s, sentence[t]);
                    newPaths[s] = new Node(States[s], paths[best]);
                }
                probs = newProbs;
                paths = newPaths;
            }

            int endE = States.IndexOf('E'), endS = States.IndexOf('S');
            var node = probs[endE] > probs[endS] ? paths[endE] : paths[endS];
            var result = new char[sentence.Length];
            for (var i = sentence.Length - 1; i >= 0; i--, node = node.Parent)
            {
                result[i] = node.Value;
            }
            return result;
        }

        private double Emit(int state, char c)
        {
            return emitProbs.TryGetValue(c, out var probs) ? probs[state] : MinProb;
        }
    }
}
