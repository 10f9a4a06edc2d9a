// Stand-in for the OblaLio host's API (namespace OblaLio.Geometry): only what the adapter calls.
namespace OblaLio.Geometry
{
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
	}
}
