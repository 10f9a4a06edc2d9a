/*
 * Serializes work across threads on one shared monitor and keeps a per-thread entry count, so
 * nested Enter calls on one thread need matching Exit calls before other threads get in.
 */
using System;
using System.Runtime.InteropServices;

using OblaLio;

internal static class ParasolidLock
{
    /// <summary>
    /// Thread-static, so each thread starts at zero and sees only its own nesting depth.
    /// </summary>
    [ThreadStatic]
    static int m_count;

    public static void Enter(TimeSpan timeSpan)
    {
        DisposableLock.StartTryingToAcquireLock();
        try
        {
            if (System.Threading.Monitor.TryEnter(m_object, timeSpan))
            {
                // Counted only after TryEnter succeeds; on timeout the count stays unchanged and
                // LockTimeoutException is thrown.
                ++m_count;
                return;
            }
            throw new LockTimeoutException("LockParasolid", timeSpan);
        }
        finally
        {
            DisposableLock.DoneTryingToAcquireLock();
        }
    }
    public static void Enter()
    {
        DisposableLock.StartTryingToAcquireLock();
        try
        {
            System.Threading.Monitor.Enter(m_object);
        }
        finally
        {
            DisposableLock.DoneTryingToAcquireLock();
        }
        ++m_count;
    }
    public static void Exit()
    {
        // An Exit with no matching Enter on this thread does nothing.
        if (m_count > 0)
        {
            --m_count;
            System.Threading.Monitor.Exit(m_object);
        }
    }
    public static bool IsLockedInThisThread
    {
        [return: MarshalAs(UnmanagedType.U1)]
        get { return m_count > 0; }
    }

    static object m_object = new object();
}
