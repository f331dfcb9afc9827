// Stand-in for the host's RapidControl API (Agilent.RapidControl.ProcessInterfaces): the method and pretreatment
// processing interfaces a driver's ProcessIF offers the host (settings, validation, audit trail, run info).
using Agilent.RapidControl.AnalyticalResults;
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.Types;

namespace Agilent.RapidControl.ProcessInterfaces
{
    /// <summary>Result of a method consistency check; the drivers name "consistent" in three ways.</summary>
    public enum EConsistentMethod
    {
        cmConsistent = 0,
        Consistent = cmConsistent,
        ecmNO_ERROR = cmConsistent
    }

    /// <summary>Result of a pretreatment consistency check; the drivers name "consistent" in three ways.</summary>
    public enum EConsistentPretreat
    {
        cpConsistent = 0,
        Consistent = cpConsistent,
        ecpNO_ERROR = cpConsistent
    }

    public interface IRCProcessIFBaseEvents : IRCIFBase
    {
        event DriverRequestEventHandler DriverRequest;

        event LogEntryEventHandler LogEntry;
    }

    public interface IRCProcessIFBase : IRCProcessIFBaseEvents
    {
        void SetConfigSettings(string xmlConfigSettings);

        double GetDeviceMaximumRunTime();

        bool IsOKToExit(string status, out string whyNot);
    }

    public interface IRCProcessDeviceGroupRuntime
    {
        void GetDeviceRuntime(out double deviceRuntime, out string manufacturerDeviceGroupID);

        void SetDeviceRuntime(double deviceRuntime);
    }

    // Every driver's ProcessIF offers the base through its method interface (Flamingo's and EluentPM's name no other).
    public interface IRCProcessIFMethod : IRCProcessIFBase
    {
        void GetDefaultMethodSettings(out string xmlMethodSettings);

        void GetMethodSettings(out string xmlMethodSettings);

        void SetMethodSettings(string xmlMethodSettings);

        bool ValidateEntireMethod();

        EConsistentMethod IsConsistentMethod(string methodSettings, out string inconsistencies);
    }

    public interface IRCProcessIFMethodResolution
    {
        void AutomaticallyResolveMethod(string oldMethod, out string resolvedMethod);
    }

    public interface IRCProcessIFMethodSettingsAuditTrailXML
    {
        string GetMethodSettingsAuditTrailXML(string xmlOldSettings, string xmlNewSettings);
    }

    public interface IRCProcessIFFormatMethodSettingsXML
    {
        string FormatMethodSettingsXML();
    }

    public interface IRCProcessIFPretreat
    {
        void GetDefaultPretreatSettings(out string pretreatSettings);

        void GetPretreatSettings(out string pretreatSettings);

        void SetPretreatSettings(string xmlPretreatSettings);

        EConsistentPretreat IsConsistentPretreat(string xmlPretreatSettings, out string inconsistencies);
    }

    public interface IRCProcessIFPretreatResolution
    {
        void AutomaticallyResolvePretreat(string xmlOldPretreat, out string xmlResolvedPretreat);
    }

    public interface IRCProcessIFPretreatSettingsAuditTrailXML
    {
        string GetPretreatSettingsAuditTrailXML(string xmlOldPretreatSettings, string xmlNewPretreatSettings);
    }

    public interface IRCProcessIFFormatPretreatSettingsXML
    {
        string FormatPretreatSettingsXML();
    }

    public interface IRCProcessIFChromTrace
    {
        void GetChromTraceRunInfo(int traceNumber, out IRCChromTraceRunInfo chromTraceRunInfo);
    }

    public interface IRCProcessIFAuxTrace
    {
        void GetAuxTraceRunInfo(int traceNumber, out IRCAuxTraceRunInfo auxTraceRunInfo);
    }

    public interface IRCProcessIFUVSpectrumTrace
    {
        void GetUVSpectrumTraceRunInfo(int traceNumber, out IRCUVSpectrumTraceRunInfo traceRunInfo);
    }

    public interface IRCProcessIFAnalyticalResults
    {
        void GetAnalyticalResultsRunInfo(int resultNumber, out IRCAnalyticalResultRunInfo resultRunInfo);
    }

    public interface IRCProcessIFOverlap
    {
        bool CurrentSettingsSupportOverlap();
    }

    public interface IRCProcessIFAutosampler
    {
        void GetDefaultVial(string injectorID, out string vial);

        void GetDefaultVolume(string injectorID, out double volume, out string volumeUnits);

        bool ValidateVial(string injectorID, string vial, out string error);

        bool ValidateInjectionVolume(string injectorID, double vialVolume, string vial, out string error);

        bool IncrementVial(string injectorID, string currentVial, int incrementBy, out string nextVial);

        void GetValidVialDescription(string injectorID, out string shortLabel, out string completeMessage);

        void GetValidVolumeDescription(string injectorID, out string shortLabel, out string completeMessage);
    }
}
