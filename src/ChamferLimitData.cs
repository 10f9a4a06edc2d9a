/*
 * Plain data holder pairing an edge and vertex with a position and direction.
 */
using OblaLio.Geometry;
using OblaLio.Modeler;

internal class ChamferLimitData
{
	public IEdge Edge;

	public IVertex Vertex;

	public Point3D Pos;

	public Vector Dir;
}
