internal partial class Module1
{
	/// <summary>
	/// Imported from the native pskernel library with the Cdecl convention. SetGeneralTopology
	/// below is its caller here and only ever passes 0 or 1.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("pskernel", EntryPoint="PK_SESSION_set_general_topology", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern int PK_SESSION_set_general_topology(byte p0);

	/// <summary>
	/// Takes the native result struct by pointer. FreeIdentifyBlendsResult reinterprets its guard
	/// as this struct and passes it here.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("pskernel", EntryPoint="PK_FACE_identify_blends_r_f", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int PK_FACE_identify_blends_r_f(PK_FACE_identify_blends_r_s* p0);

	/// <summary>
	/// Declared extern without a DllImport attribute. CopyIterator calls it with the source
	/// iterator first and the destination second.
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal unsafe static extern NativeLayouts.aqp* aieg(NativeLayouts.avy* p0, NativeLayouts.aqp* p1);

	/// <summary>
	/// Forwards to abkd with the block reinterpreted as its allocator. MoveIssues makes the same
	/// call, so copying and moving the 88-byte issue elements share one routine.
	/// </summary>
	internal unsafe static PKUtils.Modeler.PKEntityIssue* CopyIssues(NativeLayouts.NativeBlock24B* e, PKUtils.Modeler.PKEntityIssue* _First, PKUtils.Modeler.PKEntityIssue* _Last, PKUtils.Modeler.PKEntityIssue* _Dest)
	{
		return abkd(_First, _Last, _Dest, (NativeLayouts.aom*)e);
	}

	/// <summary>
	/// The value is ulong.MaxValue / 88 rounded down: the largest element count whose byte size,
	/// count × 88, still fits in a ulong. The block argument is ignored.
	/// </summary>
	internal unsafe static ulong MaxIssueCount(NativeLayouts.NativeBlock24B* e)
	{
		return 209622091746699450uL;
	}

	/// <summary>
	/// Computes the byte size as count × 88 and picks where the block comes from by that size. The
	/// allocator argument is not read.
	/// </summary>
	internal unsafe static PKUtils.Modeler.PKEntityIssue* AllocateIssues(NativeLayouts.aom* e, ulong _Count)
	{
		ulong num = _Count * 88;
		// Counts above ulong.MaxValue / 88 would wrap when multiplied, so the byte size is
		// saturated to ulong.MaxValue instead. That saturated value is at least 4096, so the
		// request is routed to urv rather than being silently shrunk.
		if (209622091746699450uL < _Count)
		{
			num = 18446744073709551615uL;
		}
		void* block;
		// The threshold compares bytes, not element count. For example, 10 issues give 880 bytes
		// and go to @new, while 50 issues give 4400 bytes and go to urv.
		if (num >= 4096)
		{
			block = urv(num);
		}
		else if (num != 0uL)
		{
			block = @new(num);
		}
		else
		{
			// A zero count yields a null pointer rather than an allocation, so callers must handle
			// null for empty ranges.
			block = null;
		}
		return (PKUtils.Modeler.PKEntityIssue*)block;
	}

	/// <summary>
	/// Returns its argument unchanged; the aom block and its allocator view share one address.
	/// </summary>
	internal unsafe static NativeLayouts.aom* GetAllocator(NativeLayouts.aom* e)
	{
		return e;
	}

	/// <summary>
	/// The value is ulong.MaxValue / 40 rounded down. 40 is the stride TrackRecordCount uses for
	/// track records, and aok is the allocator view that MoveTrackRecords hands on.
	/// </summary>
	internal unsafe static ulong MaxSize(NativeLayouts.aok* A_0)
	{
		return 461168601842738790uL;
	}

	/// <summary>
	/// The block's first field holds the pointer to the first record, so the block address itself
	/// serves as the address of that slot.
	/// </summary>
	internal unsafe static PK_TOPOL_track_record_r_s** FirstSlot(NativeLayouts.NativeBlock24C* e)
	{
		return (PK_TOPOL_track_record_r_s**)e;
	}

	/// <summary>
	/// Reinterprets the same address as the allocator, so FirstSlot and this method alias the start
	/// of the block.
	/// </summary>
	internal unsafe static NativeLayouts.aok* GetAllocator(NativeLayouts.NativeBlock24C* e)
	{
		return (NativeLayouts.aok*)e;
	}

	/// <summary>
	/// The AllocTag argument only selects this overload and is ignored. The work is done by abkb,
	/// with the block reinterpreted as the aok allocator.
	/// </summary>
	internal unsafe static void MoveTrackRecords(NativeLayouts.NativeBlock24C* e, PK_TOPOL_track_record_r_s* _First, PK_TOPOL_track_record_r_s* _Last, PK_TOPOL_track_record_r_s* _Dest, NativeLayouts.AllocTag __unnamed003)
	{
		abkb(_First, _Last, _Dest, (NativeLayouts.aok*)e);
	}

	/// <summary>
	/// Same limit as MaxIssueCount: ulong.MaxValue / 88, tied to the 88-byte issue size used by
	/// AllocateIssues and IssueCount.
	/// </summary>
	internal unsafe static ulong MaxSize(NativeLayouts.aom* A_0)
	{
		return 209622091746699450uL;
	}

	/// <summary>
	/// Same address reused as the allocator view; CopyIssues and MoveIssues make this same cast
	/// inline.
	/// </summary>
	internal unsafe static NativeLayouts.aom* GetAllocator(NativeLayouts.NativeBlock24B* e)
	{
		return (NativeLayouts.aom*)e;
	}

	/// <summary>
	/// Same body as CopyIssues; the tag argument is unused.
	/// </summary>
	internal unsafe static void MoveIssues(NativeLayouts.NativeBlock24B* e, PKUtils.Modeler.PKEntityIssue* _First, PKUtils.Modeler.PKEntityIssue* _Last, PKUtils.Modeler.PKEntityIssue* _Dest, NativeLayouts.AllocTag __unnamed003)
	{
		abkd(_First, _Last, _Dest, (NativeLayouts.aom*)e);
	}

	internal unsafe static NativeLayouts.aok* GetAllocator(NativeLayouts.NativeBlockTwo* e)
	{
		return (NativeLayouts.aok*)e;
	}

	internal unsafe static NativeLayouts.aom* GetAllocator(NativeLayouts.NativeBlockOne* e)
	{
		return (NativeLayouts.aom*)e;
	}

