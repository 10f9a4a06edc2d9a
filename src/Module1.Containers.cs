/*
 * Provides low-level helpers over raw native memory for three kinds of storage: contiguous element
 * buffers (24-byte records, 16-byte intervals, 24-byte vectors, bytes and 32-bit ints), a
 * node-linked tree whose keys are compared as int values, and single-pointer holders of leak-guard
 * objects. Most members only retype an address as another view or return their argument unchanged.
 * The real work is in four places: allocation, range copies and counts, tree iteration, and
 * leak-guard teardown. These defer to short-named helpers and to the unmanaged delete and
 * DestructLeakGuard entry points. Allocation first clamps an overflowing byte count to
 * ulong.MaxValue, then chooses @new or urv by a 4096-byte threshold. Each call to delete here
 * passes the exact byte size of the block being released.
 */
using OblaLio.Geometry;
using OblaLio.Modeler;


internal static unsafe partial class Module1
{
    /// <summary>
    /// Unmanaged entry point taking a pointer and the byte size of the block at that address; the
    /// callers in this class pass 24 for a record, 64 for a tree node and 128 for a leak guard, so
    /// the size must match the object type.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern void delete(void* pointer, ulong size);

    /// <summary>
    /// Each method here that also calls delete on a leak guard calls this first, so the guard is
    /// torn down while its 128-byte block still exists.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern void DestructLeakGuard(PKUtils.Debug.PKEntityLeakGuard* guard);

    /// <summary>
    /// Walks [_First, _Last) one record at a time and tears each record down in place without
    /// releasing the block that holds them. _Last must lie a whole number of 24-byte records past
    /// _First; equal pointers mean an empty range and no calls.
    /// </summary>
    internal static unsafe void DestroyRecordRange(NativeLayouts.RecordContainer* self, NativeLayouts.BodyCollection* _First, NativeLayouts.BodyCollection* _Last)
    {
        // The step is the 24-byte record stride, the same size AllocateRecords multiplies by and
        // RecordRangeCount divides by.
        for (; _First != _Last; _First = (NativeLayouts.BodyCollection*)((long)_First + 24L))
        {
            // The container address is retyped as its allocator view; DestroyRecordAt ignores that
            // argument and passes only the record to tuq.
            DestroyRecordAt((NativeLayouts.RecordAllocator*)self, _First);
        }
    }

    /// <summary>
    /// Returns the container's own address typed as PK_INTERVAL_s**, so dereferencing it reads the
    /// first pointer-sized field of the container with no offset.
    /// </summary>
    internal static unsafe PK_INTERVAL_s** IntervalContainerAsPtrPtr(NativeLayouts.IntervalContainer* self)
    {

        return (PK_INTERVAL_s**)self;
    }

    /// <summary>
    /// Same address, viewed as an iterator; no field is read or written.
    /// </summary>
    internal static unsafe NativeLayouts.IntervalIterator* IntervalContainerAsIterator(NativeLayouts.IntervalContainer* self)
    {

        return (NativeLayouts.IntervalIterator*)self;
    }

    /// <summary>
    /// Same address, viewed as the interval allocator that AllocateIntervals and the interval copy
    /// helpers take.
    /// </summary>
    internal static unsafe NativeLayouts.IntervalAllocator* IntervalContainerAsAllocator(NativeLayouts.IntervalContainer* self)
    {

        return (NativeLayouts.IntervalAllocator*)self;
    }

    /// <summary>
    /// Has no body, so the interval range is left exactly as it was when this returns.
    /// </summary>
    internal static unsafe void DestroyIntervalRange(NativeLayouts.IntervalContainer* self, PK_INTERVAL_s* _First, PK_INTERVAL_s* _Last)
    {

    }

    /// <summary>
    /// _Right is never read, so self keeps whatever position it already held.
    /// </summary>
    internal static unsafe void AssignIntIterator(NativeLayouts.IntIterator* self, NativeLayouts.IntIterator* _Right)
    {

    }

    /// <summary>
    /// Stores _Parg as a raw 64-bit value in the first 8 bytes of the cursor. _Pvector is not used,
    /// so the cursor records no link to its container. Returns self so calls can be chained.
    /// </summary>
    internal static unsafe NativeLayouts.IntCursor* InitIntCursor(NativeLayouts.IntCursor* self, int* _Parg, NativeLayouts._Container_base0* _Pvector)
    {
        *(long*)self = ((long)_Parg);
        return (NativeLayouts.IntCursor*)self;
    }

    /// <summary>
    /// Returns the container address typed as PK_VECTOR_s**; dereferencing reads its first
    /// pointer-sized field.
    /// </summary>
    internal static unsafe PK_VECTOR_s** VectorContainerAsPtrPtr(NativeLayouts.VectorContainer* self)
    {

        return (PK_VECTOR_s**)self;
    }

    internal static unsafe NativeLayouts.VectorIterator* VectorContainerAsIterator(NativeLayouts.VectorContainer* self)
    {

        return (NativeLayouts.VectorIterator*)self;
    }

    /// <summary>
    /// The vector allocator view is NativeLayouts.NativeHandle, the type that AllocateVectors and
    /// CopyVectorRange use.
    /// </summary>
    internal static unsafe NativeLayouts.NativeHandle* VectorContainerAsAllocator(NativeLayouts.VectorContainer* self)
    {

        return (NativeLayouts.NativeHandle*)self;
    }

    /// <summary>
    /// Has no body; the vectors in the range are left untouched.
    /// </summary>
    internal static unsafe void DestroyVectorRange(NativeLayouts.VectorContainer* self, PK_VECTOR_s* _First, PK_VECTOR_s* _Last)
    {

    }

    /// <summary>
    /// Returns the byte container's address typed as byte**, matching what ByteRangeCount
    /// dereferences.
    /// </summary>
    internal static unsafe byte** ByteContainerAsPtrPtr(NativeLayouts.ByteContainer* self)
    {

        return (byte**)self;
    }

    internal static unsafe NativeLayouts.ByteIterator* ByteContainerAsIterator(NativeLayouts.ByteContainer* self)
    {

        return (NativeLayouts.ByteIterator*)self;
    }

    internal static unsafe NativeLayouts.ByteAllocator* ByteContainerAsAllocator(NativeLayouts.ByteContainer* self)
    {

        return (NativeLayouts.ByteAllocator*)self;
    }

    /// <summary>
    /// Has no body, so byte elements in the range get no per-element step.
    /// </summary>
    internal static unsafe void DestroyByteRange(NativeLayouts.ByteContainer* self, byte* _First, byte* _Last)
    {

    }

    /// <summary>
    /// Has no body; the int range is left unchanged.
    /// </summary>
    internal static unsafe void DestroyInt32Range(NativeLayouts.BodyCollection* self, int* _First, int* _Last)
    {

    }

    internal static unsafe NativeLayouts.ByteIterator* ByteStorageAsIterator(NativeLayouts.ByteStorage* self)
    {

        return (NativeLayouts.ByteIterator*)self;
    }

    internal static unsafe NativeLayouts.ByteAllocator* ByteStorageAsAllocator2(NativeLayouts.ByteStorage* self)
    {

        return (NativeLayouts.ByteAllocator*)self;
    }

    /// <summary>
    /// Unlike the neighbouring cast helpers, this reads memory: it returns the PK_FACE_array_s
    /// pointer stored in the holder's first 8 bytes, which is null if the holder stores null.
    /// </summary>
    internal static unsafe PK_FACE_array_s* FaceArrayHolderValue(FaceArrayHolder* self)
    {

        return *(PK_FACE_array_s**)self;
    }

    internal static unsafe NativeLayouts.RecordIterator* RecordStorageAsIterator(NativeLayouts.RecordStorage* self)
    {

        return (NativeLayouts.RecordIterator*)self;
    }

    internal static unsafe NativeLayouts.RecordAllocator* RecordStorageAsAllocator(NativeLayouts.RecordStorage* self)
    {

        return (NativeLayouts.RecordAllocator*)self;
    }

    /// <summary>
    /// Has no body, so calling it releases nothing and leaves the record container's fields as they
    /// were.
    /// </summary>
    internal static unsafe void ReleaseRecordContainer(NativeLayouts.RecordContainer* self)
    {

    }

    internal static unsafe NativeLayouts.VectorIterator* VectorStorageAsIterator(NativeLayouts.VectorStorage* self)
    {

        return (NativeLayouts.VectorIterator*)self;
    }

    internal static unsafe NativeLayouts.NativeHandle* VectorStorageAsAllocator(NativeLayouts.VectorStorage* self)
    {

        return (NativeLayouts.NativeHandle*)self;
    }

    internal static unsafe NativeLayouts.IntervalIterator* IntervalStorageAsIterator(NativeLayouts.IntervalStorage* self)
    {

        return (NativeLayouts.IntervalIterator*)self;
    }

