/*
 * Stitches solid-body wrappers by passing their modeler tags to the tag-based DoStitching
 * overload, and undoes wrapper state when stitching fails. Also keeps process-wide static flags
 * for undo and solid stitching, read and set through paired methods, and forwards calls that stop
 * session journalling and the debug report.
 */
using OblaLio.Collections;
using OblaLio.Geometry;
using OblaLio.Modeler;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace OblaLio.Modeler
{
	public partial class ParasolidOnlyService : ParasolidService
	{
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool DoStitching(ICollection<ISolidBody> iBodies, ICollection<double> iGapTols, ICollection<ISolidBody> oBodies, [MarshalAs(UnmanagedType.U1)] bool iTrustOrientations)
		{
			// Tags are collected in the enumeration order of iBodies, so the tag overload sees the
			// bodies in the caller's order.
			List<int> tags = new List<int>();
			foreach (ISolidBody iBody in iBodies)
			{
				tags.Add(ParasolidBodyWrapper.GetPK(iBody));
			}
			bool stitched = DoStitching(tags, iGapTols, oBodies, iTrustOrientations);
			// On failure, inputs whose body is gone have their tag released and unfinished outputs
			// are disposed.
			if (!stitched)
			{
				foreach (ISolidBody iBody in iBodies)
				{
					ParasolidBodyWrapper wrapper = (ParasolidBodyWrapper)iBody;
					if (wrapper.IsDeleted)
					{
						wrapper.ReleaseTag();
					}
					else
					{
						int tag = ParasolidBodyWrapper.GetPK(wrapper);
						// A tag of 0 is skipped, so only a real tag that the modeler reports as
						// deleted leads to a release.
						if (tag != 0 && ModelObject.TagIsDeleted(tag))
						{
							wrapper.ReleaseTag();
						}
					}
				}
				foreach (ISolidBody oBody in oBodies)
				{
					// Outputs that are also inputs belong to the caller and are left alone.
					if (iBodies.Contains(oBody))
					{
						continue;
					}
					if (oBody != null && !((ITopology)oBody).IsDeleted)
					{
						oBody.Dispose();
					}
				}
			}
			return stitched;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool ReleaseParasolidTagAndDeleteBody(ISolidBody iSolidBody)
		{
			ParasolidBodyWrapper parasolidBodyWrapper = iSolidBody as ParasolidBodyWrapper;
			// Returns false for any body that is not a ParasolidBodyWrapper, and leaves that body
			// untouched.
			if (parasolidBodyWrapper == null)
			{
				return false;
			}
			parasolidBodyWrapper.ReleaseTag();
			parasolidBodyWrapper.Dispose();
			return true;
		}

		public static void DumpBody(string fileName, ISolidBody body)
		{
			DumpBodies(fileName, CollectionHelper.Create<ISolidBody>(new ISolidBody[] { body }));
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool IsUndoActive()
		{
			return m_undo;
		}

		public static void DeActivateSolidStitching()
		{
			m_attemptToStitchAsSolids = false;
		}

		public static void ActiveSolidStitching()
		{
			m_attemptToStitchAsSolids = true;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool IsSolidStitching()
		{
			return m_attemptToStitchAsSolids;
		}

		public static void DeactivateUndo()
		{
			m_undo = false;
		}

		public static void ActivateUndo()
		{
			m_undo = true;
		}

		public static void StopJournalling()
		{
			Module1.PK_SESSION_set_journalling(0);
		}

		public static void StopXmlReport()
		{
			Module1.PK_DEBUG_report_stop();
		}
		/// <summary>
		/// Undo starts on and solid stitching starts off until the matching methods change them.
		/// </summary>
		private static bool m_undo = true;
		private static bool m_attemptToStitchAsSolids = false;
	}
}