	/// <summary>
	/// Both arguments point at stored pointers, not at records. Each is dereferenced, the byte gap
	/// is taken and divided by the 40-byte stride, so pointers 200 bytes apart give 5. A reversed
	/// pair gives a negative count.
	/// </summary>
	internal unsafe static long TrackRecordCount(PK_TOPOL_track_record_r_s** _First, PK_TOPOL_track_record_r_s** _Last)
	{
		return (*(long*)_Last - *(long*)_First) / 40;
	}

	/// <summary>
	/// Same pattern as TrackRecordCount with an 88-byte stride: a gap of 264 bytes gives 3 issues.
	/// </summary>
	internal unsafe static long IssueCount(PKUtils.Modeler.PKEntityIssue** _First, PKUtils.Modeler.PKEntityIssue** _Last)
	{
		return (*(long*)_Last - *(long*)_First) / 88;
	}

	/// <summary>
	/// Gives the same size AllocateIssues computes before allocating. For example, 3 gives 264, and
	/// any count above ulong.MaxValue / 88 gives ulong.MaxValue instead of a wrapped product.
	/// </summary>
	internal static ulong ByteSizeFor(ulong _Count)
	{
		ulong num = _Count * 88;
		ulong result;
		if (209622091746699450uL < _Count)
		{
			result = 18446744073709551615uL;
		}
		else
		{
			result = num;
		}
		return result;
	}

	internal unsafe static PK_TOPOL_track_record_r_s* Unwrap(PK_TOPOL_track_record_r_s* _Ptr)
	{
		return _Ptr;
	}

	internal unsafe static PK_TOPOL_track_record_r_s* Rewind(PK_TOPOL_track_record_r_s* _Src, long __unnamed001)
	{
		return _Src;
	}

	internal unsafe static void Seek(PK_TOPOL_track_record_r_s** _It, PK_TOPOL_track_record_r_s* _UIt)
	{
		*_It = _UIt;
	}

	internal unsafe static PKUtils.Modeler.PKEntityIssue* Unwrap(PKUtils.Modeler.PKEntityIssue* _Ptr)
	{
		return _Ptr;
	}

	internal unsafe static PKUtils.Modeler.PKEntityIssue* Rewind(PKUtils.Modeler.PKEntityIssue* _Src, long __unnamed001)
	{
		return _Src;
	}

	internal unsafe static PKUtils.Modeler.PKEntityIssue* Forward(PKUtils.Modeler.PKEntityIssue* _Arg)
	{
		return _Arg;
	}

	internal unsafe static void Seek(PKUtils.Modeler.PKEntityIssue** _It, PKUtils.Modeler.PKEntityIssue* _UIt)
	{
		*_It = _UIt;
	}

	internal unsafe static PKUtils.Modeler.PKEntityIssue* Move(PKUtils.Modeler.PKEntityIssue* _Arg)
	{
		return _Arg;
	}

	internal unsafe static void ConstructIssue(NativeLayouts.aom* __unnamed000, PKUtils.Modeler.PKEntityIssue* _Ptr, PKUtils.Modeler.PKEntityIssue* e)
	{
		alvp(_Ptr, e);
	}

	internal unsafe static void PKErrorSet(int* iCode, NativeLayouts.dv* iFunction, NativeLayouts.dv* iMessage, bool* iThrow)
	{
	}

	/// <summary>
	/// Saves the current enabled flag into the guard's first byte before changing it, so
	/// RestoreBulletinBoard can put the earlier state back. Call this first and keep the guard
	/// alive until the restore.
	/// </summary>
	internal unsafe static BBEnableGuard* EnableBulletinBoard(BBEnableGuard* e, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool on)
	{
		*(bool*)e = BulletinBoard.IsEnabled();
		BulletinBoard.Enable(on);
		return e;
	}

	internal unsafe static void RestoreBulletinBoard(BBEnableGuard* e)
	{
		// Any nonzero saved byte restores the enabled state. This only reads what
		// EnableBulletinBoard stored and does not check that it ran.
		BulletinBoard.Enable(*(byte*)e != 0);
	}

	/// <summary>
	/// Each Data overload reads the container's first 8 bytes as the pointer to its element storage
	/// and returns that pointer.
	/// </summary>
	internal unsafe static NativeLayouts.NativeBlock40* Data(NativeLayouts.NativeBlock24E2* e)
	{
		return *(NativeLayouts.NativeBlock40**)e;
	}

	internal unsafe static NativeLayouts.NativeBlock24A* Data(NativeLayouts.NativeBlock24F* e)
	{
		return *(NativeLayouts.NativeBlock24A**)e;
	}

	internal unsafe static NativeLayouts.NativeIntBlock12B* Data(NativeLayouts.NativeBlock24G* e)
	{
		return *(NativeLayouts.NativeIntBlock12B**)e;
	}

	internal unsafe static PK_VECTOR_s* Data(NativeLayouts.VectorContainer* e)
	{
		return *(PK_VECTOR_s**)e;
	}

	/// <summary>
	/// The tuple's storage begins with its doubles, so its address is reused directly as a double
	/// pointer.
	/// </summary>
	internal unsafe static double* TupleValues(NativeLayouts.NativeBlock40* _Tuple)
	{
		return (double*)_Tuple;
	}

	internal static void DecacheFaceData()
	{
		Face.DecacheData();
	}

	internal unsafe static NativeLayouts.dv* Assign(NativeLayouts.dv* e, NativeLayouts.dv* _Right)
	{
		return ably(e, _Right);
	}

	internal unsafe static NativeLayouts.dv* Forward(NativeLayouts.dv* _Arg)
	{
		return _Arg;
	}

	internal unsafe static NativeLayouts.dv* Move(NativeLayouts.dv* _Val)
	{
		return _Val;
	}

	internal unsafe static void Swap(NativeLayouts.GqHandle* _Left, NativeLayouts.GqHandle* _Right)
	{
	}

