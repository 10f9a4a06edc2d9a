/*
 * Reports topology changes from a body-shop cleanup to an ITracker, runs shared-topology
 * preparation and cleanup passes over a native BodyCollection, and supplies small pointer helpers
 * over native containers. The two tracker handlers look up an edge or face by tag, then report it
 * and its mapped neighbours as deleted, changed or created, using origEdges to tell surviving
 * edges from new ones. The pass drivers chain scar, small-edge, small-face, sliver and spike
 * removal and combine their bool results. The remaining helpers index arrays by fixed byte
 * strides, read fields at fixed node offsets, copy the first 8 bytes between iterator structs, and
 * allocate or free 16- and 64-byte elements.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using NativeLayouts;
using OblaLio.Modeler;

internal partial class Module1
{
	/// <summary>
	/// Native sized delete that takes the pointer and its byte count. DeallocateNode passes 64,
	/// matching the per-node size in AllocateNodes, and DeleteWithOptionalFree passes 16 for the
	/// holder itself.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void delete(void* p0, ulong p1);

	/// <summary>
	/// Reports every tracked change around one edge after cleanup and always returns true. The edge
	/// itself is reported only if deleted. Each face mapped to it is reported as deleted, or as
	/// changed; for a changed face, each of its current edges is reported as changed when origEdges
	/// holds it and as created otherwise. Mapped adjacent edges are then reported as deleted or
	/// changed. Both dictionaries must contain the edge as a key, or their indexers throw. An edge
	/// bounding two surviving mapped faces is reported once per face.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool HandleEdgeModificationTrackerDuringBodyShopCleanup(int pkedge, ITracker bodyTracker, HashSet<IEdge> origEdges, IDictionary<IEdge, IList<IFace>> edgeToFaces, IDictionary<IEdge, IList<IEdge>> edgeToAdjEdges)
	{
		// Resolves the integer tag to the managed edge; its IsDeleted flag decides whether a
		// delete is reported, and the edge is also the lookup key for both maps.
		IEdge edge = Edge.GetEdge(pkedge);
		if (((ITopology)edge).IsDeleted)
		{
			// Each report needs two checks: the tracker must implement the matching interface, and
			// that interface's Track flag must be set. A tracker that implements none of them
			// receives no calls at all.
			IDeleteEdgeTracker deleteEdgeTracker = bodyTracker as IDeleteEdgeTracker;
			if (deleteEdgeTracker != null && deleteEdgeTracker.TrackDeleteEdge)
			{
				deleteEdgeTracker.OnDeleteEdge(edge);
			}
		}
		// The face list is walked even when the edge itself was deleted, so faces that shared a
		// removed edge are still reported.
		foreach (IFace face in edgeToFaces[edge])
		{
			if (((ITopology)face).IsDeleted)
			{
				IDeleteFaceTracker deleteFaceTracker = bodyTracker as IDeleteFaceTracker;
				if (deleteFaceTracker != null && deleteFaceTracker.TrackDeleteFace)
				{
					deleteFaceTracker.OnDeleteFace(face);
				}
			}
			else
			{
				IChangeFaceTracker changeFaceTracker = bodyTracker as IChangeFaceTracker;
				if (changeFaceTracker != null && changeFaceTracker.TrackChangeFace)
				{
					changeFaceTracker.OnChangeFace(face);
				}
				// Only surviving faces get their edges walked; face.Edges is read now, so it lists
				// the face's current edges, and origEdges classifies each one. For example, an
				// edge split in two yields two edges missing from origEdges, both reported as
				// created.
				foreach (IEdge edge2 in face.Edges)
				{
					if (origEdges.Contains(edge2))
					{
						IChangeEdgeTracker changeEdgeTracker = bodyTracker as IChangeEdgeTracker;
						if (changeEdgeTracker != null && changeEdgeTracker.TrackChangeEdge)
						{
							changeEdgeTracker.OnChangeEdge(edge2);
						}
					}
					else
					{
						ICreateEdgeTracker createEdgeTracker = bodyTracker as ICreateEdgeTracker;
						if (createEdgeTracker != null && createEdgeTracker.TrackCreateEdge)
						{
							createEdgeTracker.OnCreateEdge(edge2);
						}
					}
				}
			}
		}
		// Neighbouring edges are only reported as deleted or changed, never as created, because
		// the map holds them as known edges.
		foreach (IEdge edge3 in edgeToAdjEdges[edge])
		{
			if (((ITopology)edge3).IsDeleted)
			{
				IDeleteEdgeTracker deleteEdgeTracker2 = bodyTracker as IDeleteEdgeTracker;
				if (deleteEdgeTracker2 != null && deleteEdgeTracker2.TrackDeleteEdge)
				{
					deleteEdgeTracker2.OnDeleteEdge(edge3);
				}
			}
			else
			{
				IChangeEdgeTracker changeEdgeTracker2 = bodyTracker as IChangeEdgeTracker;
				if (changeEdgeTracker2 != null && changeEdgeTracker2.TrackChangeEdge)
				{
					changeEdgeTracker2.OnChangeEdge(edge3);
				}
			}
		}
		return true;
	}

	/// <summary>
	/// Mirrors the edge handler with a face at the centre and always returns true. The face is
	/// reported if deleted; each mapped edge is reported as deleted or changed; each mapped
	/// adjacent face is reported as deleted, or as changed with its current edges reported as
	/// changed or created according to origEdges. faceToEdges and faceToAdjFaces must both contain
	/// the face as a key.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool HandleFaceModificationTrackerDuringBodyShopCleanup(int face, ITracker bodyTracker, HashSet<IEdge> origEdges, IDictionary<IFace, IList<IEdge>> faceToEdges, IDictionary<IFace, IList<IFace>> faceToAdjFaces)
	{
		IFace face2 = Face.GetFace(face);
		if (((ITopology)face2).IsDeleted)
		{
			IDeleteFaceTracker deleteFaceTracker = bodyTracker as IDeleteFaceTracker;
			if (deleteFaceTracker != null && deleteFaceTracker.TrackDeleteFace)
			{
				deleteFaceTracker.OnDeleteFace(face2);
			}
		}
		// Edges mapped to the face are only reported as deleted or changed; created edges are
		// reported only through the surviving adjacent faces below.
		foreach (IEdge edge in faceToEdges[face2])
		{
			if (((ITopology)edge).IsDeleted)
			{
				IDeleteEdgeTracker deleteEdgeTracker = bodyTracker as IDeleteEdgeTracker;
				if (deleteEdgeTracker != null && deleteEdgeTracker.TrackDeleteEdge)
				{
					deleteEdgeTracker.OnDeleteEdge(edge);
				}
			}
			else
			{
				IChangeEdgeTracker changeEdgeTracker = bodyTracker as IChangeEdgeTracker;
				if (changeEdgeTracker != null && changeEdgeTracker.TrackChangeEdge)
				{
					changeEdgeTracker.OnChangeEdge(edge);
				}
			}
		}
		foreach (IFace face3 in faceToAdjFaces[face2])
		{
			if (((ITopology)face3).IsDeleted)
			{
				IDeleteFaceTracker deleteFaceTracker2 = bodyTracker as IDeleteFaceTracker;
				if (deleteFaceTracker2 != null && deleteFaceTracker2.TrackDeleteFace)
				{
					deleteFaceTracker2.OnDeleteFace(face3);
				}
			}
			else
			{
				IChangeFaceTracker changeFaceTracker = bodyTracker as IChangeFaceTracker;
				if (changeFaceTracker != null && changeFaceTracker.TrackChangeFace)
				{
					changeFaceTracker.OnChangeFace(face3);
				}
				// An edge shared by two surviving adjacent faces is reported once per face, so
				// trackers can see duplicates.
				foreach (IEdge edge2 in face3.Edges)
				{
					if (origEdges.Contains(edge2))
					{
						IChangeEdgeTracker changeEdgeTracker2 = bodyTracker as IChangeEdgeTracker;
						if (changeEdgeTracker2 != null && changeEdgeTracker2.TrackChangeEdge)
						{
							changeEdgeTracker2.OnChangeEdge(edge2);
						}
					}
					else
					{
						ICreateEdgeTracker createEdgeTracker = bodyTracker as ICreateEdgeTracker;
						if (createEdgeTracker != null && createEdgeTracker.TrackCreateEdge)
						{
							createEdgeTracker.OnCreateEdge(edge2);
						}
					}
				}
			}
		}
		return true;
	}

	/// <summary>
	/// Optional scar removal followed by split-edge preparation. Returns false only when scar
	/// removal was requested and failed, in which case split-edge preparation is skipped. With
	/// doRemoveScars false, the scar pass is not called and the result is always true.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool BodyAssemblySharedTopoPrep(BodyCollection* bodies, double tol, [MarshalAs(UnmanagedType.U1)] bool doRemoveScars, BodyCollection* doNotRemoveEdges)
	{
		// The scar pass runs with a null tracker here, so none of its changes are reported.
		if (doRemoveScars && !BodyAssemblyRemScars(bodies, tol, true, doNotRemoveEdges, null))
		{
			return false;
		}
		BodyAssemblySplitEdgesPrep(bodies, tol);
		return true;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool BodyAssemblySharedTopoCleanupProblematicEntities(BodyCollection* bodies, TagVector* faces, TagVector* edges, double tol, ITracker tracker)
	{
		// The non-short-circuit | makes the face cleanup run even when the edge cleanup returned
		// true. Edges are processed before faces, and the result is true if either pass returned
		// true.
		return BodyAssemblySharedTopoCleanUpEdges(bodies, edges, tol, tracker) | BodyAssemblySharedTopoCleanUpFaces(bodies, faces, tol, tracker);
	}

	/// <summary>
	/// Runs every removal pass in left-to-right order: scars (only if doRemoveScars), small edges,
	/// small faces, slivers, spikes. Each pass gets the same tracker.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool BodyAssemblySharedTopoPrepAdvanced(BodyCollection* bodies, double tol, [MarshalAs(UnmanagedType.U1)] bool doRemoveScars, BodyCollection* doNotRemoveEdges, ITracker tracker)
	{
		// && skips the scar pass when doRemoveScars is false. The chained | operators are not
		// short-circuit, so every later pass still runs whatever the earlier ones return. The
		// result is true if any pass returned true; for example, if only the sliver pass returns
		// true, the method returns true.
		return (doRemoveScars && BodyAssemblyRemScars(bodies, tol, true, doNotRemoveEdges, tracker)) | BodyAssemblySharedTopoRemSmallEdges(bodies, tol, tracker) | BodyAssemblySharedTopoRemSmallFaces(bodies, tol, tracker) | BodyAssemblySharedTopoRemSlivers(bodies, tol, tracker) | BodyAssemblySharedTopoRemSpikes(bodies, tol, tracker);
	}

	/// <summary>
	/// Passes the same tree pointer as both list data and allocator to ReleaseListNodes, so both
	/// views must share the tree's base address. ClearListNodeLinks does the same.
	/// </summary>
	internal static unsafe void ResetListHead(KeyedNodeTree* tree)
	{
		ReleaseListNodes((NodeTreeData*)tree, (NodeAllocator*)tree);
	}

	/// <summary>
	/// Element address is the buffer pointer stored in the vector's first field plus position times
	/// a 16-byte stride; position 3 gives base + 48. No bounds check is made.
	/// </summary>
	internal static unsafe EntryElement* NodeAtPosition(EntryVector* vector, ulong position)
	{
		return (EntryElement*)(*(byte**)vector + position * 16ul);
	}

	/// <summary>
	/// Copies only the vector's first 8 bytes, its buffer pointer, into the iterator, so the
	/// iterator starts at element 0.
	/// </summary>
	internal static unsafe EntryIterator* CopyIterator(EntryVector* vector, EntryIterator* result)
	{
		*(long*)result = *(long*)vector;
		return result;
	}

	internal static unsafe void DestroyIterator(EntryVector* vector)
	{
		ReleaseStorage(vector);
	}

	internal static unsafe EntryAllocator* IdentityPointer(EntryAllocator* allocator)
	{
		return allocator;
	}

	/// <summary>
	/// Uses a 24-byte stride, and index * 24L is computed in long so large indices do not overflow
	/// int; index 2 gives base + 48. A negative index yields an address before the buffer.
	/// </summary>
	internal static unsafe EntryRecord* GetEntryAt(EntryArray* array, int index)
	{
		return (EntryRecord*)(*(byte**)array + index * 24L);
	}

	/// <summary>
	/// Returns the address 28 bytes into the node the cursor points at; GetHandleSizeSlot reads the
	/// same offset through a handle.
	/// </summary>
	internal static unsafe CursorValue* GetSizeField(TreeCursor* cursor)
	{
		return (CursorValue*)(*(byte**)cursor + 28L);
	}

	internal static unsafe TreeCursor* AssignPointer(CursorOwner* owner, TreeCursor* result)
	{
		*(long*)result = *(long*)owner;
		return result;
	}

	/// <summary>
	/// 40-byte stride per record; index 1 gives base + 40.
	/// </summary>
	internal static unsafe RecordEntry* GetRecordAt(RecordArray* array, int index)
	{
		return (RecordEntry*)(*(byte**)array + index * 40L);
	}

	/// <summary>
	/// The node value lives 32 bytes into the node the iterator points at; the other GetValue*,
	/// GetAce* and GetFieldPointerAt helpers use the same offset.
	/// </summary>
	internal static unsafe NodeValue* GetValueSlot(NodeIterator* iterator)
	{
		return (NodeValue*)(*(byte**)iterator + 32L);
	}

	/// <summary>
	/// Two iterators are equal exactly when their stored node pointers match; EqualPointers is the
	/// inverse.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool NotEqualPointers(NodeConstIterator* left, NodeConstIterator* right)
	{
		return *(long*)left != *(long*)right;
	}

	internal static unsafe NodeIterator* MovePointer(NodeTree* tree, NodeIterator* result)
	{
		*(long*)result = *(long*)tree;
		return result;
	}

	internal static unsafe void ClearListNodeLinks(NodeTree* tree)
	{
		ReleaseListNodes((NodeTreeData*)tree, (NodeAllocator*)tree);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool NotEqualHandles(TreeNodeHandle* left, TreeNodeHandle* right)
	{
		return *(long*)left != *(long*)right;
	}

	/// <summary>
	/// Runs the base-part finalizer on the handle and returns the same pointer so calls can be
	/// chained.
	/// </summary>
	internal static unsafe TreeNodeHandle* FinalizeHandle(TreeNodeHandle* handle)
	{
		FinalizeHandleBase((TreeNodeHandleBase*)handle);
		return handle;
	}

	internal static unsafe int* GetHandleSizeSlot(TreeNodeHandle* handle)
	{
		return (int*)(*(byte**)handle + 28L);
	}

	internal static unsafe TreeNodeHandle* CopyHandleFrom(TreeNodeSource* source, TreeNodeHandle* result)
	{
		*(long*)result = *(long*)source;
		return result;
	}

	internal static unsafe TreeNodeHandle* CopyHandleFromAlt(TreeNodeSource* source, TreeNodeHandle* result)
	{
		*(long*)result = *(long*)source;
		return result;
	}

	internal static unsafe TreeNodeHandle* CopyHandleFromSecond(TreeNodeSource* source, TreeNodeHandle* result)
	{
		*(long*)result = *(long*)source;
		return result;
	}

	internal static unsafe TreeValue* GetFieldPointerAt(TreeIteratorBase* iterator)
	{
		return (TreeValue*)(*(byte**)iterator + 32L);
	}

	internal static unsafe TreeIteratorBase* CopyOffsetIterator(TreeContainer* container, TreeIteratorBase* result)
	{
		*(long*)result = *(long*)container;
		return result;
	}

	/// <summary>
	/// 16-byte stride; index 4 gives base + 64.
	/// </summary>
	internal static unsafe TriEntry* GetPairAt(NativeTriArray* array, int index)
	{
		return (TriEntry*)(*(byte**)array + index * 16L);
	}

	/// <summary>
	/// 24-byte stride indexed by an unsigned position.
	/// </summary>
	internal static unsafe TupleElement* GetRecordAtPosition(TupleVector* vector, ulong position)
	{
		return (TupleElement*)(*(byte**)vector + position * 24ul);
	}

	internal static unsafe void DestroyNodeBuffer(TupleVector* vector)
	{
		DestroyTuples(vector);
	}

	/// <summary>
	/// Skips self-assignment, so CopyVectorFrom never receives a source that aliases its target.
	/// </summary>
	internal static unsafe void AssignIfDifferent(VectorContainer* target, VectorContainer* source)
	{
		if (target != source)
		{
			CopyVectorFrom(target, source);
		}
	}

	internal static unsafe void AssignVectorValue(VectorContainer* target, PK_VECTOR_s* value)
	{
		AssignVector(target, value);
	}

	/// <summary>
	/// 4-byte stride, so the result is the index-th int of the stored buffer.
	/// </summary>
	internal static unsafe int* GetIntAt(FaceInputArray* array, int index)
	{
		return (int*)(*(byte**)array + index * 4L);
	}

	/// <summary>
	/// The holder's contents are always destroyed, but its own 16 bytes are freed only when bit 0
	/// of flags is set: flags 1 or 3 free it, flags 0 or 2 do not. The returned pointer is dangling
	/// after a free.
	/// </summary>
	internal static unsafe void* DeleteWithOptionalFree(ArrayHolder* holder, uint flags)
	{
		DestroyArrayHolder(holder);
		if ((flags & 1u) != 0u)
		{
			delete(holder, 16ul);
		}
		return holder;
	}

	internal static unsafe TreeValue* IdentityOffset(TreeValue* value)
	{
		return value;
	}

	internal static unsafe NodeValue* IdentityAcq(NodeValue* value)
	{
		return value;
	}

	internal static unsafe CursorValue* IdentityIw(CursorValue* value)
	{
		return value;
	}

	/// <summary>
	/// Stores the element pointer as the iterator's only state; the container argument is not used.
	/// </summary>
	internal static unsafe EntryIterator* ConstructNodeIterator(EntryIterator* iterator, EntryElement* element, _Container_base0* container)
	{
		*(EntryElement**)iterator = element;
		return iterator;
	}

	internal static unsafe EntryElement** ReinterpretAsNodeIterator(EntryVector* vector)
	{
		return (EntryElement**)vector;
	}

	internal static unsafe EntryVectorData* CastToAcz(EntryVector* vector)
	{
		return (EntryVectorData*)vector;
	}

	internal static unsafe TreeCursor* CopyVjIterator(CursorOwner* owner, TreeCursor* result)
	{
		*(long*)result = *(long*)owner;
		return result;
	}

	internal static unsafe NodeIterator* ResetNodeRef(NodeIterator* iterator)
	{
		InitIteratorBase((NodeIteratorBase*)iterator);
		return iterator;
	}

	internal static unsafe NodeValue* GetValueField(NodeIterator* iterator)
	{
		return (NodeValue*)(*(byte**)iterator + 32L);
	}

	internal static unsafe NodeIterator* ConstructHead(NodeIterator* iterator, TreeNode* node, NodeTreeData* list)
	{
		*(TreeNode**)iterator = node;
		return iterator;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool EqualPointers(NodeConstIterator* left, NodeConstIterator* right)
	{
		return *(long*)left == *(long*)right;
	}

	/// <summary>
	/// The empty body means nothing is released for the node here, and the same holds for the other
	/// NoOp* helpers.
	/// </summary>
	internal static unsafe void NoOpDeallocate(NodeTreeData* data, TreeNode* node)
	{
	}

	/// <summary>
	/// Returns the node pointer held in the data's first field, the same head-node pointer that
	/// SetLinkToHead stores.
	/// </summary>
	internal static unsafe TreeNode** GetNodePointerSlot(NodeTreeData* data)
	{
		return *(TreeNode***)data;
	}

	internal static unsafe NodeTreeData* CastToAcdList(NodeTree* tree)
	{
		return (NodeTreeData*)tree;
	}

	internal static unsafe NodeAllocator* CastToAdeList(NodeTree* tree)
	{
		return (NodeAllocator*)tree;
	}

	/// <summary>
	/// Fills result with the node that LowerBoundNode returns for key, so the handle points at that
	/// lower-bound node.
	/// </summary>
	internal static unsafe TreeNodeHandle* FindInsertKey(TreeNodeSource* source, TreeNodeHandle* result, int* key)
	{
		*(void**)result = LowerBoundNode(source, key);
		return result;
	}

	internal static unsafe TreeNodeHandle* FindInsertKeyAlt(TreeNodeSource* source, TreeNodeHandle* result, int* key)
	{
		*(void**)result = LowerBoundNode(source, key);
		return result;
	}

	internal static unsafe TreeIteratorBase* CopyOeIterator(TreeContainer* container, TreeIteratorBase* result)
	{
		*(long*)result = *(long*)container;
		return result;
	}

	internal static unsafe TupleElement** ReinterpretAsAcuArray(TupleVector* vector)
	{
		return (TupleElement**)vector;
	}

	internal static unsafe TupleElement** ReinterpretAsAcuArrayAlt(TupleVector* vector)
	{
		return (TupleElement**)vector;
	}

	internal static unsafe TupleVectorData* CastToAdg(TupleVector* vector)
	{
		return (TupleVectorData*)vector;
	}

	internal static unsafe TupleVectorData* CastToAdgFromAdj(TupleVectorPair* pair)
	{
		return (TupleVectorData*)pair;
	}

	internal static unsafe EntryVectorData* CastToAczFromAdk(EntryVectorPair* pair)
	{
		return (EntryVectorData*)pair;
	}

	internal static unsafe EntryIteratorAlt* ConstructEmptyList(EntryIteratorAlt* iterator, EntryElement* element, _Container_base0* container)
	{
		*(EntryElement**)iterator = element;
		return iterator;
	}

	internal static unsafe EntryAllocator* CastToAcj(EntryVector* vector)
	{
		return (EntryAllocator*)vector;
	}

	internal static unsafe void NoOpAci(EntryVector* vector)
	{
	}

	internal static unsafe void NoOpRange(EntryVector* vector, EntryElement* first, EntryElement* last)
	{
	}

	internal static unsafe NodeTreeAllocPair* CastAdnFromAdm(NodeTreePair* pair)
	{
		return (NodeTreeAllocPair*)pair;
	}

	internal static unsafe NodeTreeData* CastAdcFromAdn(NodeTreeAllocPair* pair)
	{
		return (NodeTreeData*)pair;
	}

	internal static unsafe NodeAllocator* CastAdeFromAdn(NodeTreeAllocPair* pair)
	{
		return (NodeAllocator*)pair;
	}

	internal static unsafe NodeConstIterator* ResetAceNode(NodeConstIterator* iterator)
	{
		InitIteratorBase((NodeIteratorBase*)iterator);
		return iterator;
	}

	internal static unsafe NodeValue* GetAceValueSlot(NodeConstIterator* iterator)
	{
		return (NodeValue*)(*(byte**)iterator + 32L);
	}

	internal static unsafe NodeConstIterator* ConstructAceFromNode(NodeConstIterator* iterator, TreeNode* node, NodeTreeData* list)
	{
		*(TreeNode**)iterator = node;
		return iterator;
	}

	/// <summary>
	/// Allocates a head node through the tree's allocator view and stores it in the tree's first
	/// field, which later offset reads such as GetAdbPointerSlot dereference.
	/// </summary>
	internal static unsafe void SetLinkToHead(NodeTree* tree)
	{
		*(void**)tree = AllocateHeadNode((NodeAllocator*)tree);
	}

	internal static unsafe TupleVectorData* CastAdgFromAch(TupleVector* vector)
	{
		return (TupleVectorData*)vector;
	}

	internal static unsafe TupleAllocator* CastAdoFromAch(TupleVector* vector)
	{
		return (TupleAllocator*)vector;
	}

	internal static unsafe void NoOpAch(TupleVector* vector)
	{
	}

	internal static unsafe void NoOpAchRange(TupleVector* vector, TupleElement* first, TupleElement* last)
	{
	}

	internal static unsafe void NoOpMvCopy(VectorContainer* target, VectorContainer* source)
	{
	}

	internal static unsafe TupleVectorData* CastAdgFromAdj2(TupleVectorPair* pair)
	{
		return (TupleVectorData*)pair;
	}

	internal static unsafe TupleAllocator* CastAdoFromAdj(TupleVectorPair* pair)
	{
		return (TupleAllocator*)pair;
	}

	internal static unsafe EntryAllocator* CastAcjFromAdk(EntryVectorPair* pair)
	{
		return (EntryAllocator*)pair;
	}

	internal static unsafe void NoOpAcl(EntryRecord* record)
	{
	}

	internal static unsafe NodeIteratorBase* ConstructAdrNode(NodeIteratorBase* iterator, TreeNode* node, NodeTreeData* list)
	{
		*(TreeNode**)iterator = node;
		return iterator;
	}

	internal static unsafe void NoOpAds(NativeMarker* marker)
	{
	}

	internal static unsafe EntryElement* DereferenceIterator(EntryIterator* iterator)
	{
		return *(EntryElement**)iterator;
	}

	internal static unsafe int* CastTupleToInt(TupleElement* tuple)
	{
		return (int*)tuple;
	}

	internal static unsafe EntryVectorData* IdentityAcz(EntryVectorData* value)
	{
		return value;
	}

	internal static unsafe NodeTreeData* IdentityAdc(NodeTreeData* value)
	{
		return value;
	}

	/// <summary>
	/// Delegates to FindInsertTreeMap, which fills result, then returns result for chaining.
	/// </summary>
	internal static unsafe TreeInsertResult* FindInsertKeyPf(TreeMap* map, TreeInsertResult* result, int* key)
	{
		FindInsertTreeMap(map, result, key);
		return result;
	}

	internal static unsafe KeyedInsertResult* FindInsertKeyAdt(KeyedNodeTree* tree, KeyedInsertResult* result, int* key)
	{
		FindInsertKeyedTree(tree, result, key);
		return result;
	}

	internal static unsafe VectorContainer* IdentityMv(VectorContainer* value)
	{
		return value;
	}

	internal static unsafe void NoOpSwapNr(NativeHandle* left, NativeHandle* right)
	{
	}

	internal static unsafe PK_VECTOR_s* IdentityPkArg(PK_VECTOR_s* argument)
	{
		return argument;
	}

	internal static unsafe PK_VECTOR_s* IdentityPkArgAlt(PK_VECTOR_s* argument)
	{
		return argument;
	}

	internal static unsafe TreeValue* IdentityOm(TreeValue* value)
	{
		return value;
	}

	internal static unsafe NodeValue* IdentityAcqAlt(NodeValue* value)
	{
		return value;
	}

	internal static unsafe CursorValue* IdentityIwAlt(CursorValue* value)
	{
		return value;
	}

	internal static unsafe AllocatorBase* IdentityWm(AllocatorBase* value)
	{
		return value;
	}

	internal static unsafe TreeHead* IdentityOx(TreeHead* value)
	{
		return value;
	}

	/// <summary>
	/// Swaps the two pointers through a temporary; only the pointer slots change, the pointed-to
	/// vectors are untouched.
	/// </summary>
	internal static unsafe void SwapPkVectorPointers(PK_VECTOR_s** left, PK_VECTOR_s** right)
	{
		PK_VECTOR_s* temp = *left;
		*left = *right;
		*right = temp;
	}

	internal static unsafe void NoOpDestroyRange(EntryElement* first, EntryElement* last, EntryAllocator* allocator)
	{
	}

	internal static unsafe void NoOpDestroyTupleRange(TupleElement* first, TupleElement* last, TupleAllocator* allocator)
	{
	}

	internal static unsafe EntryElement* DereferenceAcdIterator(EntryIterator* iterator)
	{
		return *(EntryElement**)iterator;
	}

	/// <summary>
	/// The first field is the storage pointer; when it is null nothing was allocated, so
	/// ReleaseStorage is not called.
	/// </summary>
	internal static unsafe void FreeBuffer(StorageBuffer* buffer)
	{
		void* storage = *(void**)buffer;
		if (storage != null)
		{
			ReleaseStorage(storage);
		}
	}

	internal static unsafe TreeNode* AllocateNodes(NodeAllocator* allocator, ulong count)
	{
		ulong size = count * 64ul;
		// 288230376151711743 is 2^58 - 1, the largest count whose product with 64 fits in a ulong.
		// Above it the size saturates to ulong.MaxValue instead of wrapping to a small value.
		if (288230376151711743ul < count)
		{
			size = ulong.MaxValue;
		}
		void* memory;
		if (size >= 4096ul)
		{
			memory = AllocateAligned(size);
		}
		else if (size != 0ul)
		{
			memory = @new(size);
		}
		else
		{
			memory = null;
		}
		return (TreeNode*)memory;
	}

	/// <summary>
	/// Strict less-than on the two ints; the source argument is ignored, and equal keys compare
	/// false both ways.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool LessThanInts(TreeNodeSource* source, int* left, int* right)
	{
		return *left < *right;
	}

	/// <summary>
	/// Same null check as FreeBuffer, but releases through ReleaseTreeStorage.
	/// </summary>
	internal static unsafe void FreeAdvBuffer(TreeStorageBuffer* buffer)
	{
		void* storage = *(void**)buffer;
		if (storage != null)
		{
			ReleaseTreeStorage(storage);
		}
	}

	internal static unsafe TupleAllocator* IdentityAdo(TupleAllocator* allocator)
	{
		return allocator;
	}

	/// <summary>
	/// The value-init tag is ignored, and the container is reinterpreted as a record allocator
	/// before filling count uninitialized destinations.
	/// </summary>
	internal static unsafe BodyCollection* UninitializedFillCopy(RecordContainer* container, BodyCollection* destination, ulong count, _Value_init_tag tag)
	{
		return UninitializedValueFill(destination, count, (RecordAllocator*)container);
	}

	/// <summary>
	/// 1152921504606846975 is 2^60 - 1, that is ulong.MaxValue / 16, the most 16-byte entries whose
	/// byte size fits in a ulong. MaxSizeAcj returns the same limit.
	/// </summary>
	internal static unsafe ulong MaxSizeAci(EntryVector* vector)
	{
		return 1152921504606846975ul;
	}

	internal static unsafe ulong MaxSizeAcj(EntryAllocator* allocator)
	{
		return 1152921504606846975ul;
	}

	internal static unsafe EntryAllocator* CastAcjFromAci(EntryVector* vector)
	{
		return (EntryAllocator*)vector;
	}

	internal static unsafe EntryElement* AllocateEntries(EntryAllocator* allocator, ulong count)
	{
		ulong size = count * 16ul;
		if (1152921504606846975ul < count)
		{
			size = ulong.MaxValue;
		}
		void* memory;
		if (size >= 4096ul)
		{
			memory = AllocateAligned(size);
		}
		else if (size != 0ul)
		{
			memory = @new(size);
		}
		else
		{
			memory = null;
		}
		return (EntryElement*)memory;
	}

	internal static unsafe EntryAllocator* CastAcjFromAdk2(EntryVectorPair* pair)
	{
		return (EntryAllocator*)pair;
	}

	internal static unsafe void SwapPkVectorPointersAlt(PK_VECTOR_s** left, PK_VECTOR_s** right)
	{
		PK_VECTOR_s* temp = *left;
		*left = *right;
		*right = temp;
	}

	internal static unsafe void NoOpRangeAcd(EntryIterator* first, EntryIterator* last)
	{
	}

	internal static unsafe EntryAllocator* IdentityAcj(EntryAllocator* argument)
	{
		return argument;
	}

	/// <summary>
	/// Overwrites *value with *newValue and returns the previous pointer, which the caller then
	/// owns.
	/// </summary>
	internal static unsafe TreeNode* ExchangeNodePointer(TreeNode** value, TreeNode** newValue)
	{
		TreeNode* old = *value;
		*value = *newValue;
		return old;
	}

	/// <summary>
	/// Frees one 64-byte node, matching AllocateNodes' stride; the allocator argument is not used.
	/// </summary>
	internal static unsafe void DeallocateNode(NodeAllocator* allocator, TreeNode* node)
	{
		delete(node, 64ul);
	}

	internal static unsafe RecordAllocator* IdentityNn(RecordAllocator* argument)
	{
		return argument;
	}

	internal static unsafe TreeNode** IdentityAdbPtr(TreeNode** value)
	{
		return value;
	}

	internal static unsafe void AssignNodePointer(NodeAllocator* allocator, TreeNode** target, TreeNode** source)
	{
		*target = *source;
	}

	internal static unsafe NodeAllocator* IdentityAde(NodeAllocator* allocator)
	{
		return allocator;
	}

	internal static unsafe TreeComparer* CastOzFromAcr(NodeTree* tree)
	{
		return (TreeComparer*)tree;
	}

	/// <summary>
	/// Writes the lower-bound node that LowerBoundIntNode returns for the int key into result's
	/// first slot.
	/// </summary>
	internal static unsafe NodeIterator* FindInsertKeyAcp(NodeTree* tree, NodeIterator* result, int* key)
	{
		*(void**)result = LowerBoundIntNode(tree, key);
		return result;
	}

	internal static unsafe TreeComparer* CastOzFromAdm(NodeTreePair* pair)
	{
		return (TreeComparer*)pair;
	}

	internal static unsafe int* CastIntFromAcq(NodeTree* tree, NodeValue* value)
	{
		return (int*)value;
	}

	internal static unsafe PK_VECTOR_s** IdentityPkPtr(PK_VECTOR_s** argument)
	{
		return argument;
	}

	internal static unsafe void NoOpDeallocateNode(NodeAllocator* allocator, TreeNode** node)
	{
	}

	internal static unsafe TreeNode** IdentityAdbPtrAlt(TreeNode** argument)
	{
		return argument;
	}

	internal static unsafe int* CastIntFromAcqAlt(NodeValue* value)
	{
		return (int*)value;
	}

	internal static unsafe void NoOpAea(EmptyTag* tag)
	{
	}

	internal static unsafe NodeTreeData* CastAdcFromAcr(NodeTree* tree)
	{
		return (NodeTreeData*)tree;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool LessThanIntsAcr(NodeTree* tree, int* left, int* right)
	{
		return *left < *right;
	}

	internal static unsafe NodeTreeAllocPair* CastAdnFromAdm2(NodeTreePair* pair)
	{
		return (NodeTreeAllocPair*)pair;
	}

	internal static unsafe NodeTreeData* CastAdcFromAdn2(NodeTreeAllocPair* pair)
	{
		return (NodeTreeData*)pair;
	}

	internal static unsafe TreeComparer* CastOzFromAcr2(NodeTree* tree)
	{
		return (TreeComparer*)tree;
	}

	internal static unsafe TreeComparer* CastOzFromAdm2(NodeTreePair* pair)
	{
		return (TreeComparer*)pair;
	}

	internal static unsafe EntryElement* IdentityAcf(EntryElement* argument)
	{
		return argument;
	}

	/// <summary>
	/// Reads the head node from the container's first field and passes it, with the container
	/// viewed as a tree allocator, to BuildTreeNode.
	/// </summary>
	internal static unsafe TreeNode2* ConstructPiecewiseOo(TreeContainer* container, piecewise_construct_t* tag, ConstructKey* key, ConstructArgs* args)
	{
		return BuildTreeNode((TreeAllocator*)container, *(TreeNode2**)container, tag, key, args);
	}

	/// <summary>
	/// Same as ConstructPiecewiseOo for the int-keyed tree, reading the head from the first field
	/// and building with BuildIntTreeNode.
	/// </summary>
	internal static unsafe TreeNode* ConstructPiecewiseAcr(NodeTree* tree, piecewise_construct_t* tag, ConstructKey* key, ConstructArgs* args)
	{
		return BuildIntTreeNode((NodeAllocator*)tree, *(TreeNode**)tree, tag, key, args);
	}

	internal static unsafe NodeIterator* IdentityAcp(NodeIterator* argument)
	{
		return argument;
	}

	internal static unsafe NodeIterator* IdentityAcpAlt(NodeIterator* argument)
	{
		return argument;
	}

	internal static unsafe NodeConstIterator* ResetAceNodeAlt(NodeConstIterator* iterator)
	{
		ClearIteratorBase((NodeIteratorBase*)iterator);
		return iterator;
	}

	/// <summary>
	/// Clears the stored node pointer so the iterator refers to no node; ZeroAdrLink does the same
	/// for the base iterator.
	/// </summary>
	internal static unsafe NodeConstIterator* ZeroAceLink(NodeConstIterator* iterator)
	{
		*(TreeNode**)iterator = null;
		return iterator;
	}

	/// <summary>
	/// Reads the head node from data's first field and returns the address 16 bytes into it;
	/// GetAdbSlot8 returns the slot at offset 8 of the same node.
	/// </summary>
	internal static unsafe TreeNode** GetAdbPointerSlot(NodeTreeData* data)
	{
		return (TreeNode**)(*(byte**)data + 16L);
	}

	internal static unsafe void LinkNewNode(NodeTree* tree, TreeNode* newNode)
	{
		LinkIntTreeNode((NodeAllocator*)tree, newNode);
	}

	internal static unsafe NodeIteratorBase* ZeroAdrLink(NodeIteratorBase* iterator)
	{
		*(TreeNode**)iterator = null;
		return iterator;
	}

	internal static unsafe EntryElement* IdentityAcfPtr(EntryElement* pointer)
	{
		return pointer;
	}

	internal static unsafe EntryElement** IdentityAcfPtrPtr(EntryElement** argument)
	{
		return argument;
	}

	internal static unsafe NodeValue* IdentityAcqAlt2(NodeValue* argument)
	{
		return argument;
	}

	internal static unsafe NodeIterator* ResetAcpNode(NodeIterator* iterator)
	{
		ClearIteratorBase((NodeIteratorBase*)iterator);
		return iterator;
	}

	internal static unsafe TreeNode** GetAdbSlot8(NodeTreeData* data)
	{
		return (TreeNode**)(*(byte**)data + 8L);
	}

	/// <summary>
	/// 2^58 - 1, the same bound that AllocateNodes saturates against for 64-byte nodes; MaxSizeAde
	/// returns it as well.
	/// </summary>
	internal static unsafe ulong MaxSizeAcr(NodeTree* tree)
	{
		return 288230376151711743ul;
	}

	internal static unsafe ulong MaxSizeAde(NodeAllocator* allocator)
	{
		return 288230376151711743ul;
	}

	internal static unsafe NodeAllocator* CastAdeFromAcr(NodeTree* tree)
	{
		return (NodeAllocator*)tree;
	}

	internal static unsafe NodeAllocator* CastAdeFromAdn2(NodeTreeAllocPair* pair)
	{
		return (NodeAllocator*)pair;
	}

	/// <summary>
	/// Returns node unchanged; tree and value are not read.
	/// </summary>
	internal static unsafe TreeNode* ReturnNodeArg(NodeTree* tree, TreeNode* node, NodeValue* value)
	{
		return node;
	}

	/// <summary>
	/// Like ExchangeNodePointer, but the new value arrives as an untyped pointer slot and is cast
	/// on store.
	/// </summary>
	internal static unsafe TreeNode* ExchangeNodePointerAlt(TreeNode** value, void** newValue)
	{
		TreeNode* old = *value;
		*value = (TreeNode*)*newValue;
		return old;
	}

	internal static unsafe EntryElement* IdentityAcfAlt(EntryElement* value)
	{
		return value;
	}

	/// <summary>
	/// Swaps the two ints through a temporary; passing the same address twice leaves the value as
	/// it was.
	/// </summary>
	internal static unsafe void SwapInts(int* left, int* right)
	{
		int temp = *left;
		*left = *right;
		*right = temp;
	}

	internal static unsafe void SwapDoubles2(double* left, double* right)
	{
		double temp = *left;
		*left = *right;
		*right = temp;
	}

	internal static unsafe void NoOpIntPair(intPair* pair)
	{
	}

	/// <summary>
	/// Passes the list as both data and allocator views to ReleaseLinkedNodes, so both views share
	/// the list's base address.
	/// </summary>
	internal static unsafe void ResetAekLinks(LinkedNodeList* list)
	{
		ReleaseLinkedNodes((LinkedNodeData*)list, (LinkedNodeAllocator*)list);
	}

	internal static unsafe void ResetAemLinks(IndexList* list)
	{
		ReleaseIndexNodes((IndexListData*)list, (IndexListAllocator*)list);
	}

	/// <summary>
	/// 16-byte stride; position 2 gives base + 32.
	/// </summary>
	internal static unsafe VertNodeElement* GetVnAtPosition(NativeVertNodeVector* vector, ulong position)
	{
		return (VertNodeElement*)(*(byte**)vector + position * 16ul);
	}

	internal static unsafe void ClearAenList(NativeVertNodeVector* vector)
	{
		ClearVertNodes(vector);
	}

	internal static unsafe NativeVertNodeAllocator* IdentityAeo(NativeVertNodeAllocator* allocator)
	{
		return allocator;
	}

	/// <summary>
	/// Each linked list in the vector takes 16 bytes, so position 1 gives base + 16.
	/// </summary>
	internal static unsafe LinkedNodeList* GetAekAtPosition(LinkedNodeListVector* vector, ulong position)
	{
		return (LinkedNodeList*)(*(byte**)vector + position * 16ul);
	}

	internal static unsafe void ClearAepList(LinkedNodeListVector* vector)
	{
		ClearLinkedNodeLists(vector);
	}

	internal static unsafe LinkedNodeListAllocator* IdentityAeq(LinkedNodeListAllocator* allocator)
	{
		return allocator;
	}

	/// <summary>
	/// The alternate index list is released through the same IndexListData and IndexListAllocator
	/// views as ResetAemLinks uses.
	/// </summary>
	internal static unsafe void ResetAerLinks(IndexListAlt* list)
	{
		ReleaseIndexNodes((IndexListData*)list, (IndexListAllocator*)list);
	}

	internal static unsafe SourceIterator* CopyJhIterator(SourceContainer* container, SourceIterator* result)
	{
		*(long*)result = *(long*)container;
		return result;
	}

	/// <summary>
	/// 56-byte stride per thinFaceEdges record; index 2 gives base + 112, computed in long.
	/// </summary>
	internal static unsafe thinFaceEdges* GetThinFaceEdgesAt(ThinFaceEdgesArray* array, int index)
	{
		return (thinFaceEdges*)(*(byte**)array + index * 56L);
	}

	internal static unsafe NodeValue* GetAceValueSlotAlt(NodeConstIterator* iterator)
	{
		return (NodeValue*)(*(byte**)iterator + 32L);
	}

	internal static unsafe NodeConstIterator* CopyAcrIterator(NodeTree* tree, NodeConstIterator* result)
	{
		*(long*)result = *(long*)tree;
		return result;
	}

	/// <summary>
	/// 24-byte stride per vector container; index 3 gives base + 72.
	/// </summary>
	internal static unsafe VectorContainer* GetMvAt(VectorContainerArray* array, int index)
	{
		return (VectorContainer*)(*(byte**)array + index * 24L);
	}
}
