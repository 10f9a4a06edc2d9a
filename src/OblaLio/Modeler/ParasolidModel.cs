/*
 * Turns trimmed curves into wire bodies and writes bodies to a file. Curves already backed by a
 * modeler tag are used directly, while lines get a temporary native line.
 */
namespace OblaLio.Modeler
{
	using System.Collections.Generic;
	using System.Linq;
	using OblaLio.Geometry;

	internal class ParasolidModel
	{
		public ISolidBody CreateCurve(ITrimmedCurve trimmedCurve)
		{
			var modelerCurve = trimmedCurve.Curve as ModelerCurve;
			if (modelerCurve != null)
			{
				return CreateWireBody(modelerCurve.GetTag(), trimmedCurve.Interval);
			}
			var line = trimmedCurve.Curve as ILine;
			if (line == null)
			{
				// Curves that are neither modeler curves nor lines give null.
				return null;
			}
			int lineTag = 0;
			var origin = new[] { line.Origin.X, line.Origin.Y, line.Origin.Z };
			var direction = new[] { line.Direction.X, line.Direction.Y, line.Direction.Z };
			if (Module1.LockedCall(() => Module1.PK_LINE_create(origin, direction, out lineTag)) != 0)
			{
				return null;
			}
			var body = CreateWireBody(lineTag, trimmedCurve.Interval);
			// The temporary line is deleted even when building the wire body failed.
			Module1.Call(() => Module1.PK_ENTITY_delete(lineTag));
			return body;
		}

		public void SaveBody(string fileName, ICollection<ISolidBody> bodies, ModelerFileSaveOptions options)
		{
			// Each body must be a ParasolidBodyWrapper, because GetPK casts it to read its tag.
			var tags = bodies.Select(ParasolidBodyWrapper.GetPK).ToArray();
			Module1.Call(() => Module1.PK_PART_transmit(tags.Length, tags, fileName));
		}

		static ISolidBody CreateWireBody(int curve, Interval interval)
		{
			int body = 0;
			// A nonzero result counts as failure and gives null instead of a body.
			if (Module1.LockedCall(() => Module1.PK_CURVE_make_wire_body(curve, interval.Low, interval.High, out body)) != 0)
			{
				return null;
			}
			return new ParasolidBodyWrapper(body);
		}
	}
}
