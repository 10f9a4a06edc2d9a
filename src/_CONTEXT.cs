/*
 * Declares an opaque 1232-byte value type with a nested 512-byte union, which itself holds a
 * 416-byte struct.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 1232)]
[UnsafeValueType]
[NativeCppClass]
internal struct _CONTEXT
{
	private long opaque;

	[StructLayout(LayoutKind.Explicit, Size = 512)]
	[UnsafeValueType]
	[NativeCppClass]
	internal struct FltSaveUnion
	{
		/// <summary>
		/// The single placeholder sits at offset zero, and the declared Size supplies the remaining
		/// bytes.
		/// </summary>
		[FieldOffset(0)]
		private long opaque;

		[StructLayout(LayoutKind.Sequential, Size = 416)]
		[UnsafeValueType]
		[NativeCppClass]
		internal struct XmmRegisters
		{
			private long opaque;
		}
	}
}
