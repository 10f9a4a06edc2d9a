// Stand-in for the OblaLio host's API (namespace OblaLio.Modeler): only what the adapter calls.
namespace OblaLio.Modeler
{
	public interface IEdge
	{
	}

	public interface IVertex
	{
	}

	public interface IModelerReport
	{
	}

	public interface IModelerContainerReport
	{
		string DumpDetailedReport();
	}
}
