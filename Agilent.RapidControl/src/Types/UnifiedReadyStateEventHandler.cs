namespace Agilent.RapidControl.Types
{
    using System.Runtime.InteropServices;
    /// <summary>
    /// Ready state of a device changed.
    /// </summary>
    /// <param name="nDeviceNum">Device number</param>
    /// <param name="eState">new state</param>
    [ComVisible(false)]
    public delegate void UnifiedReadyStateEventHandler(int nDeviceNum, EDeviceReadyStates eState);
}
