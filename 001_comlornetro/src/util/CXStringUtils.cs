using System;
using System.Globalization;
using System.Text;

namespace com.lornetro.util
{
	/**
	 * Contient des méthodes diverses liées aux type String.<br/>
	 * Cette méthodes ne dépende d'aucune autre méthode du noyau X3 pour être<br/>
	 * utilisable partout.<br/>
	 */
	public class CXStringUtils
	{
		public const string EMPTY = "";
		private const string TRIMABLE_CHARS = " \t\n\r";
		private const string TRIMABLE_CONTROL = "\t\n\r";
		private const string WORD_SPARATOR_CHARS = " \t\n\r./§?,;:!%¨^$£¤*µ=+&\"#'{([-|`\\^@)]=}+°";
		public const string UNICODE_PREFIX = "\\u";
		public const string VAL_FALSE = "false";
		public const string VAL_KO = "ko";
		public const string VAL_NO = "no";
		public const string VAL_OFF = "off";
		public const string VAL_OK = "ok";
		public const string VAL_ON = "on";
		public const string VAL_TRUE = "true";
		public const string VAL_YES = "yes";

		//---------------------------------------------------------------------------
		//                         STATIC METHODS
		//---------------------------------------------------------------------------

		/**
		 * Efface les espaces, tabulations et retours à la ligne au début et à la fin de la chaine.
		 */
		public static string strFullTrim(string aStr)
		{
			return strFullTrim(aStr, CXStringUtils.TRIMABLE_CHARS);
		}

		/** Comme strFullTrim, mais conserve les espaces en début de chaine */
		public static string strFullTrimKeepingFrefixSpaces(string aStr)
		{
			// Only tabs and line breaks are removed at the start, so leading spaces stay; spaces
			// are removed at the end as well.
			return strFullTrim(aStr, CXStringUtils.TRIMABLE_CONTROL, CXStringUtils.TRIMABLE_CHARS);
		}

		/**
		 * Effectue le remplacement par recherche dans la chaine 'aWhat', par<br/>
		 * une autre chaine 'aBy'.<br/>
		 */
		public static string strReplaceAll(string aStr, string aWhat, string aBy)
		{
			if (aStr != null && aStr.Length > 0)
			{
				if (aWhat != null && aWhat.Length > 0 && aBy != null)
				{
					StringBuilder	lBuf	= new StringBuilder(aStr);
					int				lWhatLen	= aWhat.Length;
					// Matches are replaced from the last one backwards, so each edit only changes
					// text to the right of the next match and positions found in the unchanged
					// aStr stay valid in lBuf.
					int				lPos	= aStr.LastIndexOf(aWhat, StringComparison.Ordinal);
					int				lEndPos = aStr.Length;

					while ((lPos != -1) && (lPos <= lEndPos))
					{
						lBuf.Remove(lPos, lWhatLen).Insert(lPos, aBy);
						// lEndPos stops a found match from overlapping the one just replaced; with
						// "aaa" and "aa" only the match at index 1 is replaced.
						lEndPos	= lPos - lWhatLen;
						// Searching from lPos - 1 lets a match start just before the previous one,
						// which is why lEndPos is checked again before replacing.
						lPos	= (lEndPos < 0) ? -1 : aStr.LastIndexOf(aWhat, lPos - 1, StringComparison.Ordinal);
					}

					return lBuf.ToString();
				}
			}

			return aStr;
		}

		/**
		 * Fabrique une nouvelle la chaine de caractères constituée de aChar à raison de<br/>
		 * aLen fois.
		 */
		public static string strFromChar(char aChar, int aLen)
		{
			if (aLen < 1)
			{
				return EMPTY;
			}
			else if (aLen == 1)
			{
				return aChar.ToString();
			}
			else
			{
				char[] lCharArray = new char[aLen];
				for (int i = 0; i < aLen; i++)
				{
					lCharArray[i] = aChar;
				}
				return new string(lCharArray);
			}
		}

