/*
 * Wraps a modeler surface tag as a model object that implements ISurface.
 */
using OblaLio.Geometry;

internal class ModelerNurbsSurface : ModelObject, ISurface
{
	internal ModelerNurbsSurface(int surfaceTag)
		: base(surfaceTag)
	{
	}
}