    internal static unsafe NativeLayouts.IntervalAllocator* IntervalStorageAsAllocator(NativeLayouts.IntervalStorage* self)
    {

        return (NativeLayouts.IntervalAllocator*)self;
    }

    /// <summary>
    /// Has no body; the interval container keeps its storage.
    /// </summary>
    internal static unsafe void ReleaseIntervalContainer(NativeLayouts.IntervalContainer* self)
    {

    }

    internal static unsafe void ReleaseIntervalRange(NativeLayouts.IntervalContainer* self, PK_INTERVAL_s* _First, PK_INTERVAL_s* _Last)
    {

    }

    /// <summary>
    /// Same write as InitIntCursor: _Parg goes into the first 8 bytes and _Pvector is not read.
    /// </summary>
    internal static unsafe NativeLayouts.IntIterator* InitIntIterator(NativeLayouts.IntIterator* self, int* _Parg, NativeLayouts._Container_base0* _Pvector)
    {
        *(long*)self = ((long)_Parg);
        return (NativeLayouts.IntIterator*)self;
    }

    internal static unsafe void ReleaseVectorContainer(NativeLayouts.VectorContainer* self)
    {

    }

    internal static unsafe void ReleaseVectorRange(NativeLayouts.VectorContainer* self, PK_VECTOR_s* _First, PK_VECTOR_s* _Last)
    {

    }

    internal static unsafe void ReleaseByteContainer(NativeLayouts.ByteContainer* self)
    {

    }

    internal static unsafe void ReleaseByteRange(NativeLayouts.ByteContainer* self, byte* _First, byte* _Last)
    {

    }

    /// <summary>
    /// Same address, viewed as the record iterator; nothing is dereferenced.
    /// </summary>
    internal static unsafe NativeLayouts.RecordIterator* RecordContainerAsIterator(NativeLayouts.RecordContainer* self)
    {

        return (NativeLayouts.RecordIterator*)self;
    }

    internal static unsafe NativeLayouts.IntervalIterator* IntervalContainerAsIteratorBase(NativeLayouts.IntervalContainer* self)
    {

        return (NativeLayouts.IntervalIterator*)self;
    }

    internal static unsafe NativeLayouts.VectorIterator* VectorContainerAsIteratorBase(NativeLayouts.VectorContainer* self)
    {

        return (NativeLayouts.VectorIterator*)self;
    }

    internal static unsafe NativeLayouts.ByteIterator* ByteContainerAsIteratorBase(NativeLayouts.ByteContainer* self)
    {

        return (NativeLayouts.ByteIterator*)self;
    }

    internal static unsafe NativeLayouts.ByteIterator* ByteStorageAsIteratorBase(NativeLayouts.ByteStorage* self)
    {

        return (NativeLayouts.ByteIterator*)self;
    }

    internal static unsafe NativeLayouts.RecordIterator* RecordStorageAsRecordIterator(NativeLayouts.RecordStorage* self)
    {

        return (NativeLayouts.RecordIterator*)self;
    }

    internal static unsafe NativeLayouts.VectorIterator* VectorStorageAsVectorIterator(NativeLayouts.VectorStorage* self)
    {

        return (NativeLayouts.VectorIterator*)self;
    }

    internal static unsafe NativeLayouts.IntervalIterator* IntervalStorageAsIntervalIterator(NativeLayouts.IntervalStorage* self)
    {

        return (NativeLayouts.IntervalIterator*)self;
    }

    /// <summary>
    /// Reads the int pointer stored in the cursor's first 8 bytes, the one InitIntCursor or
    /// AssignIntCursor wrote.
    /// </summary>
    internal static unsafe int* IntCursorValue(NativeLayouts.IntCursor* _It)
    {

        return *(int**)_It;
    }

    /// <summary>
    /// Returns its argument; the record pointer passes through unchanged.
    /// </summary>
    internal static unsafe NativeLayouts.BodyCollection* IdentityRecordPtr(NativeLayouts.BodyCollection* _Arg)
    {

        return _Arg;
    }

    internal static unsafe NativeLayouts.BodyCollection* PassThroughRecordPtr(NativeLayouts.BodyCollection* _Ptr)
    {

        return _Ptr;
    }

    /// <summary>
    /// Builds a record at _Ptr from source through tth; the allocator argument is not used.
    /// </summary>
    internal static unsafe void ConstructRecordAt(NativeLayouts.RecordAllocator* allocator, NativeLayouts.BodyCollection* _Ptr, NativeLayouts.BodyCollection* source)
    {

        tth(_Ptr, source);
    }

    internal static unsafe PK_INTERVAL_s* IdentityIntervalPtr(PK_INTERVAL_s* _Arg)
    {

        return _Arg;
    }

    internal static unsafe PK_INTERVAL_s* PassThroughIntervalPtr(PK_INTERVAL_s* _Ptr)
    {

        return _Ptr;
    }

    internal static unsafe PK_VECTOR_s* PassThroughVectorPtr(PK_VECTOR_s* _Ptr)
    {

        return _Ptr;
    }

    internal static unsafe PK_VECTOR_s* IdentityVectorPtr(PK_VECTOR_s* _Arg)
    {

        return _Arg;
    }

    internal static unsafe PK_VECTOR_s* ForwardVectorPtr(PK_VECTOR_s* _Ptr)
    {

        return _Ptr;
    }

    internal static unsafe byte* IdentityBytePtr(byte* _Arg)
    {

        return _Arg;
    }

    internal static unsafe byte* ForwardBytePtr(byte* _Arg)
    {

        return _Arg;
    }

    internal static unsafe byte* PassThroughBytePtr(byte* _Ptr)
    {

        return _Ptr;
    }

    /// <summary>
    /// Copies one byte from source to _Ptr; the allocator argument is not read.
    /// </summary>
    internal static unsafe void CopyByteAt(NativeLayouts.ByteAllocator* allocator, byte* _Ptr, byte* source)
    {
        *(byte*)_Ptr = *(byte*)source;
    }

    internal static unsafe NativeLayouts.Int32Box* IdentityInt32Box(NativeLayouts.Int32Box* _Val)
    {

        return _Val;
    }

    internal static unsafe int* PassThroughIntPtr(int* _Ptr)
    {

        return _Ptr;
    }

    internal static unsafe int* IdentityIntPtr(int* _Arg)
    {

        return _Arg;
    }

    internal static unsafe int* ForwardIntPtr(int* _Arg)
    {

        return _Arg;
    }

    internal static unsafe int* ReturnIntPtr(int* _Ptr)
    {

        return _Ptr;
    }

    /// <summary>
    /// Copies one int from source into _Ptr; the allocator is not used. AssignIntAt below has the
    /// same body.
    /// </summary>
    internal static unsafe void CopyIntAt(NativeLayouts.Int32Allocator* allocator, int* _Ptr, int* source)
    {
        *(int*)_Ptr = *(int*)source;
    }

    internal static unsafe int* ReturnIntArg(int* _Arg)
    {

        return _Arg;
    }

    internal static unsafe void AssignIntAt(NativeLayouts.Int32Allocator* allocator, int* _Ptr, int* source)
    {
        *(int*)_Ptr = *(int*)source;
    }

    /// <summary>
    /// Has no body, so neither the range nor _Al is touched.
    /// </summary>
    internal static unsafe void DestroyIntervalRangeWith(PK_INTERVAL_s* _First, PK_INTERVAL_s* _Last, NativeLayouts.IntervalAllocator* _Al)
    {

    }

    internal static unsafe void DestroyVectorRangeWith(PK_VECTOR_s* _First, PK_VECTOR_s* _Last, NativeLayouts.NativeHandle* _Al)
    {

    }

    internal static unsafe void DestroyByteRangeWith(byte* _First, byte* _Last, NativeLayouts.ByteAllocator* _Al)
    {

    }

    /// <summary>
    /// Copies [_First, _Last) to _Dest through vdk, with the container address retyped as its
    /// allocator view. vdk's return value is dropped; CopyRecordRangeResult returns it.
    /// </summary>
    internal static unsafe void CopyRecordRange(NativeLayouts.RecordContainer* self, NativeLayouts.BodyCollection* _First, NativeLayouts.BodyCollection* _Last, NativeLayouts.BodyCollection* _Dest)
    {
        vdk(_First, _Last, _Dest, (NativeLayouts.RecordAllocator*)self);
    }

    /// <summary>
    /// Same call as CopyRecordRange, but the caller receives the pointer vdk returns.
    /// </summary>
    internal static unsafe NativeLayouts.BodyCollection* CopyRecordRangeResult(NativeLayouts.RecordContainer* self, NativeLayouts.BodyCollection* _First, NativeLayouts.BodyCollection* _Last, NativeLayouts.BodyCollection* _Dest)
    {

        return vdk(_First, _Last, _Dest, (NativeLayouts.RecordAllocator*)self);
    }

