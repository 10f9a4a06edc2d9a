/*
 * Declares an opaque 96-byte value type whose fields only native code reads.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 96)]
[UnsafeValueType]
[NativeCppClass]
internal struct PK_MESH_fix_defects_o_s
{
	private long opaque;
}
