// Stand-in for the part of the Java runtime's java.util and java.nio.charset packages that
// com.lornetro.util calls, written on System.Collections and System.Text.
using System.Collections;

namespace java.util
{
	public interface Iterator
	{
		bool hasNext();

		object next();
	}

	public interface List : IEnumerable
	{
		int size();

		Iterator iterator();

		bool add(object aElement);
	}

	/** A list that foreach can walk. */
	public class ArrayList : List
	{
		protected readonly System.Collections.Generic.List<object> pItems;

		public ArrayList() : this(10) { }

		public ArrayList(int aCapacity)
		{
			pItems = new System.Collections.Generic.List<object>(aCapacity);
		}

		public virtual bool add(object aElement)
		{
			pItems.Add(aElement);
			return true;
		}

		public int size() => pItems.Count;

		public Iterator iterator() => new ListIterator(pItems.GetEnumerator());

		public IEnumerator GetEnumerator() => pItems.GetEnumerator();

		private sealed class ListIterator : Iterator
		{
			private System.Collections.Generic.List<object>.Enumerator pEnum;
			private bool pHasNext;

			internal ListIterator(System.Collections.Generic.List<object>.Enumerator aEnum)
			{
				pEnum = aEnum;
				pHasNext = pEnum.MoveNext();
			}

			public bool hasNext() => pHasNext;

			public object next()
			{
				object lCurrent = pEnum.Current;
				pHasNext = pEnum.MoveNext();
				return lCurrent;
			}
		}
	}

	public static class Arrays
	{
		/** Orders files by their path, as Java's File.compareTo does on Unix. */
		public static void sort(java.io.File[] aFiles)
		{
			System.Array.Sort(aFiles, (a, b) => string.CompareOrdinal(a.getPath(), b.getPath()));
		}
	}
}

namespace java.nio.charset
{
	/** A named character set; an unknown name throws. */
	public sealed class Charset
	{
		static Charset()
		{
			System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);
		}

		private Charset(System.Text.Encoding aEncoding)
		{
			Encoding = aEncoding;
		}

		public System.Text.Encoding Encoding { get; }

		public static Charset forName(string aName)
		{
			return new Charset(System.Text.Encoding.GetEncoding(aName));
		}
	}
}
