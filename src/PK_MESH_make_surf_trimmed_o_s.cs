/*
 * Declares an opaque 56-byte value type whose bytes are laid out by native code.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 56)]
[UnsafeValueType]
[NativeCppClass]
internal struct PK_MESH_make_surf_trimmed_o_s
{
	private long opaque;
}
