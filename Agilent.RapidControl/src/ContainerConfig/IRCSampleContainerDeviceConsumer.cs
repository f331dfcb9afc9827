using System;
using System.Runtime.InteropServices;

using Agilent.RapidControl.Types;

namespace Agilent.RapidControl.ContainerConfig
{
    /// <summary>
    /// Defines the interfaces for a control module to configure the sample container device selection.
    /// </summary>
    [ComVisible(true)]
    [Guid("B355B3C0-069E-4866-87C9-D111A07F29F3"),
    InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IRCSampleContainerDeviceConsumer
    {
        /// <summary>
        /// System informs the driver of sample container configuration setting begins. The driver should check and do necessary 
        /// cleanup for the next configuration set.
        /// </summary>
        void BeginConfiguration();

        /// <summary>
        /// System informs the driver the sample container labels, layout pattern, size etc. The control module should interpret this 
        /// information and prepare the device for communication. Please note the name specified should match the names given 
        /// in the driver's SDD file and the sample container device manufuacturer and device type should match the drivers
        /// module description.
        /// </summary>
        /// <param name="containerDefinitions"></param>
        void SetSampleContainers(string[] containerDefinitions);

        /// <summary>
        /// System informs the driver the user chosen sample container device.  Each control module may be connected to
        /// a different type of sample container device even when the name of the control module is the same.  
        /// For example, a control module may represent a sample manager - Vial racks arranged in
        /// standing positions, and another sample manager control module of the same display name may represent a different
        /// instrument - Vial rack arrangments placed in a lying position.  The driver can identify the sample container
        /// it's expecting to connect to.
        /// </summary>
        /// <param name="containerDevice"></param>
        void SetSampleContainerDevice(string containerDevice);

        /// <summary>
        /// This informs the driver that all sample container configuration settings are complete.
        /// </summary>
        void EndConfiguration();
    }
}
