/*
 * Specializes CConfigTester for file testers without adding behavior. The public constructor hands
 * the argument array to the base, and the protected constructor rebuilds instances during
 * serialization.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.CompilerServices;

using IKVM.Attributes;

using com.lornetro.util.tester;

namespace com.lornetro.testers.util.file
{
	
	[Serializable]
	public class CConfigTesterFile : CConfigTester
	{
		new private const long serialVersionUID = 3257282543748461111L;
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {159, 137, 162, 106})]
		public CConfigTesterFile(string[] aArgs):base(aArgs)
		{
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public new static void staticInit()
		{
		}
		
		[HideFromJava]
		static CConfigTesterFile()
		{
			{
				// Runs the base class's static setup when this type is first used, so inherited
				// static state is ready before any instance exists.
				CConfigTester.staticInit();
			}
		}

		[HideFromJava]
		protected CConfigTesterFile(SerializationInfo a, StreamingContext b) : base(a, b)
		{
		}
	}
}
