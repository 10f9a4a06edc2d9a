/*
 * Wraps a modeler body identified by an integer tag and exposes it through ISolidBody. A static
 * weak table, guarded by a lock on itself, maps each tag to its Body, so GetBody hands back a
 * wrapper built by the private factory. UnhookModelerBody and ReleaseTag remove the table entry
 * and set the tag to zero. Many instance members read the tag, often after touching IsDeleted, and
 * forward it to Module1 routines or to other members of this partial class. The longer methods
 * chain those calls: they compute a tolerance and retry fillet deletion, flood a face-enclosed
 * volume outward from a seed face, and try successive strategies for extending edges.
 */
using OblaLio;
using OblaLio.Collections;
using OblaLio.Geometry;
using OblaLio.Modeler;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

[Serializable]
internal partial class Body : ISolidBody, ISerializable
{
	/// <summary>
	/// Runs once for the type, before any static member is used, so every GetBody,
	/// UnhookModelerBody and ReleaseTag call shares the same table and the same lock object.
	/// </summary>
	static Body()
	{
		m_bodyTable = new WeakDictionary<int, Body>(CompactionPolicy.Periodic, 100);
		// The factory delegate is stored once here, so GetBody passes the same delegate to
		// DemandValue on every call instead of creating a new one each time.
		m_createBody = CreateBody;
		m_serializationStream = null;
	}

	/// <summary>
	/// The constructor is private, so code outside this class gets a Body through GetBody, which
	/// reaches this constructor via CreateBody.
	/// </summary>
	private Body(int bodyTag)
	{
		m_body = bodyTag;
	}

	private static Body CreateBody(int tag)
	{
		return new Body(tag);
	}

	public static Body GetBody(int tag)
	{
		// Zero is the value UnhookModelerBody and ReleaseTag leave in m_body, so it stands for "no
		// body" and never becomes a key in the table.
		if (tag == 0)
			return null;

		// Locks the table itself, the same object that UnhookModelerBody and ReleaseTag lock, so
		// lookups and removals from different threads never run on the table at the same time.
		lock (m_bodyTable)
		{
			// DemandValue receives the tag together with the cached CreateBody factory, and the
			// Body it yields is the result.
			return m_bodyTable.DemandValue(tag, m_createBody);
		}
	}

	public static System.IO.Stream GetSerializationStream()
	{
		// Returns the static field. The static constructor sets it to null.
		return m_serializationStream;
	}

	/// <summary>
	/// Tries up to four box sources in a fixed order and stops at the first one that is not empty.
	/// For example, if GetBodyBoxNoLock gives an empty box and nba a filled one, naz and nay are
	/// never called. If all four are empty, the empty box from nay is returned. The method takes no
	/// lock of its own.
	/// </summary>
	public static Box SafeBodyBoxNoLock(int body)
	{
		Box box = Module1.GetBodyBoxNoLock(body);
		if (box.IsEmpty)
			box = Module1.nba(body);
		if (box.IsEmpty)
			box = Module1.naz(body);
		if (box.IsEmpty)
			box = Module1.nay(body);
		return box;
	}

	/// <summary>
	/// Detaches this wrapper from its modeler body but hands the tag back, so the caller can still
	/// refer to the body.
	/// </summary>
	public int UnhookModelerBody()
	{
		// The tag is copied before m_body is zeroed, because the removal and the return value both
		// need the old value.
		int tag = m_body;
		lock (m_bodyTable)
		{
			m_bodyTable.Remove(tag);
		}
		// From here on GetTag, the Key properties and the Module1 calls on this instance all see
		// zero.
		m_body = 0;
		return tag;
	}

	/// <summary>
	/// Does the same as UnhookModelerBody but drops the tag. The removal must come before the
	/// assignment; if the two lines were swapped, the entry for key zero would be removed and the
	/// real entry would stay.
	/// </summary>
	public void ReleaseTag()
	{
		lock (m_bodyTable)
		{
			m_bodyTable.Remove(m_body);
		}
		m_body = 0;
	}

	public int GetTag()
	{
		// The IsDeleted getter is evaluated and its value thrown away, so any check that getter
		// makes runs before the tag is handed out.
		_ = IsDeleted;
		return m_body;
	}

	public int PKTag
	{
		// Gives the same result as GetTag, including the IsDeleted read.
		get
		{
			_ = IsDeleted;
			return m_body;
		}
	}

	public virtual ICollection<IFace> Faces
	{
		// Each read builds a new BodyFaces over this body, so IsValid and Check build fresh
		// collections every time they run. The same holds for Edges and Vertices.
		get { return new BodyFaces(this); }
	}

	public virtual ICollection<IEdge> Edges
	{
		get { return new BodyEdges(this); }
	}

	public virtual ICollection<IVertex> Vertices
	{
		get { return new BodyVertices(this); }
	}

	public virtual Key<ISolidBody> Key
	{
		// All three Key members wrap the current m_body, so after UnhookModelerBody or ReleaseTag
		// they carry zero.
		get { return new Key<ISolidBody>(m_body); }
	}

