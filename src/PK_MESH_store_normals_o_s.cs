/*
 * Declares an opaque 56-byte value type whose fields only native code reads.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 56)]
[NativeCppClass]
internal struct PK_MESH_store_normals_o_s
{
	private long opaque;
}
