// Stand-in for the OblaLio host's API (namespace OblaLio.Geometry): only what the adapter calls.
using System;

namespace OblaLio.Geometry
{
	public static class Accuracy
	{
		public const double DoubleAccuracy = 1E-12;
		public const double LengthAccuracy = 1E-08;

		public static bool EqualDoubles(double a, double b)
		{
			return Math.Abs(a - b) <= DoubleAccuracy;
		}
	}

	public struct Point3D
	{
		public Point3D(double x, double y, double z)
		{
			X = x;
			Y = y;
			Z = z;
		}

		public double X { get; }
		public double Y { get; }
		public double Z { get; }

		public static Vector operator -(Point3D a, Point3D b)
		{
			return new Vector(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
		}

		public static Point3D operator +(Point3D p, Vector v)
		{
			return new Point3D(p.X + v.X, p.Y + v.Y, p.Z + v.Z);
		}

		public static bool operator ==(Point3D a, Point3D b)
		{
			return (a - b).Magnitude <= Accuracy.LengthAccuracy;
		}

		public static bool operator !=(Point3D a, Point3D b)
		{
			return !(a == b);
		}

		public override bool Equals(object obj)
		{
			return obj is Point3D && this == (Point3D)obj;
		}

		public override int GetHashCode()
		{
			return 0;
		}
	}

	public struct Vector
	{
		public Vector(double x, double y, double z)
		{
			X = x;
			Y = y;
			Z = z;
		}

		public double X { get; }
		public double Y { get; }
		public double Z { get; }

		public double Magnitude
		{
			get { return Math.Sqrt(X * X + Y * Y + Z * Z); }
		}

		public Direction Direction
		{
			get { return new Direction(X, Y, Z); }
		}

		public static Vector operator +(Vector a, Vector b)
		{
			return new Vector(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
		}

		public static Vector operator *(Vector v, double s)
		{
			return new Vector(v.X * s, v.Y * s, v.Z * s);
		}

		internal double Dot(Vector v)
		{
			return X * v.X + Y * v.Y + Z * v.Z;
		}
	}

	public struct Direction
	{
		public Direction(double x, double y, double z)
		{
			double length = Math.Sqrt(x * x + y * y + z * z);
			X = x / length;
			Y = y / length;
			Z = z / length;
		}

		public double X { get; }
		public double Y { get; }
		public double Z { get; }

		public static Vector operator *(double s, Direction d)
		{
			return new Vector(d.X * s, d.Y * s, d.Z * s);
		}

		internal static Direction Cross(Direction a, Direction b)
		{
			return new Direction(a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X);
		}
	}

	public struct Box
	{
		Box(Point3D min, Point3D max)
		{
			m_nonEmpty = true;
			Min = min;
			Max = max;
		}

		public static Box Empty
		{
			get { return new Box(); }
		}

		public Point3D Min { get; }
		public Point3D Max { get; }

		public static Box operator +(Box a, Box b)
		{
			if (!a.m_nonEmpty)
				return b;
			if (!b.m_nonEmpty)
				return a;
			return new Box(new Point3D(Math.Min(a.Min.X, b.Min.X), Math.Min(a.Min.Y, b.Min.Y), Math.Min(a.Min.Z, b.Min.Z)),
				new Point3D(Math.Max(a.Max.X, b.Max.X), Math.Max(a.Max.Y, b.Max.Y), Math.Max(a.Max.Z, b.Max.Z)));
		}

		internal static Box Of(Point3D point)
		{
			return new Box(point, point);
		}

		readonly bool m_nonEmpty;
	}

	public struct Matrix
	{
		Matrix(double[] rows)
		{
			m_rows = rows;
		}

		public static Matrix Identity
		{
			get { return new Matrix(new double[] { 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0 }); }
		}

		public static Point3D operator *(Matrix m, Point3D p)
		{
			var r = m.m_rows;
			return new Point3D(r[0] * p.X + r[1] * p.Y + r[2] * p.Z + r[3],
				r[4] * p.X + r[5] * p.Y + r[6] * p.Z + r[7],
				r[8] * p.X + r[9] * p.Y + r[10] * p.Z + r[11]);
		}

		readonly double[] m_rows;
	}

	public struct Interval
	{
		public Interval(double low, double high)
		{
			Low = low;
			High = high;
		}

		public double Low { get; }
		public double High { get; }

		public double Span
		{
			get { return High - Low; }
		}
	}
}
