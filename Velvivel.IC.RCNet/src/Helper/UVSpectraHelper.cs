using System.Linq;
using Agilent.RapidControl.DataInterfaces;
using Velvivel.IC.RCNet.SignalDataProvider;

namespace Velvivel.IC.RCNet.Helper
{
    /// <summary>
    /// One UV/VIS spectrum of a run handed to the host: its time (ms since the start of the run,
    /// the feed's timestamp) and its values from FromWavelength to ToWavelength.
    /// </summary>
    public class UVSpectraHelper : IRCUVSpectra
    {
        public UVSpectraHelper(SpectrumArray spectrum) : this(spectrum, true)
        {
        }

        /// <summary>
        /// useCalculatedValues takes the absorbance values of the spectrum, otherwise its raw
        /// intensities.
        /// </summary>
        protected UVSpectraHelper(SpectrumArray spectrum, bool useCalculatedValues)
        {
            MillisecondsSinceStartOfRun = spectrum.Timestamp;
            FromWavelength = spectrum.FirstWavelength;
            ToWavelength = spectrum.LastWavelength;
            Values = useCalculatedValues
                ? spectrum.Values?.ToArray() ?? new double[0]
                : spectrum.RawValues?.Select(value => (double)value).ToArray() ?? new double[0];
        }

        public double MillisecondsSinceStartOfRun { get; }

        public int FromWavelength { get; }

        public int ToWavelength { get; }

        public double[] Values { get; }

        public override string ToString()
        {
            return $"{MillisecondsSinceStartOfRun} ms, {FromWavelength}-{ToWavelength} nm, {Values.Length} values";
        }
    }

    /// <summary>
    /// One spectrum of the spectra monitor trace; the time is counted from the start of
    /// monitoring.
    /// </summary>
    public class MonitoringUVSpectraHelper : UVSpectraHelper, IRCMonitoringSpectra
    {
        public MonitoringUVSpectraHelper(SpectrumArray spectrum, bool useCalculatedValues)
            : base(spectrum, useCalculatedValues)
        {
        }
    }

    /// <summary>
    /// Tells the host whether more run spectra will follow.
    /// </summary>
    public class UVSpectrumTraceDataInfoHelper : IRCUVSpectrumTraceDataInfo
    {
        public bool EndOfData { get; set; }
    }

    /// <summary>
    /// Describes a batch of monitor spectra: the monitor trace data plus the X (wavelength) and
    /// Z axes of the spectra plot.
    /// </summary>
    public class SpectrumMonitorTraceDataInfoHelper : MonitorTraceDataInfoHelper, IRC3DSpectraMonitorTraceDataInfo
    {
        public SpectrumMonitorTraceDataInfoHelper()
        {
            // must be initialized to 1
            XAxisMult = 1;
        }

        public string XAxisTitle { get; set; }

        public double XAxisMult { get; set; }

        public string ZAxisTitle { get; set; }

        public Agilent.RapidControl.Types.E3DMonitorTraceDataType DataType { get; set; }

        public IRCValueAnnotationBase[] Annotations { get; set; }
    }

    /// <summary>
    /// Configuration of a UV spectrum trace: the trace, its spectrum (slice) axis and its time
    /// (X) axis.
    /// </summary>
    public class UVSpectrumTraceInfoHelper : TraceInfoBaseEx, IRCUVSpectrumTraceInfo
    {
        public UVSpectrumTraceInfoHelper()
            : base(TraceBase.TraceDataType.UVSpectrumTrace)
        {
            SliceAxisMult = 1;
            XAxisMult = 1;
        }

        public int Type { get; set; }

        public string SliceAxisTitle { get; set; }

        public double SliceAxisMult { get; set; }

        public string XAxisTitle { get; set; }

        public double XAxisMult { get; set; }
    }

    /// <summary>
    /// Configuration of the spectra monitor trace: the trace plus its X (wavelength) and Z axes.
    /// </summary>
    public class SpectrumMonitorTraceInfoHelper : TraceInfoBaseEx, IRCMonitorTraceInfo
    {
        public SpectrumMonitorTraceInfoHelper()
            : base(TraceBase.TraceDataType.UVSpectrumTrace)
        {
            XAxisMult = 1;
        }

        public string XAxisTitle { get; set; }

        public double XAxisMult { get; set; }

        public string ZAxisTitle { get; set; }
    }

    /// <summary>
    /// Run information of a UV spectrum trace: what is acquired (wavelength range and step),
    /// how long, and how the data are associated with the injection.
    /// </summary>
    public class UVSpectrumTraceRunInfoHelper : TraceRunInfoHelperEx, IRCUVSpectrumTraceRunInfo
    {
        public UVSpectrumTraceRunInfoHelper()
            : base(TraceBase.TraceDataType.UVSpectrumTrace)
        {
        }

        public bool Acquire { get; set; }

        public double RunDelayTime { get; set; }

        public int FromWavelength { get; set; }

        public int ToWavelength { get; set; }

        public float Step { get; set; }

        public bool EnabledBackgroundSpectrum { get; set; }

        public IRCTraceRunInfoPostRunACQ PostRunACQ { get; set; }

        public IRCChromTraceRunInfoSignalAssociation SignalAssociation { get; set; }
    }
}
