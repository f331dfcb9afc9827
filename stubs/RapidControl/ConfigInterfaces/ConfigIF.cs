// Stand-in for the host's RapidControl API (Agilent.RapidControl.ConfigInterfaces): the configuration interfaces a
// driver's ConfigIF offers the host (configuration settings, module description, traces, injectors, audit trail).
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.Types;

namespace Agilent.RapidControl.ConfigInterfaces
{
    public interface IRCConfigIFBaseEvents : IRCIFBase
    {
        event DriverRequestEventHandler DriverRequest;

        event LogEntryEventHandler LogEntry;
    }

    public interface IRCConfigIFBase : IRCConfigIFBaseEvents
    {
        void GetConfigOptions(out IRCConfigOptions configOptions);

        void GetDefaultConfigSettings(out string xmlConfigSettings);

        void GetConnectionInfo(out IRCConnectionInfo connectionInfo);

        void GetKeySlots(out int[] slots);

        void SetConfigSettings(string xmlConfigSettings);
    }

    public interface IRCConfigIFModuleDescription
    {
        IRCConfigModuleDescription ModuleDescription { get; }

        IRCConfigModuleDescription[] SubModuleDescriptions { get; }
    }

    public interface IRCConfigIFAutoCFGBase
    {
        void GetConfigSettings(out string xmlConfigSettings);

        void SetAutoConfigSettings(string xmlAutoConfigSettings);
    }

    public interface IRCConfigIFConfigAuditTrailXML
    {
        string GetConfigAuditTrailXML(string xmlOldSettings, string xmlNewSettings);
    }

    public interface IRCConfigIFFormatConfigSettingsXML
    {
        string FormatConfigSettingsXML();
    }

    public interface IRCConfigIFChromTrace : IRCConfigIFBase
    {
        int GetTotalNumberOfChromTraces();

        void GetChromTraceInfo(int traceNumber, out IRCChromTraceInfo traceInfo);
    }

    public interface IRCConfigIFAuxTrace
    {
        int GetTotalNumberOfAuxTraces();

        void GetAuxTraceInfo(int traceNumber, out IRCAuxTraceInfo traceInfo);
    }

    public interface IRCConfigIFMonitorTrace
    {
        int GetTotalNumberOfMonitorTraces();

        void GetMonitorTraceInfo(int traceNumber, out IRCMonitorTraceInfo traceConfig);
    }

    public interface IRCConfigIFSpectraMonitorTrace
    {
        int GetTotalNumberOfSpectraMonitorTraces();

        void GetSpectraMonitorTraceInfo(int traceNumber, out IRCTraceInfoBase traceConfig);
    }

    public interface IRCConfigIFUVSpectrumTrace
    {
        int GetTotalNumberOfUVSpectrumTraces();

        void GetUVSpectrumTraceInfo(int traceNumber, out IRCUVSpectrumTraceInfo traceConfig);
    }

    public interface IRCConfigIFExpectedTrace
    {
        int GetTotalNumberOfExpectedTraces();

        void GetExpectedTraceInfo(int traceNumber, out IRCExpectedTraceInfo traceInfo);
    }

    public interface IRCConfigIFAnalyticalResult
    {
        int GetTotalNumberOfAnalyticalResults();

        void GetAnalyticalResultInfo(int resultNumber, out IRCAnalyticalResultInfo resultConfig);
    }

    public interface IRCConfigIFInjector
    {
        void GetInjectorInfo(out IRCInjectorInfo injectorInfo);
    }

    public interface IRCConfigIFSequenceProcessModes
    {
        void GetSequenceProcessingMode(out ESequenceProcessModes eSupportedModes, out ESequenceProcessModes eDefaultMode, out bool bSupportNormalMode);
    }
}
