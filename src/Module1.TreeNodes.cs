/*
 * Provides low-level helpers around Parasolid kernel calls and around a native ordered tree and
 * element buffers keyed by boundary sides. The managed routines map kernel error and class codes
 * to text, test edge tangency and face/curve bounding-box overlap, and turn curve objects into
 * kernel curve tags. The unsafe members work on raw memory with a fixed layout. A tree header's
 * first word points to its head node, and an iterator is one word holding a node address. Element
 * buffers hold 8-byte entries, and nodes are 40 bytes, allocated and freed with that size. Many
 * helpers return their own pointer argument, or the same address under another struct type, so
 * calls can be chained.
 */
#pragma warning disable 3021
#pragma warning disable 0169
#pragma warning disable 0168
#pragma warning disable 0626

using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using OblaLio.Geometry;
using OblaLio.Modeler;
using NativeLayouts;

internal partial class Module1
{
  /// <summary>
  /// Exchanges the two pointed-to doubles in place. Passing the same address twice leaves the value
  /// unchanged.
  /// </summary>
  internal static unsafe void SwapDoubles(double* _Left, double* _Right)
  {
    double e = *_Left;
    *_Left = *_Right;
    *_Right = e;
  }

  /// <summary>
  /// Orders the three pointed-to values ascending in place using plain &lt; tests, so that
  /// afterwards *_First &lt;= *_Mid &lt;= *_Last. For example 2, 3, 1 stays as it is after the
  /// first step, becomes 2, 1, 3 after the second and 1, 2, 3 after the final check. A NaN makes
  /// its comparisons false, so it never triggers a swap.
  /// </summary>
  internal static unsafe void MedianOfThreeDoubles(double* _First, double* _Mid, double* _Last, ComparePredicate _Pred)
  {
    double e;
    double f;
    // First step: the smaller of first and mid is moved to the front.
    double g = *_Mid;
    e = *_First;

    int i;
    if (g < e)
    {
      i = 1;
    }
    else
    {
      i = 0;
    }

    // The comparison result is held as 0 or 1 and tested as a byte, and only 1 swaps.
    if ((byte)i != 0)
    {
      double c = g;
      *_Mid = e;
      *_First = c;
    }

    // Second step: if last is below the current mid, the two swap. The value that lands in mid may
    // now be below first, so it is compared with first once more.
    g = *_Last;

    int j;
    if (g < *_Mid)
    {
      j = 1;
    }
    else
    {
      j = 0;
    }

    if ((byte)j != 0)
    {
      f = g;
      *_Last = *_Mid;
      *_Mid = f;

      e = *_First;
      int k;
      if (f < e)
      {
        k = 1;
      }
      else
      {
        k = 0;
      }

      if ((byte)k != 0)
      {
        *_Mid = e;
        *_First = f;
      }
    }
  }

  /// <summary>
  /// Same exchange as SwapDoubles, kept as a separate entry point.
  /// </summary>
  internal static unsafe void SwapDoublePair(double* _Left, double* _Right)
  {
    double e = *_Left;
    *_Left = *_Right;
    *_Right = e;
  }

  /// <summary>
  /// Returns its argument unchanged. The other PassThrough helpers below follow the same pattern,
  /// so pointer expressions can be chained.
  /// </summary>
  internal static unsafe double** PassThroughDoublePointer(double** _Arg)
  {
    return _Arg;
  }

  /// <summary>
  /// Enters ParasolidLock with the given timeout and then returns the same pointer, so the call can
  /// stand where an initialised lock object is expected. Nothing in this method leaves the lock.
  /// </summary>
  internal static unsafe LockParasolid* EnterParasolidLock(LockParasolid* e, TimeSpan timeSpan)
  {
    ParasolidLock.Enter(timeSpan);
    return e;
  }

  /// <summary>
  /// Returns false only when the tag is a valid body that needs reversing and
  /// PK_BODY_reverse_orientation returns a nonzero code. An invalid tag, a body that needs no
  /// reversal, or a reversal returning zero all give true.
  /// </summary>
  [return:MarshalAs(UnmanagedType.U1)]
  internal static bool PKCheckFixReversedBody(int bodyTag)
  {
    if ((is_valid(bodyTag) && PKBodyNeedsReverse(bodyTag)))
    {
      if ((0 != PK_BODY_reverse_orientation(bodyTag)))
      {
        return false;
      }
    }
    return true;
  }

  /// <summary>
  /// Codes up to 96 and codes above 96 are tested in separate switches. For example 505 skips the
  /// first switch and matches "Input must all be of the same type". Any code not listed, such as 0
  /// or 97, returns the unknown-error text.
  /// </summary>
  internal static string GetErrorMessage(int error)
  {
    if(error <= 96)
    {
      switch(error)
      {
        case 96:
          return "Error: Missing geometry";

        case 10:
          return "Error: Wrong entity type.";

        case 82:
          return "Error: Total mass is zero.";

        case 85:
          return "Error: Negative or zero density.";

        default:
          break;
      }
    }
    else
    {
      switch (error)
      {
        case 505:
          return "Error: Input must all be of the same type";

        case 912:
          return "Error : No bodies referenced from given assemblies.";

        case 997:
          return "Error: Requested properties not all implemented";

        default:
          break;
      }
    }

    return "Error: Unknown error.";
  }

  #region -- Class name lookup --

