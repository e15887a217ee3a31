using System;
using IKVM.Attributes;
using IO = System.IO;

namespace com.lornetro.util
{
	/**
	 * Fichier texte écrit en UTF-8, avec ou sans BOM.
	 */
	[Serializable]
	public class CXFileUtf8 : CXFileText
	{
		public CXFileUtf8(CXFileDir aParentDir, string aFileName) : base(aParentDir, aFileName)
		{
		}

		/** Ecrit tout le contenu en UTF-8 précédé du BOM. */
		[Throws(new string[] { "java.lang.Exception" })]
		public virtual void writeAll(string aContent)
		{
			IO.File.WriteAllText(getAbsolutePath(), aContent, new System.Text.UTF8Encoding(true));
		}

		/** Ecrit tout le contenu en UTF-8 sans BOM. */
		[Throws(new string[] { "java.lang.Exception" })]
		public virtual void writeAllNoBOM(string aContent)
		{
			IO.File.WriteAllText(getAbsolutePath(), aContent, new System.Text.UTF8Encoding(false));
		}
	}
}
