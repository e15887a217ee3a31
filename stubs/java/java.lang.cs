// Stand-in for the part of the Java runtime's java.lang package that com.lornetro.util calls,
// written on System and System.Text with Java's behaviour where the callers rely on it.
using System.Globalization;
using System.Text.RegularExpressions;

namespace java.lang
{
	/** Base class of the converted Java classes. */
	public class Object
	{
		public static string instancehelper_toString(object aObj)
		{
			return aObj.ToString();
		}
	}

	/** A character sequence, here always a string. */
	public sealed class CharSequence
	{
		private readonly string pValue;

		private CharSequence(string aValue)
		{
			pValue = aValue;
		}

		public static implicit operator CharSequence(string aValue)
		{
			return aValue == null ? null : new CharSequence(aValue);
		}

		public override string ToString()
		{
			return pValue;
		}
	}

	/** Java's String methods, called on .NET strings. */
	public static class String
	{
		public static bool instancehelper_isEmpty(string aStr) => aStr.Length == 0;

		public static int instancehelper_length(string aStr) => aStr.Length;

		public static char instancehelper_charAt(string aStr, int aIndex) => aStr[aIndex];

		public static string instancehelper_substring(string aStr, int aBegin) => aStr.Substring(aBegin);

		public static string instancehelper_substring(string aStr, int aBegin, int aEnd) => aStr.Substring(aBegin, aEnd - aBegin);

		public static bool instancehelper_contains(string aStr, CharSequence aSeq) => aStr.Contains(aSeq.ToString());

		public static bool instancehelper_equals(string aStr, object aOther) => aStr.Equals(aOther);

		public static bool instancehelper_endsWith(string aStr, string aSuffix) => aStr.EndsWith(aSuffix, global::System.StringComparison.Ordinal);

		public static int instancehelper_lastIndexOf(string aStr, string aWhat) => aStr.LastIndexOf(aWhat, global::System.StringComparison.Ordinal);

		public static string instancehelper_toLowerCase(string aStr) => aStr.ToLowerInvariant();

		/** Removes the characters up to the space (code 32) at both ends, as Java does. */
		public static string instancehelper_trim(string aStr)
		{
			int lStart = 0;
			int lEnd = aStr.Length;
			while (lStart < lEnd && aStr[lStart] <= ' ')
			{
				lStart++;
			}
			while (lEnd > lStart && aStr[lEnd - 1] <= ' ')
			{
				lEnd--;
			}
			return aStr.Substring(lStart, lEnd - lStart);
		}

		/** Splits around the matches of a regular expression; trailing empty pieces are dropped. */
		public static string[] instancehelper_split(string aStr, string aRegex)
		{
			var lPieces = new global::System.Collections.Generic.List<string>();
			int lPos = 0;
			foreach (Match lMatch in Regex.Matches(aStr, aRegex))
			{
				// A match of no width at the start gives no leading empty piece.
				if (lMatch.Length == 0 && lMatch.Index == 0)
				{
					continue;
				}
				lPieces.Add(aStr.Substring(lPos, lMatch.Index - lPos));
				lPos = lMatch.Index + lMatch.Length;
			}
			lPieces.Add(aStr.Substring(lPos));
			int lCount = lPieces.Count;
			while (lCount > 0 && lPieces[lCount - 1].Length == 0)
			{
				lCount--;
			}
			// A string with no match gives itself, even when empty.
			return lCount == 0 && lPieces.Count == 1 ? new[] { aStr } : lPieces.GetRange(0, lCount).ToArray();
		}

		/** Replaces the matches of a regular expression; in the replacement "\x" is x and "$n" a group. */
		public static string instancehelper_replaceAll(string aStr, string aRegex, string aReplacement)
		{
			var lNet = new global::System.Text.StringBuilder();
			for (int i = 0; i < aReplacement.Length; i++)
			{
				char lCh = aReplacement[i];
				if (lCh == '\\' && i + 1 < aReplacement.Length)
				{
					lCh = aReplacement[++i];
					lNet.Append(lCh == '$' ? "$$" : lCh.ToString());
				}
				else
				{
					lNet.Append(lCh);
				}
			}
			return Regex.Replace(aStr, aRegex, lNet.ToString());
		}

		/** Java's String.format for %s, %b, %d, %n and %%. */
		public static string format(string aFormat, params object[] aArgs)
		{
			var lRes = new global::System.Text.StringBuilder();
			int lArg = 0;
			for (int i = 0; i < aFormat.Length; i++)
			{
				char lCh = aFormat[i];
				if (lCh != '%' || i + 1 == aFormat.Length)
				{
					lRes.Append(lCh);
					continue;
				}
				char lConv = aFormat[++i];
				switch (lConv)
				{
					case '%':
						lRes.Append('%');
						break;
					case 'n':
						lRes.Append('\n');
						break;
					case 's':
						lRes.Append(toJavaString(aArgs[lArg++]));
						break;
					case 'b':
						object lValue = aArgs[lArg++];
						lRes.Append(lValue == null ? "false" : lValue is bool lBool ? toJavaString(lBool) : "true");
						break;
					case 'd':
						lRes.Append(global::System.Convert.ToInt64(aArgs[lArg++], CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture));
						break;
					default:
						throw new global::System.FormatException("Unknown format conversion: %" + lConv);
				}
			}
			return lRes.ToString();
		}

