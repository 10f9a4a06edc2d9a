/*
 * Wraps an integer tag that identifies a solid body, and maps each tag to one shared managed
 * instance through a static table, so repeated lookups of a tag return the same object while the
 * table still holds it. Most modeling members pass either this instance or the tag to helpers
 * elsewhere in the class or in other modules, then turn their output into a boolean or a
 * collection. OffsetEdges is the main composite path: it runs an edge offset inside a buffered
 * tracker, falls back to a geometry-replacement approach when the first attempt fails, and commits
 * tracker events only on success. FaceEncloseVolume drives BodyFaceEncloseVolume to gather face
 * tags, then converts them to face objects and records a side use for each face. Disposal goes
 * through Dispose(bool), which brackets the release call with a debug key when called explicitly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using OblaLio;
using OblaLio.Collections;
using OblaLio.Geometry;
using OblaLio.Modeler;


[Serializable]
internal partial class Body : ISolidBody, ISerializable
{
    /// <summary>
    /// Static and shared by every thread: GetBody locks on this table around each lookup, so any
    /// other access to it needs the same lock to keep one wrapper per tag.
    /// </summary>
    private static WeakDictionary<int, Body> m_bodyTable = new WeakDictionary<int, Body>(CompactionPolicy.Periodic, 100);
    /// <summary>
    /// Cached factory delegate, so DemandValue does not get a newly allocated delegate on every
    /// GetBody call; it runs only when the tag has no entry.
    /// </summary>
    private static Converter<int, Body> m_createBody = new Converter<int, Body>(CreateBody);
    /// <summary>
    /// Starts as null; GetSerializationStream returns it as it stands.
    /// </summary>
    private static Stream m_serializationStream = null;
    /// <summary>
    /// Tag of the native body this object wraps; keys, attributes, mass properties and face-type
    /// queries are all built from it. It is excluded from default field serialization, and the
    /// class implements ISerializable itself.
    /// </summary>
    [field: NonSerialized]
    private int m_body;

    private void ReleaseWithDebugKey()
    {
        // The key holds this body's tag for the duration of the agy call and is removed once that
        // call returns.
        DebugKeys.SetKey<int>("Body.Dispose", this.m_body);
        this.agy();
        DebugKeys.RemoveKey("Body.Dispose");
    }

    /// <summary>
    /// A tag of 0 yields null rather than a wrapper. For any other tag, the existing instance is
    /// returned if the table has one; otherwise CreateBody builds it. For example, GetBody(5)
    /// called twice returns the same object as long as the table keeps the first one.
    /// </summary>
    public static Body GetBody(int tag)
    {
        if (tag == 0)
        {
            return null;
        }

        // Holding the lock across DemandValue stops two threads that ask for the same new tag from
        // each creating and storing a separate wrapper.
        lock (m_bodyTable)
        {
            return m_bodyTable.DemandValue(tag, m_createBody);
        }
    }

    public static Stream GetSerializationStream()
    {
        return m_serializationStream;
    }

    public int GetTag()
    {
        return this.m_body;
    }

    /// <summary>
    /// Each get builds a new BodyFaces view around this body, so two reads do not return the same
    /// collection object.
    /// </summary>
    public virtual ICollection<IFace> Faces
    {
        get
        {
            return new BodyFaces(this);
        }
    }

    public virtual ICollection<IEdge> Edges
    {
        get
        {
            return new BodyEdges(this);
        }
    }

    public virtual bool IsGeometrySelected(ILine ray, ICollection<IFace> faces, double maxDist)
    {
        IList<ISelectedGeometry> list;
        int num;
        // True only when SelectGeometry returns a non-null list with at least one hit; a null list
        // and an empty list are treated the same.
        list = this.SelectGeometry(ray, faces, maxDist);
        if (list != null && list.Count > 0)
        {
            num = 1;
        }
        else
        {
            num = 0;
        }
        return num != 0;
    }

    public virtual bool RepairSelfIntersections(ICollection<IFace> faces, ITracker tracker)
    {
        throw new NotImplementedException("Not implemented for Parasolid.");
    }

    public virtual bool ExtendEdgesUptoBody(ICollection<IList<IEdge>> laminarLoops, ICollection<bool> laminarLoopConcavities, ExtendFacesetType extendType, IList<ICollection<IEdge>> resultLaminarLoops, ITracker tracker)
    {
        bool flag;
        // An empty loop collection returns false without calling the extender. A null collection
        // throws here at Count.
        if (laminarLoops.Count == 0)
        {
            flag = false;
        }
        else
        {
            flag = OblaLio.Modeler.ExtendEdgesUpToBody.Extend(this, laminarLoops, laminarLoopConcavities, extendType, resultLaminarLoops, tracker);
        }
        return flag;
    }

    public virtual bool ExtendLaminarLoops(ICollection<IList<IEdge>> laminarLoops, double extendDistance, ExtendOptions extndOptions, ITracker tracker)
    {
        List<IEdge> list;
        list = new List<IEdge>();
        // Flattens every loop into one edge list in iteration order, so the loop boundaries are
        // not passed on to Extend.
        foreach (IList<IEdge> loop in laminarLoops)
        {
            foreach (IEdge edge in loop)
            {
                list.Add(edge);
            }
        }
        return this.Extend(list, extendDistance, null, tracker);
    }

    public virtual bool OffsetEdges(ICollection<IEdge> edges, double offset, ITracker tracker)
    {
        BufferedTrackerBlock bufferedTrackerBlock;
        bool flag;
        // All tracker events from this operation go into this buffer; they reach the caller's
        // tracker only if Commit runs, and the block is disposed in the finally block on every
        // path.
        bufferedTrackerBlock = new BufferedTrackerBlock(tracker);
        flag = true;
        try
        {
            IMultiValueDictionary<IEdge, IEdge> multiValueDictionary;
            multiValueDictionary = new MultiValueDictionary<IEdge, IEdge>();
            // First attempt: an inward offset that fills the dictionary with each original edge
            // mapped to the edges produced from it.
            flag = this.DoOffsetEdgesInward(edges, offset, multiValueDictionary, bufferedTrackerBlock.Tracker);
            if (flag)
            {
                BufferedTracker bufferedTracker;
                Set<IFace> set;
                bufferedTracker = bufferedTrackerBlock.Tracker;
                set = new Set<IFace>();
                // For each original edge, gathers the surviving new edges whose create events were
                // still buffered, and reports them as a split of that original instead of as
                // separate creations.
                foreach (IEdge current in multiValueDictionary.Keys)
                {
                    bool flag2;
                    List<IEdge> list;
                    flag2 = true;
                    list = new List<IEdge>();
                    foreach (IEdge current2 in multiValueDictionary.GetValues(current))
                    {
                        if (((ITopology)current2).IsDeleted)
                        {
                            continue;
                        }
                        if (bufferedTracker.RemoveCreateEvent(current2))
                        {
                            list.Add(current2);
                        }
                        // An end vertex with fewer than two edges means the new edge is not
                        // connected at that end. In that case the original edge's faces are kept
                        // rather than deleted.
                        if ((current2.Start != null && current2.Start.Edges.Count < 2) || (current2.End != null && current2.End.Edges.Count < 2))
                        {
                            flag2 = false;
                        }
                    }
                    if (list.Count > 0)
                    {
                        bufferedTracker.OnSplitEdge(current, list);
                    }
                    // Faces are collected only from originals that still exist and whose every new
                    // edge is connected at both ends; the Set keeps each shared face to a single
                    // entry.
                    if (!((ITopology)current).IsDeleted && flag2)
                    {
                        set.AddRange(current.Faces);
                    }
                }
                // Deletion runs before Commit, so its events go into the same buffer and are
                // committed together with the split events.
                this.DeleteFaces(set, bufferedTrackerBlock.Tracker, null);
                bufferedTrackerBlock.Commit();
            }
            else
            {
                // Fallback when the inward offset fails: OffsetMultiPlanarFaceEdges fills the
                // dictionary with a new trimmed curve for each edge, and that curve is then
                // applied through face geometry replacement.
                Dictionary<IEdge, ITrimmedCurve> dictionary;
                IList<IFaceGeometry> facesOut;
                IList<IEdgeGeometry> edgesOut;
                dictionary = new Dictionary<IEdge, ITrimmedCurve>(edges.Count);
                flag = this.OffsetMultiPlanarFaceEdges(edges, offset, dictionary, bufferedTrackerBlock.Tracker);
                if (flag)
                {
                    facesOut = new List<IFaceGeometry>();
                    edgesOut = new List<IEdgeGeometry>();
                    // Every face keeps its current surface and orientation; only the listed edges
                    // receive new curves.
                    foreach (IFace face in this.Faces)
                    {
                        FaceGeometry item;
                        item = new FaceGeometry(face, face.Surface, face.IsReversed);
                        facesOut.Add(item);
                    }
                    foreach (IEdge edge in edges)
                    {
                        EdgeGeometry item2;
                        // Requires an entry for every input edge. If the offset step left any edge
                        // out of the dictionary, this indexer throws KeyNotFoundException.
                        item2 = new EdgeGeometry(edge, dictionary[edge].Curve, edge.IsReversed);
                        edgesOut.Add(item2);
                    }
                    RepairOptions repairOptions;
                    ModelerStatus modelerStatus;
                    repairOptions = new RepairOptions
                    {
                        RepairSelfIntersections = true
                    };
                    modelerStatus = new ModelerStatus(false);
                    // Replacement runs with self-intersection repair enabled. On failure the
                    // result is false and Commit is skipped, so the buffered events are not
                    // committed.
                    if (!this.ReplaceFaceGeometry(facesOut, edgesOut, null, repairOptions, bufferedTrackerBlock.Tracker, modelerStatus))
                    {
                        flag = false;
                    }
                    else
                    {
                        bufferedTrackerBlock.Commit();
                    }
                }
            }
        }
        finally
        {
            if (bufferedTrackerBlock != null)
            {
                ((IDisposable)bufferedTrackerBlock).Dispose();
            }
        }
        return flag;
    }

    public virtual void SetEdgesMergeAttribute(ICollection<IEdge> edges, [MarshalAs(UnmanagedType.U1)] bool merge)
    {
    }

    public virtual void SetVerticesMergeAttribute(ICollection<IVertex> vertices, [MarshalAs(UnmanagedType.U1)] bool merge)
    {
    }

    public virtual bool TaperFaces(ICollection<IFace> faces, IPlane partingPlane, double taperAngle, ITracker tracker)
    {
        if (null != faces)
        {
            if (0 != faces.Count)
            {
                PK.Enter();
                PK.Exit();
                return false;
            }
        }
        return false;
    }

    public virtual bool EdgeTaperFaces(ICollection<KeyValuePair<IFace, IEdge>> faceEdges, Direction taperDirection, double taperAngle, ITracker tracker)
    {
        if (null != faceEdges)
        {
            if (0 != faceEdges.Count)
            {
                PK.Enter();
                PK.Exit();
                return false;
            }
        }
        return false;
    }

    public virtual bool ShadowTaperFaces(ICollection<IFace> faces, Direction taperDirection, double taperAngle, ITracker tracker)
    {
        if (null != faces)
        {
            if (0 != faces.Count)
            {
                PK.Enter();
                PK.Exit();
                return false;
            }
        }
        return false;
    }

    public virtual bool CapOpening(ICollection<IEdge> laminarEdgeLoop, ITracker tracker, Box box)
    {
        // A null loop throws ArgumentNullException. Otherwise the result is true when the capping
        // call returns at least one item, and an empty loop is passed through unchanged.
        if (laminarEdgeLoop == null)
        {
            throw new ArgumentNullException("IBody.CapOpening", "IEdge[] laminarEdgeLoop");
        }
        return this.IBody_CapOpening(laminarEdgeLoop, null, tracker).Count > 0;
    }

    public virtual IMultiValueDictionary<IFace, IEdge> DeleteFilletFaces(ICollection<IFace> fillets, RemoveFilletOptions rfo, ITracker tracker, IModelerStatus status, ref ICollection<IEdge> unmanagedEdges)
    {
        IMultiValueDictionary<IFace, IEdge> result;
        double num;
        // Always reset, so callers get null back through the ref parameter on every path.
        unmanagedEdges = null;
        // The tolerance starts at the modeler's length accuracy and is raised to twice the largest
        // edge/vertex precision among the fillets. For example, if that accuracy is smaller than
        // 0.002 and a fillet reports 0.001, num becomes 0.002.
        num = Accuracy.LengthAccuracy;
        foreach (IFace current in fillets)
        {
            double num2;
            num2 = current.GetEdgesVerticesPrecision();
            if (num2 * 2.0 > num)
            {
                num = num2 * 2.0;
            }
        }
        // First attempt uses the fillet-only tolerance with false. A non-null result is returned
        // immediately.
        result = Module1.vd(fillets, tracker, num, bool.Parse("False"));
        if (result != null)
        {
            return result;
        }
        double num3;
        num3 = num;
        // Second attempt widens the tolerance with the faces adjacent to each fillet. With num =
        // 0.002 and adjacent precisions no larger than 0.001, num3 stays 0.002, and
        // Math.Max(0.002, 0.004) passes 0.004.
        foreach (IFace current2 in fillets)
        {
            foreach (IFace current3 in current2.AdjacentFaces)
            {
                double num4;
                num4 = current3.GetEdgesVerticesPrecision();
                if (num4 * 2.0 > num3)
                {
                    num3 = num4 * 2.0;
                }
            }
        }
        // Retries with true and the wider tolerance. If this also yields null, the method returns
        // null.
        result = Module1.vd(fillets, tracker, Math.Max(num3, num * 2.0), bool.Parse("True"));
        if (result != null)
        {
            return result;
        }
        return null;
    }

    public virtual bool UncoverFaces(ICollection<IFace> faces)
    {
        throw new NotImplementedException("Not implemented for Parasolid.");
    }

    public virtual BodyVolume FaceEncloseVolume(IFace seedFace, [MarshalAs(UnmanagedType.U1)] bool seedForward, [MarshalAs(UnmanagedType.U1)] bool fixFaceSideUse)
    {
        IList<int> volumeFaces;
        IList<int> doubleFaces;
        IList<byte> faceUses;
        int tag;
        byte startUse;
        Set<IFace> set;
        Set<IFace> set2;
        volumeFaces = new List<int>();
        doubleFaces = new List<int>();
        faceUses = new List<byte>();
        // Requires seedFace to be a Face, because the cast throws for other IFace implementations.
        // The start use is 0 when seedForward is true and 1 otherwise.
        tag = ((ModelObject)((Face)seedFace)).GetTag();
        startUse = (byte)(seedForward ? 0 : 1);
        Body.BodyFaceEncloseVolume(tag, startUse, ref volumeFaces, ref doubleFaces, ref faceUses);
        set = new Set<IFace>();
        set2 = new Set<IFace>();
        foreach (int item3 in volumeFaces)
        {
            IFace face;
            face = Face.GetFace(item3);
            set.Add(face);
        }
        foreach (int item4 in doubleFaces)
        {
            IFace face2;
            face2 = Face.GetFace(item4);
            set2.Add(face2);
        }
        BodyVolume bodyVolume;
        bodyVolume = new BodyVolume(set, set2);
        // When the two lists differ in length, the volume is returned with its face sets only,
        // without any per-face side records.
        if (volumeFaces.Count != faceUses.Count)
        {
            return bodyVolume;
        }
        CopyTracker copyTracker;
        ISolidBody body2;
        copyTracker = null;
        body2 = null;
        // Normals are fixed on a copy of the collected faces, so this body is left unchanged. The
        // CopyTracker maps each original face to its copy for the comparison below.
        if (fixFaceSideUse)
        {
            copyTracker = new CopyTracker(TrackerOptions.All);
            body2 = this.CopyConnectedFaces(set, copyTracker);
            body2.FixFaceNormals(copyTracker);
        }
        bool flag;
        flag = false;
        bool flag2;
        flag2 = false;
        for (int i = 0; i < volumeFaces.Count; i++)
        {
            IFace face3;
            byte b;
            face3 = Face.GetFace(volumeFaces[i]);
            b = faceUses[i];
            // Only the first face whose use is not 255 is compared. The flip flag decided there
            // applies to that face and to every later face, while faces before it are added with
            // false. For example, if the copy's normal points opposite the original's (dot < 0),
            // num is 1; against a recorded use of 0 this makes the flag true.
            if (fixFaceSideUse && b != 255 && !flag2)
            {
                Direction direction;
                direction = FaceGeometry.Normal(copyTracker.GetNewFace(face3));
                int num;
                if (Vector.Dot(FaceGeometry.Normal(face3), direction) < 0.0)
                {
                    num = 1;
                }
                else
                {
                    num = 0;
                }
                flag = ((byte)num != b);
                flag2 = true;
            }
            bodyVolume.AddFaceSide(face3, b, flag);
        }
        // The temporary copy exists only when fixFaceSideUse was set, and is disposed once the
        // side records are written.
        if (body2 != null)
        {
            ((IDisposable)body2).Dispose();
        }
        return bodyVolume;
    }

    public virtual bool DebugBody(DebugBodyOptions options, ITracker tracker)
    {
        PK.Enter();
        PK.Exit();
        return true;
    }

    public virtual bool Merge(ICollection<ISolidBody> tools, MergeBodiesOptions mergeOptions, ITracker tracker, IModelerStatus modelerStatus)
    {
        bool flag;
        int tag;
        bool flag2;
        flag2 = mergeOptions.AllowNonManifold;
        flag = mergeOptions.AllowDisjoint;
        // The result of Fuse overwrites the AllowDisjoint value held in flag. Face types are
        // fetched only after a successful fuse and only when the options ask for them.
        flag = this.Fuse(tools, flag2, flag, tracker, modelerStatus);
        if (flag && mergeOptions.GetBodyFacesTypes)
        {
            tag = this.m_body;
            mergeOptions.BodyFacesTypes = this.BodyGetBodyFaceTypes(tag);
        }
        return flag;
    }

    public virtual bool Fuse(ICollection<ISolidBody> tools, [MarshalAs(UnmanagedType.U1)] bool allowNonManifold, [MarshalAs(UnmanagedType.U1)] bool allowDisjoint, ITracker tracker, IModelerStatus modelerStatus)
    {
        // The extra flag returned by reference from IBody_Fuse is discarded.
        bool flag = false;
        return this.IBody_Fuse(tools, allowNonManifold, allowDisjoint, tracker, ref flag, modelerStatus);
    }

    public virtual void DeleteMergeableVertices(ITracker tracker)
    {
        this.DeleteMergeableVertices(this.Vertices, tracker);
    }

    public virtual IBodyRendering GetWireRendering(RenderingMode renderingMode, Matrix trans)
    {
        // trans must be non-null. The body is wrapped in a one-element collection, so the shared
        // multi-body renderer can be reused.
        Argument.IsNotNull("trans", trans);
        return Module1.GetWireframeRendering(CollectionHelper.Create(new ISolidBody[]
        {
            this
        }), renderingMode, trans);
    }

    public virtual ICollection<IBlendedEdge> ChamferEdges(ICollection<IBlendDetails> details, ITracker tracker)
    {
        // Chamfering runs through the same DoBlendEdges routine as blending, with this body as the
        // target and the fixed arguments true and 1.
        return this.DoBlendEdges(this, details, tracker, true, 1);
    }

    public virtual ICollection<IFace> ApplyEntityEntityBlend(ITopology ent1, ITopology ent2, double radius, Point3D? helpPnt, ITracker tracker)
    {
        return EmptyCollection<IFace>.Default;
    }

    public virtual CollisionType GetCollisionType(IBodyWithFaces toolBody)
    {
        Matrix identity;
        // Passing the identity for both transforms compares the two bodies in their own
        // coordinates.
        identity = Matrix.Identity;
        return this.GetCollisionType(toolBody, identity, identity);
    }

    public virtual IMultiValueDictionary<ITrimmedCurve, IEdge> ImprintCurves(IEnumerable<ITrimmedCurve> curves)
    {
        return this.ImprintCurves(curves, null, null);
    }

    /// <summary>
    /// Each get builds a new key from the tag, so keys for the same body are built from the same
    /// value. The explicit IBody and ITopology keys below follow the same rule.
    /// </summary>
    public virtual Key<ISolidBody> Key
    {
        get
        {
            Key<ISolidBody> result;
            result = new Key<ISolidBody>(this.m_body);
            return result;
        }
    }

    public virtual bool AssignGhostSurfaces(IMultiValueDictionary<IFace, FilletGhost> allFacesEdgesToOwnedGhosts)
    {
        int num;
        if (null != allFacesEdgesToOwnedGhosts)
        {
            num = 1;
        }
        else
        {
            num = 0;
        }
        return num != 0;
    }

    public virtual bool CoverByAdvanced(IDictionary<IEdge, bool> loopEdgesWithTangEnforcement, [MarshalAs(UnmanagedType.U1)] bool isTangent, IList<Pair<ITrimmedCurve, bool>> guideCurves, ITracker bodyTracker, ref string message)
    {
        message = "Not Implemented";
        return false;
    }

    public virtual bool DeformableMovePoint(ICollection<IFace> affectedFaces, IFace pointFace, Point3D point, Point3D targetPoint, ITracker tracker)
    {
        Debug.Assert(false, "Not Implemented");
        return false;
    }

    public virtual bool DeformableReplaceEdge(IEdge edge, ITrimmedCurve target, ITracker tracker)
    {
        Debug.Assert(false, "not implemented");
        return false;
    }

    public virtual bool SnapTangnet(IFace face1, IFace face2, ITracker tracker)
    {
        Debug.Assert(false, "Not Implemented");
        return false;
    }

    public virtual IAssociation<IFace, int> CreateFaceIdentifiers()
    {
        return new FaceIdentifiers(this);
    }

    public virtual ICollection<IEdge> GetLaminarEdges()
    {
        return BodyWithFacesHelper.GetLaminarEdges(this);
    }

    public virtual IList<IList<IFace>> PatternFaces(IList<IFace> faces, IList<Matrix> transforms, int seedIndex, ITracker tracker)
    {
        return PatternHelper.PatternFaces(this, faces, transforms, seedIndex, tracker);
    }

    public virtual bool ImprintBodies(IBodyWithFaces toolBody, ITracker tracker)
    {
        int num;
        ICollection<IEdgePair> edgePairs;
        // True only when the imprint reports at least one edge pair; a null result counts as
        // false.
        edgePairs = this.ImprintBody(toolBody, false, tracker);
        if (edgePairs != null && edgePairs.Count > 0)
        {
            num = 1;
        }
        else
        {
            num = 0;
        }
        return num != 0;
    }

    public virtual IAssociation<IEdge, int> CreateEdgeIdentifiers()
    {
        return new EdgeIdentifiers(this);
    }

    public virtual ICollection<IVertex> Vertices
    {
        get
        {
            return new BodyVertices(this);
        }
    }

    public virtual bool DoubleOut(ref double x)
    {
        x = 1.1;
        return true;
    }

    public virtual int RGB
    {
        set
        {
            Debug.Assert(true);
        }
    }

    public virtual bool TryGetExtremePoint(Direction dir1, Direction dir2, Direction dir3, ModelerBehavior modelerBehavior, ref Point3D extremePoint)
    {
        // The modeler behavior argument is not forwarded; the four-direction overload decides the
        // result.
        return this.TryGetExtremePoint(dir1, dir2, dir3, ref extremePoint);
    }

    public virtual bool TryGetMassProperties(ref double volume, ref Point3D centerOfMass, [MarshalAs(UnmanagedType.U1)] bool doAxes, ref IList<Pair<double, Direction>> principalMomentsAndAxes)
    {
        return Module1.CalculateMassProperties(this.m_body, ref volume, ref centerOfMass, doAxes, ref principalMomentsAndAxes);
    }

    Key<IBody> IBody.Key
    {
        get
        {
            Key<IBody> result;
            result = new Key<IBody>(this.m_body);
            return result;
        }
    }

    IBody ISolidBody.Body
    {
        get
        {
            // The solid body serves as its own IBody.
            return this;
        }
    }

    public virtual IModel Model
    {
        get
        {
            return null;
        }
    }

    Key<ITopology> ITopology.Key
    {
        get
        {
            Key<ITopology> result;
            result = new Key<ITopology>(this.m_body);
            return result;
        }
    }

    public virtual Point3D ProjectPoint(Point3D point)
    {
        return Point3D.Origin;
    }

    public virtual string GetAttribute(AttributeType type)
    {
        int num;
        // The attribute type goes through Module1.th, and its int result is then used with the tag
        // for the read; SetAttribute below uses the same conversion for writes.
        num = Module1.th(type);
        return Module1.ti(this.m_body, num);
    }

    public virtual void SetAttribute(AttributeType type, string value)
    {
        int num;
        num = Module1.th(type);
        Module1.tj(this.m_body, num, value);
    }

    public virtual string DebugToString()
    {
        return this.ToString();
    }

    public virtual void DebugWrite()
    {
        Debug.WriteLine(this.DebugToString());
    }

    public virtual bool IsValid
    {
        [return: MarshalAs(UnmanagedType.U1)]
        get
        {
            int num;
            // A body counts as valid when it has at least one face, edge or vertex; a body with
            // all three collections empty is invalid. Each Count reads from a newly built
            // collection view.
            if (this.Faces.Count <= 0 && this.Edges.Count <= 0 && this.Vertices.Count <= 0)
            {
                num = 0;
            }
            else
            {
                num = 1;
            }
            return num != 0;
        }
    }

    /// <summary>
    /// Private, so code outside the class gets instances through GetBody and its table.
    /// </summary>
    private Body(int bodyTag)
    {
        this.m_body = bodyTag;
    }

    private static Body CreateBody(int tag)
    {
        return new Body(tag);
    }

    /// <summary>
    /// Non-planar faces are skipped. The inner break adds a face once even when its plane coincides
    /// with several planes in the list.
    /// </summary>
    private static IList<IFace> BodyFindMatchingFaces(Body body, ICollection<IPlane> planeList, ICollection<bool> reverseFlagsList)
    {
        List<IFace> matchingFaces;
        matchingFaces = new List<IFace>();
        foreach (IFace face in body.Faces)
        {
            IPlane surface;
            surface = face.Surface as IPlane;
            if (surface == null)
            {
                continue;
            }
            foreach (IPlane second in planeList)
            {
                if (Plane.Coincident(surface, second))
                {
                    matchingFaces.Add(face);
                    break;
                }
            }
        }
        return matchingFaces;
    }

    /// <summary>
    /// Always returns true. volumeFaces and faceUses grow in step, index for index, and a use of
    /// 255 marks a face that is no longer processed.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    private static bool BodyFaceEncloseVolume(int seedFace, byte startUse, ref IList<int> volumeFaces, ref IList<int> doubleFaces, ref IList<byte> faceUses)
    {
        IList<int> list;
        list = new List<int>();
        volumeFaces.Add(seedFace);
        faceUses.Add(startUse);
        int num;
        num = 0;
        // num persists across passes, so each pass of the first loop resumes at the first face not
        // yet visited. The loop conditions reread Count, so entries appended during the calls are
        // visited in the same pass.
        while (true)
        {
            for (; num < volumeFaces.Count; num++)
            {
                byte b;
                b = faceUses[num];
                if (b != 255)
                {
                    Module1.uv(volumeFaces[num], b, ref volumeFaces, ref faceUses, ref list);
                }
            }
            // The walk ends on the first pass that leaves the pending list empty.
            if (list.Count == 0)
            {
                return true;
            }
            for (int index = 0; index < list.Count; index++)
            {
                int index2;
                int face;
                byte startUse2;
                // Each pending face must already be in volumeFaces; if it is not, IndexOf returns
                // -1 and indexing faceUses throws.
                index2 = volumeFaces.IndexOf(list[index]);
                face = list[index];
                startUse2 = faceUses[index2];
                Module1.uv(face, startUse2, ref volumeFaces, ref faceUses, ref list);
            }
            // Pending faces are marked 255 so later passes skip them, and are recorded as double
            // faces before the list is cleared for the next pass.
            for (int num2 = 0; num2 < list.Count; num2++)
            {
                int index3;
                index3 = volumeFaces.IndexOf(list[num2]);
                faceUses[index3] = 255;
            }
            foreach (int item in list)
            {
                doubleFaces.Add(item);
            }
            list.Clear();
        }
    }

    private static double GetMaxMinimumDistance(ICollection<IEdge> inputEdges)
    {
        IList<IEdge> list;
        int i;
        double result;
        list = null;
        Edge edge;
        Edge edge2;
        double val;
        int num;
        edge = null;
        edge2 = null;
        // A null collection or one with fewer than two edges returns 0. Otherwise the result is
        // the largest value over every unordered pair; three edges, for example, give pairs (0,1),
        // (0,2) and (1,2).
        if (inputEdges != null && inputEdges.Count >= 2)
        {
            result = Accuracy.MaxDouble * -1.0;
            try
            {
                list = CollectionHelper.ToList<IEdge>(inputEdges);
                num = list.Count;
                for (i = 0; i < num; i++)
                {
                    // The casts require every edge to be an Edge; any other IEdge implementation
                    // throws InvalidCastException.
                    edge = (Edge)list[i];
                    for (int j = i + 1; j < num; j++)
                    {
                        double num2;
                        edge2 = (Edge)list[j];
                        num2 = Edge.GetMinimumOrMaxiMumDistance(edge, edge2, true);
                        if (num2 > result)
                        {
                            val = num2;
                        }
                        else
                        {
                            val = result;
                        }
                        result = val;
                    }
                }
                return result;
            }
            catch (Exception)
            {
                throw;
            }
        }
        return 0.0;
    }

    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        // An explicit dispose releases through ReleaseWithDebugKey, and the other path calls agy
        // directly, so both paths reach agy.
        if (disposing)
        {
            this.ReleaseWithDebugKey();
        }
        else
        {
            this.agy();
        }
    }

    public void Dispose()
    {
        // SuppressFinalize is called only after release has run through the explicit path.
        this.Dispose(true);
        GC.SuppressFinalize(this);
    }
}
