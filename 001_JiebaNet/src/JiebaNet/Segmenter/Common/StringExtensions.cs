namespace JiebaNet.Segmenter.Common
{
    internal static class StringExtensions
    {
        /// <summary>
        /// Provides alternative to <see cref="string.Substring(int)"/> method.
        /// </summary>
        public static string Sub(this string s, int wordAt)
        {
            // Throws when wordAt is negative or past the string length, as Substring does.
            return s.Substring(wordAt);
        }

        /// <summary>
        /// Provides alternative to <see cref="string.Substring(int, int)"/> method.
        /// </summary>
        public static string Sub(this string s, int wordAt, int wordLength)
        {
            // Throws when wordAt plus wordLength runs past the end of the string.
            return s.Substring(wordAt, wordLength);
        }
    }
}
