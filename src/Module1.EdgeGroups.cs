/*
 * Groups and pairs edges by proximity, checks that a chain of edges pairs up one-to-one, and wraps
 * a few native calls. Two edges match when their bounding boxes overlap within tolerance and then
 * each passes a facet test against the other. GroupCloseEdges and IsEdgeChainIsolated each walk
 * their list with an outer index and an inner index that starts after it, and keep a set of
 * absorbed edges so each edge leads a pass at most once. Boxes, bodies, facets and cluster indices
 * all come from the ParasolidEntityInfoHelper passed in.
 */
using System;
using System.Collections.Generic;
using OblaLio;
using OblaLio.Geometry;
using OblaLio.Modeler;

internal static partial class Module1
{
    /// <summary>
    /// Groups edges that lie within tolerance of each other.
    /// bool searchWithInBodyAsWell - if false, edges of the same body are not grouped together.
    /// </summary>
    internal static ICollection<ICollection<ITopology>> GroupCloseEdges(List<IEdge> closeEdges, ParasolidEntityInfoHelper entityInfo, double tolerance, bool searchWithInBodyAsWell)
    {
        // One entry per group of two or more edges; edges that match nothing are not reported.
        ICollection<ICollection<ITopology>> betweenEdges = new List<ICollection<ITopology>>();
        var processedEdges = new HashSet<IEdge>();
        for (int i = 0; i < closeEdges.Count; i++)
        {
            var firstEdge = closeEdges[i];
            // An edge already absorbed into an earlier group is skipped, so each edge belongs to
            // at most one group.
            if (processedEdges.Add(firstEdge) == false)
            {
                continue;
            }
            var firstEdgeBox = entityInfo.GetEdgeBoundingBox(firstEdge);
            var firstEdgeBody = entityInfo.GetEdgeBody(firstEdge);
            var edgesInRange = new HashSet<ITopology>();
            edgesInRange.Add(firstEdge);
            for (int j = i + 1; j < closeEdges.Count; j++)
            {
                var secondEdge = closeEdges[j];
                // The list may hold the same edge more than once, and a repeat is not compared
                // with itself.
                if (secondEdge == firstEdge)
                {
                    continue;
                }
                var secondEdgeBody = entityInfo.GetEdgeBody(secondEdge);
                if (searchWithInBodyAsWell == false && firstEdgeBody == secondEdgeBody)
                {
                    continue;
                }
                var secondEdgeBox = entityInfo.GetEdgeBoundingBox(secondEdge);
                // Box overlap is the cheap rejection that runs before the facet tests.
                if (BoxesOverlap(firstEdgeBox, secondEdgeBox, tolerance) == false)
                {
                    continue;
                }
                // Both directions must pass, so the result does not depend on which edge leads.
                if (!EdgeInsideSolid(firstEdge, entityInfo.GetEdgeFacets(secondEdge), tolerance))
                {
                    continue;
                }
                if (!EdgeInsideSolid(secondEdge, entityInfo.GetEdgeFacets(firstEdge), tolerance))
                {
                    continue;
                }
                edgesInRange.Add(secondEdge);
                // Marking it processed stops it from leading a later group. Members are tested
                // only against the leader, not against each other.
                processedEdges.Add(secondEdge);
            }
            if (edgesInRange.Count > 1)
            {
                betweenEdges.Add(edgesInRange);
            }
        }
        return betweenEdges;
    }

    /// <summary>
    /// Runs the same three tests as the inner loop of GroupCloseEdges for a single pair. The caller
    /// supplies the boxes so they can be reused, and the facet tests run only when the boxes
    /// overlap.
    /// </summary>
    internal static bool AreEdgePairMatching(IEdge firstEdge, Box firstEdgeBox, IEdge secondEdge, Box secondEdgeBox, ParasolidEntityInfoHelper entityInfo, double tolerance)
    {
        // There is no reason to compare edges that are not close to each other.
        if (!BoxesOverlap(firstEdgeBox, secondEdgeBox, tolerance))
        {
            return false;
        }
        if (!EdgeInsideSolid(firstEdge, entityInfo.GetEdgeFacets(secondEdge), tolerance))
        {
            return false;
        }
        return EdgeInsideSolid(secondEdge, entityInfo.GetEdgeFacets(firstEdge), tolerance);
    }