    /// <summary>
    /// Equals ulong.MaxValue / 24 rounded down (24 × 768614336404564650 = ulong.MaxValue − 15), the
    /// largest record count whose byte size still fits in a ulong.
    /// </summary>
    internal static unsafe ulong RecordMaxSize(NativeLayouts.RecordContainer* self)
    {

        return 768614336404564650UL;
    }

    internal static unsafe NativeLayouts.BodyCollection* AllocateRecords(NativeLayouts.RecordAllocator* self, ulong _Count)
    {

        // The multiply is unchecked and can wrap. For _Count = 768614336404564651 the product is
        // 2^64 + 8, so it would wrap to a tiny 8-byte request.
        ulong _requested_bytes = unchecked((ulong)(_Count * 24));
        // Any count above the maximum replaces the wrapped size with ulong.MaxValue. That value is
        // at least 4096, so an impossible request goes to urv rather than asking @new for too
        // little.
        _requested_bytes = (768614336404564650UL < _Count ? ulong.MaxValue : _requested_bytes);
        void* _storage;
        // Example: 10 records need 240 bytes and go to @new(240); 200 records need 4800 bytes and
        // go to urv(4800).
        if ((unchecked(_requested_bytes) < (ulong)4096))
        {
            // Only a size of exactly 0 reaches null here. A nonzero count never multiplies to 0,
            // because the clamp has already replaced the one wrap that would.
            _storage = ((unchecked(_requested_bytes) != 0) ? @new((ulong)unchecked(_requested_bytes)) : null);
        }
        else
        {
            _storage = urv(unchecked(_requested_bytes));
        };
        return (NativeLayouts.BodyCollection*)_storage;
    }

    internal static unsafe NativeLayouts.RecordAllocator* RecordAllocatorSelf(NativeLayouts.RecordAllocator* self)
    {

        return self;
    }

    /// <summary>
    /// Copies the interval range to _Dest through vdm with the allocator view; the result is
    /// discarded.
    /// </summary>
    internal static unsafe void CopyIntervalRange(NativeLayouts.IntervalContainer* self, PK_INTERVAL_s* _First, PK_INTERVAL_s* _Last, PK_INTERVAL_s* _Dest)
    {
        vdm(_First, _Last, _Dest, (NativeLayouts.IntervalAllocator*)self);
    }

    /// <summary>
    /// Same copy as CopyIntervalRange, returning whatever vdm returns.
    /// </summary>
    internal static unsafe PK_INTERVAL_s* CopyIntervalRangeResult(NativeLayouts.IntervalContainer* self, PK_INTERVAL_s* _First, PK_INTERVAL_s* _Last, PK_INTERVAL_s* _Dest)
    {

        return vdm(_First, _Last, _Dest, (NativeLayouts.IntervalAllocator*)self);
    }

    /// <summary>
    /// Equals 2^60 − 1, which is ulong.MaxValue / 16 rounded down: the largest count of 16-byte
    /// intervals whose size fits in a ulong.
    /// </summary>
    internal static unsafe ulong IntervalMaxSize(NativeLayouts.IntervalContainer* self)
    {

        return 1152921504606846975UL;
    }

    internal static unsafe PK_INTERVAL_s* AllocateIntervals(NativeLayouts.IntervalAllocator* self, ulong _Count)
    {

        ulong _requested_bytes = unchecked((ulong)(_Count * 16));
        // Without this clamp, _Count = 2^60 would give 2^64, which wraps to 0 and would return
        // null as if nothing were asked for.
        _requested_bytes = (1152921504606846975UL < _Count ? ulong.MaxValue : _requested_bytes);
        void* _storage;
        if ((unchecked(_requested_bytes) < (ulong)4096))
        {
            _storage = ((unchecked(_requested_bytes) != 0) ? @new((ulong)unchecked(_requested_bytes)) : null);
        }
        else
        {
            _storage = urv(unchecked(_requested_bytes));
        };
        return (PK_INTERVAL_s*)_storage;
    }

    internal static unsafe NativeLayouts.IntervalAllocator* IntervalAllocatorSelf(NativeLayouts.IntervalAllocator* self)
    {

        return self;
    }

    /// <summary>
    /// Same read as IntCursorValue: returns the int pointer held in the cursor's first field.
    /// </summary>
    internal static unsafe int* IntCursorTarget(NativeLayouts.IntCursor* self)
    {

        return *(int**)self;
    }

    /// <summary>
    /// Copies the vector range through vdp; the container address serves as the NativeHandle
    /// allocator view.
    /// </summary>
    internal static unsafe void CopyVectorRange(NativeLayouts.VectorContainer* self, PK_VECTOR_s* _First, PK_VECTOR_s* _Last, PK_VECTOR_s* _Dest)
    {
        vdp(_First, _Last, _Dest, (NativeLayouts.NativeHandle*)self);
    }

    internal static unsafe PK_VECTOR_s* CopyVectorRangeResult(NativeLayouts.VectorContainer* self, PK_VECTOR_s* _First, PK_VECTOR_s* _Last, PK_VECTOR_s* _Dest)
    {

        return vdp(_First, _Last, _Dest, (NativeLayouts.NativeHandle*)self);
    }

    /// <summary>
    /// Equals ulong.MaxValue / 24 rounded down, the same limit as records because both elements are
    /// 24 bytes.
    /// </summary>
    internal static unsafe ulong VectorMaxSize(NativeLayouts.VectorContainer* self)
    {

        return 768614336404564650UL;
    }

    internal static unsafe PK_VECTOR_s* AllocateVectors(NativeLayouts.NativeHandle* self, ulong _Count)
    {

        ulong _requested_bytes = unchecked((ulong)(_Count * 24));
        _requested_bytes = (768614336404564650UL < _Count ? ulong.MaxValue : _requested_bytes);
        void* _storage;
        if ((unchecked(_requested_bytes) < (ulong)4096))
        {
            _storage = ((unchecked(_requested_bytes) != 0) ? @new((ulong)unchecked(_requested_bytes)) : null);
        }
        else
        {
            _storage = urv(unchecked(_requested_bytes));
        };
        return (PK_VECTOR_s*)_storage;
    }

    internal static unsafe NativeLayouts.NativeHandle* VectorAllocatorSelf(NativeLayouts.NativeHandle* self)
    {

        return self;
    }

    /// <summary>
    /// Copies the byte range through vdr, discarding its return value.
    /// </summary>
    internal static unsafe void CopyByteRange(NativeLayouts.ByteContainer* self, byte* _First, byte* _Last, byte* _Dest)
    {
        vdr(_First, _Last, _Dest, (NativeLayouts.ByteAllocator*)self);
    }

    internal static unsafe byte* CopyByteRangeResult(NativeLayouts.ByteContainer* self, byte* _First, byte* _Last, byte* _Dest)
    {

        return vdr(_First, _Last, _Dest, (NativeLayouts.ByteAllocator*)self);
    }

    /// <summary>
    /// Equals long.MaxValue, smaller than the ulong.MaxValue that ByteAllocatorMaxSize reports for
    /// the allocator.
    /// </summary>
    internal static unsafe ulong ByteMaxSize(NativeLayouts.ByteContainer* self)
    {

        return 9223372036854775807UL;
    }

    internal static unsafe byte* AllocateBytes(NativeLayouts.ByteAllocator* self, ulong _Count)
    {

        return ((_Count >= (ulong)4096) ? (byte*)(urv(unchecked(_Count))) : ((_Count != 0) ? (byte*)(@new((ulong)unchecked(_Count))) : null));
    }

    internal static unsafe NativeLayouts.ByteAllocator* ByteAllocatorSelf(NativeLayouts.ByteAllocator* self)
    {

        return self;
    }

    /// <summary>
    /// The self argument is typed as a record collection but is retyped as the int allocator view
    /// that vdt takes.
    /// </summary>
    internal static unsafe void CopyInt32Range(NativeLayouts.BodyCollection* self, int* _First, int* _Last, int* _Dest)
    {
        vdt(_First, _Last, _Dest, (NativeLayouts.Int32Allocator*)self);
    }

    internal static unsafe int* CopyInt32RangeResult(NativeLayouts.BodyCollection* self, int* _First, int* _Last, int* _Dest)
    {

        return vdt(_First, _Last, _Dest, (NativeLayouts.Int32Allocator*)self);
    }

    /// <summary>
    /// Equals 2^62 − 1, which is ulong.MaxValue / 4 rounded down, for 4-byte ints.
    /// </summary>
    internal static unsafe ulong Int32MaxSize(NativeLayouts.BodyCollection* self)
    {

        return 4611686018427387903UL;
    }

