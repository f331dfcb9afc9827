using Agilent.RapidControl.DataInterfaces;

using System.Runtime.InteropServices;


namespace Agilent.RapidControl.ControlInterfaces
{
    /// <summary>
    /// This base class defines the functions for the system to use to initialize devices. There are a few optionally supported
    /// methods for user interface device control functions.
    /// </summary>
    [ComVisible(true), Guid("0331C42A-247F-4348-957A-873FCDCC4372"), 
    InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IRCControlIFBase : IRCControlIFBaseEvents
    {
        /// <summary>
        /// Provides the driver the connection information of its device.
        /// </summary>
        /// <param name="connectionInfo">The device connection information</param>
        void SetConnectionInfo(IRCConnectionInfo connectionInfo);

        /// <summary>
        /// Sends the configuration settings from the system to the driver.
        /// </summary>
        /// <param name="xmlConfigSettings">The configuration settings information</param>
        void SetConfigSettings(string xmlConfigSettings);

        /// <summary>
        /// Requests the driver perform its initialize operation.
        /// </summary>
        void InitializeDevice();
        
        /// <summary>
        /// Sends the hardware settings from the system to the driver.
        /// </summary>
        /// <param name="xmlConfigSettings">The Hardware Method information</param>
        void DownloadConfigSettings(string xmlConfigSettings);
                
        /// <summary>
        /// Requests the driver complete any termination activity, and prepares for final release. This will be called when the
        /// system is shutting down.
        /// </summary>
        void TerminateDevice();

        /// <summary>
        /// Signals the driver to perform a device run.
        /// </summary>
        void StartRun();
        
        /// <summary>
        /// Instructs the driver to abort the device run. The driver should cease on-going device activity and return to run ready.
        /// </summary>
        void AbortRun();

        // ****************************************************************************
        // ++++ CONTROL / UI Functions ++++
        // ****************************************************************************
        /// <summary>
        /// Provides the nest folder below the system's temporary folder, and specifies 
        /// the specific driver's instance identification.
        /// </summary>
        /// <param name="tempPath">A system defined driver specific working folder
        /// under the system run-time temporary folder.</param>
        /// <param name="instID">A unique driver instance identifier</param>
        void SetInstrumentInfo(string tempPath, string instID );
    }
}
