// Stand-in for the OblaLio host's API (namespace OblaLio.Modeler): only what the adapter calls.
using System;
using System.Collections.Generic;
using OblaLio.Geometry;

namespace OblaLio.Modeler
{
	public interface IEdge
	{
	}

	public interface IVertex
	{
	}

	public interface IModelerReport
	{
	}

	public interface IModelerContainerReport
	{
		string DumpDetailedReport();
	}

	public interface ITopology
	{
		bool IsDeleted { get; }
	}

	public interface ISolidBody : IDisposable
	{
	}

	public interface IBodyInternal
	{
		int RGB { get; set; }
	}

	public class ModelerFileSaveOptions
	{
		public ModelerFileSaveOptions(bool binary)
		{
		}
	}

	public interface ISketchModeler
	{
		ITrimmedCurve CreateTrimmedBSplineCurve(int order, int ctrlPntsNum, IList<double> knots, IList<double> coordinates,
			IList<double> weights, double lengthTol, double knotTol);
	}

	public interface IModelerService
	{
		void RemoveSurfaceKnot(int degreeU, int degreeV, int ctrlPntsNumU, int ctrlPntsNumV, IList<double> knotsU,
			IList<double> knotsV, IList<Point3D> ctrlPoints, IList<double> weights, double knot, ref int factor,
			int direction, double removeTol);
	}
}
