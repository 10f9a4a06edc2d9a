using System;
using System.Threading;
using OblaLio;
using Xunit;

public class LockAndReportTests
{
	/// <summary>
	/// Runs Enter with a 50 ms timeout on a fresh thread and returns what it threw, or null when it
	/// entered and exited.
	/// </summary>
	static Exception EnterOnAnotherThread()
	{
		Exception failure = null;
		var thread = new Thread(() =>
		{
			try
			{
				ParasolidLock.Enter(TimeSpan.FromMilliseconds(50));
				ParasolidLock.Exit();
			}
			catch (Exception e)
			{
				failure = e;
			}
		});
		thread.Start();
		thread.Join();
		return failure;
	}

	[Fact]
	public void SecondThreadTimesOutWhileTheFirstHoldsTheLockAndEntersAfterExit()
	{
		ParasolidLock.Enter();
		try
		{
			Assert.IsType<LockTimeoutException>(EnterOnAnotherThread());
		}
		finally
		{
			ParasolidLock.Exit();
		}
		// The second thread must get in once the first thread has exited, so Exit releases the
		// lock fully.
		Assert.Null(EnterOnAnotherThread());
	}

	[Fact]
	public void DetailedReportIsHeaderThenEachContainerInOrderThenFooter()
	{
		var report = new ParasolidModelerReport();
		report.SetBaseReportHeader("[head]");
		report.SetBaseReportFooter("[foot]");
		foreach (var text in new[] { "first;", "second;" })
		{
			var partition = new ParasolidPartitionReport();
			partition.SetFullReport(text);
			report.ContainerReports.Add(partition);
		}
		Assert.Equal("[head]first;second;[foot]", report.DumpDetailedReport());
	}
}
