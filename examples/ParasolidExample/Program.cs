// The host's part: it creates the service and hands it curves, surfaces and bodies.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using OblaLio.Geometry;
using OblaLio.Modeler;

static class Example
{
	static void Main()
	{
		var service = new ParasolidOnlyService();

		// a degree 2 curve of three Bezier spans, the middle one 0.001 long
		var count = 7;
		// Ten knots for seven control points of degree 2 (7 + 2 + 1). The interior knots 1 and 2
		// each appear twice, which splits the curve into three Bezier spans of three control
		// points each, sharing the points at indices 2 and 4.
		var knots = new List<double> { 0, 0, 0, 1, 1, 2, 2, 3, 3, 3 };
		var points = new List<Point3D> { new Point3D(0, 0, 0), new Point3D(0.5, 0.5, 0), new Point3D(1, 0, 0),
			new Point3D(1.0005, 0.0005, 0), new Point3D(1.001, 0, 0), new Point3D(2, 1, 0), new Point3D(3, 0, 0) };
		// Flattens the points to x, y, z triples in order, as VertexDimension = 3 below expects.
		var vertices = points.SelectMany(p => new[] { p.X, p.Y, p.Z }).ToArray();
		// count is passed by ref and is rewritten to the control point count left after the call,
		// so it must start equal to points.Count.
		var removed = service.RemoveShortBezierSpan(2, ref count, knots, points, new List<double>(), 0.01);
		Console.WriteLine("RemoveShortBezierSpan: {0}, {1} control points, knots {2}", removed, count, string.Join(" ", knots));

		// the same curve as BSplineData, cleaned through the Parasolid modeler
		var data = new BSplineData { Degree = 2, VertexDimension = 3, VertexArray = vertices,
			KnotsArray = new double[] { 0, 1, 2, 3 }, KnotMultiplicityArray = new[] { 3, 2, 2, 3 } };
		// The same knots in compressed form: values 0 1 2 3 with multiplicities 3 2 2 3, which sum
		// to the ten knots used above. The output divides VertexArray.Length by 3 because the
		// vertices stay 3D.
		var cleaned = service.CleanUpBSplineData(data, 0.01);
		Console.WriteLine("CleanUpBSplineData: {0} vertices, knots {1}, multiplicities {2}", cleaned.VertexArray.Length / 3,
			string.Join(" ", cleaned.KnotsArray), string.Join(" ", cleaned.KnotMultiplicityArray));

		// a uv line along u on a cylinder of radius 2
		var cylinder = new Cylinder(new Point3D(0, 0, 0), new Direction(1, 0, 0), new Direction(0, 1, 0), 2);
		var uvCurve = LineSegment.Create(new Point3D(0, 0, 0), new Point3D(1, 0, 0));
		Console.WriteLine("Compute2DTol: 3D 0.01 is {0} in uv", service.Compute2DTol(cylinder, uvCurve, 0.01));

		// two segments on the plane z = 0
		var file = Path.Combine(Path.GetTempPath(), "trimmed-curves.txt");
		var plane = new Plane(new Point3D(0, 0, 0), new Direction(1, 0, 0), new Direction(0, 1, 0));
		var segments = new List<ITrimmedCurve> { LineSegment.Create(new Point3D(0, 0, 0), new Point3D(1, 0, 0)),
			LineSegment.Create(new Point3D(1, 0, 0), new Point3D(1, 1, 0)) };
		Console.WriteLine("SaveTrimmedCurves: {0}", service.SaveTrimmedCurves(file, segments, plane));
		Console.Write(File.ReadAllText(file));

		// the two segments as wire bodies, meeting at (1, 0, 0)
		var model = Parasolid.Modeler.CreateModel();
		var bodies = segments.Select(model.CreateCurve).ToList();
		var sewn = new List<ISolidBody>();
		// sewn[0] is read below, so this example needs DoStitching to return at least one body.
		Console.WriteLine("DoStitching: {0}, {1} body", ParasolidOnlyService.DoStitching(bodies, new[] { 0.01 }, sewn, true), sewn.Count);

		// the sewn body
		ParasolidOnlyService.DumpBody(file, sewn[0]);
		Console.WriteLine("DumpBody:");
		Console.Write(File.ReadAllText(file));
		// The same temp path holds first the saved curves and then the body dump, so it is deleted
		// only after both have been printed.
		File.Delete(file);
	}
}
