/*
 * Reads a space-separated word and count file once, the first time the shared instance is
 * requested, storing each count in Trie and adding it to Total. Alongside each word it stores
 * zero-count fragment entries, and the lookup methods treat a zero count as absent. AddWord and
 * DeleteWord change counts later while keeping Total equal to the sum of the positive counts they
 * replace. SuggestFreq turns the stored counts into a count for a word.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;

internal class WordDictionary
{
    /// <summary>
    /// The constructor, and so LoadDict, runs only when Instance is first read.
    /// </summary>
    private static readonly Lazy<WordDictionary> lazy = new Lazy<WordDictionary>(() => new WordDictionary());

    private static readonly string MainDict = eval_ap4.eval_i();

    public double Total { get; set; }

    /// <summary>
    /// Maps text to its count; a zero count marks a fragment entry rather than a word.
    /// </summary>
    internal Dictionary<string, int> Trie = new Dictionary<string, int>();

    private WordDictionary()
    {
        this.LoadDict();
    }

    public static WordDictionary Instance
    {
        get { return lazy.Value; }
    }

    private void LoadDict()
    {
        try
        {
            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Start();
            using (StreamReader streamReader = new StreamReader(MainDict, Encoding.UTF8))
            {
                string line = null;
                while ((line = streamReader.ReadLine()) != null)
                {
                    string[] tokens = line.Split(' ');
                    // Lines without a count field are skipped; a count that is not an integer
                    // makes int.Parse throw, and the load fails.
                    if (tokens.Length < 2)
                    {
                        continue;
                    }

                    string word = tokens[0];
                    int freq = int.Parse(tokens[1]);
                    this.Trie[word] = freq;
                    this.Total += freq;

                    foreach (int index in Enumerable.Range(0, word.Length))
                    {
                        string fragment = eval_aqo.a(word, 0, index + 1);
                        // Fragments are added only when absent, so a real word's count is never
                        // reset to zero.
                        if (!this.Trie.ContainsKey(fragment))
                        {
                            this.Trie[fragment] = 0;
                        }
                    }
                }
            }
            stopwatch.Stop();
        }
        catch (IOException)
        {
            throw;
        }
        catch (FormatException)
        {
            throw;
        }
    }

    public bool ContainsWord(string word)
    {
        int freq;
        if (this.Trie.TryGetValue(word, out freq))
        {
            return freq > 0;
        }
        return false;
    }

    public bool TryGetFreq(string word, out int freq)
    {
        if (this.Trie.TryGetValue(word, out freq))
        {
            return freq > 0;
        }
        return false;
    }

    public int GetFreqOrOne(string word)
    {
        int freq;
        if (this.TryGetFreq(word, out freq))
        {
            return freq;
        }
        return 1;
    }

    public void AddWord(string word, int freq, string tag = null)
    {
        int oldFreq;
        // Removing the old count first keeps Total right on replacement: Total 100 with old count
        // 5, new count 8, gives 103.
        if (this.TryGetFreq(word, out oldFreq))
        {
            this.Total -= oldFreq;
        }

        this.Trie[word] = freq;
        this.Total += freq;

        for (int i = 0; i < word.Length; i++)
        {
            string fragment = eval_aqs.eval_a(word, 0, i + 1);
            if (!this.Trie.ContainsKey(fragment))
            {
                this.Trie[fragment] = 0;
            }
        }
    }

    public void DeleteWord(string word)
    {
        // A zero count takes the old count out of Total and makes ContainsWord false while the
        // entry stays in Trie.
        this.AddWord(word, 0, null);
    }

    internal int SuggestFreq(string word, IEnumerable<string> segments)
    {
        double freq = 1.0;
        foreach (string segment in segments)
        {
            // Multiplies the segments' relative frequencies, counting unknown segments as 1: Total
            // 100 with counts 10 and 20 gives 0.1 × 0.2 = 0.02.
            freq *= this.GetFreqOrOne(segment) / this.Total;
        }
        // Continuing the example, 0.02 × 100 truncates to 2, plus 1 is 3, and the word's own count
        // wins if it is larger.
        return Math.Max((int)(freq * this.Total) + 1, this.GetFreqOrOne(word));
    }
}
