using System;
using IKVM.Attributes;
using IO = System.IO;

namespace com.lornetro.util
{
	/**
	 * Fichier pouvant être copié ou déplacé dans un répertoire.
	 */
	[Serializable]
	public class CXFile : CXFileBase
	{
		public CXFile(string aFullPath) : base(aFullPath)
		{
		}

		public CXFile(CXFileDir aParentDir, string aFileName) : base(aParentDir, aFileName)
		{
		}

		/**
		 * Copie le fichier dans aDstDir sous le nom aName. Un fichier existant n'est remplacé
		 * que si aDeleteExisting est vrai ; sinon il est conservé et la méthode rend false.
		 */
		[Throws(new string[] { "java.lang.Exception" })]
		public virtual bool copyTo(CXFileDir aDstDir, string aName, bool aDeleteExisting)
		{
			CXFile lDst = new CXFile(aDstDir, aName);
			if (lDst.exists() && !aDeleteExisting)
			{
				return false;
			}
			IO.File.Copy(getAbsolutePath(), lDst.getAbsolutePath(), true);
			return true;
		}

		/**
		 * Déplace le fichier dans aDstDir sous le nom aName. Un fichier existant n'est remplacé
		 * que si aDeleteExisting est vrai ; sinon les deux fichiers restent et la méthode rend false.
		 */
		[Throws(new string[] { "java.lang.Exception" })]
		public virtual bool moveTo(CXFileDir aDstDir, string aName, bool aDeleteExisting)
		{
			CXFile lDst = new CXFile(aDstDir, aName);
			if (lDst.exists() && !aDeleteExisting)
			{
				return false;
			}
			IO.File.Move(getAbsolutePath(), lDst.getAbsolutePath(), true);
			return true;
		}
	}
}
