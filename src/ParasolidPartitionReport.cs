/*
 * Holds a snapshot of one Parasolid partition: counts of bodies, geometries, transformations,
 * assemblies and undo steps, change and undo flags, and a prebuilt detailed report string. Code in
 * this assembly writes the values through internal setters and SetFullReport, and they are read
 * through IModelerContainerReport, for example when ParasolidModelerReport concatenates each
 * partition's dump.
 */
using System;
using System.Runtime.InteropServices;

using OblaLio.Modeler;

internal class ParasolidPartitionReport : IModelerContainerReport
{
    #region IModelerContainerReport Members
    public virtual String Description
    {
        get
        {
            return _description;
        }
        internal set
        {
            _description = value;
        }
    }

    public virtual String Id
    {
        get
        {
            return _id;
        }
        internal set
        {
            _id = value;
        }
    }

    public virtual int NumberOfBodies
    {
        get
        {
            return _nBodies;
        }
        // Only code in this assembly can set the counts, and they are stored as given with no
        // range checks.
        internal set
        {
            _nBodies = value;
        }
    }

    public virtual int NumberOfGeometries
    {
        get
        {
            return _nGeoms;
        }
        internal set
        {
            _nGeoms = value;
        }
    }

    public virtual int NumberOfTransformations
    {
        get
        {
            return _nTrans;
        }
        internal set
        {
            _nTrans = value;
        }
    }

    public virtual int NumberOfAssemblies
    {
        get
        {
            return _nAssemblies;
        }
        internal set
        {
            _nAssemblies = value;
        }
    }

    public virtual int NumberOfUndoSteps
    {
        get
        {
            return _nUndoSteps;
        }
        internal set
        {
            _nUndoSteps = value;
        }
    }

    public virtual bool HasChanges
    {
        // Marshals the flag as a one-byte value instead of the four-byte default when it crosses
        // to native code.
        [return: MarshalAs(UnmanagedType.U1)]
        get
        {
            return _hasChanges;
        }
        [param: MarshalAs(UnmanagedType.U1)]
        internal set
        {
            _hasChanges = value;
        }
    }

    public virtual bool InUndoState
    {
        [return: MarshalAs(UnmanagedType.U1)]
        get
        {
            return _inUndo;
        }
        [param: MarshalAs(UnmanagedType.U1)]
        internal set
        {
            _inUndo = value;
        }
    }

    public virtual String DumpDetailedReport()
    {
        // Returns what SetFullReport last stored, or null if it was never called, which then adds
        // nothing to ParasolidModelerReport's dump.
        return _fullReport;
    }
    #endregion

    internal void SetFullReport(String report)
    {
        _fullReport = report;
    }

    #region private members
    private String _description;
    private String _fullReport;
    private String _id;
    private int _nBodies;
    private int _nGeoms;
    private int _nTrans;
    private int _nAssemblies;
    private int _nUndoSteps;
    private int _nOther;
    private int _totalMem;
    private int _freeMem;
    private bool _inUndo;
    private bool _hasChanges;
    #endregion
}
