using System;

using Agilent.RapidControl.Types;

namespace Agilent.RapidControl.ControlInterfaces
{
    #region Delegate Function Definition
    /// <summary>
    /// Raised with a code and two messages; the third argument carries the English text beside the
    /// possibly localized errorMessage.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void LogErrorEventHandler(ELogErrorCodes errorCode, System.String errorMessage, System.String ENerrorMessage);

    /// <summary>
    /// device notification : event procedure for notification
    /// </summary>
    /// <param name="notifyID">event notification id</param>
    /// <param name="xmlNotify">event specific additional information (XML)</param>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void DeviceNotificationEventHandler(EDeviceNotification notifyID, System.String xmlNotify);
    #endregion
}
