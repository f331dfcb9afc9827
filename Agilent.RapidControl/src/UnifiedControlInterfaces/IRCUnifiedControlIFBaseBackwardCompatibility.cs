using System;
using System.Runtime.InteropServices;

using Agilent.RapidControl.Types;
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.ControlInterfaces;
using Agilent.RapidControl.ResourceInterfaces;

namespace Agilent.RapidControl.UnifiedControlInterfaces
{
  #region IRCUnifiedControlResourcesProvider
  //Download gradient table to the resource manager rather than an individual device.
  //This function can be only called from process run payload when setting gradient
  //table needs to be used across device, e.g. the Infinity 1290 gradient table for
  //different pumps. Applications use this API to inform the RC.SE to download a 
  //resource (pump mixer gradient table) to an individual device. Device should have
  //the same predefined name as it being defined in resource manager object.
  [ComVisible(true)]
  [InterfaceType(ComInterfaceType.InterfaceIsDual), Guid("87FFFD13-A52F-4b5b-88EA-337145E55353")]
  public interface IRCUnifiedControlResourcesProvider : IRCUnifiedControlIFBase, IRCUnifiedControlIFBaseEvents, IRCIFBase
  {
    //Get resource interface (mainly for pump mixer gradient table).
    void GetResourceInterface(int deviceNum, string identifier, out IRCResources resources);
  }
  #endregion

  #region IRCUnifiedControlRun
  //IRCUnifiedControlRun is the interface for Agilent RapidControl system to control devices in a run process.
  //It inherits interface IRCUnifiedControlIFBase.
  //Notes:
  // Never do any User Interactive operation in any of these methois as it may freeze the
  // whole Agilent RapidControl(TM) product.
  [ComVisible(true)]
  [InterfaceType(ComInterfaceType.InterfaceIsDual), Guid("E353315C-C8A3-4f2e-A3CF-EB3FEE8717C8")]
  public interface IRCUnifiedControlRun : IRCUnifiedControlIFBase, IRCUnifiedControlIFBaseEvents, IRCUnifiedControlBasicRunStatesEvents, IRCIFBase
  {
    #region state manipulation
    //Phase "Initialize device for run" is initiated when a new sequence is started, the sequence may contain
    //single or multiple injection payloads.
    void InitializeDeviceForRun(IRCInitializeDeviceFlags flags);

    //Call back function to check if a device performed "Initialize device for run" phase, or if device reports ready after Initialize.
    bool IsDeviceInitializedForRun();

    //Called during - "Download" phase to download settings to device.
    void DownloadSettings(int deviceNum, string xmlMethod, IRCDownloadInfo downloadInfo);

    //This function is called in the state "waiting for ready for ready for injection", in order 
    //to check if device are all ready for injection.
    EDeviceReadyForInjection IsDeviceReadyForInjection();

    //This function is called after phase "waiting for ready for ready for injection" to notify all device
    //to perform injection.
    void SystemIsReadyForRun();

    //Called during "Run" phase, used to notify the Agilent RapidControl(TM) product that a run was triggered.
    //The device clock should start and the run time grows as well.
    void RunHasBeenTriggered();

    //Called during "Run.Acquisition" phase as soon as the Agilent RapidControl(TM) product is aware of that the
    //device has finished its data acquisition.
    void AcquisitionIsComplete();

    //Called repeatedly during Run.DataProcessing phase, will return true to pass the run to next phase when the
    //device reported all acquired data have been sent to system data pool.
    bool IsDeviceRunComplete();
    #endregion
  }
  #endregion

  #region IRCUnifiedControlSampleContainerDevice
  /// <summary>
  /// Because this inherits IRCUnifiedControlSampleContainerDeviceEvents, every implementer must
  /// also expose SampleContainerDeviceChanged. The Upload methods return definitions as strings,
  /// and DownloadSampleContainers takes them back as a string array.
  /// </summary>
  [ComVisible(true)]
  [InterfaceType(ComInterfaceType.InterfaceIsDual), Guid("6E0B8255-9484-4366-A0C3-927BC0BC36A4")]
  public interface IRCUnifiedControlSampleContainerDevice : IRCUnifiedControlIFBase, IRCUnifiedControlIFBaseEvents, IRCUnifiedControlSampleContainerDeviceEvents, IRCIFBase
  {
    //Upload sample container device from a running device.
    string UploadSampleContainerDevice(int deviceNum);

    //Set the sample container description to the sample container device.
    void SetSampleContainer(int deviceNum, string containerLocationAddress, IRCSampleContainerDesciption container);

    //API used to upload Knauer sample container definitions.
    string UploadSampleContainer(int deviceNum, string containerId);

