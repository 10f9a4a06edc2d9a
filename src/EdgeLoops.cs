/*
 * Exposes the loops that use one edge as a read-only collection. Every enumeration creates a new
 * EdgeLoopsEnumerator over the stored edge, so nothing is cached. Contains scans that enumeration
 * linearly, and ToString reports the edge tag with the inherited Count.
 */
using System;

using OblaLio.Modeler;
using OblaLio.Settings;
using OblaLio.SettingsImpl;
using OblaLio.SettingsImpl.Utilities;

internal sealed class EdgeLoops : ReadOnlyCollection<ILoop>, System.Collections.Generic.ICollection<ILoop>
{
  private Edge m_edge;

  public EdgeLoops(Edge edge)
  {
    this.m_edge = edge;
  }

  public bool Contains(ILoop loop)
  {
    // A null loop throws instead of returning false.
    if (loop == null)
    {
      throw new System.ArgumentNullException("ICollection<ILoop>.Contains", "ILoop loop");
    }
    using (System.Collections.Generic.IEnumerator<ILoop> enumerator = this.GetEnumerator())
    {
      while (enumerator.MoveNext())
      {
        // == on an interface type is reference equality, so an equal but distinct loop object does
        // not match.
        if (enumerator.Current == loop)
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

  public System.Collections.Generic.IEnumerator<ILoop> GetEnumerator()
  {
    return new EdgeLoopsEnumerator(m_edge);
  }

  public System.Collections.IEnumerator IEnumerable_GetEnumerator()
  {
    return GetEnumerator();
  }

  public override sealed string ToString()
  {
    return string.Format("{0} ({1}): LoopCount = {2}", "Edge", m_edge.GetTag(), Count);
  }
}
