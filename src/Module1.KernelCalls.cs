internal partial class Module1
{
	/// <summary>
	/// Each entry point returns an int status, and Call treats only zero as success. Out values
	/// should be used only after a zero status.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("pskernel", EntryPoint="PK_LINE_create", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern int PK_LINE_create(double[] position, double[] direction, out int line);

	[System.Runtime.InteropServices.DllImport("pskernel", EntryPoint="PK_BCURVE_create", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern int PK_BCURVE_create(int order, int n_vertices, int n_coordinates, double[] coordinates, int n_weights, double[] weights, int n_knots, double[] knots, out int bcurve);

	/// <summary>
	/// The array arguments are fixed-size managed buffers that the callee cannot grow, so each must
	/// be sized before the call.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("pskernel", EntryPoint="PK_BCURVE_ask", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern int PK_BCURVE_ask(int bcurve, out int order, out int n_vertices, out int rational, out int n_knots, double[] vertices, double[] weights, double[] knots, int[] multiplicities);

	[System.Runtime.InteropServices.DllImport("pskernel", EntryPoint="PK_BSURF_create", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern int PK_BSURF_create(int u_order, int v_order, int n_u_vertices, int n_v_vertices, int u_closed, int v_closed, int u_periodic, int v_periodic, int n_u_knots, double[] u_knots, int n_v_knots, double[] v_knots, int n_coordinates, double[] coordinates, int n_weights, double[] weights, out int bsurf);

	[System.Runtime.InteropServices.DllImport("pskernel", EntryPoint="PK_CURVE_eval", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern int PK_CURVE_eval(int curve, double t, double[] point, double[] derivative);

	[System.Runtime.InteropServices.DllImport("pskernel", EntryPoint="PK_CURVE_make_wire_body", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern int PK_CURVE_make_wire_body(int curve, double t0, double t1, out int body);

	[System.Runtime.InteropServices.DllImport("pskernel", EntryPoint="PK_BODY_set_colour", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern int PK_BODY_set_colour(int body, int rgb);

	[System.Runtime.InteropServices.DllImport("pskernel", EntryPoint="PK_BODY_ask_colour", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern int PK_BODY_ask_colour(int body, out int rgb);

	[System.Runtime.InteropServices.DllImport("pskernel", EntryPoint="PK_PART_transmit", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern int PK_PART_transmit(int n_bodies, int[] bodies, string file_name);

	[System.Runtime.InteropServices.DllImport("pskernel", EntryPoint="PK_ENTITY_delete", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern int PK_ENTITY_delete(int entity);

	[System.Runtime.InteropServices.DllImport("pskernel", EntryPoint="PK_ENTITY_is", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern int PK_ENTITY_is(int entity, out int is_entity);

	[System.Runtime.InteropServices.DllImport("pskernel", EntryPoint="PK_BODY_sew", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern int PK_BODY_sew(int n_bodies, int[] bodies, double gap, int trust_orientations, out int n_sewn, int[] sewn);

	[System.Runtime.InteropServices.DllImport("pskernel", EntryPoint="PK_SESSION_set_journalling", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern int PK_SESSION_set_journalling(int on);

	[System.Runtime.InteropServices.DllImport("pskernel", EntryPoint="PK_DEBUG_report_stop", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern int PK_DEBUG_report_stop();

	/// <summary>
	/// Runs call while holding ParasolidLock, so only one thread at a time is inside a kernel call
	/// made through this path. The finally releases the lock even when call throws. The status is
	/// returned unchecked.
	/// </summary>
	internal static int LockedCall(System.Func<int> call)
	{
		ParasolidLock.Enter();
		try
		{
			return call();
		}
		finally
		{
			ParasolidLock.Exit();
		}
	}

	/// <summary>
	/// Use this for calls whose failure is an error. Any nonzero status becomes
	/// ParasolidSysErrorException carrying the code; e.g. status 5 gives "Parasolid API - error 5".
	/// </summary>
	internal static void Call(System.Func<int> call)
	{
		// The status is fetched under the lock but checked only after LockedCall returns, so the
		// exception is thrown with the lock already released.
		int error = LockedCall(call);
		if (error != 0)
		{
			throw new ParasolidSysErrorException(string.Format("Parasolid API - error {0}", error));
		}
	}
}