    //API used to download Knauer sample container definitions.
    void DownloadSampleContainers(int deviceNum, string[] definitions);
  }
  /// <summary>
  /// Derives only from IRCIFBase, so a sink for this event does not need the control base
  /// interfaces.
  /// </summary>
  [ComVisible(true)]
  [InterfaceType(ComInterfaceType.InterfaceIsDual), Guid("CD73CEEF-07A5-481E-A85C-404A7748FEDE")]
  public interface IRCUnifiedControlSampleContainerDeviceEvents : IRCIFBase
  {
    //Apperance of sample container devices changed. E.g. rack/loading plate loaded,
    //unloaded, position changed.
    event UnifiedSampleContainerDeviceChangedHandler SampleContainerDeviceChanged;
  }
  #endregion

  #region IRCUnifiedControlSpectraMonitorTrace
  //Spectra monitor speech bubble - this interface is used to get base peak spectra data
  //for specified device.
  [ComVisible(true)]
  [InterfaceType(ComInterfaceType.InterfaceIsDual), Guid("F3B1C467-B0EA-43b8-BD04-77DF66AF9DAB")]
  public interface IRCUnifiedControlSpectraMonitorTrace : IRCUnifiedControlIFBase, IRCUnifiedControlIFBaseEvents, IRCIFBase
  {
    //The general method to get any monitored spectra data.
    void GetSpectraMonitorTraceData(int deviceNum, int traceNumber, out IRCMonitorTraceDataInfo signalInfo,
      [MarshalAs(UnmanagedType.SafeArray)] out IRCMonitoringSpectra[] data);
  }
  #endregion

  #region IRCUnifiedControlUVSpectrumTraces 
  /// <summary>
  /// Extends IRCUnifiedControlAuxTraces, so an implementer must also supply every aux trace member
  /// alongside the UV spectrum methods.
  /// </summary>
  [ComVisible(true)]
  [InterfaceType(ComInterfaceType.InterfaceIsDual), Guid("C8D14675-FF4D-4041-BE6D-29E4C71B0428")]
  public interface IRCUnifiedControlUVSpectrumTraces : IRCUnifiedControlAuxTraces, IRCUnifiedControlIFBase, IRCUnifiedControlIFBaseEvents, IRCIFBase
  {
    /// <summary>
    /// The spectra are marshalled as a SAFEARRAY so COM automation clients can receive them. The
    /// array and the trace info are both out parameters filled by the implementer.
    /// </summary>
    void GetUVSpectrumRunTraceData(int deviceNum, int traceNumber,
      [MarshalAs(UnmanagedType.SafeArray)] out IRCUVSpectra[] UVSpectraArray, out IRCUVSpectrumTraceDataInfo traceDataInfo);
    /// <summary>
    /// Reports the start offset time of the UV spectrum trace for the given device and trace
    /// number, separately from the spectra themselves.
    /// </summary>
    void GetUVSpectrumRunTraceDataStartOffset(int deviceNum, int traceNumber, out double offSetTime);
  }
  #endregion

  #region IRCUnifiedDirectDeviceCommunication Definition
    /// <summary>
    /// Unlike the other interfaces here, this one inherits no base interface, so an object exposing
    /// only this contract offers none of the IRCIFBase or IRCUnifiedControlIFBase members through
    /// it.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual), Guid("3ECE1D4D-7721-4647-A87A-A517136B32AF")]
    public interface IRCUnifiedDirectDeviceCommunication
    {
      /// <summary>
      /// Raised by the device to pass event data back for a given device number, separate from the
      /// strings returned by Execute.
      /// </summary>
      event UnifiedDirectDeviceCommunicationEventHandler Callback;
      /// <summary>
      /// Sends a device-specific settings string to one device and returns its reply as a string.
      /// Both directions are plain strings, so the format is agreed between caller and driver, not
      /// by this interface.
      /// </summary>
      string Execute(int deviceNum, string settings);
    }
    /// <summary>
    /// COM-visible with its own fixed Guid so unmanaged clients can sink the Callback event.
    /// Changing the Guid or the signature breaks clients already built against it.
    /// </summary>
    [ComVisible(true), Guid("61CC4458-E460-4012-B59F-9EEE8008DA87")]
    public delegate void UnifiedDirectDeviceCommunicationEventHandler(int deviceNum, string eventData);
  #endregion

  #region UnifiedMassSpecDataEventHandler  Definition
    /// <summary>
    /// Carries no ComVisible attribute of its own, so its COM exposure follows the assembly-level
    /// setting. Unlike the direct communication delegate, it also passes a sender object.
    /// </summary>
    public delegate void UnifiedMassSpecDataEventHandler(object sender, int deviceNum, MassSpecDataEventArgs eventArgs);
  #endregion
  #region UnifiedStateInfoChangedEventHandler  Definition
    /// <summary>
    /// Hidden from COM, so only managed code can subscribe to handlers of this type.
    /// </summary>
    [ComVisible(false)]
    public delegate void UnifiedStateInfoChangedEventHandler(int nDeviceNum, IRCBasicStateInfos newStateInfos);
  #endregion

}