    /// <summary>
    /// Returns true when each leader pass finds exactly one partner. A partner either shares the
    /// leader's nonzero cluster index or, when at least one of the two is a TransformedEdge, passes
    /// the box test and both facet tests. An empty list gives true.
    /// </summary>
    internal static bool IsEdgeChainIsolated(List<IEdge> edges, double tolerance, ParasolidEntityInfoHelper entityInfo)
    {
        var processedEdges = new HashSet<IEdge>();
        for (int i = 0; i < edges.Count; i++)
        {
            var firstEdge = edges[i];
            if (!processedEdges.Add(firstEdge))
            {
                continue;
            }
            var firstTransformedEdge = firstEdge as TransformedEdge;
            int firstEdgePartition = entityInfo.GetEdgeClusterIndex(firstEdge);
            // An edge outside any partition must be a transformed edge.
            if (firstEdgePartition < 1 && firstTransformedEdge == null)
            {
                return false;
            }
            // Starts at 1 to count the leader itself, so a count of 2 means one partner.
            int edgesCount = 1;
            for (int j = i + 1; j < edges.Count; j++)
            {
                var secondEdge = edges[j];
                var secondTransformedEdge = secondEdge as TransformedEdge;
                int secondEdgePartition = entityInfo.GetEdgeClusterIndex(secondEdge);
                // A shared cluster index counts as a partner without any geometric test.
                if (firstEdgePartition != 0 && firstEdgePartition == secondEdgePartition)
                {
                    edgesCount++;
                    processedEdges.Add(secondEdge);
                    continue;
                }
                // Two untransformed edges in different clusters are never compared geometrically.
                if (firstTransformedEdge == null && secondTransformedEdge == null)
                {
                    continue;
                }
                var secondEdgeBox = entityInfo.GetEdgeBoundingBox(secondEdge);
                if (BoxesOverlap(entityInfo.GetEdgeBoundingBox(firstEdge), secondEdgeBox, tolerance) == false)
                {
                    continue;
                }
                if (!EdgeInsideSolid(firstEdge, entityInfo.GetEdgeFacets(secondEdge), tolerance))
                {
                    continue;
                }
                if (!EdgeInsideSolid(secondEdge, entityInfo.GetEdgeFacets(firstEdge), tolerance))
                {
                    continue;
                }
                edgesCount++;
                processedEdges.Add(secondEdge);
            }
            // Each edge must be paired with exactly one other edge.
            if (edgesCount != 2)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Forwards the native segment arguments unchanged to ParasolidHLR. The open and close
    /// callbacks below do the same.
    /// </summary>
    internal static unsafe void ProcessSegmentCallback(int* segtyp, int* ntags, int* tags, int* ngeom, double* geom, int* nlntp, int* lntp, int* ifail)
    {
        ParasolidHLR.ProcessSegment(segtyp, ntags, tags, ngeom, geom, nlntp, lntp, ifail);
    }

    internal static unsafe void OpenSegmentCallback(int* segtyp, int* ntags, int* tags, int* ngeom, double* geom, int* nlntp, int* lntp, int* ifail)
    {
        ParasolidHLR.OpenSegment(segtyp, ntags, tags, ngeom, geom, nlntp, lntp, ifail);
    }

    internal static unsafe void CloseSegmentCallback(int* segtyp, int* ntags, int* tags, int* ngeom, double* geom, int* nlntp, int* lntp, int* ifail)
    {
        ParasolidHLR.CloseSegment(segtyp, ntags, tags, ngeom, geom, nlntp, lntp, ifail);
    }

    internal static void ShutdownMemoryPools()
    {
        ahqs();
        ahqx();
        ahqy();
        ahqr();
    }

    /// <summary>
    /// Keeps the first occurrence of each point in input order, using the Point3D == operator. For
    /// example, A,B,A,C,A yields A,B,C,A, because the final A is never compared with the first.
    /// </summary>
    internal static IList<Point3D> RemoveDuplicateSamplePoints(IList<Point3D> samplePnts)
    {
        IList<Point3D> uniquePoints = new List<Point3D>();
        int count = samplePnts.Count;
        // One flag per input point. A flag is set once the point is emitted or found equal to an
        // emitted point.
        IList<bool> handled = new List<bool>(count);
        for (int i = 0; i < count; i++)
        {
            handled.Add(false);
        }
        for (int i = 0; i < count; i++)
        {
            if (handled[i])
            {
                continue;
            }
            for (int j = i + 1; j < count; j++)
            {
                // The last point may close the sequence onto the first one.
                if (i == 0 && j == count - 1)
                {
                    continue;
                }
                if (!handled[j] && samplePnts[i] == samplePnts[j])
                {
                    handled[j] = true;
                }
            }
            handled[i] = true;
            uniquePoints.Add(samplePnts[i]);
        }
        return uniquePoints;
    }

    /// <summary>
    /// Zeros the first eight bytes of the mark, then calls ahrv with false for the flag that the
    /// other overload takes as autoUndo. It returns the same pointer so the call can be used
    /// inline.
    /// </summary>
    internal static unsafe UndoMark* InitUndoMark(UndoMark* mark)
    {
        *(long*)mark = 0L;
        ahrv(mark, false);
        return mark;
    }

    internal static unsafe UndoMark* InitUndoMark(UndoMark* mark, bool autoUndo)
    {
        *(long*)mark = 0L;
        ahrv(mark, autoUndo);
        return mark;
    }

    internal static double AbsoluteValue(double value)
    {
        return Math.Abs(value);
    }
}
