// Stand-in for the part of the Java runtime's java.io package that com.lornetro.util calls,
// written on System.IO with Java's behaviour where the callers rely on it: paths are normalised
// (no duplicate or trailing separator), listFiles gives null for what is not a folder, delete
// refuses a folder that is not empty.
using System;
using System.Runtime.Serialization;
using IO = System.IO;

namespace java.io
{
	public interface FileFilter
	{
		bool accept(File aFile);
	}

	[Serializable]
	public class File : java.lang.Object, ISerializable
	{
		public static readonly char separatorChar = IO.Path.DirectorySeparatorChar;

		public static readonly string separator = separatorChar.ToString();

		private readonly string pPath;

		public File(string aPath)
		{
			pPath = normalize(aPath ?? throw new NullReferenceException("path"));
		}

		/** The child is kept under the parent, even when it starts with a separator. */
		public File(File aParent, string aChild) : this(aParent?.pPath, aChild)
		{
		}

		public File(string aParent, string aChild)
		{
			string lChild = normalize(aChild ?? throw new NullReferenceException("child"));
			if (aParent == null)
			{
				pPath = lChild;
			}
			else
			{
				string lParent = aParent.Length == 0 ? separator : normalize(aParent);
				pPath = normalize(lParent + separator + lChild);
			}
		}

		protected File(SerializationInfo aInfo, StreamingContext aContext)
		{
			pPath = aInfo.GetString("path");
		}

		public virtual void GetObjectData(SerializationInfo aInfo, StreamingContext aContext)
		{
			aInfo.AddValue("path", pPath);
		}

		private static string normalize(string aPath)
		{
			var lBuf = new System.Text.StringBuilder(aPath.Length);
			foreach (char lCh in aPath)
			{
				if (lCh != separatorChar || lBuf.Length == 0 || lBuf[lBuf.Length - 1] != separatorChar)
				{
					lBuf.Append(lCh);
				}
			}
			if (lBuf.Length > 1 && lBuf[lBuf.Length - 1] == separatorChar)
			{
				lBuf.Length--;
			}
			return lBuf.ToString();
		}

		public string getPath() => pPath;

		public string getAbsolutePath()
		{
			if (IO.Path.IsPathRooted(pPath))
			{
				return pPath;
			}
			string lUserDir = java.lang.System.getProperty("user.dir");
			return pPath.Length == 0 ? lUserDir : normalize(lUserDir + separator + pPath);
		}

		public string getName() => pPath.Substring(pPath.LastIndexOf(separatorChar) + 1);

		/** The path up to its last separator, or null when it has none. */
		public string getParent()
		{
			int lPos = pPath.LastIndexOf(separatorChar);
			if (lPos > 0)
			{
				return pPath.Substring(0, lPos);
			}
			return lPos == 0 && pPath.Length > 1 ? separator : null;
		}

		public bool exists() => isFile() || isDirectory();

		public bool isFile() => IO.File.Exists(getAbsolutePath());

		public bool isDirectory() => IO.Directory.Exists(getAbsolutePath());

		public bool canWrite() => exists() && (IO.File.GetAttributes(getAbsolutePath()) & IO.FileAttributes.ReadOnly) == 0;

		/** The items of this folder, or null when it is not a folder. */
		public File[] listFiles()
		{
			return listFiles(null);
		}

		public File[] listFiles(FileFilter aFilter)
		{
			if (!isDirectory())
			{
				return null;
			}
			var lFiles = new System.Collections.Generic.List<File>();
			foreach (string lEntry in IO.Directory.GetFileSystemEntries(getAbsolutePath()))
			{
				var lFile = new File(this, IO.Path.GetFileName(lEntry));
				if (aFilter == null || aFilter.accept(lFile))
				{
					lFiles.Add(lFile);
				}
			}
			return lFiles.ToArray();
		}

		/** Makes this folder when its parent exists. */
		public bool mkdir()
		{
			string lParent = IO.Path.GetDirectoryName(getAbsolutePath());
			if (exists() || (lParent != null && !IO.Directory.Exists(lParent)))
			{
				return false;
			}
			IO.Directory.CreateDirectory(getAbsolutePath());
			return true;
		}

		/** Makes this folder and the missing parents; false when it exists or cannot be made. */
		public bool mkdirs()
		{
			if (exists())
			{
				return false;
			}
			try
			{
				IO.Directory.CreateDirectory(getAbsolutePath());
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/** Deletes a file or an empty folder; false when it is missing or cannot be deleted. */
		public virtual bool delete()
		{
			try
			{
				if (isFile())
				{
					IO.File.Delete(getAbsolutePath());
					return true;
				}
				if (isDirectory() && listFiles().Length == 0)
				{
					IO.Directory.Delete(getAbsolutePath());
					return true;
				}
			}
			catch (Exception)
			{
			}
			return false;
		}

		/** Makes an empty file of a new name in the system's temp folder. */
		public static File createTempFile(string aPrefix, string aSuffix)
		{
			if (aPrefix.Length < 3)
			{
				throw new ArgumentException("Prefix string too short");
			}
			string lPath = IO.Path.Combine(IO.Path.GetTempPath(), aPrefix + Guid.NewGuid().ToString("N") + (aSuffix ?? ".tmp"));
			IO.File.WriteAllBytes(lPath, new byte[0]);
			return new File(lPath);
		}

		public override string ToString() => pPath;
	}

	public class IOException : java.lang.Exception
	{
		public IOException(string aMessage) : base(aMessage) { }
	}

	public abstract class InputStream
	{
		public abstract byte[] readAllBytes();

		public abstract void close();
	}

	public class FileInputStream : InputStream
	{
		private readonly IO.FileStream pStream;

		public FileInputStream(File aFile)
		{
			pStream = IO.File.OpenRead(aFile.getAbsolutePath());
		}

		public override byte[] readAllBytes()
		{
			var lBuf = new IO.MemoryStream();
			pStream.CopyTo(lBuf);
			return lBuf.ToArray();
		}

		public override void close() => pStream.Dispose();
	}

	public class StringWriter
	{
		internal readonly System.Text.StringBuilder pBuf = new System.Text.StringBuilder();

		public string toString() => pBuf.ToString();
	}

	public class PrintWriter
	{
		private readonly StringWriter pWriter;

		public PrintWriter(StringWriter aWriter)
		{
			pWriter = aWriter;
		}

		public void println(string aLine) => pWriter.pBuf.Append(aLine).Append('\n');
	}
}
