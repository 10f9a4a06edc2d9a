using OblaLio.Geometry;
using OblaLio.Modeler;
using OblaLio.Settings;
using OblaLio.SettingsImpl;

internal class ModelerNurbsCurve : ModelerCurve, OblaLio.Geometry.IModelerNurbsCurve
{
  internal ModelerNurbsCurve(int curveTag, bool owns)
    : base(curveTag, owns)
  {
  }
}

internal class ModelerProceduralCurve : ModelerCurve, OblaLio.Geometry.IModelerProceduralCurve
{
  internal ModelerProceduralCurve(int curveTag, bool owns)
    : base(curveTag, owns)
  {
  }
}