	public virtual Key<IBody> IBody_Key
	{
		get { return new Key<IBody>(m_body); }
	}

	Key<ITopology> ITopology.Key
	{
		get { return new Key<ITopology>(m_body); }
	}

	IBody ITopology.Body
	{
		// A body is its own owning body when seen as topology.
		get { return this; }
	}

	public virtual IModel Model
	{
		get { return null; }
	}

	public virtual int PieceCount
	{
		get
		{
			_ = IsDeleted;
			// The count is Module1.vel applied to the tag.
			return Module1.vel(m_body);
		}
	}

	public virtual bool IsValid
	{
		// True when the body has at least one face, edge or vertex. The || stops early, so Edges
		// is only built when there are no faces, and Vertices only when there are no faces and no
		// edges. For example, a body with edges but no faces is valid.
		get { return Faces.Count > 0 || Edges.Count > 0 || Vertices.Count > 0; }
	}

	public bool IsGeneralBody()
	{
		// Compares the body type code that GetBodyType returns for the current tag with one fixed
		// code.
		return GetBodyType(GetTag()) == 5605;
	}

	public virtual bool IsGeometrySelected(ILine ray, ICollection<IFace> faces, double maxDist)
	{
		IList<ISelectedGeometry> selected = SelectGeometry(ray, faces, maxDist);
		// A null result and an empty result from SelectGeometry both count as "nothing selected".
		return selected != null && selected.Count > 0;
	}

	public virtual bool MakeFaceNormalConsistentWithSurface()
	{
		throw new NotImplementedException(string.Concat("Body::IBody_MakeFaceNormalsConsistentWithSurface", " Not implemented for Parasolid."));
	}

	public virtual bool RepairSelfIntersections(ICollection<IFace> faces, ITracker tracker)
	{
		throw new NotImplementedException(string.Concat("Body::IBody_RepairSelfIntersections", " Not implemented for Parasolid."));
	}

	public virtual bool ExtendEdgesUptoBody(ICollection<IList<IEdge>> laminarLoops, ICollection<bool> laminarLoopConcavities, ExtendFacesetType extendType, IList<ICollection<IEdge>> resultLaminarLoops, ITracker tracker)
	{
		// With no loops, the method returns false and never calls the extender.
		if (laminarLoops.Count == 0)
			return false;

		return OblaLio.Modeler.ExtendEdgesUpToBody.Extend(this, laminarLoops, laminarLoopConcavities, extendType, resultLaminarLoops, tracker);
	}

	public virtual bool ExtendLaminarLoops(ICollection<IList<IEdge>> laminarLoops, double extendDistance, SheetExtendOptions extndOptions, ITracker tracker)
	{
		// Puts the edges of all loops into one flat list, loop by loop and in each loop's order,
		// and then runs a single Extend with no third argument.
		List<IEdge> edges = new List<IEdge>();
		foreach (IList<IEdge> loop in laminarLoops)
		{
			foreach (IEdge edge in loop)
				edges.Add(edge);
		}
		return Extend(edges, extendDistance, null, tracker);
	}

	public virtual bool CombineLaminarLoops(IList<IEdge> loopOne, IList<IEdge> loopTwo, ITracker tracker)
	{
		throw new NotImplementedException(string.Concat("Body::IBody_CombineLaminarLoops", " Not implemented for Parasolid."));
	}

	public virtual void SetEdgesMergeAttribute(ICollection<IEdge> edges, bool merge)
	{
	}

	public virtual void SetVerticesMergeAttribute(ICollection<IVertex> vertices, bool merge)
	{
	}

	public virtual bool ShadowTaperFaces(ICollection<IFace> faces, Direction taperDirection, double taperAngle, ITracker tracker)
	{
		if (null != faces && 0 != faces.Count)
		{
			PK.Enter();
			PK.Exit();
			return false;
		}
		return false;
	}

	public virtual bool CapOpening(ICollection<IEdge> laminarEdgeLoop, ITracker tracker, Box box, bool useCoverOnFailure)
	{
		// The parameter name and the expected type are passed as the two message arguments of the
		// exception.
		if (laminarEdgeLoop == null)
			throw new ArgumentNullException("IBody.CapOpening", "IEdge[] laminarEdgeLoop");

		// The first attempt passes true. A second attempt, differing only in that last argument,
		// runs only when the first one fails and useCoverOnFailure is set.
		bool capped = DoCapping(laminarEdgeLoop, tracker, true);
		if (!capped && useCoverOnFailure)
			capped = DoCapping(laminarEdgeLoop, tracker, false);
		return capped;
	}

	public virtual bool TightenEdges(ICollection<IEdge> iEdges)
	{
		return false;
	}

	public virtual bool DeleteSliverFaces(ICollection<IFace> faces, double tolerance, ITracker tracker, IModelerStatus status)
	{
		// Forwards the faces to DeleteFaces with healing requested.
		return DeleteFaces(faces, HealAction.Heal, tracker, status);
	}

