internal partial class Module1
{
	/// <summary>
	/// Returns a fixed ceiling on how many nodes can be requested and never reads the allocator.
	/// The 48-byte and 40-byte variants below follow the same pattern with their own constants.
	/// </summary>
	internal static unsafe ulong MaxCountOf24ByteNodes(NativeLayouts.gc* allocator)
	{
		return 768614336404564650uL;
	}

	internal static unsafe ulong MaxCountOf48ByteNodes(NativeLayouts.ge* allocator)
	{
		return 384307168202282325uL;
	}

	internal static unsafe ulong MaxCountOf40ByteNodes(NativeLayouts.gg* allocator)
	{
		return 461168601842738790uL;
	}

	/// <summary>
	/// Copies one 8-byte pointer value from source into iBuffer and does not read pA.
	/// AssignChainPointer and AssignLinkPointer do the same for their node types.
	/// </summary>
	internal static unsafe void AssignNodePointer(NativeLayouts.gc* pA, NativeLayouts.hz** iBuffer, NativeLayouts.hz** source)
	{
		*(long*) iBuffer = *(long*) source;
	}

	/// <summary>
	/// Returns its argument unchanged. The other UnwrapIter, ReturnPointerArg, ReturnPtrArg,
	/// ReturnPtrCopy, ReturnIterArg, ReturnNodeArg and ReturnValArg helpers in this class work the
	/// same way for their own pointer types.
	/// </summary>
	internal static unsafe NativeLayouts.iw* UnwrapIterBase0(NativeLayouts.iw* value)
	{
		return value;
	}

	internal static unsafe NativeLayouts.dk* UnwrapIterPtr(NativeLayouts.dk* value)
	{
		return value;
	}

	internal static unsafe void AssignChainPointer(NativeLayouts.ge* pA, NativeLayouts.ia** iBuffer, NativeLayouts.ia** source)
	{
		*(long*) iBuffer = *(long*) source;
	}

	internal static unsafe NativeLayouts.iy* UnwrapIterBase1(NativeLayouts.iy* value)
	{
		return value;
	}

	internal static unsafe NativeLayouts.dl* UnwrapIterPtr1(NativeLayouts.dl* value)
	{
		return value;
	}

	internal static unsafe void AssignLinkPointer(NativeLayouts.gg* pA, NativeLayouts.ib** iBuffer, NativeLayouts.ib** source)
	{
		*(long*) iBuffer = *(long*) source;
	}

	internal static unsafe NativeLayouts.ja* UnwrapIterBase2(NativeLayouts.ja* value)
	{
		return value;
	}

	internal static unsafe NativeLayouts.dm* UnwrapIterPtr2(NativeLayouts.dm* value)
	{
		return value;
	}

	/// <summary>
	/// Works as a swap-out: it reads the old 8-byte link from pT, overwrites pT with the value
	/// stored at pV, and returns the old link. The read has to come before the write, or the
	/// returned pointer would equal the new value and the previous node would be lost to the
	/// caller.
	/// </summary>
	internal static unsafe NativeLayouts.ib* ExchangeNodeLink(NativeLayouts.ib** pT, void** pV)
	{
		long result = *(long*) pT;
		*(long*) pT = *(long*) pV;
		return (NativeLayouts.ib*) result;
	}

	internal static unsafe NativeLayouts.ia* ExchangeChainLink(NativeLayouts.ia** pT, void** pV)
	{
		long result = *(long*) pT;
		*(long*) pT = *(long*) pV;
		return (NativeLayouts.ia*) result;
	}

	internal static unsafe NativeLayouts.hz* ExchangeHeadLink(NativeLayouts.hz** pT, void** pV)
	{
		long result = *(long*) pT;
		*(long*) pT = *(long*) pV;
		return (NativeLayouts.hz*) result;
	}

	/// <summary>
	/// The node slot holds an address, and the result is that address plus 16, so the value sits 16
	/// bytes past the start of the pointed-to node. For example, a stored address 0x2000 gives
	/// 0x2010. The slot must hold a real address, because a zero slot would give address 16.
	/// </summary>
	internal static unsafe NativeLayouts.iw* NodeValueAddress(NativeLayouts.dk* node)
	{
		return (NativeLayouts.iw*) (*(long*) node + 16L);
	}

	/// <summary>
	/// Writes zero into the node's 8-byte slot and returns the same pointer, so the call can sit
	/// inside a larger expression. ResetNodeToNull1 and ResetNodeToNull2 behave identically.
	/// </summary>
	internal static unsafe NativeLayouts.dk* ResetNodeToNull(NativeLayouts.dk* node)
	{
		*(long*) node = 0L;
		return node;
	}

	internal static unsafe NativeLayouts.iy* NodeValueAddress1(NativeLayouts.dl* node)
	{
		return (NativeLayouts.iy*) (*(long*) node + 16L);
	}

	internal static unsafe NativeLayouts.dl* ResetNodeToNull1(NativeLayouts.dl* node)
	{
		*(long*) node = 0L;
		return node;
	}

	internal static unsafe NativeLayouts.ja* NodeValueAddress2(NativeLayouts.dm* node)
	{
		return (NativeLayouts.ja*) (*(long*) node + 16L);
	}

	internal static unsafe NativeLayouts.dm* ResetNodeToNull2(NativeLayouts.dm* node)
	{
		*(long*) node = 0L;
		return node;
	}

	/// <summary>
	/// Compares the two ints by value and never reads comparer. It returns true only when they
	/// differ, so it is the exact complement of KeysEqual further down.
	/// </summary>
	internal unsafe static bool KeysDiffer(NativeLayouts.js* comparer, int* left, int* right)
	{
		return (0 == ((*left == *right) ? 1 : 0)) ? true : false;
	}

	/// <summary>
	/// Always returns the first allocator and ignores other, so the result points to the caller's
	/// own allocator, not to one taken from the other container.
	/// </summary>
	internal static unsafe NativeLayouts.jj* SelectAllocatorCopy(NativeLayouts.jj* allocator, NativeLayouts.jj* other)
	{
		return allocator;
	}

	/// <summary>
	/// Reads the bucket's first 8 bytes as an address. Zero means nothing is held, so ueq is
	/// skipped, and any nonzero value is passed to ueq. The bucket's own field is not reset here.
	/// </summary>
	internal static unsafe void FreeBucketIfSet(NativeLayouts.ju* bucket)
	{
		ulong num = *(ulong*) bucket;
		if (num != 0)
		{
			ueq(num);
		}
	}

