/*
 * Low-level helpers for Module1 that connect managed modeling code to native Parasolid structures.
 * Most of them return, cast or assign raw pointers, read or write a block's first field, or pass a
 * block to a release routine, and a few count or locate elements from stored addresses and fixed
 * byte strides. Managed helpers filter loft tangency face-edge pairs, test that trimmed curves
 * join end to end, turn sweep and fill-hole status numbers into text, and find the schema and
 * journal folders. Two static flags hold abort-tracking state: enable tracking, poll
 * UpdateAbortFlag during work, read IsAbortedTracking, then reset. Defining TRACE keeps the Trace
 * messages in the build.
 */
#define TRACE

using a;
using NativeLayouts;
using NativeLayouts.Core;
using PKUtils.Modeler;
using OblaLio.Collections;
using OblaLio.Geometry;
using OblaLio.Modeler;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

internal partial class Module1
{
	/// <summary>
	/// Returns the pointer it gets without reading or changing the pointee. The other PassThrough,
	/// Get…Pointer and Cast helpers in this class likewise only hand back or reinterpret the
	/// address.
	/// </summary>
	internal static unsafe ave* PassThroughAve(ave* _Arg)
	{
		return _Arg;
	}

	internal static unsafe BhbSlot** PassThroughBhbHandle(BhbSlot** _Arg)
	{
		return _Arg;
	}

	internal static unsafe baa* PassThroughBaa(baa* _Arg)
	{
		return _Arg;
	}

	internal static unsafe BhfSlot** PassThroughBhfHandle(BhfSlot** _Arg)
	{
		return _Arg;
	}

	internal static unsafe bag* PassThroughBag(bag* _Arg)
	{
		return _Arg;
	}

	internal static unsafe BezSlot** PassThroughBezHandle(BezSlot** _Arg)
	{
		return _Arg;
	}

	internal static unsafe awu* PassThroughAwu(awu* _Arg)
	{
		return _Arg;
	}

	internal static unsafe AvkBuffer* PassThroughAvk(AvkBuffer* _Arg)
	{
		return _Arg;
	}

	internal static unsafe auo* PassThroughAuo(auo* _Arg)
	{
		return _Arg;
	}

	internal static unsafe AusIterator* PassThroughAus(AusIterator* _Arg)
	{
		return _Arg;
	}

	internal static unsafe AuyIterator* PassThroughAuy(AuyIterator* _Arg)
	{
		return _Arg;
	}

	internal static unsafe AvkBuffer* PassThroughAvkCopy(AvkBuffer* _Arg)
	{
		return _Arg;
	}

	internal static unsafe void ForwardAtyPair(BctAllocator* e, AtyIterator* _Ptr, AtyIterator* e_)
	{
		amkn(_Ptr, e_);
	}

	internal static unsafe ArmIterator* PassThroughArm(ArmIterator* _Val)
	{
		return _Val;
	}

	/// <summary>
	/// Swaps through a temporary, so if both pointers address the same value it ends up unchanged.
	/// </summary>
	internal static unsafe void SwapUlongValues(ulong* _Left, ulong* _Right)
	{
		ulong num = *_Left;
		*_Left = *_Right;
		*_Right = num;
	}

	internal static unsafe ArdIterator* PassThroughArd(ArdIterator* _Val)
	{
		return _Val;
	}

	/// <summary>
	/// Reads each argument as a stored address and divides the byte distance by 8, the size of one
	/// pointer element. For example, first at 0x1000 and last at 0x1028 are 40 bytes apart, giving
	/// 5. The three counters below follow the same rule.
	/// </summary>
	internal static unsafe long CountAvdElements(avd** _First, avd** _Last)
	{
		return *((long*)_Last) - *((long*)_First) >> 3;
	}

	internal static unsafe long CountBedElements(BedIterator** _First, BedIterator** _Last)
	{
		return *((long*)_Last) - *((long*)_First) >> 3;
	}

	internal static unsafe long CountBejElements(BejIterator** _First, BejIterator** _Last)
	{
		return *((long*)_Last) - *((long*)_First) >> 3;
	}

	internal static unsafe long CountAwtElements(AwtIterator** _First, AwtIterator** _Last)
	{
		return *((long*)_Last) - *((long*)_First) >> 3;
	}

	internal static unsafe awi* PassThroughAwi(awi* _e)
	{
		return _e;
	}

	internal static unsafe axc* PassThroughAxc(axc* _e)
	{
		return _e;
	}

	internal static unsafe BciIterator** PassThroughBciHandle(BciIterator** _Arg)
	{
		return _Arg;
	}

	internal static unsafe void CopyUlongValue(AzxAllocator* e, ulong* _Ptr, ulong* _e)
	{
		*_Ptr = *_e;
	}

	internal static unsafe azd* PassThroughAzd(azd* _Arg)
	{
		return _Arg;
	}

	internal static unsafe azz* PassThroughAzz(azz* _Arg)
	{
		return _Arg;
	}

	internal static unsafe baf* PassThroughBaf(baf* _Arg)
	{
		return _Arg;
	}

