/*
 * Builds modeler geometry from B-spline data by passing counts and arrays to native create calls
 * and wrapping the returned tags. Parasolid holds one shared ParasolidModeler, which hands out new
 * models and a modeler service.
 */
namespace OblaLio.Modeler
{
	using System.Collections.Generic;
	using System.Linq;
	using System.Runtime.InteropServices;
	using OblaLio.Geometry;

	internal static class Parasolid
	{
		public static readonly ParasolidModeler Modeler = new ParasolidModeler();
	}

	internal class ParasolidModeler : ISketchModeler
	{
		public IModelerService ModelerService { get; } = new ParasolidService();

		public ParasolidModel CreateModel()
		{
			return new ParasolidModel();
		}

		public ISurface CreateBSplineSurface(int orderU, int orderV, int ctrlPntsNumU, int ctrlPntsNumV,
			[MarshalAs(UnmanagedType.U1)] bool uClosed, [MarshalAs(UnmanagedType.U1)] bool vClosed,
			[MarshalAs(UnmanagedType.U1)] bool uPeriodic, [MarshalAs(UnmanagedType.U1)] bool vPeriodic,
			IList<double> knotsU, IList<double> knotsV, IList<double> coordinates, IList<double> weights)
		{
			// A null weights list becomes an empty array, so a weight count of zero is passed.
			var weightArray = weights == null ? new double[0] : weights.ToArray();
			int surface = 0;
			// Booleans go to the native call as 1 or 0, and each list is sent with its count.
			Module1.Call(() => Module1.PK_BSURF_create(orderU, orderV, ctrlPntsNumU, ctrlPntsNumV,
				uClosed ? 1 : 0, vClosed ? 1 : 0, uPeriodic ? 1 : 0, vPeriodic ? 1 : 0,
				knotsU.Count, knotsU.ToArray(), knotsV.Count, knotsV.ToArray(),
				coordinates.Count, coordinates.ToArray(), weightArray.Length, weightArray, out surface));
			return new ModelerNurbsSurface(surface);
		}

		ITrimmedCurve ISketchModeler.CreateTrimmedBSplineCurve(int order, int ctrlPntsNum, IList<double> knots,
			IList<double> coordinates, IList<double> weights, double lengthTol, double knotTol)
		{
			int curve = 0;
			Module1.Call(() => Module1.PK_BCURVE_create(order, ctrlPntsNum, coordinates.Count, coordinates.ToArray(),
				weights.Count, weights.ToArray(), knots.Count, knots.ToArray(), out curve));
			// The trimmed range runs from knots[order - 1] to knots[ctrlPntsNum]; for order 4 with
			// 7 control points, that is knots[3] to knots[7].
			return new TrimmedCurve(new ModelerNurbsCurve(curve, true), new Interval(knots[order - 1], knots[ctrlPntsNum]));
		}
	}
}