	public virtual IMultiValueDictionary<IFace, IEdge> DeleteFilletFaces(ICollection<IFace> fillets, RemoveFilletOptions rfo, ITracker tracker, IModelerStatus status, ref ICollection<IEdge> unmanagedEdges, bool doFailSafe, ref ICollection<ITopology> failSafeEntities)
	{
		// The null or empty case returns before unmanagedEdges is assigned, so the caller's ref
		// value is left as it was passed.
		if (fillets == null || fillets.Count == 0)
			return null;

		unmanagedEdges = null;
		// The tolerance is the larger of the length accuracy and twice each fillet's edge and
		// vertex precision. For example, with a length accuracy of 1e-8 and fillet precisions of
		// 3e-8 and 1e-9, the doubled values are 6e-8 and 2e-9, so the tolerance ends as 6e-8.
		double tolerance = Accuracy.LengthAccuracy;
		foreach (IFace fillet in fillets)
		{
			double precision = fillet.GetEdgesVerticesPrecision() * 2d;
			if (precision > tolerance)
				tolerance = precision;
		}

		// The first try passes false in the last argument. Only when it gives null and the
		// incubator vent-face option is on does a second try run with true there.
		IMultiValueDictionary<IFace, IEdge> result = Module1.nbg(fillets, tracker, tolerance, false, false);
		if (result != null)
			return result;

		if (IncubatorOptions.CreateVentFaceForParasolid)
		{
			result = Module1.nbg(fillets, tracker, tolerance, false, true);
			if (result != null)
				return result;
		}
		return null;
	}

	public virtual bool UncoverFaces(ICollection<IFace> faces)
	{
		throw new NotImplementedException(string.Concat("Body::IBody_UncoverFaces", " Not implemented for Parasolid."));
	}

	public virtual ISolidBody SplitBeamAtPoints(Point3D[] splitPts)
	{
		throw new NotImplementedException(string.Concat("Body::IBody_SplitBeamAtPoints", " Not implemented for Parasolid"));
	}

	public virtual BodyVolume FaceEncloseVolume(IFace seedFace, bool seedForward, bool fixFaceSideUse)
	{
		// The three lists are filled in step by BodyFaceEncloseVolume: face tags in the order they
		// were reached, tags of double-used faces, and one use byte per reached face.
		IList<int> volumeFaces = new List<int>();
		IList<int> doubleFaces = new List<int>();
		IList<byte> faceUses = new List<byte>();
		// The seed face must be a Face, because its tag is read through a direct cast.
		int seedTag = ((Face)seedFace).GetTag();
		// Use 0 starts from the forward side of the seed face and use 1 from the backward side.
		byte startUse = seedForward ? (byte)0 : (byte)1;
		BodyFaceEncloseVolume(seedTag, startUse, ref volumeFaces, ref doubleFaces, ref faceUses);

		Set<IFace> volumeFaceSet = new Set<IFace>();
		foreach (int tag in volumeFaces)
			volumeFaceSet.Add(Face.GetFace(tag));

		Set<IFace> doubleFaceSet = new Set<IFace>();
		foreach (int tag in doubleFaces)
			doubleFaceSet.Add(Face.GetFace(tag));

		BodyVolume volume = new BodyVolume(volumeFaceSet, doubleFaceSet);
		// Face sides are added only when every reached face has a matching use byte. Otherwise the
		// volume holds only the two face sets.
		if (volumeFaces.Count == faceUses.Count)
		{
			CopyTracker copyTracker = null;
			ISolidBody copy = null;
			if (fixFaceSideUse)
			{
				// The faces are copied with face tracking and the copy's normals are fixed.
				// Afterwards each original face can be compared with its tracked copy.
				copyTracker = new CopyTracker(TrackerOptions.TrackFaces);
				copy = CopyFaces(volumeFaceSet, copyTracker);
				if (copy != null)
					((IBodyWithFaces)copy).FixFaceNormals(copyTracker);
			}

			bool reversed = false;
			bool orientationFound = false;
			for (int index = 0; index < volumeFaces.Count; index++)
			{
				IFace face = Face.GetFace(volumeFaces[index]);
				byte faceUse = faceUses[index];
				IFace newFace;
				// Orientation is decided once, at the first face that is not marked 255 and that
				// has a tracked copy. Faces added before that point get reversed = false, and
				// every face after it gets the value found.
				if (fixFaceSideUse && faceUse != 255 && !orientationFound && copyTracker.TryGetNewFace(face, out newFace))
				{
					Direction newNormal = FaceGeometry.Normal(newFace);
					bool opposite = Vector.Dot(FaceGeometry.Normal(face), newNormal) < 0d;
					// If the normals point opposite ways, the bit is 1, and reversed means that
					// bit differs from the face use. For example, use 0 with opposite normals
					// gives reversed = true, and use 1 with opposite normals gives false.
					reversed = (opposite ? 1 : 0) != faceUse;
					orientationFound = true;
				}
				volume.AddFaceSide(face, faceUse, reversed);
			}

			// The copy is only needed for the normal comparison, so it is disposed once every face
			// side has been added.
			if (copy != null)
				((IDisposable)copy).Dispose();
		}
		return volume;
	}

	public virtual bool DebugBody(DebugBodyOptions options, ITracker tracker)
	{
		PK.Enter();
		PK.Exit();
		return true;
	}