  /// <summary>
  /// Names a kernel class code by range: 500–524, 1000–1003, 2002–2005 and 2501, 3001–3009,
  /// 4001–4011, 5001–5008 and 5010–5012, 6002, 6003 and 6005. Every other value returns "unknown".
  /// </summary>
  internal static string GetItemClassName(int itemClass)
  {
    if(itemClass <= 1000)
    {
      if(itemClass != 1000)
      {
        // Codes 500 to 524 map by their offset from 500, and 1000 is handled by the else branch.
        switch(itemClass - 500)
        {
          case 0:
            return "PK_CLASS_null";

          case 1:
            return "PK_CLASS_class";

          case 2:
            return "PK_CLASS_primitive";

          case 3:
            return "PK_CLASS_error";

          case 4:
            return "PK_CLASS_session";

          case 5:
            return "PK_CLASS_memory";

          case 6:
            return "PK_CLASS_mark";

          case 7:
            return "PK_CLASS_pmark";

          case 8:
            return "PK_CLASS_partition";

          case 9:
            return "PK_CLASS_bb";

          case 10:
            return "PK_CLASS_int";

          case 11:
            return "PK_CLASS_double";

          case 12:
            return "PK_CLASS_char";

          case 13:
            return "PK_CLASS_string";

          case 14:
            return "PK_CLASS_logical";

          case 15:
            return "PK_CLASS_vector";

          case 16:
            return "PK_CLASS_interval";

          case 17:
            return "PK_CLASS_box";

          case 18:
            return "PK_CLASS_uvbox";

          case 19:
            return "PK_CLASS_uv";

          case 20:
            return "PK_CLASS_pointer";

          case 21:
            return "PK_CLASS_vector1";

          case 22:
            return "PK_CLASS_size";

          case 23:
            return "PK_CLASS_item";

          case 24:
            return "PK_CLASS_appitem";
        }
      }
      else
      {
        return "PK_CLASS_entity";
      }
    }
    else if(itemClass <= 4001)
    {
      if(itemClass != 4001)
      {
        if(itemClass <= 3001)
        {
          if(itemClass != 3001)
          {
            if(itemClass <= 2003)
            {
              switch(itemClass)
              {
                case 2003:
                  return "PK_CLASS_surf";

                case 1001:
                  return "PK_CLASS_geom";

                case 1002:
                  return "PK_CLASS_topol";

                case 1003:
                  return "PK_CLASS_attrib";
              }

              // 2002 is matched after the switch. A code from 1004 to 2001 matches nothing and
              // reaches "unknown".
              if (itemClass == 2002)
              {
                return "PK_CLASS_curve";
              }
            }
            else
            {
              switch(itemClass)
              {
                case 2004:
                  return "PK_CLASS_transf";

                case 2005:
                  return "PK_CLASS_nabox";
              }

              if (itemClass == 2501)
              {
                return "PK_CLASS_point";
              }
            }
          }
          else
          {
            return "PK_CLASS_line";
          }
        }
        else
        {
          // Codes 3002 to 3009 map by offset from 3002. For example 3005 gives offset 3 and
          // returns PK_CLASS_bcurve.
          switch(itemClass - 3002)
          {
            case 0:
              return "PK_CLASS_circle";

            case 1:
              return "PK_CLASS_ellipse";

            case 2:
              return "PK_CLASS_icurve";

            case 3:
              return "PK_CLASS_bcurve";

            case 4:
              return "PK_CLASS_spcurve";

            case 5:
              return "PK_CLASS_fcurve";

            case 6:
              return "PK_CLASS_cpcurve";

            case 7:
              return "PK_CLASS_trcurve";
          }
        }
      }
      else
      {
        return "PK_CLASS_plane";
      }
    }
    else if(itemClass <= 5001)
    {
      if(itemClass != 5001)
      {
        // Codes 4002 to 4011 map by offset from 4002. For example 4004 gives offset 2, the sphere
        // name.
        switch(itemClass - 4002)
        {
          case 0:
            return "PK_CLASS_cyl";

          case 1:
            return "PK_CLASS_cone";

          case 2:
            return "PK_CLASS_sphere";

          case 3:
            return "PK_CLASS_torus";

          case 4:
            return "PK_CLASS_bsurf";

          case 5:
            return "PK_CLASS_blendsf";

          case 6:
            return "PK_CLASS_offset";

          case 7:
            return "PK_CLASS_swept";

          case 8:
            return "PK_CLASS_spun";

          case 9:
            return "PK_CLASS_fsurf";
        }
      }
      else
      {
        return "PK_CLASS_vertex";
      }
    }
    else if(itemClass <= 6002)
    {
      if(itemClass != 6002)
      {
        // Offset 7, the code 5009, has no case and falls through to "unknown".
        switch(itemClass - 5002)
        {
          case 0:
            return "PK_CLASS_edge";

          case 1:
            return "PK_CLASS_loop";

          case 2:
            return "PK_CLASS_face";

          case 3:
            return "PK_CLASS_shell";

          case 4:
            return "PK_CLASS_body";

          case 5:
            return "PK_CLASS_instance";

          case 6:
            return "PK_CLASS_assembly";

          case 8:
            return "PK_CLASS_fin";

          case 9:
            return "PK_CLASS_region";

          case 10:
            return "PK_CLASS_part";
        }
      }
      else
      {
        return "PK_CLASS_ki_list";
      }
    }
    else
    {
      switch (itemClass)
      {
        case 6003:
          return "PK_CLASS_attdef";

        case 6005:
          return "PK_CLASS_group";
      }
    }

    return "unknown";
  }

  #endregion

