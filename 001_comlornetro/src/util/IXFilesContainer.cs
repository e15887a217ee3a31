using java.io;

namespace com.lornetro.util
{
	/**
	 * Conteneur de fichiers (un répertoire).
	 */
	public interface IXFilesContainer
	{
		/** Aucun filtre : tous les fichiers et répertoires sont pris. */
		public static readonly FileFilter NO_FILTER = null;
	}
}
