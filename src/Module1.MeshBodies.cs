/*
 * Static helpers for mesh and solid-body work, most of them thin wrappers over native memory
 * layouts. Many reinterpret one layout pointer as another, or read the 8-byte base address stored
 * in a struct and step to element i by a fixed stride. A second group manages owned PKGeom and
 * PKTopol pointers kept in 8-byte slots, destroying and deleting the old object when a slot is
 * replaced or released. A third group keeps an IExpressionBundle in a native slot through a
 * GCHandle: allocate or copy the handle first, then read or set its target, then free it once. The
 * managed routines convert a mesh into a sheet body, give boundary curves a common winding, merge
 * overlapping face groups and write a lattice as Scheme text.
 */
#define TRACE

using System;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

using NativeLayouts;
using OblaLio.Geometry;
using OblaLio.Modeler;
using OblaLio.Collections;

using PKGeom = PKUtils.Geom.PKGeom;
using PKTopol = PKUtils.Modeler.PKTopol;

internal partial class Module1
{
    /// <summary>
    /// Does no work of its own; TidyContainer does the release.
    /// </summary>
    internal static unsafe void ReleaseContainer(ContainerBase* self)
    {
        TidyContainer(self);
    }

    /// <summary>
    /// The first 8 bytes of self hold the base address of a buffer of 4-byte ints, and element i
    /// sits at base + i*4, so i = 3 gives base + 12. There is no bounds check, so i must lie inside
    /// the buffer.
    /// </summary>
    internal static unsafe int* GetElementPointer(ElementSource* self, int i)
    {
        return (int*)(*(long*)self + i * 4L);
    }

    internal static unsafe ElementRef** AsFirstPointerArray(ContainerBase* self)
    {
        // This and the casts that follow only reinterpret the same address as another layout type;
        // nothing is copied or checked, and the result aliases the argument.
        return (ElementRef**)self;
    }

    internal static unsafe BogHandle* ToBogPointer(ContainerBase* self)
    {
        return (BogHandle*)self;
    }

    internal static unsafe BogHandle* ToBogPointerFromBoh(BohHandle* self)
    {
        return (BogHandle*)self;
    }

    internal static unsafe AllocatorRef* ToBoiPointer(ContainerBase* self)
    {
        return (AllocatorRef*)self;
    }

    internal static unsafe void ClearContainer(ContainerBase* self)
    {
    }

    internal static unsafe void ClearRange(ContainerBase* self, ElementRef* _First, ElementRef* _Last)
    {
    }

    internal static unsafe AllocatorRef* ToBoiPointerFromBoh(BohHandle* self)
    {
        return (AllocatorRef*)self;
    }

    internal static unsafe void DestroyRange(ElementRef* _First, ElementRef* _Last, AllocatorRef* _Al)
    {
    }

    /// <summary>
    /// Reads the storage address kept in the first 8 bytes and calls FreeStorage only when it is
    /// non-zero, so an empty buffer does nothing; the slot itself is left holding the old value.
    /// </summary>
    internal static unsafe void FreeBuffer(BufferHandle* self)
    {
        ulong storage = (ulong)(*(long*)self);
        if (storage != 0ul)
        {
            FreeStorage(storage);
        }
    }

    internal static unsafe AllocatorRef* PassThroughBoi(AllocatorRef* self)
    {
        return self;
    }

