namespace Agilent.RapidControl.Types
{
    using System.Runtime.InteropServices;
    /// <summary>
    /// Notifies that device data has changed.
    /// </summary>
    /// <param name="notifyID">kind of change</param>
    /// <param name="xmlNotify">notification xml</param>
    [ComVisible(false)]
    public delegate void DataChangedNotificationEventHandler(EDeviceNotification notifyID, string xmlNotify);
}
