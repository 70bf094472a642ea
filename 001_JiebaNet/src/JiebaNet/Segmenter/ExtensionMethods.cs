namespace JiebaNet.Segmenter
{
    internal static class ExtensionMethods
    {
        /// <summary>
        /// Get substring from the start index to the end of this string.
        /// </summary>
        public static string Slice(this string str, int startIndex)
        {
            // Substring throws ArgumentOutOfRangeException when startIndex is negative or past the
            // end.
            return str.Substring(startIndex);
        }

        /// <summary>
        /// Get a substring from the specified start index and counted length.
        /// </summary>
        public static string Slice(this string str, int startIndex, int length)
        {
            // Throws ArgumentOutOfRangeException when the range runs past the end.
            return str.Substring(startIndex, length);
        }
    }
}
