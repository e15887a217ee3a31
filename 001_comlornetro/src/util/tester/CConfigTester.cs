using System;
using System.Runtime.Serialization;
using IKVM.Attributes;

namespace com.lornetro.util.tester
{
	/**
	 * Configuration d'un testeur, construite à partir des arguments de la ligne de commande.
	 */
	[Serializable]
	public class CConfigTester : java.lang.Object, ISerializable
	{
		private const long serialVersionUID = 1L;

		private readonly string[] pArgs;

		public CConfigTester(string[] aArgs)
		{
			pArgs = aArgs ?? new string[0];
		}

		/** Les arguments reçus. */
		public virtual string[] getArgs() => pArgs;

		/** Initialisation statique de la classe, appelée par les classes dérivées. */
		public static void staticInit()
		{
		}

		[HideFromJava]
		protected CConfigTester(SerializationInfo aInfo, StreamingContext aContext)
		{
			pArgs = (string[])aInfo.GetValue("args", typeof(string[]));
		}

		public virtual void GetObjectData(SerializationInfo aInfo, StreamingContext aContext)
		{
			aInfo.AddValue("args", pArgs);
		}
	}
}