  /// <summary>
  /// Asks FindEdgeDirections for three directions at the edge and compares only sdirection and
  /// tdirection. Their dot product must exceed 0.99965, so only nearly equal directions count as
  /// tangent. Opposite or perpendicular directions give false, as does any edge for which the
  /// lookup fails.
  /// </summary>
  [return:MarshalAs(UnmanagedType.U1)]
  internal static bool IsEdgeTangent(int edgeTag)
  {
    Direction iDirection;
    Direction sdirection;
    Direction tdirection;

    iDirection = default(Direction);
    sdirection = default(Direction);
    tdirection = default(Direction);

    if (!FindEdgeDirections(edgeTag,
                            ref iDirection,
                            ref sdirection,
                            ref tdirection))
    {
      return false;
    }
    return (Vector.Dot(sdirection, tdirection) > 0.99965) ? true : false;
  }

  [return:MarshalAs(UnmanagedType.U1)]
  internal static bool FaceAndCurveBoundsOverlap(IFace face,
                                                 ITrimmedCurve trimmedCurve)
  {
    Box inflatedFaceBox;
    Box inflatedCurveBox;
    Box intersectedBox;
    Box projectedBox;
    Box tmpIntersectBox;
    IPlane plane;

    // Both boxes are taken with the identity matrix and grown by ten times the fit tolerance, so
    // bounds that touch or nearly touch count as overlapping.
    Box tempBox = ((IBounded)face).GetBoundingBox(Matrix.Identity);
    inflatedFaceBox = tempBox.Inflate(Accuracy.FitTolerance * 10);

    tempBox = ((IBounded)trimmedCurve).GetBoundingBox(Matrix.Identity);
    inflatedCurveBox = tempBox.Inflate(Accuracy.FitTolerance * 10);

    intersectedBox = Box.Intersect(inflatedFaceBox, inflatedCurveBox);

    // When the grown boxes miss each other and the face lies on a plane, the curve box is
    // projected onto that plane and tested again. False is returned only if this second test also
    // misses. A non-planar face with disjoint boxes still reaches the final true.
    if (intersectedBox.IsEmpty)
    {
      plane = ((IHasSurface)face).GetSurface<IPlane>();
      if (plane != null)
      {
        projectedBox = inflatedCurveBox.GetProjection(plane);
        tmpIntersectBox = Box.Intersect(inflatedFaceBox, projectedBox);
        if (tmpIntersectBox.IsEmpty)
        {
          return false;
        }
      }
    }
    return true;
  }

  internal static unsafe void ResetAalState(AalHandle* e)
  {
    ClearAalState(e);
  }

  /// <summary>
  /// Views the handle as the address of its first word, which holds the start of the vector array.
  /// </summary>
  internal static unsafe PK_VECTOR_s** AsVectorArray(AamHandle* e)
  {
    return (PK_VECTOR_s**)e;
  }

  /// <summary>
  /// Reads the array start from the handle's first word and steps 0x18 bytes per vector, so index 2
  /// gives start + 48. The int index is widened to long before the multiply.
  /// </summary>
  internal static unsafe PK_VECTOR_s* GetVectorAtIndex(AamHandle* e, int i)
  {
    return (PK_VECTOR_s*)(i * 0x18L + *(long*)e);
  }

  /// <summary>
  /// Forwards to StoreInterval, which writes the interval into the container.
  /// </summary>
  internal static unsafe void AssignInterval(IntervalContainer* e, PK_INTERVAL_s* _Val)
  {
    StoreInterval(e, _Val);
  }

  internal static unsafe PK_INTERVAL_s* PassThroughInterval2(PK_INTERVAL_s* _Arg)
  {
    return _Arg;
  }

  internal static unsafe PK_INTERVAL_s* PassThroughIntervalAlt(PK_INTERVAL_s* _Arg)
  {
    return _Arg;
  }