	public virtual bool Merge(ICollection<ISolidBody> tools, MergeBodiesOptions mergeOptions, ITracker tracker, IModelerStatus modelerStatus)
	{
		bool allowNonManifold = mergeOptions.AllowNonManifold;
		bool allowDisjoint = mergeOptions.AllowDisjoint;
		bool combineAsSheets = mergeOptions.CombineAsSheets;
		// With no tools, nothing is fused: the face types are read only if asked for, and the
		// merge counts as successful.
		if (tools.Count == 0)
		{
			if (mergeOptions.GetBodyFacesTypes)
				mergeOptions.BodyFacesTypes = BodyGetBodyFaceTypes(GetTag());
			return true;
		}

		bool wouldBeNonManifold = false;
		// Imprinted merging is always off on this path, and the non-manifold flag that FuseBodies
		// reports is not passed on to the caller.
		bool fused = FuseBodies(tools, allowNonManifold, allowDisjoint, false, combineAsSheets, tracker, ref wouldBeNonManifold, modelerStatus);
		// Face types are recorded only after a successful fuse.
		if (fused && mergeOptions.GetBodyFacesTypes)
			mergeOptions.BodyFacesTypes = BodyGetBodyFaceTypes(GetTag());
		return fused;
	}

	public virtual bool IBody_Fuse(ICollection<ISolidBody> tools, bool allowNonManifold, bool allowDisjoint, bool mergeImprinted, ITracker tracker, ref bool wouldBeNonManifold, IModelerStatus modelerStatus)
	{
		// The sheet-combining flag simply follows allowNonManifold.
		bool combineAsSheets = allowNonManifold;
		return FuseBodies(tools, allowNonManifold, allowDisjoint, mergeImprinted, combineAsSheets, tracker, ref wouldBeNonManifold, modelerStatus);
	}

	public virtual bool Fuse(ICollection<ISolidBody> tools, bool allowNonManifold, bool allowDisjoint, bool mergeImprinted, ITracker tracker, IModelerStatus modelerStatus)
	{
		// The local flag collects the non-manifold report, which this overload does not return.
		bool wouldBeNonManifold = false;
		return IBody_Fuse(tools, allowNonManifold, allowDisjoint, mergeImprinted, tracker, ref wouldBeNonManifold, modelerStatus);
	}

	public virtual bool ProjectAndImprintWireBody(IBody wireToProject, ref IList<IEdge> newEdges, ITracker tracker, double tolerance)
	{
		throw new NotImplementedException(string.Concat("Body::IBody_ProjectAndImprintWireBody", " Not implemented for Parasolid."));
	}

	public virtual bool ProjectAndImprintWireBody(IBody wireToProject, ref IList<IEdge> newEdges, ITracker tracker)
	{
		throw new NotImplementedException(string.Concat("Body::IBody_ProjectAndImprintWireBody", " Not implemented for Parasolid."));
	}

	public virtual bool FormsBaffle(IBody surface, Matrix transform, Matrix surfaceTransform, double tol)
	{
		throw new NotImplementedException(string.Concat("Body::IBody_FormsBaffle", " Not implemented for Parasolid."));
	}

	public virtual bool HasIntersections(IBody surface, double tol)
	{
		throw new NotImplementedException(string.Concat("Body::IBody_HasIntersections", " Not implemented for Parasolid."));
	}

	public virtual void DeleteMergeableTopology(ITracker tracker)
	{
		// Passes the body and the tracker to BodyCleanBody.
		BodyCleanBody(this, tracker);
	}

	public virtual void DeleteMergeableVertices(ITracker tracker)
	{
		// Runs the overload over every vertex of the body.
		DeleteMergeableVertices(Vertices, tracker);
	}

	public virtual IWireRendering GetWireRendering(RenderingMode renderingMode, Matrix trans)
	{
		// The transform is checked first, then this body is wrapped in a one-element collection so
		// it can use the multi-body wireframe routine.
		Argument.IsNotNull("trans", trans);
		ISolidBody[] bodies = new ISolidBody[] { this };
		return Module1.GetWireframeRendering(CollectionHelper.Create<ISolidBody>(bodies), renderingMode, trans);
	}

	public virtual bool GetGlobalMesh(IFacetBody fb, TessellationInfo tessellationInfo)
	{
		throw new NotImplementedException(string.Concat("Body::IBody_GetGlobalMesh", " Not implemented for Parasolid."));
	}

	public virtual bool RepairFins(ICollection<IFace> faces, ITracker tracker)
	{
		return true;
	}

	public virtual bool SimplifyEdgeCurves(ITracker tracker)
	{
		return false;
	}

	public virtual ICollection<ISolidBody> SeparateManifold(SeparateOptions separateOptions)
	{
		// Forwards the options with null as the second argument.
		return DoSeparateManifold(separateOptions, null);
	}

	public virtual ICollection<IBlendedEdge> VertexBlendEdges(ICollection<IEdge> edges, double radius, ITracker tracker)
	{
		throw new NotImplementedException(string.Concat("Body::IBody_VertexBlendEdges", " Not implemented for Parasolid."));
	}

