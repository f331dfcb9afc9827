namespace Agilent.RapidControl.Types
{
    using System.Runtime.InteropServices;
    /// <summary>
    /// Notification of a device.
    /// </summary>
    /// <param name="nDeviceNum">Device number</param>
    /// <param name="eNotifyID">kind of change</param>
    /// <param name="xmlNotify">notification xml</param>
    [ComVisible(false)]
    public delegate void UnifiedDeviceNotificationEventHandler(int nDeviceNum, EDeviceNotification eNotifyID, string xmlNotify);
}
