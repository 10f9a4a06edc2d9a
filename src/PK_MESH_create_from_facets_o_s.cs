/*
 * Declares an opaque 24-byte value type whose fields only native code reads.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 24)]
[NativeCppClass]
internal struct PK_MESH_create_from_facets_o_s
{
	private long opaque;
}
