using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using OblaLio.Geometry;
using OblaLio.Modeler;
using Xunit;

public class ParasolidOnlyServiceTests
{
	[DllImport("pskernel")]
	static extern int PK_SESSION_ask_journalling(out int on);

	[DllImport("pskernel")]
	static extern int PK_DEBUG_report_ask(out int on);

	class NotAWrapper : ISolidBody
	{
		public void Dispose()
		{
		}
	}

	static ISolidBody Wire(double x0, double x1)
	{
		return Parasolid.Modeler.CreateModel().CreateCurve(LineSegment.Create(new Point3D(x0, 0, 0), new Point3D(x1, 0, 0)));
	}

	[Fact]
	public void DoStitchingSewsBodiesThatMeetWithinTheGapAndDumpBodyWritesTheResult()
	{
		// The wires are 0.001 apart. Of the two tolerances, only 0.01 covers that gap.
		var bodies = new List<ISolidBody> { Wire(0, 1), Wire(1.001, 2) };
		var sewn = new List<ISolidBody>();
		Assert.True(ParasolidOnlyService.DoStitching(bodies, new[] { 0.0001, 0.01 }, sewn, true));
		var body = Assert.Single(sewn);
		var file = Path.GetTempFileName();
		ParasolidOnlyService.DumpBody(file, body);
		var lines = File.ReadAllLines(file);
		File.Delete(file);
		// The body line is the second line of the dump. It must carry the sewn body's tag and both
		// curves.
		Assert.StartsWith("BODY " + ParasolidBodyWrapper.GetPK(body) + " COLOUR -1 CURVES 2", lines[1]);
		Assert.Equal(2, lines.Count(line => line.StartsWith("LINE")));
	}

	[Fact]
	public void DoStitchingFailsOverAGoneBodyAndReleasesItsWrapper()
	{
		var gone = Wire(0, 1);
		// This sew is only setup: it makes gone a body whose kernel body no longer exists, for the
		// failing call below.
		ParasolidOnlyService.DoStitching(new List<ISolidBody> { gone, Wire(1, 2) }, new[] { 0.01 }, new List<ISolidBody>(), true);
		var alive = Wire(2, 3);
		var aliveTag = ParasolidBodyWrapper.GetPK(alive);
		// The null entry checks that the failure cleanup skips nulls and leaves the caller's list
		// as it was.
		var sewn = new List<ISolidBody> { null };
		Assert.False(ParasolidOnlyService.DoStitching(new List<ISolidBody> { gone, alive }, new[] { 0.01, 0.1 }, sewn, true));
		Assert.True(((ITopology)gone).IsDeleted);
		Assert.Equal(aliveTag, ParasolidBodyWrapper.GetPK(alive));
		Assert.False(ModelObject.TagIsDeleted(aliveTag));
		Assert.Null(Assert.Single(sewn));
	}

	[Fact]
	public void ReleaseParasolidTagAndDeleteBodyLeavesTheKernelBody()
	{
		var body = Wire(0, 1);
		var tag = ParasolidBodyWrapper.GetPK(body);
		Assert.True(ParasolidOnlyService.ReleaseParasolidTagAndDeleteBody(body));
		Assert.True(((ITopology)body).IsDeleted);
		// Because the tag was released first, disposing the wrapper leaves the kernel body alive.
		Assert.False(ModelObject.TagIsDeleted(tag));

		Assert.False(ParasolidOnlyService.ReleaseParasolidTagAndDeleteBody(new NotAWrapper()));
	}

	[Fact]
	public void StopJournallingAndStopXmlReportSwitchTheSessionOff()
	{
		ParasolidOnlyService.StopJournalling();
		ParasolidOnlyService.StopXmlReport();
		PK_SESSION_ask_journalling(out var journalling);
		PK_DEBUG_report_ask(out var reporting);
		Assert.Equal(0, journalling);
		Assert.Equal(0, reporting);
	}
}