	internal static unsafe baw* PassThroughBaw(baw* _Arg)
	{
		return _Arg;
	}

	internal static unsafe ave* PassThroughAveAlt(ave* _Arg)
	{
		return _Arg;
	}

	internal static unsafe baa* PassThroughBaaAlt(baa* _Arg)
	{
		return _Arg;
	}

	internal static unsafe bag* PassThroughBagAlt(bag* _Arg)
	{
		return _Arg;
	}

	internal static unsafe awu* PassThroughAwuAlt(awu* _Arg)
	{
		return _Arg;
	}

	internal static unsafe avd* PassThroughAvdPointer(avd* _Ptr)
	{
		return _Ptr;
	}

	internal static unsafe avd* OffsetAvdPointer(avd* _Src, long _Offset)
	{
		return _Src;
	}

	internal static unsafe void AssignAvdIterator(avd** _It, avd* _UIt)
	{
		*_It = _UIt;
	}

	internal static unsafe BedIterator* GetBedPointer(BedIterator* _Ptr)
	{
		return _Ptr;
	}

	internal static unsafe BedIterator* OffsetBedPointer(BedIterator* _Src, long _Offset)
	{
		return _Src;
	}

	internal static unsafe void AssignBedIterator(BedIterator** _It, BedIterator* _UIt)
	{
		*_It = _UIt;
	}

	internal static unsafe BejIterator* GetBejPointer(BejIterator* _Ptr)
	{
		return _Ptr;
	}

	internal static unsafe BejIterator* OffsetBejPointer(BejIterator* _Src, long _Offset)
	{
		return _Src;
	}

	internal static unsafe void AssignBejIterator(BejIterator** _It, BejIterator* _UIt)
	{
		*_It = _UIt;
	}

	internal static unsafe AwtIterator* GetAwtPointer(AwtIterator* _Ptr)
	{
		return _Ptr;
	}

	internal static unsafe AwtIterator* OffsetAwtPointer(AwtIterator* _Src, long _Offset)
	{
		return _Src;
	}

	internal static unsafe void AssignAwtIterator(AwtIterator** _It, AwtIterator* _UIt)
	{
		*_It = _UIt;
	}

	/// <summary>
	/// Returns the old pointer and stores the new one, which is read through _New_val and cast. The
	/// old pointer is not released here, so whatever it needs is left to the caller.
	/// </summary>
	internal static unsafe AzlSlot* ExchangeAzlPointer(AzlSlot** _Val, void** _New_val)
	{
		AzlSlot* num = *_Val;
		*_Val = (AzlSlot*)(*_New_val);
		return num;
	}

	internal static unsafe AzvSlot* ExchangeAzvPointer(AzvSlot** _Val, void** _New_val)
	{
		AzvSlot* num = *_Val;
		*_Val = (AzvSlot*)(*_New_val);
		return num;
	}

	internal static unsafe AryIterator* PassThroughAry(AryIterator* _Val)
	{
		return _Val;
	}

	internal static unsafe PKEllipse* PassThroughEllipse(PKEllipse* _Arg)
	{
		return _Arg;
	}

	internal static unsafe blf* PassThroughBlf(blf* _Arg)
	{
		return _Arg;
	}

	internal static unsafe blg* PassThroughBlg(blg* _Arg)
	{
		return _Arg;
	}

	internal static unsafe blh* PassThroughBlh(blh* _Arg)
	{
		return _Arg;
	}

	internal static unsafe bli* PassThroughBli(bli* _Arg)
	{
		return _Arg;
	}

	internal static unsafe avd* PassThroughAvdArg(avd* _Arg)
	{
		return _Arg;
	}

	internal static unsafe BedIterator* PassThroughBedArg(BedIterator* _Arg)
	{
		return _Arg;
	}

	internal static unsafe BejIterator* PassThroughBejArg(BejIterator* _Arg)
	{
		return _Arg;
	}

	internal static unsafe AwtIterator* PassThroughAwtArg(AwtIterator* _Arg)
	{
		return _Arg;
	}

	internal static unsafe AnyElement* PassThroughAny(AnyElement* _Arg)
	{
		return _Arg;
	}

