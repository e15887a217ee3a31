/*
 * Matches a file when the extension of its name equals one of a ';'-separated list, ignoring case
 * and any leading dots; the base filter's accept adds the include or exclude mode and the
 * sub-filter.
 */
using System;
using System.Collections.Generic;
using java.io;

namespace com.lornetro.util
{
	/**
	 * Filtre sur l'extension du nom : liste séparée par ';' ("txt;java"), point facultatif,
	 * sans distinction de casse.
	 */
	public class CXFileFilterExtension : CXFileFilter
	{
		private readonly List<string> pExtensions = new List<string>();

		public CXFileFilterExtension(string aListExt) : this(aListExt, null, true)
		{
		}

		public CXFileFilterExtension(string aListExt, FileFilter aSubFileFilter, bool aInclude) : base(aSubFileFilter, aInclude)
		{
			foreach (string lExt in splitList(aListExt))
			{
				// TrimStart drops every leading dot, so ".txt" and "txt" give the same entry and
				// ".TXT;java" matches a.txt.
				pExtensions.Add(lExt.TrimStart('.'));
			}
		}

		protected override bool matches(File aFile)
		{
			string lExt = CXFileBase.getExtension(aFile.getName());
			return pExtensions.Exists(e => string.Equals(e, lExt, StringComparison.OrdinalIgnoreCase));
		}
	}
}
