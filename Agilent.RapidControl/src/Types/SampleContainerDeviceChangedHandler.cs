namespace Agilent.RapidControl.Types
{
    using System.Runtime.InteropServices;
    /// <summary>
    /// A sample container device has changed.
    /// </summary>
    /// <param name="sender">the sender</param>
    /// <param name="eventArgs">see SampleContainerDeviceChangedEventArgs</param>
    [ComVisible(false)]
    public delegate void SampleContainerDeviceChangedHandler(object sender, SampleContainerDeviceChangedEventArgs eventArgs);
}
