/*
 * Exposes the faces around one edge as a read-only collection. Each enumeration builds a new
 * EdgeFacesEnumerator over the stored edge, so no face list is cached and every query walks the
 * edge again. Contains and ToString both run through that enumeration path.
 */
using System;

using OblaLio.Modeler;
using OblaLio.Settings;
using OblaLio.SettingsImpl;
using OblaLio.SettingsImpl.Utilities;


internal sealed class EdgeFaces : ReadOnlyCollection<IFace>, System.Collections.Generic.ICollection<IFace>
{
  private Edge m_edge;

  public EdgeFaces(Edge edge)
  {
    this.m_edge = edge;
  }

  public bool Contains(IFace face)
  {
    // A null face is rejected with an exception rather than being reported as absent.
    if (face == null)
    {
      throw new System.ArgumentNullException("ICollection<IFace>.Contains", "IFace face");
    }
    using (System.Collections.Generic.IEnumerator<IFace> enumerator = this.GetEnumerator())
    {
      while (enumerator.MoveNext())
      {
        // Interface-typed == compares references, so only the very same face object counts as a
        // match.
        if (enumerator.Current == face)
        {
          return true;
        }
      }
    }
    return false;
  }

  System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
  {
    return this.IEnumerable_GetEnumerator();
  }

  public System.Collections.Generic.IEnumerator<IFace> GetEnumerator()
  {
    return new EdgeFacesEnumerator(m_edge);
  }

  public System.Collections.IEnumerator IEnumerable_GetEnumerator()
  {
    return GetEnumerator();
  }

  public override sealed string ToString()
  {
    int tag = m_edge.GetTag();
    // The face count comes from the inherited Count.
    return string.Format("{0} ({1}): FaceCount = {2}", "Edge", tag, Count);
  }
}
