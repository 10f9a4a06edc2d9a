/*
 * Low-level unsafe helpers for Module1 that work on native memory through raw pointers. They index
 * element arrays by byte stride, copy and exchange 8-byte pointer slots, reinterpret a block as
 * another layout at the same address, size and obtain buffers, release nodes and buffers through
 * native entry points, and turn facetting fault codes into logged messages. Most layouts here are
 * treated as a block whose first 8 bytes hold the address of its storage, so reading that slot
 * gives the array base and writing zero clears it. The allocation helpers cap the element count
 * before multiplying, so the byte size cannot wrap. They then choose urv for sizes of 4096 bytes
 * or more, @new for smaller ones, and null for zero. Many members only forward to another helper
 * after a cast, and return their first argument so calls can be chained.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

internal partial class Module1
{
    /// <summary>
    /// Native entry point taking an address and a byte size. MethodImplOptions.Unmanaged binds it
    /// straight to native code, PreserveSig keeps the declared signature, and
    /// SuppressUnmanagedCodeSecurity skips the per-call security stack walk.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void ahup(void* p0, ulong p1);

    /// <summary>
    /// Sized native release; xdq and xdx call it with 40, so every node handed to them must come
    /// from a 40-byte allocation.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void delete(void* p0, ulong p1);

    /// <summary>
    /// Single-argument overload of ahup; xhq uses it to release the buffer whose address sits in
    /// the first slot of a FaceChangeList.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void ahup(void* p0);

    /// <summary>
    /// Reads the first 8 bytes of e as the base of an array of 8-byte slots and returns the address
    /// of slot _Pos, so for _Pos 5 the result is base + 40. No bounds check is made, so _Pos must
    /// stay below the element count.
    /// </summary>
    internal unsafe static NativeLayouts.vi* alnn(NativeLayouts.vu* e, ulong _Pos)
    {
        return (NativeLayouts.vi*)(*(long*)e + (long)(_Pos * 8UL));
    }

    /// <summary>
    /// Copies the 8-byte position held in _It into e, so e refers to the same element, and returns
    /// e for chaining.
    /// </summary>
    internal unsafe static NativeLayouts.vi* xbu(NativeLayouts.vi* e, NativeLayouts.vg* _It)
    {
        *(long*) e = *(long*) _It;
        return e;
    }

    /// <summary>
    /// Reads the float stored at offset 0 of the block; almw returns that same address as a float
    /// pointer so a caller can write it.
    /// </summary>
    internal unsafe static float xby(NativeLayouts.vp* e)
    {
        return *(float*) e;
    }

    /// <summary>
    /// Reinterprets the address as another layout without any offset, which is valid only because
    /// the target layout starts at the same address. The other one-line casts below (alna, alnu,
    /// alml, alnv, ally, almv, almb, almp, alnk, alnb and the zl/zm/zn/zo/zp/zq casts) follow the
    /// same rule.
    /// </summary>
    internal unsafe static NativeLayouts.xl* almz(NativeLayouts.xk* e)
    {
        return (NativeLayouts.xl*)e;
    }

    internal unsafe static NativeLayouts.wr* alna(NativeLayouts.xl* e)
    {
        return (NativeLayouts.wr*)e;
    }

    internal unsafe static NativeLayouts.TreeComparer* alnu(NativeLayouts.wa* e)
    {
        return (NativeLayouts.TreeComparer*)e;
    }

    internal unsafe static NativeLayouts.wj* alml(NativeLayouts.xb* e)
    {
        return (NativeLayouts.wj*)e;
    }

    /// <summary>
    /// Copies in the opposite direction from xbu: the 8-byte position stored in e is written into
    /// h, and h is returned.
    /// </summary>
    internal unsafe static NativeLayouts.vi* xcc(NativeLayouts.vg* e, NativeLayouts.vi* h)
    {
        *(long*) h = *(long*) e;
        return h;
    }

    internal unsafe static float* almw(NativeLayouts.vp* e)
    {
        return (float*)e;
    }

    internal unsafe static NativeLayouts.TreeComparer* alnv(NativeLayouts.xk* e)
    {
        return (NativeLayouts.TreeComparer*)e;
    }

    internal unsafe static void xck(NativeLayouts.SourcePtr* e, NativeLayouts.xg* _Ptr)
    {
    }

    internal unsafe static void xco(NativeLayouts.vu* e, NativeLayouts.vi* _First, NativeLayouts.vi* _Last, NativeLayouts.vi* _Dest)
    {
        // Hands the range bounded by _First and _Last and the destination _Dest to xdl, passing e
        // reinterpreted as its allocator; xcp takes exactly the same path whatever tag it
        // receives.
        xdl(_First, _Last, _Dest, (NativeLayouts.xf*)e);
    }

    internal unsafe static void xcp(NativeLayouts.vu* e, NativeLayouts.vi* _First, NativeLayouts.vi* _Last, NativeLayouts.vi* _Dest, NativeLayouts.AllocTag tag)
    {
        xdl(_First, _Last, _Dest, (NativeLayouts.xf*)e);
    }

    internal unsafe static int* xcr(int* _Arg)
    {
        // Returns the argument unchanged; this and the other single-argument pass-through helpers
        // give back the same address they receive.
        return _Arg;
    }

    internal unsafe static NativeLayouts.xy* xct(NativeLayouts.TreeNodeSource* e, NativeLayouts._Not_a_node_tag tag, int* _Val)
    {
        // Calls xgf with e viewed as wj and the 8-byte value stored at offset 0 of e as the second
        // argument, with _Val passed through; xek follows the same steps.
        return (NativeLayouts.xy*)xgf((NativeLayouts.wj*)e, *(long*)e, _Val);
    }

    internal unsafe static NativeLayouts.vh* xcu(NativeLayouts.vh* _Arg)
    {
        return _Arg;
    }

    internal unsafe static NativeLayouts.yl* xcv(NativeLayouts.yl* _Val)
    {
        return _Val;
    }

    internal unsafe static void xcw(NativeLayouts.wh* allocator, NativeLayouts.yl* _Ptr)
    {
    }

    internal unsafe static void xcx(NativeLayouts.wj* allocator, int* _Ptr)
    {
    }

    internal unsafe static void xcy(NativeLayouts.Allocator2* allocator, NativeLayouts.iw* _Ptr)
    {
    }

    internal unsafe static NativeLayouts.wo* xcz(NativeLayouts.vt* e, NativeLayouts.piecewise_construct_t* h, NativeLayouts.qq* i, NativeLayouts.ConstructArgs* l)
    {
        // Forwards to xel, passing e both as the Allocator2 layout and, through its first 8 bytes,
        // as the stored pointer; h, i and l reach xel unchanged.
        return xel((NativeLayouts.Allocator2*)e, *(long*)e, h, i, l);
    }

    internal unsafe static NativeLayouts.wl* xdb(NativeLayouts.wl* _Arg)
    {
        return _Arg;
    }

    internal unsafe static NativeLayouts.wl* xdc(NativeLayouts.wl* _Arg)
    {
        return _Arg;
    }

    internal unsafe static void xdd(NativeLayouts.wt* allocator, NativeLayouts.vy* _Ptr)
    {
    }

    internal unsafe static NativeLayouts.wq* xde(NativeLayouts.wa* e, NativeLayouts.piecewise_construct_t* h, NativeLayouts.qq* i, NativeLayouts.ConstructArgs* l)
    {
        // Same forwarding as xcz, but to xeo, with e viewed as the wt layout.
        return xeo((NativeLayouts.wt*)e, *(long*)e, h, i, l);
    }

    internal unsafe static NativeLayouts.ws* xdg(NativeLayouts.ws* _Arg)
    {
        return _Arg;
    }

    internal unsafe static NativeLayouts.ws* xdh(NativeLayouts.ws* _Arg)
    {
        return _Arg;
    }

    internal unsafe static long xdm(NativeLayouts.vi** _First, NativeLayouts.vi** _Last)
    {
        // Both arguments point at slots holding addresses. The byte distance between the stored
        // addresses is arithmetically shifted right by 3 to count 8-byte elements, so addresses 48
        // bytes apart give 6.
        return (*(long*) _Last - *(long*) _First) >> 3;
    }

    internal unsafe static NativeLayouts.vj* xdn(NativeLayouts.vj* e)
    {
        // Runs xea on the block viewed as xq and returns e for chaining; xdo does the same with
        // xeb, and xfo does the same with xea on a wl block.
        xea((NativeLayouts.xq*)e);
        return e;
    }

    internal unsafe static NativeLayouts.vj* xdo(NativeLayouts.vj* e)
    {
        xeb((NativeLayouts.xq*)e);
        return e;
    }

    /// <summary>
    /// Writes zero into the first 8 bytes, leaving the stored pointer null, and returns e; wzo, wrt
    /// and wqt do the same for their own layouts.
    /// </summary>
    internal unsafe static NativeLayouts.vj* wri(NativeLayouts.vj* e)
    {
        *(long*) e = 0L;
        return e;
    }

    internal unsafe static NativeLayouts.wo** xdp(NativeLayouts.AllocatorBase* e)
    {
        // Dereferences e to reach the block it points at and returns the address 16 bytes into
        // that block, typed as a slot holding a wo pointer. xfr gives the slot at 8 bytes and xec
        // the slot at offset 0.
        return (NativeLayouts.wo**)(*(long*)e + 16L);
    }

    internal unsafe static void xdq(NativeLayouts.vt* e, NativeLayouts.wo* _Newnode)
    {
        // Releases the node through the sized delete with a fixed 40 bytes; xdx does the same for
        // wq nodes.
        delete((void*)_Newnode, 40ul);
    }

    internal unsafe static NativeLayouts.vk* xdu(NativeLayouts.vk* e)
    {
        // Runs xed on the block viewed as vz and returns e; xdv uses wof instead, and xfu repeats
        // the xed call for a ws block.
        xed((NativeLayouts.vz*)e);
        return e;
    }

    internal unsafe static NativeLayouts.vk* xdv(NativeLayouts.vk* e)
    {
        wof((NativeLayouts.vz*)e);
        return e;
    }

    internal unsafe static NativeLayouts.vk* wzo(NativeLayouts.vk* e)
    {
        *(long*) e = 0L;
        return e;
    }

    internal unsafe static NativeLayouts.wq** xdw(NativeLayouts.wr* e)
    {
        // Same addressing as xdp for the wr layout: the block at *e, offset 16, as a wq slot; xfx
        // gives offset 8.
        return (NativeLayouts.wq**)(*(long*)e + 16L);
    }

    internal unsafe static void xdx(NativeLayouts.wa* e, NativeLayouts.wq* _Newnode)
    {
        delete((void*)_Newnode, 40ul);
    }

    internal unsafe static NativeLayouts.xq* wrt(NativeLayouts.xq* e)
    {
        *(long*) e = 0L;
        return e;
    }

    internal unsafe static NativeLayouts.wo** xec(NativeLayouts.AllocatorBase* e)
    {
        return *(NativeLayouts.wo***)e;
    }

    internal unsafe static NativeLayouts.vz* wqt(NativeLayouts.vz* e)
    {
        *(long*) e = 0L;
        return e;
    }

    internal unsafe static NativeLayouts.vi* xei(NativeLayouts.vi* _Ptr)
    {
        return _Ptr;
    }

    internal unsafe static NativeLayouts.vg* xej(NativeLayouts.vg* _Arg)
    {
        return _Arg;
    }

    internal unsafe static NativeLayouts.xy* xek(NativeLayouts.TreeNodeSource* e, int* h)
    {
        return (NativeLayouts.xy*)xgf((NativeLayouts.wj*)e, *(long*)e, h);
    }

    internal unsafe static NativeLayouts.vy* xep(NativeLayouts.vy* _Arg)
    {
        return _Arg;
    }

    internal unsafe static NativeLayouts.vi* xes(NativeLayouts.vi* _Arg)
    {
        return _Arg;
    }

    internal unsafe static NativeLayouts.vi* xew(NativeLayouts.vi* _Ptr)
    {
        return _Ptr;
    }

    internal unsafe static NativeLayouts.vi* xex(NativeLayouts.vi* _Src, long distance)
    {
        return _Src;
    }

    internal unsafe static NativeLayouts.vi* xey(NativeLayouts.vi* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Stores the raw address _UIt into the iterator slot _It, replacing its previous position;
    /// xro, xrs and xrx do the same for their element types.
    /// </summary>
    internal unsafe static void xfa(NativeLayouts.vi** _It, NativeLayouts.vi* _UIt)
    {
        *(long*) _It = (long)_UIt;
    }

    internal unsafe static NativeLayouts.wl* xfo(NativeLayouts.wl* e)
    {
        xea((NativeLayouts.xq*)e);
        return e;
    }

    internal unsafe static NativeLayouts.wo** xfr(NativeLayouts.AllocatorBase* e)
    {
        return (NativeLayouts.wo**)(*(long*)e + 8L);
    }

    internal unsafe static ulong xfs(NativeLayouts.vt* e)
    {
        // Returns a fixed limit whatever e holds. xfy, xfz and xgd return the same value for their
        // layouts, while xft and xgb return a different fixed value.
        return 461168601842738790UL;
    }

    internal unsafe static ulong xft(NativeLayouts.SourcePtr* e)
    {
        return 768614336404564650UL;
    }

    internal unsafe static NativeLayouts.ws* xfu(NativeLayouts.ws* e)
    {
        xed((NativeLayouts.vz*)e);
        return e;
    }

    internal unsafe static NativeLayouts.wq** xfx(NativeLayouts.wr* e)
    {
        return (NativeLayouts.wq**)(*(long*)e + 8L);
    }

    internal unsafe static ulong xfy(NativeLayouts.wa* e)
    {
        return 461168601842738790UL;
    }

    internal unsafe static ulong xfz(NativeLayouts.Allocator2* allocator)
    {
        return 461168601842738790UL;
    }

    internal unsafe static NativeLayouts.Allocator2* ally(NativeLayouts.vt* e)
    {
        return (NativeLayouts.Allocator2*)e;
    }

    internal unsafe static ulong xgb(NativeLayouts.XiRef* allocator)
    {
        return 768614336404564650UL;
    }

    internal unsafe static NativeLayouts.XiRef* almv(NativeLayouts.SourcePtr* e)
    {
        return (NativeLayouts.XiRef*)e;
    }

    internal unsafe static ulong xgd(NativeLayouts.wt* allocator)
    {
        return 461168601842738790UL;
    }

    internal unsafe static NativeLayouts.wt* almb(NativeLayouts.wa* e)
    {
        return (NativeLayouts.wt*)e;
    }

    internal unsafe static NativeLayouts.Allocator2* almp(NativeLayouts.AllocatorConstructor* e)
    {
        return (NativeLayouts.Allocator2*)e;
    }

    internal unsafe static NativeLayouts.XiRef* alnk(NativeLayouts.xo* e)
    {
        return (NativeLayouts.XiRef*)e;
    }

    internal unsafe static NativeLayouts.wt* alnb(NativeLayouts.xl* e)
    {
        return (NativeLayouts.wt*)e;
    }

    internal unsafe static NativeLayouts.wo* xgh(NativeLayouts.vt* e, NativeLayouts.wo* _Node, NativeLayouts.iw* value)
    {
        return _Node;
    }

    internal unsafe static NativeLayouts.wq* xgj(NativeLayouts.wa* e, NativeLayouts.wq* _Node, NativeLayouts.vy* value)
    {
        return _Node;
    }

    internal unsafe static NativeLayouts.vi* xgk(NativeLayouts.vi* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Copies the int at e into the location _Ptr; xgw performs the same single copy for the wj
    /// allocator form.
    /// </summary>
    internal unsafe static void xgm(NativeLayouts.XiRef* allocator, int* _Ptr, int* e)
    {
        *_Ptr = *e;
    }

    /// <summary>
    /// Copies the 8-byte pointer stored at e into the slot _Ptr, overwriting it without releasing
    /// what it held.
    /// </summary>
    internal unsafe static void xgn(NativeLayouts.XiRef* allocator, NativeLayouts.xg** _Ptr, NativeLayouts.xg** e)
    {
        *(long*) _Ptr = *(long*) e;
    }

    internal unsafe static NativeLayouts.xg* xgo(NativeLayouts.xg** _Val, void** _New_val)
    {
        // Exchanges the pointer in _Val for the raw 8 bytes at _New_val and returns the old
        // pointer; the new value must already be an address of the right type. xgp, xgq and xha
        // follow the same steps.
        NativeLayouts.xg* result = *_Val;
        *(long*) _Val = *(long*) _New_val;
        return result;
    }

    internal unsafe static NativeLayouts.wq* xgp(NativeLayouts.wq** _Val, void** _New_val)
    {
        NativeLayouts.wq* result = *_Val;
        *(long*) _Val = *(long*) _New_val;
        return result;
    }

    internal unsafe static NativeLayouts.wo* xgq(NativeLayouts.wo** _Val, void** _New_val)
    {
        NativeLayouts.wo* result = *_Val;
        *(long*) _Val = *(long*) _New_val;
        return result;
    }

    internal unsafe static void xgw(NativeLayouts.wj* allocator, int* _Ptr, int* e)
    {
        *_Ptr = *e;
    }

    internal unsafe static NativeLayouts.xg** xgz(NativeLayouts.xg** _Arg)
    {
        return _Arg;
    }

    internal unsafe static NativeLayouts.xy* xha(NativeLayouts.xy** _Val, void** _New_val)
    {
        NativeLayouts.xy* result = *_Val;
        *(long*) _Val = *(long*) _New_val;
        return result;
    }

    /// <summary>
    /// Compares the 8-byte pointers stored at offset 0 of both blocks and is true when they differ.
    /// Two distinct blocks holding the same address compare equal. The result is marshalled as a
    /// one-byte bool.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool xhf(NativeLayouts.vj* e, NativeLayouts.vj* _Right)
    {
        return *(long*) e != *(long*) _Right;
    }

    internal unsafe static void alls(NativeLayouts.DoubleBuffer* e, double* _Val)
    {
        // Forwards the double pointer to xhh with the same DoubleBuffer.
        xhh(e, _Val);
    }

    internal unsafe static double* xhj(double* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Copies the double at e into _Ptr; the allocator handle takes no part in the copy.
    /// </summary>
    internal unsafe static void xhk(NativeLayouts.GiHandle* allocator, double* _Ptr, double* e)
    {
        *_Ptr = *e;
    }

    internal unsafe static PK_FACE_change_s* xho(FaceChangeList* e)
    {
        // Returns the address of the first PK_FACE_change_s entry, read from the list's first
        // slot.
        return *(PK_FACE_change_s**)e;
    }

    internal unsafe static PK_FACE_change_s *xhp(FaceChangeList *e, int i)
    {
        // Adds i times 64 to the stored base, so entries lie 64 bytes apart; for i 3 the result is
        // base + 192. Multiplying by the long 64L widens i first, so the product does not overflow
        // int, but no bounds check is made.
        return (PK_FACE_change_s*)(i * 64L + *(long*)e);
    }

    internal unsafe static void xhq(FaceChangeList* e)
    {
        // Passes the stored buffer address to the one-argument ahup, releasing the entries that
        // xho and xhp index into.
        ahup((void*)*(long*)e);
    }

    internal unsafe static EdgeCurveInfo* xhw(EdgeCurveInfo* e)
    {
        // Runs xhx on the block and returns e for chaining.
        xhx(e);
        return e;
    }

    internal unsafe static void xio(LockParasolidForGC* e)
    {
        // Calls ParasolidLock.Exit; the LockParasolidForGC block itself is not read.
        ParasolidLock.Exit();
    }

    /// <summary>
    /// Maps a facetting fault code to a descriptive message, writes it through
    /// OblaLio.Debug.WriteLine, and returns whether the code belongs to the set that sets flag. The
    /// result is marshalled as a one-byte bool.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool xjg(int* iFault)
    {
        string str;
        // flag starts false and is set only in cases 0, 2, 3, 4, 5, 12, 13, 14, 19 and 20; every
        // other code, including unknown ones, returns false.
        bool flag = false;
        // Subtracting 20700 turns codes 20700 to 20721 into cases 0 to 21. For code 20703 the case
        // is 3, so the vertex-normal message is written and true is returned. Codes outside that
        // span, including ones below 20700 that go negative, fall to default.
        switch (*iFault - 20700)
        {
            case 0:
                str = "PK_facet_fault_face_c : PK_FACE_t entity could not be facetted using the specified mesh controls.";
                flag = true;
                break;
            case 1:
                str = "PK_facet_fault_facet_c : The specified facet(whose index is given) is disconnected from some neighbouring facets due to fin - fin matching failing on the face.The topology of the generated facet mesh is valid but may contain superfluous 'slit edges' around the specified facet.";
                break;
            case 2:
                str = "PK_facet_fault_vertex_point_c : The coordinate of the specified vertex(whose index is given) did not match any vertex_point coordinates on adjacent faces. For example, this can happen if topology matching has failed. The facet mesh may contain small gaps close to this point";
                flag = true;
                break;
            case 3:
                str = "PK_facet_fault_vertex_normal_c : Unable to calculate an accurate face normal value at the position of the facet vertex";
                flag = true;
                break;
            case 4:
                str = "PK_facet_fault_vertex_param_c : Unable to calculate accurate parameter values at the position of the facet vertex (whose index is given). The uv, dp and/or the d2p parameter values referenced by this vertex's 'vertex_param' table should not be used";
                flag = true;
                break;
            case 5:
                str = "PK_facet_fault_thin_face_c : No facets were output for the specified PK_FACE_t entity because the face is very thin.";
                flag = true;
                break;
            case 6:
                str = "PK_facet_fault_body_c : PK_BODY_t entity could not be facetted using the specified mesh controls due to an invalidity in the body";
                break;
            case 7:
                str = "PK_facet_fault_data_normal_c : Unable to calculate an accurate surface normal value at the position of the facet data (whose index is given). The vector referenced by this data's";
                break;
            case 8:
                str = "PK_facet_fault_data_param_c : The facet function was unable to calculate accurate parameter values at the position of the facet data (whose index is given). The uv parameter values referenced by this data's 'data_param_idx' table should not be used.";
                break;
            case 9:
                str = "PK_facet_fault_data_deriv_c : Unable to calculate accurate parameter values at the position of the facet data (whose index is given). The dp and/or the dp2 parameter values referenced by this data's 'data_deriv_idx' table should not be used.";
                break;
            case 10:
                str = "PK_facet_fault_mangled_facet_c : The facet mesh, in the region of the specified facet(whose index is given), may not satisfy the facetting tolerances, or may be self - intersecting, or is severely creased.";
                break;
            case 11:
                str = "PK_facet_fault_mangled_strip_c : The facet mesh, in the region of the specified strip (whose index is given), may not satisfy the facetting tolerances, or may be self-intersecting, or is severely creased.";
                break;
            case 12:
                str = "PK_facet_fault_missing_face_c : PK_FACE_t entity is required in order to define a facetted perimeter for incremental facetting.";
                flag = true;
                break;
            case 13:
                str = "PK_facet_fault_refinement_c : PK_FACE_t entity cannot be incrementally facetted and satisfy the facetting controls - geometry matching may be lost";
                flag = true;
                break;
            case 14:
                str = "PK_facet_fault_incr_facet_c : PK_FACE_t entity has failed to facet due to an unspecified error during incremental facetting.";
                flag = true;
                break;
            case 15:
                str = "PK_facet_fault_pt_off_edge_0_c : The facet point associated with the specified point_index lies off the model edge";
                break;
            case 16:
                str = "PK_facet_fault_pt_off_edge_1_c : The facet point associated with the specified point_index lies off the model edge because moving it or a nearby facet point to lie on the model edge would produce a self-intersecting or folded facet.";
                break;
            case 17:
                str = "PK_facet_fault_pt_off_edge_2_c : The facet point associated with the specified point_index lies off the model edge because this point lies on a region of the model where the facet topology and model topology are no longer equivalent, typically when a region of the model between two edges is extremely thin";
                break;
            case 18:
                str = "PK_facet_fault_pt_off_face_c : The facet point associated with the specified point_index lies off the model face that it is associated with. If parameters are being returned, then the evaluation of those parameters on the associated face's surface will give a different position to the point";
                break;
            case 19:
                str = "PK_facet_fault_topol_param_c : Unable to return parameters for the specified body or face. The uv parameter values referenced by this entity should not be used";
                flag = true;
                break;
            case 20:
                str = "PK_facet_fault_topol_deriv_c : Unable to return derivatives for the specified body or face. The dp and/or d2p values referenced by this entity should not be used.";
                flag = true;
                break;
            case 21:
                str = "PK_facet_fault_data_curv_c : Unable to calculate accurate curvatures at the position of the facet data(whose index is given).The curvature values referenced by this data's";
                break;
            default:
                // Unknown codes still produce a line, so each call writes exactly one message.
                str = "Unhandled error";
                break;
        }
        OblaLio.Debug.WriteLine(str);
        return flag;
    }

    internal unsafe static void xjh(yu* e)
    {
        // Thin wrapper forwarding to xlv; xjj, xjq, xjy, xkf, xkn, xkp, xkw and xlq forward the
        // same way to xlx, xmd, xmg, xmi, xmk, xmm, xms and xnb.
        xlv(e);
    }

    internal unsafe static void xjj(yv* e)
    {
        xlx(e);
    }

    internal unsafe static PK_TOPOL_fctab_error_object_s** xjm(NativeLayouts.yw* e)
    {
        // Reads the array base stored in the first slot of the yw block; xlz and alny instead
        // return the slot's own address so it can be written.
        return *(PK_TOPOL_fctab_error_object_s***)e;
    }

    internal unsafe static void xjn(NativeLayouts.yw* e, PK_TOPOL_fctab_error_object_s** _Val)
    {
        // Forwards the pointer _Val to xjo together with the same yw block.
        xjo(e, _Val);
    }

    internal unsafe static void xjq(NativeLayouts.yw* e)
    {
        xmd(e);
    }

    internal unsafe static void xjy(yy *e)
    {
        xmg(e);
    }

    internal unsafe static int* xka(yz* e)
    {
        // Returns the int array base held in the first slot; xkb indexes from the same base.
        return *(int**)e;
    }

    internal unsafe static int *xkb(yz* e, int i)
    {
        // Adds i times 4 to the stored base, so ints are 4 bytes apart; for i 3 the result is base
        // + 12, with no bounds check.
        return (int*)(i * 4L + *(long*)e);
    }

    internal unsafe static void xkf(za* e)
    {
        xmi(e);
    }

    internal unsafe static PK_TOPOL_clash_s* xkh(ClashSlot* e)
    {
        // xkh reads the clash pointer held at offset 0, while xki returns the slot's own address
        // so a caller can replace that pointer.
        return *(PK_TOPOL_clash_s**)e;
    }

    internal unsafe static PK_TOPOL_clash_s** xki(ClashSlot* e)
    {
        return (PK_TOPOL_clash_s**)e;
    }

    internal unsafe static void xkn(zc* e)
    {
        xmk(e);
    }

    internal unsafe static void xkp(zd* e)
    {
        xmm(e);
    }

    internal unsafe static PKPickResult* xks(NativeLayouts.yt* e)
    {
        // Reads the PKPickResult array base from the first slot; xmo and aloc return the slot
        // itself.
        return *(PKPickResult**)e;
    }

    internal unsafe static void xkt(NativeLayouts.yt* e, PKPickResult* _Val)
    {
        // Forwards _Val to xku with the same yt block.
        xku(e, _Val);
    }

    internal unsafe static void xkw(NativeLayouts.yt* e)
    {
        xms(e);
    }

    internal unsafe static double* xkz(NativeXyz16* e)
    {
        // Returns the double array base held in the first slot of the NativeXyz16 block.
        return *(double**)e;
    }

    internal unsafe static double *xla(NativeXyz16* e, int i)
    {
        // Adds i times 8 to the stored base, so doubles are 8 bytes apart; for i 2 the result is
        // base + 16.
        return (double*)(i * 8L + *(long*)e);
    }

    internal unsafe static int* xle(zj* e)
    {
        // Same as xka for the zj layout: returns the int array base from the first slot.
        return *(int**)e;
    }

    internal unsafe static int *xlf(zj* e, int i)
    {
        // Same stride as xkb: i times 4 bytes past the stored base, unchecked.
        return (int*)(i * 4L + *(long*)e);
    }

    internal unsafe static NativeLayouts.ys* xlk(NativeLayouts.DoubleBuffer* e, NativeLayouts.ys* h)
    {
        *(long*) h = *(long*) e;
        return h;
    }

    internal unsafe static PK_INTERVAL_s* xlm(NativeLayouts.IntervalContainer* e)
    {
        // Returns the PK_INTERVAL_s array base held in the container's first slot.
        return *(PK_INTERVAL_s**)e;
    }

    internal unsafe static void xln(NativeLayouts.zk* e, PKTessOptions* _Val)
    {
        // Forwards the PKTessOptions pointer to xlo with the same zk block.
        xlo(e, _Val);
    }

    internal unsafe static void xlq(NativeLayouts.zk* e)
    {
        xnb(e);
    }

    internal unsafe static PK_TOPOL_fctab_error_object_s *** xlz(NativeLayouts.yw *e)
    {
        return (PK_TOPOL_fctab_error_object_s***)e;
    }

    internal unsafe static NativeLayouts.zl* xma(NativeLayouts.yw *e)
    {
        return (NativeLayouts.zl*)e;
    }

    internal unsafe static NativeLayouts.zm* xmb(NativeLayouts.yw *e)
    {
        return (NativeLayouts.zm*)e;
    }

    internal unsafe static void xmc(NativeLayouts.yw* e, PK_TOPOL_fctab_error_object_s** _First, PK_TOPOL_fctab_error_object_s** _Last)
    {
    }

    internal unsafe static PKPickResult** xmo(NativeLayouts.yt *e)
    {
        return (PKPickResult**)e;
    }

    internal unsafe static NativeLayouts.zn* xmp(NativeLayouts.yt *e)
    {
        return (NativeLayouts.zn*)e;
    }

    internal unsafe static NativeLayouts.zo* xmq(NativeLayouts.yt *e)
    {
        return (NativeLayouts.zo*)e;
    }

    internal unsafe static void xmr(NativeLayouts.yt* e, PKPickResult* _First, PKPickResult* _Last)
    {
    }

    /// <summary>
    /// Points the iterator e at _Parg by storing its raw address and returns e; xnr does the same
    /// for zu, and xqu and xrh read the address back.
    /// </summary>
    internal unsafe static NativeLayouts.ys* xmv(NativeLayouts.ys* e, double* _Parg, NativeLayouts._Container_base0* _Pvector)
    {
        *(long*) e = (long)_Parg;
        return e;
    }

    internal unsafe static NativeLayouts.zp* xmy(NativeLayouts.zk *e)
    {
        return (NativeLayouts.zp*)e;
    }

    internal unsafe static NativeLayouts.zq* xmz(NativeLayouts.zk *e)
    {
        return (NativeLayouts.zq*)e;
    }

    internal unsafe static void xna(NativeLayouts.zk* e, PKTessOptions* _First, PKTessOptions* _Last)
    {
    }

    internal unsafe static NativeLayouts.zl* xnd(NativeLayouts.zr *e)
    {
        return (NativeLayouts.zl*)e;
    }

    internal unsafe static NativeLayouts.zm* xne(NativeLayouts.zr *e)
    {
        return (NativeLayouts.zm*)e;
    }

    internal unsafe static void xng(NativeLayouts.yw* e)
    {
    }

    internal unsafe static void xnh(NativeLayouts.yw* e, PK_TOPOL_fctab_error_object_s** _First, PK_TOPOL_fctab_error_object_s** _Last)
    {
    }

    internal unsafe static NativeLayouts.zp* xnj(NativeLayouts.zs *e)
    {
        return (NativeLayouts.zp*)e;
    }

    internal unsafe static NativeLayouts.zq* xnk(NativeLayouts.zs *e)
    {
        return (NativeLayouts.zq*)e;
    }

    internal unsafe static NativeLayouts.zn* xnl(NativeLayouts.zt *e)
    {
        return (NativeLayouts.zn*)e;
    }

    internal unsafe static NativeLayouts.zo* xnm(NativeLayouts.zt *e)
    {
        return (NativeLayouts.zo*)e;
    }

    internal unsafe static void xno(NativeLayouts.yt* e)
    {
    }

    internal unsafe static void xnp(NativeLayouts.yt* e, PKPickResult* _First, PKPickResult* _Last)
    {
    }

    internal unsafe static NativeLayouts.zu* xnr(NativeLayouts.zu* e, double* _Parg, NativeLayouts._Container_base0* _Pvector)
    {
        *(long*) e = (long)_Parg;
        return e;
    }

    internal unsafe static void xnt(NativeLayouts.zk* e)
    {
    }

    internal unsafe static void xnu(NativeLayouts.zk* e, PKTessOptions* _First, PKTessOptions* _Last)
    {
    }

    internal unsafe static NativeLayouts.zl* alnz(NativeLayouts.yw *e)
    {
        return (NativeLayouts.zl*)e;
    }

    internal unsafe static NativeLayouts.zn* alod(NativeLayouts.yt *e)
    {
        return (NativeLayouts.zn*)e;
    }

    internal unsafe static NativeLayouts.zp* alog(NativeLayouts.zk *e)
    {
        return (NativeLayouts.zp*)e;
    }

    internal unsafe static NativeLayouts.zl* aloi(NativeLayouts.zr *e)
    {
        return (NativeLayouts.zl*)e;
    }

    internal unsafe static NativeLayouts.zp* alol(NativeLayouts.zs *e)
    {
        return (NativeLayouts.zp*)e;
    }

    internal unsafe static NativeLayouts.zn* alon(NativeLayouts.zt *e)
    {
        return (NativeLayouts.zn*)e;
    }

    internal unsafe static PK_TOPOL_fctab_error_object_s** xnx(PK_TOPOL_fctab_error_object_s** _Arg)
    {
        return _Arg;
    }

    internal unsafe static PK_TOPOL_fctab_error_object_s** xny(PK_TOPOL_fctab_error_object_s** _Ptr)
    {
        return _Ptr;
    }

    internal unsafe static void xnz(NativeLayouts.zm* allocator, PK_TOPOL_fctab_error_object_s** _Ptr, PK_TOPOL_fctab_error_object_s** e)
    {
        *(long*) _Ptr = *(long*) e;
    }

    internal unsafe static PKPickResult* xoc(PKPickResult* _Arg)
    {
        return _Arg;
    }

    internal unsafe static PKPickResult* xod(PKPickResult* _Ptr)
    {
        return _Ptr;
    }

    internal unsafe static NativeLayouts.gl* xoh(NativeLayouts.gl* _Val)
    {
        return _Val;
    }

    internal unsafe static PK_INTERVAL_s* xoi(PK_INTERVAL_s* _Ptr)
    {
        return _Ptr;
    }

    internal unsafe static PKTessOptions* xol(PKTessOptions* _Arg)
    {
        return _Arg;
    }

    internal unsafe static PKTessOptions* xom(PKTessOptions* _Arg)
    {
        return _Arg;
    }

    internal unsafe static PKTessOptions* xon(PKTessOptions* _Ptr)
    {
        return _Ptr;
    }

    internal unsafe static void xou(PK_TOPOL_fctab_error_object_s** _First, PK_TOPOL_fctab_error_object_s** _Last, NativeLayouts.zm* _Al)
    {
    }

    internal unsafe static void xov(PKPickResult* _First, PKPickResult* _Last, NativeLayouts.zo* _Al)
    {
    }

    internal unsafe static void xow(PKTessOptions* _First, PKTessOptions* _Last, NativeLayouts.zq* _Al)
    {
    }

    internal unsafe static void xpb(NativeLayouts.yw* e, PK_TOPOL_fctab_error_object_s** _First, PK_TOPOL_fctab_error_object_s** _Last, PK_TOPOL_fctab_error_object_s** _Dest)
    {
        // Forwards to xqx with e viewed as its zm allocator. xpc does the same but returns xqx's
        // result, and xqj ignores its tag and takes this path.
        xqx(_First, _Last, _Dest, (NativeLayouts.zm*)e);
    }

    internal unsafe static PK_TOPOL_fctab_error_object_s** xpc(NativeLayouts.yw* e, PK_TOPOL_fctab_error_object_s** _First, PK_TOPOL_fctab_error_object_s** _Last, PK_TOPOL_fctab_error_object_s** _Dest)
    {
        return xqx(_First, _Last, _Dest, (NativeLayouts.zm*)e);
    }

    internal unsafe static ulong xpd(NativeLayouts.yw* e)
    {
        // Largest count of 8-byte slots whose byte size still fits in 64 bits; 2305843009213693951
        // times 8 is 18446744073709551608, and xpf and xqi use the same bound.
        return 2305843009213693951UL;
    }

    /// <summary>
    /// Obtains storage for _Count pointer slots and returns it typed as an array of error-object
    /// pointers.
    /// </summary>
    internal unsafe static PK_TOPOL_fctab_error_object_s** xpf(NativeLayouts.zm* e, ulong _Count)
    {
        // The product may wrap for large counts under unchecked arithmetic, which is why the check
        // below overrides it.
        ulong num = _Count * 8UL;
        // Counts past the bound get size ulong.MaxValue instead of a wrapped small value, so an
        // oversized request is passed on as the largest possible size.
        if (2305843009213693951UL < _Count)
        {
            num = ulong.MaxValue;
        }
        void* ptr;
        // Sizes of 4096 bytes or more go to urv and smaller non-zero sizes to @new. For 600 slots
        // the size is 4800 and takes urv; for 10 slots it is 80 and takes @new.
        if (num >= 4096UL)
        {
            ptr = urv(num);
        }
        else if (num != 0UL)
        {
            ptr = @new(num);
        }
        else
        {
            // A zero count allocates nothing and returns null, so callers must accept a null
            // buffer for empty requests.
            ptr = null;
        }
        return (PK_TOPOL_fctab_error_object_s**)ptr;
    }

    internal unsafe static NativeLayouts.zm* xpg(NativeLayouts.zm* e)
    {
        return e;
    }

    internal unsafe static void xpi(NativeLayouts.zy* e)
    {
        // Reads the first 8 bytes as a handle and passes it to uxz only when it is non-zero, so a
        // block whose pointer was cleared is skipped; xpj does the same with uxj.
        ulong num = (ulong)(*(long*)e);
        if (num != 0UL)
        {
            uxz(num);
        }
    }

    internal unsafe static void xpj(NativeLayouts.zz* e)
    {
        ulong num = (ulong)(*(long*)e);
        if (num != 0UL)
        {
            uxj(num);
        }
    }

    internal unsafe static void xpo(NativeLayouts.yt* e, PKPickResult* _First, PKPickResult* _Last, PKPickResult* _Dest)
    {
        // Forwards to xqz with e viewed as zo. xpp returns xqz's result, and xqn ignores its tag
        // and takes this path.
        xqz(_First, _Last, _Dest, (NativeLayouts.zo*)e);
    }

    internal unsafe static PKPickResult* xpp(NativeLayouts.yt* e, PKPickResult* _First, PKPickResult* _Last, PKPickResult* _Dest)
    {
        return xqz(_First, _Last, _Dest, (NativeLayouts.zo*)e);
    }

    internal unsafe static ulong xpq(NativeLayouts.yt* e)
    {
        // Bound for 56-byte elements: 329406144173384850 times 56 is 18446744073709551600, which
        // still fits in 64 bits. xqc, xql and xqm return the same value.
        return 329406144173384850UL;
    }

    internal unsafe static PKPickResult* xps(NativeLayouts.zo* e, ulong _Count)
    {
        ulong num = _Count * 56UL;
        if (329406144173384850UL < _Count)
        {
            num = ulong.MaxValue;
        }
        void* ptr;
        if (num >= 4096UL)
        {
            ptr = urv(num);
        }
        else if (num != 0UL)
        {
            ptr = @new(num);
        }
        else
        {
            ptr = null;
        }
        return (PKPickResult*)ptr;
    }

    internal unsafe static NativeLayouts.zo* xpt(NativeLayouts.zo* e)
    {
        return e;
    }

    internal unsafe static PK_INTERVAL_s* xpv(NativeLayouts.IntervalContainer* e, PK_INTERVAL_s* _Dest, ulong _Count, NativeLayouts._Value_init_tag tag)
    {
        // Forwards _Dest and _Count to xrc with the container viewed as IntervalAllocator.
        return xrc(_Dest, _Count, (NativeLayouts.IntervalAllocator*)e);
    }

    internal unsafe static PKTessOptions** xpw(NativeLayouts.zk* e)
    {
        return (PKTessOptions**)e;
    }

    internal unsafe static void xqa(NativeLayouts.zk* e, PKTessOptions* _First, PKTessOptions* _Last, PKTessOptions* _Dest)
    {
        // Forwards to xrd with e viewed as zq. xqb returns xrd's result, and xqq ignores its tag
        // and takes this path.
        xrd(_First, _Last, _Dest, (NativeLayouts.zq*)e);
    }

    internal unsafe static PKTessOptions* xqb(NativeLayouts.zk* e, PKTessOptions* _First, PKTessOptions* _Last, PKTessOptions* _Dest)
    {
        return xrd(_First, _Last, _Dest, (NativeLayouts.zq*)e);
    }

    internal unsafe static ulong xqc(NativeLayouts.zk* e)
    {
        return 329406144173384850UL;
    }

    /// <summary>
    /// Allocates storage for _Count PKTessOptions with the same 56-byte sizing, cap and 4096-byte
    /// split as xps.
    /// </summary>
    internal unsafe static PKTessOptions* xqe(NativeLayouts.zq* e, ulong _Count)
    {
        ulong num = _Count * 56UL;
        if (329406144173384850UL < _Count)
        {
            num = ulong.MaxValue;
        }
        void* ptr;
        if (num >= 4096UL)
        {
            ptr = urv(num);
        }
        else if (num != 0UL)
        {
            ptr = @new(num);
        }
        else
        {
            ptr = null;
        }
        return (PKTessOptions*)ptr;
    }

    internal unsafe static NativeLayouts.zq* xqf(NativeLayouts.zq* e)
    {
        return e;
    }

    internal unsafe static void xqg(NativeLayouts.ByteContainer* e, ulong _Newcapacity)
    {
        // Capacities above long.MaxValue make it call vcc first; any capacity up to that bound
        // goes straight to xqs.
        if (_Newcapacity > 9223372036854775807UL)
        {
            vcc();
        }
        xqs(e, _Newcapacity);
    }

    internal unsafe static ulong xqi(NativeLayouts.zm* allocator)
    {
        return 2305843009213693951UL;
    }

    internal unsafe static PK_TOPOL_fctab_error_object_s *** alny(NativeLayouts.yw *e)
    {
        return (PK_TOPOL_fctab_error_object_s***)e;
    }

    internal unsafe static NativeLayouts.zm* aloa(NativeLayouts.yw *e)
    {
        return (NativeLayouts.zm*)e;
    }

    internal unsafe static void xqj(NativeLayouts.yw* e, PK_TOPOL_fctab_error_object_s** _First, PK_TOPOL_fctab_error_object_s** _Last, PK_TOPOL_fctab_error_object_s** _Dest, NativeLayouts.AllocTag tag)
    {
        xqx(_First, _Last, _Dest, (NativeLayouts.zm*)e);
    }

    internal unsafe static ulong xql(NativeLayouts.zq* allocator)
    {
        return 329406144173384850UL;
    }

    internal unsafe static ulong xqm(NativeLayouts.zo* allocator)
    {
        return 329406144173384850UL;
    }

    internal unsafe static PKPickResult** aloc(NativeLayouts.yt *e)
    {
        return (PKPickResult**)e;
    }

    internal unsafe static NativeLayouts.zo* aloe(NativeLayouts.yt *e)
    {
        return (NativeLayouts.zo*)e;
    }

    internal unsafe static void xqn(NativeLayouts.yt* e, PKPickResult* _First, PKPickResult* _Last, PKPickResult* _Dest, NativeLayouts.AllocTag tag)
    {
        xqz(_First, _Last, _Dest, (NativeLayouts.zo*)e);
    }

    internal unsafe static PKTessOptions** alor(NativeLayouts.zk *e)
    {
        return (PKTessOptions**)e;
    }

    internal unsafe static NativeLayouts.zq* aloh(NativeLayouts.zk *e)
    {
        return (NativeLayouts.zq*)e;
    }

    internal unsafe static void xqq(NativeLayouts.zk* e, PKTessOptions* _First, PKTessOptions* _Last, PKTessOptions* _Dest, NativeLayouts.AllocTag tag)
    {
        xrd(_First, _Last, _Dest, (NativeLayouts.zq*)e);
    }

    internal unsafe static NativeLayouts.zm* aloj(NativeLayouts.zr *e)
    {
        return (NativeLayouts.zm*)e;
    }

    internal unsafe static NativeLayouts.zq* alom(NativeLayouts.zs *e)
    {
        return (NativeLayouts.zq*)e;
    }

    internal unsafe static NativeLayouts.zo* aloo(NativeLayouts.zt *e)
    {
        return (NativeLayouts.zo*)e;
    }

    internal unsafe static double* xqu(NativeLayouts.ys* _It)
    {
        return *(double**) _It;
    }

    internal unsafe static NativeLayouts.IntervalAllocator* xqv(NativeLayouts.IntervalAllocator* _Arg)
    {
        return _Arg;
    }

    internal unsafe static NativeLayouts.ByteAllocator* xqw(NativeLayouts.ByteAllocator* _Arg)
    {
        return _Arg;
    }

    internal unsafe static long xqy(PK_TOPOL_fctab_error_object_s*** _First, PK_TOPOL_fctab_error_object_s*** _Last)
    {
        // Counts 8-byte elements between the two stored addresses, like xdm: a 64-byte gap gives
        // 8.
        return (*(long*) _Last - *(long*) _First) >> 3;
    }

    internal unsafe static long xra(PKPickResult** _First, PKPickResult** _Last)
    {
        // Divides the byte gap between the stored addresses by 56, so addresses 112 bytes apart
        // give 2 PKPickResult elements.
        return (*(long*) _Last - *(long*) _First) / 56L;
    }

    /// <summary>
    /// Returns the byte size for _Count 56-byte elements, or ulong.MaxValue past the bound; for 3
    /// the result is 168. This matches the size step inside xps and xqe.
    /// </summary>
    internal static ulong xrb(ulong _Count)
    {
        ulong num = _Count * 56UL;
        ulong result;
        if (329406144173384850UL >= _Count)
        {
            result = num;
        }
        else
        {
            result = ulong.MaxValue;
        }
        return result;
    }

    internal unsafe static long xre(PKTessOptions** _First, PKTessOptions** _Last)
    {
        // Same 56-byte division as xra, applied to PKTessOptions positions.
        return (*(long*) _Last - *(long*) _First) / 56L;
    }

    internal unsafe static double* xrh(NativeLayouts.ys* e)
    {
        return *(double**) e;
    }

    internal unsafe static void xri(NativeLayouts.ys* _First, NativeLayouts.ys* _Last)
    {
    }

    internal static NativeLayouts.ComparePredicate xrj(NativeLayouts.ComparePredicate _Val)
    {
        return _Val;
    }

    internal unsafe static PK_TOPOL_fctab_error_object_s** xrl(PK_TOPOL_fctab_error_object_s** _Ptr)
    {
        return _Ptr;
    }

    internal unsafe static PK_TOPOL_fctab_error_object_s** xrm(PK_TOPOL_fctab_error_object_s** _Src, long distance)
    {
        return _Src;
    }

    internal unsafe static void xro(PK_TOPOL_fctab_error_object_s*** _It, PK_TOPOL_fctab_error_object_s** _UIt)
    {
        *(long*) _It = (long)_UIt;
    }

    internal unsafe static PKPickResult* xrp(PKPickResult* _Ptr)
    {
        return _Ptr;
    }

    internal unsafe static PKPickResult* xrq(PKPickResult* _Src, long distance)
    {
        return _Src;
    }

    internal unsafe static void xrs(PKPickResult** _It, PKPickResult* _UIt)
    {
        *(long*) _It = (long)_UIt;
    }

    internal unsafe static PKTessOptions* xru(PKTessOptions* _Ptr)
    {
        return _Ptr;
    }

    internal unsafe static PKTessOptions* xrv(PKTessOptions* _Src, long distance)
    {
        return _Src;
    }

    internal unsafe static void xrx(PKTessOptions** _It, PKTessOptions* _UIt)
    {
        *(long*) _It = (long)_UIt;
    }

    internal unsafe static void xsb(NativeLayouts.aaa* e)
    {
    }

    internal unsafe static void xse(NativeLayouts.aab* e)
    {
    }

    /// <summary>
    /// Strict less-than on the pointed-to doubles, so equal values compare false, and so does any
    /// comparison involving NaN. The result is marshalled as a one-byte bool.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool xsn(NativeLayouts.ComparePredicate* e, double* _Left, double* _Right)
    {
        return *_Left < *_Right;
    }
}
