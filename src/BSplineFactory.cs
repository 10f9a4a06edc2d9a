using OblaLio.Geometry;
using OblaLio.Settings;
using OblaLio.SettingsImpl;

internal class BSplineFactory
{
  public BSplineFactory()
  {
  }
}