	/// <summary>
	/// Reads the base address from the vector's first field and adds position times 8. For example,
	/// base 0x1000 and position 3 give 0x1018. Nothing checks the range, so callers must keep
	/// position below the element count. ElementAtIndex2 and ElementAtIndex3 use the same
	/// arithmetic.
	/// </summary>
	internal static unsafe NativeLayouts.dk* ElementAtIndex(NativeLayouts.eu* vector, ulong position)
	{
		return (NativeLayouts.dk*) ((long)(position * 8uL) + *(long*) vector);
	}

	/// <summary>
	/// Stores a null pointer in the iterator and returns it for chaining. The 2 and 3 variants do
	/// the same.
	/// </summary>
	internal static unsafe NativeLayouts.dg* ClearIteratorPtr(NativeLayouts.dg* iterator)
	{
		*(long*) iterator = 0L;
		return iterator;
	}

	/// <summary>
	/// Copies the first 8 bytes of source into the iterator, so both end up referring to the same
	/// position. CopyIteratorValue takes the same two arguments in the opposite order.
	/// </summary>
	internal static unsafe NativeLayouts.dg* CopyIteratorPointer(NativeLayouts.dg* iterator, NativeLayouts.dr* source)
	{
		*(long*) iterator = *(long*) source;
		return iterator;
	}

	/// <summary>
	/// Reinterprets the first 4 bytes at the given address as a float. ReadSingleAt2 and
	/// ReadSingleAt3 do the same, and the SingleAddressOf helpers return that same address typed as
	/// float*.
	/// </summary>
	internal static unsafe float ReadSingleAt(NativeLayouts.en* value)
	{
		return *(float*) value;
	}

	internal static unsafe NativeLayouts.dl* ElementAtIndex2(NativeLayouts.ew* vector, ulong position)
	{
		return (NativeLayouts.dl*) ((long)(position * 8uL) + *(long*) vector);
	}

	internal static unsafe NativeLayouts.dh* ClearIteratorPtr2(NativeLayouts.dh* iterator)
	{
		*(long*) iterator = 0L;
		return iterator;
	}

	internal static unsafe NativeLayouts.dh* CopyIteratorPointer2(NativeLayouts.dh* iterator, NativeLayouts.ds* source)
	{
		*(long*) iterator = *(long*) source;
		return iterator;
	}

	internal static unsafe float ReadSingleAt2(NativeLayouts.em* value)
	{
		return *(float*) value;
	}

	internal static unsafe NativeLayouts.dm* ElementAtIndex3(NativeLayouts.ey* vector, ulong position)
	{
		return (NativeLayouts.dm*) ((long)(position * 8uL) + *(long*) vector);
	}

	internal static unsafe NativeLayouts.di* ClearIteratorPtr3(NativeLayouts.di* iterator)
	{
		*(long*) iterator = 0L;
		return iterator;
	}

	internal static unsafe NativeLayouts.di* CopyIteratorPointer3(NativeLayouts.di* iterator, NativeLayouts.dt* source)
	{
		*(long*) iterator = *(long*) source;
		return iterator;
	}

	internal static unsafe float ReadSingleAt3(NativeLayouts.el* value)
	{
		return *(float*) value;
	}

	/// <summary>
	/// Only the pointer type changes here: the address stays the same, so both types read the same
	/// leading bytes. The other CastTo and AsPointer helpers in this class are plain
	/// reinterpretations of the same kind.
	/// </summary>
	internal static unsafe NativeLayouts.jv* CastToVectorBase(NativeLayouts.js* value)
	{
		return (NativeLayouts.jv*) value;
	}

	internal static unsafe NativeLayouts.jk** AsPointerToLinkRef(NativeLayouts.jh* value)
	{
		return (NativeLayouts.jk**) value;
	}

	internal static unsafe NativeLayouts.jk** AsPointerToLinkRef2(NativeLayouts.jh* value)
	{
		return (NativeLayouts.jk**) value;
	}

	internal static unsafe NativeLayouts.jj* CastToNodeBase(NativeLayouts.jh* value)
	{
		return (NativeLayouts.jj*) value;
	}

	/// <summary>
	/// Returns true when the two ints are equal and never reads comparer. It is the inverse of
	/// KeysDiffer.
	/// </summary>
	internal unsafe static bool KeysEqual(NativeLayouts.jv* comparer, int* left, int* right)
	{
		return (1 == ((*left == *right) ? 1 : 0)) ? true : false;
	}

	internal static unsafe NativeLayouts.jj* CastToNodeBase2(NativeLayouts.jl* value)
	{
		return (NativeLayouts.jj*) value;
	}

	internal static unsafe NativeLayouts.dg* CopyIteratorValue(NativeLayouts.dr* source, NativeLayouts.dg* target)
	{
		*(long*) target = *(long*) source;
		return target;
	}

	/// <summary>
	/// Stores the address of where in the iterator and returns the iterator. The container argument
	/// is not read.
	/// </summary>
	internal static unsafe NativeLayouts.dn* SetIteratorTarget(NativeLayouts.ev* container, NativeLayouts.dn* iterator, NativeLayouts.hz* where)
	{
		*(long*) iterator = (long) where;
		return iterator;
	}

	internal static unsafe float* SingleAddressOf(NativeLayouts.en* value)
	{
		return (float*) value;
	}

	internal static unsafe NativeLayouts.dh* CopyIteratorValue2(NativeLayouts.ds* source, NativeLayouts.dh* target)
	{
		*(long*) target = *(long*) source;
		return target;
	}

	internal static unsafe NativeLayouts.dp* SetIteratorTarget2(NativeLayouts.ex* container, NativeLayouts.dp* iterator, NativeLayouts.ia* where)
	{
		*(long*) iterator = (long) where;
		return iterator;
	}

	internal static unsafe float* SingleAddressOf2(NativeLayouts.em* value)
	{
		return (float*) value;
	}

	internal static unsafe NativeLayouts.di* CopyIteratorValue3(NativeLayouts.dt* source, NativeLayouts.di* target)
	{
		*(long*) target = *(long*) source;
		return target;
	}

	internal static unsafe NativeLayouts.dq* SetIteratorTarget3(NativeLayouts.ez* container, NativeLayouts.dq* iterator, NativeLayouts.ib* where)
	{
		*(long*) iterator = (long) where;
		return iterator;
	}

	internal static unsafe NativeLayouts.jx* CastToVectorNode(NativeLayouts.jw* value)
	{
		return (NativeLayouts.jx*) value;
	}

	internal static unsafe NativeLayouts.jv* CastToVectorNode2(NativeLayouts.jx* value)
	{
		return (NativeLayouts.jv*) value;
	}