		/**
		 * Supprime les caractères dont la valeur est inférieure à celle de <code>aCharLimit</code>
		 */
		public static string strKeepCharGreaterThan(string aStr, char aCharLimit)
		{
			int lLen = (aStr == null) ? 0 : aStr.Length;

			if (lLen < 1)
			{
				return aStr;
			}

			StringBuilder lNewStb = new StringBuilder(lLen);

			for (int i = 0; i < lLen; i++)
			{
				char lCh = aStr[i];
				// Characters equal to the limit are kept too.
				if (lCh >= aCharLimit)
				{
					lNewStb.Append(lCh);
				}
			}

			return lNewStb.ToString();
		}

		/**
		 * Teste si aStr est numérique.<br/>
		 */
		public static bool isNumeric(string aStr)
		{
			if (aStr != null)
			{
				int lLen = aStr.Length;
				for (int i = 0; i < lLen; i++)
				{
					if (!char.IsDigit(aStr[i]))
					{
						return false;
					}
				}
				// An empty string counts as numeric. char.IsDigit also accepts Unicode digits
				// outside 0-9.
				return true;
			}
			else
			{
				return false;
			}
		}

		/**
		 * Compte le nb d'occurrence du caractère aChar dans la chaine.<br/>
		 */
		public static int countChar(string aString, char aChar)
		{
			int lRes = 0;

			if (aString != null)
			{
				int lLen = aString.Length;

				for (int i = 0; i < lLen; i++)
				{
					if (aString[i] == aChar)
					{
						lRes++;
					}
				}
			}
			else
			{
				// Returns -1 for null so callers can tell it apart from a string with no
				// occurrence.
				return -1;
			}
			return lRes;
		}

		/**
		 * Complète des caractères '0' à gauche la valeur aValue, jusqu'à la longueur<br/>
		 * indiquée.<br/>
		 * Si la chaine d'origine est de taille supérieure à celle indiquée par aLen, elle est tronquée<br/>
		 * sur sa gauche.<br/>
		 */
		public static string strAdjustRight(long aValue, int aLen)
		{
			return strAdjustRight(aValue.ToString(CultureInfo.InvariantCulture), aLen, '0');
		}

		/**
		 * Rend le boolean sous la forme 'ok' / 'ko'
		 */
		public static string boolToOkKo(bool aBool)
		{
			return aBool ? VAL_OK: VAL_KO;
		}

		/**
		 * Rend le boolean sous la forme 'on' / 'off'
		 */
		public static string boolToOnOff(bool aBool)
		{
			return aBool ? VAL_ON: VAL_OFF;
		}

		/**
		 * Rend le boolean sous la forme 'true' / 'false'
		 */
		public static string boolToTrueFalse(bool aBool)
		{
			return aBool ? VAL_TRUE: VAL_FALSE;
		}

		/**
		 * Rend le boolean sous la forme 'yes' / 'no'
		 */
		public static string boolToYesNo(bool aBool)
		{
			return aBool ? VAL_YES: VAL_NO;
		}

		/**
		 * Convertit la chaine en entier, rend aDefValue si la conversion échoue.
		 */
		public static int strToInt(string aStr, int aDefValue)
		{
			try
			{
				// Java's parseInt throws for null, empty text, a sign alone or a value out of the
				// int range, and each case falls back to aDefValue.
				return java.lang.Integer.parseInt(aStr);
			}
			catch (Exception)
			{
				return aDefValue;
			}
		}

		/** 
		 * Converti une chaine sous la forme yes, on, ok, true vers un état booléen 'true' ou autre vers 'false'
		 */
		public static bool strToBoolean(string aStr)
		{
			// The match is exact and case-sensitive, so "Yes" or " true" give false.
			return (aStr != null && (aStr == VAL_YES || aStr == VAL_ON || aStr == VAL_OK || aStr == VAL_TRUE));
		}

		/** Récupère la partie de chaine à droite du DERNIER délimiteur. */
		public static string strRightBack(string aStr, string aDelim)
		{
			string lRes = EMPTY;

			if (aStr != null && aDelim != null)
			{
				int lPos = aStr.LastIndexOf(aDelim, StringComparison.Ordinal);
				// A delimiter at the last index gives an empty result. For a delimiter of several
				// characters, only the last index is checked, so a delimiter ending the string
				// still leaves an empty substring.
				if (lPos != -1 && lPos != (aStr.Length - 1))
				{
					lRes = aStr.Substring(lPos + aDelim.Length);
				}
			}
			return lRes;
		}

