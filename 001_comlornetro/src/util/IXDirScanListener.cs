using java.io;

namespace com.lornetro.util
{
	/**
	 * Ecouteur d'un parcours de répertoire.
	 */
	public interface IXDirScanListener
	{
		/** Un élément trouvé, avec la profondeur du parcours (0 au départ) et son rang à ce niveau. */
		void listenOneFile(int aLevel, int aIndex, File aFile);

		/** Fin du parcours, signalée une fois. */
		void listenEndScan();
	}
}