	public virtual ICollection<IFace> ApplyEntityEntityBlend(ITopology ent1, ITopology ent2, double radius, Point3D? helpPnt, ITracker tracker)
	{
		return EmptyCollection<IFace>.Default;
	}

	public virtual bool SewNew(ICollection<ISolidBody> tools, double gapWidth, bool allowNonManifold, ITracker tracker, IProgressTrackerTask progressTask)
	{
		return Sew(tools, gapWidth, allowNonManifold, tracker, progressTask);
	}

	public virtual bool SewNonManifold(ICollection<ISolidBody> tools, double gapWidth, ITracker tracker, IProgressTrackerTask progressTask)
	{
		throw new NotImplementedException(string.Concat("Body::IBody_SewNonManifold", " Not implemented for Parasolid."));
	}

	public virtual CollisionType GetCollisionType(ISolidBody toolBody)
	{
		// Uses the identity matrix for both transforms, so each body is taken in its own
		// coordinates as they are.
		Matrix identity = Matrix.Identity;
		return GetCollisionType(toolBody, identity, identity);
	}

	public virtual bool ImprintWire(ISolidBody tool)
	{
		// Forwards the tool with a distance argument of -1 and null as the third argument.
		return ImprintWire(tool, -1d, null);
	}

	public virtual ICollection<ITrimmedCurve> GetImprintedCurves(IEnumerable<ITrimmedCurve> curves, ICollection<IFace> facesToUse)
	{
		throw new NotImplementedException(string.Concat("Body::IBody_GetImprintedCurves", "Not implemented for Parasolid."));
	}

	public virtual IMultiValueDictionary<ITrimmedCurve, IEdge> ImprintCurves(IEnumerable<ITrimmedCurve> curves)
	{
		// Both optional arguments are passed as null.
		return ImprintCurves(curves, null, null);
	}

	public virtual ICollection<IFace> CheckForGapFaces(double clearance, Box box, Box[] faceBoxes, ProgressTrackerTask progressTask, int stepSize, ref int counter, ref int nextStep)
	{
		throw new NotImplementedException(string.Concat("Body::IBody_CheckForGapFaces", " Not implemented for Parasolid"));
	}

	public virtual bool Check(ModelerCheckLevel level, bool showWarnings, IList<CheckMessage> checkMessages)
	{
		// Checks the body, then each face, then each edge. Because & does not short-circuit, and
		// the result so far is on its right, every entity is checked and adds its messages even
		// after an earlier failure.
		bool valid = Module1.DoCheckEntity(this, level, showWarnings, checkMessages);
		foreach (IFace face in Faces)
			valid = Module1.DoCheckEntity(face, level, showWarnings, checkMessages) & valid;
		foreach (IEdge edge in Edges)
			valid = Module1.DoCheckEntity(edge, level, showWarnings, checkMessages) & valid;
		return valid;
	}

	public virtual bool Warp(ICollection<IFace> bendFaceCopies, ICollection<IEdge> fixedEdges, ICollection<IFace> adjFaceCopies, double bendAllowance, double chordLength, ITracker tracker)
	{
		return false;
	}

	public virtual bool Warp(ISurface surfaceToWarp, ISurface warpLawSurface, ITracker tracker)
	{
		return false;
	}

	public virtual bool Warp(string lawString, ITracker tracker)
	{
		return false;
	}

	public virtual bool AssignGhostSurfaces(IMultiValueDictionary<IFace, FilletGhost> allFacesEdgesToOwnedGhosts)
	{
		return null != allFacesEdgesToOwnedGhosts;
	}

	public virtual bool CoverByAdvanced(IDictionary<IEdge, bool> loopEdgesWithTangEnforcement, bool isTangent, IList<Pair<ITrimmedCurve, bool>> guideCurves, ITracker bodyTracker, ref string message)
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

	public virtual ICollection<Quadruple<IFace, Point3D[], int, int>> FindFacesToReduce(double complexity, int maxKnotNumber)
	{
		throw new NotImplementedException(string.Concat("Body::IBody_FindFacesToReduce", " Not implemented for Parasolid."));
	}

	public virtual bool ReduceFace(IFace face, ITracker tracker, double shapeValue, bool keepParameterization, int subDivisions)
	{
		throw new NotImplementedException(string.Concat("Body::IBody_ReduceFace", " Not implemented for Parasolid."));
	}

	public virtual bool Tolerize(ITracker tracker)
	{
		throw new NotImplementedException(string.Concat("Body::IBody_Tolerize", " Not implemented for Parasolid."));
	}

	public virtual bool MoveSeams(ITracker tracker)
	{
		return true;
	}

	public virtual IAssociation<IFace, int> CreateFaceIdentifiers()
	{
		// Each call creates a new identifier map over this body. The edge version below works the
		// same way.
		return new FaceIdentifiers(this);
	}

	public virtual IAssociation<IEdge, int> CreateEdgeIdentifiers()
	{
		return new EdgeIdentifiers(this);
	}

