using java.io;

namespace com.lornetro.util
{
	/**
	 * Traitement appliqué à chaque fichier d'un répertoire.
	 */
	public interface IXFileProcessor
	{
		/** Traite le fichier ; false arrête le parcours. */
		bool processFile(File aFile);
	}
}
