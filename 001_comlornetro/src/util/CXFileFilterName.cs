using System.Collections.Generic;
using System.Text.RegularExpressions;
using java.io;

namespace com.lornetro.util
{
	/**
	 * Filtre sur le nom : liste d'expressions régulières séparées par ';', chacune devant
	 * couvrir tout le nom.
	 */
	public class CXFileFilterName : CXFileFilter
	{
		private readonly List<Regex> pRegExps = new List<Regex>();

		public CXFileFilterName(string aListRegExp, FileFilter aSubFileFilter, bool aInclude) : base(aSubFileFilter, aInclude)
		{
			foreach (string lRegExp in splitList(aListRegExp))
			{
				pRegExps.Add(new Regex("^(?:" + lRegExp + ")\\z"));
			}
		}

		protected override bool matches(File aFile)
		{
			return pRegExps.Exists(r => r.IsMatch(aFile.getName()));
		}
	}
}