	public virtual ICollection<IEdge> GetLaminarEdges()
	{
		// Laminar edges are found by BodyWithFacesHelper.
		return BodyWithFacesHelper.GetLaminarEdges(this);
	}

	public virtual IList<IList<IFace>> PatternFaces(IList<IFace> faces, IList<Matrix> transforms, int seedIndex, bool bPatternFaceConnected, ITracker tracker)
	{
		IList<IList<IFace>> patterned = null;
		// Tries ParasolidPatternFaces first and returns its output when it succeeds. Otherwise the
		// generic PatternHelper runs. The connected flag reaches only that second path.
		if (ParasolidPatternFaces(faces, transforms, seedIndex, tracker, ref patterned))
			return patterned;

		return PatternHelper.PatternFaces(this, faces, transforms, seedIndex, bPatternFaceConnected, tracker);
	}

	public virtual IList<IList<IFace>> PatternFaces(IList<IFace> faces, IList<Matrix> transforms, int seedIndex, ITracker tracker)
	{
		// Uses connected patterning by default.
		return PatternFaces(faces, transforms, seedIndex, true, tracker);
	}

	public virtual bool ImprintBodies(IBodyWithFaces toolBody, ITracker tracker)
	{
		// Imprints with false as the second argument and counts success only when at least one
		// edge pair comes back. A null result or an empty one both give false.
		ICollection<IEdgePair> edgePairs = ImprintBody(toolBody, false, tracker);
		return edgePairs != null && edgePairs.Count > 0;
	}

	public virtual Point3D ProjectPoint(Point3D point)
	{
		ITopology topology = null;
		// The overload also reports the topology the point landed on, and that value is dropped
		// here.
		return ProjectPoint(point, ref topology);
	}

	public virtual bool DoubleOut(ref double x)
	{
		x = 1.1;
		return true;
	}

	public virtual bool TryGetExtremePoint(Direction dir1, Direction dir2, Direction dir3, ModelerBehavior modelerBehavior, ref Point3D extremePoint)
	{
		return TryGetExtremePoint(dir1, dir2, dir3, ref extremePoint);
	}

	public virtual bool JournalMassProperties(string journalName)
	{
		throw new NotImplementedException(string.Concat("Body::IBody_JournalMassProperties", " Not implemented for Parasolid"));
	}

	public virtual bool TryGetMassProperties(ref double volumeOrArea, ref Point3D centerOfMass, bool doAxes, ref IList<Pair<double, Direction>> principalMomentsAndAxes, ref double relAccy)
	{
		// Reads IsDeleted before taking the tag. The relative accuracy is always reported as -1 on
		// this path, whatever the calculation returns.
		_ = IsDeleted;
		int bodyTag = m_body;
		relAccy = -1d;
		return Module1.CalculateMassProperties(bodyTag, ref volumeOrArea, ref centerOfMass, doAxes, ref principalMomentsAndAxes);
	}

	public virtual IList<Triple<string, string, string>> GetMaterialProperties()
	{
		// Returns a new empty list on each call.
		return new List<Triple<string, string, string>>();
	}

	public virtual void SetMaterialProperties(IList<Triple<string, string, string>> materialProperties)
	{
		throw new NotImplementedException(string.Concat("Body::IBody_SetMaterialProperties", " Not implemented for Parasolid"));
	}

	public virtual bool QAPreciseFacetCount(ref int count)
	{
		throw new NotImplementedException(string.Concat("Body::IBody_QAPreciseFacetCount", " Not implemented for Parasolid"));
	}

	public virtual bool QASurfaceControlPointCount(ref int count)
	{
		throw new NotImplementedException(string.Concat("Body::IBody_QASurfaceControlPointCount", " Not implemented for Parasolid"));
	}

	public virtual bool QAMedianEdgeTol(ref double tol)
	{
		throw new NotImplementedException(string.Concat("Body::IBody_QAMedianEdgeTol", " Not implemented for Parasolid"));
	}

	public virtual bool QAMedianEdgeDihedralAngleDeg(ref double ang)
	{
		throw new NotImplementedException(string.Concat("Body::IBody_QAMedianEdgeDihedralAngleDeg", " Not implemented for Parasolid"));
	}

	public virtual bool QACheckFaces(int level, ref ICollection<IFace> badFaces)
	{
		throw new NotImplementedException(string.Concat("Body::IBody_QACheckFaces", " Not implemented for Parasolid"));
	}

	public virtual bool QueryEdgesWithBigDihedralAngle(double angTolDegrees, ref ICollection<IEdge> edges)
	{
		throw new NotImplementedException(string.Concat("Body::IBody_QueryEdgesWithBigDihedralAngle", " Not implemented for Parasolid"));
	}

	public virtual bool QueryEdgesWithBigGap(double gapTol, ref ICollection<IEdge> edges, ref IList<double> gaps)
	{
		throw new NotImplementedException(string.Concat("Body::IBody_QueryEdgesWithBigGap", " Not implemented for Parasolid"));
	}