    /// <summary>
    /// Reports the full ulong range for the byte allocator, unlike the container-level ByteMaxSize.
    /// </summary>
    internal static unsafe ulong ByteAllocatorMaxSize(NativeLayouts.ByteAllocator* allocator)
    {

        return ulong.MaxValue;
    }

    /// <summary>
    /// Matches RecordMaxSize, so the container and allocator views report the same record limit.
    /// </summary>
    internal static unsafe ulong RecordAllocatorMaxSize(NativeLayouts.RecordAllocator* allocator)
    {

        return 768614336404564650UL;
    }

    internal static unsafe NativeLayouts.BodyCollection** RecordContainerAsPtrPtr(NativeLayouts.RecordContainer* self)
    {

        return (NativeLayouts.BodyCollection**)self;
    }

    internal static unsafe NativeLayouts.RecordAllocator* RecordContainerAsAllocator(NativeLayouts.RecordContainer* self)
    {

        return (NativeLayouts.RecordAllocator*)self;
    }

    /// <summary>
    /// The tag argument is never read; this does the same vdk copy as CopyRecordRange.
    /// </summary>
    internal static unsafe void CopyRecordRangeTagged(NativeLayouts.RecordContainer* self, NativeLayouts.BodyCollection* _First, NativeLayouts.BodyCollection* _Last, NativeLayouts.BodyCollection* _Dest, NativeLayouts.AllocTag tag)
    {
        vdk(_First, _Last, _Dest, (NativeLayouts.RecordAllocator*)self);
    }

    internal static unsafe ulong VectorAllocatorMaxSize(NativeLayouts.NativeHandle* allocator)
    {

        return 768614336404564650UL;
    }

    internal static unsafe ulong IntervalAllocatorMaxSize(NativeLayouts.IntervalAllocator* allocator)
    {

        return 1152921504606846975UL;
    }

    internal static unsafe PK_INTERVAL_s** IntervalContainerAsSlots(NativeLayouts.IntervalContainer* self)
    {

        return (PK_INTERVAL_s**)self;
    }

    internal static unsafe NativeLayouts.IntervalAllocator* IntervalContainerAsAllocatorBase(NativeLayouts.IntervalContainer* self)
    {

        return (NativeLayouts.IntervalAllocator*)self;
    }

    /// <summary>
    /// tag is ignored; the copy is the same vdm call as CopyIntervalRange.
    /// </summary>
    internal static unsafe void CopyIntervalRangeTagged(NativeLayouts.IntervalContainer* self, PK_INTERVAL_s* _First, PK_INTERVAL_s* _Last, PK_INTERVAL_s* _Dest, NativeLayouts.AllocTag tag)
    {
        vdm(_First, _Last, _Dest, (NativeLayouts.IntervalAllocator*)self);
    }

    internal static unsafe ulong Int32AllocatorMaxSize(NativeLayouts.Int32Allocator* allocator)
    {

        return 4611686018427387903UL;
    }

    internal static unsafe PK_VECTOR_s** VectorContainerAsSlots(NativeLayouts.VectorContainer* self)
    {

        return (PK_VECTOR_s**)self;
    }

    internal static unsafe NativeLayouts.NativeHandle* VectorContainerAsAllocatorBase(NativeLayouts.VectorContainer* self)
    {

        return (NativeLayouts.NativeHandle*)self;
    }

    /// <summary>
    /// tag is ignored; the copy is the same vdp call as CopyVectorRange.
    /// </summary>
    internal static unsafe void CopyVectorRangeTagged(NativeLayouts.VectorContainer* self, PK_VECTOR_s* _First, PK_VECTOR_s* _Last, PK_VECTOR_s* _Dest, NativeLayouts.AllocTag tag)
    {
        vdp(_First, _Last, _Dest, (NativeLayouts.NativeHandle*)self);
    }

    internal static unsafe byte** ByteContainerAsSlots(NativeLayouts.ByteContainer* self)
    {

        return (byte**)self;
    }

    internal static unsafe NativeLayouts.ByteAllocator* ByteContainerAsAllocatorBase(NativeLayouts.ByteContainer* self)
    {

        return (NativeLayouts.ByteAllocator*)self;
    }

    /// <summary>
    /// tag is ignored; same vdr call as CopyByteRange.
    /// </summary>
    internal static unsafe void CopyByteRangeTagged(NativeLayouts.ByteContainer* self, byte* _First, byte* _Last, byte* _Dest, NativeLayouts.AllocTag tag)
    {
        vdr(_First, _Last, _Dest, (NativeLayouts.ByteAllocator*)self);
    }

    /// <summary>
    /// tag is ignored; same vdt call as CopyInt32Range.
    /// </summary>
    internal static unsafe void CopyInt32RangeTagged(NativeLayouts.BodyCollection* self, int* _First, int* _Last, int* _Dest, NativeLayouts.AllocTag tag)
    {
        vdt(_First, _Last, _Dest, (NativeLayouts.Int32Allocator*)self);
    }

    internal static unsafe NativeLayouts.ByteAllocator* ByteStorageAsAllocator(NativeLayouts.ByteStorage* self)
    {

        return (NativeLayouts.ByteAllocator*)self;
    }

    internal static unsafe NativeLayouts.RecordAllocator* RecordStorageAsAllocatorBase(NativeLayouts.RecordStorage* self)
    {

        return (NativeLayouts.RecordAllocator*)self;
    }

    internal static unsafe NativeLayouts.NativeHandle* VectorStorageAsAllocatorBase(NativeLayouts.VectorStorage* self)
    {

        return (NativeLayouts.NativeHandle*)self;
    }

    internal static unsafe NativeLayouts.IntervalAllocator* IntervalStorageAsAllocatorBase(NativeLayouts.IntervalStorage* self)
    {

        return (NativeLayouts.IntervalAllocator*)self;
    }

    /// <summary>
    /// Has no body; neither cursor is changed.
    /// </summary>
    internal static unsafe void ResetIntCursor(NativeLayouts.IntCursor* _First, NativeLayouts.IntCursor* _Last)
    {

    }

    /// <summary>
    /// Copies the int pointer held in *_UIt into the cursor's first field, the same slot
    /// IntCursorValue later reads.
    /// </summary>
    internal static unsafe void AssignIntCursor(NativeLayouts.IntCursor* _It, int** _UIt)
    {
        *(int**)_It = *(int**)_UIt;
    }

    /// <summary>
    /// Only _Ptr is passed to tuq; the allocator argument has no effect, and the record's memory is
    /// not released here.
    /// </summary>
    internal static unsafe void DestroyRecordAt(NativeLayouts.RecordAllocator* allocator, NativeLayouts.BodyCollection* _Ptr)
    {

        tuq(_Ptr);
    }

    /// <summary>
    /// Both arguments point at stored pointers, so this dereferences each and divides the byte gap
    /// by the 24-byte stride. Example: pointers 72 bytes apart give 3.
    /// </summary>
    internal static unsafe long RecordRangeCount(NativeLayouts.BodyCollection** _First, NativeLayouts.BodyCollection** _Last)
    {
        return (*(long*)_Last - *(long*)_First) / 24L;
    }

    /// <summary>
    /// The shift by 4 divides by the 16-byte interval size. Example: a 160-byte gap gives 10.
    /// </summary>
    internal static unsafe long IntervalRangeCount(PK_INTERVAL_s** _First, PK_INTERVAL_s** _Last)
    {
        return (*(long*)_Last - *(long*)_First) >> 4;
    }

    /// <summary>
    /// Returns a byte size, not a count: _Count × 16, or ulong.MaxValue when _Count exceeds the
    /// interval limit. This is the same clamp that AllocateIntervals applies inline.
    /// </summary>
    internal static ulong ClampIntervalCount(ulong _Count)
    {

        ulong _requested_bytes = unchecked((ulong)(_Count * 16));
        _requested_bytes = (1152921504606846975UL < _Count ? ulong.MaxValue : _requested_bytes);
        return _requested_bytes;
    }

    /// <summary>
    /// Divides the byte gap by 24, the vector size. Example: a 48-byte gap gives 2.
    /// </summary>
    internal static unsafe long VectorRangeCount(PK_VECTOR_s** _First, PK_VECTOR_s** _Last)
    {
        return (*(long*)_Last - *(long*)_First) / 24L;
    }

    /// <summary>
    /// Bytes are one unit each, so the raw address difference is the element count.
    /// </summary>
    internal static unsafe long ByteRangeCount(byte** _First, byte** _Last)
    {
        return *(long*)_Last - *(long*)_First;
    }

