/*
 * Stores one character and a link to its parent node, both fixed once constructed, so a chain can
 * be walked upward through Parent until a null parent ends it.
 */
#pragma warning disable 1591

using System;

namespace JiebaNet.Segmenter.ReflectionCompat
{
	internal class Node
	{
		private char value;

		private Node parent;

		[NonSerialized]
		private string cachedText;

		public char Value
		{
			get
			{
				return value;
			}
			private set
			{
				this.value = value;
			}
		}

		public Node Parent
		{
			get
			{
				return parent;
			}
			private set
			{
				parent = value;
			}
		}

		public Node(char value, Node parent)
		{
			Value = value;
			Parent = parent;
		}
	}
}
