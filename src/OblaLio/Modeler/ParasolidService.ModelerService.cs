namespace OblaLio.Modeler
{
	using System.Collections.Generic;
	using OblaLio.Geometry;

	public partial class ParasolidService
	{
		/// <summary>
		/// Ratio of 3D speed to uv speed by the chain rule, |Su·u' + Sv·v'| / |(u', v')|. For
		/// example, on a cylinder of radius 2, a uv curve moving only in u at speed 1 gives 2. A
		/// zero uv derivative divides by zero. surf must implement IHasSurface or the cast throws.
		/// </summary>
		public virtual double LocalSurfCurve_ParaCurveRatio(ISurface surf, ICurve uvCurve, double param)
		{
			var uv = uvCurve.Evaluate(param);
			var evaluation = ((IHasSurface)surf).Evaluate(uv.Point.X, uv.Point.Y);
			var speed = evaluation.DerivativeU * uv.Derivative.X + evaluation.DerivativeV * uv.Derivative.Y;
			return speed.Magnitude / uv.Derivative.Magnitude;
		}

		/// <summary>
		/// direction 0 edits knotsU, any other value edits knotsV. ctrlPoints is U-major with V
		/// varying fastest, index u * ctrlPntsNumV + v. factor goes in as the wanted count and
		/// comes out as the count actually removed, at most the knot's multiplicity. The lists are
		/// edited in place, but the ctrlPntsNum arguments are not, so the caller must subtract
		/// factor itself.
		/// </summary>
		public virtual void RemoveSurfaceKnot(int degreeU, int degreeV, int ctrlPntsNumU, int ctrlPntsNumV,
			IList<double> knotsU, IList<double> knotsV, IList<Point3D> ctrlPoints, IList<double> weights,
			double knot, ref int factor, int direction, double removeTol)
		{
			var knots = direction == 0 ? knotsU : knotsV;
			var degree = direction == 0 ? degreeU : degreeV;
			var count = direction == 0 ? ctrlPntsNumU : ctrlPntsNumV;
			var rows = direction == 0 ? ctrlPntsNumV : ctrlPntsNumU;
			var hasWeights = weights != null && weights.Count > 0;

			// r: last index of the knot, s: its multiplicity
			var r = -1;
			var s = 0;
			for (var i = 0; i < knots.Count; i++)
			{
				// A knot that isn't found leaves r at -1, so first is negative, nothing is removed
				// and factor comes back 0.
				if (System.Math.Abs(knots[i] - knot) < 1E-10)
				{
					r = i;
					s++;
				}
			}

			// the rows along the knot's direction, as homogeneous points
			var pw = new double[rows][][];
			for (var j = 0; j < rows; j++)
			{
				pw[j] = new double[count][];
				for (var k = 0; k < count; k++)
				{
					// For direction 0, k walks u and j walks v; otherwise j is u and k is v. Both
					// reduce to u * ctrlPntsNumV + v.
					var index = direction == 0 ? k * ctrlPntsNumV + j : j * ctrlPntsNumV + k;
					var w = hasWeights ? weights[index] : 1.0;
					var point = ctrlPoints[index];
					pw[j][k] = new[] { point.X * w, point.Y * w, point.Z * w, w };
				}
			}

			// Piegl and Tiller's knot removal, done on every row or on none
			var removed = 0;
			var first = r - degree;
			var last = r - s;
			// first > 0 and last + 1 < count keep temp's end slots p[off] and p[last + 1] inside
			// the row.
			while (removed < factor && removed < s && first > 0 && last + 1 < count)
			{
				var t = removed;
				var off = first - 1;
				var temps = new double[rows][][];
				var removable = true;
				for (var row = 0; row < rows && removable; row++)
				{
					var p = pw[row];
					var temp = temps[row] = new double[last + 2 - off][];
					temp[0] = p[off];
					temp[last + 1 - off] = p[last + 1];
					int i = first, j = last, ii = 1, jj = last - off;
					while (j - i > t)
					{
						var alfi = (knot - knots[i]) / (knots[i + degree + 1 + t] - knots[i]);
						var alfj = (knot - knots[j - t]) / (knots[j + degree + 1] - knots[j - t]);
						temp[ii] = Combine(1.0 / alfi, p[i], -(1.0 - alfi) / alfi, temp[ii - 1]);
						temp[jj] = Combine(1.0 / (1.0 - alfj), p[j], -alfj / (1.0 - alfj), temp[jj + 1]);
						i++;
						ii++;
						j--;
						jj--;
					}
					if (j - i < t)
					{
						// The distance is taken in homogeneous 4D, so a weight mismatch counts
						// against removeTol too.
						removable = Distance(temp[ii - 1], temp[jj + 1]) <= removeTol;
					}
					else
					{
						var alfi = (knot - knots[i]) / (knots[i + degree + 1 + t] - knots[i]);
						removable = Distance(p[i], Combine(alfi, temp[ii + t + 1], 1.0 - alfi, temp[ii - 1])) <= removeTol;
					}
				}
				if (!removable)
				{
					break;
				}
				// Rows are written back only after every row has passed, so a failing step leaves
				// pw unchanged.
				for (var row = 0; row < rows; row++)
				{
					for (int i = first, j = last; j - i > t; i++, j--)
					{
						pw[row][i] = temps[row][i - off];
						pw[row][j] = temps[row][j - off];
					}
				}
				first--;
				last++;
				removed++;
			}
			factor = removed;
			if (removed == 0)
			{
				return;
			}

			for (var k = 0; k < removed; k++)
			{
				// Removes the last copies of the knot, at indices r, r - 1, and so on.
				knots.RemoveAt(r - k);
			}
			var newCount = count - removed;
			for (var row = 0; row < rows; row++)
			{
				// For example, with degree 3, r = 5, s = 1 and one removal, j = i = 3, and entries
				// from 4 onwards shift down by one.
				int j = (2 * r - s - degree) / 2, i = j;
				for (var k = 1; k < removed; k++)
				{
					if (k % 2 == 1)
					{
						i++;
					}
					else
					{
						j--;
					}
				}
				for (var k = i + 1; k < count; k++, j++)
				{
					pw[row][j] = pw[row][k];
				}
			}
			ctrlPoints.Clear();
			if (hasWeights)
			{
				weights.Clear();
			}
			var countU = direction == 0 ? newCount : rows;
			var countV = direction == 0 ? rows : newCount;
			for (var u = 0; u < countU; u++)
			{
				for (var v = 0; v < countV; v++)
				{
					var h = direction == 0 ? pw[v][u] : pw[u][v];
					// Dividing by the weight undoes the homogeneous form. Without weights w is 1,
					// so the points come back as they were.
					ctrlPoints.Add(new Point3D(h[0] / h[3], h[1] / h[3], h[2] / h[3]));
					if (hasWeights)
					{
						weights.Add(h[3]);
					}
				}
			}
		}

		static double[] Combine(double a, double[] p, double b, double[] q)
		{
			return new[] { a * p[0] + b * q[0], a * p[1] + b * q[1], a * p[2] + b * q[2], a * p[3] + b * q[3] };
		}

		static double Distance(double[] p, double[] q)
		{
			var d = Combine(1.0, p, -1.0, q);
			return System.Math.Sqrt(d[0] * d[0] + d[1] * d[1] + d[2] * d[2] + d[3] * d[3]);
		}
	}
}