	internal static unsafe float* SingleAddressOf3(NativeLayouts.el* value)
	{
		return (float*) value;
	}

	internal static unsafe NativeLayouts.gk* CastToRecordBase(NativeLayouts.js* value)
	{
		return (NativeLayouts.gk*) value;
	}

	internal static unsafe NativeLayouts.ji* CastToIndexBase(NativeLayouts.jh* value)
	{
		return (NativeLayouts.ji*) value;
	}

	/// <summary>
	/// The byte size is uCount times 8, and no element data is touched.
	/// </summary>
	internal static unsafe NativeLayouts.jk* AllocateNodeBlock(NativeLayouts.jj* pA, ulong uCount)
	{
		ulong num = uCount * 8uL;
		void* pointer;
		// Above 2305843009213693951 the product uCount*8 would wrap around ulong and produce a
		// small size. The size is instead pinned to ulong.MaxValue, so an oversized request asks
		// for too much memory rather than too little.
		if (2305843009213693951uL < uCount)
		{
			num = ulong.MaxValue;
		}
		// Requests of 4096 bytes or more go to urv, smaller nonzero ones to @new, and a zero count
		// returns null without allocating. For example, uCount 600 means 4800 bytes and goes to
		// urv, while uCount 10 means 80 bytes and goes to @new.
		if (num >= 4096uL)
		{
			pointer = urv(num);
		}
		else if (num != 0)
		{
			pointer = @new(num);
		}
		else
		{
			pointer = null;
		}
		return (NativeLayouts.jk*) pointer;
	}

	internal static unsafe NativeLayouts.ji* CastToIndexBase2(NativeLayouts.jl* value)
	{
		return (NativeLayouts.ji*) value;
	}

	/// <summary>
	/// Has an empty body, so releasing an entry has no effect. ReleaseNodeEntry2 and
	/// ReleaseNodeEntry3 are empty as well.
	/// </summary>
	internal static unsafe void ReleaseNodeEntry(NativeLayouts.ev* pA, NativeLayouts.hz* entry)
	{
	}

	internal static unsafe void ReleaseNodeEntry2(NativeLayouts.ex* pA, NativeLayouts.ia* entry)
	{
	}

	internal static unsafe void ReleaseNodeEntry3(NativeLayouts.ez* pA, NativeLayouts.ib* entry)
	{
	}

	internal static unsafe NativeLayouts.gk* CastToRecordBase2(NativeLayouts.jw* value)
	{
		return (NativeLayouts.gk*) value;
	}

	internal static unsafe float* SingleAddressOf4(NativeLayouts.js* value)
	{
		return (float*) value;
	}

	internal static unsafe void CopyRangeDefault(NativeLayouts.eu* pA, NativeLayouts.dk* iBegin, NativeLayouts.dk* iEnd, NativeLayouts.dk* iInput)
	{
		// Forwards to uou with pA reinterpreted as that helper's allocator type. The argument
		// order changes: the three iterators come first and the allocator last.
		uou(iBegin, iEnd, iInput, (NativeLayouts.gu*) pA);
	}

	internal static unsafe void CopyRangeDefault2(NativeLayouts.ew* pA, NativeLayouts.dl* iBegin, NativeLayouts.dl* iEnd, NativeLayouts.dl* iInput)
	{
		uow(iBegin, iEnd, iInput, (NativeLayouts.gx*) pA);
	}

	internal static unsafe void CopyRangeDefault3(NativeLayouts.ey* pA, NativeLayouts.dm* iBegin, NativeLayouts.dm* iEnd, NativeLayouts.dm* iInput)
	{
		uoy(iBegin, iEnd, iInput, (NativeLayouts.ha*) pA);
	}

	internal static unsafe float* SingleAddressOf5(NativeLayouts.jx* value)
	{
		return (float*) value;
	}

	/// <summary>
	/// Never reads tag, so the result is identical to CopyRangeDefault for the same arguments. The
	/// 2 and 3 variants match their default counterparts the same way.
	/// </summary>
	internal static unsafe void CopyRangeAlloc(NativeLayouts.eu* pA, NativeLayouts.dk* iBegin, NativeLayouts.dk* iEnd, NativeLayouts.dk* iInput, NativeLayouts.AllocTag tag)
	{
		uou(iBegin, iEnd, iInput, (NativeLayouts.gu*) pA);
	}

	internal static unsafe void CopyRangeAlloc2(NativeLayouts.ew* pA, NativeLayouts.dl* iBegin, NativeLayouts.dl* iEnd, NativeLayouts.dl* iInput, NativeLayouts.AllocTag tag)
	{
		uow(iBegin, iEnd, iInput, (NativeLayouts.gx*) pA);
	}

	internal static unsafe void CopyRangeAlloc3(NativeLayouts.ey* pA, NativeLayouts.dm* iBegin, NativeLayouts.dm* iEnd, NativeLayouts.dm* iInput, NativeLayouts.AllocTag tag)
	{
		uoy(iBegin, iEnd, iInput, (NativeLayouts.ha*) pA);
	}

	internal static unsafe NativeLayouts.dk* ReturnPointerArg(NativeLayouts.dk* value)
	{
		return value;
	}

	internal static unsafe NativeLayouts.dl* ReturnPointerArg2(NativeLayouts.dl* value)
	{
		return value;
	}

	internal static unsafe NativeLayouts.dm* ReturnPointerArg3(NativeLayouts.dm* value)
	{
		return value;
	}

	internal static unsafe NativeLayouts.hz** ReturnPointerRef(NativeLayouts.hz** value)
	{
		return value;
	}

	internal static unsafe int* IntAddressOfIter(NativeLayouts.iw* value)
	{
		return (int*) value;
	}

	internal static unsafe NativeLayouts.iw* ReturnIterArg(NativeLayouts.iw* value)
	{
		return value;
	}

	internal static unsafe NativeLayouts.dn* CopyRangeWithPlist(NativeLayouts.en* source, NativeLayouts.dn* rReturn, NativeLayouts.dn plist)
	{
		// plist arrives by value and is converted to the dr layout before upb is called. rReturn
		// is returned unchanged, so the caller can use the call's result directly as the output
		// iterator.
		NativeLayouts.dr dr = plist;
		upb(source, rReturn, dr);
		return rReturn;
	}

	internal static unsafe NativeLayouts.ia** ReturnPointerRef2(NativeLayouts.ia** value)
	{
		return value;
	}

	internal static unsafe int* IntAddressOfIter2(NativeLayouts.iy* value)
	{
		return (int*) value;
	}

