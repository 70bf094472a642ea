/// <summary>
/// Records a word with its start and end indexes; ToString renders it as the word then the
/// parenthesized index pair, all inside square brackets.
/// </summary>
internal class Token
{
    public string Word { get; set; }

    public int StartIndex { get; set; }

    public int EndIndex { get; set; }

    public Token(string word, int startIndex, int endIndex)
    {
        this.Word = word;
        this.StartIndex = startIndex;
        this.EndIndex = endIndex;
    }

    public override string ToString()
    {
        return string.Format("[{0}, ({1}, {2})]", this.Word, this.StartIndex, this.EndIndex);
    }
}