		/** Récupère la partie de chaine à gauche du DERNIER délimiteur. */
		public static string strLeftBack(string aStr, string aDelim)
		{
			string lRes = EMPTY;

			if (aStr != null && aDelim != null)
			{
				int lPos = aStr.LastIndexOf(aDelim, StringComparison.Ordinal);
				// A delimiter at index 0 gives an empty result, the same as when no delimiter is
				// found.
				if (lPos != -1 && lPos != 0)
				{
					lRes = aStr.Substring(0, lPos);
				}
			}
			return lRes;
		}

		/**
		 * Complète des caractères aLeadingChar à gauche la chaine de caractères aValue, jusqu'à la longueur<br/>
		 * indiquée.<br/>
		 * Si la chaine d'origine est de taille supérieure à celle indiquée par aLen, elle est tronquée<br/>
		 * sur sa gauche.<br/>
		 */
		public static string strAdjustRight(string aValue, int aLen, char aLeadingChar)
		{
			// aValue must not be null. A negative aLen makes lDiff positive, and Substring then
			// throws.
			int lDiff = aValue.Length - aLen;

			if (lDiff < 0)
			{
				return strFromChar(aLeadingChar, -lDiff) + aValue;
			}
			else if (lDiff > 0)
			{
				// Keeps the rightmost aLen characters; "12345" with aLen 3 gives "345".
				return aValue.Substring(aValue.Length - aLen);
			}
			else
			{
				return aValue;
			}
		}

		/**
		 * Complète des caractéres aLeadingChar sur la droite de la chaine
		 * si la chaine est trop longue elle est tronquée sur la gauche
		 */
		public static string strAdjustLeft(string aValue, int aLen, char aLeadingChar)
		{
			int lDiff = aValue.Length - aLen;

			if (lDiff < 0)
			{
				return aValue + strFromChar(aLeadingChar, -lDiff);
			}
			else if (lDiff > 0)
			{
				// Unlike the padding, truncation also keeps the rightmost characters, so "12345"
				// with aLen 3 gives "345".
				return aValue.Substring(aValue.Length - aLen);
			}
			else
			{
				return aValue;
			}
		}

		/** Retourne la partie de gauche jusqu'au délimiteur (sans compter le délimiteur) */
		public static string strLeft(string aStr, string aDelim)
		{
			string lRes = EMPTY;

			if (aStr != null && aDelim != null)
			{
				int lPos = aStr.IndexOf(aDelim, StringComparison.Ordinal);
				if (lPos != -1 && lPos != 0)
				{
					lRes = aStr.Substring(0, lPos);
				}
			}
			return lRes;
		}

		/** Retourne la partie de droite sans le délimiteur  */
		public static string strRight(string aStr, string aDelim)
		{
			string lRes = EMPTY;

			if (aStr != null && aDelim != null)
			{
				int lPos = aStr.IndexOf(aDelim, StringComparison.Ordinal);
				if (lPos != -1 && lPos != (aStr.Length - 1))
				{
					lRes = aStr.Substring(lPos + aDelim.Length);
				}
			}
			return lRes;
		}

		/** Retourne la partie de droite après le dernier délimiteur (sans compter le délimiteur) */
		public static string strRightBack(string aStr, char aDelim)
		{
			return strRightBack(aStr, aDelim.ToString());
		}

		/** Retourne la partie de gauche jusqu'au dernier délimiteur (sans compter le délimiteur) */
		public static string strLeftBack(string aStr, char aDelim)
		{
			return strLeftBack(aStr, aDelim.ToString());
		}

		public static string getExceptionStack(Exception e)
		{
			java.io.StringWriter sw = new java.io.StringWriter();
			// Writes the trace in Java format through IKVM, including any causes that IKVM
			// records.
			java.lang.Throwable.instancehelper_printStackTrace(e, new java.io.PrintWriter(sw));
			return sw.toString();
		}