    /// <summary>
    /// Always runs tuq on the record first. It then releases the 24-byte block only when bit 0 of
    /// flags is set. With flags 0 the memory stays allocated, and with flags 1 it is freed. The
    /// same pointer is returned either way.
    /// </summary>
    internal static unsafe void* DeleteRecord(NativeLayouts.BodyCollection* self, uint flags)
    {

        tuq(self);
        // Only the lowest bit is tested; any other bits in flags have no effect.
        if ((flags & 1u) != 0u)
        {

            delete((void*)self, 24UL);
        };
        return (void*)self;
    }

    internal static unsafe void InitIntIteratorFrom(NativeLayouts.IntIterator* self, int* _It)
    {
        *(int**)self = _It;
    }

    internal static unsafe int* PassThroughInt32Ptr(int* _Ptr)
    {

        return _Ptr;
    }

    internal static unsafe NativeLayouts.BodyCollection* PassThroughRecord(NativeLayouts.BodyCollection* _Ptr)
    {

        return _Ptr;
    }

    /// <summary>
    /// The offset argument is not applied; _Src is returned as given. The same holds for the
    /// interval, vector and byte variants below.
    /// </summary>
    internal static unsafe NativeLayouts.BodyCollection* OffsetRecordPtr(NativeLayouts.BodyCollection* _Src, long offset)
    {

        return _Src;
    }

    internal static unsafe NativeLayouts.BodyCollection* ReturnRecordArg(NativeLayouts.BodyCollection* _Arg)
    {

        return _Arg;
    }

    /// <summary>
    /// Stores _UIt into the slot _It points to; the old pointer in that slot is overwritten without
    /// being read.
    /// </summary>
    internal static unsafe void AssignRecordPtr(NativeLayouts.BodyCollection** _It, NativeLayouts.BodyCollection* _UIt)
    {
        *(NativeLayouts.BodyCollection**)_It = _UIt;
    }

    internal static unsafe PK_INTERVAL_s* PassThroughInterval(PK_INTERVAL_s* _Ptr)
    {

        return _Ptr;
    }

    internal static unsafe PK_INTERVAL_s* OffsetIntervalPtr(PK_INTERVAL_s* _Src, long offset)
    {

        return _Src;
    }

    internal static unsafe void AssignIntervalPtr(PK_INTERVAL_s** _It, PK_INTERVAL_s* _UIt)
    {
        *(PK_INTERVAL_s**)_It = _UIt;
    }

    internal static unsafe PK_VECTOR_s* PassThroughVector(PK_VECTOR_s* _Ptr)
    {

        return _Ptr;
    }

    internal static unsafe PK_VECTOR_s* OffsetVectorPtr(PK_VECTOR_s* _Src, long offset)
    {

        return _Src;
    }

    internal static unsafe void AssignVectorPtr(PK_VECTOR_s** _It, PK_VECTOR_s* _UIt)
    {
        *(PK_VECTOR_s**)_It = _UIt;
    }

    internal static unsafe byte* PassThroughByte2(byte* _Ptr)
    {

        return _Ptr;
    }

    internal static unsafe byte* OffsetBytePtr(byte* _Src, long offset)
    {

        return _Src;
    }

    internal static unsafe void AssignBytePtr(byte** _It, byte* _UIt)
    {
        *(byte**)_It = _UIt;
    }

    internal static unsafe NativeLayouts.BodyCollection* ForwardRecordArg(NativeLayouts.BodyCollection* _Arg)
    {

        return _Arg;
    }

    /// <summary>
    /// Builds a record at _Ptr from source through alem rather than the tth that ConstructRecordAt
    /// uses; the allocator argument is unused.
    /// </summary>
    internal static unsafe void ConstructRecordFrom(NativeLayouts.RecordAllocator* allocator, NativeLayouts.BodyCollection* _Ptr, NativeLayouts.BodyCollection* source)
    {
        alem(_Ptr, source);
    }

    internal static unsafe NativeLayouts.Int32Allocator* ForwardInt32Allocator(NativeLayouts.Int32Allocator* _Arg)
    {

        return _Arg;
    }

    /// <summary>
    /// Has no body; other is not read and self is unchanged.
    /// </summary>
    internal static unsafe void AssignContainerBase(NativeLayouts._Container_base0* self, NativeLayouts._Container_base0* other)
    {

    }

    /// <summary>
    /// Converts a Direction by handing its UnitVector to the other PK_VECTOR overload, so the
    /// result is built from the direction's unit vector.
    /// </summary>
    internal static PK_VECTOR_s PK_VECTOR(OblaLio.Geometry.Direction dir)
    {
        return PK_VECTOR(dir.UnitVector);
    }

    internal static unsafe NativeLayouts.ConstructArgs* PassThroughConstructArgs(NativeLayouts.ConstructArgs* self)
    {

        return self;
    }

    /// <summary>
    /// The map's address is passed both as the tree head and as the allocator, because both views
    /// start at the same address.
    /// </summary>
    internal static unsafe void ClearTreeMap(NativeLayouts.TreeMap* self)
    {
        vhk((NativeLayouts.TreeHead*)self, (NativeLayouts.TreeAllocator*)self);
    }

    /// <summary>
    /// Maps each BooleanOperation member to a fixed integer code. Example: Intersect yields 15902
    /// and Subtract yields 15901.
    /// </summary>
    internal static int BooleanOperationCode(OblaLio.Modeler.BooleanOperation operation)
    {
        switch (operation)
        {
            case OblaLio.Modeler.BooleanOperation.Unite:

                return 15903;

            case OblaLio.Modeler.BooleanOperation.Intersect:

                return 15902;

            case OblaLio.Modeler.BooleanOperation.Subtract:

                return 15901;

            // Any value not listed above gets the same code as Unite.
            default:

                return 15903;

        }

    }

    /// <summary>
    /// Hands the root to vga; nothing else is touched here.
    /// </summary>
    internal static unsafe void ClearTreeRoot(TreeRoot* self)
    {
        vga(self);
    }

    internal static unsafe byte** TreeHandleAsPtrPtr(TreeHandle* self)
    {

        return (byte**)self;
    }

    /// <summary>
    /// Moves the iterator by calling vgz on the same address viewed as a TreeIteratorHolder, then
    /// returns self for chaining.
    /// </summary>
    internal static unsafe NativeLayouts.TreeIterator2* AdvanceTreeIterator(NativeLayouts.TreeIterator2* self)
    {
        vgz((NativeLayouts.TreeIteratorHolder*)self);
        return self;
    }

