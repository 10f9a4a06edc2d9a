/*
 * Groups faces and edges of modeler bodies into clusters whose members lie within a tolerance of
 * each other, alongside thin pointer helpers for native node, array, allocator and iterator
 * layouts. GroupFacesByProximity and GroupEdgesByProximity narrow candidates through the
 * vertex-closeness and vertex-to-entity lookups of ParasolidEntityInfoHelper, then confirm each
 * candidate against the seed in CollectConnectedFaces or CollectCloseEdges. Entities whose
 * vertices cannot drive that search are set aside and clustered pairwise afterwards by
 * GroupCloseFaces or GroupCloseEdges. The searchWithInBodyAsWell flag decides throughout whether
 * two entities of the same body may be grouped or reached through the same vertex index.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using NativeLayouts;
using OblaLio;
using OblaLio.Collections;
using OblaLio.Geometry;
using OblaLio.Modeler;

internal partial class Module1
{
    /// <summary>
    /// Yields the source pointer itself as the copy, so the caller keeps addressing the same node
    /// rather than a new one.
    /// </summary>
    internal static unsafe NativeLayouts.VertNodeElement* CopyVertexNodeIterator(NativeLayouts.VertNodeElement* _Src, long count)
    {
        return _Src;
    }

    /// <summary>
    /// Stores _UIt into the slot _It points at by writing the address as a 64-bit integer; the
    /// other Set helpers below write their own pointer types the same way.
    /// </summary>
    internal static unsafe void SetVertexNodeIterator(NativeLayouts.VertNodeElement** _It, NativeLayouts.VertNodeElement* _UIt)
    {
        *(long*)(void*)_It = (long)(void*)_UIt;
    }

    /// <summary>
    /// Identity accessor that hands back the given pointer; the other Get and Resolve helpers in
    /// this file return their argument the same way.
    /// </summary>
    internal static unsafe arrayVertNodes* GetVertexNodeArray(arrayVertNodes* _Ptr)
    {
        return _Ptr;
    }

    /// <summary>
    /// Like CopyVertexNodeIterator, the result is the source pointer itself.
    /// </summary>
    internal static unsafe arrayVertNodes* CopyVertexNodeArray(arrayVertNodes* _Src, long count)
    {
        return _Src;
    }

    internal static unsafe void SetVertexNodeArray(arrayVertNodes** _It, arrayVertNodes* _UIt)
    {
        *(long*)(void*)_It = (long)(void*)_UIt;
    }

    internal static unsafe psMultiSeqPolySegs* GetPolySegmentSequence(psMultiSeqPolySegs* _Ptr)
    {
        return _Ptr;
    }

    internal static unsafe psMultiSeqPolySegs* CopyPolySegmentSequence(psMultiSeqPolySegs* _Src, long count)
    {
        return _Src;
    }

    internal static unsafe void SetPolySegmentSequence(psMultiSeqPolySegs** _It, psMultiSeqPolySegs* _UIt)
    {
        *(long*)(void*)_It = (long)(void*)_UIt;
    }

    internal static unsafe arrayMeshTris* GetMeshTriangleArray(arrayMeshTris* _Ptr)
    {
        return _Ptr;
    }

    internal static unsafe arrayMeshTris* CopyMeshTriangleArray(arrayMeshTris* _Src, long count)
    {
        return _Src;
    }

    internal static unsafe void SetMeshTriangleArray(arrayMeshTris** _It, arrayMeshTris* _UIt)
    {
        *(long*)(void*)_It = (long)(void*)_UIt;
    }

    /// <summary>
    /// Teardown of a spatial node goes to ManageBqyElement with the node pointer alone; each
    /// Deallocate helper below routes to its matching Manage routine the same way.
    /// </summary>
    internal static unsafe void DeallocateSpatialNode(NativeLayouts.NativeBqyAllocator* allocator, BqyElement* _Ptr)
    {
        ManageBqyElement(_Ptr);
    }

    internal static unsafe void DeallocateSpatialCell(NativeLayouts.NativeYxAllocator* allocator, SpatialCell* _Ptr)
    {
        ManageSpatialCell(_Ptr);
    }

    internal static unsafe void DeallocateVertexNodeArray(NativeLayouts.NativeVertNodesAllocator* allocator, arrayVertNodes* _Ptr)
    {
        ManageVertexNodeArray(_Ptr);
    }

    internal static unsafe void DeallocatePolySegmentSequence(NativeLayouts.NativePolySegsAllocator* allocator, psMultiSeqPolySegs* _Ptr)
    {
        ManagePolySegmentSequence(_Ptr);
    }

    internal static unsafe void DeallocateMeshTriangleArray(NativeLayouts.MeshTriangleAllocator* allocator, arrayMeshTris* _Ptr)
    {
        ManageMeshTriangleArray(_Ptr);
    }

    internal static unsafe BqyElement* GetSpatialNode(BqyElement* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Builds the node at _Ptr from value through the two-argument ManageBqyElement overload, the
    /// counterpart of the single-argument call in DeallocateSpatialNode.
    /// </summary>
    internal static unsafe void InitializeSpatialNode(NativeLayouts.NativeBqyAllocator* allocator, BqyElement* _Ptr, BqyElement* value)
    {
        ManageBqyElement(_Ptr, value);
    }

    internal static unsafe SpatialCell* GetSpatialCell(SpatialCell* _Arg)
    {
        return _Arg;
    }

    internal static unsafe void InitializeSpatialCell(NativeLayouts.NativeYxAllocator* allocator, SpatialCell* _Ptr, SpatialCell* value)
    {
        ManageSpatialCell(_Ptr, value);
    }

    internal static unsafe NativeLayouts.VertNodeElement* GetVertexNode(NativeLayouts.VertNodeElement* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Vertex nodes are built through ConstructVertexNode, while the other Initialize helpers use a
    /// two-argument Manage routine.
    /// </summary>
    internal static unsafe void InitializeVertexNode(NativeLayouts.NativeVertNodeAllocator* allocator, NativeLayouts.VertNodeElement* _Ptr, NativeLayouts.VertNodeElement* value)
    {
        ConstructVertexNode(_Ptr, value);
    }

    internal static unsafe arrayVertNodes* ResolveVertexNodeArray(arrayVertNodes* _Arg)
    {
        return _Arg;
    }

    internal static unsafe void InitializeVertexNodeArray(NativeLayouts.NativeVertNodesAllocator* allocator, arrayVertNodes* _Ptr, arrayVertNodes* value)
    {
        ManageVertexNodeArray(_Ptr, value);
    }

    internal static unsafe psMultiSeqPolySegs* ResolvePolySegmentSequence(psMultiSeqPolySegs* _Arg)
    {
        return _Arg;
    }

    internal static unsafe void InitializePolySegmentSequence(NativeLayouts.NativePolySegsAllocator* allocator, psMultiSeqPolySegs* _Ptr, psMultiSeqPolySegs* value)
    {
        ManagePolySegmentSequence(_Ptr, value);
    }

    internal static unsafe arrayMeshTris* ResolveMeshTriangleArray(arrayMeshTris* _Arg)
    {
        return _Arg;
    }

    internal static unsafe void InitializeMeshTriangleArray(NativeLayouts.MeshTriangleAllocator* allocator, arrayMeshTris* _Ptr, arrayMeshTris* value)
    {
        ManageMeshTriangleArray(_Ptr, value);
    }

    /// <summary>
    /// Returns self, so the rebound allocator is the very object it was rebound from.
    /// </summary>
    internal static unsafe NativeLayouts.Allocator2* RebindAllocator(NativeLayouts.Allocator2* self, NativeLayouts.Allocator2* _Al)
    {
        return self;
    }

    internal static unsafe NativeLayouts.Allocator2* GetAllocator(NativeLayouts.Allocator2* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Treats the start of self as an AllocatorBase, initializes that part in place and returns
    /// self for chaining.
    /// </summary>
    internal static unsafe NativeLayouts.VariadicConstructor* ConstructVariadicValue(NativeLayouts.VariadicConstructor* self, NativeLayouts._One_then_variadic_args_t tag, NativeLayouts.TreeComparer* _Val1, NativeLayouts._One_then_variadic_args_t* args, NativeLayouts.Allocator2* allocator)
    {
        NativeLayouts._One_then_variadic_args_t _Rhs = *args;
        InitializeAllocatorBase((NativeLayouts.AllocatorBase*)(void*)self);
        return self;
    }

    internal static unsafe NativeLayouts.TreeComparer* GetValueHolder(NativeLayouts.TreeComparer* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Same construction step as ConstructVariadicValue: self is reinterpreted as an AllocatorBase
    /// and initialized in place.
    /// </summary>
    internal static unsafe NativeLayouts.AllocatorConstructor* ConstructFromAllocator(NativeLayouts.AllocatorConstructor* self, NativeLayouts._One_then_variadic_args_t tag, NativeLayouts.Allocator2* _Val1)
    {
        InitializeAllocatorBase((NativeLayouts.AllocatorBase*)(void*)self);
        return self;
    }

    /// <summary>
    /// Reads the handle's first 8 bytes as a pointer and returns it, so the handle must begin with
    /// the address of the wrapped iterator.
    /// </summary>
    internal static unsafe NativeLayouts.UnwrappedIterator* UnwrapIterator(NativeLayouts.IteratorHandle* self)
    {
        return (NativeLayouts.UnwrappedIterator*)*(long*)(void*)self;
    }

    internal static unsafe NativeLayouts.IteratorWrapper* ResolveIteratorWrapper(NativeLayouts.IteratorWrapper* _Arg)
    {
        return _Arg;
    }

    internal static unsafe NativeLayouts.IteratorWrapper* ResolveIteratorWrapperBase(NativeLayouts.IteratorWrapper* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Axis-aligned box overlap test with slack: the boxes count as apart when, on any one axis,
    /// one lies wholly beyond the other by more than tol.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool BoxesOverlap(Box box1, Box box2, double tol)
    {
        // For X ranges [0, 1] and [1.05, 2] with tol 0.1, 0 > 2.1 is false and 1 < 1.05 - 0.1 =
        // 0.95 is false, so X does not separate them.
        bool apartX = (box1.Min.X > box2.Max.X + tol) || (box1.Max.X < box2.Min.X - tol);
        bool apartY = (box1.Min.Y > box2.Max.Y + tol) || (box1.Max.Y < box2.Min.Y - tol);
        bool apartZ = (box1.Min.Z > box2.Max.Z + tol) || (box1.Max.Z < box2.Min.Z - tol);
        // The comparisons are strict, so a gap of exactly tol still counts as overlap.
        return !(apartX || apartY || apartZ);
    }

    /// <summary>
    /// Inclusive point-in-box test padded by tol on every side; a point at Max.X + tol still counts
    /// as inside.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool BoxContainsPoint(Box box, Point3D pos, double tol)
    {
        return (box.Min.X <= pos.X + tol) && (box.Max.X >= pos.X - tol)
            && (box.Min.Y <= pos.Y + tol) && (box.Max.Y >= pos.Y - tol)
            && (box.Min.Z <= pos.Z + tol) && (box.Max.Z >= pos.Z - tol);
    }

    /// <summary>
    /// Destroys the tree's contents through DestroyKDTree, then releases the tree's own storage
    /// only when bit 0 of flags is set; the pointer is returned either way, so with flags 0 the
    /// memory stays with the caller.
    /// </summary>
    internal static unsafe void* DeleteKDTree(KDTree* tree, uint flags)
    {
        DestroyKDTree(tree);
        if ((flags & 1u) != 0u)
        {
            delete((void*)tree, 8uL);
        }
        return (void*)tree;
    }

    /// <summary>
    /// Each face seeds at most one search: it is marked visited on entry, and each member of a
    /// group it forms is marked too, so those members start no search of their own. The returned
    /// list holds the vertex-driven groups first, then any groups the pairwise fallback builds from
    /// loose faces.
    /// </summary>
    internal static ICollection<ICollection<ITopology>> GroupFacesByProximity(ICollection<IFace> faces, ParasolidEntityInfoHelper entityInfo, double tolerance, [MarshalAs(UnmanagedType.U1)] bool searchWithInBodyAsWell)
    {
        ICollection<ICollection<ITopology>> result;
        List<ICollection<ITopology>> groups = new List<ICollection<ITopology>>();
        List<IFace> looseFaces = new List<IFace>();
        HashSet<IFace> visitedFaces = new HashSet<IFace>();
        HashSet<IBody> bodies = new HashSet<IBody>();
        // First pass only gathers the distinct bodies involved, so instances sharing one master
        // add a single body to the set.
        IEnumerator<IFace> bodyEnumerator = faces.GetEnumerator();
        try
        {
            while (bodyEnumerator.MoveNext())
            {
                IFace face = bodyEnumerator.Current;
                TransformedFace transformedFace = face as TransformedFace;
                // A TransformedFace contributes its master face's body rather than a body of its
                // own.
                bodies.Add((transformedFace != null) ? transformedFace.Master.Body : face.Body);
            }
        }
        finally
        {
            if (bodyEnumerator != null)
            {
                bodyEnumerator.Dispose();
            }
        }
        // Facetting runs once, after all bodies are known and before the second pass, whose
        // vertex, edge and box queries all go through entityInfo.
        entityInfo.FacetBodies(bodies);
        IEnumerator<IFace> faceEnumerator = faces.GetEnumerator();
        try
        {
            while (faceEnumerator.MoveNext())
            {
                IFace face = faceEnumerator.Current;
                // Add returns false for a face seen earlier or absorbed into an earlier group, and
                // such a face is skipped.
                if (visitedFaces.Add(face))
                {
                    List<int> vertexIdxs = entityInfo.GetFaceVertexIdxs(face);
                    // Faces with fewer than two vertex indices cannot feed the
                    // union-then-intersect search and go to the pairwise fallback.
                    if (vertexIdxs.Count < 2)
                    {
                        looseFaces.Add(face);
                    }
                    else
                    {
                        // One edge with fewer than two vertices, or whose two vertices share a
                        // key, sends the whole face to the fallback.
                        bool hasClosedEdge = false;
                        using (List<IEdge>.Enumerator edgeEnumerator = entityInfo.GetFaceEdges(face).GetEnumerator())
                        {
                            while (edgeEnumerator.MoveNext())
                            {
                                List<IVertex> edgeVertices = GetEdgeVertices(edgeEnumerator.Current);
                                // The check uses the first two vertices only; the break stops at
                                // the first such edge found.
                                if (edgeVertices.Count < 2 || edgeVertices[0].Key == edgeVertices[1].Key)
                                {
                                    hasClosedEdge = true;
                                    break;
                                }
                            }
                        }
                        if (hasClosedEdge)
                        {
                            looseFaces.Add(face);
                        }
                        else
                        {
                            // closeFaces ends up holding the faces that reach a close vertex of
                            // every vertex of this face: the first vertex fills it by union, each
                            // later vertex intersects it.
                            HashSet<IFace> closeFaces = new HashSet<IFace>();
                            // For vertices 10, 11, 12 where 10 is close to 20 (faces F2, F3), 11
                            // to 21 (F2) and 12 to 22 (F2, F4), the set goes {F2, F3}, then {F2},
                            // then stays {F2}.
                            bool isFirstVertex = true;
                            using (List<int>.Enumerator vertexEnumerator = vertexIdxs.GetEnumerator())
                            {
                                while (vertexEnumerator.MoveNext())
                                {
                                    int vertexIdx = vertexEnumerator.Current;
                                    if (isFirstVertex)
                                    {
                                        foreach (int closeVertexIdx in entityInfo.GetVertexIdxToCloseVertexIdxs(vertexIdx))
                                        {
                                            // Unless searchWithInBodyAsWell is set, a vertex's own
                                            // index is skipped, so faces are not gathered merely
                                            // by sharing that exact vertex.
                                            if (searchWithInBodyAsWell || closeVertexIdx != vertexIdx)
                                            {
                                                HashSet<IFace> vertexFaces = entityInfo.GetVertexFaces(closeVertexIdx);
                                                if (vertexFaces != null)
                                                {
                                                    closeFaces.UnionWith(vertexFaces);
                                                    // The seed face is dropped after each union, since
                                                    // its own vertex may be in the close list.
                                                    closeFaces.Remove(face);
                                                }
                                            }
                                        }
                                        isFirstVertex = false;
                                    }
                                    else
                                    {
                                        List<int> vertexIdxToCloseVertexIdxs = entityInfo.GetVertexIdxToCloseVertexIdxs(vertexIdx);
                                        HashSet<IFace> sharedFaces = new HashSet<IFace>();
                                        using (List<int>.Enumerator closeEnumerator = vertexIdxToCloseVertexIdxs.GetEnumerator())
                                        {
                                            while (closeEnumerator.MoveNext())
                                            {
                                                int closeVertexIdx = closeEnumerator.Current;
                                                if (!searchWithInBodyAsWell && closeVertexIdx == vertexIdx)
                                                {
                                                    continue;
                                                }
                                                HashSet<IFace> closeVertexFaces = entityInfo.GetVertexFaces(closeVertexIdx);
                                                if (closeVertexFaces != null)
                                                {
                                                    sharedFaces.UnionWith(closeVertexFaces);
                                                }
                                            }
                                        }
                                        // Keeps only candidates also near this vertex; a face near
                                        // the first vertex but not here drops out.
                                        closeFaces.IntersectWith(sharedFaces);
                                    }
                                    closeFaces.Remove(face);
                                    // An intersection can only shrink the set, so once it is empty
                                    // no later vertex can refill it and the loop stops.
                                    if (closeFaces.Count < 1)
                                    {
                                        break;
                                    }
                                }
                            }
                            if (closeFaces.Count > 0)
                            {
                                // Candidates are confirmed one by one against the seed; the group
                                // always holds the seed, so Count > 1 means at least one partner
                                // passed.
                                ICollection<ITopology> group = CollectConnectedFaces(face, closeFaces, entityInfo, tolerance, searchWithInBodyAsWell);
                                if (group.Count > 1)
                                {
                                    groups.Add(group);
                                    using (IEnumerator<ITopology> groupEnumerator = group.GetEnumerator())
                                    {
                                        while (groupEnumerator.MoveNext())
                                        {
                                            ITopology member = groupEnumerator.Current;
                                            // Members are marked visited so none of them seeds a
                                            // later search; the cast holds because
                                            // CollectConnectedFaces adds only IFace values.
                                            visitedFaces.Add((IFace)member);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        finally
        {
            if (faceEnumerator != null)
            {
                faceEnumerator.Dispose();
            }
        }
        // A single loose face cannot form a pair, so the fallback runs only for two or more.
        if (looseFaces.Count > 1)
        {
            IEnumerator<ICollection<ITopology>> looseEnumerator = GroupCloseFaces(looseFaces, entityInfo, tolerance, searchWithInBodyAsWell).GetEnumerator();
            try
            {
                while (looseEnumerator.MoveNext())
                {
                    ICollection<ITopology> looseGroup = looseEnumerator.Current;
                    // Fallback groups are appended after the vertex-driven ones.
                    groups.Add(looseGroup);
                }
            }
            finally
            {
                if (looseEnumerator != null)
                {
                    looseEnumerator.Dispose();
                }
            }
        }
        result = groups;
        return result;
    }

    /// <summary>
    /// Pairwise fallback: each face not yet visited seeds a group and scans only the faces after
    /// it, adding those that pass the body rule and AreFacesClose. Joined faces are marked visited
    /// so they seed no group of their own; with 10 faces the scan makes at most 9 + 8 + ... + 1 =
    /// 45 pair tests.
    /// </summary>
    internal static ICollection<ICollection<ITopology>> GroupCloseFaces(List<IFace> closeFaces, ParasolidEntityInfoHelper entityInfo, double tolerance, [MarshalAs(UnmanagedType.U1)] bool searchWithInBodyAsWell)
    {
        ICollection<ICollection<ITopology>> result;
        List<ICollection<ITopology>> groups = new List<ICollection<ITopology>>();
        HashSet<IFace> visitedFaces = new HashSet<IFace>();
        for (int i = 0; i < closeFaces.Count; i++)
        {
            IFace face = closeFaces[i];
            if (visitedFaces.Add(face))
            {
                Box faceBoundingBox = entityInfo.GetFaceBoundingBox(face);
                // A HashSet group keeps each face once even if it is added again.
                ICollection<ITopology> group = new HashSet<ITopology>();
                group.Add(face);
                IBody faceBody = entityInfo.GetFaceBody(face);
                // Starting at i + 1 tests each pair at most once, from the earlier face's side.
                for (int j = i + 1; j < closeFaces.Count; j++)
                {
                    IFace otherFace = closeFaces[j];
                    IBody otherFaceBody = entityInfo.GetFaceBody(otherFace);
                    // Faces of the same body are paired only when searchWithInBodyAsWell is true;
                    // IBody values are compared by reference.
                    if (searchWithInBodyAsWell || faceBody != otherFaceBody)
                    {
                        Box otherFaceBoundingBox = entityInfo.GetFaceBoundingBox(otherFace);
                        // The seed's box is fetched once per seed, while the other face's box is
                        // fetched per pair and only after the body rule passes.
                        if (AreFacesClose(face, faceBoundingBox, otherFace, otherFaceBoundingBox, tolerance, entityInfo))
                        {
                            group.Add(otherFace);
                            visitedFaces.Add(otherFace);
                        }
                    }
                }
                // Singleton groups are dropped, yet the seed stays visited and is not retried.
                if (group.Count > 1)
                {
                    groups.Add(group);
                }
            }
        }
        result = groups;
        return result;
    }

    /// <summary>
    /// Starts a group with curFace and adds each candidate that passes the body rule and
    /// AreFacesClose against curFace. Candidates are compared with the seed only, not with one
    /// another, so two added faces need not be close to each other.
    /// </summary>
    internal static ICollection<ITopology> CollectConnectedFaces(IFace curFace, HashSet<IFace> closeFaces, ParasolidEntityInfoHelper entityInfo, double tolerance, [MarshalAs(UnmanagedType.U1)] bool searchWithInBodyAsWell)
    {
        ICollection<ITopology> group = new HashSet<ITopology>();
        Box faceBoundingBox = entityInfo.GetFaceBoundingBox(curFace);
        group.Add(curFace);
        IBody faceBody = entityInfo.GetFaceBody(curFace);
        foreach (IFace closeFace in closeFaces)
        {
            // Skips the seed should the candidate set still contain it.
            if (closeFace != curFace)
            {
                IBody closeFaceBody = entityInfo.GetFaceBody(closeFace);
                if (searchWithInBodyAsWell || faceBody != closeFaceBody)
                {
                    Box closeFaceBoundingBox = entityInfo.GetFaceBoundingBox(closeFace);
                    // The seed's box and body are looked up once above the loop and reused for
                    // every candidate.
                    if (AreFacesClose(curFace, faceBoundingBox, closeFace, closeFaceBoundingBox, tolerance, entityInfo))
                    {
                        group.Add(closeFace);
                    }
                }
            }
        }
        return group;
    }

    /// <summary>
    /// Reports whether two faces' edge lists coincide: first by comparing the Set's count after
    /// both lists are added with the first list's length, otherwise by handing the combined list to
    /// IsEdgeChainIsolated. If the Set keeps one entry per edge, first [e1, e2] and second [e2, e1]
    /// give a count of 2, equal to the first list's 2, so the result is true without the second
    /// check.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool AreEdgeSetsCoincident(List<IEdge> firstFaceEdges, List<IEdge> secondFaceEdges, double tolerance, ParasolidEntityInfoHelper entityInfo)
    {
        List<IEdge> allEdges = new List<IEdge>();
        allEdges.AddRange(secondFaceEdges);
        allEdges.AddRange(firstFaceEdges);
        Set<IEdge> distinctEdges = new Set<IEdge>();
        distinctEdges.AddRange(allEdges);
        // The || short-circuits, so the tolerance-based IsEdgeChainIsolated runs only when the
        // count test fails.
        return distinctEdges.Count == firstFaceEdges.Count || IsEdgeChainIsolated(allEdges, tolerance, entityInfo);
    }

    /// <summary>
    /// Decides whether a vertex list closes up: a vertex listed twice or more counts as joined, and
    /// each vertex listed once must have some entry of its close-vertex list among the list's
    /// vertices. An empty list returns true.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsVertexChainClosed(List<int> vertices, double tolerance, ParasolidEntityInfoHelper entityInfo)
    {
        HashSet<int> uniqueVertices = new HashSet<int>();
        HashSet<int> repeatedVertices = new HashSet<int>();
        using (List<int>.Enumerator vertexEnumerator = vertices.GetEnumerator())
        {
            while (vertexEnumerator.MoveNext())
            {
                int vertex = vertexEnumerator.Current;
                if (!uniqueVertices.Add(vertex))
                {
                    repeatedVertices.Add(vertex);
                }
            }
        }
        // checkedVertices lets a matched partner skip its own lookup: once vertex a finds b, b is
        // not searched again.
        HashSet<int> checkedVertices = new HashSet<int>();
        foreach (int vertex in uniqueVertices)
        {
            // With vertices [1, 2, 2, 3], 2 is repeated and skipped; if 1 is reached first and its
            // close list is [5, 3], 5 is absent, 3 is present, so 3 is marked checked and only 1
            // needed a lookup.
            if (!repeatedVertices.Contains(vertex) && checkedVertices.Add(vertex))
            {
                bool found = false;
                // Only the first close vertex found in the list is recorded as the partner.
                using (List<int>.Enumerator closeEnumerator = entityInfo.GetVertexIdxToCloseVertexIdxs(vertex).GetEnumerator())
                {
                    while (closeEnumerator.MoveNext())
                    {
                        int closeVertex = closeEnumerator.Current;
                        if (uniqueVertices.Contains(closeVertex))
                        {
                            checkedVertices.Add(closeVertex);
                            found = true;
                            break;
                        }
                    }
                }
                if (!found)
                {
                    // One single-use vertex without a close partner is enough for the chain to
                    // count as open.
                    return false;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Projects point onto the face's surface and accepts it when the projected point lies strictly
    /// within tolerance. A TransformedFace is projected through its master: the point is mapped
    /// into the master's frame by the inverse transform, projected there, and the result mapped
    /// back before measuring.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsPointOnFace(IFace face, Point3D point, double tolerance)
    {
        TransformedFace transformedFace = face as TransformedFace;
        Point3D pos = default(Point3D);
        bool result;
        if (transformedFace != null)
        {
            // Projection happens in the master's frame because the surface evaluation belongs to
            // the master face.
            ISurfaceEvaluation surfaceEvaluation = ((IHasSurface)transformedFace.Master).ProjectPoint(transformedFace.Transform.Inverse * point);
            // A null evaluation means no projected point, and the point is treated as off the
            // face.
            if (surfaceEvaluation == null)
            {
                result = false;
                return result;
            }
            Point3D projectedPoint = surfaceEvaluation.Point;
            // Mapping the projected point back puts both points in the same frame for the distance
            // test.
            pos = transformedFace.Transform * projectedPoint;
        }
        else
        {
            ISurfaceEvaluation faceEvaluation = ((IHasSurface)face).ProjectPoint(point);
            if (faceEvaluation == null)
            {
                result = false;
                return result;
            }
            pos = faceEvaluation.Point;
        }
        // Squared distances avoid a square root: with tolerance 0.01 the bound is 0.0001, so a gap
        // of 0.009 (0.000081) passes while a gap of exactly 0.01 fails.
        result = (Point3D.GetDistanceSquaredOfTwoPoints(pos, point) < tolerance * tolerance);
        return result;
    }

    /// <summary>
    /// Edge counterpart of GroupFacesByProximity, with the same visited set, union-then-intersect
    /// candidate search and pairwise fallback through GroupCloseEdges. An edge is loose only when
    /// it has fewer than two vertex indices or its first two are equal, and edges already visited
    /// are kept out of the first vertex's candidates.
    /// </summary>
    internal static ICollection<ICollection<ITopology>> GroupEdgesByProximity(ICollection<IEdge> edges, ParasolidEntityInfoHelper entityInfo, double tolerance, [MarshalAs(UnmanagedType.U1)] bool searchWithInBodyAsWell)
    {
        ICollection<ICollection<ITopology>> result;
        ICollection<ICollection<ITopology>> groups = new List<ICollection<ITopology>>();
        HashSet<IEdge> visitedEdges = new HashSet<IEdge>();
        List<IEdge> looseEdges = new List<IEdge>();
        IEnumerator<IEdge> edgeEnumerator = edges.GetEnumerator();
        try
        {
            while (edgeEnumerator.MoveNext())
            {
                IEdge edge = edgeEnumerator.Current;
                if (visitedEdges.Add(edge))
                {
                    List<int> vertexIdxs = entityInfo.GetEdgeVertexIdxs(edge);
                    // Requires distinct first and second vertex indices; otherwise the edge goes
                    // to looseEdges in the else branch below.
                    if (vertexIdxs.Count >= 2 && vertexIdxs[0] != vertexIdxs[1])
                    {
                        HashSet<IEdge> closeEdges = new HashSet<IEdge>();
                        bool isFirstVertex = true;
                        using (List<int>.Enumerator vertexEnumerator = vertexIdxs.GetEnumerator())
                        {
                            while (vertexEnumerator.MoveNext())
                            {
                                int vertexIdx = vertexEnumerator.Current;
                                if (isFirstVertex)
                                {
                                    foreach (int closeVertexIdx in entityInfo.GetVertexIdxToCloseVertexIdxs(vertexIdx))
                                    {
                                        if (searchWithInBodyAsWell || closeVertexIdx != vertexIdx)
                                        {
                                            HashSet<IEdge> vertexEdges = entityInfo.GetVertexEdges(closeVertexIdx);
                                            if (vertexEdges != null)
                                            {
                                                foreach (IEdge vertexEdge in vertexEdges)
                                                {
                                                    // Already grouped edges stay out of the seed set,
                                                    // and later intersections can only shrink it, so
                                                    // they never return.
                                                    if (!visitedEdges.Contains(vertexEdge))
                                                    {
                                                        closeEdges.Add(vertexEdge);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    isFirstVertex = false;
                                }
                                else
                                {
                                    List<int> vertexIdxToCloseVertexIdxs = entityInfo.GetVertexIdxToCloseVertexIdxs(vertexIdx);
                                    HashSet<IEdge> sharedEdges = new HashSet<IEdge>();
                                    using (List<int>.Enumerator closeEnumerator = vertexIdxToCloseVertexIdxs.GetEnumerator())
                                    {
                                        while (closeEnumerator.MoveNext())
                                        {
                                            int closeVertexIdx = closeEnumerator.Current;
                                            if (searchWithInBodyAsWell || closeVertexIdx != vertexIdx)
                                            {
                                                HashSet<IEdge> closeVertexEdges = entityInfo.GetVertexEdges(closeVertexIdx);
                                                if (closeVertexEdges != null)
                                                {
                                                    sharedEdges.UnionWith(closeVertexEdges);
                                                }
                                            }
                                        }
                                    }
                                    // Keeps only edges that also touch a close vertex of this
                                    // vertex.
                                    closeEdges.IntersectWith(sharedEdges);
                                }
                                // Removing the seed after every step keeps it out when
                                // searchWithInBodyAsWell lets its own vertex bring it back.
                                closeEdges.Remove(edge);
                                if (closeEdges.Count < 1)
                                {
                                    break;
                                }
                            }
                        }
                        if (closeEdges.Count > 0)
                        {
                            // CollectCloseEdges relies on the seed having been removed from
                            // closeEdges here.
                            ICollection<ITopology> group = CollectCloseEdges(edge, closeEdges, entityInfo, tolerance, searchWithInBodyAsWell);
                            if (group.Count > 1)
                            {
                                groups.Add(group);
                                IEnumerator<ITopology> groupEnumerator = group.GetEnumerator();
                                try
                                {
                                    while (groupEnumerator.MoveNext())
                                    {
                                        ITopology member = groupEnumerator.Current;
                                        visitedEdges.Add((IEdge)member);
                                    }
                                    // The continue just moves on to the next edge; the finally
                                    // still disposes the group enumerator first.
                                    continue;
                                }
                                finally
                                {
                                    if (groupEnumerator != null)
                                    {
                                        groupEnumerator.Dispose();
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        looseEdges.Add(edge);
                    }
                }
            }
        }
        finally
        {
            if (edgeEnumerator != null)
            {
                edgeEnumerator.Dispose();
            }
        }
        // As with faces, the fallback needs at least two loose edges.
        if (looseEdges.Count > 1)
        {
            IEnumerator<ICollection<ITopology>> looseEnumerator = GroupCloseEdges(looseEdges, entityInfo, tolerance, searchWithInBodyAsWell).GetEnumerator();
            try
            {
                while (looseEnumerator.MoveNext())
                {
                    ICollection<ITopology> looseGroup = looseEnumerator.Current;
                    groups.Add(looseGroup);
                }
            }
            finally
            {
                if (looseEnumerator != null)
                {
                    looseEnumerator.Dispose();
                }
            }
        }
        result = groups;
        return result;
    }

    /// <summary>
    /// Starts a group with curEdge and adds each candidate that passes the body rule, an overlap of
    /// the two bounding boxes padded by tolerance, and a facet-distance test run in both
    /// directions. curEdge is not filtered out of closeEdges here; the caller removes it
    /// beforehand, and the HashSet group would hold it once anyway.
    /// </summary>
    internal static ICollection<ITopology> CollectCloseEdges(IEdge curEdge, HashSet<IEdge> closeEdges, ParasolidEntityInfoHelper entityInfo, double tolerance, [MarshalAs(UnmanagedType.U1)] bool searchWithInBodyAsWell)
    {
        ICollection<ITopology> group = new HashSet<ITopology>();
        // The seed's box and body are looked up once and reused for every candidate.
        Box edgeBoundingBox = entityInfo.GetEdgeBoundingBox(curEdge);
        group.Add(curEdge);
        IBody edgeBody = entityInfo.GetEdgeBody(curEdge);
        foreach (IEdge closeEdge in closeEdges)
        {
            IBody closeEdgeBody = entityInfo.GetEdgeBody(closeEdge);
            if (searchWithInBodyAsWell || closeEdgeBody != edgeBody)
            {
                Box closeEdgeBoundingBox = entityInfo.GetEdgeBoundingBox(closeEdge);
                // The cheap box test comes first and && stops before the facet tests when boxes
                // are apart; each edge is then checked against the other's facets, so both
                // directions must hold.
                if (BoxesOverlap(edgeBoundingBox, closeEdgeBoundingBox, tolerance) && IsEdgeNearFacets(curEdge, entityInfo.GetEdgeFacets(closeEdge), tolerance) && IsEdgeNearFacets(closeEdge, entityInfo.GetEdgeFacets(curEdge), tolerance))
                {
                    group.Add(closeEdge);
                }
            }
        }
        return group;
    }
}