	internal static unsafe NativeLayouts.iy* ReturnIterArg2(NativeLayouts.iy* value)
	{
		return value;
	}

	internal static unsafe NativeLayouts.dp* CopyRangeWithPlist2(NativeLayouts.em* source, NativeLayouts.dp* rReturn, NativeLayouts.dp plist)
	{
		NativeLayouts.ds ds = plist;
		upc(source, rReturn, ds);
		return rReturn;
	}

	internal static unsafe NativeLayouts.ib** ReturnPointerRef3(NativeLayouts.ib** value)
	{
		return value;
	}

	internal static unsafe int* IntAddressOfIter3(NativeLayouts.ja* value)
	{
		return (int*) value;
	}

	internal static unsafe NativeLayouts.ja* ReturnIterArg3(NativeLayouts.ja* value)
	{
		return value;
	}

	internal static unsafe NativeLayouts.dq* CopyRangeWithPlist3(NativeLayouts.el* source, NativeLayouts.dq* rReturn, NativeLayouts.dq plist)
	{
		NativeLayouts.dt dt = plist;
		upd(source, rReturn, dt);
		return rReturn;
	}

	internal static unsafe NativeLayouts.dk* ReturnPtrArg4(NativeLayouts.dk* value)
	{
		return value;
	}

	internal static unsafe NativeLayouts.dl* ReturnPtrArg5(NativeLayouts.dl* value)
	{
		return value;
	}

	internal static unsafe NativeLayouts.dm* ReturnPtrArg6(NativeLayouts.dm* value)
	{
		return value;
	}

	internal static unsafe NativeLayouts.jk* CopyRangeToBuffer(NativeLayouts.jh* pA, NativeLayouts.jk* iBegin, NativeLayouts.jk* iEnd, NativeLayouts.jk* iInput)
	{
		// Returns whatever ups produces, with pA reinterpreted as the node allocator type expected
		// by that helper.
		return ups(iBegin, iEnd, iInput, (NativeLayouts.jj*) pA);
	}

	internal static unsafe NativeLayouts.gv* ReturnValArg(NativeLayouts.gv* value)
	{
		return value;
	}

	internal static unsafe NativeLayouts.gy* ReturnValArg2(NativeLayouts.gy* value)
	{
		return value;
	}

	internal static unsafe NativeLayouts.hb* ReturnValArg3(NativeLayouts.hb* value)
	{
		return value;
	}

	internal unsafe static long PointerSpanCount(NativeLayouts.dk** pFirst, NativeLayouts.dk** pLast)
	{
		// Subtracts the two stored addresses and shifts right by 3, giving the number of 8-byte
		// entries between them. Subtraction binds tighter than the shift, so the byte difference
		// is computed first. For example, 0x1000 and 0x1028 differ by 40 bytes, giving 5. If last
		// is below first, the result is negative.
		return *(long*) pLast - (*(long*) pFirst) >> 3;
	}

	internal unsafe static long PointerSpanCount2(NativeLayouts.dl** pFirst, NativeLayouts.dl** pLast)
	{
		return *(long*) pLast - (*(long*) pFirst) >> 3;
	}

	internal unsafe static long PointerSpanCount3(NativeLayouts.dm** pFirst, NativeLayouts.dm** pLast)
	{
		return *(long*) pLast - (*(long*) pFirst) >> 3;
	}

	/// <summary>
	/// Copies the 8-byte value of source into rReturn and returns rReturn. The 2 and 3 variants do
	/// the same for their node types.
	/// </summary>
	internal static unsafe NativeLayouts.dk* CopyNodeToPointer(NativeLayouts.dn* source, NativeLayouts.dk* rReturn)
	{
		*(long*) rReturn = *(long*) source;
		return rReturn;
	}

	internal static unsafe NativeLayouts.dl* CopyNodeToPointer2(NativeLayouts.dp* source, NativeLayouts.dl* rReturn)
	{
		*(long*) rReturn = *(long*) source;
		return rReturn;
	}

	internal static unsafe NativeLayouts.dm* CopyNodeToPointer3(NativeLayouts.dq* source, NativeLayouts.dm* rReturn)
	{
		*(long*) rReturn = *(long*) source;
		return rReturn;
	}

	internal static unsafe NativeLayouts.dn* ReturnNodeArg(NativeLayouts.dn* value)
	{
		return value;
	}

	internal static unsafe bool* ReturnBoolArg(bool* value)
	{
		return value;
	}

	internal static unsafe NativeLayouts.dp* ReturnNodeArg2(NativeLayouts.dp* value)
	{
		return value;
	}

	internal static unsafe NativeLayouts.dq* ReturnNodeArg3(NativeLayouts.dq* value)
	{
		return value;
	}

	internal static unsafe NativeLayouts.jj* ReturnNodeArg4(NativeLayouts.jj* value)
	{
		return value;
	}

	internal unsafe static long PointerSpanCount4(NativeLayouts.jk** pFirst, NativeLayouts.jk** pLast)
	{
		return *(long*) pLast - (*(long*) pFirst) >> 3;
	}

	internal static unsafe NativeLayouts.iw* ReturnIterArg4(NativeLayouts.iw* value)
	{
		return value;
	}

	internal static unsafe NativeLayouts.iy* ReturnIterArg5(NativeLayouts.iy* value)
	{
		return value;
	}

	internal static unsafe NativeLayouts.ja* ReturnIterArg6(NativeLayouts.ja* value)
	{
		return value;
	}

	internal static unsafe NativeLayouts.dk* ReturnPtrCopy(NativeLayouts.dk* value)
	{
		return value;
	}

	internal static unsafe NativeLayouts.dk* AdvancePointerByOffset(NativeLayouts.dk* source, long offset)
	{
		return source;
	}

	/// <summary>
	/// Stores the iterator's address itself, not its contents, into the slot pointed to by pOut.
	/// </summary>
	internal static unsafe void AssignIteratorPointer(NativeLayouts.dk** pOut, NativeLayouts.dk* iUIt)
	{
		*(long*) pOut = (long) iUIt;
	}

	internal static unsafe NativeLayouts.dl* ReturnPtrCopy2(NativeLayouts.dl* value)
	{
		return value;
	}

	internal static unsafe NativeLayouts.dl* AdvancePointerByOffset2(NativeLayouts.dl* source, long offset)
	{
		return source;
	}

	internal static unsafe void AssignIteratorPointer2(NativeLayouts.dl** pOut, NativeLayouts.dl* iUIt)
	{
		*(long*) pOut = (long) iUIt;
	}

