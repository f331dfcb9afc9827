using System;
using System.Runtime.InteropServices;
using Agilent.RapidControl.Types;

namespace Agilent.RapidControl.ControlInterfaces
{
    /// <summary>
    /// Defines the events interface for a driver to request the sample container device be changed.
    /// </summary>
    [ComVisible(true), Guid("BC109723-3F08-4DD1-9400-655E038072CA"), 
    InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IRCControlSampleContainerDeviceEvents : IRCIFBase
    {
        /// <summary>
        /// Driver may need to request the change of the sample container
        /// device connected to the autosampler device or driver
        /// may need to inform the system that it changes the sample container
        /// device type to let the UI know what kind of sample container
        /// device the driver will use. Example: If the autosampler driver
        /// automatically makes the sample container device change, it needs to alert
        /// the system so that the UI can represent this change.
        /// </summary>
        event SampleContainerDeviceChangedHandler SampleContainerDeviceChanged;
    }
}