		public static bool isTrimable(string aValue, int aOffset, int aOffsetEnd)
		{
			if (aValue == null)
			{
				return false;
			}
			// The range is not checked against the string length, so an out-of-range offset
			// throws. An empty range returns true.
			for (int i = aOffset; i < aOffsetEnd; i++)
			{
				if (!isTrimableChar(aValue[i]))
				{
					return false;
				}
			}
			return true;
		}

		public static bool isTrimableChar(char aChar)
		{
			return (CXStringUtils.TRIMABLE_CHARS.IndexOf(aChar) != -1);
		}

		/**
		 * Efface les espaces de début et de fin de chaine mais teste aussi contre la chaine aBadChars
		 * <ul>
		 * <li>Si (aStr != null)
		 *		<ul>
		 *		<li>Si (aBadChars != null)
		 *			<ul>
		 *			<li>aStr est redéfinit sans les caractères de aBadChars au début.</li>
		 *			<li>aStr est redéfinit sans les caractères de aBadChars à la fin.</li>
		 *			</ul>
		 *		<li>sinon aStr est redéfinit sans les espaces par defaut au début et à la fin.
		 *		</ul>
		 * <li>sinon aStr est rendu inchangé.
		 * </ul>
		 */
		
		public static string strFullTrim(string aStr, string aBadChars)
		{
			if (aBadChars == null)
			{
				aBadChars = CXStringUtils.TRIMABLE_CHARS;
			}
			return strFullTrim(aStr, aBadChars, aBadChars);
		}

		public static string strFullTrim(string aStr, string aBadCharsPrefix, string aBadCharsSuffix)
		{
			if(aStr!=null&&aStr.Length!=0){
				if (aBadCharsPrefix != null)
				{
					int lLen = aStr.Length;
					int i;
					// Counts the leading characters found in aBadCharsPrefix; if every character
					// is one of them, i equals lLen and the result is empty.
					for (i = 0; i < lLen && aBadCharsPrefix.IndexOf(aStr[i]) != -1; i++);
			
					if (i > 0)
					{
						aStr = aStr.Substring(i, lLen - i);
					}
				}
			
				// The prefix pass may already have emptied the string, and the suffix loop needs
				// at least one character.
				if (aBadCharsSuffix != null&&aStr.Length!=0)
				{
					int lLen = aStr.Length;
					int j;
					for (j = lLen-1; j >= 0 && aBadCharsSuffix.IndexOf(aStr[j]) != -1; j--);
			
					if (j < lLen-1)
					{
						aStr = aStr.Substring(0, j + 1);
					}
				}
			}
			return aStr;
		}

		/**
		 * Teste si le caractère donné est un séparateur de mot (caractère ne pouvant pas apparaitre dans un nom de champ par exemple) 
		 */
		public static bool isWordSeparatorChar(char aChar)
		{
			return (CXStringUtils.WORD_SPARATOR_CHARS.IndexOf(aChar) != -1);
		}


		public static string stringListToString(java.util.List aStringList)
		{
			return stringListToString(aStringList, ",");
		}

		public static string stringListToString(java.util.List aStringList, string aSeparator)
		{
			if (aStringList == null || aStringList.size() == 0)
			{
				return EMPTY;
			}
			
			StringBuilder lStb = new StringBuilder(256);
			int i=0;
			for (java.util.Iterator lIte = aStringList.iterator(); lIte.hasNext(); ) {
				// Each element is cast to string, so a list holding other types throws
				// InvalidCastException. Null elements are written as "null".
				string lStr = (string)lIte.next();
				if (i > 0)
				{
					lStb.Append(aSeparator);
				}
				lStb.Append(lStr ?? "null");
				i++;
			}
			return lStb.ToString();
		}

		public CXStringUtils()
		{
		}

		public static java.lang.StringBuilder appendInSB(java.lang.StringBuilder aSB, string aFormat, params object[] aArgs)
		{
			// Uses Java's format syntax and the default locale of the Java runtime.
			return aSB.append(java.lang.String.format(aFormat, aArgs));
		}

