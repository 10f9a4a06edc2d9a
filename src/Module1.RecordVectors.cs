/*
 * Gives typed access to native records whose first 8 bytes hold the address of an element buffer.
 * The ...At helpers read that address and add the index times a fixed stride of 8, 12, 16, 24, 48
 * or 64 bytes, and the Begin helpers return the address itself. The Append, Release, Build, Move
 * and Fill helpers pass the record on to other Module1 routines. Most other members reinterpret
 * one pointer type as another at the same address, return their argument unchanged, or have empty
 * bodies. Three allocators turn a count into bytes, clamp an overflowing product to
 * ulong.MaxValue, and choose urv, @new or null by size. No method here checks bounds or null, so
 * callers must keep indexes inside the buffer.
 */
using System.Runtime.InteropServices;

internal partial class Module1
{
    /// <summary>
    /// Reads the buffer address from the first 8 bytes of self and steps 8 bytes per position, so a
    /// buffer at 1000 with _Pos 3 yields 1024. No check is made against the buffer's length, so an
    /// out-of-range position gives a pointer past the data.
    /// </summary>
    internal static unsafe polySegs** SegmentElementAt(NativeLayouts.aet* self, ulong _Pos)
    {
        return (polySegs**)(*(long*)self + (long)(_Pos * 8ul));
    }
    internal static unsafe polySegs** SegmentBegin(NativeLayouts.aet* self)
    {
        // Returns the stored buffer address itself, which is the same pointer SegmentElementAt
        // gives for position 0.
        return *(polySegs***)self;
    }
    internal static unsafe void ReleaseSegments(NativeLayouts.aet* self)
    {
        // Hands the whole record to ytz. Whatever happens to the buffer is decided there, not
        // here.
        ytz(self);
    }
    internal static unsafe NativeLayouts.aeu* AsSegmentAllocator(NativeLayouts.aeu* self)
    {
        // Returns the same address with no conversion, so the record and its allocator view are
        // one object.
        return self;
    }
    /// <summary>
    /// Same 8-byte stride as SegmentElementAt, but the elements are Zone pointers: _Pos 2 on a
    /// buffer at 500 yields 516.
    /// </summary>
    internal static unsafe Zone** ZoneElementAt(NativeLayouts.aev* self, ulong _Pos)
    {
        return (Zone**)(*(long*)self + (long)(_Pos * 8ul));
    }
    internal static unsafe Zone** ZoneBegin(NativeLayouts.aev* self)
    {
        // Returns the buffer address stored at offset 0, matching ZoneElementAt for position 0.
        return *(Zone***)self;
    }
    internal static unsafe void ReleaseZones(NativeLayouts.aev* self)
    {
        // Passes the record to yuc, the zone counterpart of ReleaseSegments.
        yuc(self);
    }
    internal static unsafe NativeLayouts.aew* AsZoneAllocator(NativeLayouts.aew* self)
    {
        return self;
    }
    /// <summary>
    /// Steps 24 bytes per position, so _Pos 2 lands 48 bytes past the buffer start. Each aey
    /// returned is itself a record whose first word EdgeInfoAt reads, so an aex buffer holds
    /// records that each own an edgeInfo buffer.
    /// </summary>
    internal static unsafe NativeLayouts.aey* SegmentRecordAt(NativeLayouts.aex* self, ulong _Pos)
    {
        return (NativeLayouts.aey*)(*(long*)self + (long)(_Pos * 24ul));
    }
    internal static unsafe void ReleaseSegmentRecords(NativeLayouts.aex* self)
    {
        yue(self);
    }
    internal static unsafe NativeLayouts.aez* AsRecordAllocator(NativeLayouts.aez* self)
    {
        return self;
    }
    internal static unsafe k.__l2.edgeInfo* EdgeInfoAt(NativeLayouts.aey* self, ulong _Pos)
    {
        // Edge entries are 64 bytes apart: _Pos 5 on a buffer at 2000 yields 2320. The base comes
        // from the first word of one aey record, usually obtained through SegmentRecordAt.
        return (k.__l2.edgeInfo*)(*(long*)self + (long)(_Pos * 64ul));
    }
    internal static unsafe void AppendEdgeInfo(NativeLayouts.aey* self, k.__l2.edgeInfo* _Val)
    {
        // Forwards self and the value pointer to ypm. The value is passed by address, so it must
        // stay valid for the duration of the call.
        ypm(self, _Val);
    }
    /// <summary>
    /// Compares only the first 8 bytes of each handle and returns true when they differ.
    /// AreHandlesEqual returns the opposite result for the same inputs.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsSameHandle(NativeLayouts.aeg* self, NativeLayouts.aeg* _Right)
    {
        return *(long*)self != *(long*)_Right;
    }
    /// <summary>
    /// Loads the node address held in the handle and adds 32 bytes. A handle holding 2000 gives
    /// 2032, and a handle holding zero gives 32, because nothing checks the stored address first.
    /// </summary>
    internal static unsafe NativeLayouts.afb* HandleNodeHead(NativeLayouts.aeg* self)
    {
        return (NativeLayouts.afb*)(*(long*)self + 32L);
    }
    /// <summary>
    /// Copies just the first 8 bytes of the list record into result and returns result, so the call
    /// can be used inside an expression.
    /// </summary>
    internal static unsafe NativeLayouts.aeg* CopyHandle(NativeLayouts.afc* self, NativeLayouts.aeg* result)
    {
        *(long*)result = *(long*)self;
        return result;
    }
    internal static unsafe void ClearListNodes(NativeLayouts.afc* self)
    {
        // Passes the same address twice, once viewed as agf and once as agg, so zdh sees two views
        // of one object rather than two lists.
        zdh((NativeLayouts.agf*)self, (NativeLayouts.agg*)self);
    }
    /// <summary>
    /// 24-byte stride, as in SegmentRecordAt. The NativePairSource returned keeps its own buffer
    /// address at offset 0, which IntPairAt and AppendIntPair then use.
    /// </summary>
    internal static unsafe NativeLayouts.NativePairSource* PairRecordAt(NativeLayouts.afd* self, ulong _Pos)
    {
        return (NativeLayouts.NativePairSource*)(*(long*)self + (long)(_Pos * 24ul));
    }
    internal static unsafe void ReleasePairRecords(NativeLayouts.afd* self)
    {
        yuw(self);
    }
    internal static unsafe NativeLayouts.aff* AsPairAllocator(NativeLayouts.aff* self)
    {
        return self;
    }
    /// <summary>
    /// intPair entries are 8 bytes apart: _Pos 4 on a buffer at 300 yields 332.
    /// </summary>
    internal static unsafe intPair* IntPairAt(NativeLayouts.NativePairSource* self, ulong _Pos)
    {
        return (intPair*)(*(long*)self + (long)(_Pos * 8ul));
    }
    internal static unsafe void AppendIntPair(NativeLayouts.NativePairSource* self, intPair* _Val)
    {
        // Forwards to yqi. The pair is read through its pointer, so the pointer must be valid
        // during the call.
        yqi(self, _Val);
    }
    internal static unsafe void ReleaseIntPairs(NativeLayouts.NativePairSource* self)
    {
        // Passes the pair source to yvb.
        yvb(self);
    }
    internal static unsafe NativeLayouts.afg* AsIntPairAllocator(NativeLayouts.afg* self)
    {
        return self;
    }
    /// <summary>
    /// DoubleBuffer entries are 24 bytes apart, the same size AllocateForms multiplies by and
    /// FormCountBetween divides by: _Pos 3 yields base plus 72.
    /// </summary>
    internal static unsafe NativeLayouts.DoubleBuffer* FormAt(NativeLayouts.afi* self, ulong _Pos)
    {
        return (NativeLayouts.DoubleBuffer*)(*(long*)self + (long)(_Pos * 24ul));
    }
    internal static unsafe void AppendForm(NativeLayouts.afi* self, NativeLayouts.DoubleBuffer* _Val)
    {
        // Forwards to yqq with the record and the value's address.
        yqq(self, _Val);
    }
    internal static unsafe void ReleaseForms(NativeLayouts.afi* self)
    {
        // Passes the form record to yvj.
        yvj(self);
    }
    internal static unsafe NativeLayouts.afj* AsFormAllocator(NativeLayouts.afj* self)
    {
        return self;
    }
    /// <summary>
    /// 24-byte stride. Each afl returned keeps an intTriple buffer address at offset 0 for
    /// IntTripleAt.
    /// </summary>
    internal static unsafe NativeLayouts.afl* LinkRecordAt(NativeLayouts.afk* self, ulong _Pos)
    {
        return (NativeLayouts.afl*)(*(long*)self + (long)(_Pos * 24ul));
    }
    internal static unsafe void ReleaseLinkRecords(NativeLayouts.afk* self)
    {
        yvp(self);
    }
    internal static unsafe NativeLayouts.afm* AsLinkAllocator(NativeLayouts.afm* self)
    {
        return self;
    }
    /// <summary>
    /// intTriple entries are 12 bytes apart: _Pos 4 on a buffer at 800 yields 848.
    /// </summary>
    internal static unsafe intTriple* IntTripleAt(NativeLayouts.afl* self, ulong _Pos)
    {
        return (intTriple*)(*(long*)self + (long)(_Pos * 12ul));
    }
    internal static unsafe void AppendIntTriple(NativeLayouts.afl* self, intTriple* _Val)
    {
        // Forwards to yrd with the record and the triple's address.
        yrd(self, _Val);
    }
    /// <summary>
    /// 16-byte stride, matching AllocateOptions and the shift by 4 in OptionCountBetween: _Pos 3
    /// yields base plus 48.
    /// </summary>
    internal static unsafe NativeLayouts.afo* OptionAt(NativeLayouts.afn* self, ulong _Pos)
    {
        return (NativeLayouts.afo*)(*(long*)self + (long)(_Pos * 16ul));
    }
    internal static unsafe void AppendOption(NativeLayouts.afn* self, NativeLayouts.afo* _Val)
    {
        // Forwards to yri.
        yri(self, _Val);
    }
    internal static unsafe void ReleaseOptions(NativeLayouts.afn* self)
    {
        // Passes the option record to ywd.
        ywd(self);
    }
    /// <summary>
    /// Takes a signed int rather than a ulong position, and the product is formed in long. Index 3
    /// gives base plus 24, and a negative index gives an address before the buffer.
    /// </summary>
    internal static unsafe ze** BucketAt(afp* self, int index)
    {
        return (ze**)(index * 8L + *(long*)self);
    }
    /// <summary>
    /// PK_VECTOR_s entries are 24 bytes apart: _Pos 1 yields base plus 24.
    /// </summary>
    internal static unsafe PK_VECTOR_s* PackedVectorAt(NativeLayouts.VectorContainer* self, ulong _Pos)
    {
        return (PK_VECTOR_s*)(*(long*)self + (long)(_Pos * 24ul));
    }
    /// <summary>
    /// Returns the stored buffer address, which matches PackedVectorAt for position 0.
    /// </summary>
    internal static unsafe PK_VECTOR_s* PackedVectorBegin(NativeLayouts.VectorContainer* self)
    {
        return *(PK_VECTOR_s**)self;
    }
    /// <summary>
    /// Forwards to ysc with the container and the element's address.
    /// </summary>
    internal static unsafe void AppendAcu(NativeLayouts.ach* self, NativeLayouts.acu* _Val)
    {
        ysc(self, _Val);
    }
    /// <summary>
    /// EntryRef entries are 48 bytes apart: _Pos 2 on a buffer at 4000 yields 4096.
    /// </summary>
    internal static unsafe NativeLayouts.EntryRef* TreeNodeAt(NativeLayouts.EntryVector* self, ulong _Pos)
    {
        return (NativeLayouts.EntryRef*)(*(long*)self + (long)(_Pos * 48ul));
    }
    /// <summary>
    /// Compares the two vector addresses, not their contents. Passing the same vector twice skips
    /// ywv, so a self-swap changes nothing.
    /// </summary>
    internal static unsafe void SwapTreeIfDifferent(NativeLayouts.EntryVector* self, NativeLayouts.EntryVector* _Right)
    {
        if ((nint)self != (nint)_Right)
        {
            ywv(self, _Right);
        }
    }
    internal static unsafe void AppendTreeNode(NativeLayouts.EntryVector* self, NativeLayouts.EntryRef* _Val)
    {
        ysk(self, _Val);
    }
    internal static unsafe void ReleaseTreeNodes(NativeLayouts.EntryVector* self)
    {
        ywt(self);
    }
    /// <summary>
    /// Slots are 16 bytes apart. Each afu slot keeps its own intPair buffer address at offset 0, so
    /// TableSlotAt(t, 2) followed by TableIntPairAt(slot, 3) reaches 24 bytes into the buffer named
    /// by the slot 32 bytes into t.
    /// </summary>
    internal static unsafe afu* TableSlotAt(NativeVertArray* self, int index)
    {
        return (afu*)(index * 16L + *(long*)self);
    }
    internal static unsafe intPair* TableIntPairAt(afu* self, int index)
    {
        return (intPair*)(index * 8L + *(long*)self);
    }
    /// <summary>
    /// Returns the first word of the collection as an int pointer, the start of its buffer.
    /// </summary>
    internal static unsafe int* ContainerBegin(NativeLayouts.BodyCollection* self)
    {
        return *(int**)self;
    }
    internal static unsafe NativeLayouts.afb* IdentityNodeHandle(NativeLayouts.afb* _Val)
    {
        return _Val;
    }
    internal static unsafe NativeLayouts.acq* IdentityAcq2(NativeLayouts.acq* _Val)
    {
        return _Val;
    }
    /// <summary>
    /// Reinterprets the vector as a pointer to its own first word. Dereferencing the result once
    /// gives the element buffer address, the same word the ...At helpers read.
    /// </summary>
    internal static unsafe NativeLayouts.VertNodeElement** CastToVnBuffer(NativeLayouts.NativeVertNodeVector* self)
    {
        return (NativeLayouts.VertNodeElement**)self;
    }
    internal static unsafe NativeLayouts.aek** CastToEkBuffer(NativeLayouts.aep* self)
    {
        return (NativeLayouts.aek**)self;
    }
    internal static unsafe NativeLayouts.afx* CastToAfxNode(NativeLayouts.aer* self)
    {
        return (NativeLayouts.afx*)self;
    }
    internal static unsafe NativeLayouts.afy* CastToAfyNode(NativeLayouts.aer* self)
    {
        return (NativeLayouts.afy*)self;
    }
    /// <summary>
    /// zfh fills result from self and the key. Returning result lets the caller use the built node
    /// directly.
    /// </summary>
    internal static unsafe NativeLayouts.afz* BuildTreeNode(NativeLayouts.aer* self, NativeLayouts.afz* result, NativeLayouts.jk* _Keyval)
    {
        zfh(self, result, _Keyval);
        return result;
    }
    /// <summary>
    /// The iterator is a single 8-byte word holding the _Parg address, which IteratorTarget later
    /// reads back.
    /// </summary>
    internal static unsafe NativeLayouts.aee* InitIterator(NativeLayouts.aee* self, NativeLayouts.jk* _Parg, NativeLayouts._Container_base0* _Pvector)
    {
        *(long*)self = (long)_Parg;
        return self;
    }
    /// <summary>
    /// zfj writes into result. The key is passed by address, so it must stay valid for the call.
    /// </summary>
    internal static unsafe NativeLayouts.agb* BuildHashNode(NativeLayouts.acr* self, NativeLayouts.agb* result, int* _Keyval)
    {
        zfj(self, result, _Keyval);
        return result;
    }
    /// <summary>
    /// Copies only the first word. InitAdrFromIterator later copies the same word from an ace into
    /// an adr.
    /// </summary>
    internal static unsafe NativeLayouts.ace* CopyAceHandle(NativeLayouts.acr* self, NativeLayouts.ace* result)
    {
        *(long*)result = *(long*)self;
        return result;
    }
    /// <summary>
    /// zfl builds into result, and the result pointer is returned for chaining.
    /// </summary>
    internal static unsafe NativeLayouts.agc* BuildVtNode(NativeLayouts.vt* self, NativeLayouts.agc* result, int* _Keyval)
    {
        zfl(self, result, _Keyval);
        return result;
    }
    /// <summary>
    /// These casts keep the address unchanged. The only effect is which type the first word is read
    /// as.
    /// </summary>
    internal static unsafe polySegs*** CastToSegmentBuffer(NativeLayouts.aet* self)
    {
        return (polySegs***)self;
    }
    internal static unsafe polySegs*** CastToSegmentBufferAlt(NativeLayouts.aet* self)
    {
        return (polySegs***)self;
    }
    internal static unsafe Zone*** CastToZoneBuffer(NativeLayouts.aev* self)
    {
        return (Zone***)self;
    }
    internal static unsafe Zone*** CastToZoneBufferAlt(NativeLayouts.aev* self)
    {
        return (Zone***)self;
    }
    internal static unsafe NativeLayouts.aey** CastToRecordBuffer(NativeLayouts.aex* self)
    {
        return (NativeLayouts.aey**)self;
    }
    internal static unsafe k.__l2.edgeInfo** CastToEdgeBuffer(NativeLayouts.aey* self)
    {
        return (k.__l2.edgeInfo**)self;
    }
    internal static unsafe k.__l2.edgeInfo** CastToEdgeBufferAlt(NativeLayouts.aey* self)
    {
        return (k.__l2.edgeInfo**)self;
    }
    internal static unsafe NativeLayouts.agd* CastToAgdNode(NativeLayouts.aey* self)
    {
        return (NativeLayouts.agd*)self;
    }
    /// <summary>
    /// Empty body, so passing any edge range leaves its memory untouched.
    /// </summary>
    internal static unsafe void NoOpEdgeRange(NativeLayouts.aey* self, k.__l2.edgeInfo* _First, k.__l2.edgeInfo* _Last)
    {
    }
    /// <summary>
    /// Same offset-32 step as HandleNodeHead, but it starts from an age record. HeadOfAge repeats
    /// this exactly.
    /// </summary>
    internal static unsafe NativeLayouts.afb* NodeHeadOfAge(NativeLayouts.age* self)
    {
        return (NativeLayouts.afb*)(*(long*)self + 32L);
    }
    /// <summary>
    /// Returns true only when the first words match, which is the opposite of IsSameHandle for the
    /// same pair.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AreHandlesEqual(NativeLayouts.aeg* self, NativeLayouts.aeg* _Right)
    {
        return *(long*)self == *(long*)_Right;
    }
    /// <summary>
    /// Views the handle as ahe, the type InitAheFromHandle fills from an aeg by copying the same
    /// first word, and lets yyk update it in place before returning the same pointer.
    /// </summary>
    internal static unsafe NativeLayouts.aeg* ResetHandle(NativeLayouts.aeg* self)
    {
        yyk((NativeLayouts.ahe*)self);
        return self;
    }
    /// <summary>
    /// Identical arithmetic to HandleNodeHead: stored address plus 32.
    /// </summary>
    internal static unsafe NativeLayouts.afb* HandleHead(NativeLayouts.aeg* self)
    {
        return (NativeLayouts.afb*)(*(long*)self + 32L);
    }
    internal static unsafe NativeLayouts.agf* CastToAgfList(NativeLayouts.afc* self)
    {
        return (NativeLayouts.agf*)self;
    }
    internal static unsafe NativeLayouts.agg* CastToAggList(NativeLayouts.afc* self)
    {
        return (NativeLayouts.agg*)self;
    }
    /// <summary>
    /// zfm fills result from the list record and the int key.
    /// </summary>
    internal static unsafe NativeLayouts.agh* BuildAghNode(NativeLayouts.afc* self, NativeLayouts.agh* result, int* _Keyval)
    {
        zfm(self, result, _Keyval);
        return result;
    }
    /// <summary>
    /// Copies the first word of the list record, the same operation as CopyHandle.
    /// </summary>
    internal static unsafe NativeLayouts.aeg* CopyListHandle(NativeLayouts.afc* self, NativeLayouts.aeg* result)
    {
        *(long*)result = *(long*)self;
        return result;
    }
    /// <summary>
    /// Adds 32 to the address stored in self and returns it as a yl pointer. HeadOfAgiAlt and
    /// HeadOfAei do the same.
    /// </summary>
    internal static unsafe NativeLayouts.yl* HeadOfAgi(NativeLayouts.agi* self)
    {
        return (NativeLayouts.yl*)(*(long*)self + 32L);
    }
    internal static unsafe NativeLayouts.wg* CastToWgNode(NativeLayouts.vr* self)
    {
        return (NativeLayouts.wg*)self;
    }
    internal static unsafe NativeLayouts.NativePairSource** CastToAfeBuffer(NativeLayouts.afd* self)
    {
        return (NativeLayouts.NativePairSource**)self;
    }
    internal static unsafe intPair** CastToIntPairBuffer(NativeLayouts.NativePairSource* self)
    {
        return (intPair**)self;
    }
    internal static unsafe intPair** CastToIntPairBufferAlt(NativeLayouts.NativePairSource* self)
    {
        return (intPair**)self;
    }
    internal static unsafe NativeLayouts.afg* CastToAfgNode(NativeLayouts.NativePairSource* self)
    {
        return (NativeLayouts.afg*)self;
    }
    /// <summary>
    /// Empty body, so the range bounds are not read.
    /// </summary>
    internal static unsafe void NoOpIntPairRange(NativeLayouts.NativePairSource* self, intPair* _First, intPair* _Last)
    {
    }
    internal static unsafe NativeLayouts.DoubleBuffer** CastToFormBuffer(NativeLayouts.afi* self)
    {
        return (NativeLayouts.DoubleBuffer**)self;
    }
    internal static unsafe NativeLayouts.agj* CastToAgjNode(NativeLayouts.afi* self)
    {
        return (NativeLayouts.agj*)self;
    }
    internal static unsafe NativeLayouts.afj* CastToAfjNode(NativeLayouts.afi* self)
    {
        return (NativeLayouts.afj*)self;
    }
    internal static unsafe void NoOpFormRange(NativeLayouts.afi* self, NativeLayouts.DoubleBuffer* _First, NativeLayouts.DoubleBuffer* _Last)
    {
    }
    /// <summary>
    /// The constant is floor(ulong.MaxValue / 24): 768614336404564650 × 24 = 18446744073709551600,
    /// which fits, while one more element would not. AllocateForms uses the same limit. self is not
    /// read.
    /// </summary>
    internal static unsafe ulong FormMaxCount(NativeLayouts.afi* self)
    {
        return 768614336404564650ul;
    }
    internal static unsafe NativeLayouts.afl** CastToLinkBuffer(NativeLayouts.afk* self)
    {
        return (NativeLayouts.afl**)self;
    }
    internal static unsafe intTriple** CastToIntTripleBuffer(NativeLayouts.afl* self)
    {
        return (intTriple**)self;
    }
    internal static unsafe intTriple** CastToIntTripleBufferAlt(NativeLayouts.afl* self)
    {
        return (intTriple**)self;
    }
    internal static unsafe NativeLayouts.agk* CastToAgkNode(NativeLayouts.afl* self)
    {
        return (NativeLayouts.agk*)self;
    }
    internal static unsafe void NoOpIntTripleRange(NativeLayouts.afl* self, intTriple* _First, intTriple* _Last)
    {
    }
    internal static unsafe NativeLayouts.afo** CastToOptionBuffer(NativeLayouts.afn* self)
    {
        return (NativeLayouts.afo**)self;
    }
    internal static unsafe NativeLayouts.agm* CastToAgmNode(NativeLayouts.afn* self)
    {
        return (NativeLayouts.agm*)self;
    }
    internal static unsafe NativeLayouts.agn* CastToAgnNode(NativeLayouts.afn* self)
    {
        return (NativeLayouts.agn*)self;
    }
    internal static unsafe void NoOpOptionRange(NativeLayouts.afn* self, NativeLayouts.afo* _First, NativeLayouts.afo* _Last)
    {
    }
    /// <summary>
    /// 1152921504606846975 is 2^60 − 1, the largest count whose 16-byte total fits in a ulong.
    /// AllocateOptions uses the same limit.
    /// </summary>
    internal static unsafe ulong OptionMaxCount(NativeLayouts.afn* self)
    {
        return 1152921504606846975ul;
    }
    /// <summary>
    /// Empty body; the acu range is not touched.
    /// </summary>
    internal static unsafe void NoOpAcuRange(NativeLayouts.ach* self, NativeLayouts.acu* _First, NativeLayouts.acu* _Last)
    {
    }
    internal static unsafe NativeLayouts.EntryRef** CastToTreeBuffer(NativeLayouts.EntryVector* self)
    {
        return (NativeLayouts.EntryRef**)self;
    }
    internal static unsafe NativeLayouts.ago* CastToAgoNode(NativeLayouts.EntryVector* self)
    {
        return (NativeLayouts.ago*)self;
    }
    internal static unsafe NativeLayouts.AgpRef* CastToAgpNode(NativeLayouts.EntryVector* self)
    {
        return (NativeLayouts.AgpRef*)self;
    }
    internal static unsafe void NoOpTreeRange(NativeLayouts.EntryVector* self, NativeLayouts.EntryRef* _First, NativeLayouts.EntryRef* _Last)
    {
    }
    internal static unsafe NativeLayouts.yl* IdentityYl(NativeLayouts.yl* _Val)
    {
        return _Val;
    }
    internal static unsafe NativeLayouts.afb* IdentityAfb(NativeLayouts.afb* _Val)
    {
        return _Val;
    }
    internal static unsafe NativeLayouts.NativeSizeType* CastToAgsNode(NativeLayouts.NativeVertNodeVector* self)
    {
        return (NativeLayouts.NativeSizeType*)self;
    }
    internal static unsafe NativeLayouts.NativeVertNodeAllocator* CastToAeoNode(NativeLayouts.NativeVertNodeVector* self)
    {
        return (NativeLayouts.NativeVertNodeAllocator*)self;
    }
    /// <summary>
    /// Empty body, so calling it has no effect on the vector.
    /// </summary>
    internal static unsafe void NoOpVnBuffer(NativeLayouts.NativeVertNodeVector* self)
    {
    }
    internal static unsafe NativeLayouts.agt* CastToAgtNode(NativeLayouts.aep* self)
    {
        return (NativeLayouts.agt*)self;
    }
    internal static unsafe NativeLayouts.aeq* CastToAeqNode(NativeLayouts.aep* self)
    {
        return (NativeLayouts.aeq*)self;
    }
    internal static unsafe void NoOpEkBuffer(NativeLayouts.aep* self)
    {
    }
    internal static unsafe NativeLayouts.agv* CastToAgvNode(NativeLayouts.agu* self)
    {
        return (NativeLayouts.agv*)self;
    }
    internal static unsafe NativeLayouts.afx* CastToAfxFromAgv(NativeLayouts.agv* self)
    {
        return (NativeLayouts.afx*)self;
    }
    internal static unsafe NativeLayouts.afy* CastToAfyFromAgv(NativeLayouts.agv* self)
    {
        return (NativeLayouts.afy*)self;
    }
    /// <summary>
    /// Stores the address zfv returns, with self viewed as afy, into self's first word, replacing
    /// whatever address was there.
    /// </summary>
    internal static unsafe void ResetAerNode(NativeLayouts.aer* self)
    {
        *(long*)self = (long)zfv((NativeLayouts.afy*)self);
    }
    /// <summary>
    /// Same single-word layout as InitIterator: only _Parg is written.
    /// </summary>
    internal static unsafe NativeLayouts.agw* InitAgwIterator(NativeLayouts.agw* self, NativeLayouts.jk* _Parg, NativeLayouts._Container_base0* _Pvector)
    {
        *(long*)self = (long)_Parg;
        return self;
    }
    internal static unsafe NativeLayouts.agx* CastToAgxNode(NativeLayouts.aet* self)
    {
        return (NativeLayouts.agx*)self;
    }
    internal static unsafe NativeLayouts.agx* CastToAgxNodeAlt(NativeLayouts.aet* self)
    {
        return (NativeLayouts.agx*)self;
    }
    internal static unsafe NativeLayouts.aeu* CastToAeuNode(NativeLayouts.aet* self)
    {
        return (NativeLayouts.aeu*)self;
    }
    internal static unsafe void NoOpSegmentBuffer(NativeLayouts.aet* self)
    {
    }
    /// <summary>
    /// Empty body; neither bound is read.
    /// </summary>
    internal static unsafe void NoOpSegmentRange(NativeLayouts.aet* self, polySegs** _First, polySegs** _Last)
    {
    }
    internal static unsafe NativeLayouts.agy* CastToAgyNode(NativeLayouts.aev* self)
    {
        return (NativeLayouts.agy*)self;
    }
    internal static unsafe NativeLayouts.agy* CastToAgyNodeAlt(NativeLayouts.aev* self)
    {
        return (NativeLayouts.agy*)self;
    }
    internal static unsafe NativeLayouts.aew* CastToAewNode(NativeLayouts.aev* self)
    {
        return (NativeLayouts.aew*)self;
    }
    internal static unsafe void NoOpZoneBuffer(NativeLayouts.aev* self)
    {
    }
    internal static unsafe void NoOpZoneRange(NativeLayouts.aev* self, Zone** _First, Zone** _Last)
    {
    }
    internal static unsafe NativeLayouts.agd* CastToAgdFromAgz(NativeLayouts.agz* self)
    {
        return (NativeLayouts.agd*)self;
    }
    internal static unsafe NativeLayouts.aha* CastToAhaNode(NativeLayouts.aex* self)
    {
        return (NativeLayouts.aha*)self;
    }
    internal static unsafe NativeLayouts.aez* CastToAezNode(NativeLayouts.aex* self)
    {
        return (NativeLayouts.aez*)self;
    }
    internal static unsafe void NoOpRecordBuffer(NativeLayouts.aex* self)
    {
    }
    internal static unsafe NativeLayouts.ahb* CastToAhbNode(NativeLayouts.aey* self)
    {
        return (NativeLayouts.ahb*)self;
    }
    internal static unsafe NativeLayouts.ahb* CastToAhbNodeAlt(NativeLayouts.aey* self)
    {
        return (NativeLayouts.ahb*)self;
    }
    internal static unsafe NativeLayouts.ahd* CastToAhdNode(NativeLayouts.ahc* self)
    {
        return (NativeLayouts.ahd*)self;
    }
    internal static unsafe NativeLayouts.agf* CastToAgfFromAhd(NativeLayouts.ahd* self)
    {
        return (NativeLayouts.agf*)self;
    }
    internal static unsafe NativeLayouts.agg* CastToAggFromAhd(NativeLayouts.ahd* self)
    {
        return (NativeLayouts.agg*)self;
    }
    internal static unsafe NativeLayouts.afb* HeadOfAge(NativeLayouts.age* self)
    {
        return (NativeLayouts.afb*)(*(long*)self + 32L);
    }
    /// <summary>
    /// The handle becomes just the node address. HandleHead and HandleNodeHead later add 32 to it.
    /// </summary>
    internal static unsafe NativeLayouts.aeg* InitHandleNode(NativeLayouts.aeg* self, NativeLayouts.ahf* _Pnode, NativeLayouts.agf* _Plist)
    {
        *(long*)self = (long)_Pnode;
        return self;
    }
    /// <summary>
    /// Reads the first word as a pointer to a node pointer. After ResetListHead stores zfz's result
    /// there, through the agf view CastToAgfList gives of an afc at the same address, this returns
    /// that stored value.
    /// </summary>
    internal static unsafe NativeLayouts.ahf** ListHeadNode(NativeLayouts.agf* self)
    {
        return *(NativeLayouts.ahf***)self;
    }
    internal static unsafe NativeLayouts.agf* CastToAgfAlt(NativeLayouts.afc* self)
    {
        return (NativeLayouts.agf*)self;
    }
    /// <summary>
    /// Overwrites the first word with the address zfz returns for the agg view of the same record.
    /// </summary>
    internal static unsafe void ResetListHead(NativeLayouts.afc* self)
    {
        *(long*)self = (long)zfz((NativeLayouts.agg*)self);
    }
    internal static unsafe NativeLayouts.wz* CastToWzNode(NativeLayouts.wy* self)
    {
        return (NativeLayouts.wz*)self;
    }
    internal static unsafe NativeLayouts.wg* CastToWgFromWz(NativeLayouts.wz* self)
    {
        return (NativeLayouts.wg*)self;
    }
    internal static unsafe NativeLayouts.yl* HeadOfAgiAlt(NativeLayouts.agi* self)
    {
        return (NativeLayouts.yl*)(*(long*)self + 32L);
    }
    internal static unsafe NativeLayouts.afg* CastToAfgFromAhg(NativeLayouts.ahg* self)
    {
        return (NativeLayouts.afg*)self;
    }
    internal static unsafe NativeLayouts.ahh* CastToAhhNode(NativeLayouts.afd* self)
    {
        return (NativeLayouts.ahh*)self;
    }
    internal static unsafe NativeLayouts.aff* CastToAffNode(NativeLayouts.afd* self)
    {
        return (NativeLayouts.aff*)self;
    }
    internal static unsafe void NoOpPairBuffer(NativeLayouts.afd* self)
    {
    }
    internal static unsafe NativeLayouts.ahi* CastToAhiNode(NativeLayouts.NativePairSource* self)
    {
        return (NativeLayouts.ahi*)self;
    }
    internal static unsafe NativeLayouts.ahi* CastToAhiNodeAlt(NativeLayouts.NativePairSource* self)
    {
        return (NativeLayouts.ahi*)self;
    }
    internal static unsafe void NoOpIntPairBuffer(NativeLayouts.NativePairSource* self)
    {
    }
    internal static unsafe void NoOpIntPairRangeAlt(NativeLayouts.NativePairSource* self, intPair* _First, intPair* _Last)
    {
    }
    internal static unsafe NativeLayouts.agj* CastToAgjFromAhj(NativeLayouts.ahj* self)
    {
        return (NativeLayouts.agj*)self;
    }
    internal static unsafe NativeLayouts.afj* CastToAfjFromAhj(NativeLayouts.ahj* self)
    {
        return (NativeLayouts.afj*)self;
    }
    /// <summary>
    /// Same limit as FormMaxCount. The allocator is not read.
    /// </summary>
    internal static unsafe ulong FormMaxCountAlt(NativeLayouts.afj* allocator)
    {
        return 768614336404564650ul;
    }
    internal static unsafe NativeLayouts.DoubleBuffer** CastToFormBufferAlt(NativeLayouts.afi* self)
    {
        return (NativeLayouts.DoubleBuffer**)self;
    }
    internal static unsafe NativeLayouts.afj* CastToAfjNodeAlt(NativeLayouts.afi* self)
    {
        return (NativeLayouts.afj*)self;
    }
    internal static unsafe void NoOpFormBuffer(NativeLayouts.afi* self)
    {
    }
    /// <summary>
    /// zgg gets the range and destination, plus self reinterpreted as the afj allocator at the same
    /// address.
    /// </summary>
    internal static unsafe void MoveFormRange(NativeLayouts.afi* self, NativeLayouts.DoubleBuffer* _First, NativeLayouts.DoubleBuffer* _Last, NativeLayouts.DoubleBuffer* _Dest)
    {
        zgg(_First, _Last, _Dest, (NativeLayouts.afj*)self);
    }
    /// <summary>
    /// Returns raw, uninitialised storage for _Count DoubleBuffer entries of 24 bytes each.
    /// </summary>
    internal static unsafe NativeLayouts.DoubleBuffer* AllocateForms(NativeLayouts.afj* self, ulong _Count)
    {
        // The multiply is unchecked, so a very large count wraps around. The next test handles
        // that case.
        ulong byteCount = _Count * 24ul;
        // Above this count, _Count × 24 would exceed ulong.MaxValue and wrap to a small number.
        // Forcing ulong.MaxValue sends the request to urv as the largest size instead of a short
        // block.
        if (768614336404564650ul < _Count)
        {
            byteCount = ulong.MaxValue;
        }
        void* block;
        // 200 forms need 4800 bytes and go to urv, while 10 forms need 240 bytes and go to @new.
        if (byteCount >= 4096ul)
        {
            block = urv(byteCount);
        }
        else if (byteCount != 0ul)
        {
            block = @new(byteCount);
        }
        else
        {
            // A zero count returns null without calling either allocator, so callers must accept
            // null for an empty request.
            block = null;
        }
        return (NativeLayouts.DoubleBuffer*)block;
    }
    internal static unsafe NativeLayouts.agk* CastToAgkFromAhl(NativeLayouts.ahl* self)
    {
        return (NativeLayouts.agk*)self;
    }
    internal static unsafe NativeLayouts.ahm* CastToAhmNode(NativeLayouts.afk* self)
    {
        return (NativeLayouts.ahm*)self;
    }
    internal static unsafe NativeLayouts.afm* CastToAfmNode(NativeLayouts.afk* self)
    {
        return (NativeLayouts.afm*)self;
    }
    internal static unsafe void NoOpLinkBuffer(NativeLayouts.afk* self)
    {
    }
    internal static unsafe NativeLayouts.ahn* CastToAhnNode(NativeLayouts.afl* self)
    {
        return (NativeLayouts.ahn*)self;
    }
    internal static unsafe NativeLayouts.ahn* CastToAhnNodeAlt(NativeLayouts.afl* self)
    {
        return (NativeLayouts.ahn*)self;
    }
    internal static unsafe NativeLayouts.agm* CastToAgmFromAhp(NativeLayouts.ahp* self)
    {
        return (NativeLayouts.agm*)self;
    }
    internal static unsafe NativeLayouts.agn* CastToAgnFromAhp(NativeLayouts.ahp* self)
    {
        return (NativeLayouts.agn*)self;
    }
    internal static unsafe ulong OptionMaxCountAlt(NativeLayouts.agn* allocator)
    {
        return 1152921504606846975ul;
    }
    internal static unsafe NativeLayouts.afo** CastToOptionBufferAlt(NativeLayouts.afn* self)
    {
        return (NativeLayouts.afo**)self;
    }
    internal static unsafe NativeLayouts.agn* CastToAgnNodeAlt(NativeLayouts.afn* self)
    {
        return (NativeLayouts.agn*)self;
    }
    internal static unsafe void NoOpOptionBuffer(NativeLayouts.afn* self)
    {
    }
    /// <summary>
    /// zgi receives the range, the destination and self viewed as the agn allocator.
    /// </summary>
    internal static unsafe void MoveOptionRange(NativeLayouts.afn* self, NativeLayouts.afo* _First, NativeLayouts.afo* _Last, NativeLayouts.afo* _Dest)
    {
        zgi(_First, _Last, _Dest, (NativeLayouts.agn*)self);
    }
    /// <summary>
    /// Same size-and-route logic as AllocateForms, with 16-byte elements.
    /// </summary>
    internal static unsafe NativeLayouts.afo* AllocateOptions(NativeLayouts.agn* self, ulong _Count)
    {
        ulong byteCount = _Count * 16ul;
        // Counts above 2^60 − 1 would wrap when multiplied by 16, so the size is clamped to
        // ulong.MaxValue.
        if (1152921504606846975ul < _Count)
        {
            byteCount = ulong.MaxValue;
        }
        void* block;
        // The test is inclusive: 256 options are exactly 4096 bytes and go to urv, while 255
        // options are 4080 bytes and go to @new.
        if (byteCount >= 4096ul)
        {
            block = urv(byteCount);
        }
        else if (byteCount != 0ul)
        {
            block = @new(byteCount);
        }
        else
        {
            // Zero options yields null with no allocation.
            block = null;
        }
        return (NativeLayouts.afo*)block;
    }
    internal static unsafe NativeLayouts.ago* CastToAgoFromAhr(NativeLayouts.ahr* self)
    {
        return (NativeLayouts.ago*)self;
    }
    internal static unsafe NativeLayouts.AgpRef* CastToAgpFromAhr(NativeLayouts.ahr* self)
    {
        return (NativeLayouts.AgpRef*)self;
    }
    internal static unsafe NativeLayouts.EntryRef** CastToTreeBufferAlt(NativeLayouts.EntryVector* self)
    {
        return (NativeLayouts.EntryRef**)self;
    }
    internal static unsafe NativeLayouts.ago* CastToAgoNodeAlt(NativeLayouts.EntryVector* self)
    {
        return (NativeLayouts.ago*)self;
    }
    /// <summary>
    /// Empty body. SwapTreeIfDifferent is the variant that actually calls ywv.
    /// </summary>
    internal static unsafe void NoOpTreeSwap(NativeLayouts.EntryVector* self, NativeLayouts.EntryVector* _Right)
    {
    }
    internal static unsafe void NoOpTreeBuffer(NativeLayouts.EntryVector* self)
    {
    }
    internal static unsafe void NoOpTreeRangeAlt(NativeLayouts.EntryVector* self, NativeLayouts.EntryRef* _First, NativeLayouts.EntryRef* _Last)
    {
    }
    internal static unsafe NativeLayouts.NativeSizeType* CastToAgsFromAhs(NativeLayouts.NativeSizeTypeBase* self)
    {
        return (NativeLayouts.NativeSizeType*)self;
    }
    internal static unsafe NativeLayouts.NativeVertNodeAllocator* CastToAeoFromAhs(NativeLayouts.NativeSizeTypeBase* self)
    {
        return (NativeLayouts.NativeVertNodeAllocator*)self;
    }
    internal static unsafe NativeLayouts.agt* CastToAgtFromAht(NativeLayouts.aht* self)
    {
        return (NativeLayouts.agt*)self;
    }
    internal static unsafe NativeLayouts.aeq* CastToAeqFromAht(NativeLayouts.aht* self)
    {
        return (NativeLayouts.aeq*)self;
    }
    internal static unsafe NativeLayouts.agx* CastToAgxFromAhu(NativeLayouts.ahu* self)
    {
        return (NativeLayouts.agx*)self;
    }
    internal static unsafe NativeLayouts.agx* CastToAgxFromAhuAlt(NativeLayouts.ahu* self)
    {
        return (NativeLayouts.agx*)self;
    }
    internal static unsafe NativeLayouts.aeu* CastToAeuFromAhu(NativeLayouts.ahu* self)
    {
        return (NativeLayouts.aeu*)self;
    }
    internal static unsafe NativeLayouts.agy* CastToAgyFromAhv(NativeLayouts.ahv* self)
    {
        return (NativeLayouts.agy*)self;
    }
    internal static unsafe NativeLayouts.agy* CastToAgyFromAhvAlt(NativeLayouts.ahv* self)
    {
        return (NativeLayouts.agy*)self;
    }
    internal static unsafe NativeLayouts.aew* CastToAewFromAhv(NativeLayouts.ahv* self)
    {
        return (NativeLayouts.aew*)self;
    }
    internal static unsafe NativeLayouts.ahb* CastToAhbFromAgz(NativeLayouts.agz* self)
    {
        return (NativeLayouts.ahb*)self;
    }
    internal static unsafe NativeLayouts.ahb* CastToAhbFromAgzAlt(NativeLayouts.agz* self)
    {
        return (NativeLayouts.ahb*)self;
    }
    internal static unsafe NativeLayouts.aha* CastToAhaFromAhw(NativeLayouts.ahw* self)
    {
        return (NativeLayouts.aha*)self;
    }
    internal static unsafe NativeLayouts.aez* CastToAezFromAhw(NativeLayouts.ahw* self)
    {
        return (NativeLayouts.aez*)self;
    }
    internal static unsafe NativeLayouts.ahd* CastToAhdFromAhc(NativeLayouts.ahc* self)
    {
        return (NativeLayouts.ahd*)self;
    }
    internal static unsafe NativeLayouts.agf* CastToAgfFromAhdAlt(NativeLayouts.ahd* self)
    {
        return (NativeLayouts.agf*)self;
    }
    internal static unsafe NativeLayouts.ahe* InitAheNode(NativeLayouts.ahe* self, NativeLayouts.ahf* _Pnode, NativeLayouts.agf* _Plist)
    {
        *(long*)self = (long)_Pnode;
        return self;
    }
    internal static unsafe NativeLayouts.yl* HeadOfAei(NativeLayouts.aei* self)
    {
        return (NativeLayouts.yl*)(*(long*)self + 32L);
    }
    internal static unsafe NativeLayouts.ahi* CastToAhiFromAhg(NativeLayouts.ahg* self)
    {
        return (NativeLayouts.ahi*)self;
    }
    internal static unsafe NativeLayouts.ahi* CastToAhiFromAhgAlt(NativeLayouts.ahg* self)
    {
        return (NativeLayouts.ahi*)self;
    }
    internal static unsafe NativeLayouts.ahh* CastToAhhFromAhx(NativeLayouts.ahx* self)
    {
        return (NativeLayouts.ahh*)self;
    }
    internal static unsafe NativeLayouts.aff* CastToAffFromAhx(NativeLayouts.ahx* self)
    {
        return (NativeLayouts.aff*)self;
    }
    internal static unsafe NativeLayouts.afj* CastToAfjFromAhjAlt(NativeLayouts.ahj* self)
    {
        return (NativeLayouts.afj*)self;
    }
    internal static unsafe NativeLayouts.agj* CastToAgjFromAfi(NativeLayouts.afi* self)
    {
        return (NativeLayouts.agj*)self;
    }
    /// <summary>
    /// Makes the same zgg call as MoveFormRange. The tag is not passed along.
    /// </summary>
    internal static unsafe void MoveFormRangeWithTag(NativeLayouts.afi* self, NativeLayouts.DoubleBuffer* _First, NativeLayouts.DoubleBuffer* _Last, NativeLayouts.DoubleBuffer* _Dest, NativeLayouts.AllocTag tag)
    {
        zgg(_First, _Last, _Dest, (NativeLayouts.afj*)self);
    }
    internal static unsafe NativeLayouts.ahn* CastToAhnFromAhl(NativeLayouts.ahl* self)
    {
        return (NativeLayouts.ahn*)self;
    }
    internal static unsafe NativeLayouts.ahn* CastToAhnFromAhlAlt(NativeLayouts.ahl* self)
    {
        return (NativeLayouts.ahn*)self;
    }
    internal static unsafe NativeLayouts.ahm* CastToAhmFromAhy(NativeLayouts.ahy* self)
    {
        return (NativeLayouts.ahm*)self;
    }
    internal static unsafe NativeLayouts.afm* CastToAfmFromAhy(NativeLayouts.ahy* self)
    {
        return (NativeLayouts.afm*)self;
    }
    internal static unsafe NativeLayouts.agn* CastToAgnFromAhpAlt(NativeLayouts.ahp* self)
    {
        return (NativeLayouts.agn*)self;
    }
    internal static unsafe NativeLayouts.agm* CastToAgmFromAfn(NativeLayouts.afn* self)
    {
        return (NativeLayouts.agm*)self;
    }
    /// <summary>
    /// Makes the same zgi call as MoveOptionRange. The tag is not passed along.
    /// </summary>
    internal static unsafe void MoveOptionRangeWithTag(NativeLayouts.afn* self, NativeLayouts.afo* _First, NativeLayouts.afo* _Last, NativeLayouts.afo* _Dest, NativeLayouts.AllocTag tag)
    {
        zgi(_First, _Last, _Dest, (NativeLayouts.agn*)self);
    }
    internal static unsafe NativeLayouts.ago* CastToAgoFromAhrAlt(NativeLayouts.ahr* self)
    {
        return (NativeLayouts.ago*)self;
    }
    internal static unsafe NativeLayouts.agj* CastToAgjFromAhjAlt(NativeLayouts.ahj* self)
    {
        return (NativeLayouts.agj*)self;
    }
    internal static unsafe NativeLayouts.agm* CastToAgmFromAhpAlt(NativeLayouts.ahp* self)
    {
        return (NativeLayouts.agm*)self;
    }
    /// <summary>
    /// Stores the container's own address, not its buffer address, in the first word.
    /// </summary>
    internal static unsafe NativeLayouts.aed* InitAedFromContainer(NativeLayouts.aed* self, NativeLayouts.BodyCollection* _Cont)
    {
        *(long*)self = (long)_Cont;
        return self;
    }
    /// <summary>
    /// Passes both cursor ranges and the destination by value to znu with a default-constructed
    /// ComparePredicate, then returns self.
    /// </summary>
    internal static unsafe NativeLayouts.aed* CopyAedRange(NativeLayouts.aed* self, NativeLayouts.IntCursor _First1, NativeLayouts.IntCursor _Last1, NativeLayouts.IntCursor _First2, NativeLayouts.IntCursor _Last2, NativeLayouts.aed _Dest)
    {
        znu(self, _First1, _Last1, _First2, _Last2, _Dest, default(NativeLayouts.ComparePredicate));
        return self;
    }
    /// <summary>
    /// Returns _Right only when its value is strictly smaller. Ties return _Left: 2.0 and 1.5 gives
    /// _Right, 1.5 and 1.5 gives _Left. Any NaN makes the comparison false, so _Left comes back. A
    /// pointer is returned, so the caller sees later writes to that double.
    /// </summary>
    internal static unsafe double* MinDoublePointer(double* _Left, double* _Right)
    {
        if (*_Right < *_Left)
        {
            return _Right;
        }
        return _Left;
    }
    /// <summary>
    /// Calls znz with a false flag and a default _Not_a_node_tag, and returns the result pointer
    /// znz filled.
    /// </summary>
    internal static unsafe NativeLayouts.ahz* BuildAhzNode(NativeLayouts.aer* self, NativeLayouts.ahz* result, NativeLayouts.jk* _Val)
    {
        znz(self, result, false, _Val, default(NativeLayouts._Not_a_node_tag));
        return result;
    }
    /// <summary>
    /// Reads back the address InitIterator stored in the iterator's first word.
    /// </summary>
    internal static unsafe NativeLayouts.jk* IteratorTarget(NativeLayouts.aee* _It)
    {
        return *(NativeLayouts.jk**)_It;
    }
    /// <summary>
    /// Copies one word from the aef iterator. CopyAefToAia performs the same copy with the
    /// arguments the other way round.
    /// </summary>
    internal static unsafe NativeLayouts.aia* InitAiaFromIterator(NativeLayouts.aia* self, NativeLayouts.aef* _It)
    {
        *(long*)self = *(long*)_It;
        return self;
    }
    internal static unsafe NativeLayouts.ji* IdentityJi(NativeLayouts.ji* _Val)
    {
        return _Val;
    }
    internal static unsafe NativeLayouts.adr* InitAdrFromIterator(NativeLayouts.adr* self, NativeLayouts.ace* _It)
    {
        *(long*)self = *(long*)_It;
        return self;
    }
    internal static unsafe NativeLayouts.xq* InitXqFromIterator(NativeLayouts.xq* self, NativeLayouts.vj* _It)
    {
        *(long*)self = *(long*)_It;
        return self;
    }
    /// <summary>
    /// These return their argument unchanged, so routing a pointer through them never moves or
    /// copies the data.
    /// </summary>
    internal static unsafe polySegs** IdentitySegmentPointer(polySegs** _Ptr)
    {
        return _Ptr;
    }
    internal static unsafe Zone** IdentityZonePointer(Zone** _Ptr)
    {
        return _Ptr;
    }
    internal static unsafe k.__l2.edgeInfo* IdentityEdgeArg(k.__l2.edgeInfo* _Arg)
    {
        return _Arg;
    }
    internal static unsafe k.__l2.edgeInfo* IdentityEdgeArgAlt(k.__l2.edgeInfo* _Arg)
    {
        return _Arg;
    }
    internal static unsafe k.__l2.edgeInfo* IdentityEdgePointer(k.__l2.edgeInfo* _Ptr)
    {
        return _Ptr;
    }
    /// <summary>
    /// Copies the handle's first word into an ahe, the layout ResetHandle relies on.
    /// </summary>
    internal static unsafe NativeLayouts.ahe* InitAheFromHandle(NativeLayouts.ahe* self, NativeLayouts.aeg* _It)
    {
        *(long*)self = *(long*)_It;
        return self;
    }
    /// <summary>
    /// zos fills result from the aek record and int key.
    /// </summary>
    internal static unsafe NativeLayouts.aic* BuildAicNode(NativeLayouts.aek* self, NativeLayouts.aic* result, int* _Keyval)
    {
        zos(self, result, _Keyval);
        return result;
    }
    /// <summary>
    /// zot fills result from the vq record and key.
    /// </summary>
    internal static unsafe NativeLayouts.aid* BuildAidNode(NativeLayouts.vq* self, NativeLayouts.aid* result, int* _Keyval)
    {
        zot(self, result, _Keyval);
        return result;
    }
    internal static unsafe intPair* IdentityIntPairArg(intPair* _Arg)
    {
        return _Arg;
    }
    internal static unsafe intPair* IdentityIntPairArgAlt(intPair* _Arg)
    {
        return _Arg;
    }
    internal static unsafe intPair* IdentityIntPairPointer(intPair* _Ptr)
    {
        return _Ptr;
    }
    internal static unsafe NativeLayouts.DoubleBuffer* IdentityFormArg(NativeLayouts.DoubleBuffer* _Arg)
    {
        return _Arg;
    }
    internal static unsafe NativeLayouts.DoubleBuffer* IdentityFormPointer(NativeLayouts.DoubleBuffer* _Ptr)
    {
        return _Ptr;
    }
    /// <summary>
    /// Calls tss on the half-open range from _Ptr up to _Last. The allocator argument is not
    /// forwarded.
    /// </summary>
    internal static unsafe void DestroyFormRange(NativeLayouts.afj* allocator, NativeLayouts.DoubleBuffer* _Ptr, NativeLayouts.DoubleBuffer* _Last)
    {
        tss(_Ptr, _Last);
    }
    internal static unsafe intTriple* IdentityIntTripleArg(intTriple* _Arg)
    {
        return _Arg;
    }
    internal static unsafe intTriple* IdentityIntTripleArgAlt(intTriple* _Arg)
    {
        return _Arg;
    }
    internal static unsafe intTriple* IdentityIntTriplePointer(intTriple* _Ptr)
    {
        return _Ptr;
    }
    internal static unsafe NativeLayouts.afo* IdentityOptionArg(NativeLayouts.afo* _Arg)
    {
        return _Arg;
    }
    internal static unsafe NativeLayouts.afo* IdentityOptionArgAlt(NativeLayouts.afo* _Arg)
    {
        return _Arg;
    }
    internal static unsafe NativeLayouts.afo* IdentityOptionPointer(NativeLayouts.afo* _Ptr)
    {
        return _Ptr;
    }
    internal static unsafe NativeLayouts.VectorContainer* IdentityPackedVector(NativeLayouts.VectorContainer* _Val)
    {
        return _Val;
    }
    internal static unsafe NativeLayouts.acu* IdentityAcuArg(NativeLayouts.acu* _Arg)
    {
        return _Arg;
    }
    internal static unsafe NativeLayouts.acu* IdentityAcuArgAlt(NativeLayouts.acu* _Arg)
    {
        return _Arg;
    }
    internal static unsafe NativeLayouts.acu* IdentityAcuPointer(NativeLayouts.acu* _Ptr)
    {
        return _Ptr;
    }
    internal static unsafe NativeLayouts.EntryVector* IdentityTreeNode(NativeLayouts.EntryVector* _Val)
    {
        return _Val;
    }
    /// <summary>
    /// Empty body; neither side changes. SwapTreePointers is the helper that really exchanges
    /// values.
    /// </summary>
    internal static unsafe void NoOpAgpSwap(NativeLayouts.AgpRef* _Left, NativeLayouts.AgpRef* _Right)
    {
    }
    internal static unsafe NativeLayouts.EntryRef* IdentityTreeArg(NativeLayouts.EntryRef* _Arg)
    {
        return _Arg;
    }
    internal static unsafe NativeLayouts.EntryRef* IdentityTreeArgAlt(NativeLayouts.EntryRef* _Arg)
    {
        return _Arg;
    }
    internal static unsafe NativeLayouts.EntryRef* IdentityTreePointer(NativeLayouts.EntryRef* _Ptr)
    {
        return _Ptr;
    }
    internal static unsafe NativeLayouts.afb* IdentityAfbValue(NativeLayouts.afb* _Val)
    {
        return _Val;
    }
    internal static unsafe NativeLayouts.acq* IdentityAcqValue(NativeLayouts.acq* _Val)
    {
        return _Val;
    }
    internal static unsafe NativeLayouts.adc* IdentityAdc2(NativeLayouts.adc* _Val)
    {
        return _Val;
    }
    internal static unsafe NativeLayouts.agf* IdentityAgf(NativeLayouts.agf* _Val)
    {
        return _Val;
    }
    internal static unsafe void NoOpNrSwap(NativeLayouts.NativeHandle* _Left, NativeLayouts.NativeHandle* _Right)
    {
    }
    /// <summary>
    /// Forwards the range to zpk with a default forward_iterator_tag.
    /// </summary>
    internal static unsafe void ConstructPackedRange(NativeLayouts.VectorContainer* self, PK_VECTOR_s* _First, PK_VECTOR_s* _Last)
    {
        zpk(self, _First, _Last, default(NativeLayouts.forward_iterator_tag));
    }
    /// <summary>
    /// Three-step swap through a temporary. When both pointers name the same slot, the value ends
    /// up unchanged.
    /// </summary>
    internal static unsafe void SwapTreePointers(NativeLayouts.EntryRef** _Left, NativeLayouts.EntryRef** _Right)
    {
        NativeLayouts.EntryRef* held = *_Left;
        *_Left = *_Right;
        *_Right = held;
    }
    internal static unsafe NativeLayouts.afb* IdentityAfbPointer(NativeLayouts.afb* _Val)
    {
        return _Val;
    }
    /// <summary>
    /// Empty body, unlike DestroyFormRange, so segment pointers in the range are not visited.
    /// </summary>
    internal static unsafe void DestroySegmentRange(polySegs** _First, polySegs** _Last, NativeLayouts.aeu* _Al)
    {
    }
    internal static unsafe void DestroyZoneRange(Zone** _First, Zone** _Last, NativeLayouts.aew* _Al)
    {
    }
    internal static unsafe void DestroyIntPairRange(intPair* _First, intPair* _Last, NativeLayouts.afg* _Al)
    {
    }
    internal static unsafe void DestroyTreeRange(NativeLayouts.EntryRef* _First, NativeLayouts.EntryRef* _Last, NativeLayouts.AgpRef* _Al)
    {
    }
    /// <summary>
    /// Reads the address stored behind each argument, subtracts and divides by 24: 1000 and 1240
    /// give 10. The division is signed, so a reversed pair gives a negative count.
    /// </summary>
    internal static unsafe long FormCountBetween(NativeLayouts.DoubleBuffer** _First, NativeLayouts.DoubleBuffer** _Last)
    {
        return (*(long*)_Last - *(long*)_First) / 24L;
    }
    /// <summary>
    /// The shift by 4 equals division by 16 for non-negative differences: 1000 and 1160 give 10.
    /// For a negative difference it rounds downward, so −8 gives −1 rather than 0.
    /// </summary>
    internal static unsafe long OptionCountBetween(NativeLayouts.afo** _First, NativeLayouts.afo** _Last)
    {
        return (*(long*)_Last - *(long*)_First) >> 4;
    }
    /// <summary>
    /// Reads the block address from the holder's first word and calls ytm only when it is nonzero,
    /// so an empty holder makes no call.
    /// </summary>
    internal static unsafe void ReleaseBlock(NativeLayouts.ain* self)
    {
        ulong block = (ulong)(*(long*)self);
        if (block != 0ul)
        {
            ytm(block);
        }
    }
    /// <summary>
    /// Passes the destination and count to zql with self viewed as its allocator, and returns zql's
    /// result. The init tag is not forwarded.
    /// </summary>
    internal static unsafe NativeLayouts.VertNodeElement* UninitializedFillVn(NativeLayouts.NativeVertNodeVector* self, NativeLayouts.VertNodeElement* _Dest, ulong _Count, NativeLayouts._Value_init_tag initTag)
    {
        return zql(_Dest, _Count, (NativeLayouts.NativeVertNodeAllocator*)self);
    }
    /// <summary>
    /// Same zero check as ReleaseBlock, but the release goes through yto.
    /// </summary>
    internal static unsafe void ReleaseBlockAlt(NativeLayouts.aio* self)
    {
        ulong block = (ulong)(*(long*)self);
        if (block != 0ul)
        {
            yto(block);
        }
    }
    /// <summary>
    /// Delegates to zqm with self viewed as the aeq allocator, and returns its result.
    /// </summary>
    internal static unsafe NativeLayouts.aek* UninitializedFillEk(NativeLayouts.aep* self, NativeLayouts.aek* _Dest, ulong _Count, NativeLayouts._Value_init_tag initTag)
    {
        return zqm(_Dest, _Count, (NativeLayouts.aeq*)self);
    }
    /// <summary>
    /// True when the stored words differ and false when they match, the same test as IsSameHandle.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AreIteratorsEqual(NativeLayouts.aia* self, NativeLayouts.aia* _Right)
    {
        return *(long*)self != *(long*)_Right;
    }
    internal static unsafe NativeLayouts.aia* CopyAefToAia(NativeLayouts.aef* self, NativeLayouts.aia* result)
    {
        *(long*)result = *(long*)self;
        return result;
    }
    /// <summary>
    /// Keeps only the node address in the iterator's single word.
    /// </summary>
    internal static unsafe NativeLayouts.aef* InitAefNode(NativeLayouts.aef* self, NativeLayouts.aii* _Pnode, NativeLayouts.afx* _Plist)
    {
        *(long*)self = (long)_Pnode;
        return self;
    }
    /// <summary>
    /// Returns the address 8 bytes into the node that self's first word points at: a stored 3000
    /// gives 3008, the slot callers read or write through the returned pointer.
    /// </summary>
    internal static unsafe NativeLayouts.aii** NodeLinkSlot(NativeLayouts.afx* self)
    {
        return (NativeLayouts.aii**)(*(long*)self + 8L);
    }
    /// <summary>
    /// Same routing as AllocateForms, but with 40-byte nodes.
    /// </summary>
    internal static unsafe NativeLayouts.aii* AllocateAiiNodes(NativeLayouts.afy* self, ulong _Count)
    {
        ulong byteCount = _Count * 40ul;
        // 461168601842738790 is floor(ulong.MaxValue / 40), and any larger count is clamped to
        // ulong.MaxValue instead of wrapping.
        if (461168601842738790ul < _Count)
        {
            byteCount = ulong.MaxValue;
        }
        void* block;
        // 102 nodes need 4080 bytes and go to @new, while 103 need 4120 bytes and go to urv.
        if (byteCount >= 4096ul)
        {
            block = urv(byteCount);
        }
        else if (byteCount != 0ul)
        {
            block = @new(byteCount);
        }
        else
        {
            // A zero count returns null.
            block = null;
        }
        return (NativeLayouts.aii*)block;
    }
    internal static unsafe NativeLayouts.afx* CastToAfxFromAer(NativeLayouts.aer* self)
    {
        return (NativeLayouts.afx*)self;
    }
    internal static unsafe NativeLayouts.aga* CastToAgaFromAer(NativeLayouts.aer* self)
    {
        return (NativeLayouts.aga*)self;
    }
}
