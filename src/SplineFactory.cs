using OblaLio.Geometry;
using OblaLio.Settings;
using OblaLio.SettingsImpl;

internal class SplineFactory
{
  public SplineFactory()
  {
  }
}
