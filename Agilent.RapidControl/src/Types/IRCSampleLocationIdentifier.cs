namespace Agilent.RapidControl.Types
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Identifies a sample location.
    /// </summary>
    [Guid("4DE12F55-AA2A-4B32-A9CB-52318E91E9D0"), ComVisible(true),
    InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IRCSampleLocationIdentifier
    {
        /// <summary>
        /// Address of the sample container device.
        /// </summary>
        IRCSampleContainerDeviceAddress SampleContainerDeviceAddress {get;}

        /// <summary>
        /// Address within the sample container.
        /// </summary>
        IRCSampleContainerAddress SampleContainerAddress {get;}
    }
}