	internal unsafe static void FreeIdentifyBlendsResult(PK_FACE_identify_blends_r_t_guard* e)
	{
		// The guard's memory is handed over as the native result struct itself, so the struct's
		// layout must begin at offset zero of the guard.
		PK_FACE_identify_blends_r_f((PK_FACE_identify_blends_r_s*)e);
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static bool IsParamInRange(OblaLio.Geometry.IParameterization p, double param)
	{
		// Periodic parameterizations accept any parameter without a range test.
		if (p.IsPeriodic)
		{
			return true;
		}
		// A Type equal to the enum's default value also skips the check. Only other types are
		// tested against Range, and for those the result is whatever Contains returns.
		if (p.Type == default(OblaLio.Geometry.ParamType))
		{
			return true;
		}
		OblaLio.Geometry.Interval range = p.Range;
		return range.Contains(param);
	}

	/// <summary>
	/// Only 14652 maps to value 1; 14651 and every other input map to the default value 0.
	/// </summary>
	internal static OblaLio.Geometry.IntersectionCurveType ToIntersectionCurveType(int type)
	{
		OblaLio.Geometry.IntersectionCurveType intersectionCurveType;
		if (type != 14651)
		{
			if (type == 14652)
			{
				intersectionCurveType = (OblaLio.Geometry.IntersectionCurveType)1;
			}
			else
			{
				intersectionCurveType = default(OblaLio.Geometry.IntersectionCurveType);
			}
		}
		else
		{
			intersectionCurveType = default(OblaLio.Geometry.IntersectionCurveType);
		}
		return intersectionCurveType;
	}

	internal unsafe static PK_INTERVAL_s* GetIntervalAt(aly* e, int i)
	{
		// The first 8 bytes of e hold the base pointer and entries are 16 bytes apart, so i = 2
		// gives base + 32. i is not range-checked, so it must lie within the stored count.
		return (PK_INTERVAL_s*)(i * 16L + *(long*)e);
	}

	internal unsafe static PK_UV_s* GetUvAt(akh* e, int i)
	{
		// Uses the same 16-byte stride addressing as GetIntervalAt: i = 3 gives base + 48.
		return (PK_UV_s*)(i * 16L + *(long*)e);
	}

	internal unsafe static PK_VECTOR_s* GetVectorBase(AamHandle* e)
	{
		// Returns the pointer held in the handle's first 8 bytes, the start of its vector array.
		return *(PK_VECTOR_s**)e;
	}

	internal static int GetNextVertex(int vertex, int nVertices)
	{
		// Wraps past the last vertex: with 5 vertices, 4 gives 0. nVertices must be positive,
		// because zero makes % throw DivideByZeroException.
		return (vertex + 1) % nVertices;
	}

	internal static int GetPrevVertex(int vertex, int nVertices)
	{
		// Adds nVertices before subtracting so the left operand stays non-negative and % never
		// yields a negative index. With 5 vertices, 0 gives (0 + 5 - 1) % 5 = 4. vertex must be in
		// 0..nVertices-1 for this to hold.
		return (vertex + nVertices - 1) % nVertices;
	}

	internal unsafe static void SetFacetOptions(int* iBody, PKTessOptions* iTessOpts, bool* iNeedZigzagWireEdges, PK_TOPOL_facet_2_o_s* oFacteOpts)
	{
		// All three overloads funnel into abnh, passing null for whichever of tessellation
		// options, face list or per-face options the caller lacks. The bool is read through its
		// byte, so any nonzero value counts as true.
		abnh(iBody, iTessOpts, null, null, *(byte*)iNeedZigzagWireEdges != 0, oFacteOpts);
	}

	internal unsafe static void SetFacetOptions(int* iBody, PKTessOptions* iTessOpts, NativeLayouts.BodyCollection* ipFaces, NativeLayouts.zk* ipFaceTessOpts, bool* iNeedZigzagWireEdges, PK_TOPOL_facet_2_o_s* oFacetOpts)
	{
		// The full form, passing every argument through unchanged.
		abnh(iBody, iTessOpts, ipFaces, ipFaceTessOpts, *(byte*)iNeedZigzagWireEdges != 0, oFacetOpts);
	}

	internal unsafe static void SetFacetOptions(int* iBody, NativeLayouts.BodyCollection* ipFaces, NativeLayouts.zk* ipFaceTessOpts, bool* iNeedZigzagWireEdges, PK_TOPOL_facet_2_o_s* oFacetOpts)
	{
		// Omits the body-wide tessellation options, so only the face list and per-face options
		// reach abnh.
		abnh(iBody, null, ipFaces, ipFaceTessOpts, *(byte*)iNeedZigzagWireEdges != 0, oFacetOpts);
	}

	internal unsafe static void Destroy(aow* e)
	{
		// Each Destroy overload forwards its container to a matching routine; this class only
		// dispatches by pointer type.
		abnp(e);
	}

	internal unsafe static void PushBack(NativeLayouts.py* e, PK_UV_s* _Val)
	{
		abnl(e, _Val);
	}

	internal unsafe static PKTessOptions* At(NativeLayouts.zk* e, ulong _Pos)
	{
		// Entries are 56 bytes apart from the base pointer stored in the first 8 bytes, so
		// position 2 is base + 112. The position is not checked.
		return (PKTessOptions*)((long)(_Pos * 56uL) + *(long*)e);
	}

	internal unsafe static PK_UV_s* Forward(PK_UV_s* _Arg)
	{
		return _Arg;
	}

	internal unsafe static void Destroy(aox* e)
	{
		abnx(e);
	}

	internal static int SetFloatControl(uint newControl, uint mask)
	{
		return 0;
	}

	internal unsafe static void Destroy(aoy* e)
	{
		abof(e);
	}

	/// <summary>
	/// Reads the container's first 8 bytes as the start of its byte buffer.
	/// </summary>
	internal unsafe static byte* Data(NativeLayouts.ByteContainer* e)
	{
		return *(byte**)e;
	}

	internal unsafe static byte* Unwrap(byte* _Ptr)
	{
		return _Ptr;
	}

	internal unsafe static void SetGeneralTopology(GeneralTopology* e)
	{
		// Normalizes any nonzero flag byte to 1, so the native call receives only 0 or 1.
		byte enable = (byte)((*(byte*)e == 0) ? 0 : 1);
		PK_SESSION_set_general_topology(enable);
	}

	internal static double FacetAngleTolerance(int quality)
	{
		int num;
		// Quality 0 is replaced by 3 before use, so 0 and 3 produce the same tolerance.
		if (quality != 0)
		{
			num = quality;
		}
		else
		{
			num = 3;
		}
		quality = num;
		// The tolerance starts at 22.5 degrees and shrinks by a factor of 0.75 per quality step.
		// Quality 3 gives 0.392699 × 0.421875 ≈ 0.1657 radians (about 9.5 degrees), and quality 1
		// gives about 0.2945. A negative quality makes it larger than 22.5 degrees.
		double num2 = global::System.Math.Pow(0.75, (double)quality);
		return OblaLio.Geometry.AngleHelper.ToRadians(22.5) * num2;
	}

	internal unsafe static void Destroy(NativeLayouts.aun* e)
	{
		acao(e);
	}

	internal unsafe static void Destroy(NativeLayouts.auq* e)
	{
		acaq(e);
	}

	internal unsafe static void Destroy(NativeLayouts.aux* e)
	{
		acar(e);
	}

	internal unsafe static void Destroy(NativeLayouts.avb* e)
	{
		acau(e);
	}

	internal unsafe static void PushBack(NativeLayouts.avg* e, NativeLayouts.AvhIterator* _Val)
	{
		// PushBack overloads delegate the append, including any growth of storage, to per-type
		// routines such as abpp.
		abpp(e, _Val);
	}

	internal unsafe static void Destroy(NativeLayouts.avg* e)
	{
		acbc(e);
	}

	internal unsafe static void Destroy(NativeLayouts.AviAllocator* e)
	{
		acbe(e);
	}

	internal unsafe static void Destroy(NativeLayouts.AvuIterator* e)
	{
		acbj(e);
	}

	internal unsafe static void Destroy(NativeLayouts.AvwIterator* e)
	{
		acbl(e);
	}

	internal unsafe static NativeLayouts.aqp* CopyIterator(NativeLayouts.aqp* e, NativeLayouts.avy* _It)
	{
		// aieg takes the source iterator first and the destination second, the reverse of this
		// method's parameter order. e is returned so the call can be chained.
		aieg(_It, e);
		return e;
	}

	internal unsafe static NativeLayouts.awb* GetBegin(NativeLayouts.arw* e, NativeLayouts.awb* h)
	{
		*(long*)h = *(long*)e;
		return h;
	}

	internal unsafe static void PushBack(NativeLayouts.arw* e, NativeLayouts.AryIterator* _Val)
	{
		abqa(e, _Val);
	}

	internal unsafe static void Destroy(NativeLayouts.arw* e)
	{
		acbt(e);
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal unsafe static bool IsEqualTo(NativeLayouts.AwcIterator* e, NativeLayouts.AwcIterator* _Right)
	{
		return (byte)((*(long*)e != *(long*)_Right) ? 1 : 0) != 0;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal unsafe static bool IsSameAs(NativeLayouts.AwcIterator* e, NativeLayouts.AwcIterator* _Right)
	{
		// Iterators compare by their stored pointer alone.
		return (byte)(*(long*)e == *(long*)_Right ? 1 : 0) != 0;
	}

	internal unsafe static NativeLayouts.AwcIterator* Advance(NativeLayouts.AwcIterator* e)
	{
		*(long*)e = *(long*)e + 8L;
		return e;
	}

	internal unsafe static PKEllipseEdge** Deref(NativeLayouts.AwcIterator* e)
	{
		// Reads the current position without moving it; pair it with Advance and IsSameAs to walk
		// a range.
		return *(PKEllipseEdge***)e;
	}

	internal unsafe static PKEllipseEdge** Deref(NativeLayouts.awd* e)
	{
		return *(PKEllipseEdge***)e;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal unsafe static bool NotEqual(NativeLayouts.AweIterator* e, NativeLayouts.AweIterator* _Right)
	{
		return (byte)((*(long*)e != *(long*)_Right) ? 1 : 0) != 0;
	}

	internal unsafe static FinElement** Deref(NativeLayouts.awf* e)
	{
		return *(FinElement***)e;
	}

	internal unsafe static void Destroy(NativeLayouts.awg* e)
	{
		acce(e);
	}

	internal unsafe static NativeLayouts.AwhIterator* Identity(NativeLayouts.AwhIterator* e)
	{
		return e;
	}

	internal unsafe static NativeLayouts.awi* GetAllocator(NativeLayouts.ArjIterator* e)
	{
		return (NativeLayouts.awi*)e;
	}

	internal unsafe static void VerifyRange(NativeLayouts.ArjIterator* e, NativeLayouts.ArmIterator* _First, NativeLayouts.ArmIterator* _Last)
	{
	}

	internal unsafe static NativeLayouts.awj* GetBegin(NativeLayouts.ArjIterator* e, NativeLayouts.awj* h)
	{
		*(long*)h = *(long*)e;
		return h;
	}

	internal unsafe static NativeLayouts.awl* GetAllocator(NativeLayouts.arg* e)
	{
		return (NativeLayouts.awl*)e;
	}

	internal unsafe static void VerifyRange(NativeLayouts.arg* e, NativeLayouts.AriIterator* _First, NativeLayouts.AriIterator* _Last)
	{
	}

	internal unsafe static NativeLayouts.awm* GetBegin(NativeLayouts.arg* e, NativeLayouts.awm* h)
	{
		*(long*)h = *(long*)e;
		return h;
	}

	internal unsafe static void Destroy(NativeLayouts.arg* e)
	{
		accs(e);
	}

	internal unsafe static NativeLayouts.awp* GetBegin(NativeLayouts.awo* e, NativeLayouts.awp* h)
	{
		*(long*)h = *(long*)e;
		return h;
	}

	internal unsafe static void Destroy(NativeLayouts.awo* e)
	{
		acdc(e);
	}

	internal unsafe static NativeLayouts.AwqIterator* Identity(NativeLayouts.AwqIterator* e)
	{
		return e;
	}

	internal unsafe static FinElement** At(NativeLayouts.ArqIterator* e, ulong _Pos)
	{
		// Stride 8 matches the FinElement pointers held in this vector: position 3 is base + 24.
		return (FinElement**)((long)(_Pos * 8uL) + *(long*)e);
	}

	internal unsafe static NativeLayouts.awf* GetBegin(NativeLayouts.ArqIterator* e, NativeLayouts.awf* h)
	{
		*(long*)h = *(long*)e;
		return h;
	}

	internal unsafe static void PushBack(NativeLayouts.ArqIterator* e, FinElement** _Val)
	{
		abrx(e, _Val);
	}

	/// <summary>
	/// EmplaceBack goes to abrz and PushBack to abrx, which are separate routines.
	/// </summary>
	internal unsafe static void EmplaceBack(NativeLayouts.ArqIterator* e, FinElement** _Val)
	{
		abrz(e, _Val);
	}

	internal unsafe static void Destroy(NativeLayouts.ArqIterator* e)
	{
		acdk(e);
	}

	internal unsafe static void Destroy(NativeLayouts.AwrIterator* e)
	{
		acdp(e);
	}

	internal unsafe static NativeLayouts.awz* GetBegin(NativeLayouts.awy* e, NativeLayouts.awz* h)
	{
		*(long*)h = *(long*)e;
		return h;
	}

	internal unsafe static void Destroy(NativeLayouts.awy* e)
	{
		acdx(e);
	}

	internal unsafe static NativeLayouts.AxaIterator* Identity(NativeLayouts.AxaIterator* e)
	{
		return e;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal unsafe static bool NotEqual(NativeLayouts.axb* e, NativeLayouts.axb* _Right)
	{
		return (byte)((*(long*)e != *(long*)_Right) ? 1 : 0) != 0;
	}

	internal unsafe static NativeLayouts.axb* Advance(NativeLayouts.axb* e)
	{
		*(long*)e = *(long*)e + 16L;
		return e;
	}

	internal unsafe static PKLoop* Deref(NativeLayouts.axb* e)
	{
		return *(PKLoop**)e;
	}

	internal unsafe static NativeLayouts.axc* GetAllocator(NativeLayouts.AqvIterator* e)
	{
		return (NativeLayouts.axc*)e;
	}

	internal unsafe static void VerifyRange(NativeLayouts.AqvIterator* e, NativeLayouts.ArdIterator* _First, NativeLayouts.ArdIterator* _Last)
	{
	}

	internal unsafe static NativeLayouts.ArdIterator* Begin(NativeLayouts.AqvIterator* e)
	{
		// Begin and Data both return the stored start pointer; they differ only in name.
		return *(NativeLayouts.ArdIterator**)e;
	}

	internal unsafe static NativeLayouts.ArdIterator* Data(NativeLayouts.AqvIterator* e)
	{
		return *(NativeLayouts.ArdIterator**)e;
	}

	internal unsafe static NativeLayouts.axd* GetBegin(NativeLayouts.AqvIterator* e, NativeLayouts.axd* h)
	{
		*(long*)h = *(long*)e;
		return h;
	}

	internal unsafe static NativeLayouts.axf* GetBegin(NativeLayouts.auc* e, NativeLayouts.axf* h)
	{
		*(long*)h = *(long*)e;
		return h;
	}

	internal unsafe static void PushBack(NativeLayouts.auc* e, long* _Val)
	{
		abtf(e, _Val);
	}

	internal unsafe static void Destroy(NativeLayouts.auc* e)
	{
		acew(e);
	}

	internal unsafe static NativeLayouts.AxgAllocator* GetAllocator(NativeLayouts.aug* e)
	{
		return (NativeLayouts.AxgAllocator*)e;
	}

	internal unsafe static void VerifyRange(NativeLayouts.aug* e, NativeLayouts.AueIterator* _First, NativeLayouts.AueIterator* _Last)
	{
	}

	internal unsafe static NativeLayouts.AueIterator* Begin(NativeLayouts.aug* e)
	{
		return *(NativeLayouts.AueIterator**)e;
	}

	internal unsafe static NativeLayouts.AueIterator* Data(NativeLayouts.aug* e)
	{
		return *(NativeLayouts.AueIterator**)e;
	}

	internal unsafe static NativeLayouts.axh* GetBegin(NativeLayouts.aug* e, NativeLayouts.axh* h)
	{
		*(long*)h = *(long*)e;
		return h;
	}

	internal unsafe static void Destroy(NativeLayouts.aug* e)
	{
		acfi(e);
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal unsafe static bool NotEqual(NativeLayouts.AxjIterator* e, NativeLayouts.AxjIterator* _Right)
	{
		return (byte)((*(long*)e != *(long*)_Right) ? 1 : 0) != 0;
	}

	internal unsafe static NativeLayouts.axk* Advance(NativeLayouts.axk* e)
	{
		*(long*)e = *(long*)e + 16L;
		return e;
	}

	internal unsafe static NativeLayouts.AtyIterator* Deref(NativeLayouts.axk* e)
	{
		return *(NativeLayouts.AtyIterator**)e;
	}

	internal unsafe static NativeLayouts.AxlIterator* GetAllocator(NativeLayouts.auh* e)
	{
		return (NativeLayouts.AxlIterator*)e;
	}

	internal unsafe static void VerifyRange(NativeLayouts.auh* e, NativeLayouts.AtyIterator* _First, NativeLayouts.AtyIterator* _Last)
	{
	}

	internal unsafe static NativeLayouts.AtyIterator* Begin(NativeLayouts.auh* e)
	{
		return *(NativeLayouts.AtyIterator**)e;
	}

	internal unsafe static NativeLayouts.axk* GetBegin(NativeLayouts.auh* e, NativeLayouts.axk* h)
	{
		*(long*)h = *(long*)e;
		return h;
	}

	internal unsafe static void PushBack(NativeLayouts.auh* e, NativeLayouts.AtyIterator* _Val)
	{
		abuo(e, _Val);
	}

	internal unsafe static void Destroy(NativeLayouts.auh* e)
	{
		acfu(e);
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal unsafe static bool Equal(NativeLayouts.AxnIterator* e, NativeLayouts.AxnIterator* _Right)
	{
		// Equality compares only the stored pointers.
		return (byte)(*(long*)e == *(long*)_Right ? 1 : 0) != 0;
	}

	internal unsafe static NativeLayouts.AtxIterator* Deref(NativeLayouts.aqi* e)
	{
		return *(NativeLayouts.AtxIterator**)e;
	}

	internal unsafe static NativeLayouts.AtxIterator* Begin(NativeLayouts.AxoIterator* e)
	{
		return *(NativeLayouts.AtxIterator**)e;
	}

	internal unsafe static NativeLayouts.AtxIterator* Data(NativeLayouts.AxoIterator* e)
	{
		return *(NativeLayouts.AtxIterator**)e;
	}

	internal unsafe static NativeLayouts.aqi* GetBegin(NativeLayouts.AxoIterator* e, NativeLayouts.aqi* h)
	{
		*(long*)h = *(long*)e;
		return h;
	}

	internal unsafe static void Destroy(NativeLayouts.AxoIterator* e)
	{
		acgh(e);
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal unsafe static bool NotEqual(NativeLayouts.axq* e, NativeLayouts.axq* _Right)
	{
		return (byte)((*(long*)e != *(long*)_Right) ? 1 : 0) != 0;
	}

	internal unsafe static NativeLayouts.axq* Advance(NativeLayouts.axq* e)
	{
		*(long*)e = *(long*)e + 32L;
		return e;
	}

	internal unsafe static NativeLayouts.AxrElement* Deref(NativeLayouts.axq* e)
	{
		return *(NativeLayouts.AxrElement**)e;
	}

	internal unsafe static NativeLayouts.axs* GetBegin(NativeLayouts.AsiAllocator* e, NativeLayouts.axs* h)
	{
		*(long*)h = *(long*)e;
		return h;
	}

	internal unsafe static void Destroy(NativeLayouts.AsiAllocator* e)
	{
		acgz(e);
	}

	internal unsafe static NativeLayouts.NodeSlot* At(NativeLayouts.CollectionB* e, ulong _Pos)
	{
		// NodeSlot entries are 24 bytes apart. Each slot's own first 8 bytes point to its PKLoop
		// array, which At(NodeSlot) indexes with a 16-byte stride, so reaching a loop takes two
		// lookups.
		return (NativeLayouts.NodeSlot*)((long)(_Pos * 24uL) + *(long*)e);
	}

	internal unsafe static NativeLayouts.axt* GetBegin(NativeLayouts.CollectionB* e, NativeLayouts.axt* h)
	{
		*(long*)h = *(long*)e;
		return h;
	}

	internal unsafe static PKLoop* At(NativeLayouts.NodeSlot* e, ulong _Pos)
	{
		// Position 2 is the slot's base + 32.
		return (PKLoop*)((long)(_Pos * 16uL) + *(long*)e);
	}

	internal unsafe static PKLoop* Begin(NativeLayouts.NodeSlot* e)
	{
		return *(PKLoop**)e;
	}

	internal unsafe static NativeLayouts.axu* GetBegin(NativeLayouts.NodeSlot* e, NativeLayouts.axu* h)
	{
		*(long*)h = *(long*)e;
		return h;
	}

	internal unsafe static void PushBack(NativeLayouts.NodeSlot* e, PKLoop* _Val)
	{
		abwi(e, _Val);
	}

	internal unsafe static void Destroy(NativeLayouts.NodeSlot* e)
	{
		achm(e);
	}

	internal unsafe static NativeLayouts.AsbIterator* At(NativeLayouts.CollectionC* e, ulong _Pos)
	{
		// CollectionC entries are 24 bytes apart. Each entry's first 8 bytes lead to PKEllipseEdge
		// pointers indexed with stride 8 by At(AsbIterator).
		return (NativeLayouts.AsbIterator*)((long)(_Pos * 24uL) + *(long*)e);
	}

	internal unsafe static NativeLayouts.axw* GetBegin(NativeLayouts.CollectionC* e, NativeLayouts.axw* h)
	{
		*(long*)h = *(long*)e;
		return h;
	}

	internal unsafe static PKEllipseEdge** Begin(NativeLayouts.AsbIterator* e)
	{
		return *(PKEllipseEdge***)e;
	}

	internal unsafe static PKEllipseEdge** At(NativeLayouts.AsbIterator* e, ulong _Pos)
	{
		// Position 5 is base + 40.
		return (PKEllipseEdge**)((long)(_Pos * 8uL) + *(long*)e);
	}

	internal unsafe static PKEllipseEdge** Data(NativeLayouts.AsbIterator* e)
	{
		return *(PKEllipseEdge***)e;
	}

	internal unsafe static NativeLayouts.awd* GetBegin(NativeLayouts.AsbIterator* e, NativeLayouts.awd* h)
	{
		*(long*)h = *(long*)e;
		return h;
	}

	internal unsafe static void PushBack(NativeLayouts.AsbIterator* e, PKEllipseEdge** _Val)
	{
		abxe(e, _Val);
	}

	internal unsafe static void Destroy(NativeLayouts.AsbIterator* e)
	{
		acib(e);
	}

	internal unsafe static NativeLayouts.AqrIterator* At(NativeLayouts.CollectionD* e, ulong _Pos)
	{
		// CollectionD entries are 24 bytes apart. Each one's PKPoint array is reached through
		// At(AqrIterator).
		return (NativeLayouts.AqrIterator*)((long)(_Pos * 24uL) + *(long*)e);
	}

	internal unsafe static NativeLayouts.axy* GetBegin(NativeLayouts.CollectionD* e, NativeLayouts.axy* h)
	{
		*(long*)h = *(long*)e;
		return h;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal unsafe static bool NotEqual(NativeLayouts.axz* e, NativeLayouts.axz* _Right)
	{
		return (byte)((*(long*)e != *(long*)_Right) ? 1 : 0) != 0;
	}

	internal unsafe static NativeLayouts.axz* Advance(NativeLayouts.axz* e)
	{
		*(long*)e = *(long*)e + 16L;
		return e;
	}

	internal unsafe static NativeLayouts.AnyElement* Deref(NativeLayouts.axz* e)
	{
		return *(NativeLayouts.AnyElement**)e;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal unsafe static bool NotEqual(NativeLayouts.AyaIterator* e, NativeLayouts.AyaIterator* _Right)
	{
		return (byte)((*(long*)e != *(long*)_Right) ? 1 : 0) != 0;
	}

	internal unsafe static NativeLayouts.AyaIterator* Advance(NativeLayouts.AyaIterator* e)
	{
		*(long*)e = *(long*)e + 24L;
		return e;
	}

	internal unsafe static PKPoint* Deref(NativeLayouts.AyaIterator* e)
	{
		return *(PKPoint**)e;
	}

	internal unsafe static long Distance(NativeLayouts.ayb* e, NativeLayouts.AyaIterator* _Right)
	{
		// Subtracts _Right from e, so the result is positive when e is further along: a 72-byte
		// gap gives 3.
		return (*(long*)e - *(long*)_Right) / 24;
	}

	internal unsafe static NativeLayouts.AycIterator* GetAllocator(NativeLayouts.AqtIterator* e)
	{
		return (NativeLayouts.AycIterator*)e;
	}

	internal unsafe static void VerifyRange(NativeLayouts.AqtIterator* e, PKUnitVector* _First, PKUnitVector* _Last)
	{
	}

	internal unsafe static PKUnitVector* Begin(NativeLayouts.AqtIterator* e)
	{
		return *(PKUnitVector**)e;
	}

	internal unsafe static NativeLayouts.ayd* GetBegin(NativeLayouts.AqtIterator* e, NativeLayouts.ayd* h)
	{
		*(long*)h = *(long*)e;
		return h;
	}

	internal unsafe static void Destroy(NativeLayouts.AqtIterator* e)
	{
		acjc(e);
	}

	internal unsafe static NativeLayouts.AyeIterator* GetAllocator(NativeLayouts.aqs* e)
	{
		return (NativeLayouts.AyeIterator*)e;
	}

	internal unsafe static void VerifyRange(NativeLayouts.aqs* e, NativeLayouts.AnyElement* _First, NativeLayouts.AnyElement* _Last)
	{
	}

	internal unsafe static NativeLayouts.AnyElement* Begin(NativeLayouts.aqs* e)
	{
		return *(NativeLayouts.AnyElement**)e;
	}

	internal unsafe static NativeLayouts.AnyElement* Data(NativeLayouts.aqs* e)
	{
		return *(NativeLayouts.AnyElement**)e;
	}

	internal unsafe static NativeLayouts.ayf* GetBegin(NativeLayouts.aqs* e, NativeLayouts.ayf* h)
	{
		*(long*)h = *(long*)e;
		return h;
	}

	internal unsafe static void Destroy(NativeLayouts.aqs* e)
	{
		acjn(e);
	}

	internal unsafe static PKPoint* At(NativeLayouts.AqrIterator* e, ulong _Pos)
	{
		// PKPoint entries are 24 bytes apart, so position 4 is base + 96.
		return (PKPoint*)((long)(_Pos * 24uL) + *(long*)e);
	}

	internal unsafe static PKPoint* Begin(NativeLayouts.AqrIterator* e)
	{
		return *(PKPoint**)e;
	}

	internal unsafe static NativeLayouts.AyaIterator* GetIterator(NativeLayouts.AqrIterator* e, NativeLayouts.AyaIterator* h)
	{
		*(long*)h = *(long*)e;
		return h;
	}

	/// <summary>
	/// Writes the same start pointer as the AyaIterator overload into the ayb type, which is the
	/// type Distance takes as its left side.
	/// </summary>
	internal unsafe static NativeLayouts.ayb* GetIterator(NativeLayouts.AqrIterator* e, NativeLayouts.ayb* h)
	{
		*(long*)h = *(long*)e;
		return h;
	}

	internal unsafe static void PushBack(NativeLayouts.AqrIterator* e, PKPoint* _Val)
	{
		// PushBack and EmplaceBack forward to the separate routines abzc and abze.
		abzc(e, _Val);
	}

	internal unsafe static void EmplaceBack(NativeLayouts.AqrIterator* e, PKPoint* _Val)
	{
		abze(e, _Val);
	}

	internal unsafe static void Destroy(NativeLayouts.AqrIterator* e)
	{
		acjw(e);
	}

	internal unsafe static NativeLayouts.AmaElement* At(NativeLayouts.AqqAllocator* e, ulong _Pos)
	{
		// Uses a 24-byte stride over AmaElement entries. Each entry holds its own ulong array,
		// reachable through Begin or Data.
		return (NativeLayouts.AmaElement*)((long)(_Pos * 24uL) + *(long*)e);
	}

	internal unsafe static void Destroy(NativeLayouts.AqqAllocator* e)
	{
		acke(e);
	}

	internal unsafe static NativeLayouts.AygIterator* Identity(NativeLayouts.AygIterator* e)
	{
		return e;
	}

	internal unsafe static ulong* Begin(NativeLayouts.AmaElement* e)
	{
		return *(ulong**)e;
	}

	internal unsafe static ulong* Data(NativeLayouts.AmaElement* e)
	{
		return *(ulong**)e;
	}

	internal unsafe static NativeLayouts.AqjIterator* GetFirstRange(NativeLayouts.AmaElement* e, NativeLayouts.AqjIterator* h)
	{
		*(long*)h = *(long*)e;
		return h;
	}

	internal unsafe static NativeLayouts.ayi* GetFirstRange(NativeLayouts.AmaElement* e, NativeLayouts.ayi* h)
	{
		*(long*)h = *(long*)e;
		return h;
	}

	internal unsafe static void PushBack(NativeLayouts.AmaElement* e, ulong* _Val)
	{
		// PushBack goes to acab and EmplaceBack to acad.
		acab(e, _Val);
	}

	internal unsafe static void EmplaceBack(NativeLayouts.AmaElement* e, ulong* _Val)
	{
		acad(e, _Val);
	}

	internal unsafe static NativeLayouts.AvlIterator* Forward(NativeLayouts.AvlIterator* _Val)
	{
		return _Val;
	}

	internal unsafe static NativeLayouts.AutIterator* Forward(NativeLayouts.AutIterator* _Val)
	{
		return _Val;
	}

	internal unsafe static NativeLayouts.axf* InitIterator(NativeLayouts.axf* e, long* _Parg, NativeLayouts._Container_base0* _Pvector)
	{
		*(long**)e = _Parg;
		return e;
	}

	internal unsafe static NativeLayouts.AuyIterator* Data(NativeLayouts.aux* e)
	{
		return *(NativeLayouts.AuyIterator**)e;
	}

	internal unsafe static NativeLayouts.AzeIterator* Identity(NativeLayouts.AzeIterator* e)
	{
		return e;
	}

	internal unsafe static NativeLayouts.AvhIterator** FirstSlot(NativeLayouts.avg* e)
	{
		// FirstSlot and FirstSlotConst return the same address: the container start, where the
		// first-element pointer is held.
		return (NativeLayouts.AvhIterator**)e;
	}

	internal unsafe static NativeLayouts.AvhIterator** FirstSlotConst(NativeLayouts.avg* e)
	{
		return (NativeLayouts.AvhIterator**)e;
	}

	internal unsafe static NativeLayouts.azh* GetAllocator(NativeLayouts.avg* e)
	{
		return (NativeLayouts.azh*)e;
	}

	internal unsafe static NativeLayouts.azi* GetStorage(NativeLayouts.avg* e)
	{
		return (NativeLayouts.azi*)e;
	}

	internal unsafe static void DestroyRange(NativeLayouts.avg* e, NativeLayouts.AvhIterator* _First, NativeLayouts.AvhIterator* _Last)
	{
	}

	/// <summary>
	/// Returns e unchanged; _Al is not read.
	/// </summary>
	internal unsafe static NativeLayouts.AzkAllocator* CopyAllocator(NativeLayouts.AzkAllocator* e, NativeLayouts.AzkAllocator* _Al)
	{
		return e;
	}

	internal unsafe static NativeLayouts.AyyIterator* Identity(NativeLayouts.AyyIterator* e)
	{
		return e;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal unsafe static bool Less(NativeLayouts.AztIterator* e, ulong* _Left, ulong* _Right)
	{
		// Compares the pointed-to values, not the addresses. The first argument is unused.
		return (byte)((*_Left < *_Right) ? 1 : 0) != 0;
	}

	internal unsafe static sbyte* Forward(sbyte* _Val)
	{
		return _Val;
	}

	internal unsafe static NativeLayouts.BacIterator* Identity(NativeLayouts.BacIterator* e)
	{
		return e;
	}

	internal unsafe static NativeLayouts.BaiIterator* Identity(NativeLayouts.BaiIterator* e)
	{
		return e;
	}

	internal unsafe static NativeLayouts.awb* InitIterator(NativeLayouts.awb* e, NativeLayouts.AryIterator* _Parg, NativeLayouts._Container_base0* _Pvector)
	{
		*(NativeLayouts.AryIterator**)e = _Parg;
		return e;
	}

	internal unsafe static NativeLayouts.AryIterator** FirstSlot(NativeLayouts.arw* e)
	{
		return (NativeLayouts.AryIterator**)e;
	}

	internal unsafe static NativeLayouts.ban* GetAllocator(NativeLayouts.arw* e)
	{
		return (NativeLayouts.ban*)e;
	}

	internal unsafe static NativeLayouts.bao* GetStorage(NativeLayouts.arw* e)
	{
		return (NativeLayouts.bao*)e;
	}

	internal unsafe static void DestroyRange(NativeLayouts.arw* e, NativeLayouts.AryIterator* _First, NativeLayouts.AryIterator* _Last)
	{
	}

	internal unsafe static void CheckCompatible(NativeLayouts.AwcIterator* e, NativeLayouts.AwcIterator* _Right)
	{
	}

	internal unsafe static NativeLayouts.awd* InitIterator(NativeLayouts.awd* e, PKEllipseEdge** _Parg, NativeLayouts._Container_base0* _Pvector)
	{
		*(PKEllipseEdge***)e = _Parg;
		return e;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal unsafe static bool Equal(NativeLayouts.AweIterator* e, NativeLayouts.AweIterator* _Right)
	{
		// Compares stored pointers, as the other iterator comparisons here do.
		return (byte)(*(long*)e == *(long*)_Right ? 1 : 0) != 0;
	}

	internal unsafe static FinElement** Deref(NativeLayouts.AweIterator* e)
	{
		return *(FinElement***)e;
	}

	internal unsafe static NativeLayouts.awf* InitIterator(NativeLayouts.awf* e, FinElement** _Parg, NativeLayouts._Container_base0* _Pvector)
	{
		*(FinElement***)e = _Parg;
		return e;
	}

	internal unsafe static NativeLayouts.awi* GetAllocator(NativeLayouts.bap* e)
	{
		return (NativeLayouts.awi*)e;
	}

	internal unsafe static NativeLayouts.awj* InitIterator(NativeLayouts.awj* e, NativeLayouts.ArmIterator* _Parg, NativeLayouts._Container_base0* _Pvector)
	{
		*(NativeLayouts.ArmIterator**)e = _Parg;
		return e;
	}

	internal unsafe static NativeLayouts.ArjIterator** FirstSlot(NativeLayouts.awg* e)
	{
		return (NativeLayouts.ArjIterator**)e;
	}

	internal unsafe static NativeLayouts.ArmIterator** FirstSlot(NativeLayouts.ArjIterator* e)
	{
		return (NativeLayouts.ArmIterator**)e;
	}

	internal unsafe static NativeLayouts.ArmIterator** FirstSlotConst(NativeLayouts.ArjIterator* e)
	{
		return (NativeLayouts.ArmIterator**)e;
	}

	internal unsafe static NativeLayouts.baq* GetStorage(NativeLayouts.ArjIterator* e)
	{
		return (NativeLayouts.baq*)e;
	}

	internal unsafe static void DestroyRange(NativeLayouts.ArjIterator* e, NativeLayouts.ArmIterator* _First, NativeLayouts.ArmIterator* _Last)
	{
	}

	internal unsafe static NativeLayouts.awl* GetAllocator(NativeLayouts.bar* e)
	{
		return (NativeLayouts.awl*)e;
	}

	internal unsafe static NativeLayouts.awm* InitIterator(NativeLayouts.awm* e, NativeLayouts.AriIterator* _Parg, NativeLayouts._Container_base0* _Pvector)
	{
		*(NativeLayouts.AriIterator**)e = _Parg;
		return e;
	}

	internal unsafe static NativeLayouts.AriIterator** FirstSlot(NativeLayouts.arg* e)
	{
		return (NativeLayouts.AriIterator**)e;
	}

	internal unsafe static NativeLayouts.AriIterator** FirstSlotConst(NativeLayouts.arg* e)
	{
		return (NativeLayouts.AriIterator**)e;
	}

	internal unsafe static NativeLayouts.bas* GetStorage(NativeLayouts.arg* e)
	{
		return (NativeLayouts.bas*)e;
	}

	internal unsafe static void DestroyRange(NativeLayouts.arg* e, NativeLayouts.AriIterator* _First, NativeLayouts.AriIterator* _Last)
	{
	}

	internal unsafe static ulong MaxSize(NativeLayouts.arg* e)
	{
		// Same value as MaxSize(aok): ulong.MaxValue / 40 rounded down. The argument is not read.
		return 461168601842738790uL;
	}

	internal unsafe static NativeLayouts.awp* InitIterator(NativeLayouts.awp* e, NativeLayouts.ArqIterator* _Parg, NativeLayouts._Container_base0* _Pvector)
	{
		*(NativeLayouts.ArqIterator**)e = _Parg;
		return e;
	}

	internal unsafe static NativeLayouts.ArqIterator** FirstSlot(NativeLayouts.awo* e)
	{
		return (NativeLayouts.ArqIterator**)e;
	}

	internal unsafe static NativeLayouts.bat* GetAllocator(NativeLayouts.awo* e)
	{
		return (NativeLayouts.bat*)e;
	}

	internal unsafe static FinElement*** FirstSlot(NativeLayouts.ArqIterator* e)
	{
		// The container's start doubles as the slot holding the first FinElement pointer;
		// FirstSlotConst returns the same address.
		return (FinElement***)e;
	}

	internal unsafe static FinElement*** FirstSlotConst(NativeLayouts.ArqIterator* e)
	{
		return (FinElement***)e;
	}

	internal unsafe static NativeLayouts.bau* GetAllocator(NativeLayouts.ArqIterator* e)
	{
		return (NativeLayouts.bau*)e;
	}

	internal unsafe static NativeLayouts.bav* GetStorage(NativeLayouts.ArqIterator* e)
	{
		return (NativeLayouts.bav*)e;
	}

	internal unsafe static void DestroyRange(NativeLayouts.ArqIterator* e, FinElement** _First, FinElement** _Last)
	{
	}
}
