/*
 * Computes the closest span between a trimmed curve and a bounded spatial object, and provides
 * thin helpers over native buffers used during meshing. The span search tries a point-curve case
 * first, then a line-to-line case, then the smallest span found over the curve's subcurves. The
 * mesh entry points forward to EdgeMeshesFromBodies or MeshesFromBodies, and
 * EdgeClashMeshesFromBodies runs ahau on the bodies first. Most other helpers treat a native
 * vector as raw memory whose first pointer-sized word is the base address. They address elements
 * by fixed byte strides, reinterpret pointers, size and route allocations, and count the elements
 * between two pointers.
 */
using System;
using System.Runtime.InteropServices;

using OblaLio.Foundation;
using OblaLio.Geometry;

using NativeLayouts;

internal partial class Module1
{
    // OblaLio dependency
    static internal Nullable<bool> TrimmedCurvePreProcessGetClosestSpan(
        ITrimmedCurve trimmedCurve,
        IBoundedSpatialWithExtremePointsAndSpan bounded,
        ref Point3D firstPoint,
        ref Point3D secondPoint,
        ref double distance
        )
    {
        // The result is three-state. True means a span was computed. False means subcurves existed
        // but none gave a span. Null means no case applied. The ref outputs are written only on
        // some paths, so callers should not assume all three are updated when true is returned.
        ILine curveLine2 = trimmedCurve.Curve as ILine;
        IPointCurve curvePoint1 = trimmedCurve.Curve as IPointCurve;
        // A point curve has a single location, its Origin. The span runs from that origin to its
        // projection onto bounded, and true is returned at once without checking the other cases.
        if (curvePoint1 != null)
        {  // (1) if trimmedCurve is a pointcurve
            Point3D point1 = curvePoint1.Origin;
            firstPoint = point1;
            Point3D point2 = bounded.ProjectPoint(curvePoint1.Origin);
            secondPoint = point2;
            // two points
            distance = (firstPoint - secondPoint).Magnitude;
            return true;
        }
        // The line-to-line case needs bounded to be a trimmed curve too, so that its underlying
        // Curve can be tested as a line. Any other bounded object falls through to the subcurve
        // search.
        ITrimmedCurve bound = bounded as ITrimmedCurve;
        if (bound != null)
        {
            ILine boundLine = bound.Curve as ILine;
            // Both curves must be lines, and at least one trimmed interval's Span must be no
            // shorter than End minus Start of Accuracy.LinearModelingRange. Two lines that fail
            // this span test skip this block and go on to the subcurve branch.
            if (curveLine2 != null && boundLine != null &&
                ((trimmedCurve.Interval.Span >= Accuracy.LinearModelingRange.End - Accuracy.LinearModelingRange.Start ||
                    bound.Interval.Span >= Accuracy.LinearModelingRange.End - Accuracy.LinearModelingRange.Start)))
            {   // if both trimmedCurve and bound are line curves
                Point3D origin1 = curveLine2.Origin;
                Point3D origin2 = boundLine.Origin;
                // Coincidence is tested before parallelism because coincident lines also pass the
                // parallel test. This path returns an exact zero and leaves firstPoint and
                // secondPoint as the caller passed them.
                if (GeometryComparisonHelper.CoincidentForms(curveLine2.CompareGeometry(bound)))
                {   // if line2 and bound are coincident, line | line segment
                    distance = 0;
                    return true;
                }
                // This test must come before the skew formula below. That formula divides by c² −
                // 1, where c is the dot product of the directions, and for unit-length directions
                // c² − 1 is zero exactly when they are parallel.
                if (curveLine2.Direction.IsParallelTo(boundLine.Direction))
                {   // if line2 and bound are parallel, line || line segment
                    // For parallel lines every point on one line is equally far from the other, so
                    // the origin of the curve's line is projected onto the bound line to give the
                    // pair.
                    firstPoint = origin1;
                    secondPoint = boundLine.ProjectPoint(origin1).Point;
                    distance = (firstPoint - secondPoint).Magnitude;
                    return true;
                }
                // minimum distance between the two skew lines
                Point3D line1 = curveLine2.Origin;
                Point3D line2 = boundLine.Origin;
                Direction line2Direction = boundLine.Direction;
                // With d1 and d2 the two directions, w = line2 − line1 and c = d1·d2, the closest
                // parameters are t = (c(w·d2) − w·d1)/(c² − 1) on the first line and s = (w·d2 −
                // c(w·d1))/(c² − 1) on the second. These come from requiring the joining vector to
                // be perpendicular to both directions. The 1f literal is widened to double.
                double product = Math.Pow(Vector.Dot(curveLine2.Direction, line2Direction), 2) - 1f;
                Direction direction1 = curveLine2.Direction;
                var array = (line2 - line1);
                Direction boundDirection = boundLine.Direction;
                Direction direction2 = boundLine.Direction;
                double product2exp = Vector.Dot(line2 - line1, direction2) * Vector.Dot(curveLine2.Direction, boundDirection);
                // num is the numerator of t; it is divided by product where vector is built below.
                double num = product2exp - Vector.Dot(array, direction1);
                Direction direction4 = boundLine.Direction;
                Direction direction5 = curveLine2.Direction;
                Direction direction3 = boundLine.Direction;
                // num2 is already the finished parameter s, since its division by product happens
                // on this line.
                double num2 = (Vector.Dot(line2 - line1, direction3) - Vector.Dot(direction5, direction4) * Vector.Dot(line2 - line1, direction5)) / product;
                Direction direction6 = curveLine2.Direction;
                Vector vector = num / product * direction6;
                // pointOnRay = line1 + t·d1. Neither t nor s is limited to either curve's
                // Interval, so both points lie on the unbounded lines.
                Point3D pointOnRay = line1 + vector;
                Direction direction7 = boundLine.Direction;
                Vector vector2 = num2 * direction7;
                // Example: line1 at (0,0,0) along x, line2 at (3,5,2) along y. Then c = 0, product
                // = −1, w·d1 = 3 and w·d2 = 5. So t = 3, giving (3,0,0), and s = −5, giving
                // (3,0,2). The joining vector is (0,0,2) and the distance is 2.
                Vector vector3 = line2 + vector2 - pointOnRay;
                // Only distance is written in the skew case; firstPoint and secondPoint keep their
                // incoming values.
                distance = vector3.Magnitude;
                return true;
            }
        }
        // This branch is reached when the curve is not a point curve and the line case was not
        // taken. Each subcurve is measured against bounded and the shortest successful span wins.
        if (trimmedCurve.SubCurves.Count > 0)
        {
            // value stays null until some subcurve succeeds. num is shared across iterations as
            // the ref output of TryGetClosestSpan.
            double? value = null;
            double num = 0;
            foreach (ITrimmedCurve fin in trimmedCurve.SubCurves)
            {
                Point3D point = default(Point3D);
                Point3D point2 = default(Point3D);
                // A subcurve whose span cannot be found is skipped rather than ending the search.
                if (!ParasolidUtility.TryGetClosestSpan(fin, bounded, ref point, ref point2, ref num))
                {
                    continue;
                }
                // A candidate replaces the best only if its distance is shorter by more than the
                // length tolerance. Example: spans 2.0, 1.5, 1.5 keep the second, because the
                // equal third does not test negative.
                if (value == null || Accuracy.LengthIsNegative(num - value.Value))
                {
                    value = num;
                    firstPoint = point;
                    secondPoint = point2;
                }
            }
            // Every subcurve failed, so false is returned and distance and both points are left
            // untouched.
            if (value == null)
            {
                return false;
            }
            distance = value.Value;
            return true;
        }
        // No case applied: the curve is not a point curve, the line case was not taken, and there
        // are no subcurves. An empty bool? (null) tells the caller that none of the ref outputs
        // were set.
        return new bool?();
    }

