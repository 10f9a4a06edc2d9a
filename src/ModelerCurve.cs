/*
 * Wraps modeler curve entities by tag and frees an owned entity when the wrapper is finalized.
 * Evaluate reads a point and its first derivative at one parameter. The NURBS subclass fetches its
 * B-spline definition with a size query followed by a fill query.
 */
using OblaLio.Geometry;
using OblaLio.Modeler;

internal abstract class ModelerCurve : ModelObject, ICurve
{
  internal ModelerCurve(int curveTag, bool owns)
    : base(curveTag)
  {
    m_owns = owns;
  }

  ~ModelerCurve()
  {
    int tag = GetTag();
    // Deletion happens only for an owned curve whose tag is still live, which avoids deleting a
    // shared curve or one that is already gone.
    if (m_owns && !TagIsDeleted(tag))
    {
      Module1.Call(() => Module1.PK_ENTITY_delete(tag));
    }
  }

  public CurveEvaluation Evaluate(double param)
  {
    var point = new double[3];
    var derivative = new double[3];
    // Each of the two arrays receives x, y and z.
    Module1.Call(() => Module1.PK_CURVE_eval(GetTag(), param, point, derivative));
    return new CurveEvaluation(new Point3D(point[0], point[1], point[2]), new Vector(derivative[0], derivative[1], derivative[2]));
  }

  private bool m_owns;
}

internal class ModelerNurbsCurve : ModelerCurve, OblaLio.Geometry.IModelerNurbsCurve
{
  internal ModelerNurbsCurve(int curveTag, bool owns)
    : base(curveTag, owns)
  {
  }

  public BSplineData GetBSplineData()
  {
    var data = new BSplineData();
    Module1.Call(() =>
    {
      int order, count, rational, knotCount;
      // The first call passes null arrays, so it only returns the sizes. On error it returns early
      // and nothing is allocated.
      int error = Module1.PK_BCURVE_ask(GetTag(), out order, out count, out rational, out knotCount, null, null, null, null);
      if (error != 0)
      {
        return error;
      }
      // The modeler gives order, not degree. A cubic curve has order 4, which gives degree 3.
      data.Degree = order - 1;
      data.VertexDimension = 3;
      data.VertexArray = new double[3 * count];
      // A non-rational curve has no weights, so WeightsArray stays null.
      data.WeightsArray = rational != 0 ? new double[count] : null;
      data.KnotsArray = new double[knotCount];
      data.KnotMultiplicityArray = new int[knotCount];
      // The second call fills the arrays sized from the first call's counts, and its result
      // becomes the result of the whole call.
      return Module1.PK_BCURVE_ask(GetTag(), out order, out count, out rational, out knotCount,
        data.VertexArray, data.WeightsArray, data.KnotsArray, data.KnotMultiplicityArray);
    });
    return data;
  }
}

internal class ModelerProceduralCurve : ModelerCurve, OblaLio.Geometry.IModelerProceduralCurve
{
  internal ModelerProceduralCurve(int curveTag, bool owns)
    : base(curveTag, owns)
  {
  }
}
