namespace com.lornetro.util.rsrc
{
	/**
	 * Résultat de la lecture d'un texte : son contenu et l'encodage reconnu.
	 */
	public class CXRsrcTextReadInfo
	{
		private readonly string pContent;

		private readonly bool pAscii;

		private readonly bool pUtf8;

		public CXRsrcTextReadInfo(string aContent, bool aAscii, bool aUtf8)
		{
			pContent = aContent;
			pAscii = aAscii;
			pUtf8 = aUtf8;
		}

		/** Vrai si le texte ne contient que des caractères ASCII. */
		public virtual bool isAscii() => pAscii;

		/** Vrai si le texte, non ASCII, est en UTF-8 valide (avec ou sans BOM). */
		public virtual bool isUtf8() => pUtf8;

		/** Le texte lu, sans BOM. */
		public virtual string getContent() => pContent;
	}
}
