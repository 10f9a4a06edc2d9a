/*
 * An empty internal class with only a parameterless constructor and no state.
 */
using OblaLio.Geometry;

internal class SplineFactory
{
  public SplineFactory()
  {
  }
}
