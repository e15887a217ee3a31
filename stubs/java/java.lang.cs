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
			return String.toJavaString(aObj);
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

		/**
		 * Java's String.format: %[flags][width][.precision]conversion for s, b, c, d, x, X, e, f, n
		 * and %, with the flags -, 0, + and , ; e and f round half up the value's shortest decimal form.
		 */
		public static string format(string aFormat, params object[] aArgs)
		{
			int lArg = 0;
			return Regex.Replace(aFormat, @"%([-0+,]*)(\d*)(?:\.(\d+))?(.)", lMatch =>
			{
				string lFlags = lMatch.Groups[1].Value;
				int lWidth = lMatch.Groups[2].Length > 0 ? int.Parse(lMatch.Groups[2].Value, CultureInfo.InvariantCulture) : 0;
				int lPrec = lMatch.Groups[3].Success ? int.Parse(lMatch.Groups[3].Value, CultureInfo.InvariantCulture) : -1;
				char lConv = lMatch.Groups[4].Value[0];
				if (lConv == 'n')
				{
					return "\n";
				}
				object lValue = lConv == '%' ? "%" : aArgs[lArg++];
				string lSign = "";
				string lText;
				switch (lConv)
				{
					case '%':
					case 's':
						lText = toJavaString(lValue);
						break;
					case 'b':
						lText = lValue == null ? "false" : lValue is bool lBool ? toJavaString(lBool) : "true";
						break;
					case 'c':
						lText = lValue is char ? lValue.ToString() : char.ConvertFromUtf32(global::System.Convert.ToInt32(lValue, CultureInfo.InvariantCulture));
						break;
					case 'x':
					case 'X':
						// The digits of the value's own type, so that a negative int gives 8 of them.
						lText = ((global::System.IFormattable)lValue).ToString(lConv.ToString(), CultureInfo.InvariantCulture);
						break;
					case 'd':
					case 'e':
					case 'f':
						global::System.IFormattable lNumber;
						if (lConv == 'd')
						{
							long lLong = global::System.Convert.ToInt64(lValue, CultureInfo.InvariantCulture);
							lSign = lLong < 0 ? "-" : "";
							lNumber = global::System.Math.Abs((decimal)lLong);
						}
						else
						{
							double lDouble = global::System.Convert.ToDouble(lValue, CultureInfo.InvariantCulture);
							lSign = lDouble < 0 ? "-" : "";
							lNumber = global::System.Math.Abs(lDouble) < 1e28 ? global::System.Math.Abs(decimal.Parse(global::System.Convert.ToString(lValue, CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture)) : (global::System.IFormattable)global::System.Math.Abs(lDouble);
						}
						int lDecimals = lConv == 'd' ? 0 : lPrec < 0 ? 6 : lPrec;
						string lFraction = lDecimals > 0 ? "." + new string('0', lDecimals) : "";
						lText = lNumber.ToString(lConv == 'e' ? "0" + lFraction + "e+00" : (lFlags.Contains(",") ? "#,0" : "0") + lFraction, CultureInfo.InvariantCulture);
						lSign = lSign.Length == 0 && lFlags.Contains("+") ? "+" : lSign;
						break;
					default:
						throw new global::System.FormatException("Unknown format conversion: %" + lConv);
				}
				if (lPrec >= 0 && (lConv == 's' || lConv == 'b') && lText.Length > lPrec)
				{
					lText = lText.Substring(0, lPrec);
				}
				if (lFlags.Contains("0") && lWidth > lSign.Length)
				{
					lText = lText.PadLeft(lWidth - lSign.Length, '0');
				}
				lText = lSign + lText;
				return lFlags.Contains("-") ? lText.PadRight(lWidth) : lText.PadLeft(lWidth);
			});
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
