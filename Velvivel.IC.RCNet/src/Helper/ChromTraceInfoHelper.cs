/*
 * Describes a chromatogram trace to the RapidControl interfaces. The constructor fixes the type to
 * ChromTrace, and the multichannel, integrable and equidistant flags are plain settable values.
 * ChemStationTraceInfo exists only for the interface and throws on any access.
 */
using Agilent.RapidControl.DataInterfaces;
using Velvivel.IC.Method;


namespace Velvivel.IC.RCNet.Helper
{
    public class ChromTraceInfoHelper : TraceInfoBaseEx, IRCChromTraceInfo
    {
        public ChromTraceInfoHelper()
            : base(TraceBase.TraceDataType.ChromTrace)
        {
        }

        public bool WantMultiChannnel { get; set; }

        public bool IsIntegrable { get; set;}

        public bool IsEquidistant {get;set; }

        /// <summary>
        /// Obsolete property, only implemented for the interface.
        /// </summary>
        [System.Obsolete("obsolete property used", true)]
        public IRCChemStationTraceInfo ChemStationTraceInfo
        {
            get
            {
                throw new System.NotImplementedException("obsolete property used");
            }
            set
            {
                throw new System.NotImplementedException("obsolete property used");
            }
        }
    }
}
