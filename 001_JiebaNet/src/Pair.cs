/// <summary>
/// Holds a key with a double frequency; ToString prints the key, or nothing when it is null, beside
/// Freq.
/// </summary>
internal class Pair<TKey>
{
    public TKey Key { get; set; }

    public double Freq { get; set; }

    public Pair(TKey key, double freq)
    {
        this.Key = key;
        this.Freq = freq;
    }

    public override string ToString()
    {
        return "Candidate [Key=" + ((this.Key == null) ? null : this.Key.ToString()) + ", Freq=" + this.Freq.ToString() + "]";
    }
}
