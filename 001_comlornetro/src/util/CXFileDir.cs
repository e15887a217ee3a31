/*
 * Wraps a directory path and works on its contents on disk: one-level listing, recursive scans
 * into lists, copy, move, delete, path building and bulk conversion of text files to UTF-8. Every
 * walk starts from getMyFiles or getMySortedFiles. These list one level, wrap files through
 * newFile and directories through newFileDir, and report each item to an optional scan listener.
 * The recursive methods then call themselves on the CXFileDir items returned. Only scanAllFiles
 * passes the listener and a depth counter down, so the end-of-scan event comes once, from the
 * depth-0 object. A FileFilter is applied at every level, to directories as well as files, so a
 * rejected directory is neither listed nor entered.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using com.lornetro.util;
using java.io;
using java.lang;
using java.nio.charset;
using java.util;
using Boolean = java.lang.Boolean;
using Exception = java.lang.Exception;
using Object = java.lang.Object;
using String = java.lang.String;

namespace com.lornetro.util
{
	/// <summary>
	/// The listener and scan level are instance fields, so an object used for one scan keeps them
	/// for later calls.
	/// </summary>
	[Implements(new string[]
	{
		"com.lornetro.util.IXFilesContainer"
	})]
	[Serializable]
	public class CXFileDir : CXFileBase, IXFilesContainer
	{
		// Normalizes aFullPath with checkPath before the base class sees it, so "logs/" and "logs"
		// give the same directory; null passes through as null.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			136,
			98,
			239,
			160,
			130,
			232,
			160,
			228,
			232,
			158,
			155
		})]
		public CXFileDir(string aFullPath) : base(CXFileDir.checkPath(aFullPath))
		{
		}

		// Only aSubDir goes through checkPath, which drops one trailing separator; the parent
		// object is passed to the base class as is.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			135,
			162,
			240,
			160,
			124,
			232,
			160,
			228,
			232,
			158,
			161
		})]
		public CXFileDir(CXFileDir aParentDir, string aSubDir) : base(aParentDir, CXFileDir.checkPath(aSubDir))
		{
		}

		// Returns the instance built at class load from the user.dir property; later changes to
		// that property do not affect it.
		[LineNumberTable(960)]
		public static CXFileDir getUserDir()
		{
			return CXFileDir.sUserDir;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(790)]
		public static FileFilter getFilterExtension(string aListExt)
		{
			return CXFileDir.getFilterExtension(aListExt, null);
		}

		// The false flag makes the CXFileFilterSubPath an excluder; getFilterSubPath builds the
		// same class with true.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(843)]
		public static FileFilter getExcluderSubPath(string aListSubPath, FileFilter aSubFileFilter)
		{
			return new CXFileFilterSubPath(aListSubPath, aSubFileFilter, false);
		}

		// Starts a fresh list and wraps files as plain CXFile items; the end-of-scan event fires
		// because this object's level is still 0 unless a scan set it.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		[LineNumberTable(new byte[]
		{
			159,
			50,
			65,
			67
		})]
		public virtual CXSortListFiles scanAllFiles(FileFilter aFilter, bool aSubDirs)
		{
			return this.scanAllFiles(null, aFilter, aSubDirs, false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(874)]
		public static FileFilter getExcluderName(string aListRegExp)
		{
			return CXFileDir.getExcluderName(aListRegExp, null);
		}

		// The true flag makes CXFileFilterExtension a keeping filter; getExcluderExtension passes
		// false. The one-argument overload passes null as the chained sub-filter.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(801)]
		public static FileFilter getFilterExtension(string aListExt, FileFilter aSubFileFilter)
		{
			return new CXFileFilterExtension(aListExt, aSubFileFilter, true);
		}

		// Lists one level without creating CXFileText items.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		[Signature("(Ljava/io/FileFilter;Z)Ljava/util/ArrayList<Ljava/io/File;>;")]
		[LineNumberTable(new byte[]
		{
			159,
			77,
			161,
			67
		})]
		public virtual ArrayList getMyFiles(FileFilter aFilter, bool aWithDirs)
		{
			return this.getMyFiles(aFilter, aWithDirs, false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(916)]
		public static FileFilter getFilterName(string aListRegExp)
		{
			return CXFileDir.getFilterName(aListRegExp, null);
		}

		// The listener receives listenOneFile for every item the listing methods wrap, and one
		// listenEndScan from a top-level scanAllFiles.
		[LineNumberTable(new byte[]
		{
			159,
			103,
			162,
			104
		})]
		public virtual void setScanListner(IXDirScanListener aDirScanListener)
		{
			this.pDirScanListener = aDirScanListener;
		}

		// Collects directories into aList, or into a new list when it is null, with no filter
		// applied.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		[LineNumberTable(new byte[]
		{
			159,
			18,
			65,
			67
		})]
		public virtual CXSortListFiles scanAllDirs(CXSortListFiles aList, bool aSubDirs)
		{
			return this.scanAllDirs(aList, null, aSubDirs, true);
		}

		// Fresh list holding files and directories together, with plain CXFile items.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		[LineNumberTable(new byte[]
		{
			159,
			4,
			161,
			67
		})]
		public virtual CXSortListFiles scanAll(FileFilter aFilter, bool aSubDirs)
		{
			return this.scanAll(null, aFilter, aSubDirs, false);
		}

		// Returns false when the path already exists, even if it is a regular file, so false alone
		// does not mean failure. Otherwise mkdirs creates all missing parents. If mkdirs reports
		// failure, the result comes from waitFor polling for the directory, so a directory that
		// appears meanwhile through another thread or process still counts as created.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		[LineNumberTable(new byte[]
		{
			159,
			72,
			130,
			107,
			136,
			108
		})]
		public virtual bool createHierarchy()
		{
			if (this.exists())
			{
				return false;
			}
			return this.mkdirs() || CXFileDir.waitFor(this, 1);
		}

		// Tests existence only, so a regular file at this path also passes. The IOException
		// message carries the absolute path.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		[LineNumberTable(new byte[]
		{
			159,
			118,
			162,
			127,
			30
		})]
		public virtual void failIfNotExist()
		{
			if (!this.exists())
			{
				throw new IOException(new StringBuilder().append("Directory not found [").append(base.getAbsolutePath()).append("]").toString());
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			121,
			130,
			102,
			107,
			105,
			138,
			153
		})]
		public static string checkPath(string aPath)
		{
			string result;
			if (aPath == null)
			{
				result = null;
			}
			else
			{
				// An empty path is returned unchanged, which also keeps charAt below from reading
				// index -1.
				if (String.instancehelper_isEmpty(aPath))
				{
					result = aPath;
				}
				else
				{
					// The trailing-separator test runs on the output of CXFileBase.checkSeparator
					// and compares it with File.separatorChar.
					aPath = CXFileBase.checkSeparator(aPath);
					int lastPos = String.instancehelper_length(aPath) - 1;
					// Only one trailing separator is removed: "data/in/" becomes "data/in", and a
					// bare "/" becomes the empty string.
					if (String.instancehelper_charAt(aPath, lastPos) == File.separatorChar)
					{
						aPath = String.instancehelper_substring(aPath, 0, lastPos);
					}
					result = aPath;
				}
			}
			return result;
		}

		// Factory for file items, used by both listing methods and open to overriding.
		// aInstanciateTxtFiles selects CXFileText; otherwise the item is a plain CXFile.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			108,
			129,
			67,
			100,
			138
		})]
		protected internal virtual CXFile newFile(string aPath, bool aInstanciateTxtFiles)
		{
			CXFile result;
			if (aInstanciateTxtFiles)
			{
				result = new CXFileText(aPath);
			}
			else
			{
				result = new CXFile(aPath);
			}
			return result;
		}

		[LineNumberTable(169)]
		private bool hasScanListener()
		{
			return this.pDirScanListener != null;
		}

		[LineNumberTable(164)]
		private IXDirScanListener getScanListener()
		{
			return this.pDirScanListener;
		}

		// Depth within a scanAllFiles walk: 0 for the object the scan started on, and the parent's
		// level plus 1 for each subdirectory.
		[LineNumberTable(387)]
		private int getScanLevel()
		{
			return this.pScanLevel;
		}

		// Factory for directory items. Each item is a fresh object, so its listener and level stay
		// unset until scanAllFiles copies them in.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(151)]
		protected internal virtual CXFileDir newFileDir(string aPath)
		{
			return new CXFileDir(aPath);
		}

		// Lists one level in whatever order listFiles returns. Regular files are always kept and
		// directories only when aWithDirs is set; other entries are dropped.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		[Signature("(Ljava/io/FileFilter;ZZ)Ljava/util/ArrayList<Ljava/io/File;>;")]
		[LineNumberTable(new byte[]
		{
			159,
			86,
			97,
			69,
			167,
			100,
			170,
			137,
			100,
			138,
			142,
			109,
			135,
			106,
			145,
			127,
			3,
			106,
			111,
			144,
			127,
			3,
			234,
			52,
			236,
			81
		})]
		public virtual ArrayList getMyFiles(FileFilter aFilter, bool aWithDirs, bool aInstanciateTxtFiles)
		{
			// Throws before listing when the path is missing, so the null case below covers a path
			// that exists but cannot be listed.
			this.failIfNotExist();
			File[] files;
			if (aFilter == null)
			{
				files = this.listFiles();
			}
			else
			{
				files = this.listFiles(aFilter);
			}
			ArrayList result;
			// listFiles returns null instead of throwing when listing fails. This method then
			// gives an empty list, while getMySortedFiles throws.
			if (files == null)
			{
				result = new ArrayList(0);
			}
			else
			{
				ArrayList myFiles = new ArrayList(files.Length);
				for (int i = 0; i < files.Length; i++)
				{
					File file = files[i];
					if (file.isFile())
					{
						CXFile fileItem = this.newFile(file.getAbsolutePath(), aInstanciateTxtFiles);
						// The index passed is the item's position in the result, 0 for the first
						// kept entry; dropped entries do not advance it.
						if (this.hasScanListener())
						{
							this.getScanListener().listenOneFile(this.getScanLevel(), myFiles.size(), fileItem);
						}
						myFiles.add(fileItem);
					}
					else
					{
						if (aWithDirs && file.isDirectory())
						{
							CXFileDir dirItem = this.newFileDir(file.getAbsolutePath());
							if (this.hasScanListener())
							{
								this.getScanListener().listenOneFile(this.getScanLevel(), myFiles.size(), dirItem);
							}
							myFiles.add(dirItem);
						}
					}
				}
				result = myFiles;
			}
			return result;
		}

		// Same steps as getMyFiles, but the entries are sorted and a listing failure throws.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		[Signature("(Ljava/io/FileFilter;ZZ)Ljava/util/ArrayList<Ljava/io/File;>;")]
		[LineNumberTable(new byte[]
		{
			159,
			97,
			97,
			69,
			199,
			100,
			138,
			137,
			100,
			159,
			12,
			135,
			142,
			109,
			135,
			106,
			145,
			127,
			3,
			106,
			111,
			144,
			127,
			3,
			234,
			52,
			236,
			81
		})]
		public virtual ArrayList getMySortedFiles(FileFilter aFilter, bool aWithDirs, bool aInstanciateTxtFiles)
		{
			this.failIfNotExist();
			File[] files;
			if (aFilter == null)
			{
				files = this.listFiles();
			}
			else
			{
				files = this.listFiles(aFilter);
			}
			if (files == null)
			{
				throw new IOException(new StringBuilder().append("Failed to list files: ").append(base.getAbsolutePath()).toString());
			}
			// File ordering compares pathnames lexicographically, with platform case rules, so
			// files and directories come back interleaved in name order.
			Arrays.sort(files);
			ArrayList myFiles = new ArrayList(files.Length);
			for (int i = 0; i < files.Length; i++)
			{
				File file = files[i];
				if (file.isFile())
				{
					CXFile fileItem = this.newFile(file.getAbsolutePath(), aInstanciateTxtFiles);
					if (this.hasScanListener())
					{
						this.getScanListener().listenOneFile(this.getScanLevel(), myFiles.size(), fileItem);
					}
					myFiles.add(fileItem);
				}
				else
				{
					if (aWithDirs && file.isDirectory())
					{
						CXFileDir dirItem = this.newFileDir(file.getAbsolutePath());
						if (this.hasScanListener())
						{
							this.getScanListener().listenOneFile(this.getScanLevel(), myFiles.size(), dirItem);
						}
						myFiles.add(dirItem);
					}
				}
			}
			return myFiles;
		}

		// Polls file.exists() every 100 ms. Returns true once the file exists, or when sleep
		// throws anything except InterruptedException; an interrupt is swallowed and polling goes
		// on.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			68,
			162,
			99,
			99,
			108,
			106,
			99,
			171,
			223,
			13,
			230,
			61,
			163,
			6,
			99,
			163
		})]
		private static bool waitFor(File file, int seconds)
		{
			// The variable naps counts 100 ms naps and groups counts finished groups of ten. The
			// method returns false only after more than seconds+1 groups, so one second allows about
			// 2–3 s of waiting.
			int groups = 0;
			int naps = 0;
			while (!file.exists())
			{
				if (naps++ >= 10)
				{
					naps = 0;
					if (groups++ > seconds)
					{
						return false;
					}
				}
				try
				{
					Thread.sleep(100L);
				}
				catch (InterruptedException)
				{
				}
				catch (Exception)
				{
					break;
				}
			}
			return true;
		}

		// Depth-first collection of regular files into aList, which is created when null.
		// Directories are entered, never added.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		[LineNumberTable(new byte[]
		{
			159,
			39,
			97,
			70,
			139,
			112,
			108,
			109,
			105,
			107,
			140,
			154,
			116,
			145,
			134,
			124
		})]
		public virtual CXSortListFiles scanAllFiles(CXSortListFiles aList, FileFilter aFilter, bool aSubDirs, bool aInstanciateTxtFiles)
		{
			if (aList == null)
			{
				aList = new CXSortListFiles();
			}
			// Directories are always requested so recursion is possible; with aSubDirs false they
			// are skipped.
			foreach (File file in this.getMyFiles(aFilter, true, aInstanciateTxtFiles))
			{
				if (file.isFile())
				{
					aList.add(file);
				}
				else
				{
					if (file.isDirectory() && aSubDirs)
					{
						// Without these two settings the child's items would go unreported, and
						// with level 0 it would fire listenEndScan as if it were the top.
						if (this.hasScanListener())
						{
							((CXFileDir)file).setScanListner(this.getScanListener());
						}
						((CXFileDir)file).setScanLevel(this.getScanLevel() + 1);
						((CXFileDir)file).scanAllFiles(aList, aFilter, aSubDirs, aInstanciateTxtFiles);
					}
				}
			}
			// Only the level-0 object reports the end, so a three-level scan still produces a
			// single listenEndScan, after all items.
			if (this.hasScanListener() && this.isScanLevelZero())
			{
				this.getScanListener().listenEndScan();
			}
			return aList;
		}

		// Same walk as scanAllFiles, with file items created as CXFileText.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		[LineNumberTable(new byte[]
		{
			159,
			60,
			97,
			67
		})]
		public virtual CXSortListFiles scanAllTextFiles(FileFilter aFilter, bool aSubDirs)
		{
			return this.scanAllFiles(null, aFilter, aSubDirs, true);
		}

		[LineNumberTable(new byte[]
		{
			159,
			44,
			66,
			104
		})]
		private void setScanLevel(int aScanLevel)
		{
			this.pScanLevel = aScanLevel;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(397)]
		private bool isScanLevelZero()
		{
			return this.getScanLevel() == 0;
		}

		// Hands every listed item, directories included, to the processor in pre-order: a
		// directory before its contents. The goOn check sits at the top of the loop. A false
		// answer for a directory still lets that directory's contents be walked, and then stops
		// the next sibling. The value returned is the last answer given at this level.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		[LineNumberTable(new byte[]
		{
			159,
			29,
			129,
			67,
			131,
			112,
			108,
			141,
			105,
			123,
			99
		})]
		protected internal virtual bool processAllFiles(IXFileProcessor aXFileProcessor, bool aWithSubDirs, FileFilter aFilter)
		{
			bool goOn = true;
			foreach (File file in this.getMyFiles(aFilter, true, false))
			{
				if (!goOn)
				{
					break;
				}
				goOn = aXFileProcessor.processFile(file);
				if (file.isDirectory() && aWithSubDirs)
				{
					((CXFileDir)file).processAllFiles(aXFileProcessor, aWithSubDirs, aFilter);
				}
			}
			return goOn;
		}

		// Pre-order list of directories only, each added before its subdirectories.
		// aInstanciateTxtFiles affects only file items, which are discarded here.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		[LineNumberTable(new byte[]
		{
			159,
			11,
			65,
			70,
			107,
			112,
			105,
			109,
			105,
			105,
			148,
			99
		})]
		public virtual CXSortListFiles scanAllDirs(CXSortListFiles aList, FileFilter aFilter, bool aSubDirs, bool aInstanciateTxtFiles)
		{
			if (aList == null)
			{
				aList = new CXSortListFiles();
			}
			foreach (File file in this.getMyFiles(aFilter, true, aInstanciateTxtFiles))
			{
				if (file.isDirectory())
				{
					aList.add(file);
					if (aSubDirs)
					{
						((CXFileDir)file).scanAllDirs(aList, aFilter, aSubDirs, aInstanciateTxtFiles);
					}
				}
			}
			return aList;
		}

		// Pre-order list of everything: each directory entry comes before its contents, so
		// directory a holding x.txt gives a, then a/x.txt.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		[LineNumberTable(new byte[]
		{
			159,
			0,
			161,
			70,
			107,
			112,
			105,
			141,
			105,
			156,
			99
		})]
		public virtual CXSortListFiles scanAll(CXSortListFiles aList, FileFilter aFilter, bool aSubDirs, bool aInstanciateTxtFiles)
		{
			if (aList == null)
			{
				aList = new CXSortListFiles();
			}
			foreach (File file in this.getMyFiles(aFilter, true, aInstanciateTxtFiles))
			{
				aList.add(file);
				if (file.isDirectory() && aSubDirs)
				{
					((CXFileDir)file).scanAll(aList, aFilter, aSubDirs, aInstanciateTxtFiles);
				}
			}
			return aList;
		}

		// Deletes the whole tree including this directory. Returns the number of entries deleted,
		// directories included, or 0 when the path does not exist.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		[LineNumberTable(749)]
		public virtual int remove()
		{
			return this.remove(true, IXFilesContainer.NO_FILTER);
		}

		// Deletes files the filter accepts throughout the tree but keeps this directory.
		// Subdirectories the filter lists are processed and then deleted themselves.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		[LineNumberTable(737)]
		public virtual int clean(FileFilter aFileFilter)
		{
			return this.remove(false, aFileFilter);
		}

		// Deletes depth-first: files, then subdirectories recursively, then this directory if
		// asked. This order is needed because a directory is deleted only once empty.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		[LineNumberTable(new byte[]
		{
			158,
			208,
			65,
			67,
			99,
			108,
			111,
			108,
			109,
			105,
			109,
			109,
			135,
			105,
			145,
			102,
			100,
			105,
			101,
			122,
			127,
			6,
			165
		})]
		private int remove(bool aRemoveMe, FileFilter aFileFilter)
		{
			int count = 0;
			if (this.exists())
			{
				// The filter applies at listing time, so a subdirectory it rejects is left
				// untouched with everything inside.
				foreach (File file in this.getMyFiles(aFileFilter, true))
				{
					if (file.isFile())
					{
						// The files here already passed the same filter in getMyFiles, so this
						// repeats that test.
						if (aFileFilter == null || aFileFilter.accept(file))
						{
							file.delete();
							// The count rises once for each file handed to delete.
							count++;
						}
					}
					else
					{
						if (file.isDirectory())
						{
							// Subdirectories are always removed with aRemoveMe true, even from
							// clean. If filtered-out files remain inside one, its delete fails and
							// the CException below is thrown from that level.
							count += ((CXFileDir)file).remove(true, aFileFilter);
						}
					}
				}
				if (aRemoveMe)
				{
					// The exception reports writability and emptiness of the directory that could
					// not be deleted.
					if (!this.delete())
					{
						throw new CException(-2, "Unable to delete [%s]. canWrite=[%b]. isEmpty=[%b]", new object[]
						{
							base.getAbsolutePath(),
							Boolean.valueOf(base.canWrite()),
							Boolean.valueOf(this.isEmpty())
						});
					}
					// The directory itself counts once: a directory holding two files gives 3.
					count++;
				}
			}
			return count;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(822)]
		public static FileFilter getExcluderExtension(string aListExt, FileFilter aSubFileFilter)
		{
			return new CXFileFilterExtension(aListExt, aSubFileFilter, false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(864)]
		public static FileFilter getFilterSubPath(string aListSubPath, FileFilter aSubFileFilter)
		{
			return new CXFileFilterSubPath(aListSubPath, aSubFileFilter, true);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(885)]
		public static FileFilter getExcluderName(string aListRegExp, FileFilter aSubFileFilter)
		{
			return new CXFileFilterName(aListRegExp, aSubFileFilter, false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(898)]
		public static FileFilter getExcluderSvn(FileFilter aSubFileFilter)
		{
			return new CXFileFilterSvn(aSubFileFilter, false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(906)]
		public static FileFilter getFilterSvn(FileFilter aSubFileFilter)
		{
			return new CXFileFilterSvn(aSubFileFilter, true);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(927)]
		public static FileFilter getFilterName(string aListRegExp, FileFilter aSubFileFilter)
		{
			return new CXFileFilterName(aListRegExp, aSubFileFilter, true);
		}

		// Joins the string forms of aArgs into one path, placing a separator before each part that
		// lacks one.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			158,
			156,
			130,
			110,
			103,
			110,
			116,
			118,
			110,
			107,
			121,
			234,
			59,
			234,
			73
		})]
		public static CXFileDir newInstance(CXFileDir aRoot, params object[] aArgs)
		{
			StringBuilder stringBuilder = new StringBuilder();
			if (aArgs != null && aArgs.Length != 0)
			{
				foreach (object arg in aArgs)
				{
					// Each argument's toString goes through CXStringUtils.strFullTrim; null
					// arguments and empty results are skipped.
					string part = CXStringUtils.strFullTrim((arg == null) ? null : Object.instancehelper_toString(arg));
					if (part != null && !String.instancehelper_isEmpty(part))
					{
						char firstChar = String.instancehelper_charAt(part, 0);
						// A part already starting with '/' or '\\' is appended as is; any other
						// part gets File.separatorChar in front. With '/' as separator, ("a",
						// "/b", null) builds "/a/b".
						switch (firstChar)
						{
						case '/':
							break;
						case '\\':
							break;
						default:
							stringBuilder.append(File.separatorChar);
							break;
						}
						stringBuilder.append(part);
					}
				}
			}
			CXFileDir result;
			// With a root, the built string is resolved under aRoot. Without one it is used as the
			// whole path, which is the empty string when no part remained.
			if (aRoot != null)
			{
				result = new CXFileDir(aRoot, stringBuilder.toString());
			}
			else
			{
				result = new CXFileDir(stringBuilder.toString());
			}
			return result;
		}

		// Walks dir recursively and rewrites in place each file the reader finds neither ASCII nor
		// UTF-8. Returns how many files were rewritten; ASCII and UTF-8 files are left as they
		// are.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		[LineNumberTable(new byte[]
		{
			158,
			148,
			129,
			67,
			100,
			127,
			24,
			111,
			108,
			109,
			108,
			112,
			106,
			127,
			32,
			109,
			127,
			24,
			116,
			114,
			159,
			18,
			145,
			143,
			102,
			99,
			159,
			24,
			127,
			2,
			102
		})]
		public static long dirToUtf8(CXFileDir dir, FileFilter filter, java.nio.charset.Charset aDefCharset, bool verbose)
		{
			long count = 0L;
			if (verbose)
			{
				global::java.lang.System.@out.println(new StringBuilder().append("Convert directory [").append(dir.getAbsolutePath()).append("]").toString());
			}
			foreach (File file in dir.getMyFiles(filter, true))
			{
				if (file.isFile())
				{
					InputStream inputStream = new FileInputStream(file);
					// The whole content is read into memory first, with aDefCharset as the
					// fallback decoding, so the source can be deleted and rewritten under the same
					// name.
					com.lornetro.util.rsrc.CXRsrcTextReadInfo readInfo = com.lornetro.util.rsrc.CXRsrcTextUnicodeReader.readAll(inputStream, null, aDefCharset);
					if (readInfo.isAscii())
					{
						if (verbose)
						{
							global::java.lang.System.@out.println(new StringBuilder().append("--> Skip ascii file [").append(file.getName()).append("]").toString());
						}
					}
					else if (!readInfo.isUtf8())
					{
						if (verbose)
						{
							global::java.lang.System.@out.println(new StringBuilder().append("--> Convert file [").append(file.getName()).append("]").toString());
						}
						// CXFileUtf8 names the same path as the source file, so the delete below
						// removes the original before its decoded content is written back.
						CXFileUtf8 utf8File = new CXFileUtf8(dir, file.getName());
						if (utf8File.exists())
						{
							utf8File.delete();
						}
						// Extensions compare in lower case, so "Foo.JAVA" also goes through
						// writeAllNoBOM; every other extension uses writeAll.
						if (String.instancehelper_equals(String.instancehelper_toLowerCase(utf8File.getExtension()), "java") || String.instancehelper_equals(String.instancehelper_toLowerCase(utf8File.getExtension()), "properties"))
						{
							utf8File.writeAllNoBOM(readInfo.getContent());
						}
						else
						{
							utf8File.writeAll(readInfo.getContent());
						}
						count += 1L;
					}
					else
					{
						if (verbose)
						{
							global::java.lang.System.@out.println(new StringBuilder().append("--> Skip utf-8 file [").append(file.getName()).append("]").toString());
						}
					}
				}
				else
				{
					if (file.isDirectory())
					{
						// Subdirectories arrive here only if filter accepted them in getMyFiles.
						// The recursive call returns its own conversion count.
						count += CXFileDir.dirToUtf8(new CXFileDir(file.getAbsolutePath()), filter, aDefCharset, verbose);
					}
				}
			}
			return count;
		}

		// Finds the temp directory by creating a temporary file with prefix TMP and suffix "txt",
		// taking its parent path and deleting the file. On any exception it prints the message and
		// returns null.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			158,
			165,
			162,
			131,
			113,
			104,
			191,
			0,
			3,
			98,
			145
		})]
		private static string getTempAbsolutePath()
		{
			string result = null;
			try
			{
				File file = global::java.io.File.createTempFile(CXFileDir.TMP, "txt");
				result = file.getParent();
				file.delete();
			}
			catch (global::java.lang.Exception ex)
			{
				global::java.lang.System.@out.println(global::java.lang.Throwable.instancehelper_getMessage(ex));
			}
			return result;
		}

		// Creates each missing level of aFilePath with one mkdir per step, from the root down.
		// Returns the deepest CXFileDir, or null when the split gives no segments.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			132,
			66,
			99,
			131,
			158,
			110,
			127,
			0,
			102,
			114,
			110,
			131,
			103,
			105,
			179,
			100,
			100,
			110,
			159,
			9,
			106,
			124,
			233,
			59,
			236,
			72
		})]
		public static CXFileDir createDir(string aFilePath)
		{
			string root = null;
			string rest = aFilePath;
			string[] segments;
			// A path containing ":\\" counts as drive-qualified. "C:\\a/b" gives root "C:" and,
			// after '/' is turned into '\\', the segments a and b.
			if (String.instancehelper_contains(aFilePath, ":\\"))
			{
				string[] driveAndRest = String.instancehelper_split(aFilePath, ":\\\\");
				root = new StringBuilder().append(driveAndRest[0]).append(":").toString();
				rest = driveAndRest[1];
				rest = String.instancehelper_replaceAll(rest, "/", "\\\\");
				segments = String.instancehelper_split(rest, "\\\\");
			}
			else
			{
				// Otherwise the root is "/" and the whole path is split on File.separatorChar.
				root = "/";
				rest = String.instancehelper_substring(rest, 1);
				// The separator is quoted, since a lone '\' is no regular expression.
				segments = String.instancehelper_split(aFilePath, System.Text.RegularExpressions.Regex.Escape(Character.toString(File.separatorChar)));
			}
			string path = root;
			CXFileDir dir = null;
			for (int i = 0; i < segments.Length; i++)
			{
				// Each step appends one segment, so on Windows "C:\\a\\b" visits C:\\a and then
				// C:\\a\\b.
				path = path + File.separatorChar + segments[i];
				dir = new CXFileDir(path);
				// mkdir is attempted when the level is absent or is not a directory.
				if (!dir.exists() || (dir.exists() && !dir.isDirectory()))
				{
					dir.mkdir();
				}
			}
			return dir;
		}

		// Returns the absolute path ending, or not ending, in a separator as requested. "/tmp/x"
		// with true gives "/tmp/x/"; the root "/" with false gives "".
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			116,
			161,
			67,
			104,
			110,
			100,
			131,
			147,
			100,
			158
		})]
		public virtual string getPath(bool aEndWithSep)
		{
			string absolutePath = base.getAbsolutePath();
			string result;
			if (String.instancehelper_endsWith(absolutePath, File.separator))
			{
				if (aEndWithSep)
				{
					result = absolutePath;
				}
				else
				{
					result = String.instancehelper_substring(absolutePath, 0, String.instancehelper_length(absolutePath) - 1);
				}
			}
			else
			{
				if (aEndWithSep)
				{
					result = new StringBuilder().append(absolutePath).append(File.separatorChar).toString();
				}
				else
				{
					result = absolutePath;
				}
			}
			return result;
		}

		// Wraps the parent path string; nothing is checked on disk.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		[LineNumberTable(124)]
		public virtual CXFileDir getParentDirectory()
		{
			return new CXFileDir(base.getParent());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		[Signature("(Ljava/io/FileFilter;Z)Ljava/util/ArrayList<Ljava/io/File;>;")]
		[LineNumberTable(new byte[]
		{
			159,
			75,
			161,
			67
		})]
		public virtual ArrayList getMySortedFiles(FileFilter aFilter, bool aWithDirs)
		{
			return this.getMySortedFiles(aFilter, aWithDirs, false);
		}

		// Whole tree, no filter, with file items created as CXFileText.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		[LineNumberTable(320)]
		public virtual CXSortListFiles scanAllTextFiles()
		{
			return this.scanAllFiles(null, null, true, true);
		}

		// A null extension list means no filter. Otherwise getFilterExtension builds a keeping
		// filter that applies at every level, directories included.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		[LineNumberTable(new byte[]
		{
			159,
			58,
			129,
			67,
			100,
			145
		})]
		public virtual CXSortListFiles scanAllTextFiles(string aListeExtensions, bool aSubDirs)
		{
			CXSortListFiles result;
			if (aListeExtensions != null)
			{
				result = this.scanAllTextFiles(CXFileDir.getFilterExtension(aListeExtensions), aSubDirs);
			}
			else
			{
				result = this.scanAllTextFiles((FileFilter)null, aSubDirs);
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		[LineNumberTable(348)]
		public virtual CXSortListFiles scanAllFiles()
		{
			return this.scanAllFiles(null, null, true, false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		[LineNumberTable(new byte[]
		{
			159,
			53,
			161,
			67
		})]
		public virtual CXSortListFiles scanAllFiles(bool aWithSubDirs)
		{
			return this.scanAllFiles(null, null, aWithSubDirs, false);
		}

		// A null extension list means no filter; otherwise a keeping extension filter applies at
		// every level.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		[LineNumberTable(new byte[]
		{
			159,
			48,
			65,
			67,
			100,
			145
		})]
		public virtual CXSortListFiles scanAllFiles(string aListeExtensions, bool aSubDirs)
		{
			CXSortListFiles result;
			if (aListeExtensions != null)
			{
				result = this.scanAllFiles(CXFileDir.getFilterExtension(aListeExtensions), aSubDirs);
			}
			else
			{
				result = this.scanAllFiles((FileFilter)null, aSubDirs);
			}
			return result;
		}

		// Exact, case-sensitive match of the last name element against META_INF.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(401)]
		public virtual bool isMetaInf()
		{
			return String.instancehelper_equals(base.getName(), CXFileDir.META_INF);
		}

		// Whole tree, using IXFilesContainer.NO_FILTER.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		[LineNumberTable(441)]
		public virtual bool processAllFiles(IXFileProcessor aXFileProcessor)
		{
			return this.processAllFiles(aXFileProcessor, true, IXFilesContainer.NO_FILTER);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		[LineNumberTable(473)]
		public virtual CXSortListFiles scanAllDirs()
		{
			return this.scanAllDirs(null, null, true, true);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		[LineNumberTable(new byte[]
		{
			159,
			21,
			65,
			67
		})]
		public virtual CXSortListFiles scanAllDirs(bool aSubDirs)
		{
			return this.scanAllDirs(null, null, aSubDirs, true);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		[LineNumberTable(new byte[]
		{
			159,
			15,
			65,
			67
		})]
		public virtual CXSortListFiles scanAllDirs(FileFilter aFilter, bool aSubDirs)
		{
			return this.scanAllDirs(null, aFilter, aSubDirs, true);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		[LineNumberTable(543)]
		public virtual CXSortListFiles scanAll()
		{
			return this.scanAll(null, null, true, false);
		}

		// Deletes aDstDir entirely first, so afterwards it holds exactly the copied tree. The
		// four-argument copyTo recreates it, passing true for overwriting and for keeping empty
		// directories.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		[LineNumberTable(new byte[]
		{
			158,
			251,
			162,
			104
		})]
		public virtual int copyTo(CXFileDir aDstDir)
		{
			aDstDir.remove();
			return this.copyTo(aDstDir, null, true, true);
		}

		// Same replace-then-copy, limited to entries aFilter accepts at each level.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		[LineNumberTable(new byte[]
		{
			158,
			247,
			98,
			104
		})]
		public virtual int copyTo(CXFileDir aDstDir, FileFilter aFilter)
		{
			aDstDir.remove();
			return this.copyTo(aDstDir, aFilter, true, true);
		}

		// Keeps existing destination content unless aDeleteExinstingContent is set. Each file copy
		// still receives true as aDeleteExinstingFiles.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		[LineNumberTable(new byte[]
		{
			158,
			243,
			65,
			67,
			107
		})]
		public virtual int copyTo(CXFileDir aDstDir, bool aDeleteExinstingContent)
		{
			if (aDeleteExinstingContent)
			{
				aDstDir.remove();
			}
			return this.copyTo(aDstDir, null, true, true);
		}

		// Both parts go through checkPath, so a trailing separator on either is dropped before the
		// base class joins them.
		[LineNumberTable(new byte[]
		{
			159,
			124,
			162,
			245,
			160,
			80,
			232,
			160,
			228,
			232,
			158,
			206
		})]
		public CXFileDir(string aParentDir, string aSubDir) : base(CXFileDir.checkPath(aParentDir), CXFileDir.checkPath(aSubDir))
		{
		}

		// Moves each listed file with CXFile.moveTo and recurses into subdirectories of the same
		// name under aDstDir. Returns the number of files moved; a missing source gives 0 without
		// touching aDstDir.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		[LineNumberTable(new byte[]
		{
			158,
			227,
			65,
			70,
			139,
			144,
			99,
			106,
			105,
			109,
			111,
			106,
			119,
			103,
			106,
			159,
			6,
			134,
			142,
			144
		})]
		public virtual int moveTo(CXFileDir aDstDir, FileFilter aFilter, bool aDeleteExinstingFiles, bool aCreateEmptyDir)
		{
			if (!this.exists())
			{
				return 0;
			}
			if (!aDstDir.exists())
			{
				// mkdirs also creates any missing parents of the destination.
				aDstDir.mkdirs();
			}
			int count = 0;
			ArrayList myFiles = this.getMyFiles(aFilter, true);
			foreach (File file in myFiles)
			{
				if (file.isFile())
				{
					((CXFile)file).moveTo(aDstDir, file.getName(), aDeleteExinstingFiles);
					count++;
				}
				else
				{
					if (file.isDirectory())
					{
						count += ((CXFileDir)file).moveTo(new CXFileDir(aDstDir.getAbsolutePath(), file.getName()), aFilter, aDeleteExinstingFiles, aCreateEmptyDir);
					}
				}
			}
			// count holds only files, including those in subfolders, so a branch with no files
			// leaves no empty destination folder unless aCreateEmptyDir is set.
			if (count == 0 && !aCreateEmptyDir)
			{
				aDstDir.delete();
			}
			// Files the filter rejected stay behind, so the source directory is deleted only when
			// nothing is left in it.
			if (this.isEmpty())
			{
				this.delete();
			}
			return count;
		}

		// Counts every entry, so a directory holding only subdirectories is not empty.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(131)]
		public virtual bool isEmpty()
		{
			return this.listFiles().Length == 0;
		}

		// Recursive copy returning the number of files copied. Subdirectory destinations are named
		// under aDstDir and created by the recursive call.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		[LineNumberTable(new byte[]
		{
			158,
			240,
			161,
			70,
			139,
			144,
			99,
			111,
			108,
			110,
			106,
			119,
			103,
			106,
			159,
			6,
			102,
			142
		})]
		public virtual int copyTo(CXFileDir aDstDir, FileFilter aFilter, bool aDeleteExinstingFiles, bool aCreateEmptyDir)
		{
			if (!this.exists())
			{
				return 0;
			}
			if (!aDstDir.exists())
			{
				aDstDir.mkdirs();
			}
			int count = 0;
			foreach (File file in this.getMyFiles(aFilter, true))
			{
				if (file.isFile())
				{
					((CXFile)file).copyTo(aDstDir, file.getName(), aDeleteExinstingFiles);
					count++;
				}
				else
				{
					if (file.isDirectory())
					{
						count += ((CXFileDir)file).copyTo(new CXFileDir(aDstDir.getAbsolutePath(), file.getName()), aFilter, aDeleteExinstingFiles, aCreateEmptyDir);
					}
				}
			}
			// count covers files from the whole branch. With none copied and aCreateEmptyDir
			// false, the destination is deleted, which succeeds on disk only if it is empty.
			if (count == 0 && !aCreateEmptyDir)
			{
				aDstDir.delete();
			}
			return count;
		}

		// Deletes aDstDir entirely, then moves everything with overwriting and empty directories
		// kept. Source directories are deleted as they become empty.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		[LineNumberTable(new byte[]
		{
			158,
			234,
			162,
			104
		})]
		public virtual int moveTo(CXFileDir aDstDir)
		{
			aDstDir.remove();
			return this.moveTo(aDstDir, null, true, true);
		}

		// Deletes aDstDir entirely, then moves the entries aFilter accepts; rejected files stay in
		// the source.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		[LineNumberTable(new byte[]
		{
			158,
			231,
			98,
			104
		})]
		public virtual int moveTo(CXFileDir aDstDir, FileFilter aFilter)
		{
			aDstDir.remove();
			return this.moveTo(aDstDir, aFilter, true, true);
		}

		// Builds the path only; nothing is created on disk until createHierarchy or mkdirs is
		// called.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(714)]
		public virtual CXFileDir addSubDir(string aSubDir)
		{
			return new CXFileDir(base.getAbsolutePath(), aSubDir);
		}

		// With a null filter remove accepts every file, so the whole tree below is deleted while
		// this directory stays.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		[LineNumberTable(726)]
		public virtual int clean()
		{
			return this.clean(null);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(811)]
		public static FileFilter getExcluderExtension(string aListExt)
		{
			return CXFileDir.getExcluderExtension(aListExt, null);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(832)]
		public static FileFilter getExcluderSubPath(string aListSubPath)
		{
			return CXFileDir.getExcluderSubPath(aListSubPath, null);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(853)]
		public static FileFilter getFilterSubPath(string aListSubPath)
		{
			return CXFileDir.getFilterSubPath(aListSubPath, null);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(894)]
		public static FileFilter getExcluderSvn()
		{
			return CXFileDir.getExcluderSvn(null);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(902)]
		public static FileFilter getFilterSvn()
		{
			return CXFileDir.getFilterSvn(null);
		}

		// Returns the instance built at class load from getTempAbsolutePath.
		[LineNumberTable(948)]
		public static CXFileDir getTempDir()
		{
			return CXFileDir.sTempDir;
		}

		// With no root, the joined parts form a path that starts with a separator.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(965)]
		public static CXFileDir newInstance(params object[] aArgs)
		{
			return CXFileDir.newInstance((CXFileDir)null, aArgs);
		}

		// Checks the arguments, builds an extension filter and a charset, then runs dirToUtf8 over
		// srcDir.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		[LineNumberTable(new byte[]
		{
			158,
			152,
			161,
			67,
			108,
			127,
			32,
			115,
			121,
			136,
			115,
			124,
			107,
			127,
			19
		})]
		public static long dirToUtf8ByExt(CXFileDir srcDir, string extList, string aDefCharset, bool verbose)
		{
			if (srcDir == null || !srcDir.exists())
			{
				throw new Exception(new StringBuilder().append("srcDir not found [").append((srcDir != null) ? srcDir.getAbsolutePath() : "null").append("]").toString());
			}
			// A null or blank list is rejected instead of meaning all files.
			extList = ((extList != null) ? String.instancehelper_trim(extList) : "");
			if (String.instancehelper_length(extList) == 0)
			{
				throw new Exception("Files extensions list is empty (separator is ';')");
			}
			CXFileFilterExtension filter = new CXFileFilterExtension(extList);
			aDefCharset = ((aDefCharset != null) ? String.instancehelper_trim(aDefCharset) : "");
			// A null or blank charset name falls back to ISO-8859-1; Charset.forName throws on an
			// unknown name.
			Charset charset = (String.instancehelper_length(aDefCharset) == 0) ? Charset.forName("ISO-8859-1") : Charset.forName(aDefCharset);
			long count = CXFileDir.dirToUtf8(srcDir, filter, charset, verbose);
			if (verbose)
			{
				global::java.lang.System.@out.println(new StringBuilder().append("dirToUtf8 : ").append(count).append(" files have been converted to utf-8").toString());
			}
			return count;
		}

		// Runs once at class load. When getTempAbsolutePath returns null, that null passes through
		// checkPath unchanged to the constructor.
		[LineNumberTable(new byte[]
		{
			158,
			166,
			167,
			240,
			85
		})]
		static CXFileDir()
		{
			CXFileDir.sTempDir = new CXFileDir(CXFileDir.getTempAbsolutePath());
			CXFileDir.sUserDir = new CXFileDir(global::java.lang.System.getProperty("user.dir"));
		}

		// Deserialization constructor that forwards to the base class.
		[HideFromJava]
		protected CXFileDir(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		private new const long serialVersionUID = 3257562910606570550L;

		// Null unless setScanListner was called; scanAllFiles copies it into each subdirectory
		// object it enters.
		private IXDirScanListener pDirScanListener;

		// Stays 0 on objects the caller creates; only scanAllFiles sets it, on subdirectory
		// objects.
		private int pScanLevel;

		// Set once in the static constructor and returned by getTempDir.
		private static CXFileDir sTempDir;

		// Set once in the static constructor from user.dir and returned by getUserDir.
		private static CXFileDir sUserDir;
	}
}
