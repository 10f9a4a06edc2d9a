/*
 * An empty internal class with only a parameterless constructor and no state.
 */
using OblaLio.Geometry;

internal class BSplineFactory
{
  public BSplineFactory()
  {
  }
}
