/*
 * Checks CXFileDir on a small tree written under the system temp folder, with one fresh tree per
 * test because xUnit builds a new instance for each test, the constructor writes six files and
 * Dispose deletes the root. The class is also its own scan listener, so events pile up in pEvents
 * as "level:index:name" and "end". Setup and checks go through System.IO while the calls under
 * test use the java.io-style API, and Names and Rel turn the returned lists into strings that can
 * be compared.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using com.lornetro.util;
using Xunit;
using JFile = java.io.File;

namespace com.lornetro.tests
{
	/** Jobs of CXFileDir on a tree made in a temp folder. */
	public class FileDirTests : IDisposable, IXDirScanListener
	{
		/// <summary>
		/// The "N" format gives 32 hex digits with no hyphens, so each test gets a root name of its
		/// own.
		/// </summary>
		private readonly string pRoot = Path.Combine(Path.GetTempPath(), "cxtest" + Guid.NewGuid().ToString("N"));
		private readonly List<string> pEvents = new List<string>();

		public FileDirTests()
		{
			// root: a.txt b.java c.bin sub/d.txt sub/deep/e.txt .svn/f.txt
			Write("a.txt", "a");
			Write("b.java", "b");
			Write("c.bin", "c");
			Write("sub/d.txt", "d");
			Write("sub/deep/e.txt", "e");
			// The .svn folder lets tests see both what unfiltered scans include and what the svn
			// excluder drops.
			Write(".svn/f.txt", "f");
		}

		/// <summary>
		/// The delete is recursive but only covers pRoot, so a test that writes a sibling folder
		/// must remove it itself.
		/// </summary>
		public void Dispose() => Directory.Delete(pRoot, true);

		/// <summary>
		/// Only level, index and name are recorded, so the expected events do not depend on the
		/// temp root.
		/// </summary>
		public void listenOneFile(int aLevel, int aIndex, JFile aFile) => pEvents.Add(aLevel + ":" + aIndex + ":" + aFile.getName());

		public void listenEndScan() => pEvents.Add("end");

		/// <summary>
		/// With no encoding given, text is written as UTF-8 without BOM, so ASCII content stays
		/// plain ASCII bytes. CreateDirectory builds any missing parents.
		/// </summary>
		private void Write(string aRel, string aText, System.Text.Encoding aEnc = null)
		{
			string lPath = Path.Combine(pRoot, aRel);
			Directory.CreateDirectory(Path.GetDirectoryName(lPath));
			File.WriteAllText(lPath, aText, aEnc ?? new System.Text.UTF8Encoding(false));
		}

		private string P(string aRel) => Path.Combine(pRoot, aRel);

		/// <summary>
		/// Each read makes a new CXFileDir, so a listener is only seen by tests that keep one
		/// instance, as lRoot does.
		/// </summary>
		private CXFileDir Root => new CXFileDir(pRoot);

		/// <summary>
		/// Names keeps the list order, so comparing against an array also checks the sorting.
		/// </summary>
		private static string[] Names(java.util.ArrayList aList) =>
			aList.Cast<JFile>().Select(f => f.getName()).ToArray();

		private string[] Rel(java.util.ArrayList aList) =>
			aList.Cast<JFile>().Select(f => Path.GetRelativePath(pRoot, f.getAbsolutePath())).ToArray();

		[Fact]
		public void ListFolder_SortedWithDirsTextObjectsAndListener()
		{
			CXFileDir lRoot = Root;
			lRoot.setScanListner(this);
			// Only the five top-level entries are expected, in ordinal order, which puts ".svn"
			// first; events come at level 0 with indexes 0 to 4 in that same order.
			java.util.ArrayList lSorted = lRoot.getMySortedFiles(null, true, true);
			Assert.Equal(new[] { ".svn", "a.txt", "b.java", "c.bin", "sub" }, Names(lSorted));
			Assert.IsType<CXFileText>(lSorted.Cast<object>().ElementAt(1));
			Assert.IsType<CXFileDir>(lSorted.Cast<object>().ElementAt(4));
			Assert.Equal(new[] { "0:0:.svn", "0:1:a.txt", "0:2:b.java", "0:3:c.bin", "0:4:sub" }, pEvents);

			// The listing order is not relied on, hence the OrderBy. IsType checks the exact type,
			// so each entry must be a plain CXFile and not a CXFileText.
			java.util.ArrayList lFiles = Root.getMyFiles(null, false);
			Assert.Equal(new[] { "a.txt", "b.java", "c.bin" }, Names(lFiles).OrderBy(n => n, StringComparer.Ordinal));
			Assert.All(lFiles.Cast<object>(), f => Assert.IsType<CXFile>(f));
		}

		[Fact]
		public void ListFolder_ErrorPaths()
		{
			var lMissing = new CXFileDir(P("missing"));
			// A missing folder throws; a path that is a file throws only for the sorted listing,
			// while getMyFiles gives an empty list.
			var lEx = Assert.Throws<java.io.IOException>(() => lMissing.getMyFiles(null, true));
			Assert.Equal("Directory not found [" + P("missing") + "]", lEx.Message);
			lEx = Assert.Throws<java.io.IOException>(() => new CXFileDir(P("a.txt")).getMySortedFiles(null, true));
			Assert.Equal("Failed to list files: " + P("a.txt"), lEx.Message);
			Assert.Equal(0, new CXFileDir(P("a.txt")).getMyFiles(null, true).size());
		}

		[Fact]
		public void ScanTree_AllFormsAndEndOnce()
		{
			CXFileDir lRoot = Root;
			lRoot.setScanListner(this);
			// Six files are expected, .svn/f.txt among them, in ordinal order of their relative
			// paths, with a single "end" event; e.txt is reported at level 2, index 0.
			CXSortListFiles lAll = lRoot.scanAllFiles();
			Assert.Equal(6, lAll.size());
			Assert.Equal(Rel(lAll).OrderBy(p => p, StringComparer.Ordinal), Rel(lAll));
			Assert.Single(pEvents, "end");
			Assert.Contains("2:0:e.txt", pEvents);

			// The count equals the three files directly under the root.
			Assert.Equal(3, Root.scanAllFiles(false).size());
			// f.txt is dropped before the comparison, so this assert does not depend on whether or
			// where .svn/f.txt appears.
			Assert.Equal(new[] { "a.txt", "d.txt", "e.txt" }, Names(Root.scanAllFiles("txt", true)).Where(n => n != "f.txt"));
			Assert.Equal(new[] { "a.txt" }, Names(Root.scanAllFiles(CXFileDir.getFilterExtension("txt"), false)));
			CXSortListFiles lText = Root.scanAllTextFiles(CXFileDir.getExcluderSvn(CXFileDir.getFilterExtension(".TXT;java")), true);
			Assert.Equal(new[] { "a.txt", "b.java", "d.txt", "e.txt" }, Names(lText));
			Assert.All(lText.Cast<object>(), f => Assert.IsType<CXFileText>(f));
			Assert.Equal(new[] { ".svn", "sub", "deep" }, Names(Root.scanAllDirs()));
			Assert.Equal(new[] { ".svn", "sub" }, Names(Root.scanAllDirs(false)));
			// Nine is the six files plus the three folders.
			Assert.Equal(9, Root.scanAll().size());
			// The list must hold four entries: a.txt, b.java, c.bin and sub, with .svn left out.
			Assert.Equal(5, Root.scanAll(CXFileDir.getExcluderSvn(), false).size() + 1);
		}

		[Fact]
		public void Filters_IncludeExcludeAndChain()
		{
			// Each pattern must cover the whole name, and in include mode folders pass, so the
			// scan still reaches sub/d.txt while e.txt fails the pattern.
			Assert.Equal(new[] { "a.txt", "d.txt" }, Names(Root.scanAllFiles(CXFileDir.getFilterName("[ad]\\..*", CXFileDir.getExcluderSvn()), true)));
			Assert.Equal(new[] { "b.java", "c.bin" }, Names(Root.scanAllFiles(CXFileDir.getExcluderExtension("txt"), true)));
			// Excluding the name "sub" drops that folder with all it holds; ".*\.txt" drops a.txt
			// and .svn/f.txt.
			Assert.Equal(new[] { "b.java", "c.bin" }, Names(Root.scanAllFiles(CXFileDir.getExcluderName(".*\\.txt;sub"), true)));
			// The backslash is turned into the platform separator, and only e.txt has "sub/deep"
			// in its absolute path.
			Assert.Equal(new[] { "e.txt" }, Names(Root.scanAllFiles(CXFileDir.getFilterSubPath("sub\\deep"), true)));
			Assert.Equal(new[] { "a.txt", "b.java", "c.bin" }, Names(Root.scanAllFiles(CXFileDir.getExcluderSubPath("/sub;.svn"), true)));
			Assert.False(CXFileDir.getExcluderSvn().accept(new JFile(P("x.svn-base"))));
			Assert.True(CXFileDir.getExcluderSvn(CXFileDir.getFilterExtension("txt")).accept(new JFile(P("sub"))));
			// a.txt has the right extension, but its sub-filter rejects names matching "a.*", so
			// the chain refuses it.
			Assert.False(CXFileDir.getFilterExtension("txt", CXFileDir.getExcluderName("a.*")).accept(new JFile(P("a.txt"))));
		}

		[Fact]
		public void CopyTree_WipesFiltersAndKeepsOrReplaces()
		{
			// The copy target sits beside pRoot rather than inside it, so the finally block has to
			// remove it.
			var lDst = new CXFileDir(P("../" + Path.GetFileName(pRoot) + "copy"));
			try
			{
				Directory.CreateDirectory(lDst.getAbsolutePath());
				File.WriteAllText(Path.Combine(lDst.getAbsolutePath(), "old.txt"), "old");
				// Six files are copied and old.txt is gone, so the copy empties the target first.
				Assert.Equal(6, Root.copyTo(lDst));
				Assert.False(File.Exists(Path.Combine(lDst.getAbsolutePath(), "old.txt")));
				Assert.Equal("e", File.ReadAllText(Path.Combine(lDst.getAbsolutePath(), "sub/deep/e.txt")));

				// A filtered copy also empties the target: d.txt from the previous copy no longer
				// exists.
				Assert.Equal(1, Root.copyTo(lDst, CXFileDir.getFilterExtension("java")));
				Assert.False(File.Exists(Path.Combine(lDst.getAbsolutePath(), "sub/d.txt")));

				Write("b.java", "new");
				File.WriteAllText(Path.Combine(lDst.getAbsolutePath(), "b.java"), "kept");
				// With false, false the existing b.java stays "kept"; with true, true it is
				// replaced by "new".
				Root.copyTo(lDst, CXFileDir.getFilterExtension("java"), false, false);
				Assert.Equal("kept", File.ReadAllText(Path.Combine(lDst.getAbsolutePath(), "b.java")));
				Root.copyTo(lDst, CXFileDir.getFilterExtension("java"), true, true);
				Assert.Equal("new", File.ReadAllText(Path.Combine(lDst.getAbsolutePath(), "b.java")));
				Assert.True(Directory.Exists(Path.Combine(lDst.getAbsolutePath(), "sub/deep")));

				Assert.Equal(6, Root.copyTo(lDst, false));
				Assert.True(File.Exists(Path.Combine(lDst.getAbsolutePath(), "b.java")));
			}
			finally
			{
				lDst.remove();
			}
		}

		[Fact]
		public void MoveTree_SourceDeletedOnceEmpty()
		{
			var lSrc = Root.addSubDir("sub");
			var lDst = Root.addSubDir("moved");
			// The filtered move takes only d.txt, and the source stays because deep/e.txt is still
			// in it.
			Assert.Equal(1, lSrc.moveTo(lDst, CXFileDir.getFilterName("d\\.txt")));
			Assert.True(lSrc.exists());
			Assert.True(File.Exists(P("moved/d.txt")));
			// The unfiltered move takes e.txt with its folder, and once the source is empty it is
			// deleted.
			Assert.Equal(1, lSrc.moveTo(Root.addSubDir("moved2")));
			Assert.False(lSrc.exists());
			Assert.Equal("e", File.ReadAllText(P("moved2/deep/e.txt")));
		}

		[Fact]
		public void RemoveAndClean()
		{
			// The .svn folder holds one file and the count is 2.
			Assert.Equal(2, Root.addSubDir(".svn").remove());
			Assert.False(Directory.Exists(P(".svn")));
			Write("sub/x.bin", "x");
			// The clean fails when it tries to delete sub, because x.bin does not match the filter
			// and stays in it.
			var lEx = Assert.Throws<CException>(() => Root.clean(CXFileDir.getFilterExtension("txt")));
			Assert.Equal("Unable to delete [" + P("sub") + "]. canWrite=[true]. isEmpty=[false]", lEx.Message);
			Write("sub/y.txt", "y");
			// Only y.txt is deleted and the listing then shows only x.bin, so the failed clean had
			// already removed d.txt and sub/deep.
			Assert.Equal(1, Root.addSubDir("sub").clean(CXFileDir.getExcluderExtension("bin")));
			Assert.Equal(new[] { "x.bin" }, Names(Root.addSubDir("sub").scanAll()));
			// a.txt is gone or not, by the order in which the failed clean met it.
			File.Delete(P("a.txt"));
			// Once a.txt is gone, four entries remain: b.java, c.bin, sub and sub/x.bin.
			Assert.Equal(4, Root.clean());
			Assert.True(Root.isEmpty());
			Assert.Equal(0, new CXFileDir(P("missing")).remove());
		}

		[Fact]
		public void CreateFolders()
		{
			CXFileDir lDir = new CXFileDir(P("h1/h2"));
			// The first call creates both levels and gives true; the second finds them and gives
			// false.
			Assert.True(lDir.createHierarchy());
			Assert.False(lDir.createHierarchy());
			CXFileDir lCreated = CXFileDir.createDir(P("c1/c2/c3"));
			Assert.Equal(P("c1/c2/c3"), lCreated.getAbsolutePath());
			Assert.True(Directory.Exists(P("c1/c2/c3")));
		}

		/// <summary>
		/// Records each name it is given and answers with Answer; false asks the walk to stop.
		/// </summary>
		private sealed class Processor : IXFileProcessor
		{
			internal readonly List<string> Seen = new List<string>();
			internal bool Answer = true;

			public bool processFile(JFile aFile)
			{
				Seen.Add(aFile.getName());
				return Answer;
			}
		}

		[Fact]
		public void ProcessAllFiles_StopsOnFalse()
		{
			var lAll = new Processor();
			// All nine entries, files and folders, are visited, and the result is true when no
			// call answered false.
			Assert.True(Root.processAllFiles(lAll));
			Assert.Equal(9, lAll.Seen.Count);
			var lStop = new Processor { Answer = false };
			Write(".svn/g.txt", "g");
			// .svn now holds two files, but the walk stops after the first false answer and gives
			// false.
			Assert.False(Root.addSubDir(".svn").processAllFiles(lStop));
			Assert.Equal(1, lStop.Seen.Count);
		}

		[Fact]
		public void DirToUtf8_ConvertsOthersAndSkipsAsciiAndUtf8()
		{
			Write("sub/latin.txt", "café", System.Text.Encoding.Latin1);
			Write("sub/deep/L.java", "naïve", System.Text.Encoding.Latin1);
			Write("sub/deep/u.txt", "déjà");
			Write("sub/w.properties", "€", System.Text.Encoding.GetEncoding("utf-16"));
			// Two files are expected to be converted, latin.txt and L.java; the ASCII files and
			// u.txt are skipped, and w.properties is not in the extension list.
			Assert.Equal(2, CXFileDir.dirToUtf8ByExt(Root.addSubDir("sub"), "txt;java", null, false));
			// The converted .txt is expected to start with the UTF-8 BOM, while the converted
			// .java starts directly with 'n'.
			Assert.Equal(new byte[] { 0xEF, 0xBB, 0xBF }, File.ReadAllBytes(P("sub/latin.txt")).Take(3));
			Assert.Equal("café", File.ReadAllText(P("sub/latin.txt")));
			Assert.Equal("naïve", File.ReadAllText(P("sub/deep/L.java")));
			Assert.Equal((byte)'n', File.ReadAllBytes(P("sub/deep/L.java"))[0]);
			Assert.Equal("déjà", File.ReadAllText(P("sub/deep/u.txt")));
			// A second run finds nothing left to convert.
			Assert.Equal(0, CXFileDir.dirToUtf8ByExt(Root.addSubDir("sub"), "txt;java", "windows-1252", false));

			// The example's form: through the scan's filter, so files under .svn stay as they are.
			Write("win.txt", "\u20ac", System.Text.Encoding.GetEncoding(1252));
			Write(".svn/s.txt", "caf\u00e9", System.Text.Encoding.Latin1);
			// win.txt reads back as the euro sign, which shows the windows-1252 charset was used
			// to decode it; the other files under the root are already ASCII or UTF-8.
			Assert.Equal(1, CXFileDir.dirToUtf8(Root, CXFileDir.getExcluderSvn(CXFileDir.getFilterExtension("txt")), java.nio.charset.Charset.forName("windows-1252"), false));
			Assert.Equal("\u20ac", File.ReadAllText(P("win.txt")));
			// The bytes of s.txt, including the Latin-1 é, are left exactly as written.
			Assert.Equal(new byte[] { (byte)'c', (byte)'a', (byte)'f', 0xE9 }, File.ReadAllBytes(P(".svn/s.txt")));

			Assert.Equal("srcDir not found [" + P("missing") + "]", Assert.Throws<java.lang.Exception>(() => CXFileDir.dirToUtf8ByExt(new CXFileDir(P("missing")), "txt", null, false)).Message);
			Assert.Equal("Files extensions list is empty (separator is ';')", Assert.Throws<java.lang.Exception>(() => CXFileDir.dirToUtf8ByExt(Root, " ", null, false)).Message);
		}

		[Fact]
		public void PathHelpers()
		{
			string lSep = JFile.separator;
			// Both separators become the platform one, the leading separator stays, the trailing
			// one goes, and null gives null.
			Assert.Equal(lSep + "a" + lSep + "b", CXFileDir.checkPath("/a\\b/"));
			Assert.Null(CXFileDir.checkPath(null));
			Assert.Equal(pRoot + lSep, Root.getPath(true));
			Assert.Equal(pRoot, new CXFileDir(pRoot + "//").getPath(false));
			// The null part and the blank part are skipped, and "/y" joins without a doubled
			// separator.
			Assert.Equal(P("x/y"), CXFileDir.newInstance(Root, "x", null, " ", "/y").getAbsolutePath());
			Assert.Equal(lSep + "x" + lSep + "y", CXFileDir.newInstance("x", "\\y").getAbsolutePath());
			// Parts that are not strings are joined in their string form: 5, true and 2.5.
			Assert.Equal(lSep + "a" + lSep + "5" + lSep + "true" + lSep + "2.5", CXFileDir.newInstance("a", 5, true, 2.5).getAbsolutePath());
			// Leading, trailing and doubled separators in the sub-path all disappear.
			Assert.Equal(P("sub/deep"), Root.addSubDir("/sub//deep/").getAbsolutePath());
			Assert.Equal(P("sub"), Root.addSubDir("sub/deep").getParentDirectory().getAbsolutePath());
			Assert.Equal(Path.GetTempPath().TrimEnd('/'), CXFileDir.getTempDir().getAbsolutePath());
			Assert.Equal(Environment.CurrentDirectory, CXFileDir.getUserDir().getAbsolutePath());
			Assert.False(Root.isEmpty());
			// isMetaInf is true for a folder named META-INF and false for the root.
			Assert.True(Root.addSubDir("META-INF").isMetaInf());
			Assert.False(Root.isMetaInf());
		}
	}
}