    internal static unsafe NodeRef* PassThroughBnv2(NodeRef* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// The null-terminated sbyte message becomes a managed string on every call, even when cond is
    /// true.
    /// </summary>
    internal static unsafe void AssertWithMessage([MarshalAs(UnmanagedType.U1)] bool cond, sbyte* msg)
    {
        OblaLio.Debug.Assert(cond, new string(msg));
    }

    internal static unsafe void DebugWriteMessage(sbyte* msg)
    {
        OblaLio.Debug.Write(new string(msg));
    }

    /// <summary>
    /// Trace.WriteLine is compiled only when TRACE is defined, which the #define at the top of the
    /// file ensures.
    /// </summary>
    internal static unsafe void TraceWriteMessage(sbyte* msg)
    {
        System.Diagnostics.Trace.WriteLine(new string(msg));
    }

    /// <summary>
    /// Works only when the default modeler is a MixedModeler; any other modeler raises
    /// NotImplementedException before the mesh is read.
    /// </summary>
    internal static ISolidBody CreateSolidBodyFromMesh(Point3D[] vertices, int[] faceData, [MarshalAs(UnmanagedType.U1)] bool mergeFaces, double scaleFactor)
    {
        OblaLio.MixedModeler mixedModeler = DefaultModeler.Modeler as OblaLio.MixedModeler;
        if (mixedModeler == null)
        {
            throw new NotImplementedException();
        }
        // The lightweight modeler builds a heavy body from the vertex array and face data at the
        // given scale; a null result is returned to the caller unchanged, with no sheet conversion
        // or merging.
        ISolidBody solidBody = mixedModeler.LightweightModeler.ConvertMeshBodyToHeavy(vertices, faceData, scaleFactor);
        if (solidBody == null)
        {
            return null;
        }
        // Turns the body into a sheet in place through its tag. The cast throws
        // InvalidCastException if the converter returned some other ISolidBody type.
        ParasolidBodyWrapper.ConvertToSheet(((ParasolidBodyWrapper)solidBody).GetTag());
        // Mergeable topology is deleted only on request and with no tracker passed, after the
        // sheet conversion has run.
        if (mergeFaces)
        {
            ((IBodyInternal)solidBody).DeleteMergeableTopology((ITracker)null);
        }
        return solidBody;
    }

    /// <summary>
    /// Gives every curve the same winding as the first one and changes the list in place; a null or
    /// empty list is left alone. Each curve's normal is approximated by crossing the chord from
    /// 0.25 to 0.5 of its parameter range with the chord from 0.5 to 0.75.
    /// </summary>
    internal static void OrientPeriodicCurves(IList<ITrimmedCurve> boundaryCurvesList)
    {
        if (boundaryCurvesList != null && boundaryCurvesList.Count != 0)
        {
            ITrimmedCurve curve = boundaryCurvesList[0];
            Point3D quarterPoint = curve.EvalProportion(0.25).Point;
            Point3D midPoint = curve.EvalProportion(0.5).Point;
            Point3D threeQuarterPoint = curve.EvalProportion(0.75).Point;
            Direction secondDirection = new Direction(midPoint, threeQuarterPoint);
            Direction firstDirection = new Direction(quarterPoint, midPoint);
            Direction referenceNormal = Direction.Cross(firstDirection, secondDirection);
            // A curve whose normal is more than π/2 from the reference is replaced by its
            // reversal. For example, a reference of +Z and a curve normal of −Z are π apart, so
            // that curve is reversed. A curve at exactly π/2 is kept.
            for (int i = 1; i < boundaryCurvesList.Count; i++)
            {
                ITrimmedCurve trimmedCurve = boundaryCurvesList[i];
                quarterPoint = trimmedCurve.EvalProportion(0.25).Point;
                midPoint = trimmedCurve.EvalProportion(0.5).Point;
                threeQuarterPoint = trimmedCurve.EvalProportion(0.75).Point;
                Direction curveSecondDirection = new Direction(midPoint, threeQuarterPoint);
                Direction curveFirstDirection = new Direction(quarterPoint, midPoint);
                Direction curveNormal = Direction.Cross(curveFirstDirection, curveSecondDirection);
                if (AngleHelper.GetAngle(referenceNormal, curveNormal) > 1.5707963267948966)
                {
                    boundaryCurvesList[i] = TrimmedCurve.ReverseTrimmedCurve(boundaryCurvesList[i]);
                }
            }
        }
    }

    /// <summary>
    /// Gives the Euclidean distance; (0,0,0) to (1,2,2) gives sqrt(4+1+4) = 3.
    /// </summary>
    internal static double ComputeDistance3D(double x0, double y0, double z0, double x1, double y1, double z1)
    {
        double dx = x1 - x0;
        double dy = y1 - y0;
        double dz = z1 - z0;
        return Math.Sqrt(dy * dy + dx * dx + dz * dz);
    }

    /// <summary>
    /// Folds groups of faces from secondList into firstList. Groups of firstList are extended with
    /// Add, so they must be writable lists. When firstList is empty, secondList's groups are
    /// appended by reference without any merging.
    /// </summary>
    internal static void MergeFaceLists(IList<IList<IFace>> firstList, IList<IList<IFace>> secondList)
    {
        if (secondList.Count != 0)
        {
            if (firstList.Count == 0)
            {
                foreach (IList<IFace> face in secondList)
                {
                    firstList.Add(face);
                }
                return;
            }
            // For each incoming group, the first of its faces found in any existing group chooses
            // the target: the lowest index that contains that face. For example, firstList [[A,B]]
            // and group [B,C] give [[A,B,C]], and group [D] is appended as a new group.
            foreach (IList<IFace> face in secondList)
            {
                bool found = false;
                int foundIndex = -1;
                foreach (IFace item in face)
                {
                    for (int i = 0; i < firstList.Count; i++)
                    {
                        if (firstList[i].Contains(item))
                        {
                            found = true;
                            foundIndex = i;
                            break;
                        }
                    }
                    if (!found)
                    {
                        continue;
                    }
                    // All faces of the group not yet in the target are added. Only this one target
                    // grows, so other existing groups that share faces with the incoming group
                    // stay separate.
                    foreach (IFace item2 in face)
                    {
                        if (!firstList[foundIndex].Contains(item2))
                        {
                            firstList[foundIndex].Add(item2);
                        }
                    }
                    break;
                }
                if (!found)
                {
                    firstList.Add(face);
                }
            }
        }
    }

    /// <summary>
    /// The same address serves as both the comparator and the node allocator for EraseTree.
    /// </summary>
    internal static unsafe void ResetTree(TreeRoot* self)
    {
        EraseTree((TreeCompare*)self, (TreeNodeAllocator*)self);
    }

    /// <summary>
    /// Writes three Scheme definitions to a fixed file path, replacing any existing file: a list of
    /// (position x y z) entries, a list of edges as index pairs into positions, and the radius.
    /// Numbers are written with default string conversion.
    /// </summary>
    internal static void writeLatticeToScheme(Point3D[] positions, Pair<int, int>[] edges, double radius)
    {
        using (StreamWriter sw = new StreamWriter("c:\\temp\\lattice.scm"))
        {
            sw.WriteLine("(define positions (list");

            for (int i = 0; i < positions.Length; i++)
            {
                sw.WriteLine(string.Concat("\t(position ", positions[i].X, " ", positions[i].Y, " ", positions[i].Z, ")"));
            }
            // WriteLine adds its own newline after the embedded "\n", which leaves a blank line
            // between sections.
            sw.WriteLine("))" + "\n");
            sw.WriteLine("(define edges (list");

            for (int j = 0; j < edges.Length; j++)
            {
                sw.WriteLine("\t" + edges[j].First + " " + edges[j].Second);
            }

            sw.WriteLine("))" + "\n");
            sw.WriteLine("(define radius " + radius + ")" + "\n");
            sw.Close();
        }
    }

    /// <summary>
    /// Forwards to the shared progress instance and passes its return value back unchanged.
    /// </summary>
    internal static unsafe int ReportProgress(int step, sbyte* message)
    {
        return OblaLio.ParasolidWrapperProgress.Instance.Progress(step, message);
    }

    /// <summary>
    /// The 8 bytes at self hold a GCHandle's IntPtr. Converting it back and reading Target returns
    /// the managed object that the handle keeps alive. The slot must hold a live handle from
    /// AllocateHandle, AllocateNullHandle or CopyHandle; a freed, zeroed slot throws
    /// InvalidOperationException on conversion. A null target returns null, and a target of another
    /// type throws on the cast.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe IExpressionBundle GetExpressionBundle(ExpressionHandle* self)
    {
        IntPtr intPtr = new IntPtr(*(long*)self);
        GCHandle gchandle = (GCHandle)intPtr;
        return (IExpressionBundle)gchandle.Target;
    }

    /// <summary>
    /// Copies the object, not the handle: self's existing handle is re-pointed at other's target,
    /// so the two handles stay separate and must each be freed. No handle is allocated, so self
    /// must already hold a live one.
    /// </summary>
    internal static unsafe ExpressionHandle* SetExpressionBundle(ExpressionHandle* self, ExpressionHandle* other)
    {
        IntPtr intPtr;
        IExpressionBundle expressionBundle = ReadExpressionBundle(other);
        intPtr = new IntPtr(*(long*)self);
        GCHandle gchandle = (GCHandle)intPtr;
        gchandle.Target = expressionBundle;
        return self;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void FreeHandle(ExpressionHandle* self)
    {
        IntPtr intPtr = new IntPtr(*(long*)self);
        GCHandle gchandle = (GCHandle)intPtr;
        gchandle.Free();
        *(long*)self = 0L;
    }

    [SpecialName]
    internal static unsafe ExpressionHandle* CopyHandle(ExpressionHandle* self, ExpressionHandle* other)
    {
        IntPtr intPtr = new IntPtr(*(long*)other);
        IntPtr intPtr2;
        GCHandle gchandle = (GCHandle)intPtr;
        intPtr2 = GCHandle.ToIntPtr(GCHandle.Alloc(gchandle.Target));
        *(long*)self = intPtr2.ToInt64();
        return self;
    }

    /// <summary>
    /// A normal GCHandle keeps t reachable until FreeHandle is called on this slot.
    /// </summary>
    internal static unsafe ExpressionHandle* AllocateHandle(ExpressionHandle* self, IExpressionBundle t)
    {
        IntPtr intPtr = GCHandle.ToIntPtr(GCHandle.Alloc(t));
        *(long*)self = intPtr.ToInt64();
        return self;
    }

    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static unsafe ExpressionHandle* AllocateNullHandle(ExpressionHandle* self)
    {
        IntPtr intPtr = GCHandle.ToIntPtr(GCHandle.Alloc(null));
        *(long*)self = intPtr.ToInt64();
        return self;
    }

    internal static unsafe void ResetPairNode(PairNode* self)
    {
        EraseTree((TreeCompare*)self, (TreeNodeAllocator*)self);
    }

    /// <summary>
    /// Returns the address stored in self plus 16 bytes.
    /// </summary>
    internal static unsafe int* GetOffset16(OffsetRef* self)
    {
        return (int*)(*(long*)self + 16L);
    }

    /// <summary>
    /// Copies the 8-byte pointer value from self into target and returns target.
    /// </summary>
    internal static unsafe OffsetRef* AssignPointer(SourcePtr* self, OffsetRef* target)
    {
        *(long*)target = *(long*)self;
        return target;
    }

    /// <summary>
    /// Clash records are 20 bytes apart, so i = 2 gives base + 40.
    /// </summary>
    internal static unsafe PK_TOPOL_clash_s* GetClashSlot(ClashSlot* self, int i)
    {
        return (PK_TOPOL_clash_s*)(*(long*)self + i * 20L);
    }

    /// <summary>
    /// Slots are 8 bytes apart, so _Pos = 3 gives base + 24.
    /// </summary>
    internal static unsafe GeomSlot* GetItemAt(ItemVector* self, ulong _Pos)
    {
        return (GeomSlot*)(*(long*)self + (long)(_Pos * 8ul));
    }

    internal static unsafe void PlaceItem(ItemVector* self, GeomSlot* _Val)
    {
        PushBackItem(self, _Val);
    }

    internal static unsafe void ClearItems(ItemVector* self)
    {
        TidyStorage(self);
    }

    internal static unsafe ItemAllocator* PassThroughBou(ItemAllocator* self)
    {
        return self;
    }

    /// <summary>
    /// Returns the base address itself; GetGuideControlAt adds 72 bytes per element, so i = 1 gives
    /// base + 72.
    /// </summary>
    internal static unsafe PK_sweep_guide_control_s* GetGuideControlBegin(GuideControlArray* self)
    {
        return *(PK_sweep_guide_control_s**)self;
    }

    internal static unsafe PK_sweep_guide_control_s* GetGuideControlAt(GuideControlArray* self, int i)
    {
        return (PK_sweep_guide_control_s*)(*(long*)self + i * 72L);
    }

    /// <summary>
    /// Frees the buffer at the stored base address; the slot is left holding that address.
    /// </summary>
    internal static unsafe void ReleaseGuideControls(GuideControlArray* self)
    {
        FreeMemory(*(long*)self);
    }

    internal static unsafe void AssignItem(ItemCollection* self, ItemValue* _Val)
    {
        PushBackValue(self, _Val);
    }

    internal static unsafe void ClearAxp(CollectionA* self)
    {
        TidyCollectionA(self);
    }

    internal static unsafe void ClearAsh(CollectionB* self)
    {
        TidyCollectionB(self);
    }

    internal static unsafe void ClearAxv(CollectionC* self)
    {
        TidyCollectionC(self);
    }

    internal static unsafe void ClearAxx(CollectionD* self)
    {
        TidyCollectionD(self);
    }

    /// <summary>
    /// Same 8-byte stride as GetItemAt: _Pos = 3 gives base + 24.
    /// </summary>
    internal static unsafe ulong* GetSlotPointer(AmaElement* self, ulong _Pos)
    {
        return (ulong*)(*(long*)self + (long)(_Pos * 8ul));
    }

    /// <summary>
    /// The new pointer is stored before the old object is destroyed, so self never points at freed
    /// memory. Passing the pointer self already holds would destroy the object that self keeps. A
    /// null old pointer is skipped.
    /// </summary>
    internal static unsafe void ReplaceTopol(TopolHolder* self, PKTopol* _Ptr)
    {
        PKTopol* ptr = *(PKTopol**)self;
        *(PKTopol**)self = _Ptr;
        if (ptr != null)
        {
            DestructTopol(ptr);
            delete((void*)ptr, 4ul);
        }
    }

    internal static unsafe PKTopol* GetTopol(TopolHolder* self)
    {
        return *(PKTopol**)self;
    }

    /// <summary>
    /// Destroys and deletes the held object without clearing the slot, so the holder must not be
    /// read afterward.
    /// </summary>
    internal static unsafe void ReleaseTopol(TopolHolder* self)
    {
        PKTopol* ptr = *(PKTopol**)self;
        if (ptr != null)
        {
            DestructTopol(ptr);
            delete((void*)ptr, 4ul);
        }
    }

    /// <summary>
    /// Hands ownership to the caller: the slot is zeroed, so a later DeleteGeom on it finds null
    /// and does nothing.
    /// </summary>
    internal static unsafe PKGeom* TakeGeom(GeomSlot* self)
    {
        PKGeom* geom = *(PKGeom**)self;
        *(long*)self = 0L;
        return geom;
    }

    /// <summary>
    /// This read and the two after it are identical; none of them changes ownership.
    /// </summary>
    internal static unsafe PKGeom* PeekGeom(GeomSlot* self)
    {
        return *(PKGeom**)self;
    }

    internal static unsafe PKGeom* ViewGeom(GeomSlot* self)
    {
        return *(PKGeom**)self;
    }

    internal static unsafe PKGeom* ReadGeomRef(GeomSlot* self)
    {
        return *(PKGeom**)self;
    }

    /// <summary>
    /// Destroys and deletes the 8-byte object but leaves its pointer in the slot.
    /// </summary>
    internal static unsafe void DeleteGeom(GeomSlot* self)
    {
        PKGeom* ptr = *(PKGeom**)self;
        if (ptr != null)
        {
            DestructGeom(ptr);
            delete((void*)ptr, 8ul);
        }
    }

    /// <summary>
    /// The self-check stops a self-move from zeroing the slot and then deleting nothing while
    /// losing nothing; otherwise _Right's pointer is taken, _Right is zeroed, and ReplaceGeom
    /// destroys self's old object.
    /// </summary>
    internal static unsafe GeomSlot* MoveAssignGeom(GeomSlot* self, GeomSlot* _Right)
    {
        if (self != _Right)
        {
            PKGeom* geom = *(PKGeom**)_Right;
            *(long*)_Right = 0L;
            ReplaceGeom(self, geom);
        }
        return self;
    }

    /// <summary>
    /// Entries are 48 bytes apart, so _Pos = 2 gives base + 96.
    /// </summary>
    internal static unsafe EntryRef* GetEntryAt48(EntryVector* self, ulong _Pos)
    {
        return (EntryRef*)(*(long*)self + (long)(_Pos * 48ul));
    }

    internal static unsafe void AssignByte(ByteContainer* self, byte* _Val)
    {
        PushBackByte(self, _Val);
    }

    /// <summary>
    /// Same lookup as GetExpressionBundle; SetExpressionBundle uses it to read the source target.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe IExpressionBundle ReadExpressionBundle(ExpressionHandle* self)
    {
        IntPtr intPtr = new IntPtr(*(long*)self);
        GCHandle gchandle = (GCHandle)intPtr;
        return (IExpressionBundle)gchandle.Target;
    }

    /// <summary>
    /// Constructs the list base in place at self and returns the same address.
    /// </summary>
    internal static unsafe ListHeader* ResetWl(ListHeader* self)
    {
        ConstructListBase((ListBase*)self);
        return self;
    }

    /// <summary>
    /// Points at the field 32 bytes into the node whose address is stored in self.
    /// </summary>
    internal static unsafe ValueSlot* GetBpbAt32(ValueNodeRef* self)
    {
        return (ValueSlot*)(*(long*)self + 32L);
    }

    internal static unsafe TreeCompare* ToBpcPointer(PairNode* self)
    {
        return (TreeCompare*)self;
    }

    internal static unsafe TreeNodeAllocator* ToBpdPointer(PairNode* self)
    {
        return (TreeNodeAllocator*)self;
    }

    internal static unsafe PKGeom** AsGeomPointerArray(GeomPointerVector* self)
    {
        return (PKGeom**)self;
    }

    internal static unsafe PKGeom** AsGeomPointerArrayAlt(GeomPointerVector* self)
    {
        return (PKGeom**)self;
    }

    internal static unsafe GeomAllocator* ToBpfPointer(GeomPointerVector* self)
    {
        return (GeomAllocator*)self;
    }

    internal static unsafe PKTopol** AsTopolPointerArray(TopolPointerVector* self)
    {
        return (PKTopol**)self;
    }

    internal static unsafe TopolAllocator* ToBphPointer(TopolPointerVector* self)
    {
        return (TopolAllocator*)self;
    }

    internal static unsafe GeomSlot** AsBotPointerArray(ItemVector* self)
    {
        return (GeomSlot**)self;
    }

    internal static unsafe GeomSlot** AsBotPointerArrayAlt(ItemVector* self)
    {
        return (GeomSlot**)self;
    }

    internal static unsafe ItemAllocatorRef* ToBpiPointer(ItemVector* self)
    {
        return (ItemAllocatorRef*)self;
    }

    internal static unsafe ItemAllocator* ToBouPointer(ItemVector* self)
    {
        return (ItemAllocator*)self;
    }

    internal static unsafe void ClearRangeBot(ItemVector* self, GeomSlot* _First, GeomSlot* _Last)
    {
    }

    internal static unsafe void ClearRangeAat(ItemCollection* self, ItemValue* _First, ItemValue* _Last)
    {
    }

    internal static unsafe PKTopol* GetTopolValue(TopolHolder* self)
    {
        return *(PKTopol**)self;
    }

    /// <summary>
    /// The allocator argument is not used; a null pointer is ignored, and anything else is
    /// destroyed and deleted as a 4-byte block.
    /// </summary>
    internal static unsafe void DeleteTopol(TopolAllocator* self, PKTopol* _Ptr)
    {
        if (_Ptr != null)
        {
            DestructTopol(_Ptr);
            delete((void*)_Ptr, 4ul);
        }
    }

    /// <summary>
    /// Same store-then-destroy order as ReplaceTopol, applied to an 8-byte geometry object.
    /// </summary>
    internal static unsafe void ReplaceGeom(GeomSlot* self, PKGeom* _Ptr)
    {
        PKGeom* ptr = *(PKGeom**)self;
        *(PKGeom**)self = _Ptr;
        if (ptr != null)
        {
            DestructGeom(ptr);
            delete((void*)ptr, 8ul);
        }
    }

    internal static unsafe void DeleteGeomPtr(GeomAllocator* self, PKGeom* _Ptr)
    {
        if (_Ptr != null)
        {
            DestructGeom(_Ptr);
            delete((void*)_Ptr, 8ul);
        }
    }

    /// <summary>
    /// The destructor always runs. Bit 0 of flags decides whether the memory is also freed: flags =
    /// 0 only destructs, flags = 1 destructs and deletes. The same address is returned in either
    /// case.
    /// </summary>
    internal static unsafe void* ReleaseTopolBlock(PKTopol* self, uint flags)
    {
        DestructTopol(self);
        if ((flags & 1u) != 0u)
        {
            delete((void*)self, 4ul);
        }
        return (void*)self;
    }

    /// <summary>
    /// Same flag rule as ReleaseTopolBlock, applied to an 8-byte geometry object.
    /// </summary>
    internal static unsafe void* ReleaseGeomBlock(PKGeom* self, uint flags)
    {
        DestructGeom(self);
        if ((flags & 1u) != 0u)
        {
            delete((void*)self, 8ul);
        }
        return (void*)self;
    }

    internal static unsafe ValueSlot* PassThroughBpb(ValueSlot* _Val)
    {
        return _Val;
    }

    internal static unsafe PairCast* ToBplPointer(PairSource* self)
    {
        return (PairCast*)self;
    }

    internal static unsafe TreeCompare* ToBpcFromBpl(PairCast* self)
    {
        return (TreeCompare*)self;
    }

    internal static unsafe TreeNodeAllocator* ToBpdFromBpl(PairCast* self)
    {
        return (TreeNodeAllocator*)self;
    }

    internal static unsafe ValueSlot* GetBpbAt32Alt(ValueNodeRef* self)
    {
        return (ValueSlot*)(*(long*)self + 32L);
    }

    /// <summary>
    /// Stores the address of a newly created head node in the first 8 bytes of the pair node.
    /// </summary>
    internal static unsafe void AssignBpdFromNode(PairNode* self)
    {
        *(long*)self = (long)CreateHeadNode((TreeNodeAllocator*)self);
    }

    internal static unsafe PKGeom** AsGeomPointerArrayBpm(GeomVectorSource* self)
    {
        return (PKGeom**)self;
    }

    internal static unsafe PKGeom** AsGeomPointerArrayBpmAlt(GeomVectorSource* self)
    {
        return (PKGeom**)self;
    }

    internal static unsafe GeomAllocator* ToBpfFromBpm(GeomVectorSource* self)
    {
        return (GeomAllocator*)self;
    }

    internal static unsafe ItemAllocatorRef* ToBpiFromBpn(ItemSource* self)
    {
        return (ItemAllocatorRef*)self;
    }

    internal static unsafe ItemAllocator* ToBouFromBpn(ItemSource* self)
    {
        return (ItemAllocator*)self;
    }

    internal static unsafe PKTopol** AsTopolPointerArrayBpo(TopolVectorSource* self)
    {
        return (PKTopol**)self;
    }

    internal static unsafe TopolAllocator* ToBphFromBpo(TopolVectorSource* self)
    {
        return (TopolAllocator*)self;
    }

    internal static unsafe PKTopol** AsTopolPointerArrayAlt(TopolPointerVector* self)
    {
        return (PKTopol**)self;
    }

    internal static unsafe ItemAllocatorRef* ToBpiFromBon(ItemVector* self)
    {
        return (ItemAllocatorRef*)self;
    }

    internal static unsafe void ClearBon(ItemVector* self)
    {
    }

    internal static unsafe CollectionARef* ToBfnPointer(CollectionA* self)
    {
        return (CollectionARef*)self;
    }

    internal static unsafe void ClearAxpState(CollectionA* self)
    {
    }

    internal static unsafe CollectionBRef* ToBfrPointer(CollectionB* self)
    {
        return (CollectionBRef*)self;
    }

    internal static unsafe void ClearAshState(CollectionB* self)
    {
    }

    internal static unsafe CollectionCRef* ToBfuPointer(CollectionC* self)
    {
        return (CollectionCRef*)self;
    }

    internal static unsafe void ClearAxvState(CollectionC* self)
    {
    }

    internal static unsafe CollectionDRef* ToBfxPointer(CollectionD* self)
    {
        return (CollectionDRef*)self;
    }

    internal static unsafe void ClearAxxState(CollectionD* self)
    {
    }

    internal static unsafe ValueSlot* GetBpbFromBol(ValueHolder* self)
    {
        return (ValueSlot*)(*(long*)self + 32L);
    }

    internal static unsafe ItemAllocatorRef* ToBpiFromBpn2(ItemSource* self)
    {
        return (ItemAllocatorRef*)self;
    }

    internal static unsafe PKTopol** AsTopolPointerArrayBpo2(TopolVectorSource* self)
    {
        return (PKTopol**)self;
    }

    internal static unsafe CollectionARef* ToBfnFromBfm(CollectionASource* self)
    {
        return (CollectionARef*)self;
    }

    internal static unsafe CollectionBRef* ToBfrFromBfp(CollectionBSource* self)
    {
        return (CollectionBRef*)self;
    }

    internal static unsafe CollectionCRef* ToBfuFromBfs(CollectionCSource* self)
    {
        return (CollectionCRef*)self;
    }

    internal static unsafe CollectionDRef* ToBfxFromBfv(CollectionDSource* self)
    {
        return (CollectionDRef*)self;
    }

    /// <summary>
    /// Clears the slot without destroying the object it held, so ownership must already rest
    /// elsewhere.
    /// </summary>
    internal static unsafe TopolHolder* ZeroTopol(TopolHolder* self)
    {
        *(long*)self = 0L;
        return self;
    }

    /// <summary>
    /// Overwrites the slot without deleting what it held, so it is meant for empty or
    /// already-released slots.
    /// </summary>
    internal static unsafe GeomSlot* AssignGeom(GeomSlot* self, PKGeom* _Ptr)
    {
        *(PKGeom**)self = _Ptr;
        return self;
    }

    /// <summary>
    /// pointData is not used; the point is built in place at _Ptr from the three dereferenced
    /// coordinates.
    /// </summary>
    internal static unsafe void SetPointCoordinates(PointData* pointData, PKPoint* _Ptr, double* x, double* y, double* z)
    {
        ConstructPoint(_Ptr, *x, *y, *z);
    }

    /// <summary>
    /// A default tag and false are passed through to LocateNode, which fills result.
    /// </summary>
    internal static unsafe TreeNodeRef* FindNode(TreeNodeSource* self, TreeNodeRef* result, int* _Val)
    {
        _Not_a_node_tag notANodeTag = default(_Not_a_node_tag);
        LocateNode(self, result, false, _Val, notANodeTag);
        return result;
    }

    internal static unsafe MapEntryRef* FindMapEntry(TreeRoot* self, MapEntryRef* result, int* _Keyval)
    {
        FindEntry(self, result, _Keyval);
        return result;
    }

    internal static unsafe ValueRef* PassThroughXh(ValueRef* _Val)
    {
        return _Val;
    }

    internal static unsafe GeomSlot* PassThroughGeomA(GeomSlot* _Arg)
    {
        return _Arg;
    }

    internal static unsafe GeomSlot* PassThroughGeomB(GeomSlot* _Arg)
    {
        return _Arg;
    }

    internal static unsafe GeomSlot* PassThroughGeomC(GeomSlot* _Ptr)
    {
        return _Ptr;
    }

    /// <summary>
    /// Moves the pointer from source into _Ptr and zeroes source. The allocator is not used, and
    /// _Ptr's old contents are overwritten without being deleted, so _Ptr should be uninitialized
    /// storage.
    /// </summary>
    internal static unsafe void MoveGeomOut(ItemAllocator* allocator, GeomSlot* _Ptr, GeomSlot* source)
    {
        PKGeom* ptr = *(PKGeom**)source;
        *(long*)source = 0L;
        *(PKGeom**)_Ptr = ptr;
    }

    internal static unsafe ItemValue* PassThroughAatA(ItemValue* _Arg)
    {
        return _Arg;
    }

    internal static unsafe ItemValue* PassThroughAatB(ItemValue* _Arg)
    {
        return _Arg;
    }

    internal static unsafe GeomSlot* PassThroughBotValue(GeomSlot* _Val)
    {
        return _Val;
    }

    internal static unsafe GeomAllocator* PassThroughBpf(GeomAllocator* _Arg)
    {
        return _Arg;
    }

    internal static unsafe byte* PassThroughByte(byte* _Arg)
    {
        return _Arg;
    }

    internal static unsafe void CopyByte(ByteAllocator* allocator, byte* _Ptr, byte* source)
    {
        *_Ptr = *source;
    }

    internal static unsafe ValueSlot* PassThroughBpbValue(ValueSlot* _Val)
    {
        return _Val;
    }

    internal static unsafe BprNode* AllocateBprNodes(TreeNodeAllocator* self, ulong _Count)
    {
        ulong byteCount = _Count * 88ul;
        void* memory;
        if (209622091746699450ul < _Count)
        {
            memory = AllocateLarge(ulong.MaxValue);
        }
        else if (byteCount >= 4096ul)
        {
            memory = AllocateLarge(byteCount);
        }
        else if (byteCount != 0ul)
        {
            memory = @new(byteCount);
        }
        else
        {
            memory = null;
        }
        return (BprNode*)memory;
    }

    internal static unsafe XiRef* PassThroughXi(XiRef* self)
    {
        return self;
    }

    /// <summary>
    /// Passes the stored address to TidyStorage only when it is non-zero; the slot is not cleared.
    /// </summary>
    internal static unsafe void FreeBpsBuffer(BpsBuffer* self)
    {
        ulong storage = (ulong)(*(long*)self);
        if (storage != 0ul)
        {
            TidyStorage(storage);
        }
    }

    /// <summary>
    /// Both this and MoveBotRange call UninitializedMoveBot; this one discards the end pointer it
    /// returns.
    /// </summary>
    internal static unsafe void CopyBotRange(ItemVector* self, GeomSlot* _First, GeomSlot* _Last, GeomSlot* _Dest)
    {
        UninitializedMoveBot(_First, _Last, _Dest, (ItemAllocator*)self);
    }

    internal static unsafe GeomSlot* MoveBotRange(ItemVector* self, GeomSlot* _First, GeomSlot* _Last, GeomSlot* _Dest)
    {
        return UninitializedMoveBot(_First, _Last, _Dest, (ItemAllocator*)self);
    }

    /// <summary>
    /// 2305843009213693951 is 2^61 − 1, the largest count of 8-byte slots whose byte size fits in a
    /// ulong.
    /// </summary>
    internal static unsafe ulong GetMaxSizeBot(ItemVector* self)
    {
        return 2305843009213693951ul;
    }

    internal static unsafe GeomSlot* AllocateBotArray(ItemAllocator* self, ulong _Count)
    {
        ulong byteCount = _Count * 8ul;
        void* memory;
        if (2305843009213693951ul < _Count)
        {
            memory = AllocateLarge(ulong.MaxValue);
        }
        else if (byteCount >= 4096ul)
        {
            memory = AllocateLarge(byteCount);
        }
        else if (byteCount != 0ul)
        {
            memory = @new(byteCount);
        }
        else
        {
            memory = null;
        }
        return (GeomSlot*)memory;
    }

    internal static unsafe void CopyAatRange(ItemCollection* self, ItemValue* _First, ItemValue* _Last, ItemValue* _Dest)
    {
        UninitializedMoveAat(_First, _Last, _Dest, (AbdRef*)self);
    }

    internal static unsafe ItemValue* MoveAatRange(ItemCollection* self, ItemValue* _First, ItemValue* _Last, ItemValue* _Dest)
    {
        return UninitializedMoveAat(_First, _Last, _Dest, (AbdRef*)self);
    }

    internal static unsafe ulong GetMaxSizeAao(ItemCollection* self)
    {
        return 2305843009213693951ul;
    }

    internal static unsafe AbdRef* PassThroughAbd(AbdRef* self)
    {
        return self;
    }

    internal static unsafe void ClearAxpRange(CollectionA* self, NodeSlotA* _First, NodeSlotA* _Last)
    {
    }

    /// <summary>
    /// Value-constructs _Count elements starting at _Dest; the tag only selects this overload.
    /// </summary>
    internal static unsafe NodeSlotA* FillAxpRange(CollectionA* self, NodeSlotA* _Dest, ulong _Count, _Value_init_tag tag)
    {
        return ValueConstructRangeA(_Dest, _Count, (CollectionARef*)self);
    }

    internal static unsafe CollectionARef* PassThroughBfn(CollectionARef* self)
    {
        return self;
    }

    internal static unsafe BbpBuffer* PassThroughBbp(BbpBuffer* self)
    {
        return self;
    }

    internal static unsafe void ClearAshRange(CollectionB* self, NodeSlot* _First, NodeSlot* _Last)
    {
    }

    internal static unsafe NodeSlot* FillAshRange(CollectionB* self, NodeSlot* _Dest, ulong _Count, _Value_init_tag tag)
    {
        return ValueConstructRangeB(_Dest, _Count, (CollectionBRef*)self);
    }

    internal static unsafe CollectionBRef* PassThroughBfr(CollectionBRef* self)
    {
        return self;
    }

    internal static unsafe void ClearAxvRange(CollectionC* self, AsbIterator* _First, AsbIterator* _Last)
    {
    }

    internal static unsafe AsbIterator* FillAxvRange(CollectionC* self, AsbIterator* _Dest, ulong _Count, _Value_init_tag tag)
    {
        return ValueConstructRangeC(_Dest, _Count, (CollectionCRef*)self);
    }

    internal static unsafe CollectionCRef* PassThroughBfu(CollectionCRef* self)
    {
        return self;
    }

    internal static unsafe void ClearAxxRange(CollectionD* self, AqrIterator* _First, AqrIterator* _Last)
    {
    }

    internal static unsafe AqrIterator* FillAxxRange(CollectionD* self, AqrIterator* _Dest, ulong _Count, _Value_init_tag tag)
    {
        return ValueConstructRangeD(_Dest, _Count, (CollectionDRef*)self);
    }

    internal static unsafe CollectionDRef* PassThroughBfx(CollectionDRef* self)
    {
        return self;
    }

    /// <summary>
    /// Unlike MoveAssignGeom, this has no self-check and does not delete self's old object, so self
    /// should be empty. A self-move still leaves the slot intact, because the value is read before
    /// _Right is zeroed and is then written back.
    /// </summary>
    internal static unsafe GeomSlot* MoveAssignGeomValue(GeomSlot* self, GeomSlot* _Right)
    {
        PKGeom* geom = *(PKGeom**)_Right;
        *(long*)_Right = 0L;
        *(PKGeom**)self = geom;
        return self;
    }

    /// <summary>
    /// Passes the stored address to FreeBptStorage only when it is non-zero.
    /// </summary>
    internal static unsafe void FreeBptBuffer(BptBuffer* self)
    {
        ulong storage = (ulong)(*(long*)self);
        if (storage != 0ul)
        {
            FreeBptStorage(storage);
        }
    }

    internal static unsafe ulong GetMaxSizeBou(ItemAllocator* allocator)
    {
        return 2305843009213693951ul;
    }

    internal static unsafe ItemAllocator* ToBouFromBon(ItemVector* self)
    {
        return (ItemAllocator*)self;
    }

    /// <summary>
    /// The tag is ignored; the move is the same one CopyBotRange performs.
    /// </summary>
    internal static unsafe void CopyBotRangeWithTag(ItemVector* self, GeomSlot* _First, GeomSlot* _Last, GeomSlot* _Dest, AllocTag tag)
    {
        UninitializedMoveBot(_First, _Last, _Dest, (ItemAllocator*)self);
    }

    internal static unsafe ulong GetMaxSizeAbd(AbdRef* allocator)
    {
        return 2305843009213693951ul;
    }

    internal static unsafe void CopyAatRangeWithTag(ItemCollection* self, ItemValue* _First, ItemValue* _Last, ItemValue* _Dest, AllocTag tag)
    {
        UninitializedMoveAat(_First, _Last, _Dest, (AbdRef*)self);
    }

    internal static unsafe AqrIterator** AsAqrPointerArray(CollectionD* self)
    {
        return (AqrIterator**)self;
    }

    internal static unsafe ItemAllocator* ToBouFromBpn2(ItemSource* self)
    {
        return (ItemAllocator*)self;
    }

    internal static unsafe BbxRef* ToBbxPointer(CollectionD* self)
    {
        return (BbxRef*)self;
    }

    internal static unsafe BbxRef* ToBbxFromBfv(CollectionDSource* self)
    {
        return (BbxRef*)self;
    }

    /// <summary>
    /// Stores the pointer without deleting the previous one; AssignGeomPointer and AssignGeomWithDt
    /// below do the same, and _Dt is not used.
    /// </summary>
    internal static unsafe TopolPointerVector* AssignTopolPointer(TopolPointerVector* self, PKTopol* _Ptr)
    {
        *(PKTopol**)self = _Ptr;
        return self;
    }

    internal static unsafe GeomPointerVector* AssignGeomPointer(GeomPointerVector* self, PKGeom* _Ptr)
    {
        *(PKGeom**)self = _Ptr;
        return self;
    }

    internal static unsafe bool* PassThroughBool(bool* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Passes 88 as the size to delete, the size of one node.
    /// </summary>
    internal static unsafe void FreeBprNodes(TreeNodeAllocator* _Al, BprNode* _Ptr)
    {
        delete((void*)_Ptr, 88ul);
    }

    internal static unsafe ItemAllocator* PassThroughBouValue(ItemAllocator* _Arg)
    {
        return _Arg;
    }

    internal static unsafe AgpRef* PassThroughAgp(AgpRef* _Arg)
    {
        return _Arg;
    }

    internal static unsafe BprNode** PassThroughBprPointer(BprNode** _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Copies the 8-byte node pointer from source to _Ptr; the allocator is not used.
    /// </summary>
    internal static unsafe void CopyBprPointer(TreeNodeAllocator* allocator, BprNode** _Ptr, BprNode** source)
    {
        *(long*)_Ptr = *(long*)source;
    }

    /// <summary>
    /// Destroys the geometry owned by the slot; the slot keeps its pointer.
    /// </summary>
    internal static unsafe void DeleteBotItem(ItemAllocator* allocator, GeomSlot* _Ptr)
    {
        DeleteGeom(_Ptr);
    }

    internal static unsafe NodeSlotA* PassThroughAta(NodeSlotA* _Ptr)
    {
        return _Ptr;
    }

    internal static unsafe NodeSlot* PassThroughAqz(NodeSlot* _Ptr)
    {
        return _Ptr;
    }

    /// <summary>
    /// Runs the element's destructor only; the element's memory is not freed here.
    /// </summary>
    internal static unsafe void ReleaseAqz(CollectionBRef* allocator, NodeSlot* _Ptr)
    {
        DestructNodeSlot(_Ptr);
    }

    internal static unsafe AsbIterator* PassThroughAsb(AsbIterator* _Ptr)
    {
        return _Ptr;
    }

    internal static unsafe void ReleaseAsb(CollectionCRef* allocator, AsbIterator* _Ptr)
    {
        DestructAsbIterator(_Ptr);
    }

    internal static unsafe AqrIterator* PassThroughAqr(AqrIterator* _Ptr)
    {
        return _Ptr;
    }

    internal static unsafe void ReleaseAqr(CollectionDRef* allocator, AqrIterator* _Ptr)
    {
        DestructAqrIterator(_Ptr);
    }

    /// <summary>
    /// Reads the addresses stored at _First and _Last, subtracts them and shifts right by 3 to get
    /// a count of 8-byte slots. Subtraction binds tighter than the shift, so addresses 64 bytes
    /// apart give 8.
    /// </summary>
    internal static unsafe long CountBotRange(GeomSlot** _First, GeomSlot** _Last)
    {
        return *(long*)_Last - *(long*)_First >> 3;
    }

    internal static unsafe GeomPointerVector* AssignGeomWithDt(GeomPointerVector* self, PKGeom* _Ptr, GeomAllocator* _Dt)
    {
        *(PKGeom**)self = _Ptr;
        return self;
    }

    /// <summary>
    /// DeleteGeom first frees the geometry the slot owns. Then, when bit 0 of flags is set, the
    /// 8-byte slot itself is deleted; the address is returned either way.
    /// </summary>
    internal static unsafe void* ReleaseBotBlock(GeomSlot* self, uint flags)
    {
        DeleteGeom(self);
        if ((flags & 1u) != 0u)
        {
            delete((void*)self, 8ul);
        }
        return (void*)self;
    }
}
