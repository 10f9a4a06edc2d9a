// Stand-in for the OblaLio host's API (namespace OblaLio.Geometry): the surfaces that a host hands in, and the surface interfaces.
using System;

namespace OblaLio.Geometry
{
	public class SurfaceEvaluation
	{
		public SurfaceEvaluation(Point3D point, Direction normal, Vector derivativeU, Vector derivativeV)
		{
			Point = point;
			Normal = normal;
			DerivativeU = derivativeU;
			DerivativeV = derivativeV;
		}

		public Point3D Point { get; }
		public Direction Normal { get; }
		public Vector DerivativeU { get; }
		public Vector DerivativeV { get; }
	}

	public interface ISurface
	{
	}

	public interface IHasSurface
	{
		SurfaceEvaluation ProjectPoint(Point3D point);
		SurfaceEvaluation Evaluate(double u, double v);
	}

	public class Plane : ISurface, IHasSurface
	{
		public Plane(Point3D origin, Direction dirX, Direction dirY)
		{
			m_origin = origin;
			m_dirX = dirX;
			m_dirY = dirY;
		}

		public SurfaceEvaluation ProjectPoint(Point3D point)
		{
			var offset = point - m_origin;
			return Evaluate(offset.Dot(1.0 * m_dirX), offset.Dot(1.0 * m_dirY));
		}

		public SurfaceEvaluation Evaluate(double u, double v)
		{
			return new SurfaceEvaluation(m_origin + u * m_dirX + v * m_dirY, Direction.Cross(m_dirX, m_dirY), 1.0 * m_dirX, 1.0 * m_dirY);
		}

		readonly Point3D m_origin;
		readonly Direction m_dirX, m_dirY;
	}

	public class Cylinder : ISurface, IHasSurface
	{
		public Cylinder(Point3D origin, Direction dirX, Direction dirY, double radius)
		{
			m_origin = origin;
			m_dirX = dirX;
			m_dirY = dirY;
			m_radius = radius;
		}

		public SurfaceEvaluation ProjectPoint(Point3D point)
		{
			var offset = point - m_origin;
			return Evaluate(Math.Atan2(offset.Dot(1.0 * m_dirY), offset.Dot(1.0 * m_dirX)), offset.Dot(1.0 * Direction.Cross(m_dirX, m_dirY)));
		}

		public SurfaceEvaluation Evaluate(double u, double v)
		{
			var radial = Math.Cos(u) * m_dirX + Math.Sin(u) * m_dirY;
			var axis = Direction.Cross(m_dirX, m_dirY);
			return new SurfaceEvaluation(m_origin + radial * m_radius + v * axis, radial.Direction,
				(-Math.Sin(u) * m_dirX + Math.Cos(u) * m_dirY) * m_radius, 1.0 * axis);
		}

		readonly Point3D m_origin;
		readonly Direction m_dirX, m_dirY;
		readonly double m_radius;
	}
}
