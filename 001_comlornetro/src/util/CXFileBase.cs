using System;
using System.Runtime.Serialization;
using IKVM.Attributes;
using java.io;

namespace com.lornetro.util
{
	/**
	 * Base des fichiers et répertoires de la librairie : un java.io.File dont le chemin
	 * utilise le séparateur de la plateforme.
	 */
	[Serializable]
	public class CXFileBase : File
	{
		/** Nom du répertoire des méta-données d'une archive. */
		public const string META_INF = "META-INF";

		/** Préfixe des fichiers temporaires (3 caractères au moins). */
		public const string TMP = "cxf";

		public CXFileBase(string aFullPath) : base(checkSeparator(aFullPath))
		{
		}

		public CXFileBase(CXFileDir aParentDir, string aSubPath) : base(aParentDir, checkSeparator(aSubPath))
		{
		}

		public CXFileBase(string aParentDir, string aSubPath) : base(checkSeparator(aParentDir), checkSeparator(aSubPath))
		{
		}

		[HideFromJava]
		protected CXFileBase(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		/** Remplace chaque '/' et '\' par le séparateur de la plateforme. */
		public static string checkSeparator(string aPath)
		{
			return aPath?.Replace('/', File.separatorChar).Replace('\\', File.separatorChar);
		}

		/** Rend l'extension du nom (sans le point), ou une chaîne vide s'il n'en a pas. */
		public virtual string getExtension()
		{
			return getExtension(getName());
		}

		/** Rend l'extension du nom aName (sans le point), ou une chaîne vide s'il n'en a pas. */
		public static string getExtension(string aName)
		{
			int lPos = aName.LastIndexOf('.');
			return (lPos == -1) ? "" : aName.Substring(lPos + 1);
		}
	}
}
