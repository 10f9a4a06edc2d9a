/*
 * Holds an integer tag for a model object, lets callers read or zero it, and checks through
 * Module1.PK_ENTITY_is whether a tag is deleted.
 */
using System.Runtime.InteropServices;

internal abstract class ModelObject
{
	protected ModelObject(int tag)
	{
		m_tag = tag;
	}

	public override string ToString()
	{
		return string.Format("{0} ({1})", GetType().Name, m_tag);
	}

	public int GetTag()
	{
		return m_tag;
	}

	public void ReleaseTag()
	{
		m_tag = 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public static bool TagIsDeleted(int tag)
	{
		int isEntity = 0;
		Module1.Call(() => Module1.PK_ENTITY_is(tag, out isEntity));
		// A zero result from the check counts as deleted.
		return isEntity == 0;
	}

	private int m_tag;
}
