/*
 * Defines two exception types for Parasolid calls: one for non-fatal errors, taking a default or
 * custom message, and one for user interrupts.
 */
using System;

using OblaLio;

class ParasolidSysErrorException : Exception
{
    public ParasolidSysErrorException() : base("Parasolid API - non fatal exception, that usually gets handled at outer level") { }
    public ParasolidSysErrorException(string msg) : base(msg) { }
}
class ParasolidInterruptException : Exception
{
    public ParasolidInterruptException() : base("Parasolid API - user interrupt exception") { }
}
