// Stand-in for the host's RapidControl API (Agilent.RapidControl.DataInterfaces): how a driver describes the traces,
// spectra and results it delivers, and the data blocks it hands over.
namespace Agilent.RapidControl.DataInterfaces
{
    public interface IRCTraceInfoBase
    {
        string TraceName { get; }
        string DetectorName { get; }
        string YAxisTitle { get; }
        double YAxisMult { get; }
    }

    public interface IRCTraceInfoEx
    {
        int SignalIndex { get; }
        string SignalID { get; }
        string DeviceShortName { get; }
        string DetectorPositionID { get; }
    }

    public interface IRCTraceRunInfoBase
    {
        double RunTime { get; }
        double SampleFreq { get; }
    }

    public interface IRCChemStationTraceInfo
    {
    }

    public interface IRCChromTraceInfo : IRCTraceInfoBase
    {
        bool WantMultiChannnel { get; }
        bool IsIntegrable { get; }
        bool IsEquidistant { get; }
        IRCChemStationTraceInfo ChemStationTraceInfo { get; }
    }

    public interface IRCMonitorTraceInfo : IRCTraceInfoBase
    {
    }

    public interface IRCUVSpectrumTraceInfo
    {
    }

    public interface IRCExpectedTraceInfo
    {
        string TraceName { get; set; }
    }

    public interface IRCAnalyticalResultInfo
    {
    }

    public interface IRCTraceRunInfoPostRunACQ
    {
        bool EnablePostRunACQ { get; }
        bool ClearData { get; }
    }

    public interface IRCTraceRunInfoScaling
    {
        int TraceScaleType { get; }
        double TraceMinScaleRange { get; }
        double TraceMaxScaleRange { get; }
    }

    public interface IRCChromTraceRunInfoSignalAssociation
    {
        int SignalAssociation { get; }
    }

    public interface IRCChromTraceRunInfo : IRCTraceRunInfoBase
    {
        bool Acquire { get; }
        bool IsIntegrable { get; }
        bool IsEquidistant { get; }
        double RunDelayTime { get; }
        IRCTraceRunInfoPostRunACQ PostRunACQ { get; }
        IRCChromTraceRunInfoSignalAssociation SignalAssociation { get; }
    }

    public interface IRCAuxTraceRunInfo : IRCTraceRunInfoBase
    {
        bool AdjustRunTime { get; }
        IRCTraceRunInfoScaling Scaling { get; }
        IRCTraceRunInfoPostRunACQ PostRunACQ { get; }
    }

    public interface IRCUVSpectrumTraceRunInfo
    {
    }

    public interface IRCChromTraceDataInfo
    {
        bool EndOfData { get; set; }
    }

    public interface IRCUVSpectrumTraceDataInfo
    {
        bool EndOfData { get; set; }
    }

    public interface IRCMonitorTraceDataInfo
    {
        string TraceName { get; set; }
        string YAxisTitle { get; set; }
        double YAxisMult { get; set; }
        bool ContainsStart { get; set; }
        int StartIndex { get; set; }
        bool ResetData { get; set; }
    }

    public interface IRCUVSpectra
    {
        double MillisecondsSinceStartOfRun { get; }
    }

    public interface IRCMonitoringSpectra
    {
    }

    public interface IRCValueAnnotationBase
    {
    }
}
