// Stand-in for the OblaLio host's API (namespace OblaLio.Collections): only what the adapter calls.
using System.Collections.Generic;

namespace OblaLio.Collections
{
	public static class CollectionHelper
	{
		public static ICollection<T> Create<T>(T[] items)
		{
			return new List<T>(items);
		}
	}
}
