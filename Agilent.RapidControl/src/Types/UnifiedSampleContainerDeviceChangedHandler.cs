namespace Agilent.RapidControl.Types
{
    using System.Runtime.InteropServices;
    /// <summary>
    /// A sample container device of a device has changed.
    /// </summary>
    /// <param name="sender">the sender</param>
    /// <param name="deviceNum">Device number</param>
    /// <param name="eventArgs">see SampleContainerDeviceChangedEventArgs</param>
    [ComVisible(false)]
    public delegate void UnifiedSampleContainerDeviceChangedHandler(object sender, int deviceNum, SampleContainerDeviceChangedEventArgs eventArgs);
}