	internal static unsafe NativeLayouts.dm* ReturnPtrCopy3(NativeLayouts.dm* value)
	{
		return value;
	}

	internal static unsafe NativeLayouts.dm* AdvancePointerByOffset3(NativeLayouts.dm* source, long offset)
	{
		return source;
	}

	internal static unsafe void AssignIteratorPointer3(NativeLayouts.dm** pOut, NativeLayouts.dm* iUIt)
	{
		*(long*) pOut = (long) iUIt;
	}

	/// <summary>
	/// Has an empty body. Every NoOp method in this class likewise does nothing, so calling one
	/// only satisfies the call site.
	/// </summary>
	internal static unsafe void NoOpKbHandler(NativeLayouts.kb* pA)
	{
	}

	internal static unsafe NativeLayouts.jk* ReturnPtrCopy4(NativeLayouts.jk* value)
	{
		return value;
	}

	internal static unsafe NativeLayouts.jk* AdvancePointerByOffset4(NativeLayouts.jk* source, long offset)
	{
		return source;
	}

	internal static unsafe void AssignIteratorPointer4(NativeLayouts.jk** pOut, NativeLayouts.jk* iUIt)
	{
		*(long*) pOut = (long) iUIt;
	}

	internal static unsafe NativeLayouts.dk* ReturnPtrArg7(NativeLayouts.dk* value)
	{
		return value;
	}

	internal static unsafe NativeLayouts.dl* ReturnPtrArg8(NativeLayouts.dl* value)
	{
		return value;
	}

	internal static unsafe NativeLayouts.dm* ReturnPtrArg9(NativeLayouts.dm* value)
	{
		return value;
	}

	internal static unsafe NativeLayouts.jk* ReturnPtrCopy5(NativeLayouts.jk* value)
	{
		return value;
	}

	internal static unsafe NativeLayouts.jk* ReturnPtrArg10(NativeLayouts.jk* value)
	{
		return value;
	}

	/// <summary>
	/// Always returns null and never reads the iterator. NoOpIteratorBase below also ignores both
	/// arguments.
	/// </summary>
	internal static unsafe NativeLayouts._Container_base0* NullContainerBase(NativeLayouts._Iterator_base0* iterator)
	{
		return null;
	}

	internal static unsafe void NoOpIteratorBase(NativeLayouts._Iterator_base0* pFrom, void* container)
	{
	}

	/// <summary>
	/// Gives the byte size for count items of 4 bytes each. For example, count 10 gives 40.
	/// </summary>
	internal static ulong MaxCountOf4ByteItems(ulong count)
	{
		ulong num = count * 4uL;
		ulong result;
		// Counts above 4611686018427387903 would make count*4 wrap, so those return ulong.MaxValue
		// instead. num is computed before the check but is only returned when it cannot have
		// wrapped.
		if (4611686018427387903uL >= count)
		{
			result = num;
		}
		else
		{
			result = ulong.MaxValue;
		}
		return result;
	}

	internal static unsafe void ReleaseParasolidLock(LockParasolid* pA)
	{
		// Leaves the shared static lock. Each call must follow a matching AcquireParasolidLock, or
		// the enter and exit counts fall out of step.
		ParasolidLock.Exit();
	}

	/// <summary>
	/// Enters the lock first and then returns pA unchanged, so the caller can hold pA as the guard
	/// whose release call exits the lock. pA itself is never read.
	/// </summary>
	internal static unsafe LockParasolid* AcquireParasolidLock(LockParasolid* pA)
	{
		ParasolidLock.Enter();
		return pA;
	}

	internal static unsafe NativeLayouts._Fake_proxy_ptr_impl* ReturnProxyPtr(NativeLayouts._Fake_proxy_ptr_impl* pA, NativeLayouts._Fake_allocator* allocator, NativeLayouts._Container_base0* container)
	{
		return pA;
	}

	internal static unsafe ulong MaxSizeUnsigned(NativeLayouts.GqHandle* handle)
	{
		// Reports ulong.MaxValue as the size limit whatever the handle. MaxSizeAlloc below reports
		// long.MaxValue instead.
		return ulong.MaxValue;
	}

	internal static unsafe NativeLayouts.GqHandle* CastToAllocBase(NativeLayouts.mq* value)
	{
		return (NativeLayouts.GqHandle*) value;
	}

	internal static unsafe NativeLayouts.GqHandle* CastToAllocBase2(NativeLayouts.dv* value)
	{
		return (NativeLayouts.GqHandle*) value;
	}

	internal unsafe static ulong* MaxPointerOfUlongs(ulong* iLeft, ulong* iRight)
	{
		return (*iRight >= *iLeft) ? iLeft : iRight;
	}

	internal static long MaxLongValue()
	{
		return long.MaxValue;
	}

	internal static unsafe ulong MaxSizeAlloc(NativeLayouts.dv* allocator)
	{
		return 9223372036854775807uL;
	}

	internal unsafe static ulong* MinPointerOfUlongs(ulong* iLeft, ulong* iRight)
	{
		return (*(ulong*) iLeft >= *(ulong*) iRight) ? iLeft : iRight;
	}

	internal static unsafe void* AllocateRawBytes(ulong bytes)
	{
		return @new(bytes);
	}

	internal static unsafe void* AllocateBytesChecked(ulong bytes)
	{
		if (bytes >= 4096uL)
		{
			return urv(bytes);
		}
		if (bytes != 0)
		{
			return @new(bytes);
		}
		return null;
	}

	internal static ulong ReturnCountArg(ulong count)
	{
		return count;
	}

	internal static unsafe sbyte* AllocateCharBuffer(NativeLayouts.GqHandle* pA, ulong uCount)
	{
		void* pointer;
		if (uCount >= 4096)
		{
			pointer = urv(uCount);
		}
		else if (uCount != 0)
		{
			pointer = @new(uCount);
		}
		else
		{
			pointer = null;
		}
		return (sbyte*) pointer;
	}

	/// <summary>
	/// Returns where unchanged and ignores size. No memory is obtained here, so the caller must
	/// already own the storage at where.
	/// </summary>
	internal static unsafe void* PlacementNew(ulong size, void* where)
	{
		return where;
	}

	internal static unsafe sbyte** ReturnSbytePtrArg(sbyte** value)
	{
		return value;
	}

	internal static unsafe void AssignSbytePointer(NativeLayouts.GqHandle* pA, sbyte** iBuffer, sbyte** source)
	{
		*(long*) iBuffer = *(long*) source;
	}

