/*
 * Exports trimmed curves to a modeler file and repairs degenerate B-spline curve and surface data.
 * The two SaveTrimmedCurves overloads turn each curve into a body through a fresh Parasolid model,
 * optionally add colored reference lines sized from the curves' bounding box, save all bodies in
 * one call and then dispose them. CleanUpBSplineData unpacks BSplineData into flat knot, point and
 * weight lists, hands them to RemoveShortBezierSpan, and rebuilds a curve only when spans were
 * dropped. The surface helpers read control points as a U-major grid, index u * ctrlPntsNumV + v,
 * and report changed control point counts through ref parameters. ForceRemoveSurfaceKnots removes
 * interior knots along the collapsed direction and then calls CheckAndAdjustControlPoints to pull
 * apart points that still coincide before building the surface.
 */
namespace OblaLio.Modeler
{
	using System.Collections.Generic;
	using System.Runtime.InteropServices;
	using OblaLio.Geometry;

	public partial class ParasolidService : IModelerService
	{
		public virtual void ReplaceSliverFaces(ISolidBody solidBody)
		{
		}

		/// <summary>
		/// Returns false without creating a model when the collection is empty; otherwise returns
		/// true after saving, even if some curves yielded no body, because curves for which
		/// CreateCurve returns null are simply left out of the file.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool SaveTrimmedCurves(string filename,
			ICollection<ITrimmedCurve> trimmedCurves, ISurface scSurface)
		{
			// do not save if trimmedCurve count == 0
			if (trimmedCurves.Count == 0)
			{
				return false;
			}
			IList<ISolidBody> list = new List<ISolidBody>();

			// model to build solid body to export
			var model = Parasolid.Modeler.CreateModel();
			foreach (var trimCurve in trimmedCurves)
			{
				// create a solid from line segment
				var solidBody = model.CreateCurve(trimCurve);
				// add to the list
				if (solidBody != null)
				{
					list.Add(solidBody);
				}
			}

			if (scSurface != null)
			{
				// build reference axis to projected point
				Box bBox = Box.Empty;
				// Boxes are taken with the identity matrix and unioned starting from Box.Empty, so
				// bBox covers every curve in its own coordinates.
				var m = Matrix.Identity;
				foreach (var tCurve in trimmedCurves)
				{
					Box box = ((IBounded)tCurve).GetBoundingBox(m);
					bBox = bBox + box;
				}

				// Example: bounds (0,0,0) to (20,10,5) give sizeX 2 and sizeY 1, so margin is 2
				// and the point projected onto the surface is (-2,-2,-2).
				var min = bBox.Min;
				var max = bBox.Max;
				// 10% of boundary box max edge 
				double sizeX = (max.X - min.X) * 0.1;
				double sizeY = (max.Y - min.Y) * 0.1;
				// Only the X and Y extents feed the margin; if all curves share one X and one Y
				// value the margin is 0 and the reference line collapses to a point.
				double margin = System.Math.Max(sizeX, sizeY);

				// build a ref line for the projected point
				var refPnt = new Point3D(min.X - margin, min.Y - margin, min.Z - margin);

				// projected point
				var evaluate = ((IHasSurface)scSurface).ProjectPoint(refPnt);
				var normalE = evaluate.Normal;
				var normalPoint = evaluate.Point;
				// The line length is margin times the length of the returned normal, so it equals
				// margin only when ProjectPoint returns a unit normal.
				var normal = margin * normalE;
				var final = normalPoint + normal;

				// line for reference
				var refLine = (ITrimmedCurve)LineSegment.Create(normalPoint, final);
				var solidLine = model.CreateCurve(refLine);
				// model returns NULL if the part is not created, 
				// so must check 
				if (solidLine != null)
				{
					// Coloring goes through IBodyInternal, so a body CreateCurve returns that does
					// not implement it makes this cast throw.
					var iBody = (IBodyInternal)solidLine;
					iBody.RGB = 0xFF0000; // red
					list.Add(solidLine);
				}
			}

			// All bodies go to the file in one SaveBody call; they are disposed only afterwards,
			// since the save still reads them.
			model.SaveBody(filename, list, new ModelerFileSaveOptions(false));

			// dispose of the list
			foreach (var body in list)
			{
				if (body != null)
				{
					body.Dispose();
				}
			}
			return true;
		}

