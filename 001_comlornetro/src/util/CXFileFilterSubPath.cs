using System.Collections.Generic;
using java.io;

namespace com.lornetro.util
{
	/**
	 * Filtre sur une partie du chemin : liste séparée par ';' ; un fichier correspond quand son
	 * chemin absolu contient l'une d'elles (séparateurs '/' ou '\' indifférents).
	 */
	public class CXFileFilterSubPath : CXFileFilter
	{
		private readonly List<string> pSubPaths = new List<string>();

		public CXFileFilterSubPath(string aListSubPath, FileFilter aSubFileFilter, bool aInclude) : base(aSubFileFilter, aInclude)
		{
			foreach (string lSubPath in splitList(aListSubPath))
			{
				pSubPaths.Add(CXFileBase.checkSeparator(lSubPath));
			}
		}

		protected override bool matches(File aFile)
		{
			string lPath = aFile.getAbsolutePath();
			return pSubPaths.Exists(s => lPath.Contains(s));
		}
	}
}
