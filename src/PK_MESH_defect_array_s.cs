/*
 * Declares an opaque 16-byte value type whose fields only native code reads.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 16)]
[NativeCppClass]
internal struct PK_MESH_defect_array_s
{
	private long opaque;
}
