/*
 * Marks a file as text; it only passes its two constructors on to CXFile.
 */
using System;

namespace com.lornetro.util
{
	/**
	 * Fichier texte.
	 */
	[Serializable]
	public class CXFileText : CXFile
	{
		public CXFileText(string aFullPath) : base(aFullPath)
		{
		}

		public CXFileText(CXFileDir aParentDir, string aFileName) : base(aParentDir, aFileName)
		{
		}
	}
}
