namespace JiebaNet.Analyser
{
    internal class AssemblyInfo
    {
        internal const string FileVersion = "6.6.0.0";
        internal const string Version = "3.3.1.0";
    }
}