    /// <summary>
    /// The node pointer sits in the iterator's first field. The value begins 32 bytes into the
    /// node, after its leading fields. TreeIteratorValueSlot and TreeIteratorValueAddressBase use
    /// the same offset.
    /// </summary>
    internal static unsafe NativeLayouts.TreeValue* TreeIteratorValueAddress(NativeLayouts.TreeIterator2* self)
    {

        return (NativeLayouts.TreeValue*)((byte*)*(NativeLayouts.TreeNode2**)self + 32);
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool TreeIteratorNotEqual(NativeLayouts.TreeIteratorBase* self, NativeLayouts.TreeIteratorBase* _Right)
    {

        // Compares only the stored node pointers. Two iterators on different trees but at the same
        // node address count as equal.
        return ((*(NativeLayouts.TreeNode2**)self == *(NativeLayouts.TreeNode2**)_Right ? 1 : 0) == 0 ? 1 : 0) != 0;
    }

    /// <summary>
    /// Copies the node pointer held in the container's first field into result, then returns
    /// result.
    /// </summary>
    internal static unsafe NativeLayouts.TreeIterator2* TreeContainerBeginInto(NativeLayouts.TreeContainer* self, NativeLayouts.TreeIterator2* result)
    {
        *(NativeLayouts.TreeNode2**)result = *(NativeLayouts.TreeNode2**)self;
        return result;
    }

    /// <summary>
    /// Same vhk call as ClearTreeMap, with the container as both head and allocator.
    /// </summary>
    internal static unsafe void ClearTreeContainer(NativeLayouts.TreeContainer* self)
    {

        vhk((NativeLayouts.TreeHead*)self, (NativeLayouts.TreeAllocator*)self);
    }

    /// <summary>
    /// Installs _Ptr and then destroys whatever guard was held before. The slot is updated first,
    /// so while the old guard is torn down and freed, the holder already refers to the new one.
    /// </summary>
    internal static unsafe void ReplaceLeakGuard(NativeLayouts.NativeBlock8B* self, PKUtils.Debug.PKEntityLeakGuard* _Ptr)
    {
        PKUtils.Debug.PKEntityLeakGuard* _Ptr_local = *(PKUtils.Debug.PKEntityLeakGuard**)self;
        *(PKUtils.Debug.PKEntityLeakGuard**)self = _Ptr;
        // A holder that was empty (null) has nothing to destroy, so only the new pointer is
        // stored.
        if (_Ptr_local != null)
        {

            DestructLeakGuard(_Ptr_local);

            delete((void*)_Ptr_local, 128UL);
        };
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool LeakGuardHolderHasValue(NativeLayouts.NativeBlock8B* self)
    {

        // True when the holder's first field is non-null.
        return (*(PKUtils.Debug.PKEntityLeakGuard**)self == null ? 0 : 1) != 0;
    }

    internal static unsafe PKUtils.Debug.PKEntityLeakGuard* LeakGuardHolderGet(NativeLayouts.NativeBlock8B* self)
    {

        return *(PKUtils.Debug.PKEntityLeakGuard**)self;
    }

    /// <summary>
    /// Destroys and frees the held guard if there is one. The slot keeps its old pointer;
    /// ClearLeakGuardHolder is the method that writes null.
    /// </summary>
    internal static unsafe void ReleaseLeakGuardHolder(NativeLayouts.NativeBlock8B* self)
    {
        PKUtils.Debug.PKEntityLeakGuard* _Ptr = *(PKUtils.Debug.PKEntityLeakGuard**)self;
        if (_Ptr != null)
        {

            DestructLeakGuard(_Ptr);

            delete((void*)_Ptr, 128UL);
        };
    }

    /// <summary>
    /// Moves the stored int pointer forward by 4 bytes, exactly one int. Example: an address ending
    /// in 0x10 becomes one ending in 0x14.
    /// </summary>
    internal static unsafe NativeLayouts.IntCursor* AdvanceIntCursor(NativeLayouts.IntCursor* self)
    {
        
        *(int**)self = ((int*)((long)(*(int**)self) + 4));
        return self;
    }

    /// <summary>
    /// Returns the cursor's current int pointer without reading the int itself.
    /// </summary>
    internal static unsafe int* IntCursorDereference(NativeLayouts.IntCursor* self)
    {

        return *(int**)self;
    }

    internal static unsafe NativeLayouts.TreeValue* PassThroughTreeValue(NativeLayouts.TreeValue* _Val)
    {

        return _Val;
    }

    /// <summary>
    /// Returns the holder's address typed as a pointer-to-guard-pointer, so dereferencing it gives
    /// the held guard.
    /// </summary>
    internal static unsafe PKUtils.Debug.PKEntityLeakGuard** LeakGuardContainerAsPtrPtr(NativeLayouts.NativeBlock8* self)
    {

        return (PKUtils.Debug.PKEntityLeakGuard**)self;
    }

    internal static unsafe PKUtils.Debug.PKEntityLeakGuard** LeakGuardContainerAsSlots(NativeLayouts.NativeBlock8* self)
    {

        return (PKUtils.Debug.PKEntityLeakGuard**)self;
    }

    internal static unsafe NativeLayouts.LeakGuardAllocator* LeakGuardContainerAsAllocator(NativeLayouts.NativeBlock8* self)
    {

        return (NativeLayouts.LeakGuardAllocator*)self;
    }

    /// <summary>
    /// Same 32-byte offset from the node pointer as TreeIteratorValueAddress.
    /// </summary>
    internal static unsafe NativeLayouts.TreeValue* TreeIteratorValueSlot(NativeLayouts.TreeIterator2* self)
    {

        return (NativeLayouts.TreeValue*)((byte*)*(NativeLayouts.TreeNode2**)self + 32);
    }

    /// <summary>
    /// Stores _Pnode in the iterator. _Plist is ignored, so the iterator does not record which tree
    /// it belongs to.
    /// </summary>
    internal static unsafe NativeLayouts.TreeIterator2* InitTreeIterator(NativeLayouts.TreeIterator2* self, NativeLayouts.TreeNode2* _Pnode, NativeLayouts.TreeHead* _Plist)
    {
        *(NativeLayouts.TreeNode2**)self = _Pnode;
        return self;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool TreeIteratorEquals(NativeLayouts.TreeIteratorBase* self, NativeLayouts.TreeIteratorBase* _Right)
    {
        
        // Equality is by node address alone, the inverse of TreeIteratorNotEqual.
        return ((*(NativeLayouts.TreeNode2**)self == *(NativeLayouts.TreeNode2**)_Right ? 1 : 0) != 0);
    }

    /// <summary>
    /// Same vgz step as AdvanceTreeIterator, applied to the base iterator view.
    /// </summary>
    internal static unsafe NativeLayouts.TreeIteratorBase* AdvanceTreeIteratorBase(NativeLayouts.TreeIteratorBase* self)
    {
        vgz((NativeLayouts.TreeIteratorHolder*)self);
        return self;
    }

    /// <summary>
    /// Dereferences the head to get a node-pointer array and returns its first slot;
    /// TreeHeadLeftSlot and TreeHeadParentSlot return the next two slots.
    /// </summary>
    internal static unsafe NativeLayouts.TreeNode2** TreeHeadLinkSlot(NativeLayouts.TreeHead* self)
    {

        return *(NativeLayouts.TreeNode2***)self;
    }

    internal static unsafe NativeLayouts.TreeHead* TreeContainerAsHead(NativeLayouts.TreeContainer* self)
    {

        return (NativeLayouts.TreeHead*)self;
    }

    internal static unsafe NativeLayouts.TreeAllocator* TreeContainerAsAllocator(NativeLayouts.TreeContainer* self)
    {

        return (NativeLayouts.TreeAllocator*)self;
    }

    internal static unsafe NativeLayouts.TreeComparer* TreeContainerAsComparer(NativeLayouts.TreeContainer* self)
    {

        return (NativeLayouts.TreeComparer*)self;
    }

    /// <summary>
    /// Stores vhn's node for _Keyval into result and returns result.
    /// </summary>
    internal static unsafe NativeLayouts.TreeIterator2* FindTreeIterator(NativeLayouts.TreeContainer* self, NativeLayouts.TreeIterator2* result, int* _Keyval)
    {
        *(NativeLayouts.TreeNode2**)result = vhn(self, _Keyval);
        return result;
    }

    internal static unsafe PKUtils.Debug.PKEntityLeakGuard* LeakGuardHolderPointer(NativeLayouts.NativeBlock8B* self)
    {

        return *(PKUtils.Debug.PKEntityLeakGuard**)self;
    }

    /// <summary>
    /// A null _Ptr is skipped; otherwise the guard is destroyed before its 128-byte block is handed
    /// to delete. The allocator argument is not used.
    /// </summary>
    internal static unsafe void ReleaseLeakGuardIfSet(NativeLayouts.LeakGuardAllocator* self, PKUtils.Debug.PKEntityLeakGuard* _Ptr)
    {
        if (_Ptr != null)
        {

            DestructLeakGuard(_Ptr);

            delete((void*)_Ptr, 128UL);
        };
    }

    /// <summary>
    /// Strict less-than on the pointed-to int values. Equal keys return false both ways, so two
    /// keys count as equivalent when neither is less than the other.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool CompareInt32Less(NativeLayouts.TreeComparer* self, int* _Left, int* _Right)
    {
        
        return ((byte)((int)(*(int*)_Left < *(int*)_Right ? 1 : 0)) != 0);
    }

    /// <summary>
    /// Same pattern as DeleteRecord: DestructLeakGuard always runs, and the 128-byte block is
    /// released only when bit 0 of flags is set.
    /// </summary>
    internal static unsafe void* DeleteLeakGuard(PKUtils.Debug.PKEntityLeakGuard* self, uint flags)
    {

        DestructLeakGuard(self);
        if ((flags & 1u) != 0u)
        {

            delete((void*)self, 128UL);
        };
        return (void*)self;
    }

    /// <summary>
    /// Returns the cursor's address retyped; the cursor's first field holds the guard pointer that
    /// InitLeakGuardCursor copied in.
    /// </summary>
    internal static unsafe PKUtils.Debug.PKEntityLeakGuard** LeakGuardCursorAsPtrPtr(NativeLayouts.LeakGuardCursor* self)
    {

        return (PKUtils.Debug.PKEntityLeakGuard**)self;
    }

    internal static unsafe PKUtils.Debug.PKEntityLeakGuard** LeakGuardCursorAsSlots(NativeLayouts.LeakGuardCursor* self)
    {

        return (PKUtils.Debug.PKEntityLeakGuard**)self;
    }

    internal static unsafe NativeLayouts.LeakGuardAllocator* LeakGuardCursorAsAllocator(NativeLayouts.LeakGuardCursor* self)
    {

        return (NativeLayouts.LeakGuardAllocator*)self;
    }

    internal static unsafe NativeLayouts.TreeNodeBase* TreeNodeHolderAsBase(NativeLayouts.TreeNodeHolder* self)
    {

        return (NativeLayouts.TreeNodeBase*)self;
    }

    internal static unsafe NativeLayouts.TreeComparer* TreeNodeHolderAsComparer(NativeLayouts.TreeNodeHolder* self)
    {

        return (NativeLayouts.TreeComparer*)self;
    }

    internal static unsafe NativeLayouts.TreeHead* TreeNodeBaseAsHead(NativeLayouts.TreeNodeBase* self)
    {

        return (NativeLayouts.TreeHead*)self;
    }

    internal static unsafe NativeLayouts.TreeAllocator* TreeNodeBaseAsAllocator(NativeLayouts.TreeNodeBase* self)
    {

        return (NativeLayouts.TreeAllocator*)self;
    }

    /// <summary>
    /// Same 32-byte value offset as the derived iterator, read through the base view.
    /// </summary>
    internal static unsafe NativeLayouts.TreeValue* TreeIteratorValueAddressBase(NativeLayouts.TreeIteratorBase* self)
    {

        return (NativeLayouts.TreeValue*)((byte*)*(NativeLayouts.TreeNode2**)self + 32);
    }

    /// <summary>
    /// Writes _Pnode into the base iterator; _Plist is not read.
    /// </summary>
    internal static unsafe NativeLayouts.TreeIteratorBase* InitTreeIteratorBase(NativeLayouts.TreeIteratorBase* self, NativeLayouts.TreeNode2* _Pnode, NativeLayouts.TreeHead* _Plist)
    {
        *(NativeLayouts.TreeNode2**)self = _Pnode;
        return self;
    }

    /// <summary>
    /// Overwrites the container's first field with the node pointer vhp returns. Any node
    /// previously stored there is not read or released here.
    /// </summary>
    internal static unsafe void ResetTreeContainerHead(NativeLayouts.TreeContainer* self)
    {

        *(NativeLayouts.TreeNode2**)self = vhp((NativeLayouts.TreeAllocator*)self);
    }

    /// <summary>
    /// Treats the value's first 4 bytes as the int key; the container argument is not used.
    /// </summary>
    internal static unsafe int* TreeValueAsInt32Ptr(NativeLayouts.TreeContainer* self, NativeLayouts.TreeValue* _Val)
    {

        return (int*)_Val;
    }

    /// <summary>
    /// Stores _Pnode; _Plist is ignored, as in InitTreeIterator.
    /// </summary>
    internal static unsafe NativeLayouts.TreeIteratorHolder* InitTreeIteratorHolder(NativeLayouts.TreeIteratorHolder* self, NativeLayouts.TreeNode2* _Pnode, NativeLayouts.TreeHead* _Plist)
    {

        *(NativeLayouts.TreeNode2**)self = _Pnode;
        return self;
    }

    /// <summary>
    /// Writes null without destroying the guard that was held, so a guard still stored there is no
    /// longer reachable through this holder.
    /// </summary>
    internal static unsafe NativeLayouts.NativeBlock8B* ClearLeakGuardHolder(NativeLayouts.NativeBlock8B* self)
    {

        *(PKUtils.Debug.PKEntityLeakGuard**)self = null;
        return self;
    }

    internal static unsafe NativeLayouts.TreeHead* PassThroughTreeHead(NativeLayouts.TreeHead* _Val)
    {

        return _Val;
    }

    /// <summary>
    /// Delegates to via, which fills result for _Keyval; result is returned so the caller can read
    /// it in place.
    /// </summary>
    internal static unsafe NativeLayouts.TreeInsertResult* InsertTreeMapEntry(NativeLayouts.TreeMap* self, NativeLayouts.TreeInsertResult* result, int* _Keyval)
    {
        via(self, result, _Keyval);
        return result;
    }

    internal static unsafe NativeLayouts.TreeValue* ForwardTreeValue(NativeLayouts.TreeValue* _Val)
    {

        return _Val;
    }

    internal static unsafe int* TreeValueAsInt32Value(NativeLayouts.TreeValue* _Val)
    {

        return (int*)_Val;
    }

    internal static unsafe NativeLayouts.TreeNode2* AllocateTreeNodes(NativeLayouts.TreeAllocator* self, ulong _Count)
    {

        ulong _requested_bytes = unchecked((ulong)(_Count * 64));
        // For _Count = 2^58 the product is 2^64, which wraps to 0; the clamp turns it into
        // ulong.MaxValue instead.
        _requested_bytes = (288230376151711743UL < _Count ? ulong.MaxValue : _requested_bytes);
        void* _storage;
        if ((unchecked(_requested_bytes) < (ulong)4096))
        {
            _storage = ((unchecked(_requested_bytes) != 0) ? @new((ulong)unchecked(_requested_bytes)) : null);
        }
        else
        {
            _storage = urv(unchecked(_requested_bytes));
        };
        return (NativeLayouts.TreeNode2*)_storage;
    }

    internal static unsafe NativeLayouts.TreeHead* TreeContainerAsHeadBase(NativeLayouts.TreeContainer* self)
    {

        return (NativeLayouts.TreeHead*)self;
    }

    /// <summary>
    /// Same strict int comparison as CompareInt32Less; the container argument is not read.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool LessInt32Pointers(NativeLayouts.TreeContainer* self, int* _Left, int* _Right)
    {
        
        return ((byte)((int)(*(int*)_Left < *(int*)_Right ? 1 : 0)) != 0);
    }

    internal static unsafe NativeLayouts.TreeNodeBase* TreeNodeHolderAsBaseAlt(NativeLayouts.TreeNodeHolder* self)
    {

        return (NativeLayouts.TreeNodeBase*)self;
    }

    internal static unsafe NativeLayouts.TreeHead* TreeNodeBaseAsHeadBase(NativeLayouts.TreeNodeBase* self)
    {

        return (NativeLayouts.TreeHead*)self;
    }

    internal static unsafe NativeLayouts.TreeComparer* TreeContainerAsComparerBase(NativeLayouts.TreeContainer* self)
    {

        return (NativeLayouts.TreeComparer*)self;
    }

    internal static unsafe NativeLayouts.TreeComparer* TreeNodeHolderAsComparerBase(NativeLayouts.TreeNodeHolder* self)
    {

        return (NativeLayouts.TreeComparer*)self;
    }

    internal static unsafe int* ReturnInt32Ptr(int* _Arg)
    {

        return _Arg;
    }

    internal static unsafe NativeLayouts.BodyCollection* ReturnRecordPtr(NativeLayouts.BodyCollection* _Arg)
    {

        return _Arg;
    }

    internal static unsafe NativeLayouts.TreeKeyArg* ReturnKeyArg(NativeLayouts.TreeKeyArg* _Arg)
    {

        return _Arg;
    }

    /// <summary>
    /// Stores _Ptr without destroying any guard already held; ReplaceLeakGuard is the variant that
    /// does.
    /// </summary>
    internal static unsafe NativeLayouts.NativeBlock8* AssignLeakGuardContainer(NativeLayouts.NativeBlock8* self, PKUtils.Debug.PKEntityLeakGuard* _Ptr)
    {

        *(PKUtils.Debug.PKEntityLeakGuard**)self = _Ptr;
        return self;
    }

    /// <summary>
    /// Releases a 64-byte node block, the size AllocateTreeNodes uses per node. The node's contents
    /// are not torn down here, and _Al is unused.
    /// </summary>
    internal static unsafe void DeallocateTreeNode(NativeLayouts.TreeAllocator* _Al, NativeLayouts.TreeNode2* _Ptr)
    {
        delete((void*)_Ptr, 64UL);
    }

    internal static unsafe NativeLayouts.TreeComparer* ReturnInt32Comparer(NativeLayouts.TreeComparer* _Arg)
    {

        return _Arg;
    }

    internal static unsafe NativeLayouts._Zero_then_variadic_args_t* ReturnZeroTag(NativeLayouts._Zero_then_variadic_args_t* _Arg)
    {

        return _Arg;
    }

    internal static unsafe NativeLayouts.TreeNode2** ReturnTreeNodeSlot(NativeLayouts.TreeNode2** _Val)
    {

        return _Val;
    }

    /// <summary>
    /// Copies the node pointer held in *source into *_Ptr; the allocator argument is not read.
    /// </summary>
    internal static unsafe void CopyTreeNodeSlot(NativeLayouts.TreeAllocator* allocator, NativeLayouts.TreeNode2** _Ptr, NativeLayouts.TreeNode2** source)
    {

        *(NativeLayouts.TreeNode2**)_Ptr = *(NativeLayouts.TreeNode2**)source;
    }

    /// <summary>
    /// Returns _Count × 64 as a byte size, or ulong.MaxValue when _Count exceeds the tree node
    /// limit; this mirrors the clamp inside AllocateTreeNodes.
    /// </summary>
    internal static ulong ClampTreeNodeCount(ulong _Count)
    {

        ulong _requested_bytes = unchecked((ulong)(_Count * 64));
        _requested_bytes = (288230376151711743UL < _Count ? ulong.MaxValue : _requested_bytes);
        return _requested_bytes;
    }

    internal static unsafe NativeLayouts.TreeAllocator* PassThroughTreeAllocator(NativeLayouts.TreeAllocator* self)
    {

        return self;
    }

    /// <summary>
    /// Passes the allocator view, the head node held in the container's first field, and key to
    /// vjb, and returns the node vjb produces.
    /// </summary>
    internal static unsafe NativeLayouts.TreeNode2* InsertTreeKey(NativeLayouts.TreeContainer* self, NativeLayouts.TreeKeyArg* key)
    {

        return vjb((NativeLayouts.TreeAllocator*)self, *(NativeLayouts.TreeNode2**)self, key);
    }

    /// <summary>
    /// Copies the guard pointer from *source into the cursor; source keeps its pointer, so both
    /// refer to the same guard afterward. tag is not read.
    /// </summary>
    internal static unsafe NativeLayouts.LeakGuardCursor* InitLeakGuardCursor(NativeLayouts.LeakGuardCursor* self, NativeLayouts._Zero_then_variadic_args_t tag, PKUtils.Debug.PKEntityLeakGuard** source)
    {
        *(PKUtils.Debug.PKEntityLeakGuard**)self = *(PKUtils.Debug.PKEntityLeakGuard**)source;
        return self;
    }

    /// <summary>
    /// Installs the node pointer held in *_New_val into *_Val and returns the node pointer *_Val
    /// held before.
    /// </summary>
    internal static unsafe NativeLayouts.TreeNode2* ExchangeTreeNode(NativeLayouts.TreeNode2** _Val, NativeLayouts.TreeNode2** _New_val)
    {
        NativeLayouts.TreeNode2* _Old_val = *(NativeLayouts.TreeNode2**)_Val;
        *(NativeLayouts.TreeNode2**)_Val = *(NativeLayouts.TreeNode2**)_New_val;
        return _Old_val;
    }

    /// <summary>
    /// Has no body, so the node-pointer slot is left as it was.
    /// </summary>
    internal static unsafe void NoOpTreeNodeDestroy(NativeLayouts.TreeAllocator* allocator, NativeLayouts.TreeNode2** _Ptr)
    {

    }

    /// <summary>
    /// Stores value as the pair's first pointer-sized field.
    /// </summary>
    internal static unsafe NativeLayouts.TreePair* InitTreePair(NativeLayouts.TreePair* self, int* value)
    {

        *(int**)self = value;
        return self;
    }

    internal static unsafe NativeLayouts.ConstructArgs* ForwardConstructArgs(NativeLayouts.ConstructArgs* self)
    {

        return self;
    }

    internal static unsafe NativeLayouts.TreeNode2** ForwardTreeNodeSlot(NativeLayouts.TreeNode2** _Arg)
    {

        return _Arg;
    }

    /// <summary>
    /// Steps the iterator through viz on the holder view and returns self;
    /// DecrementTreeIteratorBase does the same for the base view.
    /// </summary>
    internal static unsafe NativeLayouts.TreeIterator2* DecrementTreeIterator(NativeLayouts.TreeIterator2* self)
    {
        viz((NativeLayouts.TreeIteratorHolder*)self);
        return self;
    }

    /// <summary>
    /// Passes the allocator view and _Newnode to vio.
    /// </summary>
    internal static unsafe void InsertTreeNode(NativeLayouts.TreeContainer* self, NativeLayouts.TreeNode2* _Newnode)
    {

        vio((NativeLayouts.TreeAllocator*)self, _Newnode);
    }

    internal static unsafe NativeLayouts.TreeIteratorBase* DecrementTreeIteratorBase(NativeLayouts.TreeIteratorBase* self)
    {
        viz((NativeLayouts.TreeIteratorHolder*)self);
        return self;
    }

    internal static unsafe NativeLayouts.TreeValue* ReturnTreeValueArg(NativeLayouts.TreeValue* _Arg)
    {

        return _Arg;
    }

    internal static unsafe PKUtils.Debug.PKEntityLeakGuard** ReturnLeakGuardSlot(PKUtils.Debug.PKEntityLeakGuard** _Arg)
    {

        return _Arg;
    }

    internal static unsafe NativeLayouts.TreePair* InitTreePairThis(NativeLayouts.TreePair* self, int* _This_arg)
    {

        *(int**)self = _This_arg;
        return self;
    }

    internal static unsafe NativeLayouts.piecewise_construct_t* ReturnPiecewiseTag(NativeLayouts.piecewise_construct_t* _Arg)
    {

        return _Arg;
    }

    internal static unsafe NativeLayouts.TreePair* ReturnTreePair(NativeLayouts.TreePair* _Arg)
    {

        return _Arg;
    }

    internal static unsafe NativeLayouts.ConstructArgs* ReturnConstructArgs(NativeLayouts.ConstructArgs* _Arg)
    {

        return _Arg;
    }

    /// <summary>
    /// Forwards the allocator view, the head node from the container's first field, and all three
    /// construction arguments to vkf, then returns its node.
    /// </summary>
    internal static unsafe NativeLayouts.TreeNode2* EmplaceTreeNode(NativeLayouts.TreeContainer* self, NativeLayouts.piecewise_construct_t* tag, NativeLayouts.TreePair* keyArgs, NativeLayouts.ConstructArgs* valueArgs)
    {
        return vkf((NativeLayouts.TreeAllocator*)self, *(NativeLayouts.TreeNode2**)self, tag, keyArgs, valueArgs);
    }

    internal static unsafe NativeLayouts.TreeIterator2* ReturnTreeIterator(NativeLayouts.TreeIterator2* _Arg)
    {

        return _Arg;
    }

    internal static unsafe NativeLayouts.TreeIterator2* ForwardTreeIterator(NativeLayouts.TreeIterator2* _Arg)
    {

        return _Arg;
    }

    /// <summary>
    /// Nulls the stored node pointer; an iterator reset this way compares equal only to others
    /// holding null.
    /// </summary>
    internal static unsafe NativeLayouts.TreeIteratorBase* ResetTreeIteratorBase(NativeLayouts.TreeIteratorBase* self)
    {

        *(NativeLayouts.TreeNode2**)self = null;
        return self;
    }

    /// <summary>
    /// Returns the slot two pointers (16 bytes) past the start of the array that the head points
    /// to.
    /// </summary>
    internal static unsafe NativeLayouts.TreeNode2** TreeHeadParentSlot(NativeLayouts.TreeHead* self)
    {

        return (*(NativeLayouts.TreeNode2***)self + 2);
    }

    /// <summary>
    /// Returns the slot one pointer (8 bytes) past the start of that same array.
    /// </summary>
    internal static unsafe NativeLayouts.TreeNode2** TreeHeadLeftSlot(NativeLayouts.TreeHead* self)
    {

        return (*(NativeLayouts.TreeNode2***)self + 1);
    }

    /// <summary>
    /// Equals 2^58 − 1, which is ulong.MaxValue / 64 rounded down for 64-byte nodes; it matches
    /// TreeAllocatorMaxSize.
    /// </summary>
    internal static unsafe ulong TreeContainerMaxSize(NativeLayouts.TreeContainer* self)
    {

        return 288230376151711743UL;
    }

    internal static unsafe NativeLayouts.TreeIteratorHolder* ResetTreeIteratorHolder(NativeLayouts.TreeIteratorHolder* self)
    {

        *(NativeLayouts.TreeNode2**)self = null;
        return self;
    }

    internal static unsafe ulong TreeAllocatorMaxSize(NativeLayouts.TreeAllocator* allocator)
    {

        return 288230376151711743UL;
    }

    internal static unsafe NativeLayouts.TreeAllocator* TreeContainerAsAllocatorBase(NativeLayouts.TreeContainer* self)
    {

        return (NativeLayouts.TreeAllocator*)self;
    }

    internal static unsafe NativeLayouts.TreeAllocator* TreeNodeBaseAsAllocatorBase(NativeLayouts.TreeNodeBase* self)
    {

        return (NativeLayouts.TreeAllocator*)self;
    }

    /// <summary>
    /// Returns _Node unchanged; neither self nor value is read.
    /// </summary>
    internal static unsafe NativeLayouts.TreeNode2* PassThroughTreeNode(NativeLayouts.TreeContainer* self, NativeLayouts.TreeNode2* _Node, NativeLayouts.TreeValue* value)
    {

        return _Node;
    }

    /// <summary>
    /// Stores _This_arg as the pair's first field, like InitTreePair; the tag is not read.
    /// </summary>
    internal static unsafe NativeLayouts.TreePair* InitTreePairExact(NativeLayouts.TreePair* self, NativeLayouts._Exact_args_t tag, int* _This_arg)
    {

        *(int**)self = _This_arg;
        return self;
    }
}
