using System.Runtime.InteropServices;

namespace Agilent.RapidControl.ControlInterfaces
{
    /// <summary>
    /// Define an event containing acquired mass spec data that can be used to display in an overview plot.
    /// </summary>
    [ComVisible(false)]
    public interface IRCControlIFMassSpecData : IRCControlIFBase
    {
        #region EventDefinitions

        /// <summary>
        /// Drivers can send the this event after a spectra scan is received. If any chromatographic data comes from the instrument during the run,
        /// the driver can also send the this event.  
        /// </summary>
        event MassSpecDataEventHandler MassSpecData;

        #endregion
    }
    /// <summary>
    /// Raised both for spectra scans and for chromatographic data during a run, so handlers must
    /// not assume one kind of payload.
    /// </summary>
    public delegate void MassSpecDataEventHandler(object sender, MassSpecDataEventArgs eventArgs);
}
