// Stand-in for the OblaLio host's API (namespace OblaLio.Geometry): the curves that a host hands in, and the curve interfaces.
namespace OblaLio.Geometry
{
	public class CurveEvaluation
	{
		public CurveEvaluation(Point3D point, Vector derivative)
		{
			Point = point;
			Derivative = derivative;
		}

		public Point3D Point { get; }
		public Vector Derivative { get; }
	}

	public interface ICurve
	{
		CurveEvaluation Evaluate(double param);
	}

	public interface ILine : ICurve
	{
		Point3D Origin { get; }
		Direction Direction { get; }
	}

	public interface ISpline : ICurve
	{
		BSplineData GetBSplineData();
	}

	public interface IModelerNurbsCurve : ISpline
	{
	}

	public interface IModelerProceduralCurve : ICurve
	{
	}

	public class BSplineData
	{
		public int Degree { get; set; }
		public int VertexDimension { get; set; }
		public double[] VertexArray { get; set; }
		public double[] KnotsArray { get; set; }
		public int[] KnotMultiplicityArray { get; set; }
		public double[] WeightsArray { get; set; }
	}

	public interface IBounded
	{
		Box GetBoundingBox(Matrix trans);
	}

	public interface ITrimmedCurve
	{
		ICurve Curve { get; }
		Interval Interval { get; }
		TCurve GetCurve<TCurve>() where TCurve : class, ICurve;
	}

	public class Line : ILine
	{
		public Line(Point3D origin, Direction direction)
		{
			Origin = origin;
			Direction = direction;
		}

		public Point3D Origin { get; }
		public Direction Direction { get; }

		public CurveEvaluation Evaluate(double param)
		{
			return new CurveEvaluation(Origin + param * Direction, 1.0 * Direction);
		}
	}

	public class TrimmedCurve : ITrimmedCurve, IBounded
	{
		const int Samples = 32;

		public TrimmedCurve(ICurve curve, Interval interval)
		{
			Curve = curve;
			Interval = interval;
		}

		public ICurve Curve { get; }
		public Interval Interval { get; }

		public TCurve GetCurve<TCurve>() where TCurve : class, ICurve
		{
			return Curve as TCurve;
		}

		public Box GetBoundingBox(Matrix trans)
		{
			Box box = Box.Empty;
			for (int i = 0; i <= Samples; i++)
				box = box + Box.Of(trans * Curve.Evaluate(Interval.Low + Interval.Span * i / Samples).Point);
			return box;
		}
	}

	public class LineSegment : TrimmedCurve
	{
		LineSegment(Point3D start, Point3D end)
			: base(new Line(start, (end - start).Direction), new Interval(0, (end - start).Magnitude))
		{
		}

		public static LineSegment Create(Point3D start, Point3D end)
		{
			return new LineSegment(start, end);
		}
	}
}