	public virtual string GetAttribute(AttributeType type)
	{
		// The attribute type is first mapped to an integer code by mjz. That code, together with
		// the tag, is handed to mka. SetAttribute uses the same mapping with mkb.
		int attributeType = Module1.mjz(type);
		return Module1.mka(GetTag(), attributeType);
	}

	public virtual void SetAttribute(AttributeType type, string value)
	{
		int attributeType = Module1.mjz(type);
		Module1.mkb(GetTag(), attributeType, value);
	}

	public virtual string DebugToString()
	{
		return ToString();
	}

	public virtual void DebugWrite()
	{
		Debug.WriteLine(DebugToString());
	}

	public virtual IList<ISolidBody> IcepakSimplify(ITracker tracker, int levelType, Matrix transform, bool cleanup, bool split, int enforceAxis, int pointsOnArc, double lengthThreshold)
	{
		throw new NotImplementedException(string.Concat("Body::IBody_IcepakSimplify", " Not implemented for Parasolid."));
	}

	public virtual int IcepakIdentify(ITracker tracker, bool searchForExtrusionWithCurvedEdges, Matrix transform, bool allowShelledBox)
	{
		throw new NotImplementedException(string.Concat("Body::IBody_IcepakIdentify", " Not implemented for Parasolid."));
	}

	public virtual bool IcepakFacets(ITracker tracker, int facetQuality, Matrix transform, ref int numNodes, ref IList<double> nodes, ref int numFacets, ref IList<int> facets)
	{
		throw new NotImplementedException(string.Concat("Body::IBody_IcepakFacets", " Not implemented for Parasolid."));
	}

	public virtual IList<ISolidBody> IcepakOpening(ITracker tracker, IFace face, bool createValidIcepakBodies)
	{
		throw new NotImplementedException(string.Concat("Body::IBody_IcepakOpening", " Not implemented for Parasolid."));
	}

	public virtual ISolidBody IcepakFan(ITracker tracker, IFace face1, IFace face2, Matrix face1BodyTransform, Matrix face2BodyTransform, ISolidBody otherBody, ref int errorCode)
	{
		throw new NotImplementedException(string.Concat("Body::IBody_IcepakFan", " Not implemented for Parasolid."));
	}

	public virtual ISolidBody IcepakGrilleFromOpenings(ITracker tracker, IList<ISolidBody> openings, int grilleType, ref double freeAreaRatio)
	{
		throw new NotImplementedException(string.Concat("Body::IBody_IcepakGrilleFromOpenings", " Not implemented for Parasolid."));
	}

	public virtual ISolidBody IcepakGrilleFromPolygonalSheet(ITracker tracker, IFace faceToCreateGrill, ref double freeAreaRatio)
	{
		throw new NotImplementedException(string.Concat("Body::IBody_IcepakGrilleFromPolygonalSheet", " Not implemented for Parasolid."));
	}

	public virtual ISolidBody IcepakEnclosure(ITracker tracker, IList<bool> thinOptions, ref bool warningNeeded)
	{
		throw new NotImplementedException(string.Concat("Body::IBody_IcepakEnclosure", " Not implemented for Parasolid"));
	}

	public virtual bool IcepakEnclosureParameters(ITracker tracker, Matrix transform, ref IList<bool> openSides, ref IList<double> sidesThickness)
	{
		throw new NotImplementedException(string.Concat("Body::IBody_IcepakEnclosureParameters", " Not implemented for Parasolid"));
	}

	public bool DeleteNullGeometryTopology(ITracker tracker)
	{
		// Gathers faces to delete from three checks: faces with no surface, all faces next to an
		// edge with no curve, and all faces around a vertex with no geometry. For example, an edge
		// with no curve that is shared by two faces adds both faces.
		Set<IFace> facesToDelete = new Set<IFace>();
		foreach (IFace face in Faces)
		{
			if (((IHasSurface)face).Surface == null)
				facesToDelete.Add(face);
		}
		foreach (IEdge edge in Edges)
		{
			if (!edge.HasCurve)
				facesToDelete.AddRange(edge.Faces);
		}
		foreach (IVertex vertex in Vertices)
		{
			if (vertex.Geometry == null)
				facesToDelete.AddRange(vertex.Faces);
		}
		// All the gathered faces are deleted in one DeleteFaces call with the given tracker.
		return DeleteFaces(facesToDelete, tracker, null);
	}

	private static IList<IFace> BodyFindMatchingFaces(Body body, ICollection<IPlane> planeList, ICollection<bool> reverseFlagsList)
	{
		IList<IFace> matchingFaces = new List<IFace>();
		// Only planar faces are tested. Because of the break, a face is added at most once, even
		// if it coincides with several of the given planes.
		foreach (IFace face in body.Faces)
		{
			IPlane facePlane = ((IHasSurface)face).Surface as IPlane;
			if (facePlane == null)
				continue;

			foreach (IPlane plane in planeList)
			{
				if (Plane.Coincident(facePlane, plane))
				{
					matchingFaces.Add(face);
					break;
				}
			}
		}
		return matchingFaces;
	}

