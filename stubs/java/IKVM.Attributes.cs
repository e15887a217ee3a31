// Stand-in: the IKVM attributes that the converted Java code carries. They only record what the
// Java compiler knew (line numbers, thrown exceptions, generic signatures); nothing reads them.
using System;

namespace IKVM.Attributes
{
	[AttributeUsage(AttributeTargets.All)]
	public sealed class LineNumberTableAttribute : Attribute
	{
		public LineNumberTableAttribute(byte[] aTable) { }

		public LineNumberTableAttribute(ushort aLine) { }
	}

	[AttributeUsage(AttributeTargets.All)]
	public sealed class ThrowsAttribute : Attribute
	{
		public ThrowsAttribute(string[] aClasses) { }
	}

	[AttributeUsage(AttributeTargets.All)]
	public sealed class SignatureAttribute : Attribute
	{
		public SignatureAttribute(string aSignature) { }
	}

	[AttributeUsage(AttributeTargets.All)]
	public sealed class ImplementsAttribute : Attribute
	{
		public ImplementsAttribute(string[] aInterfaces) { }
	}

	[AttributeUsage(AttributeTargets.All)]
	public sealed class HideFromJavaAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.All)]
	public sealed class SourceFileAttribute : Attribute
	{
		public SourceFileAttribute(string aFile) { }
	}
}
