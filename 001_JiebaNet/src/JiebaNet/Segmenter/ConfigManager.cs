using System.IO;

namespace JiebaNet.Segmenter
{
    /// <summary>
    /// Paths of the data files, which ship in the Resources folder beside the assembly.
    /// </summary>
    internal static class ConfigManager
    {
        private static readonly string ResourcesDir =
            Path.Combine(Path.GetDirectoryName(typeof(ConfigManager).Assembly.Location), "Resources");

        public static string MainDictFile => Path.Combine(ResourcesDir, "dict.txt");

        public static string HmmModelFile => Path.Combine(ResourcesDir, "hmm_model.txt");

        public static string IdfFile => Path.Combine(ResourcesDir, "idf.txt");

        public static string StopWordsFile => Path.Combine(ResourcesDir, "stopwords.txt");
    }
}
