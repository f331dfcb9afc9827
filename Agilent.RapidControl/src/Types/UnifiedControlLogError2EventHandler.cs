namespace Agilent.RapidControl.Types
{
    using System.Runtime.InteropServices;
    /// <summary>
    /// Log error event of a device.
    /// </summary>
    /// <param name="sender">the control interface delivering the event</param>
    /// <param name="nDeviceNum">Device number</param>
    /// <param name="eventArgs">see ExtendedLogEventArg</param>
    [ComVisible(false)]
    public delegate void UnifiedControlLogError2EventHandler(object sender, int nDeviceNum, ExtendedLogEventArg eventArgs);
}
