/*
 * Wraps an integer tag as a loop object, handing out one shared instance per tag through a static
 * table, and forwards key, edge and extreme-point queries to helpers.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;
using OblaLio;
using OblaLio.Collections;
using OblaLio.Geometry;
using OblaLio.Modeler;
using OblaLio.ModelerCore;
using OblaLio.ParasolidFoundation;
using OblaLio.Platform;

internal class Loop : Topology, ILoop
{
	public int GetTag()
	{
		return base.GetTag();
	}

	public static Loop GetLoop(int tag)
	{
		// Tag zero returns null rather than a table entry.
		if (tag == 0)
		{
			return null;
		}
		// Lookup and creation run under the lock, so concurrent callers don't race on the shared
		// static table.
		lock (m_loopTable)
		{
			return m_loopTable.DemandValue(tag, m_createLoop);
		}
	}

	public virtual ICollection<IEdge> Edges
	{
		get
		{
			// Each read builds a fresh edge view over this loop.
			return new LoopEdges(this);
		}
	}

	public virtual Key<ILoop> Key
	{
		get
		{
			return new Key<ILoop>(GetTag(), ModelerImplementation.Parasolid);
		}
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public override bool TryGetExtremePoint(Direction dir1, Direction dir2, Direction dir3, ModelerBehavior modelerBehavior, ref Point3D extremePoint)
	{
		bool result = ParasolidModelerHelper.TryGetExtremePoint(this, dir1, dir2, dir3, modelerBehavior, ref extremePoint);
		return result;
	}

	private Loop(int tag)
		: base(tag)
	{
	}

	private static Loop CreateLoop(int tag)
	{
		return new Loop(tag);
	}

	private static WeakDictionary<int, Loop> m_loopTable = new WeakDictionary<int, Loop>(CompactionPolicy.Default, 15);

	/// <summary>
	/// Cached delegate, so lookups don't allocate a new one each call.
	/// </summary>
	private static Converter<int, Loop> m_createLoop = CreateLoop;
}