		/// <summary>
		/// Same flow as the surface overload, but the optional reference is a pair of axis segments
		/// at the lower corner of the bounding box instead of a surface normal line.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool SaveTrimmedCurves(string filename,
			ICollection<ITrimmedCurve> trimmedCurves,
			[MarshalAs(UnmanagedType.U1)] bool bCreateRefAxis)
		{
			// do not save if trimmedCurve count == 0
			if (trimmedCurves.Count == 0)
			{
				return false;
			}
			IList<ISolidBody> list = new List<ISolidBody>();

			// model to build solid body to export
			var model = Parasolid.Modeler.CreateModel();
			foreach (var trimCurve in trimmedCurves)
			{
				// create a solid from line segment
				var solidBody = model.CreateCurve(trimCurve);
				// add to the list
				if (solidBody != null)
				{
					list.Add(solidBody);
				}
			}

			if (bCreateRefAxis)
			{
				// build reference axis 
				Box bBox = Box.Empty;
				var m = Matrix.Identity;
				foreach (var tCurve in trimmedCurves)
				{
					var box = ((IBounded)tCurve).GetBoundingBox(m);
					bBox = bBox + box;
				}

				// The corner sits margin below min in X and Y but at min.Z. Example: bounds
				// (0,0,0) to (20,10,5) give margin 2, corner (-2,-2,0), a red segment to (0,-2,0)
				// and a green one to (-2,0,0).
				var min = bBox.Min;
				var max = bBox.Max;
				// 10% of boundary box max edge 
				var sizeX = (max.X - min.X) * 0.1;
				var sizeY = (max.Y - min.Y) * 0.1;
				var margin = System.Math.Max(sizeX, sizeY);

				// build reference line to use as origin
				var point = new Point3D(min.X - margin, min.Y - margin, min.Z);
				var point2 = new Point3D(point.X + margin, point.Y, point.Z);
				var point3 = new Point3D(point.X, point.Y + margin, point.Z);
				// Both segments start at the corner, giving an X axis and a Y axis each margin
				// long.
				var lineSegment = LineSegment.Create(point, point2);
				var lineSegment2 = LineSegment.Create(point, point3);
				var trimmedCurve = (ITrimmedCurve)lineSegment;
				var trimmedCurve2 = (ITrimmedCurve)lineSegment2;

				// Create a body from each trimmedCurve
				var solidBody2 = model.CreateCurve(trimmedCurve);
				// model returns NULL if the part is not created, 
				// so must check 
				if (solidBody2 != null)
				{
					// cast the parasolid body to SC
					var iBody = (IBodyInternal)solidBody2;
					iBody.RGB = 0xFF0000; // red
					list.Add(solidBody2);

				}
				// Each axis body is null-checked on its own, so one axis can be saved without the
				// other.
				var solidBody3 = model.CreateCurve(trimmedCurve2);
				if (solidBody3 != null)
				{
					var iBody2 = (IBodyInternal)solidBody3;
					iBody2.RGB = 0x00FF00; // green
					list.Add(solidBody3);
				}
			}

			model.SaveBody(filename, list, new ModelerFileSaveOptions(false));

			// dispose of the list
			foreach (var body in list)
			{
				if (body != null)
				{
					body.Dispose();
				}
			}
			return true;
		}

		/// <summary>
		/// Samples the curve at nPts evenly spaced parameters and divides threeDTol by the largest
		/// ratio LocalSurfCurve_ParaCurveRatio returns; ratios at or below DoubleAccuracy are
		/// ignored, and if none is larger, LengthAccuracy is returned instead.
		/// </summary>
		public virtual double Compute2DTol(ISurface surf, ITrimmedCurve uvCurve, double threeDTol)
		{
			const int nPts = 10;

			// compute the scaling factor
			double scaleFactor = 0.0;
			var interval = uvCurve.Interval;
			var low = interval.Low;
			// Dividing by nPts - 1 makes the last sample land on Low plus the absolute span.
			// Example: interval [2, 11] gives step 1 and samples 2 through 11; a zero span puts
			// all ten samples at Low.
			double step = System.Math.Abs(interval.Span) / (nPts - 1);
			for (int i = 0; i < nPts; i++)
			{
				double fac = LocalSurfCurve_ParaCurveRatio(surf, uvCurve.Curve, i * step + low);
				if (fac > Accuracy.DoubleAccuracy)
				{
					scaleFactor = System.Math.Max(scaleFactor, fac);
				}
			}

			if (scaleFactor > Accuracy.DoubleAccuracy)
			{
				// Example: threeDTol 0.001 with a largest ratio of 4 gives 0.00025.
				return threeDTol / scaleFactor;
			}
			return Accuracy.LengthAccuracy;
		}

		/// <summary>
		/// Works on a flattened knot vector with each knot repeated per multiplicity, and rewrites
		/// knots, ctrlPoints, weights and ctrlPntsNum in place. It acts only when interior knots
		/// reach multiplicity degree; a Bezier span whose first and last control points are closer
		/// than removeTol is dropped with degree knots and degree control points. Returns false
		/// with every list untouched when nothing is dropped.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool RemoveShortBezierSpan(int degree, ref int ctrlPntsNum, IList<double> knots,
			IList<Point3D> ctrlPoints, IList<double> weights, double removeTol)
		{
			// A knot range under 1E-10 leaves no parameter interval to work on, so nothing is
			// changed.
			if (System.Math.Abs(knots[knots.Count - 1] - knots[0]) < 1E-10)
			{
				return false;
			}
			IList<int> spanEnds = new List<int>();
			spanEnds.Add(degree);
			var multiplicity = 0;
			// multiplicity starts at 0 because the first pass compares knots[degree + 1] with
			// itself and counts it; a run is only checked when a different knot follows, so the
			// closing run is never recorded here.
			var knotValue = knots[degree + 1];
			for (var i = degree + 1; i < knots.Count - degree; i++)
			{
				if (System.Math.Abs(knots[i] - knotValue) < 1E-10)
				{
					multiplicity++;
					continue;
				}
				if (multiplicity == degree)
				{
					spanEnds.Add(i - 1);
				}
				knotValue = knots[i];
				multiplicity = 1;
			}
			// Example: degree 3 with knots [0,0,0,0,1,1,1,2,2,2,2]: the three 1s end at index 6,
			// so spanEnds becomes [3, 6, 9] with this closing entry.
			spanEnds.Add(knots.Count - 2);
			// Only the first and closing entries means no interior knot of full multiplicity, so
			// there is a single span and it is kept.
			if (spanEnds.Count <= 2)
			{
				return false;
			}
			IList<int> shortSpans = new List<int>();
			for (var j = 0; j < spanEnds.Count - 1; j++)
			{
				// Only entries exactly degree apart form one Bezier span; the span tested ends at
				// control point spanEnds[j] and starts at spanEnds[j] - degree. In the example j =
				// 0 compares points 0 and 3, j = 1 points 3 and 6.
				if (spanEnds[j + 1] - spanEnds[j] != degree)
				{
					continue;
				}
				var point = ctrlPoints[spanEnds[j]];
				var vector = ctrlPoints[spanEnds[j] - degree] - point;
				if (vector.Magnitude >= removeTol)
				{
					continue;
				}
				shortSpans.Add(spanEnds[j]);
			}
			if (shortSpans.Count == 0)
			{
				return false;
			}
			var newKnots = new List<double>();
			var span = 0;
			// Each short span drops the degree knots right after its end index; k += degree - 1
			// plus the loop increment skips exactly degree entries. Example: short span 3 removes
			// indices 4 to 6, leaving [0,0,0,0,2,2,2,2].
			for (var k = 0; k < knots.Count; k++)
			{
				if (span < shortSpans.Count && k == shortSpans[span] + 1)
				{
					k += degree - 1;
					span++;
				}
				else
				{
					newKnots.Add(knots[k]);
				}
			}
			// Dropping the last span removes the final distinct knot value, so the last knot is
			// pulled back. Example: short span 6 leaves [0,0,0,0,1,1,1,2], which becomes
			// [0,0,0,0,1,1,1,1].
			if (System.Math.Abs(newKnots[newKnots.Count - 1] - newKnots[newKnots.Count - 2]) > 1E-10)
			{
				newKnots[newKnots.Count - 1] = newKnots[newKnots.Count - 2];
			}
			bool hasWeights = weights != null && weights.Count > 0;
			List<double> newWeights = null;
			if (hasWeights)
			{
				newWeights = new List<double>();
			}
			var newCtrlPoints = new List<Point3D>();
			span = 0;
			// useFirst makes the point after a removed first span come from index 0, keeping the
			// curve's start. Example: 7 points with short span 3 skip points 0 to 2 and give [c0,
			// c4, c5, c6]; short span 6 skips 3 to 5 and gives [c0, c1, c2, c6].
			var useFirst = false;
			for (var l = 0; l < ctrlPntsNum; l++)
			{
				if (span < shortSpans.Count && l == shortSpans[span] - degree)
				{
					useFirst = l == 0 || useFirst;
					l += degree - 1;
					span++;
				}
				else
				{
					int source;
					if (!useFirst)
					{
						source = l;
					}
					else
					{
						source = 0;
						useFirst = false;
					}
					newCtrlPoints.Add(ctrlPoints[source]);
					if (hasWeights)
					{
						newWeights.Add(weights[source]);
					}
				}
			}
			// Each removed span costs degree control points, matching the knots dropped above, so
			// 7 points less one cubic span leaves 4.
			var removedCount = shortSpans.Count * degree;
			ctrlPntsNum -= removedCount;
			// The caller's lists are cleared and refilled rather than replaced, so the caller sees
			// the new contents through its own references.
			knots.Clear();
			ctrlPoints.Clear();
			foreach (var knot in newKnots)
			{
				knots.Add(knot);
			}
			foreach (var ctrlPoint in newCtrlPoints)
			{
				ctrlPoints.Add(ctrlPoint);
			}
			if (hasWeights)
			{
				weights.Clear();
				foreach (var weight in newWeights)
				{
					weights.Add(weight);
				}
			}
			return true;
		}

		/// <summary>
		/// Returns rebuilt BSplineData only when RemoveShortBezierSpan dropped a span and
		/// CreateTrimmedBSplineCurve returned a curve; null means no change was needed or the
		/// rebuild failed.
		/// </summary>
		public virtual BSplineData CleanUpBSplineData(BSplineData bsplineData, double removeTol)
		{
			var degree = bsplineData.Degree;
			var vertexDimension = bsplineData.VertexDimension;
			// The control point count is the flat vertex array length divided by VertexDimension;
			// only the first three values of each vertex are read.
			var ctrlPntsNum = bsplineData.VertexArray.Length / vertexDimension;
			var knots = new List<double>();
			// KnotsArray holds distinct values and KnotMultiplicityArray their counts; they are
			// expanded into the repeated list RemoveShortBezierSpan expects. Example: knots
			// [0,1,2] with multiplicities [4,3,4] give 11 entries.
			for (var i = 0; i < bsplineData.KnotsArray.Length; i++)
			{
				for (var j = 0; j < bsplineData.KnotMultiplicityArray[i]; j++)
				{
					knots.Add(bsplineData.KnotsArray[i]);
				}
			}
			var ctrlPoints = new List<Point3D>();
			bool hasWeights = bsplineData.WeightsArray != null && bsplineData.WeightsArray.Length > 0;
			var weights = new List<double>();
			var vertex = 0;
			// k steps through the flat array by VertexDimension while vertex counts points;
			// two-value vertices get Z = 0.
			for (int k = 0; vertex < ctrlPntsNum; k += vertexDimension)
			{
				double z;
				if (vertexDimension == 2)
				{
					z = 0.0;
				}
				else
				{
					z = bsplineData.VertexArray[k + 2];
				}
				ctrlPoints.Add(new Point3D(bsplineData.VertexArray[k], bsplineData.VertexArray[k + 1], z));
				if (hasWeights)
				{
					weights.Add(bsplineData.WeightsArray[vertex]);
				}
				vertex++;
			}
			var removed = RemoveShortBezierSpan(degree, ref ctrlPntsNum, knots, ctrlPoints, weights, removeTol);
			if (removed)
			{
				var coordinates = new List<double>();
				foreach (var point in ctrlPoints)
				{
					coordinates.Add(point.X);
					coordinates.Add(point.Y);
					coordinates.Add(point.Z);
				}
				// Order is passed as degree + 1, with the reduced point count and the knots and
				// weights RemoveShortBezierSpan rewrote; weights stays an empty list for input
				// without weights.
				ITrimmedCurve trimmedCurve = ((ISketchModeler)Parasolid.Modeler).CreateTrimmedBSplineCurve(degree + 1, ctrlPntsNum, knots, coordinates, weights, Accuracy.LengthAccuracy, 1E-10);
				if (trimmedCurve != null)
				{
					ISpline spline = trimmedCurve.GetCurve<ISpline>();
					return spline.GetBSplineData();
				}
			}
			return null;
		}

		/// <summary>
		/// Drops whole Bezier strips, degree rows or columns at a time, whose bounding rows or
		/// columns meet exactly somewhere, and builds a new surface from the rest. Unlike
		/// RemoveShortBezierSpan it leaves the caller's lists untouched and only updates the
		/// counts. Returns null for a degenerate knot range, when no strip is found, or when the
		/// knots are not in Bezier form.
		/// </summary>
		public virtual ISurface RemoveNarrowBezierStrip(int degreeU, int degreeV, ref int ctrlPntsNumU, ref int ctrlPntsNumV,
			IList<double> knotsU, IList<double> knotsV, IList<Point3D> ctrlPoints, IList<double> weights,
			[MarshalAs(UnmanagedType.U1)] bool uClosed, [MarshalAs(UnmanagedType.U1)] bool vClosed,
			[MarshalAs(UnmanagedType.U1)] bool uPeriodic, [MarshalAs(UnmanagedType.U1)] bool vPeriodic,
			double removeTol)
		{
			IList<int> stripsU = new List<int>();

			IList<int> stripsV = new List<int>();

			if (System.Math.Abs(knotsU[knotsU.Count - 1] - knotsU[0]) < 1E-10)
			{
				return null;
			}
			if (System.Math.Abs(knotsV[knotsV.Count - 1] - knotsV[0]) < 1E-10)
			{
				return null;
			}
			// Strip candidates start at multiples of degreeU; one is recorded when, in any column,
			// its first row's point exactly equals the point degreeU rows further on, rows being
			// ctrlPntsNumV apart in the flat list.
			for (var i = 0; i < ctrlPntsNumU - degreeU; i += degreeU)
			{
				for (var j = 0; j < ctrlPntsNumV; j++)
				{
					var point = ctrlPoints[((i + degreeU) * ctrlPntsNumV) + j];
					if (ctrlPoints[(ctrlPntsNumV * i) + j] == point)
					{
						stripsU.Add(i);
						break;
					}
				}
			}
			// The same test along V compares columns i and i + degreeV in each row.
			for (var i = 0; i < ctrlPntsNumV - degreeV; i += degreeV)
			{
				for (var j = 0; j < ctrlPntsNumU; j++)
				{
					var point = ctrlPoints[(ctrlPntsNumV * j) + i + degreeV];
					if (ctrlPoints[(ctrlPntsNumV * j) + i] == point)
					{
						stripsV.Add(i);
						break;
					}
				}
			}
			if (stripsU.Count == 0 && stripsV.Count == 0)
			{
				return null;
			}
			if (stripsU.Count > 0)
			{
				// Every interior group of degreeU knots must hold one value within 1E-10, so each
				// strip maps to a knot run that can go whole. Example: degree 3 with knots
				// [0,0,0,0,1,1,1,2,2,2,2] checks indices 5 and 6 against 4.
				for (var i = degreeU + 1; i < knotsU.Count - degreeU - 1; i += degreeU)
				{
					for (var j = 1; j < degreeU; j++)
					{
						if (System.Math.Abs(knotsU[j + i] - knotsU[i]) > 1E-10)
						{
							return null;
						}
					}
				}
			}
			if (stripsV.Count > 0)
			{
				for (var i = degreeV + 1; i < knotsV.Count - degreeV - 1; i += degreeV)
				{
					for (var j = 1; j < degreeV; j++)
					{
						if (System.Math.Abs(knotsV[j + i] - knotsV[i]) > 1E-10)
						{
							return null;
						}
					}
				}
			}
			var newKnotsU = new List<double>();
			var newKnotsV = new List<double>();
			var stripU = 0;
			// As in RemoveShortBezierSpan, the degree knots after each strip start are skipped.
			// Example: a strip at 0 with the knots above leaves [0,1,1,1,2,2,2,2], and the step
			// below sets its first knot to 1.
			for (var i = 0; i < knotsU.Count; i++)
			{
				if (stripU < stripsU.Count && i == stripsU[stripU] + 1)
				{
					i += degreeU - 1;
					stripU++;
				}
				else
				{
					newKnotsU.Add(knotsU[i]);
				}
			}
			var stripV = 0;
			for (var i = 0; i < knotsV.Count; i++)
			{
				if (stripV < stripsV.Count && i == stripsV[stripV] + 1)
				{
					i += degreeV - 1;
					stripV++;
				}
				else
				{
					newKnotsV.Add(knotsV[i]);
				}
			}
			// Here the first knot is aligned with the second, which matters after a strip at 0
			// removed start knots.
			if (System.Math.Abs(newKnotsU[0] - newKnotsU[1]) > 1E-10)
			{
				newKnotsU[0] = newKnotsU[1];
			}
			if (System.Math.Abs(newKnotsV[0] - newKnotsV[1]) > 1E-10)
			{
				newKnotsV[0] = newKnotsV[1];
			}
			var hasWeights = weights != null && weights.Count > 0;
			List<double> newWeights = null;
			if (hasWeights)
			{
				newWeights = new List<double>();
			}
			var coordinates = new List<double>();
			stripU = 0;
			// lastU is set when the strip at ctrlPntsNumU - degreeU - 1 is skipped; every later
			// kept row then reads from that row. Example: 7 rows of degree 3 with a strip at 3
			// skip rows 3 to 5 and take row 3 in place of row 6.
			var lastU = false;
			for (var u = 0; u < ctrlPntsNumU; u++)
			{
				if (stripU < stripsU.Count && u == stripsU[stripU])
				{
					lastU = u == ctrlPntsNumU - degreeU - 1 || lastU;
					u += degreeU - 1;
					stripU++;
					continue;
				}
				stripV = 0;
				var lastV = false;
				// V strips are skipped inside each kept row, so every row loses the same columns;
				// lastV is reset per row.
				for (var v = 0; v < ctrlPntsNumV; v++)
				{
					if (stripV < stripsV.Count && v == stripsV[stripV])
					{
						lastV = v == ctrlPntsNumV - degreeV - 1 || lastV;
						v += degreeV - 1;
						stripV++;
					}
					else
					{
						int row;
						if (lastU)
						{
							row = ctrlPntsNumU - degreeU - 1;
						}
						else
						{
							row = u;
						}
						int column;
						if (lastV)
						{
							column = ctrlPntsNumV - degreeV - 1;
						}
						else
						{
							column = v;
						}
						var index = (ctrlPntsNumV * row) + column;
						var point = ctrlPoints[index];
						coordinates.Add(point.X);
						coordinates.Add(point.Y);
						coordinates.Add(point.Z);
						if (hasWeights)
						{
							newWeights.Add(weights[index]);
						}
					}
				}
			}
			// Counts drop by degree per strip, so 7 rows with one cubic strip become 4, matching
			// the three knots removed.
			var removedU = stripsU.Count * degreeU;
			ctrlPntsNumU -= removedU;
			var removedV = stripsV.Count * degreeV;
			ctrlPntsNumV -= removedV;
			return Parasolid.Modeler.CreateBSplineSurface(degreeU + 1, degreeV + 1, ctrlPntsNumU, ctrlPntsNumV, uClosed, vClosed, uPeriodic, vPeriodic, newKnotsU, newKnotsV, coordinates, newWeights);
		}

		/// <summary>
		/// Finds runs of control points within pointTol of the run's first point along U and along
		/// V, and spreads them adjustDist apart in place. Returns false when no such pair exists,
		/// true otherwise even if nothing moves.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool CheckAndAdjustControlPoints(int degreeU, int degreeV, int ctrlPntsNumU, int ctrlPntsNumV,
			IList<Point3D> ctrlPoints, IList<double> weights, double pointTol, double adjustDist)
		{
			var coincidentU = false;
			var coincidentV = false;
			IList<int> runStartsU = new List<int>();
			IList<int> runLengthsU = new List<int>();
			IList<int> runStartsV = new List<int>();
			IList<int> runLengthsV = new List<int>();
			// Each later row is compared with the run's start, not the previous point. A run
			// closes at a differing point or the last row and is kept if longer than one and
			// shorter than the column; a start already listed keeps its first length. Example:
			// rows 2 to 4 coinciding out of 7 give start 2, length 3.
			for (var i = 0; i < ctrlPntsNumV; i++)
			{
				var runStart = 0;
				var runLength = 1;
				for (var j = 1; j < ctrlPntsNumU; j++)
				{
					var point = ctrlPoints[runStart * ctrlPntsNumV + i];
					var vector = ctrlPoints[j * ctrlPntsNumV + i] - point;
					if (vector.Magnitude < pointTol)
					{
						coincidentU = true;
						runLength++;
						if (j != ctrlPntsNumU - 1)
						{
							continue;
						}
					}
					if (runLength > 1 && runLength < ctrlPntsNumU && !runStartsU.Contains(runStart))
					{
						runStartsU.Add(runStart);
						runLengthsU.Add(runLength);
					}
					runStart = j;
					runLength = 1;
				}
			}
			// The same scan along each row, where neighbouring points sit at consecutive indices.
			for (var k = 0; k < ctrlPntsNumU; k++)
			{
				var rowStart = k * ctrlPntsNumV;
				var runStart = 0;
				var runLength = 1;
				for (var l = 1; l < ctrlPntsNumV; l++)
				{
					var point = ctrlPoints[rowStart + runStart];
					var vector = ctrlPoints[rowStart + l] - point;
					if (vector.Magnitude < pointTol)
					{
						coincidentV = true;
						runLength++;
						if (l != ctrlPntsNumV - 1)
						{
							continue;
						}
					}
					if (runLength > 1 && runLength < ctrlPntsNumV && !runStartsV.Contains(runStart))
					{
						runStartsV.Add(runStart);
						runLengthsV.Add(runLength);
					}
					runStart = l;
					runLength = 1;
				}
			}
			if (!coincidentU && !coincidentV)
			{
				return false;
			}

			// A run is moved only in columns where its first and last points also coincide, since
			// it may have been found in another column.
			if (coincidentU)
			{
				for (var m = 0; m < runStartsU.Count; m++)
				{
					var runStart = runStartsU[m];
					var runLength = runLengthsU[m];
					for (var n = 0; n < ctrlPntsNumV; n++)
					{
						var first = runStart * ctrlPntsNumV + n;
						var last = ctrlPoints[first + (runLength - 1) * ctrlPntsNumV];
						var span = ctrlPoints[first] - last;
						if (span.Magnitude < pointTol)
						{
							var point = ctrlPoints[first];
							var before = point;
							var after = point;
							// before and after are the neighbours outside the run; at the grid
							// edge they fall back to the run point, which selects the one-sided
							// spreads below.
							if (runStart > 0)
							{
								before = ctrlPoints[(runStart - 1) * ctrlPntsNumV + n];
							}
							if (runLength + runStart < ctrlPntsNumU)
							{
								after = ctrlPoints[(runLength + runStart) * ctrlPntsNumV + n];
							}
							var toBefore = before - point;
							var toAfter = after - point;
							// A run at the start fans out toward after, one at the end toward
							// before, in steps of adjustDist along the unit direction.
							if (before == point)
							{
								for (var o = 0; o < runLength; o++)
								{
									ctrlPoints[first + o * ctrlPntsNumV] = point + o * adjustDist * toAfter.Direction;
								}
							}
							else if (after == point)
							{
								for (var o = 0; o < runLength; o++)
								{
									ctrlPoints[first + o * ctrlPntsNumV] = point + (runLength - 1 - o) * adjustDist * toBefore.Direction;
								}
							}
							else
							{
								// A middle run is split, the first half moving toward before and
								// the rest toward after. Example: length 3 gives half 1, so the
								// first point stays and the others move adjustDist and 2 *
								// adjustDist toward after.
								var half = runLength / 2;
								for (var o = 0; o < half; o++)
								{
									ctrlPoints[first + o * ctrlPntsNumV] = point + (half - 1 - o) * adjustDist * toBefore.Direction;
								}
								for (var o = half; o < runLength; o++)
								{
									ctrlPoints[first + o * ctrlPntsNumV] = point + (o - half + 1) * adjustDist * toAfter.Direction;
								}
							}
						}
					}
				}
			}
			if (coincidentV)
			{
				for (var m = 0; m < runStartsV.Count; m++)
				{
					var runStart = runStartsV[m];
					var runLength = runLengthsV[m];
					for (var row = 0; row < ctrlPntsNumU; row++)
					{
						var first = row * ctrlPntsNumV + runStart;
						var last = ctrlPoints[first + runLength - 1];
						var span = ctrlPoints[first] - last;
						if (span.Magnitude < pointTol)
						{
							var point = ctrlPoints[first];
							var before = point;
							var after = point;
							if (runStart > 0)
							{
								before = ctrlPoints[first - 1];
							}
							if (runLength + runStart < ctrlPntsNumV)
							{
								after = ctrlPoints[first + runLength];
							}
							var toBefore = before - point;
							var toAfter = after - point;
							if (before == point)
							{
								for (var o = 0; o < runLength; o++)
								{
									ctrlPoints[first + o] = point + o * adjustDist * toAfter.Direction;
								}
							}
							else if (after == point)
							{
								for (var o = 0; o < runLength; o++)
								{
									ctrlPoints[first + o] = point + (runLength - 1 - o) * adjustDist * toBefore.Direction;
								}
							}
							else
							{
								// Here the first half is offset by half - o steps, so with length
								// 3 the first point moves adjustDist toward before and the others
								// adjustDist and 2 * adjustDist toward after.
								var half = runLength / 2;
								for (var o = 0; o < half; o++)
								{
									ctrlPoints[first + o] = point + (half - o) * adjustDist * toBefore.Direction;
								}
								for (var o = half; o < runLength; o++)
								{
									ctrlPoints[first + o] = point + (o - half + 1) * adjustDist * toAfter.Direction;
								}
							}
						}
					}
				}
			}

			return true;
		}

		/// <summary>
		/// Removes interior knots along the one direction where neighbouring control points
		/// coincide exactly, separates remaining near-coincident points and builds a surface from
		/// the updated lists. Returns null for a degenerate knot range, or when coincidence is
		/// found in both directions or neither.
		/// </summary>
		public virtual ISurface ForceRemoveSurfaceKnots(int degreeU, int degreeV, ref int ctrlPntsNumU, ref int ctrlPntsNumV,
			IList<double> knotsU, IList<double> knotsV, IList<Point3D> ctrlPoints, IList<double> weights,
			[MarshalAs(UnmanagedType.U1)] bool uClosed, [MarshalAs(UnmanagedType.U1)] bool vClosed,
			[MarshalAs(UnmanagedType.U1)] bool uPeriodic, [MarshalAs(UnmanagedType.U1)] bool vPeriodic,
			double removeTol)
		{
			var collapsedU = false;
			var collapsedV = false;
			if (System.Math.Abs(knotsU[knotsU.Count - 1] - knotsU[0]) < 1E-10)
			{
				return null;
			}
			if (System.Math.Abs(knotsV[knotsV.Count - 1] - knotsV[0]) < 1E-10)
			{
				return null;
			}
			// Only the first column is tested for consecutive rows with equal points; the V test
			// below looks only at the first row.
			for (var i = 0; i < ctrlPntsNumU - 1; i++)
			{
				var point = ctrlPoints[(i + 1) * ctrlPntsNumV];
				if (ctrlPoints[ctrlPntsNumV * i] == point)
				{
					collapsedU = true;
					break;
				}
			}
			for (var i = 0; i < ctrlPntsNumV - 1; i++)
			{
				var point = ctrlPoints[i + 1];
				if (ctrlPoints[i] == point)
				{
					collapsedV = true;
					break;
				}
			}
			if (collapsedU && collapsedV)
			{
				return null;
			}
			var modelerService = Parasolid.Modeler.ModelerService;
			if (collapsedU)
			{
				IList<double> knotValues = new List<double>();
				IList<int> multiplicities = new List<int>();
				var multiplicity = 0;
				var value = knotsU[degreeU + 1];
				// Collects each distinct interior knot with its multiplicity; the run starting at
				// the closing knot is never added. Example: degree 3 with knots
				// [0,0,0,0,1,1,1,2,2,2,2] yields value 1 with multiplicity 3.
				for (var i = degreeU + 1; i < knotsU.Count - degreeU; i++)
				{
					if (System.Math.Abs(knotsU[i] - value) < 1E-10)
					{
						multiplicity++;
						continue;
					}
					knotValues.Add(value);
					multiplicities.Add(multiplicity);
					value = knotsU[i];
					multiplicity = 1;
				}
				for (var j = 0; j < knotValues.Count; j++)
				{
					var knot = knotValues[j];
					// Each knot is asked to lose all but one copy; factor goes by ref and whatever
					// it holds after the call is taken off ctrlPntsNumU. The V branch differs only
					// in passing 1 here instead of 0.
					var factor = multiplicities[j] - 1;
					modelerService.RemoveSurfaceKnot(degreeU, degreeV, ctrlPntsNumU, ctrlPntsNumV, knotsU, knotsV, ctrlPoints, weights, knot, ref factor, 0, removeTol);
					ctrlPntsNumU -= factor;
				}
			}
			else if (collapsedV)
			{
				IList<double> knotValues = new List<double>();
				IList<int> multiplicities = new List<int>();
				var multiplicity = 0;
				var value = knotsV[degreeV + 1];
				for (var i = degreeV + 1; i < knotsV.Count - degreeV; i++)
				{
					if (System.Math.Abs(knotsV[i] - value) < 1E-10)
					{
						multiplicity++;
						continue;
					}
					knotValues.Add(value);
					multiplicities.Add(multiplicity);
					value = knotsV[i];
					multiplicity = 1;
				}
				for (var j = 0; j < knotValues.Count; j++)
				{
					var knot = knotValues[j];
					var factor = multiplicities[j] - 1;
					modelerService.RemoveSurfaceKnot(degreeU, degreeV, ctrlPntsNumU, ctrlPntsNumV, 
						knotsU, knotsV, ctrlPoints, weights, knot, ref factor, 1, removeTol);
					ctrlPntsNumV -= factor;
				}
			}
			else
			{
				return null;
			}
			// Near-coincident points are searched with tolerance 1E-7 and moved apart in steps of
			// 1E-5.
			CheckAndAdjustControlPoints(degreeU, degreeV, ctrlPntsNumU, ctrlPntsNumV, ctrlPoints, weights, 0.0000001, 0.00001);
			IList<double> coordinates = new List<double>();
			// Exactly one of collapsedU and collapsedV is true here, so coordinates are filled
			// once from the first ctrlPntsNumU * ctrlPntsNumV points.
			if (collapsedU)
			{
				for (var i = 0; i < ctrlPntsNumU * ctrlPntsNumV; i++)
				{
					coordinates.Add(ctrlPoints[i].X);
					coordinates.Add(ctrlPoints[i].Y);
					coordinates.Add(ctrlPoints[i].Z);
				}
			}
			if (collapsedV)
			{
				for (var i = 0; i < ctrlPntsNumU * ctrlPntsNumV; i++)
				{
					coordinates.Add(ctrlPoints[i].X);
					coordinates.Add(ctrlPoints[i].Y);
					coordinates.Add(ctrlPoints[i].Z);
				}
			}
			// When every weight equals 1 within Accuracy.EqualDoubles, the local weights becomes
			// null so the surface is built without weights; the caller's list is not changed.
			if (weights != null && weights.Count != 0)
			{
				var allUnit = true;
				for (var i = 0; i < ctrlPntsNumU * ctrlPntsNumV; i++)
				{
					if (!Accuracy.EqualDoubles(weights[i], 1.0))
					{
						allUnit = false;
						break;
					}
				}
				if (allUnit)
				{
					weights = null;
				}
			}
			// knotsU and knotsV are passed as RemoveSurfaceKnot left them.
			return Parasolid.Modeler.CreateBSplineSurface(degreeU + 1, degreeV + 1, ctrlPntsNumU, ctrlPntsNumV, uClosed, vClosed, uPeriodic, vPeriodic, knotsU, knotsV, coordinates, weights);
		}
	}
}
