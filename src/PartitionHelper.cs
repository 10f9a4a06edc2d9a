/*
 * Wraps a partition number so it can be compared directly with ints, and keeps shared pmark
 * counters plus an overload that passes zero as its second argument.
 */
using OblaLio.Geometry;
using OblaLio.Modeler;

internal class PartitionHolder
{
	public int Partition;

	/// <summary>
	/// lhs must be non-null, because its Partition field is read directly.
	/// </summary>
	public static bool operator ==(PartitionHolder lhs, int p) => lhs.Partition == p;
	public static bool operator !=(PartitionHolder lhs, int p) => lhs.Partition != p;
}

internal partial class PartitionHelper
{
	public class PMarkStats
	{
		public int NDel = 0;
		public int NNew = 0;
		public int NAdv = 0;
	}
	public static readonly PMarkStats Stats = new PMarkStats();

	public static bool DeleteThisAndFuturePMarks(int iPMark) => DeleteThisAndFuturePMarks(iPMark, 0);
}
