namespace com.lornetro.util
{
	/**
	 * Exception de la librairie : un code et un message au format de String.format de Java.
	 */
	public class CException : java.lang.Exception
	{
		private readonly int pCode;

		public CException(int aCode, string aJavaFormat, object[] aArgs) : base(java.lang.String.format(aJavaFormat, aArgs))
		{
			pCode = aCode;
		}
	}
}
