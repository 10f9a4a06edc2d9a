/*
 * Base for collections that report read-only and reject every mutating call by throwing the same
 * read-only error.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using OblaLio;

internal abstract class ReadOnlyCollection<T>
{
	public virtual bool IsReadOnly
	{
		[return: MarshalAs(UnmanagedType.U1)]
		get
		{
			return true;
		}
	}

	public virtual void Add(T item)
	{
		throw Error.ReadOnly;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public virtual bool Remove(T item)
	{
		// Throws instead of returning false, even for items not present.
		throw Error.ReadOnly;
	}

	public virtual void Clear()
	{
		throw Error.ReadOnly;
	}
}