	internal static unsafe GqHandle* PassThroughGq(GqHandle* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Compares only the single char each pointer addresses, not whole strings.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool CharPointersEqual(sbyte* _Left, sbyte* _Right)
	{
		return *_Left == *_Right;
	}

	internal static unsafe sbyte ReadSbyteMeta(int* _Meta)
	{
		return (sbyte)(*_Meta);
	}

	/// <summary>
	/// Maps the -1 marker to 0 and passes any other value through: -1 gives 0, and 7 gives 7.
	/// </summary>
	internal static unsafe int ReadMetaOrZero(int* _Meta)
	{
		int num = *_Meta;
		return (num == -1) ? 0 : num;
	}

	/// <summary>
	/// Casting through byte first zero-extends the char, so a char of -1 yields 255 rather than -1,
	/// and results lie in 0..255.
	/// </summary>
	internal static unsafe int ReadCharAsByte(sbyte* _Ch)
	{
		return (byte)(*_Ch);
	}

	/// <summary>
	/// Returns -1, the same value that ReadMetaOrZero turns into 0.
	/// </summary>
	internal static int NoPosition()
	{
		return -1;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IntPointersEqual(int* _Left, int* _Right)
	{
		return *_Left == *_Right;
	}

	internal static unsafe LeastSquareThrdExtremalVectors* PassThroughThrdExtremal(LeastSquareThrdExtremalVectors* _e)
	{
		return _e;
	}

	internal static unsafe void NoOpThrdExtremal(LeastSquareThrdExtremalVectors* _e)
	{
	}

	internal static unsafe LeastSquareSixdExtremalVectors* PassThroughSixdExtremal(LeastSquareSixdExtremalVectors* _e)
	{
		return _e;
	}

	internal static unsafe void NoOpSixdExtremal(LeastSquareSixdExtremalVectors* _e)
	{
	}

	/// <summary>
	/// Zeroes only the first four bytes of the sample and leaves the rest as found. It returns the
	/// same pointer so calls can be chained.
	/// </summary>
	internal static unsafe LeastSquareSurfaceSample* InitLeastSquareSurfaceSample(LeastSquareSurfaceSample* _e)
	{
		*((int*)_e) = 0;
		return _e;
	}

	internal static unsafe void ResetLeastSquareSurfaceSample(LeastSquareSurfaceSample* _e)
	{
		*((int*)_e) = 0;
	}

	internal static unsafe void NoOpThrdCoordFrame(ThrdCoordFrame* _e)
	{
	}

	internal static unsafe void NoOpLinearCircle(LinearAlgebraCircle* _e)
	{
	}

	internal static unsafe void NoOpThrdSurfaceEvaluation(ThrdSurfaceEvaluation* _e)
	{
	}

	/// <summary>
	/// Passes the plane's storage to afnp as a ThrdCoordFrame, so the plane must begin with that
	/// frame's layout.
	/// </summary>
	internal static unsafe LinearAlgebraPlane* InitLinearPlane(LinearAlgebraPlane* _e)
	{
		Module1.afnp((ThrdCoordFrame*)_e);
		return _e;
	}

	internal static unsafe void NoOpLinearPlane(LinearAlgebraPlane* _e)
	{
	}

	internal static unsafe void NoOpLinearCylinder(LinearAlgebraCylinder* _e)
	{
	}

	internal static unsafe void NoOpLinearCone(LinearAlgebraCone* _e)
	{
	}

	internal static unsafe void NoOpLinearSphere(LinearAlgebraSphere* _e)
	{
	}

	internal static unsafe void NoOpLinearTorus(LinearAlgebraTorus* _e)
	{
	}

	internal static unsafe void NoOpLeastSquareOptions(LeastSquareOptions* _e)
	{
	}

	internal static unsafe void NoOpLeastSquareSurfaceEval(LeastSquareSurfaceEval* _e)
	{
	}

	/// <summary>
	/// Hands the byte count to malloc. Blocks from here are paired with FreeMemory, which passes
	/// them to free.
	/// </summary>
	internal static unsafe void* AllocateMemory(int memSize)
	{
		return malloc((ulong)memSize);
	}

	internal static unsafe void FreeMemory(void* memBlock)
	{
		free(memBlock);
	}

	internal static void IncrementCounter()
	{
		qmn++;
	}

	/// <summary>
	/// Brings an angle into [0, 2π] in place by adding or subtracting whole turns. The two loop
	/// tests reduce to "still negative" and "still above 2π". For example, -7.0 becomes about
	/// -0.717 after one turn and then about 5.566, while 7.0 becomes about 0.717. An angle of
	/// exactly 2π is left as is.
	/// </summary>
	internal static unsafe void NormalizeAngleRadians(double* U)
	{
		if (*U < 0.0)
		{
			double d;
			do
			{
				d = *U + 6.283185307179586;
				*U = d;
			}
			while (!(d > 0.0) && d < 0.0);
		}
		if (*U > 6.283185307179586)
		{
			double d2;
			do
			{
				d2 = *U - 6.283185307179586;
				*U = d2;
			}
			while (!(d2 < 6.283185307179586) && d2 > 6.283185307179586);
		}
	}

	/// <summary>
	/// Returns afql's result for the point samples, and afql writes the center, radius, angle range
	/// and deviation through the given pointers.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool FitCircleSamples(int numSamples, alw* pointSamples, alw* normalSamples, double* circleCenter, double* circleRadius, double* circleAngleRange, double* circleDeviation)
	{
		return afql(numSamples, pointSamples, circleCenter, circleRadius, circleAngleRange, circleDeviation);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool TestConeCylinderTangency(double acceptTolerance, LinearAlgebraCone* evalCone, double* evalURange, double* evalVRange, double evalTolerance, LinearAlgebraCylinder* evalCylinder)
	{
		return false;
	}

	/// <summary>
	/// Runs two passes. Pass 0 fills startTangencyFaceEdgePairs from the loft set's start pairs and
	/// the first section's curves, and pass 1 fills endTangencyFaceEdgePairs from the end pairs and
	/// the last section. isForInner picks the inner standalone curves. Both ref lists are replaced
	/// by fresh lists even when nothing matches, and the method returns true when either list got
	/// at least one pair.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool PrepareTangencyFaceEdgePairsOpen([MarshalAs(UnmanagedType.U1)] bool isForInner, ILoftSet loftSet, ref IList<Pair<IFace, IEdge>> startTangencyFaceEdgePairs, ref IList<Pair<IFace, IEdge>> endTangencyFaceEdgePairs)
	{
		object obj = null;
		int num = 0;
		IList<Pair<ITrimmedCurve, object>> standaloneCurves = null;
		do
		{
			// Each pass creates a new list and assigns it to the ref argument before filling it,
			// so later adds show up in the caller's list.
			IList<Pair<IFace, IEdge>> list = new List<Pair<IFace, IEdge>>();
			if (num == 0)
			{
				obj = loftSet.StartTangencyFaceEdgePairs;
				startTangencyFaceEdgePairs = list;
				if (isForInner)
				{
					standaloneCurves = loftSet[0].StandaloneCurvesInner;
				}
				else
				{
					standaloneCurves = loftSet[0].StandaloneCurves;
				}
			}
			else if (num == 1)
			{
				obj = loftSet.EndTangencyFaceEdgePairs;
				endTangencyFaceEdgePairs = list;
				if (isForInner)
				{
					standaloneCurves = loftSet[loftSet.SectionsCount - 1].StandaloneCurvesInner;
				}
				else
				{
					standaloneCurves = loftSet[loftSet.SectionsCount - 1].StandaloneCurves;
				}
			}
			// A null or empty source list leaves this pass's output list empty.
			if (obj != null && 0 != ((IList<Pair<IFace, IEdge>>)obj).Count)
			{
				int count = ((IList<Pair<IFace, IEdge>>)obj).Count;
				int num2 = 0;
				if (0 < count)
				{
					do
					{
						// Keeps a pair only when its edge equals the first standalone curve's
						// First. For example, with three start pairs where only the second edge
						// matches, the start list ends with that one pair.
						if (standaloneCurves[0].First.Equals(((IList<Pair<IFace, IEdge>>)obj)[num2].Second))
						{
							Pair<IFace, IEdge> item = ((IList<Pair<IFace, IEdge>>)obj)[num2];
							list.Add(item);
						}
						num2++;
					}
					while (num2 < count);
				}
			}
			else
			{
				_ = EmptyList<Pair<IFace, IEdge>>.Default;
			}
			num++;
		}
		while (num < 2);
		return startTangencyFaceEdgePairs.Count > 0 || endTangencyFaceEdgePairs.Count > 0;
	}

	/// <summary>
	/// Forwards to the overload, passing Accuracy.LengthAccuracy as the extra tolerance argument.
	/// </summary>
	internal static unsafe int CreateSketch(ICollection<ITrimmedCurve> sketch, [MarshalAs(UnmanagedType.U1)] bool splitPeriodic, int* startVertex, int* endVertex, ICopyEdgeTracker tracker)
	{
		double lengthAccuracy = Accuracy.LengthAccuracy;
		return Module1.CreateSketch(sketch, splitPeriodic, startVertex, endVertex, tracker, lengthAccuracy);
	}

	internal static unsafe void ReleaseBndResource(bnd* _e)
	{
		Module1.afrw(_e);
	}

	/// <summary>
	/// Maps a sweep status number to its constant name. Codes 21580–21599 and 26160 are covered,
	/// and any other value yields "Unknown sweep fault.".
	/// </summary>
	internal static string SweepFaultMessage(int sweepFault)
	{
		switch (sweepFault)
		{
			case 21580:
				return "PK_BODY_sweep_ok_c";
			case 21581:
				return "PK_BODY_sweep_failure_c";
			case 21582:
				return "PK_BODY_sweep_bad_path_c";
			case 21583:
				return "PK_BODY_sweep_bad_profile_c";
			case 21584:
				return "PK_BODY_sweep_surf_failure_c";
			case 21585:
				return "PK_BODY_sweep_curve_failure_c";
			case 21586:
				return "PK_BODY_sweep_check_failure_c";
			case 21587:
				return "PK_BODY_sweep_geom_self_int_c";
			case 21588:
				return "PK_BODY_sweep_topol_self_int_c";
			case 21589:
				return "PK_BODY_sweep_geom_degen_c";
			case 21590:
				return "PK_BODY_sweep_small_profile_c";
			case 21591:
				return "PK_BODY_sweep_bad_vertex_c";
			case 21592:
				return "PK_BODY_sweep_bad_lock_dir_c";
			case 21593:
				return "PK_BODY_sweep_non_c2_c";
			case 21594:
				return "PK_BODY_sweep_bad_guide_c";
			case 21595:
				return "PK_BODY_sweep_bad_match_c";
			case 21596:
				return "PK_BODY_sweep_bad_trim_point_c";
			case 21597:
				return "PK_BODY_sweep_non_g1_failure_c";
			case 21598:
				return "PK_BODY_sweep_repaired_c";
			case 21599:
				return "PK_BODY_sweep_bad_lock_face_c";
			case 26160:
				return "PK_BODY_sweep_torsion_failure_c";
			default:
				return "Unknown sweep fault.";
		}
	}

	/// <summary>
	/// Hands the block to afsh, following the same pattern as the other Release helpers.
	/// </summary>
	internal static unsafe void ReleaseBne(bne* _e)
	{
		Module1.afsh(_e);
	}

	/// <summary>
	/// Treats the logger as a NativeBlock24D2 and hands it to aftm, the same routine ReleaseBni
	/// uses.
	/// </summary>
	internal static unsafe void ForwardErrorLogger(ErrorLogger* _e)
	{
		Module1.aftm((NativeBlock24D2*)_e);
	}

	/// <summary>
	/// Succeeds only for a collection of exactly one curve whose underlying Curve is an
	/// IPointCurve. oPointCurve is null on every false return.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool TryGetPointCurve(ICollection<ITrimmedCurve> iProfileCurves, ref IPointCurve oPointCurve)
	{
		oPointCurve = null;
		if (iProfileCurves.Count != 1)
		{
			return false;
		}
		using (IEnumerator<ITrimmedCurve> enumerator = iProfileCurves.GetEnumerator())
		{
			IPointCurve pointCurve;
			while (enumerator.MoveNext())
			{
				if (null != (pointCurve = enumerator.Current.Curve as IPointCurve))
				{
					oPointCurve = pointCurve;
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Returns the array base stored in the first field, the same address GetVertexMatchAt gives
	/// for i = 0.
	/// </summary>
	internal static unsafe PK_BODY_vertex_match_s* GetVertexMatchStart(bnf* _e)
	{
		return *(PK_BODY_vertex_match_s**)_e;
	}

	/// <summary>
	/// Steps 16 bytes per element from the stored base. For example, i = 3 gives base + 48.
	/// </summary>
	internal static unsafe PK_BODY_vertex_match_s* GetVertexMatchAt(bnf* _e, int i)
	{
		return (PK_BODY_vertex_match_s*)(i * 16L + *(long*)_e);
	}

	internal static unsafe void ReleaseBnfHandle(bnf* _e)
	{
		// Passes the address stored in the block's first field to ahup, not the block's own
		// address.
		ahup(*(void**)_e);
	}

	internal static unsafe void ReleaseBnhEntity(CompactId* _e)
	{
		ahuj(*(int*)_e);
	}

	/// <summary>
	/// Copies the entity number into the id's first four bytes and returns the id pointer.
	/// GetBnhEntityPointer exposes those same bytes.
	/// </summary>
	internal static unsafe CompactId* SetBnhEntity(CompactId* _e, int* entity)
	{
		*((int*)_e) = *entity;
		return _e;
	}

	internal static unsafe int* GetBnhEntityPointer(CompactId* _e)
	{
		return (int*)_e;
	}

	internal static unsafe void ReleaseBni(NativeBlock24D2* _e)
	{
		Module1.aftm(_e);
	}

	internal static unsafe bnj* CastBniToBnj(NativeBlock24D2* _e)
	{
		return (bnj*)_e;
	}

	internal static unsafe bnj* CastBnkToBnj(NativeBlockThree* _e)
	{
		return (bnj*)_e;
	}

	internal static unsafe bnl* CastBniToBnl(NativeBlock24D2* _e)
	{
		return (bnl*)_e;
	}

	internal static unsafe void NoOpBni(NativeBlock24D2* _e)
	{
	}

	internal static unsafe bnl* CastBnkToBnl(NativeBlockThree* _e)
	{
		return (bnl*)_e;
	}

	internal static unsafe bnl* PassThroughBnl(bnl* _e)
	{
		return _e;
	}

	internal static unsafe bnm* PassThroughBnm(bnm* _Ptr)
	{
		return _Ptr;
	}

	/// <summary>
	/// Returns the status from PK_CURVE_make_curve_reversed. The reversed curve's tag is written
	/// through oCurve, and the input curve is passed by value.
	/// </summary>
	internal static unsafe int ReverseCurveCopy(int* iCurve, int* oCurve)
	{
		return PK_CURVE_make_curve_reversed(*iCurve, oCurve);
	}

	internal static unsafe void ReleaseBnq(bnq* _e)
	{
		afup(_e);
	}

	internal static unsafe void ReleaseBnr(NativeBlock56* _e)
	{
		afur(_e);
	}

	/// <summary>
	/// The element address is the stored base plus _Pos × 16. For example, _Pos 2 gives base + 32.
	/// </summary>
	internal static unsafe ElementPointer* OffsetBnsPointer(VectorBase* _e, ulong _Pos)
	{
		return (ElementPointer*)((long)(_Pos * 16UL) + *(long*)_e);
	}

	internal static unsafe ElementPointer* GetBnsStart(VectorBase* _e)
	{
		return *(ElementPointer**)_e;
	}

	internal static unsafe void ReleaseAbv(VectorBase* _e)
	{
		afuv(_e);
	}

	internal static unsafe ElementPointer** CastAbvToBnsPointer(VectorBase* _e)
	{
		return (ElementPointer**)_e;
	}

	internal static unsafe ElementPointer** CastAbvToBnsPointerAlt(VectorBase* _e)
	{
		return (ElementPointer**)_e;
	}

	internal static unsafe VectorProxy* CastAbvToBnt(VectorBase* _e)
	{
		return (VectorProxy*)_e;
	}

	internal static unsafe VectorProxy* CastBnuToBnt(bnu* _e)
	{
		return (VectorProxy*)_e;
	}

	internal static unsafe VectorProxy* CastAbvToBntAlt(VectorBase* _e)
	{
		return (VectorProxy*)_e;
	}

	internal static unsafe NodeRef* CastAbvToBnv(VectorBase* _e)
	{
		return (NodeRef*)_e;
	}

	internal static unsafe void NoOpAbv(VectorBase* _e)
	{
	}

	internal static unsafe void NoOpAbvRange(VectorBase* _e, ElementPointer* _First, ElementPointer* _Last)
	{
	}

	internal static unsafe VectorProxy* CastBnuToBntAlt(bnu* _e)
	{
		return (VectorProxy*)_e;
	}

	internal static unsafe NodeRef* CastBnuToBnv(bnu* _e)
	{
		return (NodeRef*)_e;
	}

	internal static unsafe void NoOpBnsRange(ElementPointer* _First, ElementPointer* _Last, NodeRef* _Al)
	{
	}

	internal static unsafe void NoOpAbvRangeAlt(VectorBase* _e, ElementPointer* _First, ElementPointer* _Last)
	{
	}

	internal static unsafe NodeRef* PassThroughBnv(NodeRef* _e)
	{
		return _e;
	}

	internal static unsafe void MoveBnsRange(VectorBase* _e, ElementPointer* _First, ElementPointer* _Last, ElementPointer* _Dest)
	{
		afvx(_First, _Last, _Dest, (NodeRef*)_e);
	}

	/// <summary>
	/// The limit equals ulong.MaxValue / 16, the largest count of 16-byte elements whose byte size
	/// still fits in a ulong.
	/// </summary>
	internal static unsafe ulong GetMaxBnsCount(VectorBase* _e)
	{
		return 1152921504606846975uL;
	}

	internal static unsafe ElementPointer* AllocateBnsBuffer(NodeRef* _e, ulong _Count)
	{
		ulong num;
		if (_Count <= 1152921504606846975uL)
		{
			num = _Count * 16;
		}
		else
		{
			num = ulong.MaxValue;
		}
		ElementPointer* result;
		if (num >= 4096uL)
		{
			result = (ElementPointer*)urv(num);
		}
		else
		{
			void* ptr;
			if (num != 0uL)
			{
				ptr = @new(num);
			}
			else
			{
				ptr = null;
			}
			result = (ElementPointer*)ptr;
		}
		return result;
	}

	internal static unsafe ulong GetMaxBnvCount(NodeRef* _e)
	{
		return 1152921504606846975uL;
	}

	internal static unsafe NodeRef* CastAbvToBnvAlt(VectorBase* _e)
	{
		return (NodeRef*)_e;
	}

	internal static unsafe void MoveBnsRangeAlloc(VectorBase* _e, ElementPointer* _First, ElementPointer* _Last, ElementPointer* _Dest, AllocTag _Tag)
	{
		afvx(_First, _Last, _Dest, (NodeRef*)_e);
	}

	internal static unsafe NodeRef* CastBnuToBnvAlt(bnu* _e)
	{
		return (NodeRef*)_e;
	}

	/// <summary>
	/// Works like the 8-byte counters but shifts by 4 for 16-byte elements, so addresses 64 bytes
	/// apart give 4.
	/// </summary>
	internal static unsafe long CountBnsElements(ElementPointer** _First, ElementPointer** _Last)
	{
		return *(long*)_Last - *(long*)_First >> 4;
	}

	internal static unsafe void NoOpBnx(bnx* _e)
	{
	}

	internal static unsafe ElementPointer* PassThroughBnsPtr(ElementPointer* _Ptr)
	{
		return _Ptr;
	}

	internal static unsafe ElementPointer* OffsetBnsSource(ElementPointer* _Src, long _Offset)
	{
		return _Src;
	}

	internal static unsafe ElementPointer* PassThroughBnsArg(ElementPointer* _Arg)
	{
		return _Arg;
	}

	internal static unsafe void AssignBnsIterator(ElementPointer** _It, ElementPointer* _UIt)
	{
		*_It = _UIt;
	}

	internal static unsafe ElementPointer* PassThroughBnsPtrAlt(ElementPointer* _Ptr)
	{
		return _Ptr;
	}

	internal static unsafe ElementPointer* PassThroughBnsArgAlt(ElementPointer* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Checks candidates in a fixed order and returns the first that holds a Schema folder. The
	/// order is: the executable's directory, which must also hold pskernel.dll; baseFolder\x64; the
	/// OBLALIO_TRANSLATORS variable plus \x64; Translators\x64 five levels above the executable;
	/// and baseFolder itself with pskernel.dll. If none fits, it traces a message and returns the
	/// executable's directory anyway.
	/// </summary>
	internal static string GetPSchemaFolderLocation(string baseFolder)
	{
		string text = Path.GetDirectoryName(Application.ExecutablePath);
		if (File.Exists(text + "\\pskernel.dll") && Directory.Exists(text + "\\Schema"))
		{
			return text;
		}
		string candidate = baseFolder + "\\x64";
		if (Directory.Exists(candidate + "\\Schema"))
		{
			return candidate;
		}
		string environmentVariable = Environment.GetEnvironmentVariable("OBLALIO_TRANSLATORS");
		if (!string.IsNullOrEmpty(environmentVariable))
		{
			string text2 = environmentVariable + "\\x64";
			if (Directory.Exists(text2 + "\\Schema"))
			{
				// This Trace output is compiled in because TRACE is defined at the top.
				Trace.WriteLine("Overriding translator directory with " + environmentVariable + ", pSchemaFolderLocation is " + text2);
				return text2;
			}
		}
		// Strips up to five trailing path segments, so C:\a\b\c\d\e\f\bin becomes C:\a\b. Once no
		// backslash is left past the first character, later rounds change nothing but still count
		// down.
		string text3 = text;
		uint num = 5u;
		do
		{
			int num2 = text3.LastIndexOf('\\');
			if (num2 > 0)
			{
				text3 = text3.Substring(0, num2);
			}
			num--;
		}
		while (num > 0);
		candidate = text3 + "\\Translators\\x64";
		if (Directory.Exists(candidate + "\\Schema"))
		{
			return candidate;
		}
		if (!string.IsNullOrEmpty(baseFolder) && File.Exists(baseFolder + "\\pskernel.dll") && Directory.Exists(baseFolder + "\\Schema"))
		{
			return baseFolder;
		}
		Trace.WriteLine("Couldn't find pSchema folder location. Currently " + text);
		return text;
	}

	/// <summary>
	/// Builds ApplicationData\OblaLio\ParasolidJournals using the platform separator. It only
	/// builds the path and does not create the folder.
	/// </summary>
	internal static string GetParasolidJournalDir()
	{
		string folderPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
		folderPath += Path.DirectorySeparatorChar + "OblaLio";
		return Path.Combine(folderPath, "ParasolidJournals");
	}

	/// <summary>
	/// qyt enables abort tracking and qys records that an abort was seen. This method and
	/// ResetTrackingFlagsAlt both clear the two flags.
	/// </summary>
	internal static void ResetTrackingFlags()
	{
		qyt = false;
		qys = false;
	}

	/// <summary>
	/// Enabling also clears qys, so an abort seen in an earlier run does not carry over.
	/// </summary>
	internal static void EnableAbortTracking()
	{
		qyt = true;
		qys = false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsTrackingEnabled()
	{
		return qyt;
	}

	internal static void ResetTrackingFlagsAlt()
	{
		qyt = false;
		qys = false;
	}

	/// <summary>
	/// Does nothing unless tracking is enabled. PK_SESSION_abort(1) is called on every poll, even
	/// after qys is set, and a return of 0 sets qys. Once true, qys stays true until a reset or
	/// re-enable.
	/// </summary>
	internal static void UpdateAbortFlag()
	{
		if (qyt)
		{
			qys = (PK_SESSION_abort(1) == 0 || qys);
		}
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsAbortedTracking()
	{
		// True only while tracking is enabled and an abort has been recorded, so a reset also
		// clears this result.
		return qyt && qys;
	}

	/// <summary>
	/// Maps a fill-hole status from 22080 to 22097 to its constant name, mostly with an
	/// explanation. Unlike SweepFaultMessage, any other status yields an empty string.
	/// </summary>
	internal static unsafe string sGetStatusMessage(int* status)
	{
		string text = "";
		switch (*status)
		{
			case 22080:
				text = "PK_fill_hole_ok_c";
				break;
			case 22081:
				text = "PK_fill_hole_bad_edge_c : An edge has been supplied which is not on the boundary of a hole.";
				break;
			case 22082:
				text = "PK_fill_hole_duplicate_c : duplicate edges supplied.";
				break;
			case 22083:
				text = "PK_fill_hole_vertex_c : more than two edges meet at vertex geometry";
				break;
			case 22084:
				text = "PK_fill_hole_too_many_loops_c: more than one loop of edge geometry";
				break;
			case 22085:
				text = "PK_fill_hole_gap_c : gap in supplied boundary edges";
				break;
			case 22086:
				text = "PK_fill_hole_no_edge_on_target_c : none of the supplied edges is an edge of the target body";
				break;
			case 22087:
				text = "PK_fill_hole_cant_match_body_c : can't match any edges with a body";
				break;
			case 22088:
				text = "PK_fill_hole_cant_match_edge_c : can't match edge or portion of edge with a face";
				break;
			case 22089:
				text = "PK_fill_hole_too_small_c : the fill sheet body is too small to cover the hole";
				break;
			case 22090:
				text = "PK_fill_hole_unknown_c : internal unspecified failure";
				break;
			case 22091:
				text = "PK_fill_hole_face_c : succeeded, but invalid face(s) have been produced";
				break;
			case 22092:
				text = "PK_fill_hole_face_face_c : succeeded, but a face-face inconsistency has been produced";
				break;
			case 22093:
				text = "PK_fill_hole_not_smooth_c: boundary of hole is not smooth";
				break;
			case 22094:
				text = "PK_fill_hole_too_complex_c : no suitable fill method exists";
				break;
			case 22095:
				text = "PK_fill_hole_didnt_converge_c : failed to converge to a single face solution; this status may be returned when using either the PK_fill_hole_opt_perf_c or PK_fill_hole_opt_quality_c 'optimise' options";
				break;
			case 22096:
				text = "PK_fill_hole_supp_not_smooth_c: A supplied supporting body does not meet the boundary smoothly where required.";
				break;
			case 22097:
				text = "PK_fill_hole_bdry_general_c : the boundary of the hole is non-manifold i.e. a boundary edge non-manifold or has incident non-manifold edges.";
				break;
		}
		return text;
	}

	/// <summary>
	/// Returns true when every curve's start meets some curve's end or another curve's start, and
	/// every curve's end meets some curve's start or another curve's end. An empty collection
	/// returns true. Each endpoint scans the whole collection, so cost grows with the square of the
	/// count. For example, A from P to Q and B from Q to P pass, but A alone from P to Q fails
	/// because P meets nothing.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool AreCurvesConnected(ICollection<ITrimmedCurve> trimmedCurves)
	{
		using (IEnumerator<ITrimmedCurve> enumerator = trimmedCurves.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				ITrimmedCurve current = enumerator.Current;
				Point3D startPoint = current.StartPoint;
				bool flag = false;
				using (IEnumerator<ITrimmedCurve> enumerator2 = trimmedCurves.GetEnumerator())
				{
					while (enumerator2.MoveNext())
					{
						ITrimmedCurve current2 = enumerator2.Current;
						// A closed curve passes through its own end. Matching a curve's own start
						// is excluded by the Equals check, since it would always hold. Two curves
						// whose starts meet also count as joined.
						if (startPoint.Equals(current2.EndPoint) || (!current.Equals(current2) && startPoint.Equals(current2.StartPoint)))
						{
							flag = true;
							break;
						}
					}
				}
				if (!flag)
				{
					return false;
				}
				startPoint = current.EndPoint;
				flag = false;
				using (IEnumerator<ITrimmedCurve> enumerator2 = trimmedCurves.GetEnumerator())
				{
					while (enumerator2.MoveNext())
					{
						ITrimmedCurve current3 = enumerator2.Current;
						if (startPoint.Equals(current3.StartPoint) || (!current.Equals(current3) && startPoint.Equals(current3.EndPoint)))
						{
							flag = true;
							break;
						}
					}
				}
				if (!flag)
				{
					return false;
				}
			}
		}
		return true;
	}

	internal static unsafe PK_range_1_r_s* GetRangeStart(tu* _e)
	{
		return *(PK_range_1_r_s**)_e;
	}

	internal static unsafe PSB_BODY_edge_chain_r_s** CastBoaToEdgeChainPointer(boa* _e)
	{
		return (PSB_BODY_edge_chain_r_s**)_e;
	}

	/// <summary>
	/// Steps 24 bytes per edge-chain record from the stored base. For example, i = 2 gives base +
	/// 48.
	/// </summary>
	internal static unsafe PSB_BODY_edge_chain_r_s* OffsetEdgeChain(boa* _e, int i)
	{
		return (PSB_BODY_edge_chain_r_s*)(i * 24L + *(long*)_e);
	}

	internal static unsafe void ReleaseBob(bob* _e)
	{
		afye(_e);
	}

	/// <summary>
	/// Reads the int pointer held in the first field, whereas CastNhToPointerPointer returns the
	/// field's own address.
	/// </summary>
	internal static unsafe int* GetNhPointer(ElementSource* _e)
	{
		return *(int**)_e;
	}

	internal static unsafe int** CastNhToPointerPointer(ElementSource* _e)
	{
		return (int**)_e;
	}

	internal static unsafe PK_INTERVAL_s* GetIntervalStart(bod* _e)
	{
		return *(PK_INTERVAL_s**)_e;
	}

	/// <summary>
	/// Steps 16 bytes per interval from the stored base. For example, i = 5 gives base + 80.
	/// </summary>
	internal static unsafe PK_INTERVAL_s* OffsetInterval(bod* _e, int i)
	{
		return (PK_INTERVAL_s*)(i * 16L + *(long*)_e);
	}

	/// <summary>
	/// Like ReleaseBnfHandle, hands the stored array address to ahup rather than the block itself.
	/// </summary>
	internal static unsafe void ReleaseBod(bod* _e)
	{
		ahup(*(void**)_e);
	}

	internal static unsafe ElementRef* GetBofPointer(ContainerBase* _e)
	{
		return *(ElementRef**)_e;
	}
}
