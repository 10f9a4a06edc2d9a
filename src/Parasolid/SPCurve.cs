/*
 * Pairs a trimmed curve with a surface and answers curve, interval and geometry queries by
 * forwarding them to that trimmed curve, which is cast to IHasGeometry for the geometry calls. The
 * extreme-point search instead builds a 3D curve at LengthAccuracy and asks it, so it depends on
 * that conversion result implementing IHasExtremePoints. The sub-curve list is always empty.
 * Disposal releases nothing here, and subclasses may override it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Security.Permissions;

using OblaLio.Geometry;

namespace Parasolid
{
    [Serializable]
    internal partial class SPCurve : ISPCurve, IDeserializationCallback, IDisposable
    {
        private ISurface surface;
        /// <summary>
        /// Excluded from serialization, so only the surface is written with a serialized instance.
        /// </summary>
        [NonSerialized]
        private ITrimmedCurve curve;
        protected SPCurve()
        {
        }

        public SPCurve(ITrimmedCurve curve, ISurface surface)
        {
            this.curve = curve;
            this.surface = surface;
        }

        public virtual ITrimmedCurve GetCurve()
        {
            return this.curve;
        }

        public virtual ISurface GetSurface()
        {
            return this.surface;
        }

        public virtual void OnDeserialization(object sender)
        {
        }

        public override string ToString()
        {
            // The format string has no placeholders, so the type text is fixed whatever the curve
            // is.
            return string.Format("SPCurve, type = BCurve", new object[0]);
        }

        public virtual ICurve Curve
        {
            get
            {
                return this.curve.Curve;
            }
        }

        /// <summary>
        /// Goes through GetGeometry, so it has the same cast requirement on the curve.
        /// </summary>
        public virtual TCurve GetCurve<TCurve>() where TCurve : class, ICurve
        {
            return this.GetGeometry<TCurve>();
        }

        public virtual Interval Interval
        {
            get
            {
                return this.curve.Interval;
            }
        }

        public virtual IList<ITrimmedCurve> SubCurves
        {
            get
            {
                // A shared empty list: this curve reports no pieces.
                return OblaLio.Collections.EmptyList<ITrimmedCurve>.Default;
            }
        }

        public virtual bool TryGetExtremePoint(Direction dir1, Direction dir2, Direction dir3, ModelerBehavior modelerBehavior, ref Point3D extremePoint)
        {
            // The ref argument is passed on as out, so any value the caller puts in it is
            // overwritten, not read.
            return ((IHasExtremePoints)this.ToCurve3D(Accuracy.LengthAccuracy)).TryGetExtremePoint(dir1, dir2, dir3, modelerBehavior, out extremePoint);
        }

        public virtual bool TryGetExtremePoint(Direction dir1, Direction dir2, Direction dir3, ref Point3D extremePoint)
        {
            return this.TryGetExtremePoint(dir1, dir2, dir3, ModelerBehavior.OblaLio, ref extremePoint);
        }

        public virtual TGeometry GetGeometry<TGeometry>() where TGeometry : class, IGeometry
        {
            return ((IHasGeometry)this.curve).GetGeometry<TGeometry>();
        }

        public virtual bool IsGeometry<TGeometry>() where TGeometry : class, IGeometry
        {
            return ((IHasGeometry)this.curve).IsGeometry<TGeometry>();
        }

        public virtual GeometryComparison CompareGeometry(IHasGeometry other)
        {
            // A null comparand is reported as different without calling the wrapped curve.
            if (other == null)
            {
                return GeometryComparison.Different;
            }
            return ((IHasGeometry)this.curve).CompareGeometry(other);
        }

        protected virtual IGeometry IBoundedGeometry_Geometry
        {
            get
            {
                return this.Curve;
            }
        }

        protected virtual void Dispose(bool disposing)
        {
        }

        public void Dispose()
        {
            this.Dispose(true);
            // Follows the standard dispose pattern, so a subclass can add cleanup in
            // Dispose(bool).
            GC.SuppressFinalize(this);
        }
    }
}