		internal static string toJavaString(object aValue)
		{
			if (aValue == null)
			{
				return "null";
			}
			if (aValue is bool lBool)
			{
				return lBool ? "true" : "false";
			}
			return global::System.Convert.ToString(aValue, CultureInfo.InvariantCulture);
		}
	}

	public sealed class StringBuilder
	{
		private readonly global::System.Text.StringBuilder pBuf = new global::System.Text.StringBuilder();

		public StringBuilder append(object aValue)
		{
			pBuf.Append(String.toJavaString(aValue));
			return this;
		}

		public StringBuilder append(char aValue)
		{
			pBuf.Append(aValue);
			return this;
		}

		public string toString() => pBuf.ToString();

		public override string ToString() => pBuf.ToString();
	}

	public static class Boolean
	{
		public static bool valueOf(bool aValue) => aValue;
	}

	public static class Character
	{
		public static string toString(char aChar) => aChar.ToString();
	}

	/** Java's number parsing: an optional sign and decimal digits, else NumberFormatException. */
	public static class Integer
	{
		public static int parseInt(string aStr) => (int)Long.parseIntegral(aStr, int.MinValue, int.MaxValue);
	}

	public static class Long
	{
		public static long parseLong(string aStr) => parseIntegral(aStr, long.MinValue, long.MaxValue);

		internal static long parseIntegral(string aStr, long aMin, long aMax)
		{
			if (aStr == null || !Regex.IsMatch(aStr, "^[+-]?[0-9]+\\z"))
			{
				throw new NumberFormatException("For input string: \"" + aStr + "\"");
			}
			if (!long.TryParse(aStr, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out long lValue) || lValue < aMin || lValue > aMax)
			{
				throw new NumberFormatException("For input string: \"" + aStr + "\"");
			}
			return lValue;
		}
	}

	public static class Short
	{
		public static short parseShort(string aStr) => (short)Long.parseIntegral(aStr, short.MinValue, short.MaxValue);
	}

	public static class Double
	{
		/** Surrounding blanks are trimmed; decimal and exponent forms, NaN and Infinity are read. */
		public static double parseDouble(string aStr)
		{
			string lStr = aStr == null ? null : String.instancehelper_trim(aStr);
			if (lStr == null || !Regex.IsMatch(lStr, "^[+-]?(NaN|Infinity|([0-9]+\\.?[0-9]*|\\.[0-9]+)([eE][+-]?[0-9]+)?[fFdD]?)\\z"))
			{
				throw new NumberFormatException("For input string: \"" + aStr + "\"");
			}
			lStr = lStr.TrimEnd('f', 'F', 'd', 'D');
			if (lStr.EndsWith("NaN"))
			{
				return double.NaN;
			}
			if (lStr.EndsWith("Infinity"))
			{
				return lStr[0] == '-' ? double.NegativeInfinity : double.PositiveInfinity;
			}
			return double.Parse(lStr, NumberStyles.Float, CultureInfo.InvariantCulture);
		}
	}

	public static class Thread
	{
		public static void sleep(long aMillis)
		{
			global::System.Threading.Thread.Sleep((int)aMillis);
		}
	}

	/** Java's Throwable, a .NET exception. */
	public class Throwable : global::System.Exception
	{
		public Throwable(string aMessage) : base(aMessage) { }

		public static string instancehelper_getMessage(global::System.Exception aEx) => aEx.Message;

		/** Writes the exception's class, message and stack, then its causes. */
		public static void instancehelper_printStackTrace(global::System.Exception aEx, java.io.PrintWriter aWriter)
		{
			for (var lEx = aEx; lEx != null; lEx = lEx.InnerException)
			{
				aWriter.println((lEx == aEx ? "" : "Caused by: ") + lEx.GetType().FullName + ": " + lEx.Message);
				if (lEx.StackTrace != null)
				{
					aWriter.println(lEx.StackTrace);
				}
			}
		}
	}

	public class Exception : Throwable
	{
		public Exception(string aMessage) : base(aMessage) { }
	}

	public class InterruptedException : Exception
	{
		public InterruptedException(string aMessage) : base(aMessage) { }
	}

	public class NumberFormatException : Exception
	{
		public NumberFormatException(string aMessage) : base(aMessage) { }
	}

	public static class System
	{
		public static readonly PrintStream @out = new PrintStream();

		/** Only "user.dir", the current folder, is known; other keys give null. */
		public static string getProperty(string aKey)
		{
			return aKey == "user.dir" ? global::System.Environment.CurrentDirectory : null;
		}
	}

	/** The standard output stream. */
	public sealed class PrintStream
	{
		public void println(string aLine)
		{
			global::System.Console.Out.WriteLine(aLine);
		}
	}
}
