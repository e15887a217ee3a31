/*
 * Fixes the expected results of CXStringUtils helpers through literal inputs and outputs, plus one
 * check that CConfigTesterFile keeps its arguments. Each assert states a rule: which end is kept
 * on truncation, when a parse falls back on the default, or what a format string produces.
 */
using System;
using com.lornetro.testers.util.file;
using com.lornetro.util;
using Xunit;

namespace com.lornetro.tests
{
	/** Jobs of CXStringUtils and of the tester configuration. */
	public class StringUtilsTests
	{
		[Fact]
		public void TrimsReplaceAndPadding()
		{
			Assert.Equal("a b", CXStringUtils.strFullTrim(" \t a b\r\n"));
			// The tab goes but the two spaces after it stay; the trailing space and newline are
			// trimmed.
			Assert.Equal("  a", CXStringUtils.strFullTrimKeepingFrefixSpaces("\t  a \n"));
			Assert.Equal("", CXStringUtils.strFullTrim(" \t"));
			Assert.Equal("xbxb", CXStringUtils.strReplaceAll("abab", "a", "x"));
			// Replacement runs left to right without overlap: "aaa" gives "x" for the first two
			// a's, then the last "a" stays.
			Assert.Equal("ax", CXStringUtils.strReplaceAll("aaa", "aa", "x"));
			Assert.Equal("00042", CXStringUtils.strAdjustRight(42, 5));
			// Both adjust helpers keep the rightmost characters when the text is too long, giving
			// "345".
			Assert.Equal("345", CXStringUtils.strAdjustRight("12345", 3, ' '));
			Assert.Equal("ab--", CXStringUtils.strAdjustLeft("ab", 4, '-'));
			Assert.Equal("345", CXStringUtils.strAdjustLeft("12345", 3, '-'));
			Assert.Equal("", CXStringUtils.strFromChar('x', 0));
			Assert.Equal("BCa", CXStringUtils.strKeapOnlyAlpha("1 BC a"));
			Assert.Equal(2, CXStringUtils.countChar("a.b.c", '.'));
			// A null string gives -1, not 0.
			Assert.Equal(-1, CXStringUtils.countChar(null, '.'));
			Assert.True(CXStringUtils.isNumeric("0123"));
			Assert.False(CXStringUtils.isNumeric("1a"));
		}

		[Fact]
		public void LeftAndRightByDelimiter()
		{
			Assert.Equal("a", CXStringUtils.strLeft("a.b.c", '.'));
			Assert.Equal("b.c", CXStringUtils.strRight("a.b.c", "."));
			Assert.Equal("a.b", CXStringUtils.strLeftBack("a.b.c", '.'));
			Assert.Equal("c", CXStringUtils.strRightBack("a.b.c", "."));
			Assert.Equal("", CXStringUtils.strLeft(".b", "."));
			Assert.Equal("", CXStringUtils.strRightBack("a.", '.'));
			Assert.Equal("", CXStringUtils.strRight("abc", "."));
		}

		[Fact]
		public void ParseWithDefaultsAndBooleanWords()
		{
			Assert.Equal(12, CXStringUtils.strToInt("12", 7));
			Assert.Equal(7, CXStringUtils.strToInt("12a", 7));
			Assert.Equal(7, CXStringUtils.strToInt(null, 7));
			// 3000000000 is above the int maximum of 2147483647, so the default 7 comes back,
			// while strToLong accepts the same text.
			Assert.Equal(7, CXStringUtils.strToInt("3000000000", 7));
			Assert.Equal(3000000000L, CXStringUtils.strToLong("3000000000", 1));
			// A leading space makes strToLong fall back on the default, yet strToDouble accepts "
			// 1e3 " and rejects the comma in "1,5".
			Assert.Equal(1L, CXStringUtils.strToLong(" 3", 1));
			Assert.Equal((short)5, CXStringUtils.strToShort("40000", 5));
			Assert.Equal(-3, CXStringUtils.strToShort("-3", 5));
			Assert.Equal(1000.0, CXStringUtils.strToDouble(" 1e3 ", 2.0));
			Assert.Equal(2.0, CXStringUtils.strToDouble("1,5", 2.0));
			Assert.True(CXStringUtils.strIsInt("+5"));
			Assert.False(CXStringUtils.strIsLong(""));
			Assert.False(CXStringUtils.strIsShort("-"));
			Assert.True(CXStringUtils.strToBoolean("on"));
			Assert.False(CXStringUtils.strToBoolean("Yes"));
			Assert.Equal("ko", CXStringUtils.boolToOkKo(false));
			Assert.Equal("yes", CXStringUtils.boolToYesNo(true));
		}

		[Fact]
		public void WordsListsBuilderStackAndHex()
		{
			Assert.Equal("Hello World.Foo", CXStringUtils.toFirstCharUpperCase("hello world.foo"));
			// Split on the regex "\|", the list joins to "a;b", so no empty items appear.
			java.util.List lList = CXStringUtils.strToList("a|b||", "\\|");
			Assert.Equal("a;b", CXStringUtils.stringListToString(lList, ";"));
			Assert.Equal("", CXStringUtils.stringListToString(CXStringUtils.strToList(null, ",")));
			Assert.Equal("x=1 ok=true", CXStringUtils.appendInSB(new java.lang.StringBuilder().append("x="), "%d ok=%b", 1, true).toString());
			// Java-style format: "%+,d" gives "+1,234", "%x" of -1 gives "ffffffff", and the test
			// expects "%.2f" of 1.005 to give "1.01".
			Assert.Equal("00042|1.50|ff|z|a   |+1,234|1.01|-1.23e+04|ffffffff", CXStringUtils.appendInSB(new java.lang.StringBuilder(), "%05d|%.2f|%x|%c|%-4s|%+,d|%.2f|%.2e|%x", 42, 1.5, 255, 'z', "a", 1234, 1.005, -12345.0, -1).toString());
			string lStack = CXStringUtils.getExceptionStack(new InvalidOperationException("boom"));
			Assert.StartsWith("System.InvalidOperationException: boom", lStack);
			// Each char comes out as its two UTF-16 bytes, low byte first: 'A' gives "4100" and
			// '€' (U+20AC) gives "ac20".
			Assert.Equal("410062006300", CXStringUtils.strtoHexadecimal("Abc"));
			Assert.Equal("0a00e900ac20", CXStringUtils.strtoHexadecimal("\né€"));
		}

		[Fact]
		public void ConfigTesterFileKeepsArguments()
		{
			var lConfig = new CConfigTesterFile(new[] { "-dir", "/tmp" });
			Assert.Equal(new[] { "-dir", "/tmp" }, lConfig.getArgs());
		}
	}
}
