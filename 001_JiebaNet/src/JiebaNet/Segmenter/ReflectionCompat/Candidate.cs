/*
 * Pairs a key of any type with a double frequency. Both can be changed after construction.
 * ToString renders them as text of the form "Candidate [Key=..., Freq=...]".
 */
#pragma warning disable 1591

using System.Text;
using System;

namespace JiebaNet.Segmenter.ReflectionCompat
{
	internal class Candidate<TKey>
	{
		private TKey key;

		private double freq;

		[NonSerialized]
		private string cachedText;

		public TKey Key
		{
			get
			{
				return key;
			}
			set
			{
				key = value;
			}
		}

		public double Freq
		{
			get
			{
				return freq;
			}
			set
			{
				freq = value;
			}
		}

		public Candidate(TKey key, double freq)
		{
			Key = key;
			Freq = freq;
		}

		public override string ToString()
		{
			// A null Key leaves nothing after "Key=", because appending a null string adds no
			// characters. Freq is formatted with the current culture's number format.
			return new StringBuilder().Append("Candidate [Key=").Append(Key == null ? null : Key.ToString()).Append(", Freq=").Append(Freq.ToString())
				.Append("]")
				.ToString();
		}
	}
}
