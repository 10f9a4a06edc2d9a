/*
 * Brackets a run of native modelling calls with an undo mark. Each constructor allocates an 8-byte
 * mark, initialises it through vbq, optionally wraps an ITracker in a BulletinBoard, and then
 * calls vej, as EnableInterrupts does. Disposal first calls vnk, as DisableInterrupts does. It
 * then calls Rollback if m_failed is set, disposes the board, and finally releases the mark
 * through vbs and frees it.
 */
using System;
using System.Runtime.InteropServices;
using OblaLio.Modeler;

internal class ParasolidApiTracker : IDisposable
{
	/// <summary>
	/// Callers set this to request a rollback at disposal; Rollback also sets it.
	/// </summary>
	public bool m_failed;

	private bool m_rolledback;

	private unsafe UndoMark* m_mark;

	private BulletinBoard m_bb;

	public unsafe ParasolidApiTracker([MarshalAs(UnmanagedType.U1)] bool nop)
	{
		m_failed = false;
		UndoMark* mark = (UndoMark*)Module1.@new(8uL);
		// The flag stays false only if vbq throws, so the finally block frees the raw allocation
		// instead of leaking it.
		bool flag = false;
		UndoMark* mark2;
		try
		{
			if (mark != null)
			{
				mark2 = Module1.vbq(mark, nop);
				flag = true;
			}
			else
			{
				mark2 = null;
				flag = true;
			}
		}
		finally
		{
			if (!flag)
			{
				Module1.delete(mark, 8uL);
			}
		}
		m_mark = mark2;
		m_rolledback = false;
		m_bb = null;
		Module1.vej();
	}

	public unsafe ParasolidApiTracker(ITracker tracker)
	{
		m_failed = false;
		UndoMark* mark = (UndoMark*)Module1.@new(8uL);
		bool flag = false;
		UndoMark* mark2;
		try
		{
			if (mark != null)
			{
				mark2 = Module1.vbq(mark);
				flag = true;
			}
			else
			{
				mark2 = null;
				flag = true;
			}
		}
		finally
		{
			if (!flag)
			{
				Module1.delete(mark, 8uL);
			}
		}
		m_mark = mark2;
		m_rolledback = false;
		m_bb = ((tracker != null) ? new BulletinBoard(tracker) : null);
		Module1.vej();
	}

	private unsafe void ReleaseResources()
	{
		Module1.vnk();
		if (m_failed)
		{
			Rollback();
		}
		BulletinBoard bulletinBoard = m_bb;
		if (bulletinBoard != null)
		{
			((IDisposable)bulletinBoard).Dispose();
		}
		UndoMark* mark = m_mark;
		if (mark != null)
		{
			Module1.vbs(mark);
			Module1.delete(mark, 8uL);
		}
	}

	public unsafe void Rollback()
	{
		m_failed = true;
		// This guard lets Rollback run more than once, for example by a caller and again from
		// ReleaseResources, while aborting the board and calling vbt only once.
		if (!m_rolledback)
		{
			m_bb?.Abort();
			Module1.vbt(m_mark);
			m_rolledback = true;
		}
	}

	public void EnableInterrupts()
	{
		Module1.vej();
	}

	public void DisableInterrupts()
	{
		Module1.vnk();
	}

	protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		if (disposing)
		{
			ReleaseResources();
		}
	}

	public void Dispose()
	{
		Dispose(disposing: true);
		GC.SuppressFinalize(this);
	}
}
