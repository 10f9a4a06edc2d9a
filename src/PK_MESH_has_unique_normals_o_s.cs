/*
 * Declares an opaque 4-byte value type, sized by one int, for native code.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
internal struct PK_MESH_has_unique_normals_o_s
{
	private int opaque;
}
