using System.Collections.Generic;
using java.io;

namespace com.lornetro.util
{
	/**
	 * Règle commune des filtres de fichiers : une liste de valeurs séparées par ';', un mode
	 * inclusion ou exclusion, et un sous-filtre qui doit accepter aussi.
	 * En inclusion, les répertoires passent toujours, pour que le parcours les visite ;
	 * en exclusion, un répertoire qui correspond est écarté avec son contenu.
	 */
	public abstract class CXFileFilter : java.lang.Object, FileFilter
	{
		private readonly FileFilter pSubFileFilter;

		private readonly bool pInclude;

		protected CXFileFilter(FileFilter aSubFileFilter, bool aInclude)
		{
			pSubFileFilter = aSubFileFilter;
			pInclude = aInclude;
		}

		/** Découpe la liste sur ';', sans les valeurs vides. */
		protected static List<string> splitList(string aList)
		{
			var lValues = new List<string>();
			foreach (string lValue in (aList ?? "").Split(';'))
			{
				string lTrimmed = lValue.Trim();
				if (lTrimmed.Length > 0)
				{
					lValues.Add(lTrimmed);
				}
			}
			return lValues;
		}

		/** Vrai si le fichier correspond à une valeur de la liste. */
		protected abstract bool matches(File aFile);

		public virtual bool accept(File aFile)
		{
			bool lAccepted = (pInclude && aFile.isDirectory()) || (matches(aFile) == pInclude);
			return lAccepted && (pSubFileFilter == null || pSubFileFilter.accept(aFile));
		}
	}
}
