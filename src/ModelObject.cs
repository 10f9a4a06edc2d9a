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

	private int m_tag;
}
