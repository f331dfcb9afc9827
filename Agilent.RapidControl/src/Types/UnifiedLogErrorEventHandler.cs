namespace Agilent.RapidControl.Types
{
    using System.Runtime.InteropServices;
    /// <summary>
    /// Log error of a device.
    /// </summary>
    /// <param name="nDeviceNum">Device number</param>
    /// <param name="nErrorCode">error code</param>
    /// <param name="strErrorMessage">localized message</param>
    /// <param name="strENErrorMessage">english message</param>
    [ComVisible(false)]
    public delegate void UnifiedLogErrorEventHandler(int nDeviceNum, ELogErrorCodes nErrorCode, string strErrorMessage, string strENErrorMessage);
}
