/*
 * Declares an opaque 8-byte value type that lets managed code hold a native std hasher.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace std
{
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	[NativeCppClass]
	internal struct _Fnv1a_hasher
	{
		private long opaque;
	}
}