	internal static unsafe void NoOpProxyDestroy(NativeLayouts._Fake_proxy_ptr_impl* pA)
	{
	}

	internal static unsafe sbyte* ReturnSbytePtrArg2(sbyte* value)
	{
		return value;
	}

	internal static unsafe NativeLayouts.HfHandle* CastToHolderBase(NativeLayouts.mq* value)
	{
		return (NativeLayouts.HfHandle*) value;
	}

	internal static unsafe NativeLayouts.HfHandle* CastToHolderBase2(NativeLayouts.dv* value)
	{
		return (NativeLayouts.HfHandle*) value;
	}

	internal static unsafe NativeLayouts.GqHandle* ReturnGqArg(NativeLayouts.GqHandle* value)
	{
		return value;
	}

	internal static unsafe NativeLayouts.HfHandle._Bxty* ReturnBxtyArg(NativeLayouts.HfHandle._Bxty* value)
	{
		return value;
	}

	internal static unsafe void NoOpContainerDestroy(NativeLayouts._Container_base0* pA, NativeLayouts._Fake_allocator* allocator)
	{
	}

	internal static unsafe void NoOpBxtyDestroy(NativeLayouts.HfHandle._Bxty* pA)
	{
	}

	internal static unsafe void NoOpHolderDestroy(NativeLayouts.HfHandle* pA)
	{
	}

	internal static unsafe void NoOpAllocDestroy(NativeLayouts.mq* pA)
	{
	}

	internal static unsafe void NoOpContainerBase(NativeLayouts._Container_base0* pA)
	{
	}

	internal static unsafe void NoOpAllocDestroy2(NativeLayouts.dv* pA)
	{
	}

	internal static unsafe NativeLayouts.HfHandle* CastToHolderBase3(NativeLayouts.mq* value)
	{
		return (NativeLayouts.HfHandle*) value;
	}

	internal static unsafe NativeLayouts.HfHandle* CastToHolderBase4(NativeLayouts.dv* value)
	{
		return (NativeLayouts.HfHandle*) value;
	}

	internal static unsafe NativeLayouts.GqHandle* CastToAllocBase3(NativeLayouts.mq* value)
	{
		return (NativeLayouts.GqHandle*) value;
	}

	internal static unsafe NativeLayouts.GqHandle* CastToAllocBase4(NativeLayouts.dv* value)
	{
		return (NativeLayouts.GqHandle*) value;
	}

	internal static unsafe void NoOpSbyteRelease(NativeLayouts.GqHandle* pA, sbyte** iBuffer)
	{
	}

	internal static unsafe sbyte** ReturnSbyteArg(sbyte** value)
	{
		return value;
	}

	/// <summary>
	/// The destination comes first: one byte is copied from iFirst2 into iFirst1.
	/// </summary>
	internal static unsafe void CopySbyteValue(sbyte* iFirst1, sbyte* iFirst2)
	{
		*iFirst1 = *iFirst2;
	}

