namespace Agilent.RapidControl.Types
{
    using System.Runtime.InteropServices;
    /// <summary>
    /// A direct control command for a device.
    /// </summary>
    /// <param name="nDeviceNum">Device number</param>
    /// <param name="xmlData">CP_DATA_XML</param>
    [ComVisible(false)]
    public delegate void UnifiedDirectControlEventHandler(int nDeviceNum, string xmlData);
}