	/// <summary>
	/// Floods outward from the seed face. Each nav call may append newly reached faces and their
	/// uses to volumeFaces and faceUses, and report faces that are reached a second time in
	/// doubleUseFaces. The next index keeps walking the growing list, so appended faces are
	/// expanded in later steps.
	/// </summary>
	private static bool BodyFaceEncloseVolume(int seedFace, byte startUse, ref IList<int> volumeFaces, ref IList<int> doubleFaces, ref IList<byte> faceUses)
	{
		IList<int> doubleUseFaces = new List<int>();
		volumeFaces.Add(seedFace);
		faceUses.Add(startUse);
		int next = 0;
		while (true)
		{
			while (next < volumeFaces.Count)
			{
				byte faceUse = faceUses[next];
				// Faces already marked 255 are not expanded again.
				if (faceUse != 255)
					Module1.nav(volumeFaces[next], faceUse, ref volumeFaces, ref faceUses, ref doubleUseFaces);
				next++;
			}

			// The loop only ends here, when a pass through the list finds no double-used faces.
			if (doubleUseFaces.Count == 0)
				return true;

			// Each double-used face is expanded once more, using the use recorded at its first
			// place in the list. The loop bound is re-read on every step, so faces that nav adds
			// to doubleUseFaces during this loop are also handled.
			for (int i = 0; i < doubleUseFaces.Count; i++)
			{
				int index = volumeFaces.IndexOf(doubleUseFaces[i]);
				int face = doubleUseFaces[i];
				Module1.nav(face, faceUses[index], ref volumeFaces, ref faceUses, ref doubleUseFaces);
			}

			for (int i = 0; i < doubleUseFaces.Count; i++)
			{
				int index = volumeFaces.IndexOf(doubleUseFaces[i]);
				// Marking a face 255 keeps later passes from expanding it, and it is also how
				// FaceEncloseVolume recognises the face.
				faceUses[index] = 255;
			}

			foreach (int face in doubleUseFaces)
				doubleFaces.Add(face);

			// The list is cleared before the outer loop starts again, so the next pass continues
			// from next over any faces added in the meantime.
			doubleUseFaces.Clear();
		}
	}

	private bool DoNormalExtend(ICollection<IEdge> edges, double distance, ICollection<IEdge> outEdges, ITracker tracker)
	{
		bool extended = false;
		IMultiValueDictionary<IEdge, IEdge> newEdges = new MultiValueDictionary<IEdge, IEdge>();
		// Without a tracker the extension runs directly. With a tracker it runs inside a
		// converting tracker block, whose changes are committed only on success. The block is
		// disposed in every case, including when NormalExtend throws, and then extended is still
		// false.
		if (tracker == null)
		{
			extended = NormalExtend(edges, distance, newEdges, null);
		}
		else
		{
			OblaLio.ParasolidFoundation.CreateToSplitConvertingTrackerBlock block = new OblaLio.ParasolidFoundation.CreateToSplitConvertingTrackerBlock(tracker);
			try
			{
				extended = NormalExtend(edges, distance, newEdges, block.Tracker);
			}
			finally
			{
				if (extended)
					block.Commit();
				((IDisposable)block).Dispose();
			}
		}

		// New edges are handed out only after success, and only when the caller asked for them.
		if (extended && outEdges != null)
			CollectionHelper.AddRange<IEdge>(outEdges, newEdges.Values);
		return extended;
	}

	private bool DoMinusExtend(ICollection<IEdge> edges, double offset, ITracker tracker)
	{
		// Up to four strategies are tried in order, and the first success ends the method.
		if (MinusExtend1stGo(edges, offset, tracker))
			return true;

		// The fallbacks use the normal of the first face of the first edge, taken at that edge's
		// midpoint.
		IEdge firstEdge = CollectionHelper.GetFirstMember<IEdge>(edges);
		IFace firstFace = CollectionHelper.GetFirstMember<IFace>(firstEdge.Faces);
		Point3D midPoint = ((ITrimmedCurve)firstEdge).MidPoint;
		Direction normal = FaceGeometry.Normal(firstFace, midPoint);

		IEdge singleEdge = null;
		// The second strategy only applies when exactly one edge was given.
		if (CollectionHelper.TryGetSingleMember<IEdge>(edges, out singleEdge) && MinusExtend2ndGo(singleEdge, offset, normal, tracker))
			return true;

		// The third strategy is tried with true and then with false.
		if (MinusExtend3rdGo(edges, offset, normal, true, tracker))
			return true;

		return MinusExtend3rdGo(edges, offset, normal, false, tracker);
	}

	private void DisposeBody()
	{
		// The tag is stored as a debug key while vok runs and is removed afterwards.
		DebugKeys.SetKey<int>("Body.Dispose", m_body);
		vok();
		DebugKeys.RemoveKey("Body.Dispose");
	}

	protected virtual void Dispose(bool disposing)
	{
		// An explicit dispose goes through DisposeBody and its debug key; the other path calls vok
		// directly.
		if (disposing)
			DisposeBody();
		else
			vok();
	}

	public void Dispose()
	{
		Dispose(true);
		// Tells the runtime not to run a finalizer for this object after it has been disposed
		// here.
		GC.SuppressFinalize(this);
	}
}
