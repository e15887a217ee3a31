using java.io;
using java.util;

namespace com.lornetro.util
{
	/**
	 * Liste de fichiers maintenue triée sur le chemin : chaque ajout prend sa place dans l'ordre.
	 */
	public class CXSortListFiles : ArrayList
	{
		public CXSortListFiles()
		{
		}

		/** Insère le fichier à sa place, après ceux de même chemin. */
		public override bool add(object aFile)
		{
			string lPath = ((File)aFile).getPath();
			int lPos = pItems.Count;
			while (lPos > 0 && string.CompareOrdinal(((File)pItems[lPos - 1]).getPath(), lPath) > 0)
			{
				lPos--;
			}
			pItems.Insert(lPos, aFile);
			return true;
		}
	}
}
