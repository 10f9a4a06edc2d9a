/*
 * Wraps an edge to give its curve and tolerance, plus an EdgeFixed flag that is held only in this
 * wrapper and starts as false.
 */
using OblaLio.Geometry;
using OblaLio.Settings;
using OblaLio.SettingsImpl;
using OblaLio.Modeler;

internal sealed class EdgeGeometry : OblaLio.Modeler.IEdgeGeometry
{
  private Edge m_edge;
  private bool m_edgeFixed;

  public EdgeGeometry(Edge edge)
  {
    m_edge = edge;
    m_edgeFixed = false;
  }

  public OblaLio.Modeler.IEdge Edge
  {
    get { return m_edge; }
  }

  public OblaLio.Geometry.ICurve Curve
  {
    get { return m_edge.Curve; }
  }

  public bool EdgeFixed
  {
    get { return m_edgeFixed; }

    set { this.m_edgeFixed = value; }
  }

  public double Tolerance
  {
    get
    {
      // An edge without precision reports 0, so callers cannot tell that case from a zero
      // precision.
      if (m_edge.HasPrecision)
      {
        return m_edge.Precision;
      }
      else
      {
        return 0;
      }
    }
  }
}
