using System;
using System.Runtime.InteropServices;

using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.Types;

namespace Agilent.RapidControl.ControlInterfaces
{
    /// <summary>
    /// This RCSm interface defines the basic performance methods for device control.
    /// </summary>
    [ComVisible(true), Guid("F463AFF5-241F-4b90-9825-12840302CA71"), 
    InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IRCControlRun : IRCControlIFBase, IRCControlBasicRunStatesEvents
    {
        /// <summary>
        /// Initialization is to occur so that the driver can be ready for a run.  When the driver is ready, it should issue a Call
        /// back: SetDeviceReadyState(eDeviceReadyState). Flags indicates to an autosampler whether it should save the previous injection for a confirmation check during
        /// pretreat of the next injection, or skip it.
        /// </summary>
        /// <param name="flags">Describes other then normal initialization for the device control. Please see the individual flags.</param>
        void InitializeDeviceForRun(IRCInitializeDeviceFlags flags);

        /// <summary>
        /// Requests from the driver whether the device has completed its initialization for a run.
        /// </summary>
        /// <returns>True when the device is initialized for the run</returns>
        bool IsDeviceInitializedForRun();
        
        /// <summary>
        /// Directs the driver to download all hardware settings and receive the settings with hardware automation define function(s).
        /// </summary>
        /// <param name="method">The run hardware method</param>
        /// <param name="downloadInfo">Tagged (IRCDownloadInfo) information containing additional instrument settings support, like Pretreat requirements</param>
        void DownloadSettings(string method, IRCDownloadInfo downloadInfo);

        /// <summary>
        /// Requests the driver if any state has changed and to return the injector state of ready/not-ready and the reason why the device is not
        /// ready for run injection.
        /// </summary>
        /// <returns>
        /// This function is called from system to ask the driver about the ReadyForInjection state of the device. only the autosampler device module needs
        /// to implement this function. Other module will always make this API to return Ready since no drivers are really created to control the
        /// ReadyForInjection state of the device.  Currently, this function does nothing if being called.
        /// </returns>
        EDeviceReadyForInjection IsDeviceReadyForInjection();
        
        /// <summary>
        /// Informs the driver it can fully expect a run to occur. 
        /// </summary>
        void SystemIsReadyForRun();
        
        /// <summary>
        /// Marks the start of the sample analysis time.
        /// </summary>
        void RunHasBeenTriggered();
        
        /// <summary>
        /// Marks the start of the post-run processing.
        /// </summary>
        void AcquisitionIsComplete();

        /// <summary>
        /// Requests if the post-run has been completed, and the paths of any data files which are available
        /// for system access. 
        /// </summary>
        /// <returns>
        /// True if the run is complete.
        /// </returns>
        bool IsDeviceRunComplete();
    }
}
