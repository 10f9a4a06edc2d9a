// Stand-in for the OblaLio host's API (namespace OblaLio): only what the adapter calls.
using System;

namespace OblaLio
{
	public static class DisposableLock
	{
		[ThreadStatic]
		static int m_trying;

		public static void StartTryingToAcquireLock()
		{
			++m_trying;
		}

		public static void DoneTryingToAcquireLock()
		{
			--m_trying;
		}
	}

	public class LockTimeoutException : Exception
	{
		public LockTimeoutException(string lockName, TimeSpan timeout)
			: base(string.Format("{0} not acquired within {1}", lockName, timeout))
		{
		}
	}

	public static class Error
	{
		public static Exception ReadOnly
		{
			get { return new NotSupportedException("The collection is read-only."); }
		}
	}
}
