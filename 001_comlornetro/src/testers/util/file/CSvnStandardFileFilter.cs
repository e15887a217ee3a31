/*
 * Filters a directory listing by rejecting any file whose name contains the text .svn. The accept
 * method simply returns the result of isNotSvnDir.
 */
using System.Runtime.CompilerServices;

using IKVM.Attributes;

namespace com.lornetro.testers.util.file
{
	
	[SourceFile("CTesterSync.java")]
	internal class CSvnStandardFileFilter : java.lang.Object, java.io.FileFilter
	{
		
		private const string SVN_DIR_NAME = ".svn";
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {159, 110, 162, 105})]
		public CSvnStandardFileFilter()
		{
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable((ushort)139)]
		public virtual bool accept(java.io.File aFile)
		{
			return isNotSvnDir(aFile);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable((ushort)148)]
		private bool isNotSvnDir(java.io.File aFile)
		{
			// lastIndexOf returns -1 only when the text is absent, so a match anywhere in the name
			// rejects the file, e.g. "a.svn-base" as well as ".svn".
			return java.lang.String.instancehelper_lastIndexOf(aFile.getName(), SVN_DIR_NAME) == -1;
		}
	}
}
