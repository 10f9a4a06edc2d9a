/*
 * Builds an SPCurve from a curve and surface and returns it typed as ISPCurve.
 */
using OblaLio.Geometry;

namespace Parasolid
{
    internal class SPCurveFactory
    {
        public static OblaLio.Geometry.ISPCurve CreateSPCurve(ITrimmedCurve curve, ISurface surface)
        {
            return new SPCurve(curve, surface);
        }
    }
}