	/// <summary>
	/// Walks the blend details and dispatches each one to a helper for its kind. It adds up the
	/// count each helper writes into num2 and returns true only if the total is above zero, meaning
	/// at least one helper reported work.
	/// </summary>
	internal unsafe static bool ApplyBlendDetails(int* iBody, System.Collections.Generic.ICollection<OblaLio.Modeler.IBlendDetails> iInputDetails, bool* iAsChamfer, bool* iResetConstantBlendOpt, NativeLayouts.BodyCollection* oChamferStopBodies, System.Collections.Generic.List<ChamferLimitData> oLimitData)
	{
		int num = 0;
		using (System.Collections.Generic.IEnumerator<OblaLio.Modeler.IBlendDetails> enumerator = iInputDetails.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				OblaLio.Modeler.IBlendDetails current = enumerator.Current;
				// A constant blend whose radius is zero within length accuracy is skipped before
				// any edge check, so it adds nothing to the total.
				if (current.IsConstant && OblaLio.Geometry.Accuracy.LengthIsZero(current.Radius))
				{
					continue;
				}
				// Details with no edges are skipped. An all-empty input therefore leaves num at 0,
				// and the method returns false.
				if (current.Edges.Count != 0)
				{
					// num2 starts at 0 for each detail, so a helper that writes nothing adds
					// nothing.
					int num2 = 0;
					// Constant blends go to utl when iAsChamfer is set, and that path also
					// receives the body, the stop-body collection and the limit list. Otherwise
					// they go to utm with the reset option. Variable blends go to utk.
					if (current.IsConstant)
					{
						if (*iAsChamfer)
						{
							utl(iBody, current, ref num2, oChamferStopBodies, oLimitData);
						}
						else
						{
							utm(current, iResetConstantBlendOpt, ref num2);
						}
					}
					else
					{
						utk(current, ref num2);
					}
					num += num2;
				}
			}
		}
		if (num <= 0)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Builds a message for a blend fault code and writes it to the debug output. Nothing is
	/// returned and no exception is raised.
	/// </summary>
	internal static unsafe void ReportBlendFault(int* iFault)
	{
		string text = "Blend Fault: ";
		// The outer switch handles codes 18391 to 18399 and 25420 to 25422. Every other code falls
		// to the inner switch, which handles 16051 to 16074, with 18390 checked in its default
		// branch.
		switch (*iFault)
		{
		default:
			switch (*iFault)
			{
			default:
				// A code matched by neither switch replaces the whole text, so for those codes the
				// "Blend Fault: " prefix does not appear in the output.
				if (*iFault != 18390)
				{
					text = "todo: add fault description";
					break;
				}
				text += "PK_blend_fault_no_blend_c. Edge: has no blend.";
				break;
			case 16051:
				text += "PK_blend_fault_singularity_c Vertex: Blend ends on surface singularity.";
				break;
			case 16052:
				text += "PK_blend_fault_obsolete_c. Unsupported V1 or V2 blend.";
				break;
			case 16053:
				text += "PK_blend_fault_vertex_c. Vertex: Configuration of edges at vertex is too complicated.";
				break;
			case 16054:
				text += "PK_blend_fault_sheet_c. Edge is laminar.";
				break;
			case 16055:
				text += "PK_blend_fault_general_c. Vertex: Edge has non-manifold vertex.";
				break;
			case 16056:
				text += "PK_blend_fault_2_edge_c. Vertex: Blend ends on illegal 2 edge vertex.";
				break;
			case 16057:
				text += "PK_blend_fault_chamfer_c. Edge: Geometry unsuited to asymmetric chamfer ranges.";
				break;
			case 16058:
				text += "PK_blend_fault_bsurf_c. Face: Blend requires invalid extension of B-surface.";
				break;
			case 16059:
				text += "PK_blend_fault_range_c. Edge: Range inconsistent with adjacent blended edge.";
				break;
			case 16060:
				text += "PK_blend_fault_type_c. Edge: Blend type inconsistent with adjacent blended edge,\nor attempted to fix a G2 edge blend at the same time as a non-G2 edge blend,\nor attempted to fix a blend set by PK_EDGE_set_blend_chain at the same time as blend set by PK_EDGE_set_blend_variable";
				break;
			case 16061:
				text += "PK_blend_fault_edge_c. Edge: Adjoining edge not blended.";
				break;
			case 16062:
				text += "PK_blend_fault_loop_c. Blend completely overlaps edge loop.";
				break;
			case 16063:
				text += "PK_blend_fault_overlap_c. Overlapping blends";
				break;
			case 16064:
				text += "PK_blend_fault_overlap_edge_c. Edge: Unblended edge overlapped by blend";
				break;
			case 16065:
				text += "PK_blend_fault_unknown_c. No blend, unknown cause";
				break;
			case 16066:
				text += "PK_blend_fault_bad_end_c. Vertex: undetermined problem at end of blend";
				break;
			case 16067:
				text += "PK_blend_fault_face_c. Face: Range of blend on face too large";
				break;
			case 16068:
				text += "PK_blend_fault_overlap_end_c. Vertex: Illegal overlap on end boundary";
				break;
			case 16069:
				text += "PK_blend_fault_end_c. Vertex: Blend has illegal end boundary";
				break;
			case 16070:
				text += "PK_blend_fault_chamfer_intsec_c. Vertex: Can't intersect chamfers at vertex";
				break;
			case 16071:
				text += "PK_blend_fault_edge_intsec_c. Edge: End boundary intersects unblended edge";
				break;
			case 16072:
				text += "PK_blend_fault_other_edge_c. Edge: Illegal blend on other edge prevented full check";
				break;
			case 16073:
				text += "PK_blend_fault_tangent_c. Blend on tangent edge.";
				break;
			case 16074:
				text += "PK_blend_fault_cliffedge_c. Cliff edge blend range inconsistent with cliff edge";
				break;
			}
			break;
		case 18391:
			text += "PK_blend_fault_no_fault_c. Blend is OK";
			break;
		case 18392:
			text += "PK_blend_fault_self_int_c. Face: The blend has produced has a self-intersecting surface.";
			break;
		case 18393:
			text += "PK_blend_fault_face_face_c. Face: The blend has produced a face-face inconsistency";
			break;
		case 18394:
			text += "PK_blend_fault_conic_c. Edge: Geometry unsuited to asymmetric conic ranges.";
			break;
		case 18395:
			text += "PK_blend_fault_repaired_c. Group: The blend succeeded. Some of the blend surfaces have been repaired because they would otherwise have been self-intersecting. 'fault_topol' will contain the group of faces that have been repaired.The group will also contain any faces created by requesting that Parasolid patch a limit.It is your application's responsibility to delete this group after use. This value will only ever be returned if PK_BODY_fix_blends was called with";
			break;
		case 18396:
			text += "PK_blend_fault_bad_cap_c. Plane. A capping plane could not be used.\nBody: A capping sheet body could not be used.\nFace: An inappropriate limit face has been supplied.\nFin: An inappropriate limit fin has been supplied.";
			break;
		case 18397:
			text += "PK_blend_fault_rho_too_large_c. Face: A large rho value has resulted in the blend cross section curvature being too flat compared to the underlying surface(s).";
			break;
		case 18398:
			text += "PK_blend_fault_g2_with_cliff_c. No blend";
			break;
		case 18399:
			text += "PK_blend_fault_g2_vx_blend_c. Attempted to fix curvature-continuous blend with vertex blending enabled";
			break;
		case 25420:
			text += "PK_blend_fault_g2_collar_setb_c. The setback vertex patch configuration will include collar faces on every blended edge at the vertex. This can only be used for non-G2 edge blends";
			break;
		case 25421:
			text += "PK_blend_fault_face_not_g1_c. Face: an underlying surface is not smooth";
			break;
		case 25422:
			text += "PK_blend_fault_apex_range_c. A large range value has resulted in an apex-range/angle blend becoming ill-defined";
			break;
		}
		OblaLio.Debug.WriteLine(text);
	}

	internal static unsafe void CleanupBlendBody(NativeBlock32* pA)
	{
		// Passes pA straight to uwo.
		uwo(pA);
	}

	internal static unsafe PK_TOPOL_array_s** AsTopolArrayRef(TopolArrayHolder* holder)
	{
		// The holder's first field is reinterpreted as a pointer to the array pointer.
		// AsFaceArrayRef does the same for face arrays.
		return (PK_TOPOL_array_s**) holder;
	}

	internal static unsafe PK_FACE_array_s** AsFaceArrayRef(FaceArrayHolder* holder)
	{
		return (PK_FACE_array_s**) holder;
	}

	internal static unsafe NativeLayouts.BodyCollection* ElementAtPos24(NativeLayouts.RecordContainer* container, ulong position)
	{
		// The stride is 24 bytes per entry from the container's stored base. For example, position
		// 2 gives base+48, and the position must stay within the stored count.
		return (NativeLayouts.BodyCollection*) ((long)(position * 24uL) + *(long*) container);
	}

	internal static unsafe void SetPos24Element(NativeLayouts.RecordContainer* container, NativeLayouts.BodyCollection* value)
	{
		// Forwards to uuh. ClearPos24Elements below likewise forwards to uww.
		uuh(container, value);
	}

	internal static unsafe void ClearPos24Elements(NativeLayouts.RecordContainer* container)
	{
		uww(container);
	}

	internal static unsafe double* GetDoublePointer(DoubleBufferHandle* handle)
	{
		// Returns the buffer's stored base address typed as double*. The handle must already hold
		// a buffer.
		return (double*) (*(long*) handle);
	}

	internal static unsafe double* DoubleAtIndex(DoubleBufferHandle* handle, int index)
	{
		// index*8L widens the int to long before multiplying, so large indices do not overflow
		// 32-bit arithmetic. For example, index 5 gives base+40, and a negative index would give
		// an address before the base.
		return (double*) (index * 8L + *(long*) handle);
	}

	internal static unsafe void ReleaseDoubleBuffer(DoubleBufferHandle* pA)
	{
		// Passes the stored address to ahup. The handle's field keeps its value afterward.
		// ReleaseVectorBuffer and ReleaseIntBuffer work the same way.
		ahup(*(long*) pA);
	}

