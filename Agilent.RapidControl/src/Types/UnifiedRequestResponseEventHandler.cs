namespace Agilent.RapidControl.Types
{
    using System.Runtime.InteropServices;
    /// <summary>
    ///All UI interface events use unified signatures to ensure reuse in unified tray.
    /// </summary>
    /// <param name="nDeviceNum">Device number</param>
    /// <param name="xmlData">CP_DATA_XML</param>
    [ComVisible(false)]
    public delegate void UnifiedRequestResponseEventHandler(int nDeviceNum, string xmlData);
}
