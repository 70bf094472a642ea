/*
 * Records a word with a start index and an end index, all settable after construction, and prints
 * them in the form "[word, (start, end)]".
 */
#pragma warning disable 1591

using System;

namespace JiebaNet.Segmenter.ReflectionCompat
{
	internal class Token
	{
		private string word;

		private int startIndex;

		private int endIndex;

		[NonSerialized]
		private string cachedText;

		public string Word
		{
			get
			{
				return word;
			}
			set
			{
				word = value;
			}
		}

		public int StartIndex
		{
			get
			{
				return startIndex;
			}
			set
			{
				startIndex = value;
			}
		}

		public int EndIndex
		{
			get
			{
				return endIndex;
			}
			set
			{
				endIndex = value;
			}
		}

		/// <summary>
		/// The indexes are stored exactly as given, with no check that they are ordered or that
		/// they match the word's length.
		/// </summary>
		public Token(string word, int startIndex, int endIndex)
		{
			Word = word;
			StartIndex = startIndex;
			EndIndex = endIndex;
		}

		public override string ToString()
		{
			// A null Word prints as an empty slot: for example, Token(null, 2, 4) gives "[, (2,
			// 4)]".
			return string.Format("[{0}, ({1}, {2})]", Word, StartIndex, EndIndex);
		}
	}
}