		public static bool isTrimable(string aValue)
		{
			// An empty string counts as trimable.
			return (aValue != null && isTrimable(aValue, 0, aValue.Length));
		}

		public static bool strIsInt(string aStr)
		{
			try
			{
				java.lang.Integer.parseInt(aStr);
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}
		
		public static bool strIsLong(string aStr)
		{
			try
			{
				java.lang.Long.parseLong(aStr);
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}
		
		public static bool strIsShort(string aStr)
		{
			try
			{
				java.lang.Short.parseShort(aStr);
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}
		
		public static string strKeapOnlyAlpha(string aStr)
		{
			// Keeps every character from 'A' upward, so lowercase letters and many non-letters are
			// kept as well, while digits and spaces are removed.
			return strKeepCharGreaterThan(aStr, 'A');
		}
		
		public static string strLeft(string aStr, char aDelim)
		{
			return strLeft(aStr, aDelim.ToString());
		}
		
		public static string strRight(string aStr, char aDelim)
		{
			return strRight(aStr, aDelim.ToString());
		}
		
		public static double strToDouble(string aStr, double aDefValue)
		{
			try
			{
				// Java's parseDouble trims surrounding whitespace and accepts forms such as "NaN"
				// and "1e3".
				return java.lang.Double.parseDouble(aStr);
			}
			catch (Exception)
			{
				return aDefValue;
			}
		}
		
		public static string strtoHexadecimal(string aStr){
			string lHex = "";
			for(int i=0; i<aStr.Length;i++)  
			{
				// Each character becomes its two UTF-16 bytes in lowercase hex, low byte first;
				// "A" gives "4100". aStr must not be null.
				lHex+= (aStr[i] & 0xFF).ToString("x2", CultureInfo.InvariantCulture)+(aStr[i] >> 8).ToString("x2", CultureInfo.InvariantCulture);  
			}
			return lHex;
		}

		public static java.util.List strToList(string aSourceStr, string separateurChar){
			java.util.List lList = new java.util.ArrayList();
			if(aSourceStr!=null){
			// The separator is passed to Java's String.split, so it is read as a regular
			// expression and trailing empty pieces are dropped.
			string[] lStrArray = java.lang.String.instancehelper_split(aSourceStr, separateurChar);
			foreach (string aStr in lStrArray)
			{
				lList.add(aStr);
			}
			
			}
			return lList;
		}
		
		public static long strToLong(string aStr, long aDefValue)
		{
			try
			{
				return java.lang.Long.parseLong(aStr);
			}
			catch (Exception)
			{
				return aDefValue;
			}
		}
		
		public static short strToShort(string aStr, short aDefValue)
		{
			try
			{
				return java.lang.Short.parseShort(aStr);
			}
			catch (Exception)
			{
				return aDefValue;
			}
		}
		
		public static string toFirstCharUpperCase(string aText)
		{
			if (aText == null)
			{
				return null;
			}
			
			int l = aText.Length;
			if (l == 0)
			{
				return aText;
			}
			

			char[] lCharArray = aText.ToCharArray();
			bool isWS = false;
			bool isUpper = false;
			for (int i = 0; i < l; i++) 
			{
				char c = lCharArray[i];
				isWS = isWordSeparatorChar(c);
				if(isWS)
				{
					// Reaching a separator resets the flag so the next non-separator starts a new
					// word.
					if(isUpper)
					{
						isUpper = !isUpper;
					}
				}
				else
				{
					if (!isUpper)
					{
						lCharArray[i] = char.ToUpperInvariant(c);
						isUpper = true;
					}
				}
			}
			return new string(lCharArray);
		}

		public static bool isNullOrEmpty(string str){
			if(str == null || str.Length == 0)
				return true;
			return false;
		}

		public static string notEmpty(string str, bool trim){
			if (str == null) {
				return "";
			}
			if (trim) {
				// string.Trim removes every Unicode whitespace character, not just the four in
				// TRIMABLE_CHARS.
				str = str.Trim();
			}
			return str;
		}
	}
}
