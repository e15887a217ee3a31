using System.Text;
using java.io;
using java.nio.charset;

namespace com.lornetro.util.rsrc
{
	/**
	 * Lecteur de textes qui reconnaît l'ASCII et l'UTF-8, et lit les autres dans le jeu de
	 * caractères par défaut donné.
	 */
	public class CXRsrcTextUnicodeReader
	{
		private static readonly byte[] UTF8_BOM = { 0xEF, 0xBB, 0xBF };

		/**
		 * Lit tout le flux puis le ferme. aForcedCharset, s'il est donné, est employé sans
		 * recherche ; sinon un texte ASCII ou UTF-8 valide est reconnu, et tout autre texte est
		 * décodé avec aDefCharset.
		 */
		public static CXRsrcTextReadInfo readAll(InputStream aStream, Charset aForcedCharset, Charset aDefCharset)
		{
			byte[] lBytes;
			try
			{
				lBytes = aStream.readAllBytes();
			}
			finally
			{
				aStream.close();
			}
			if (aForcedCharset != null)
			{
				return new CXRsrcTextReadInfo(aForcedCharset.Encoding.GetString(lBytes), false, false);
			}
			bool lAscii = System.Array.TrueForAll(lBytes, b => b < 0x80);
			bool lBom = lBytes.Length >= 3 && lBytes[0] == UTF8_BOM[0] && lBytes[1] == UTF8_BOM[1] && lBytes[2] == UTF8_BOM[2];
			int lStart = lBom ? 3 : 0;
			try
			{
				string lText = new UTF8Encoding(false, true).GetString(lBytes, lStart, lBytes.Length - lStart);
				return new CXRsrcTextReadInfo(lText, lAscii, !lAscii);
			}
			catch (DecoderFallbackException)
			{
				return new CXRsrcTextReadInfo(aDefCharset.Encoding.GetString(lBytes), false, false);
			}
		}
	}
}
