using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace OblaLio.Modeler
{
	public partial class ParasolidOnlyService
	{
		[return: MarshalAs(UnmanagedType.U1)]
		internal static bool DoStitching(ICollection<int> iBodies, ICollection<double> iGapTols, ICollection<ISolidBody> oBodies, [MarshalAs(UnmanagedType.U1)] bool iTrustOrientations)
		{
			var bodies = iBodies.ToArray();
			var sewn = new int[bodies.Length];
			foreach (double gapTol in iGapTols)
			{
				int count = 0;
				if (Module1.LockedCall(() => Module1.PK_BODY_sew(bodies.Length, bodies, gapTol, iTrustOrientations ? 1 : 0, out count, sewn)) == 0)
				{
					for (int i = 0; i < count; i++)
					{
						oBodies.Add(new ParasolidBodyWrapper(sewn[i]));
					}
					// Only the accepted attempt's results reach oBodies, so a failed attempt adds
					// nothing.
					return true;
				}
			}
			return false;
		}

		internal static void DumpBodies(string fileName, ICollection<ISolidBody> bodies)
		{
			Parasolid.Modeler.CreateModel().SaveBody(fileName, bodies, new ModelerFileSaveOptions(false));
		}
	}
}
