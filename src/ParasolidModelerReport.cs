/*
 * Collects per-container reports and memory figures for the Parasolid modeler, and builds one text
 * dump by wrapping the containers' own dumps in a header and footer.
 */
using System;
using System.Collections.Generic;

using OblaLio.Modeler;

internal class ParasolidModelerReport : IModelerReport
{
    #region IModelerReport Members
    public virtual ICollection<IModelerContainerReport> ContainerReports
    {
        // Returns the live list, so items added through this collection show up in later dumps.
        get { return _reports; }
    }

    public virtual string ModelerName
    {
        get { return "Parasolid"; }
    }

    public virtual String DumpDetailedReport()
    {
        // An unset header or footer stays null, which string concatenation treats as empty; e.g. a
        // null header with containers dumping "A" and "B" gives "AB".
        String report = _baseReportHeader;
        foreach (IModelerContainerReport mcr in _reports)
            report += mcr.DumpDetailedReport();
        report += _baseReportFooter;
        return report;
    }

    public virtual int CurrentAvailableMemory
    {
        get { return _totalMem; }
        internal set { _totalMem = value; }
    }

    public virtual int CurrentFreeMemory
    {
        get { return _freeMem; }
        internal set { _freeMem = value; }
    }
    #endregion

    internal ParasolidModelerReport()
    {
        _reports = new List<IModelerContainerReport>();
    }

    internal void SetBaseReportHeader(String report)
    {
        _baseReportHeader = report;
    }
    internal void SetBaseReportFooter(String report)
    {
        _baseReportFooter = report;
    }

    private List<IModelerContainerReport> _reports;
    private String _baseReportHeader;
    private String _baseReportFooter;
    private int _totalMem;
    private int _freeMem;
}
