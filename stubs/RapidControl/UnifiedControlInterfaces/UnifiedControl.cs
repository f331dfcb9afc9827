// Stand-in for the host's RapidControl API (Agilent.RapidControl.UnifiedControlInterfaces): the unified control
// interfaces through which the host drives all devices of a driver at once, each call naming its device number.
using Agilent.RapidControl.AnalyticalResults;
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.KeyValueInterfaces;
using Agilent.RapidControl.SequenceInterfaces;
using Agilent.RapidControl.Types;

namespace Agilent.RapidControl.UnifiedControlInterfaces
{
    public interface IRCUnifiedControlIFBaseEvents : IRCIFBase
    {
        event UnifiedLogErrorEventHandler LogError;

        event UnifiedDeviceNotificationEventHandler DeviceNotification;

        event UnifiedDriverRequestEventHandler DriverRequest;
    }

    public interface IRCUnifiedControlIFBase : IRCUnifiedControlIFBaseEvents
    {
        void SetConnectionInfo(int deviceNum, IRCConnectionInfo connectionInfo);

        void SetConfigSettings(int deviceNum, string xmlConfigSettings);

        void InitializeDevice();

        void DownloadConfigSettings(int deviceNum, string xmlConfigSettings);

        void TerminateDevice();

        void StartRun();

        void AbortRun();

        void SetInstrumentInfo(string tempPath, string instID);
    }

    public interface IRCUnifiedControlBasicRunStatesEvents : IRCIFBase
    {
        event UnifiedReadyStateEventHandler SetDeviceReadyState;

        event UnifiedErrorStateEventHandler SetDeviceErrorState;

        event UnifiedConnectionStateEventHandler SetDeviceConnectionState;

        event UnifiedRunStateEventHandler SetDeviceRunState;
    }

    public interface IRCUnifiedControlBasicStateInfoEvents : IRCIFBase
    {
        event UnifiedStateInfoChangedEventHandler StateInfoChanged;
    }

    public interface IRCUnifiedControlBasicStates
    {
        IRCBasicStates GetBasicStates(int nDeviceNum);

        IRCBasicStateInfos GetBasicStateInfos(int nDeviceNum);
    }

    public interface IRCUnifiedControlDeviceActivityState
    {
        void SetDeviceActivityState(int deviceNum, ERCDeviceActivityState eState);
    }

    public interface IRCUnifiedControlDeviceGroupRuntime
    {
        void SetDeviceRuntime(int nDeviceNum, double deviceRuntime);
    }

    public interface IRCUnifiedControlDeviceControl
    {
        void DoDirectControl(int deviceNum, string xmlDirectInfo);

        void DoRequestResponse(int deviceNum, string xmlRequest, out string xmlResponse);
    }

    public interface IRCUnifiedControlDeviceStatus
    {
        void GetDeviceStatus(int deviceNum, out string xmlStatus);
    }

    public interface IRCUnifiedControlExtendRun
    {
        void ExtendRun(int deviceNum, double extendTime);
    }

    public interface IRCUnifiedControlGetConfig
    {
        void GetConfigSettings(int deviceNum, out string xmlConfig);
    }

    public interface IRCUnifiedControlMethodUpload
    {
        void UploadSettings(int deviceNum, out string xmlMethod);
    }

    public interface IRCUnifiedControlPretreatUpload
    {
        void UploadPretreatSettings(int deviceNum, out string xmlPretreat);
    }

    public interface IRCUnifiedControlAutosampler
    {
        void PerformInjection(IRCInjectionInfo injectInfo);

        void PerformPretreatInjection(IRCInjectionInfo injectInfo);

        void DownloadPretreatSettings(int deviceNum, string xmlPretreat);
    }

    public interface IRCUnifiedControlPreSequencePhase
    {
        void InitializeDeviceForPreSequencePhase();

        bool IsDeviceInitializedForPreSequencePhase();

        void PerformPreSequencePhase();

        bool IsPreSequencePhaseComplete();
    }

    public interface IRCUnifiedControlPostSequencePhase
    {
        void InitializeDeviceForPostSequencePhase();

        bool IsDeviceInitializedForPostSequencePhase();

        void PerformPostSequencePhase();

        bool IsPostSequencePhaseComplete();
    }

    public interface IRCUnifiedControlMonitorTrace
    {
        void GetMonitorTraceData(int deviceNum, int traceNumber, out IRCMonitorTraceDataInfo signalInfo, out double[] time, out double[] data);
    }

    public interface IRCUnifiedControlChromTraces
    {
        void GetChromTraceData(int deviceNum, int traceNumber, out double[] time, out double[] chromData, out IRCChromTraceDataInfo traceDataInfo);

        void GetChromTraceDataStartOffset(int deviceNum, int traceNumber, out double offsetTime);
    }

    public interface IRCUnifiedControlAuxTraces
    {
        void SetCollectAuxTraceInfo(int deviceNum, int traceNum, double auxRunTime);

        void GetAuxTraceData(int deviceNum, int traceNumber, out double[] time, out double[] data, out IRCAuxTraceDataInfo traceDataInfo);
    }

    public interface IRCUnifiedControlFullSequence
    {
        void StartFullSequenceMode(int deviceNum);

        void EndFullSequenceMode(int deviceNum, ESequenceModeEndReason reason);

        void AddMethodSettings(int deviceNum, int idMethod, string xmlSettings, string methodName);

        void AddPretreatSettings(int deviceNum, int idPretreat, string xmlSettings, string pretreatName);

        void DownloadSequence(int deviceNum, IRCSequence sequence);

        eBeginSequenceUpdateResult BeginSequenceUpdate(int deviceNum, int nStartLineNumber);

        void EndSequenceUpdate(int deviceNum);

        int RequestLockedLineNumber(int deviceNum);
    }

    public interface IRCUnifiedControlFullSequenceDownloadEvents
    {
        event UnifiedControlSequenceLockEventHandler sequenceLock;
    }

    public interface IRCUnifiedControlIFSampleExtension
    {
        void SetSampleExtensionValues(int deviceNum, IRCKeyValue[] sampleExtensionValues);
    }

    public interface IRCUnifiedControlAnalyticalResults
    {
        void GetAnalyticalResultData(int deviceNum, int resultNumber, out IRCAnalyticalResultData[] resultData, out IRCAnalyticalResultDataInfo resultDataInfo);
    }
}
