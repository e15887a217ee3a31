using com.lornetro.testers.util.file;
using java.io;

namespace com.lornetro.util
{
	/**
	 * Filtre sur les éléments de Subversion, selon la règle de CSvnStandardFileFilter
	 * (un nom qui contient ".svn").
	 */
	public class CXFileFilterSvn : CXFileFilter
	{
		private readonly CSvnStandardFileFilter pSvnFilter = new CSvnStandardFileFilter();

		public CXFileFilterSvn(FileFilter aSubFileFilter, bool aInclude) : base(aSubFileFilter, aInclude)
		{
		}

		protected override bool matches(File aFile)
		{
			return !pSvnFilter.accept(aFile);
		}
	}
}
