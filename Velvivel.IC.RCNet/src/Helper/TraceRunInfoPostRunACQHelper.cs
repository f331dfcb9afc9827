/*
 * Plain property holder for IRCTraceRunInfoPostRunACQ, with two settable flags and no logic.
 */
using Agilent.RapidControl.DataInterfaces;

namespace Velvivel.IC.RCNet.Helper
{
    public class TraceRunInfoPostRunACQHelper : IRCTraceRunInfoPostRunACQ
    {
        public bool EnablePostRunACQ { get; set; }
        public bool ClearData { get; set; }
    }
}
