using System;
using com.lornetro.util;
using java.io;

namespace com.lornetro.example
{
	/**
	 * Exemple : parcourt les fichiers texte d'un répertoire ayant l'une des extensions données,
	 * hors répertoires .svn, en affichant chacun avec son niveau, puis convertit en UTF-8 ceux
	 * qui ne le sont pas.
	 * Usage : Example <répertoire> <extensions séparées par ';'>
	 */
	public class Program : IXDirScanListener
	{
		public static int Main(string[] aArgs)
		{
			if (aArgs.Length != 2)
			{
				System.Console.Error.WriteLine("Usage: Example <folder> <extensions, e.g. txt;java>");
				return 1;
			}
			CXFileDir lDir = new CXFileDir(aArgs[0]);
			lDir.setScanListner(new Program());
			FileFilter lFilter = CXFileDir.getExcluderSvn(CXFileDir.getFilterExtension(aArgs[1]));
			CXSortListFiles lFiles = lDir.scanAllTextFiles(lFilter, true);
			System.Console.WriteLine(lFiles.size() + " text files found");
			lDir.setScanListner(null);
			long lCount = CXFileDir.dirToUtf8(lDir, lFilter, java.nio.charset.Charset.forName("ISO-8859-1"), true);
			System.Console.WriteLine(lCount + " files converted to UTF-8");
			return 0;
		}

		public void listenOneFile(int aLevel, int aIndex, File aFile)
		{
			if (aFile.isFile())
			{
				System.Console.WriteLine("level " + aLevel + " : " + aFile.getAbsolutePath());
			}
		}

		public void listenEndScan()
		{
			System.Console.WriteLine("End of scan");
		}
	}
}