  [return:MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool TryAlignBoundary(surfBoundaryAligner* e,
                                               PK_VECTOR_s* inPos,
                                               PK_VECTOR_s* inVec,
                                               surfBoundaryAligner.BoundarySide which,
                                               PK_VECTOR_s* outVec)
  {
    return false;
  }

  /// <summary>
  /// Passes one address both as list header and as node allocator to EraseHead, which relies on
  /// both views starting at that address.
  /// </summary>
  internal static unsafe void RelinkListHead(SetTree* e)
  {
    EraseHead((ListHeader*)e, (NodeAllocator*)e);
  }

  /// <summary>
  /// Treats the object as a native uint vector and destroys it through DestroyUintVector.
  /// </summary>
  internal static unsafe void DestroyNode(NativeSizeLimit* e)
  {
    DestroyUintVector((NativeUintVector*)e);
  }

  /// <summary>
  /// The iterator's first word is a node address, and the result is the address 28 bytes past it.
  /// GetNodeHead, GetNextHead and GetHeadOffset compute the same address for their iterator types.
  /// </summary>
  internal static unsafe NodeHead* GetHeadField(TreeIterator* e)
  {
    return (NodeHead*)(*(long*)e + 28L);
  }

  internal static unsafe void RelinkTreeHead(TreeHeader* e)
  {
    EraseHead((ListHeader*)e, (NodeAllocator*)e);
  }

  /// <summary>
  /// Element addresses are the start, read from the collection's first word, plus 8 × _Pos;
  /// position 3 gives start + 24. GetElementAddress computes exactly the same.
  /// </summary>
  internal static unsafe ItemValue* GetElementAt(ItemCollection* e, ulong _Pos)
  {
    return (ItemValue*)((long)(_Pos * 8ul) + *(long*)e);
  }

  internal static unsafe ItemValue* GetElementAddress(ItemCollection* e, ulong _Pos)
  {
    return (ItemValue*)((long)(_Pos * 8ul) + *(long*)e);
  }

  internal static unsafe void FreeBuffer(ItemCollection* e)
  {
    ReleaseStorage(e);
  }

  internal static unsafe NodeHead* PassThroughNodePointer(NodeHead* _Val)
  {
    return _Val;
  }

  internal static unsafe void DestroyTreeNode(TreeValueStorage* e)
  {
    DestroyUintVector((NativeUintVector*)e);
  }

  internal static unsafe NodeHead* GetNodeHead(TreeConstIterator* e)
  {
    return (NodeHead*)(*(long*)e + 28L);
  }

  /// <summary>
  /// Two iterators are equal when their single words hold the same node address.
  /// </summary>
  [return:MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool AreIteratorsEqual(TreeIterator* e, TreeIterator* _Right)
  {
    return *(long*)e == *(long*)_Right;
  }

  internal static unsafe NodeHead* GetNextHead(TreeIterator* e)
  {
    return (NodeHead*)(*(long*)e + 28L);
  }

  /// <summary>
  /// These casts hand out one address under different struct types. The header, its allocator view
  /// and its comparer view all start at offset 0.
  /// </summary>
  internal static unsafe ListHeader* AsListHead(TreeHeader* e)
  {
    return (ListHeader*)e;
  }

  internal static unsafe NodeAllocator* AsListNode(TreeHeader* e)
  {
    return (NodeAllocator*)e;
  }

  internal static unsafe KeyComparer* AsTreeNode(TreeHeader* e)
  {
    return (KeyComparer*)e;
  }

  /// <summary>
  /// InsertKey writes its outcome into the caller-supplied h, which is returned so the result can
  /// be used inline.
  /// </summary>
  internal static unsafe InsertResult* InsertHeadNode(TreeHeader* e, InsertResult* h, surfBoundaryAligner.BoundarySide* _Keyval)
  {
    InsertKey(e, h, _Keyval);
    return h;
  }

  /// <summary>
  /// Stores the node FindLowerBoundNode finds for _Keyval into the iterator h. FindLowerBoundInTree
  /// does the same for a const iterator.
  /// </summary>
  internal static unsafe TreeIterator* FindLowerBound(TreeHeader* e, TreeIterator* h, surfBoundaryAligner.BoundarySide* _Keyval)
  {
    *(long*)h = (long)FindLowerBoundNode(e, _Keyval);
    return h;
  }

  /// <summary>
  /// The iterator receives the header's first word, which is the head node that
  /// AssignHeadFromSentinel stores there.
  /// </summary>
  internal static unsafe TreeIterator* CopyHeadPointer(TreeHeader* e, TreeIterator* h)
  {
    *(long*)h = *(long*)e;
    return h;
  }

  /// <summary>
  /// Keys are ordered by the value of their BoundarySide read as an int. IsSideLessInTree applies
  /// the same rule.
  /// </summary>
  [return:MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool IsSideLess(KeyComparer* e, surfBoundaryAligner.BoundarySide* _Left, surfBoundaryAligner.BoundarySide* _Right)
  {
    return *(int*)_Left < *(int*)_Right;
  }

  internal static unsafe AbdRef* PassThroughAllocator(AbdRef* e, AbdRef* _Al)
  {
    return e;
  }

  /// <summary>
  /// Reads the stored buffer address from the first word and calls ReleaseStorage only when it is
  /// nonzero. A guard that never received storage therefore does nothing.
  /// </summary>
  internal static unsafe void FreeIfAllocated(StorageGuard* e)
  {
    ulong h = (ulong)(*(long*)e);
    if (h != 0ul)
    {
      ReleaseStorage(h);
    }
  }

  internal static unsafe ItemValue** AsElementPointerPointer(ItemCollection* e)
  {
    return (ItemValue**)e;
  }

  internal static unsafe ItemValue** GetElementPointers(ItemCollection* e)
  {
    return (ItemValue**)e;
  }

  internal static unsafe ElementNodeAllocator* AsNodeAllocator(ItemCollection* e)
  {
    return (ElementNodeAllocator*)e;
  }

  internal static unsafe AbdRef* AsValueAllocator(ItemCollection* e)
  {
    return (AbdRef*)e;
  }

  internal static unsafe NodeHead* PassThroughHead(NodeHead* _Val)
  {
    return _Val;
  }

  internal static unsafe TreeHeaderBase* AsTreeHeader(TreeComparePair* e)
  {
    return (TreeHeaderBase*)e;
  }

  internal static unsafe KeyComparer* AsSideComparer(TreeComparePair* e)
  {
    return (KeyComparer*)e;
  }

  internal static unsafe ListHeader* AsListHeader(TreeHeaderBase* e)
  {
    return (ListHeader*)e;
  }

  internal static unsafe NodeAllocator* AsNodeAllocatorBase(TreeHeaderBase* e)
  {
    return (NodeAllocator*)e;
  }

  internal static unsafe NodeHead* GetHeadOffset(TreeConstIterator* e)
  {
    return (NodeHead*)(*(long*)e + 28L);
  }

  /// <summary>
  /// An iterator is one word, so only the node address is written. The list pointer is not stored.
  /// </summary>
  internal static unsafe TreeIterator* SetNodeLink(TreeIterator* e, TreeNode* _Pnode, ListHeader* _Plist)
  {
    *(long*)e = (long)_Pnode;
    return e;
  }

  internal static unsafe ListHeader* AsListHeadPointer(TreeHeader* e)
  {
    return (ListHeader*)e;
  }

  /// <summary>
  /// Creates the head node through the allocator view of this header and stores its address in the
  /// header's first word. Every head lookup in this class reads that word.
  /// </summary>
  internal static unsafe void AssignHeadFromSentinel(TreeHeader* e)
  {
    *(long*)e = (long)CreateHeadNode((NodeAllocator*)e);
  }

  internal static unsafe surfBoundaryAligner.BoundarySide* AsSideFromRaw(TreeHeader* e, NodeHead* _Val)
  {
    return (surfBoundaryAligner.BoundarySide*)_Val;
  }

  internal static unsafe ElementNodeAllocator* AsNodeAllocatorOf(ValueAllocatorPair* e)
  {
    return (ElementNodeAllocator*)e;
  }

  internal static unsafe AbdRef* AsValueAllocatorOf(ValueAllocatorPair* e)
  {
    return (AbdRef*)e;
  }

  internal static unsafe ElementNodeAllocator* AsNodeAllocatorView(ItemCollection* e)
  {
    return (ElementNodeAllocator*)e;
  }

  internal static unsafe AbdRef* AsValueAllocatorView(ItemCollection* e)
  {
    return (AbdRef*)e;
  }

  internal static unsafe void ReleaseVector(ItemCollection* e)
  {
  }

  internal static unsafe void DestroyRange(ItemCollection* e, ItemValue* _First, ItemValue* _Last)
  {
  }

  /// <summary>
  /// Allocates room for _Count 8-byte elements.
  /// </summary>
  internal static unsafe ItemValue* AllocateElements(AbdRef* e, ulong _Count)
  {
    ulong num = _Count * 8ul;
    // 2305843009213693951 is the largest count whose 8-byte total fits in 64 bits. For a larger
    // count the size saturates to ulong.MaxValue instead of wrapping to a small number.
    if (2305843009213693951ul < _Count)
    {
      num = ulong.MaxValue;
    }

    void* ptr;
    // Sizes of 4096 bytes or more go to AllocateAligned, smaller nonzero sizes to @new, and a zero
    // count yields null. For example 600 elements is 4800 bytes and takes the aligned path, while
    // 10 elements is 80 bytes and goes to @new.
    if (num >= 4096ul)
    {
      ptr = AllocateAligned(num);
    }
    else if (num != 0ul)
    {
      ptr = @new(num);
    }
    else
    {
      ptr = null;
    }

    return (ItemValue*)ptr;
  }

  internal static unsafe TreeHeaderBase* AsTreeHeaderOf(TreeComparePair* e)
  {
    return (TreeHeaderBase*)e;
  }

  internal static unsafe ListHeader* AsListHeaderOf(TreeHeaderBase* e)
  {
    return (ListHeader*)e;
  }

  internal static unsafe NodeIterator* SetIteratorNode(NodeIterator* e, TreeNode* _Pnode, ListHeader* _Plist)
  {
    *(long*)e = (long)_Pnode;
    return e;
  }

  internal static unsafe ElementNodeAllocator* AsNodeAllocatorFromJ(ValueAllocatorPair* e)
  {
    return (ElementNodeAllocator*)e;
  }

  internal static unsafe AbdRef* AsValueAllocatorFromJ(ValueAllocatorPair* e)
  {
    return (AbdRef*)e;
  }

  /// <summary>
  /// Copies the node address held by a tree iterator into a node iterator.
  /// </summary>
  internal static unsafe NodeIterator* CopyIteratorFrom(NodeIterator* e, TreeIterator* _It)
  {
    *(long*)e = *(long*)_It;
    return e;
  }

  /// <summary>
  /// Same result-slot pattern as InsertHeadNode, but InsertKeyInSet fills h for the set tree.
  /// </summary>
  internal static unsafe SetInsertResult* InsertRootNode(SetTree* e, SetInsertResult* h, surfBoundaryAligner.BoundarySide* _Keyval)
  {
    InsertKeyInSet(e, h, _Keyval);
    return h;
  }

  /// <summary>
  /// Passes the collection as its value allocator to MoveElements and returns the pointer
  /// MoveElements gives back.
  /// </summary>
  internal static unsafe ItemValue* MoveRange(ItemCollection* e, ItemValue* _First, ItemValue* _Last, ItemValue* _Dest)
  {
    return MoveElements(_First, _Last, _Dest, (AbdRef*)e);
  }

  internal static unsafe NodeHead* PassThroughNodeField(NodeHead* _Val)
  {
    return _Val;
  }

  internal static unsafe ListHeader* PassThroughListHeader(ListHeader* _Val)
  {
    return _Val;
  }

  internal static unsafe NodeHead* PassThroughNodeValue(NodeHead* _Val)
  {
    return _Val;
  }

  internal static unsafe surfBoundaryAligner.BoundarySide* AsSideValue(NodeHead* _Val)
  {
    return (surfBoundaryAligner.BoundarySide*)_Val;
  }

  internal static unsafe void DestroyElementRange(ItemValue* _First, ItemValue* _Last, AbdRef* _Al)
  {
  }

  [return:MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool AreIteratorsDifferent(NodeIterator* e, NodeIterator* _Right)
  {
    return *(long*)e != *(long*)_Right;
  }

  internal static unsafe NodeIterator* CopyIteratorValue(TreeIterator* e, NodeIterator* h)
  {
    *(long*)h = *(long*)e;
    return h;
  }

  /// <summary>
  /// Follows the header's first word to the head node and returns the address 8 bytes into it.
  /// GetNodeLinkSlotAlt uses 16 bytes, and GetNodeLinkValue uses offset 0.
  /// </summary>
  internal static unsafe TreeNode** GetNodeLinkSlot(ListHeader* e)
  {
    return (TreeNode**)(*(long*)e + 8L);
  }

  internal static unsafe TreeNode* AllocateNodes(NodeAllocator* e, ulong _Count)
  {
    ulong num = _Count * 40ul;
    if (461168601842738790ul < _Count)
    {
      num = ulong.MaxValue;
    }

    void* ptr;
    if (num >= 4096ul)
    {
      ptr = AllocateAligned(num);
    }
    else if (num != 0ul)
    {
      ptr = @new(num);
    }
    else
    {
      ptr = null;
    }

    return (TreeNode*)ptr;
  }

  [return:MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool IsSideLessInTree(TreeHeader* e, surfBoundaryAligner.BoundarySide* _Left, surfBoundaryAligner.BoundarySide* _Right)
  {
    return *(int*)_Left < *(int*)_Right;
  }

  [return:MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool AreIteratorsEqualValue(NodeIterator* e, NodeIterator* _Right)
  {
    return *(long*)e == *(long*)_Right;
  }

  internal static unsafe void ClearIteratorRange(TreeIterator* _First, TreeIterator* _Last)
  {
  }

  /// <summary>
  /// Frees one node with size 40, matching a single-node AllocateNodes. DeallocateNodeAlt and
  /// DeallocateNodeInTree do the same.
  /// </summary>
  internal static unsafe void DeallocateNode(NodeAllocator* _Al, TreeNode* _Ptr)
  {
    delete((void*)_Ptr, 40ul);
  }

  internal static unsafe AbdRef* PassThroughValueAllocator(AbdRef* _Arg)
  {
    return _Arg;
  }

  /// <summary>
  /// Both arguments point to slots that hold element addresses. The byte distance is shifted right
  /// by 3, so slots holding 0x1000 and 0x1020 give 4 elements.
  /// </summary>
  internal static unsafe long CountElementsBetween(ItemValue** _First, ItemValue** _Last)
  {
    return (*(long*)_Last - *(long*)_First) >> 3;
  }

  internal static unsafe KeyComparer* PassThroughSideComparer(KeyComparer* _Arg)
  {
    return _Arg;
  }

  internal static unsafe TreeNode** PassThroughNodeSlot(TreeNode** _Val)
  {
    return _Val;
  }

  /// <summary>
  /// Copies the pointer stored at e into the slot at _Ptr.
  /// </summary>
  internal static unsafe void CopyNodeLink(NodeAllocator* allocator, TreeNode** _Ptr, TreeNode** e)
  {
    *(long*)_Ptr = *(long*)e;
  }

  internal static unsafe void NoOpRelease(ReleaseTag* e)
  {
  }

  internal static unsafe NodeAllocator* PassThroughNodeAllocator(NodeAllocator* e)
  {
    return e;
  }

  internal static unsafe KeyComparer* AsSideComparerFromTree(TreeHeader* e)
  {
    return (KeyComparer*)e;
  }

  internal static unsafe TreeConstIterator* FindLowerBoundInTree(TreeHeader* e, TreeConstIterator* h, surfBoundaryAligner.BoundarySide* _Keyval)
  {
    *(long*)h = (long)FindLowerBoundNode(e, _Keyval);
    return h;
  }

  internal static unsafe TreeConstIterator* CopyHeadPointerInTree(TreeHeader* e, TreeConstIterator* h)
  {
    *(long*)h = *(long*)e;
    return h;
  }

  internal static unsafe KeyComparer* AsSideComparerOf(TreeComparePair* e)
  {
    return (KeyComparer*)e;
  }

  internal static unsafe TreeConstIterator* SetHeadNodeLink(TreeConstIterator* e, TreeNode* _Pnode, ListHeader* _Plist)
  {
    *(long*)e = (long)_Pnode;
    return e;
  }

  /// <summary>
  /// Stores the new pointer into *_Val and returns the previous one, leaving *_New_val as it was.
  /// SwapNodeLinkPointers does the same with an untyped source.
  /// </summary>
  internal static unsafe TreeNode* SwapNodeLinks(TreeNode** _Val, TreeNode** _New_val)
  {
    long oldPointer = *(long*)_Val;
    *(long*)_Val = *(long*)_New_val;
    return (TreeNode*)oldPointer;
  }

  internal static unsafe void DeallocateNodeAlt(NodeAllocator* _Al, TreeNode* _Ptr)
  {
    delete((void*)_Ptr, 40ul);
  }

  internal static unsafe void NoOpNodeRelease(NodeAllocator* allocator, TreeNode** _Ptr)
  {
  }

  internal static unsafe surfBoundaryAligner.BoundarySide* PassThroughBoundarySide(surfBoundaryAligner.BoundarySide* _Arg)
  {
    return _Arg;
  }

  /// <summary>
  /// The pair holds just the side's address in its first word, and GetSideFromPair reads it back.
  /// The other InitializeSidePair variants store the same word.
  /// </summary>
  internal static unsafe SidePair* InitializeSidePair(SidePair* e, surfBoundaryAligner.BoundarySide* h)
  {
    *(long*)e = (long)h;
    return e;
  }

  internal static unsafe ItemValue* PassThroughElementPointer(ItemValue* _Ptr)
  {
    return _Ptr;
  }

  internal static unsafe ItemValue* PassThroughElementOffset(ItemValue* _Src, long offset)
  {
    return _Src;
  }

  internal static unsafe void AssignElementPointer(ItemValue** _It, ItemValue* _UIt)
  {
    *(long*)_It = (long)_UIt;
  }

  internal static unsafe TreeIterator* PassThroughIterator(TreeIterator* _Arg)
  {
    return _Arg;
  }

  internal static unsafe TreeNode** PassThroughNodeSlotAlt(TreeNode** _Arg)
  {
    return _Arg;
  }

  internal static unsafe ListHeader* PassThroughListHeaderAlt(ListHeader* _Val)
  {
    return _Val;
  }

  internal static unsafe ItemValue* PassThroughElementPointerAlt(ItemValue* _Ptr)
  {
    return _Ptr;
  }

  internal static unsafe void NoOpNodeAllocatorRelease(NodeAllocator* allocator, NodeHead* _Ptr)
  {
  }

  internal static unsafe SidePair* InitializeSidePairAlt(SidePair* e, surfBoundaryAligner.BoundarySide* _This_arg)
  {
    *(long*)e = (long)_This_arg;
    return e;
  }

  internal static unsafe SidePair* PassThroughSidePair(SidePair* _Arg)
  {
    return _Arg;
  }

  /// <summary>
  /// Builds a node through the header's allocator view. It passes the head node address, read from
  /// the header's first word, together with the construction arguments.
  /// </summary>
  internal static unsafe TreeNode* EmplaceNode(TreeHeader* e, piecewise_construct_t* h, SidePair* i, ConstructArgs* l)
  {
    return (TreeNode*)BuildNode((NodeAllocator*)e, *(long*)e, h, i, l);
  }

  internal static unsafe TreeConstIterator* PassThroughHeadPointer(TreeConstIterator* _Arg)
  {
    return _Arg;
  }

  internal static unsafe TreeConstIterator* PassThroughHeadPointerAlt(TreeConstIterator* _Arg)
  {
    return _Arg;
  }

  internal static unsafe ItemValue* PassThroughElementValue(ItemValue* _Arg)
  {
    return _Arg;
  }

  /// <summary>
  /// Hands the iterator to ReleaseIterator as a node iterator and returns it for chaining.
  /// DestroyIteratorAlt uses ReleaseIteratorAlt instead.
  /// </summary>
  internal static unsafe TreeIterator* DestroyIterator(TreeIterator* e)
  {
    ReleaseIterator((NodeIterator*)e);
    return e;
  }

  internal static unsafe TreeIterator* DestroyIteratorAlt(TreeIterator* e)
  {
    ReleaseIteratorAlt((NodeIterator*)e);
    return e;
  }

  /// <summary>
  /// Clears the iterator to a null node address. ResetIterator does the same for a node iterator.
  /// </summary>
  internal static unsafe TreeIterator* ResetNodeLink(TreeIterator* e)
  {
    *(long*)e = 0;
    return e;
  }

  internal static unsafe TreeNode** GetNodeLinkSlotAlt(ListHeader* e)
  {
    return (TreeNode**)(*(long*)e + 16L);
  }

  internal static unsafe void DeallocateNodeInTree(TreeHeader* e, TreeNode* _Newnode)
  {
    delete((void*)_Newnode, 40ul);
  }

  internal static unsafe NodeIterator* ResetIterator(NodeIterator* e)
  {
    *(long*)e = 0;
    return e;
  }

  internal static unsafe TreeNode** GetNodeLinkValue(ListHeader* e)
  {
    return (TreeNode**)(*(long*)e);
  }

  internal static unsafe SidePair* InitializeSidePairExact(SidePair* e, _Exact_args_t exactArgs, surfBoundaryAligner.BoundarySide* _This_arg)
  {
    *(long*)e = (long)_This_arg;
    return e;
  }

  internal static unsafe NodeHead* PassThroughNodeFieldAlt(NodeHead* _Arg)
  {
    return _Arg;
  }

  internal static unsafe TreeConstIterator* ResetHeadIterator(TreeConstIterator* e)
  {
    ReleaseIterator((NodeIterator*)e);
    return e;
  }

  internal static unsafe ulong GetMaxNodeCount(TreeHeader* e)
  {
    return 461168601842738790ul;
  }

  internal static unsafe ulong GetMaxAllocationCount(NodeAllocator* allocator)
  {
    return 461168601842738790ul;
  }

  internal static unsafe NodeAllocator* AsNodeAllocatorFromTree(TreeHeader* e)
  {
    return (NodeAllocator*)e;
  }

  internal static unsafe NodeAllocator* AsNodeAllocatorFromHeader(TreeHeaderBase* e)
  {
    return (NodeAllocator*)e;
  }

  /// <summary>
  /// The boundary reference holds only the side's address in its first word.
  /// </summary>
  internal static unsafe BoundaryRef* InitializeBoundary(BoundaryRef* e, surfBoundaryAligner.BoundarySide* _Arg)
  {
    *(long*)e = (long)_Arg;
    return e;
  }

  internal static unsafe TreeNode* ReturnNodeHandle(TreeHeader* e, TreeNode* _Node, NodeHead* head)
  {
    return _Node;
  }

  internal static unsafe TreeNode* SwapNodeLinkPointers(TreeNode** _Val, void** _New_val)
  {
    long oldPointer = *(long*)_Val;
    *(long*)_Val = *(long*)_New_val;
    return (TreeNode*)oldPointer;
  }

  internal static unsafe SidePair* PassThroughSidePairAlt(SidePair* _Arg)
  {
    return _Arg;
  }

  /// <summary>
  /// Reads back the side address stored by the InitializeSidePair helpers.
  /// </summary>
  internal static unsafe surfBoundaryAligner.BoundarySide* GetSideFromPair(SidePair* _Tuple)
  {
    return (surfBoundaryAligner.BoundarySide*)(*(long*)_Tuple);
  }

  internal static double GetMaxDouble()
  {
    return double.MaxValue;
  }

  /// <summary>
  /// Returns the buffer address stored in the first word of the DoubleBuffer.
  /// </summary>
  internal static unsafe double* GetDoublePointer(DoubleBuffer* e)
  {
    return (double*)(*(long*)e);
  }

  internal static unsafe double* PassThroughDoublePointerAlt(double* _Ptr)
  {
    return _Ptr;
  }

  internal static unsafe GiHandle* PassThroughGiPointer(GiHandle* _Arg)
  {
    return _Arg;
  }

  /// <summary>
  /// A null curve gives false. Otherwise the result is true only when the curve's geometry is one
  /// of the listed kinds, tested in order until one matches.
  /// </summary>
  [return:MarshalAs(UnmanagedType.U1)]
  internal static bool CanGetPK_CURVE(ICurve curve)
  {
    if (curve == null)
    {
      return false;
    }

    if (!(curve.IsGeometry<ILine>() || curve.IsGeometry<ICircle>() ||
      curve.IsGeometry<IEllipse>() || curve.IsGeometry<IEquationCurve>() ||
      curve.IsGeometry<ModelerCurve>() || curve.IsGeometry<SplineCurve>() ||
      curve.IsGeometry<TransformedCurve>() || curve.IsGeometry<IPointCurve>() ||
      curve.IsGeometry<TransformedCurve>()))
    {
      return false;
    }

    return true;
  }

  /// <summary>
  /// For a TrimmedCurve whose type is CurveType.TrimmedCurve and whose underlying curve is a
  /// ModelerCurve, the method sets *oIsCopy to true and returns that curve's CopyTag result. Every
  /// other input, including a TrimmedCurve over another curve kind, passes its underlying curve and
  /// oIsCopy to getCurvePK_CURVE.
  /// </summary>
  internal static unsafe int PK_CURVE(ITrimmedCurve iTrimmedCurve, bool* oIsCopy)
  {
    TrimmedCurve geomTrimmedCurve = iTrimmedCurve as TrimmedCurve;
    if (geomTrimmedCurve != null &&
        TrimmedCurve.GetCurveType((IHasCurve)geomTrimmedCurve) ==
          CurveType.TrimmedCurve)
    {
      ModelerCurve modelerCurve = (((IHasCurve)iTrimmedCurve).Curve as ModelerCurve);
      if (null != modelerCurve)
      {
        *oIsCopy = true;
        return modelerCurve.CopyTag();
      }
    }
    return getCurvePK_CURVE(((IHasCurve)iTrimmedCurve).Curve, oIsCopy);
  }

  /// <summary>
  /// Reinterprets the line struct as an axis struct for the GetLine overload, which relies on the
  /// line data starting with that axis layout.
  /// </summary>
  internal static unsafe ILine GetLine(PK_LINE_sf_s* line)
  {
    return GetLine((PK_AXIS1_sf_s*)line);
  }

  [return:MarshalAs(UnmanagedType.U1)]
  internal static bool IS_CIRCULAR_ELLIPSE(IEllipse e)
  {
    // Counts the ellipse as circular when its major and minor radii differ by no more than
    // Accuracy.LengthAccuracy.
    return ((Math.Abs(e.MajorRadius - e.MinorRadius) <= Accuracy.LengthAccuracy) ? true : false);
  }

  /// <summary>
  /// Reinterprets the plane struct as an axis2 struct for the GetPlane overload, which relies on
  /// the same leading layout.
  /// </summary>
  internal static unsafe IPlane GetPlane(PK_PLANE_sf_s* plane)
  {
    return GetPlane((PK_AXIS2_sf_s*)plane);
  }

  /// <summary>
  /// Calls wcstombs_s with the destination size fixed at 2000 bytes, so _Dest must provide that
  /// much. It returns the runtime's error code, zero on success, and stores the converted count
  /// through the first argument.
  /// </summary>
  internal static unsafe int ConvertWideToMultiByte(ulong* _PtNumOfCharConverted, MultiByteBuffer* _Dest, char* _Source, ulong _MaxCount)
  {
    return wcstombs_s(_PtNumOfCharConverted, (sbyte*)_Dest, 2000ul, _Source, _MaxCount);
  }

  internal static unsafe GqHandle* PassThroughGqPointer(GqHandle* _Arg)
  {
    return _Arg;
  }

  internal static unsafe HfHandle* PassThroughHfPointer(HfHandle* _Val)
  {
    return _Val;
  }

  internal static unsafe byte* GetByteBuffer(ByteBuffer* e)
  {
    return (byte*)(*(long*)e);
  }

  /// <summary>
  /// Returns the buffer start, read from the first word, plus i bytes. For example i = 5 gives
  /// start + 5.
  /// </summary>
  internal static unsafe byte* GetByteAtOffset(ByteBuffer* e, int i)
  {
    return (byte*)(i + *(long*)e);
  }

  /// <summary>
  /// Frees the buffer address held in the first word with FreeMemory.
  /// </summary>
  internal static unsafe void ReleaseByteBuffer(ByteBuffer* e)
  {
    FreeMemory(*(long*)e);
  }

  internal static unsafe void NoOpIntTriple(intTriple* e)
  {
  }

  /// <summary>
  /// Forwards the bodies and the tolerance to BodyAssemblySplitEdgesPrep and returns its result.
  /// </summary>
  [return:MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool SplitBodyEdgesPrep(BodyCollection* bodies, double tol)
  {
    return BodyAssemblySplitEdgesPrep(bodies, tol);
  }

  [return:MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool GetEdgesAndAdjacentFacesInfo(int numFaces,
                                                           FaceInputArray* inputFaces,
                                                           IDictionary<IFace, IList<IEdge>> faceToEdges,
                                                           IDictionary<IFace, IList<IFace>> faceToAdjFaces)
  {
    // Processes each of numFaces input entries in order, filling both dictionaries through the
    // single-face overload.
    for (int faceListLoopVar = 0; faceListLoopVar < numFaces; faceListLoopVar++)
    {
      // Entries sit 4 bytes apart from the array start read from the first word, so face 3 is at
      // start + 12. The method returns true whatever the overload does.
      GetEdgesAndAdjacentFacesInfo(*(long*)inputFaces + faceListLoopVar * 4L,
                                   faceToEdges,
                                   faceToAdjFaces);
    }
    return true;
  }
}
