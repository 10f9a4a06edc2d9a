/*
 * Wraps a native body tag, reads and sets its colour through native calls, and deletes the entity
 * on dispose.
 */
using System.Runtime.InteropServices;

using OblaLio.Modeler;

internal class ParasolidBodyWrapper : ModelObject, ISolidBody, ITopology, IBodyInternal
{
	internal ParasolidBodyWrapper(int bodyTag)
		: base(bodyTag)
	{
	}

	public static int GetPK(ISolidBody body)
	{
		return ((ParasolidBodyWrapper)body).GetTag();
	}

	/// <summary>
	/// A tag of 0 marks a released body.
	/// </summary>
	public bool IsDeleted
	{
		[return: MarshalAs(UnmanagedType.U1)]
		get { return GetTag() == 0; }
	}

	public int RGB
	{
		get
		{
			int rgb = 0;
			Module1.Call(() => Module1.PK_BODY_ask_colour(GetTag(), out rgb));
			return rgb;
		}
		set
		{
			Module1.Call(() => Module1.PK_BODY_set_colour(GetTag(), value));
		}
	}

	public void Dispose()
	{
		int tag = GetTag();
		// Deletion is skipped for a zero or already deleted tag, but the tag is released in every
		// case.
		if (tag != 0 && !TagIsDeleted(tag))
		{
			Module1.Call(() => Module1.PK_ENTITY_delete(tag));
		}
		ReleaseTag();
	}
}
