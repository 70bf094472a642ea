using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace JiebaNet.Segmenter
{
    internal static class Extensions
    {
        private static readonly Regex ReDigitMulti = new Regex(@"\d+", RegexOptions.Compiled);
        private static readonly Regex RegNewline = new Regex(@"(\r\n|\n|\r)", RegexOptions.Compiled);

        /// <summary>
        /// Indicates whether the specified object is null.
        /// </summary>
        /// <param name="obj">The object to test.</param>
        /// <returns>true if the obj is null; otherwise, false</returns>
        public static bool IsNull(this object obj)
        {
            return obj == null;
        }

        /// <summary>
        /// Indicates whether the specified object is not null.
        /// </summary>
        /// <param name="obj">The object to test.</param>
        /// <returns>true if the obj is not null; otherwise, false</returns>
        public static bool IsNotNull(this object obj)
        {
            return obj != null;
        }

        /// <summary>
        /// Indicates whether the specified sequence contains no elements.
        /// </summary>
        /// <typeparam name="TSource">The type of sequence elements.</typeparam>
        /// <param name="seq">The sequence to check for containing any elements.</param>
        /// <returns>true if the sequence contains zero elements; otherwise, false</returns>
        public static bool IsEmpty<TSource>(this IEnumerable<TSource> seq)
        {
            // A null sequence counts as empty rather than throwing. Any() may start enumerating a
            // lazy sequence.
            if (seq.IsNull())
            {
                return true;
            }

            return !seq.Any();
        }

        /// <summary>
        /// Indicates whether the specified sequence contains any elements.
        /// </summary>
        /// <typeparam name="TSource">The type of sequence elements.</typeparam>
        /// <param name="seq">The sequence to check for containing any elements.</param>
        /// <returns>true if the sequence contains any elements; otherwise, false</returns>
        public static bool IsNotEmpty<TSource>(this IEnumerable<TSource> seq)
        {
            if (seq.IsNull())
            {
                return false;
            }

            return seq.Any();
        }

        /// <summary>
        /// Gets the value for the given key from the dictionary.
        /// If no such value exists, returns the default value of the type.
        /// </summary>
        public static TValue Lookup<TKey, TValue>(this IDictionary<TKey, TValue> dict, TKey key)
        {
            // For a reference or value TValue, a stored default and a missing key give the same
            // result. TrieNode relies on this to get null for an absent child.
            return dict.ContainsKey(key) ? dict[key] : default(TValue);
        }

        /// <summary>
        /// Gets the value for the given key from the dictionary.
        /// If no such value exists, returns defaultValue.
        /// </summary>
        public static TValue Lookup<TKey, TValue>(this IDictionary<TKey, TValue> dict, TKey key, TValue defaultValue)
        {
            return dict.ContainsKey(key) ? dict[key] : defaultValue;
        }

        /// <summary>
        /// Adds the given key/value pair to the dictionary if the key
        /// does not exist yet; an existing value is left unchanged.
        /// </summary>
        public static IDictionary<TKey, TValue> Augment<TKey, TValue>(this IDictionary<TKey, TValue> dict, TKey key, TValue value)
        {
            if (!dict.ContainsKey(key))
            {
                // The first value stored for a key wins. Later calls with the same key change
                // nothing.
                dict[key] = value;
            }
            return dict;
        }

        /// <summary>
        /// Takes a dictionary to update and adds all the values from the provided dictionary
        /// to the original. If the pairs already 
        /// exist in the dictionary, they get updated.
        /// </summary>
        public static void Augment<TKey, TValue>(this IDictionary<TKey, TValue> dict, IDictionary<TKey, TValue> dictionaryToCombine)
        {
            foreach (var key in dictionaryToCombine.Keys)
            {
                // Unlike the single-pair overload, here the incoming value replaces an existing
                // one.
                dict[key] = dictionaryToCombine[key];
            }
        }

        /// <summary>
        /// Returns the first length characters of the string,
        /// or the string itself if it is null or empty.
        /// </summary>
        public static string Truncate(this string str, int length)
        {
            if (string.IsNullOrEmpty(str))
            {
                return str;
            }
            // length must be between 0 and str.Length, or Substring throws.
            return str.Substring(0, length);
        }

        public static string TrimStart(this string str, int length)
        {
            if (string.IsNullOrEmpty(str))
            {
                return str;
            }
            // Drops the first length characters; "abcd" with 1 gives "bcd". length above
            // str.Length throws.
            return str.Substring(length);
        }

        public static string Slice(this string str, int s, int e)
        {
            // e is exclusive: Slice(1, 3) on "abcd" gives "bc". e less than s throws.
            return str.Substring(s, e-s);
        }

        public static bool IsDigitMulti(this string str)
        {
            // IsMatch succeeds on any digit run anywhere, so "ab12" is true; it does not require
            // the whole string to be digits.
            return ReDigitMulti.IsMatch(str);
        }

        public static string[] SplitNewline(this string s)
        {
            // "\r\n" is listed first so a CRLF splits once instead of leaving an empty piece
            // between CR and LF. StringSplitOptions.None keeps blank lines: "a\r\n\r\nb" gives
            // ["a", "", "b"].
            return s.Split(new[] { "\r\n", "\r", "\n" }, StringSplitOptions.None);
        }

        public static string Join(this IEnumerable<string> s, string delimiter = ", ")
        {
            return string.Join(delimiter, s);
        }

        public static IEnumerable<string> ToStringArray(this GroupCollection collection)
        {
            // Skip(1) drops group 0, which is the whole match, so only the capture groups remain;
            // for example (a)(b) on "ab" yields ["a", "b"].
            return collection.Cast<Group>().Select(g => g.Value).Skip(1);
        }

        /// <summary>
        /// char -> int
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public static int ToInt(this char c)
        {
            // Returns the UTF-16 code unit, so 'A' gives 65. Each half of a surrogate pair
            // converts separately.
            return c;
        }
        
        /// <summary>
        /// int -> char
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        public static char ToChar(this int i)
        {
            // In an unchecked context the cast keeps only the low 16 bits, so 65601 becomes 'A'.
            return (char)i;
        }
    }
}
