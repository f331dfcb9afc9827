// Stand-in for the host's RapidControl API (Agilent.RapidControl.DataInterfaces): the connection, run, injection and
// sequence information the host hands to the drivers, and the requests and states the drivers hand back.
namespace Agilent.RapidControl.DataInterfaces
{
    public interface IRCConnectionInfo
    {
        string Address { get; }
        string SubAddress { get; }
        string Details { get; }
        string Type { get; }
        bool SharedPort { get; }
    }

    public interface IRCInitializeDeviceFlags
    {
        bool BaselineCheck { get; }
        bool Preview { get; }
        bool Shutdown { get; }
    }

    public interface IRCDownloadInfo
    {
        bool DownloadOnly { get; }
        string InjectionLocation { get; }
    }

    public interface IRCInjectionInfo
    {
        IRCInjectorType[] Injectors { get; }
    }

    public interface IRCInjectorType
    {
        string InjectorTypeID { get; }
        IRCInjectionType Injection { get; }
        IRCInjectionType NextInjection { get; }
    }

    public interface IRCInjectionType
    {
        string InjectionVial { get; }
        double InjectionVolume { get; }
        bool VolumeSpecified { get; }
        string SampleID { get; }
        string OnSampleIDMismatch { get; }
    }

    public interface IRCDriverRequest
    {
        string Identifier { get; }
        EDriverRequestReturnValue ReturnValue { get; }
    }

    public interface IRCDriverRequestBoolean : IRCDriverRequest
    {
        bool RequestValue { get; }
    }

    public interface IRCBasicStates
    {
        Types.EDeviceConnectionStates ConnectionState { get; }
        Types.EDeviceErrorStates ErrorState { get; }
        Types.EDeviceReadyStates ReadyState { get; }
        Types.EDeviceRunStates RunState { get; }
    }

    public interface IRCBasicStateInfos
    {
        string[] ErrorInfo { get; }
        string[] NotReadyInfo { get; }
        string[] OfflineInfo { get; }
    }

    public interface IRCConfigOptions
    {
        string UniqueStorageName { get; }
        string TabLabel { get; }
        string ASTrayLabel { get; }
        bool WantFractionCollection { get; }
        bool WantPrePostSequencePhases { get; }
        bool WantDownloadTabSupport { get; }
        bool WantUploadMethodSupport { get; }
        bool HideExpectedTraceGraph { get; }
        bool EnableSystemSuitability { get; }
        bool EnableSEC { get; }
        bool EnablePDA { get; }
        bool EnableSystemCheck { get; }
        bool EnableBaselineCheck { get; }
        bool SampleIdentification { get; }
        string SerialNumber { get; }
        string FirmwareRevision { get; }
        string ModuleID { get; }
    }

    public interface IRCConfigPretreatmentOption
    {
        bool EnablePretreatment { get; }
    }

    public interface IRCConfigMethodVolumeOption
    {
        bool MethodVolumeOption { get; }
    }

    public interface IRCConfigTrayUIOption
    {
        bool EnableTrayUI { get; }
    }

    public interface IRCInjectorInfo
    {
        IRCInjectLocationType[] InjectLocation { get; }
    }

    public interface IRCInjectLocationType
    {
        string Name { get; }
        string LocationID { get; }
        string AllInjectorsName { get; }
        bool MultiInjectSupport { get; }
        IRCInjectorDescription[] InjectorDescriptions { get; }
    }

    public interface IRCInjectorDescription
    {
        string ID { get; }
        string Name { get; }
    }
}