    /// <summary>
    /// Returns the same pointer unchanged.
    /// </summary>
    internal static unsafe NativeHandle* PassThroughHandle(NativeHandle* handle)
    {
        return handle;
    }

    /// <summary>
    /// The result is marshalled as a single byte. It is true when the history debug key is present
    /// or when smt is true.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool CheckDebug_PMARKS()
    {
        return OblaLio.DebugKeys.ContainsKey(OblaLio.DebugKeys.DebugParasolidHistory) || smt;
    }

    /// <summary>
    /// Same rule as CheckDebug_PMARKS, but keyed on the entity-leak debug key.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool CheckDebug_EntityLeaks()
    {
        return OblaLio.DebugKeys.ContainsKey(OblaLio.DebugKeys.DebugParasolidEntityLeaks) || smt;
    }

    /// <summary>
    /// Forwards to the static Face.DecacheData without arguments.
    /// </summary>
    internal static void DecacheFaceData2()
    {
        Face.DecacheData();
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool LoadPMI(string fileName)
    {
        return false;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool EdgeClashMeshesFromBodies(BodyCollection* bodies, PSAssemblyFacetHandled* facetHandle)
    {
        // ahau is run over the same collection with 0.001 before any mesh is built, so the meshing
        // below sees the collection after that call.
        ahau(bodies, 0.001);
        return EdgeMeshesFromBodies(bodies, facetHandle);
    }

    /// <summary>
    /// Forwards to MeshesFromBodies with the flag fixed to true. Bodies that the callee cannot
    /// handle are collected in failed.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool globalMeshesFromBodies(BodyCollection* bodies, NativeXyzArray* allXyzs, NativeTriArray* allTris, NativeTriArray* faceDelims, NativeSegArray* allSegs, NativeVertArray* allVerts, BodyCollection* failed)
    {
        return MeshesFromBodies(bodies, allXyzs, allTris, faceDelims, allSegs, allVerts, true, failed);
    }

    /// <summary>
    /// Facet-handle overload; it also fixes the flag to true.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool globalMeshesFromBodies(BodyCollection* bodies, PSAssemblyFacetHandled* facetHandle)
    {
        return MeshesFromBodies(bodies, facetHandle, true);
    }

    /// <summary>
    /// Same forwarding as globalMeshesFromBodies, but the caller chooses the flag; U1 marshals it
    /// as one byte.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ClashMeshesFromBodies(BodyCollection* bodies, PSAssemblyFacetHandled* facetHandle, [MarshalAs(UnmanagedType.U1)] bool globalMesh)
    {
        return MeshesFromBodies(bodies, facetHandle, globalMesh);
    }

    /// <summary>
    /// Reads the first pointer-sized field of source and returns it as an intPair pointer.
    /// </summary>
    internal static unsafe intPair* DerefPairSource(NativePairSource* source)
    {
        return *(intPair**)source;
    }

    /// <summary>
    /// Element address = base (read from the first word of vector) + index × 24 bytes. The int
    /// index is widened to long before multiplying, so index 3 gives base + 72.
    /// </summary>
    internal static unsafe PK_VECTOR_s* ElementAt24(NativeVector24* vector, int index)
    {
        return (PK_VECTOR_s*)(*(byte**)vector + index * 24L);
    }

    /// <summary>
    /// Stride of one byte per bool, so index 5 yields base + 5.
    /// </summary>
    internal static unsafe bool* BoolAt(NativeBoolArray* array, int index)
    {
        return (bool*)(*(byte**)array + index);
    }

    /// <summary>
    /// 16-byte stride; index 2 gives base + 32.
    /// </summary>
    internal static unsafe NativeXyz16* XyzAt(NativeXyzArray* array, int index)
    {
        return (NativeXyz16*)(*(byte**)array + index * 16L);
    }

    internal static unsafe NativeIterBqo* ThisIterBqo(NativeIterBqo* iterator)
    {
        return iterator;
    }

    /// <summary>
    /// Dereferences the handle's first word as a uint pointer.
    /// </summary>
    internal static unsafe uint* DerefUintHandle(NativeUintHandle* handle)
    {
        return *(uint**)handle;
    }

    /// <summary>
    /// position is in elements: position 10 addresses base + 40 bytes.
    /// </summary>
    internal static unsafe uint* UintAtPosition(NativeUintVector* vector, ulong position)
    {
        return (uint*)(*(byte**)vector + position * 4ul);
    }

    /// <summary>
    /// Copies the vector's base pointer (its first 8 bytes) into the iterator, so the iterator then
    /// addresses element 0.
    /// </summary>
    internal static unsafe NativeUintIterator* CopyUintIterator(NativeUintVector* vector, NativeUintIterator* iterator)
    {
        *(long*)iterator = *(long*)vector;
        return iterator;
    }

    /// <summary>
    /// Returns the base pointer, the same word CopyUintIterator copies.
    /// </summary>
    internal static unsafe uint* BeginUint(NativeUintVector* vector)
    {
        return *(uint**)vector;
    }

    /// <summary>
    /// Addition binds tighter than the shift, so this is ceil(count / 32): 0 gives 0, 32 gives 1
    /// and 33 gives 2.
    /// </summary>
    internal static ulong BitmapWordCount(ulong count)
    {
        return count + 31ul >> 5;
    }

    /// <summary>
    /// The constant equals long.MaxValue; the limit argument is not read.
    /// </summary>
    internal static unsafe ulong MaxElementCountBytes(NativeSizeLimit* limit)
    {
        return 9223372036854775807ul;
    }

    /// <summary>
    /// offset counts uint elements and is scaled to bytes, so −2 moves the stored pointer back 8
    /// bytes.
    /// </summary>
    internal static unsafe NativeUintIterator* AdvanceUintIterator(NativeUintIterator* iterator, long offset)
    {
        *(long*)iterator += offset * 4L;
        return iterator;
    }

    /// <summary>
    /// Stores pointer as the iterator's position; container is not read.
    /// </summary>
    internal static unsafe NativeUintIterator* InitUintIterator(NativeUintIterator* iterator, uint* pointer, _Container_base0* container)
    {
        *(uint**)iterator = pointer;
        return iterator;
    }

    internal static unsafe void ClearUintRange(NativeUintVector* vector, uint* first, uint* last)
    {
    }

    /// <summary>
    /// Equals ulong.MaxValue / 4 rounded down, the largest count whose byte size × 4 fits in a
    /// ulong; AllocateUints uses the same bound.
    /// </summary>
    internal static unsafe ulong MaxUintCount(NativeUintVector* vector)
    {
        return 4611686018427387903ul;
    }

    /// <summary>
    /// The bit iterator moves in whole 4-byte words, exactly like AdvanceUintIterator.
    /// </summary>
    internal static unsafe NativeBitIterator* AdvanceBitIterator(NativeBitIterator* iterator, long offset)
    {
        *(long*)iterator += offset * 4L;
        return iterator;
    }

    /// <summary>
    /// Same layout as InitUintIterator: the word pointer is stored and container is ignored.
    /// </summary>
    internal static unsafe NativeBitIterator* InitBitIterator(NativeBitIterator* iterator, uint* pointer, _Container_base0* container)
    {
        *(uint**)iterator = pointer;
        return iterator;
    }

    /// <summary>
    /// Same bound as MaxUintCount.
    /// </summary>
    internal static unsafe ulong MaxByteCount(NativeUintAllocator* allocator)
    {
        return 4611686018427387903ul;
    }

    /// <summary>
    /// Reinterprets the vector's address as its allocator; the address itself does not change.
    /// </summary>
    internal static unsafe NativeUintAllocator* CastToUintAllocator(NativeUintVector* vector)
    {
        return (NativeUintAllocator*)vector;
    }

    internal static unsafe NativeUintAllocator* CastToUintAllocatorBase(NativeUintVectorBase* vector)
    {
        return (NativeUintAllocator*)vector;
    }

    internal static unsafe void SkipBitRange(NativeBitIterator* iterator, long offset)
    {
    }

    internal static unsafe intPair* IdentityIntPair(intPair* pointer)
    {
        return pointer;
    }

    internal static unsafe NativeUintAllocator* AssignUintAllocator(NativeUintAllocator* allocator, NativeIterBqo* other)
    {
        return allocator;
    }

    internal static unsafe NativeUintValue* IdentityUintValue(NativeUintValue* value)
    {
        return value;
    }

    internal static unsafe uint* IdentityUintPointer(uint* pointer)
    {
        return pointer;
    }

    /// <summary>
    /// The buffer's first 8 bytes hold an address. Zero means nothing is held, so vyg is called
    /// only for a nonzero address.
    /// </summary>
    internal static unsafe void FreeBuffer(NativeBufferHandle* buffer)
    {
        ulong address = *(ulong*)buffer;
        if (address != 0ul)
        {
            vyg(address);
        }
    }

    /// <summary>
    /// A count above the guard would overflow count × 4. In that case byteCount saturates to
    /// ulong.MaxValue instead of wrapping to a small size.
    /// </summary>
    internal static unsafe uint* AllocateUints(NativeUintAllocator* allocator, ulong count)
    {
        ulong byteCount = count * 4ul;
        if (count > 4611686018427387903ul)
        {
            byteCount = ulong.MaxValue;
        }
        void* memory;
        // Sizes of 4096 bytes or more go to urv and smaller nonzero sizes go to @new. Example:
        // 1000 uints (4000 bytes) use @new, while 1024 uints (4096 bytes) use urv.
        if (byteCount >= 4096ul)
        {
            memory = urv(byteCount);
        }
        else if (byteCount != 0ul)
        {
            memory = @new(byteCount);
        }
        else
        {
            // A zero count allocates nothing and yields a null pointer.
            memory = null;
        }
        return (uint*)memory;
    }

    internal static unsafe NativeUintAllocator* IdentityUintAllocator(NativeUintAllocator* allocator)
    {
        return allocator;
    }

    internal static unsafe void DestroyBufferOwner(NativeBufferOwner* owner)
    {
    }

    internal static unsafe uint* IdentityUintPointerA(uint* pointer)
    {
        return pointer;
    }

    internal static unsafe uint* IdentityUintPointerB(uint* pointer)
    {
        return pointer;
    }

    /// <summary>
    /// Copies 4 bytes from source to target as an int; allocator is not read.
    /// </summary>
    internal static unsafe void CopyIntValue(NativeUintAllocator* allocator, uint* target, uint* source)
    {
        *(int*)target = *(int*)source;
    }

    /// <summary>
    /// 24-byte elements, addressed like ElementAt24 but with an unsigned position.
    /// </summary>
    internal static unsafe BqyElement* ElementAtBqy(NativeBqyVector* vector, ulong position)
    {
        return (BqyElement*)(*(byte**)vector + position * 24ul);
    }

    /// <summary>
    /// Identical address computation to ElementAtBqy.
    /// </summary>
    internal static unsafe BqyElement* ElementAtBqyConst(NativeBqyVector* vector, ulong position)
    {
        return (BqyElement*)(*(byte**)vector + position * 24ul);
    }

    /// <summary>
    /// Delegates teardown of the whole vector to ahfd.
    /// </summary>
    internal static unsafe void DestroyBqyVector(NativeBqyVector* vector)
    {
        ahfd(vector);
    }

    /// <summary>
    /// SpatialCell elements use a 24-byte stride.
    /// </summary>
    internal static unsafe SpatialCell* ElementAtYx(NativeYxVector* vector, ulong position)
    {
        return (SpatialCell*)(*(byte**)vector + position * 24ul);
    }

    internal static unsafe SpatialCell* ElementAtYxConst(NativeYxVector* vector, ulong position)
    {
        return (SpatialCell*)(*(byte**)vector + position * 24ul);
    }

    /// <summary>
    /// Delegates teardown to ahfj.
    /// </summary>
    internal static unsafe void DestroyYxVector(NativeYxVector* vector)
    {
        ahfj(vector);
    }

    /// <summary>
    /// VertNodeElement uses a 16-byte stride, unlike the 24-byte arrayVertNodes below.
    /// </summary>
    internal static unsafe VertNodeElement* ElementAtVertNode(NativeVertNodeVector* vector, ulong position)
    {
        return (VertNodeElement*)(*(byte**)vector + position * 16ul);
    }

    /// <summary>
    /// 24-byte stride; position 2 gives base + 48.
    /// </summary>
    internal static unsafe arrayVertNodes* ElementAtVertNodes(NativeVertNodesVector* vector, ulong position)
    {
        return (arrayVertNodes*)(*(byte**)vector + position * 24ul);
    }

    internal static unsafe arrayVertNodes* ElementAtVertNodesConst(NativeVertNodesVector* vector, ulong position)
    {
        return (arrayVertNodes*)(*(byte**)vector + position * 24ul);
    }

    /// <summary>
    /// Delegates teardown to ahfn.
    /// </summary>
    internal static unsafe void DestroyVertNodesVector(NativeVertNodesVector* vector)
    {
        ahfn(vector);
    }

    /// <summary>
    /// psMultiSeqPolySegs elements are 48 bytes, twice the other vectors' stride.
    /// </summary>
    internal static unsafe psMultiSeqPolySegs* ElementAtPolySegs(NativePolySegsVector* vector, ulong position)
    {
        return (psMultiSeqPolySegs*)(*(byte**)vector + position * 48ul);
    }

    internal static unsafe psMultiSeqPolySegs* ElementAtPolySegsConst(NativePolySegsVector* vector, ulong position)
    {
        return (psMultiSeqPolySegs*)(*(byte**)vector + position * 48ul);
    }

    /// <summary>
    /// Delegates teardown to ahfs.
    /// </summary>
    internal static unsafe void DestroyPolySegsVector(NativePolySegsVector* vector)
    {
        ahfs(vector);
    }

    /// <summary>
    /// 24-byte stride for arrayMeshTris.
    /// </summary>
    internal static unsafe arrayMeshTris* ElementAtMeshTris(NativeMeshTrisVector* vector, ulong position)
    {
        return (arrayMeshTris*)(*(byte**)vector + position * 24ul);
    }

    internal static unsafe arrayMeshTris* ElementAtMeshTrisConst(NativeMeshTrisVector* vector, ulong position)
    {
        return (arrayMeshTris*)(*(byte**)vector + position * 24ul);
    }

    /// <summary>
    /// Delegates teardown to ahfy.
    /// </summary>
    internal static unsafe void DestroyMeshTrisVector(NativeMeshTrisVector* vector)
    {
        ahfy(vector);
    }

    /// <summary>
    /// The vector's first word is its base pointer, so its address can be read as a pointer to that
    /// pointer. The element accessors read the same word.
    /// </summary>
    internal static unsafe BqyElement** BqyPointerCast(NativeBqyVector* vector)
    {
        return (BqyElement**)vector;
    }

    internal static unsafe BqyElement** BqyPointerCastConst(NativeBqyVector* vector)
    {
        return (BqyElement**)vector;
    }

    /// <summary>
    /// Same address, reinterpreted as an iterator over the vector's first word.
    /// </summary>
    internal static unsafe NativeBqyIterator* CastBqyToIterator(NativeBqyVector* vector)
    {
        return (NativeBqyIterator*)vector;
    }

    internal static unsafe void ResetBqyVector(NativeBqyVector* vector)
    {
    }

    internal static unsafe SpatialCell** YxPointerCast(NativeYxVector* vector)
    {
        return (SpatialCell**)vector;
    }

    internal static unsafe SpatialCell** YxPointerCastConst(NativeYxVector* vector)
    {
        return (SpatialCell**)vector;
    }

    internal static unsafe NativeYxIterator* CastYxToIterator(NativeYxVector* vector)
    {
        return (NativeYxIterator*)vector;
    }

    internal static unsafe void ResetYxVector(NativeYxVector* vector)
    {
    }

    internal static unsafe VertNodeElement** VertNodePointerCast(NativeVertNodeVector* vector)
    {
        return (VertNodeElement**)vector;
    }

    internal static unsafe arrayVertNodes** VertNodesPointerCast(NativeVertNodesVector* vector)
    {
        return (arrayVertNodes**)vector;
    }

    internal static unsafe arrayVertNodes** VertNodesPointerCastConst(NativeVertNodesVector* vector)
    {
        return (arrayVertNodes**)vector;
    }

    internal static unsafe NativeVertNodesIterator* CastVertNodesToIterator(NativeVertNodesVector* vector)
    {
        return (NativeVertNodesIterator*)vector;
    }

    internal static unsafe psMultiSeqPolySegs** PolySegsPointerCast(NativePolySegsVector* vector)
    {
        return (psMultiSeqPolySegs**)vector;
    }

    internal static unsafe psMultiSeqPolySegs** PolySegsPointerCastConst(NativePolySegsVector* vector)
    {
        return (psMultiSeqPolySegs**)vector;
    }

    internal static unsafe NativePolySegsIterator* CastPolySegsToIterator(NativePolySegsVector* vector)
    {
        return (NativePolySegsIterator*)vector;
    }

    internal static unsafe void ResetPolySegsVector(NativePolySegsVector* vector)
    {
    }

    internal static unsafe arrayMeshTris** MeshTrisPointerCast(NativeMeshTrisVector* vector)
    {
        return (arrayMeshTris**)vector;
    }

    internal static unsafe arrayMeshTris** MeshTrisPointerCastConst(NativeMeshTrisVector* vector)
    {
        return (arrayMeshTris**)vector;
    }

    internal static unsafe NativeMeshTrisIterator* CastMeshTrisToIterator(NativeMeshTrisVector* vector)
    {
        return (NativeMeshTrisIterator*)vector;
    }

    internal static unsafe void ResetMeshTrisVector(NativeMeshTrisVector* vector)
    {
    }

    internal static unsafe NativeBqyIterator* CastBqyVectorBaseToIterator(NativeBqyVectorBase* vector)
    {
        return (NativeBqyIterator*)vector;
    }

    internal static unsafe NativeBqyIterator* CastBqyVectorToIteratorConst(NativeBqyVector* vector)
    {
        return (NativeBqyIterator*)vector;
    }

    /// <summary>
    /// The vector address doubles as the allocator argument; MoveBqyRange passes it the same way.
    /// </summary>
    internal static unsafe NativeBqyAllocator* CastBqyVectorToAllocator(NativeBqyVector* vector)
    {
        return (NativeBqyAllocator*)vector;
    }

    internal static unsafe NativeYxIterator* CastYxVectorBaseToIterator(NativeYxVectorBase* vector)
    {
        return (NativeYxIterator*)vector;
    }

    internal static unsafe NativeYxIterator* CastYxVectorToIterator(NativeYxVector* vector)
    {
        return (NativeYxIterator*)vector;
    }

    internal static unsafe NativeYxAllocator* CastYxVectorToAllocator(NativeYxVector* vector)
    {
        return (NativeYxAllocator*)vector;
    }

    internal static unsafe NativeSizeType* CastVertNodeVectorToSize(NativeVertNodeVector* vector)
    {
        return (NativeSizeType*)vector;
    }

    internal static unsafe NativeVertNodesIterator* CastVertNodesBaseToIterator(NativeVertNodesVectorBase* vector)
    {
        return (NativeVertNodesIterator*)vector;
    }

    internal static unsafe NativeVertNodesIterator* CastVertNodesToIterator2(NativeVertNodesVector* vector)
    {
        return (NativeVertNodesIterator*)vector;
    }

    internal static unsafe NativeVertNodesAllocator* CastVertNodesToAllocator(NativeVertNodesVector* vector)
    {
        return (NativeVertNodesAllocator*)vector;
    }

    internal static unsafe void ResetVertNodesIterator(NativeVertNodesVector* vector)
    {
    }

    internal static unsafe NativePolySegsIterator* CastPolySegsBaseToIterator(NativePolySegsVectorBase* vector)
    {
        return (NativePolySegsIterator*)vector;
    }

    internal static unsafe NativePolySegsIterator* CastPolySegsToIterator2(NativePolySegsVector* vector)
    {
        return (NativePolySegsIterator*)vector;
    }

    internal static unsafe NativePolySegsAllocator* CastPolySegsToAllocator(NativePolySegsVector* vector)
    {
        return (NativePolySegsAllocator*)vector;
    }

    internal static unsafe NativeMeshTrisIterator* CastMeshTrisBaseToIterator(NativeMeshTrisVectorBase* vector)
    {
        return (NativeMeshTrisIterator*)vector;
    }

    internal static unsafe NativeMeshTrisIterator* CastMeshTrisToIterator2(NativeMeshTrisVector* vector)
    {
        return (NativeMeshTrisIterator*)vector;
    }

    internal static unsafe MeshTriangleAllocator* CastMeshTrisToAllocator(NativeMeshTrisVector* vector)
    {
        return (MeshTriangleAllocator*)vector;
    }

    internal static unsafe NativeBqyIterator* CastBqyVectorBaseToIterator2(NativeBqyVectorBase* vector)
    {
        return (NativeBqyIterator*)vector;
    }

    internal static unsafe NativeBqyAllocator* CastBqyVectorBaseToAllocator(NativeBqyVectorBase* vector)
    {
        return (NativeBqyAllocator*)vector;
    }

    internal static unsafe NativeYxIterator* CastYxVectorBaseToIterator2(NativeYxVectorBase* vector)
    {
        return (NativeYxIterator*)vector;
    }

    internal static unsafe NativeYxAllocator* CastYxVectorBaseToAllocator(NativeYxVectorBase* vector)
    {
        return (NativeYxAllocator*)vector;
    }

    internal static unsafe NativeSizeType* CastSizeTypeBase(NativeSizeTypeBase* sizeType)
    {
        return (NativeSizeType*)sizeType;
    }

    internal static unsafe NativeVertNodesIterator* CastVertNodesBaseToIterator2(NativeVertNodesVectorBase* vector)
    {
        return (NativeVertNodesIterator*)vector;
    }

    internal static unsafe NativeVertNodesAllocator* CastVertNodesBaseToAllocator(NativeVertNodesVectorBase* vector)
    {
        return (NativeVertNodesAllocator*)vector;
    }

    internal static unsafe NativePolySegsIterator* CastPolySegsBaseToIterator2(NativePolySegsVectorBase* vector)
    {
        return (NativePolySegsIterator*)vector;
    }

    internal static unsafe NativePolySegsAllocator* CastPolySegsBaseToAllocator(NativePolySegsVectorBase* vector)
    {
        return (NativePolySegsAllocator*)vector;
    }

    internal static unsafe NativeMeshTrisIterator* CastMeshTrisBaseToIterator2(NativeMeshTrisVectorBase* vector)
    {
        return (NativeMeshTrisIterator*)vector;
    }

    internal static unsafe MeshTriangleAllocator* CastMeshTrisBaseToAllocator(NativeMeshTrisVectorBase* vector)
    {
        return (MeshTriangleAllocator*)vector;
    }

    internal static unsafe void ClearBqyRange(NativeBqyVector* vector, BqyElement* first, BqyElement* last)
    {
    }

    internal static unsafe NativeBqyAllocator* IdentityBqyAllocator(NativeBqyAllocator* allocator)
    {
        return allocator;
    }

    internal static unsafe void ClearYxRange(NativeYxVector* vector, SpatialCell* first, SpatialCell* last)
    {
    }

    internal static unsafe NativeYxAllocator* IdentityYxAllocator(NativeYxAllocator* allocator)
    {
        return allocator;
    }

    internal static unsafe void ClearVertNodeRange(NativeVertNodeVector* vector, VertNodeElement* first, VertNodeElement* last)
    {
    }

    internal static unsafe void ClearVertNodesRange(NativeVertNodesVector* vector, arrayVertNodes* first, arrayVertNodes* last)
    {
    }

    internal static unsafe NativeVertNodesAllocator* IdentityVertNodesAllocator(NativeVertNodesAllocator* allocator)
    {
        return allocator;
    }

    internal static unsafe void ClearPolySegsRange(NativePolySegsVector* vector, psMultiSeqPolySegs* first, psMultiSeqPolySegs* last)
    {
    }

    internal static unsafe NativePolySegsAllocator* IdentityPolySegsAllocator(NativePolySegsAllocator* allocator)
    {
        return allocator;
    }

    internal static unsafe void ClearMeshTrisRange(NativeMeshTrisVector* vector, arrayMeshTris* first, arrayMeshTris* last)
    {
    }

    internal static unsafe MeshTriangleAllocator* IdentityMeshTrisAllocator(MeshTriangleAllocator* allocator)
    {
        return allocator;
    }

    /// <summary>
    /// Compares the pointed-to values, not the addresses. It is strict, so equal values give false.
    /// The predicate is not read.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool LessIntPointers(ComparePredicate* predicate, int* left, int* right)
    {
        return *left < *right;
    }

    internal static unsafe BqyElement* IdentityBqyPointer(BqyElement* pointer)
    {
        return pointer;
    }

    internal static unsafe SpatialCell* IdentityYxPointer(SpatialCell* pointer)
    {
        return pointer;
    }

    internal static unsafe psMultiSeqPolySegs* IdentityPolySegsPointer(psMultiSeqPolySegs* pointer)
    {
        return pointer;
    }

    internal static unsafe arrayMeshTris* IdentityMeshTrisPointer(arrayMeshTris* pointer)
    {
        return pointer;
    }

    internal static unsafe arrayVertNodes* IdentityVertNodesPointer(arrayVertNodes* pointer)
    {
        return pointer;
    }

    /// <summary>
    /// Forwards the range [first, last) and the destination to ahlx, with the vector reinterpreted
    /// as its allocator.
    /// </summary>
    internal static unsafe void MoveBqyRange(NativeBqyVector* vector, BqyElement* first, BqyElement* last, BqyElement* destination)
    {
        ahlx(first, last, destination, (NativeBqyAllocator*)vector);
    }

    /// <summary>
    /// Equals ulong.MaxValue / 24 rounded down, the largest count whose 24-byte total fits in a
    /// ulong.
    /// </summary>
    internal static unsafe ulong MaxBqyCount(NativeBqyVector* vector)
    {
        return 768614336404564650ul;
    }

    internal static unsafe BqyElement* AllocateBqy(NativeBqyAllocator* allocator, ulong count)
    {
        ulong byteCount = count * 24ul;
        if (count > 768614336404564650ul)
        {
            byteCount = ulong.MaxValue;
        }
        void* memory;
        if (byteCount >= 4096ul)
        {
            memory = urv(byteCount);
        }
        else if (byteCount != 0ul)
        {
            memory = @new(byteCount);
        }
        else
        {
            memory = null;
        }
        return (BqyElement*)memory;
    }

    /// <summary>
    /// Forwards to ahlz with the vector reinterpreted as its allocator.
    /// </summary>
    internal static unsafe void MoveYxRange(NativeYxVector* vector, SpatialCell* first, SpatialCell* last, SpatialCell* destination)
    {
        ahlz(first, last, destination, (NativeYxAllocator*)vector);
    }

    internal static unsafe ulong MaxYxCount(NativeYxVector* vector)
    {
        return 768614336404564650ul;
    }

    /// <summary>
    /// Same 24-byte routing and overflow saturation as AllocateBqy.
    /// </summary>
    internal static unsafe SpatialCell* AllocateYx(NativeYxAllocator* allocator, ulong count)
    {
        ulong byteCount = count * 24ul;
        if (count > 768614336404564650ul)
        {
            byteCount = ulong.MaxValue;
        }
        void* memory;
        if (byteCount >= 4096ul)
        {
            memory = urv(byteCount);
        }
        else if (byteCount != 0ul)
        {
            memory = @new(byteCount);
        }
        else
        {
            memory = null;
        }
        return (SpatialCell*)memory;
    }

    /// <summary>
    /// Forwards to ahmb, reinterpreting the vector as a NativeVertNodeAllocator.
    /// </summary>
    internal static unsafe void MoveVertNodeRange(NativeVertNodeVector* vector, VertNodeElement* first, VertNodeElement* last, VertNodeElement* destination)
    {
        ahmb(first, last, destination, (NativeVertNodeAllocator*)vector);
    }

    /// <summary>
    /// Forwards to ahmd with the vector reinterpreted as its allocator.
    /// </summary>
    internal static unsafe void MoveVertNodesRange(NativeVertNodesVector* vector, arrayVertNodes* first, arrayVertNodes* last, arrayVertNodes* destination)
    {
        ahmd(first, last, destination, (NativeVertNodesAllocator*)vector);
    }

    internal static unsafe ulong MaxVertNodesCount(NativeVertNodesVector* vector)
    {
        return 768614336404564650ul;
    }

    /// <summary>
    /// Same 24-byte sizing and routing as AllocateBqy.
    /// </summary>
    internal static unsafe arrayVertNodes* AllocateVertNodes(NativeVertNodesAllocator* allocator, ulong count)
    {
        ulong byteCount = count * 24ul;
        if (count > 768614336404564650ul)
        {
            byteCount = ulong.MaxValue;
        }
        void* memory;
        if (byteCount >= 4096ul)
        {
            memory = urv(byteCount);
        }
        else if (byteCount != 0ul)
        {
            memory = @new(byteCount);
        }
        else
        {
            memory = null;
        }
        return (arrayVertNodes*)memory;
    }

    /// <summary>
    /// Forwards to ahmf with the vector reinterpreted as its allocator.
    /// </summary>
    internal static unsafe void MovePolySegsRange(NativePolySegsVector* vector, psMultiSeqPolySegs* first, psMultiSeqPolySegs* last, psMultiSeqPolySegs* destination)
    {
        ahmf(first, last, destination, (NativePolySegsAllocator*)vector);
    }

    /// <summary>
    /// Equals ulong.MaxValue / 48 rounded down, matching the 48-byte element size.
    /// </summary>
    internal static unsafe ulong MaxPolySegsCount(NativePolySegsVector* vector)
    {
        return 384307168202282325ul;
    }

    internal static unsafe psMultiSeqPolySegs* AllocatePolySegs(NativePolySegsAllocator* allocator, ulong count)
    {
        ulong byteCount = count * 48ul;
        if (count > 384307168202282325ul)
        {
            byteCount = ulong.MaxValue;
        }
        void* memory;
        if (byteCount >= 4096ul)
        {
            memory = urv(byteCount);
        }
        else if (byteCount != 0ul)
        {
            memory = @new(byteCount);
        }
        else
        {
            memory = null;
        }
        return (psMultiSeqPolySegs*)memory;
    }

    /// <summary>
    /// Forwards to ahmh with the vector reinterpreted as its allocator.
    /// </summary>
    internal static unsafe void MoveMeshTrisRange(NativeMeshTrisVector* vector, arrayMeshTris* first, arrayMeshTris* last, arrayMeshTris* destination)
    {
        ahmh(first, last, destination, (MeshTriangleAllocator*)vector);
    }

    internal static unsafe ulong MaxMeshTrisCount(NativeMeshTrisVector* vector)
    {
        return 768614336404564650ul;
    }

    /// <summary>
    /// Same 24-byte routing and saturation as the other 24-byte allocators.
    /// </summary>
    internal static unsafe arrayMeshTris* AllocateMeshTris(MeshTriangleAllocator* allocator, ulong count)
    {
        ulong byteCount = count * 24ul;
        if (count > 768614336404564650ul)
        {
            byteCount = ulong.MaxValue;
        }
        void* memory;
        if (byteCount >= 4096ul)
        {
            memory = urv(byteCount);
        }
        else if (byteCount != 0ul)
        {
            memory = @new(byteCount);
        }
        else
        {
            memory = null;
        }
        return (arrayMeshTris*)memory;
    }

    internal static unsafe ulong MaxBqyAllocCount(NativeBqyAllocator* allocator)
    {
        return 768614336404564650ul;
    }

    internal static unsafe NativeBqyAllocator* CastBqyVectorToAllocator2(NativeBqyVector* vector)
    {
        return (NativeBqyAllocator*)vector;
    }

    /// <summary>
    /// The tag is not read; this calls ahlx exactly as MoveBqyRange does.
    /// </summary>
    internal static unsafe void MoveBqyRangeTagged(NativeBqyVector* vector, BqyElement* first, BqyElement* last, BqyElement* destination, NativeAllocatorTag tag)
    {
        ahlx(first, last, destination, (NativeBqyAllocator*)vector);
    }

    internal static unsafe ulong MaxYxAllocCount(NativeYxAllocator* allocator)
    {
        return 768614336404564650ul;
    }

    internal static unsafe NativeYxAllocator* CastYxVectorToAllocator2(NativeYxVector* vector)
    {
        return (NativeYxAllocator*)vector;
    }

    /// <summary>
    /// Tag ignored; same call as MoveYxRange.
    /// </summary>
    internal static unsafe void MoveYxRangeTagged(NativeYxVector* vector, SpatialCell* first, SpatialCell* last, SpatialCell* destination, NativeAllocatorTag tag)
    {
        ahlz(first, last, destination, (NativeYxAllocator*)vector);
    }

    /// <summary>
    /// Tag ignored; same call as MoveVertNodeRange.
    /// </summary>
    internal static unsafe void MoveVertNodeRangeTagged(NativeVertNodeVector* vector, VertNodeElement* first, VertNodeElement* last, VertNodeElement* destination, NativeAllocatorTag tag)
    {
        ahmb(first, last, destination, (NativeVertNodeAllocator*)vector);
    }

    internal static unsafe ulong MaxVertNodesAllocCount(NativeVertNodesAllocator* allocator)
    {
        return 768614336404564650ul;
    }

    internal static unsafe NativeVertNodesAllocator* CastVertNodesToAllocator2(NativeVertNodesVector* vector)
    {
        return (NativeVertNodesAllocator*)vector;
    }

    /// <summary>
    /// Tag ignored; same call as MoveVertNodesRange.
    /// </summary>
    internal static unsafe void MoveVertNodesRangeTagged(NativeVertNodesVector* vector, arrayVertNodes* first, arrayVertNodes* last, arrayVertNodes* destination, NativeAllocatorTag tag)
    {
        ahmd(first, last, destination, (NativeVertNodesAllocator*)vector);
    }

    internal static unsafe ulong MaxPolySegsAllocCount(NativePolySegsAllocator* allocator)
    {
        return 384307168202282325ul;
    }

    internal static unsafe NativePolySegsAllocator* CastPolySegsToAllocator2(NativePolySegsVector* vector)
    {
        return (NativePolySegsAllocator*)vector;
    }

    /// <summary>
    /// Tag ignored; same call as MovePolySegsRange.
    /// </summary>
    internal static unsafe void MovePolySegsRangeTagged(NativePolySegsVector* vector, psMultiSeqPolySegs* first, psMultiSeqPolySegs* last, psMultiSeqPolySegs* destination, NativeAllocatorTag tag)
    {
        ahmf(first, last, destination, (NativePolySegsAllocator*)vector);
    }

    internal static unsafe ulong MaxMeshTrisAllocCount(MeshTriangleAllocator* allocator)
    {
        return 768614336404564650ul;
    }

    internal static unsafe MeshTriangleAllocator* CastMeshTrisToAllocator2(NativeMeshTrisVector* vector)
    {
        return (MeshTriangleAllocator*)vector;
    }

    /// <summary>
    /// Tag ignored; same call as MoveMeshTrisRange.
    /// </summary>
    internal static unsafe void MoveMeshTrisRangeTagged(NativeMeshTrisVector* vector, arrayMeshTris* first, arrayMeshTris* last, arrayMeshTris* destination, NativeAllocatorTag tag)
    {
        ahmh(first, last, destination, (MeshTriangleAllocator*)vector);
    }

    internal static unsafe NativeBqyAllocator* CastBqyVectorBaseToAllocator2(NativeBqyVectorBase* vector)
    {
        return (NativeBqyAllocator*)vector;
    }

    internal static unsafe NativeYxAllocator* CastYxVectorBaseToAllocator2(NativeYxVectorBase* vector)
    {
        return (NativeYxAllocator*)vector;
    }

    internal static unsafe NativeVertNodesAllocator* CastVertNodesBaseToAllocator2(NativeVertNodesVectorBase* vector)
    {
        return (NativeVertNodesAllocator*)vector;
    }

    internal static unsafe NativePolySegsAllocator* CastPolySegsBaseToAllocator2(NativePolySegsVectorBase* vector)
    {
        return (NativePolySegsAllocator*)vector;
    }

    internal static unsafe MeshTriangleAllocator* CastMeshTrisBaseToAllocator2(NativeMeshTrisVectorBase* vector)
    {
        return (MeshTriangleAllocator*)vector;
    }

    /// <summary>
    /// Moves the stored int pointer by offset elements of 4 bytes each.
    /// </summary>
    internal static unsafe void AdvanceIntPointer(int** where, long offset)
    {
        *(long*)where += offset * 4L;
    }

    /// <summary>
    /// The byte difference between the two stored pointers, divided by the 24-byte stride. Pointers
    /// 96 bytes apart give 4.
    /// </summary>
    internal static unsafe long CountBqyBetween(BqyElement** first, BqyElement** last)
    {
        return (*(long*)last - *(long*)first) / 24L;
    }

    internal static unsafe long CountYxBetween(SpatialCell** first, SpatialCell** last)
    {
        return (*(long*)last - *(long*)first) / 24L;
    }

    /// <summary>
    /// Shifting right by 4 divides by the 16-byte VertNodeElement stride: 64 bytes apart gives 4.
    /// </summary>
    internal static unsafe long CountVertNodesBetween(VertNodeElement** first, VertNodeElement** last)
    {
        return *(long*)last - *(long*)first >> 4;
    }

    internal static unsafe long CountVertNodesBetween2(arrayVertNodes** first, arrayVertNodes** last)
    {
        return (*(long*)last - *(long*)first) / 24L;
    }

    /// <summary>
    /// 48-byte stride, so pointers 144 bytes apart give 3.
    /// </summary>
    internal static unsafe long CountPolySegsBetween(psMultiSeqPolySegs** first, psMultiSeqPolySegs** last)
    {
        return (*(long*)last - *(long*)first) / 48L;
    }

    /// <summary>
    /// 24-byte stride, as in CountBqyBetween.
    /// </summary>
    internal static unsafe long CountMeshTrisBetween(arrayMeshTris** first, arrayMeshTris** last)
    {
        return (*(long*)last - *(long*)first) / 24L;
    }

    internal static unsafe BqyElement* IdentityBqyPointerA(BqyElement* pointer)
    {
        return pointer;
    }

    internal static unsafe BqyElement* OffsetBqyPointer(BqyElement* source, long offset)
    {
        return source;
    }

    /// <summary>
    /// Overwrites the iterator's stored position with value.
    /// </summary>
    internal static unsafe void AssignBqyIterator(BqyElement** iterator, BqyElement* value)
    {
        *iterator = value;
    }

    internal static unsafe SpatialCell* IdentityYxPointerA(SpatialCell* pointer)
    {
        return pointer;
    }

    internal static unsafe SpatialCell* OffsetYxPointer(SpatialCell* source, long offset)
    {
        return source;
    }

    /// <summary>
    /// Same assignment as AssignBqyIterator, for SpatialCell pointers.
    /// </summary>
    internal static unsafe void AssignYxIterator(SpatialCell** iterator, SpatialCell* value)
    {
        *iterator = value;
    }

    /// <summary>
    /// Returns the pointer unchanged.
    /// </summary>
    internal static unsafe VertNodeElement* IdentityVertNodePointer(VertNodeElement* pointer)
    {
        return pointer;
    }
}