	internal static unsafe PK_VECTOR_s* GetVectorPointer(VectorBufferHandle* handle)
	{
		return (PK_VECTOR_s*) (*(long*) handle);
	}

	internal static unsafe PK_VECTOR_s* VectorAtIndex(VectorBufferHandle* handle, int index)
	{
		// The stride is 24 bytes per PK_VECTOR_s. For example, index 2 gives base+48.
		return (PK_VECTOR_s*) (index * 24L + *(long*) handle);
	}

	internal static unsafe void ReleaseVectorBuffer(VectorBufferHandle* pA)
	{
		ahup(*(long*) pA);
	}

	internal static unsafe void ReleaseEdgeNode(EdgeNodeHandle* pA)
	{
		// Forwards the handle to uwz. The face and shell versions use uxb and uxd.
		uwz(pA);
	}

	internal static unsafe void ReleaseFaceNode(FaceNodeHandle* pA)
	{
		uxb(pA);
	}

	internal static unsafe void ReleaseShellNode(ShellNodeHandle* pA)
	{
		uxd(pA);
	}

	internal static unsafe PK_INTERVAL_s* IntervalAtPos(NativeLayouts.IntervalContainer* container, ulong position)
	{
		// The stride is 16 bytes per PK_INTERVAL_s. For example, position 3 gives base+48.
		return (PK_INTERVAL_s*) ((long)(position * 16uL) + *(long*) container);
	}

	internal static unsafe void SetIntervalAtPos(NativeLayouts.IntervalContainer* container, PK_INTERVAL_s* value)
	{
		uvd(container, value);
	}

	internal static unsafe void ClearIntervals(NativeLayouts.IntervalContainer* container)
	{
		uxj(container);
	}

	internal unsafe static bool NodeNotEqual(NativeLayouts.IntIterator* left, NativeLayouts.IntIterator* right)
	{
		// Compares the stored addresses, not the ints they point to, so two iterators over equal
		// values at different places count as different.
		return (0 == ((*(long*) left == *(long*) right) ? 1 : 0)) ? true : false;
	}

	internal unsafe static bool NodeEqual(NativeLayouts.IntIterator* left, NativeLayouts.IntIterator* right)
	{
		return (*(long*) left == *(long*) right) ? true : false;
	}

	internal static unsafe NativeLayouts.IntIterator* AdvanceNodeByOne(NativeLayouts.IntIterator* iterator)
	{
		*(long*) iterator = *(long*) iterator + 4L;
		return iterator;
	}

	internal static unsafe int* GetNodeIntPtr(NativeLayouts.IntIterator* iterator)
	{
		// Returns the iterator's current address as int*, which is what the caller dereferences to
		// read the element.
		return (int*) (*(long*) iterator);
	}

	internal static unsafe PK_VECTOR_s* GetVectorPointer2(NativeLayouts.VectorContainer* container)
	{
		return (PK_VECTOR_s*) (*(long*) container);
	}

	internal static unsafe void SetVectorPointer(NativeLayouts.VectorContainer* container, PK_VECTOR_s* value)
	{
		// Forwards to uvn, while ClearVectorStore forwards to uxs. The byte-store setters and
		// clearers forward to uvz and uxz the same way.
		uvn(container, value);
	}

	internal static unsafe void ClearVectorStore(NativeLayouts.VectorContainer* container)
	{
		uxs(container);
	}

	internal static unsafe int* GetIntPointer(IntBufferHandle* handle)
	{
		return (int*) (*(long*) handle);
	}

	internal static unsafe int* IntAtIndex(IntBufferHandle* handle, int index)
	{
		// The stride is 4 bytes per int. For example, index 7 gives base+28.
		return (int*) (index * 4L + *(long*) handle);
	}

	internal static unsafe void ReleaseIntBuffer(IntBufferHandle* pA)
	{
		ahup(*(long*) pA);
	}

	internal static unsafe byte* GetBytePointer(NativeLayouts.ByteContainer* container)
	{
		return (byte*) (*(long*) container);
	}

	internal static unsafe byte* ByteAtPos(NativeLayouts.ByteContainer* container, ulong position)
	{
		// Elements are bytes, so position is added to the base without scaling.
		return (byte*) (*(long*) container + (long) position);
	}

	internal static unsafe void SetByteAtPos(NativeLayouts.ByteContainer* container, byte* value)
	{
		uvz(container, value);
	}

	internal static unsafe void ClearByteStore(NativeLayouts.ByteContainer* container)
	{
		uxz(container);
	}

	internal static unsafe int* IntAtPos24(NativeLayouts.BodyCollection* collection, ulong position)
	{
		// The stride here is 4 bytes, one int per position. For example, position 6 gives base+24.
		return (int*) ((long)(position * 4uL) + *(long*) collection);
	}

	internal static unsafe NativeLayouts.IntCursor* CopyRefTo(NativeLayouts.BodyCollection* collection, NativeLayouts.IntCursor* cursor)
	{
		*(long*) cursor = *(long*) collection;
		return cursor;
	}

	internal static unsafe int* GetIntPointer2(NativeLayouts.BodyCollection* collection)
	{
		return (int*) (*(long*) collection);
	}

	internal static unsafe void SetIntAtPos(NativeLayouts.BodyCollection* collection, int* value)
	{
		uwj(collection, value);
	}

	internal static unsafe void SetIntAtPos2(NativeLayouts.BodyCollection* collection, int* value)
	{
		uwl(collection, value);
	}

	internal static unsafe PK_FACE_array_s* FaceAtIndex(FaceArrayHolder* holder, int index)
	{
		// The stride is 16 bytes per PK_FACE_array_s. For example, index 4 gives base+64.
		return (PK_FACE_array_s*) (index * 16L + *(long*) holder);
	}

	internal static unsafe NativeLayouts.BodyCollection** AsCaRefPointer(NativeLayouts.RecordContainer* container)
	{
		// The container address is returned unchanged and typed as a pointer to its first field.
		// AsNmPointer and AsNnPointer reinterpret the same address as other layouts.
		return (NativeLayouts.BodyCollection**) container;
	}

	internal static unsafe NativeLayouts.RecordIterator* AsNmPointer(NativeLayouts.RecordContainer* container)
	{
		return (NativeLayouts.RecordIterator*) container;
	}

	internal static unsafe NativeLayouts.RecordAllocator* AsNnPointer(NativeLayouts.RecordContainer* container)
	{
		return (NativeLayouts.RecordAllocator*) container;
	}
}
