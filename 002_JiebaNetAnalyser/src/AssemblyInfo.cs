using System.Reflection;

[assembly: AssemblyVersion(JiebaNet.Analyser.AssemblyInfo.Version)]
[assembly: AssemblyFileVersion(JiebaNet.Analyser.AssemblyInfo.FileVersion)]

namespace JiebaNet.Analyser
{
    internal class AssemblyInfo
    {
        internal const string FileVersion = "6.6.0.0";
        internal const string Version = "3.3.1.0";
    }
}
