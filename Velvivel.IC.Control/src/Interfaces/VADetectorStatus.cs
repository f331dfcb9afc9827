using System.Runtime.InteropServices;

namespace Velvivel.IC.Control.Interfaces
{
    /// <summary>
    /// Status items of the VA detector that are requested as virtual properties (cast to
    /// DeviceProperty); the values follow DeviceProperty.VADetectorSampleRate so that they never
    /// stand for a real DeviceProperty.
    /// </summary>
    [ComVisible(true)]
    public enum VADetectorStatus
    {
        DetailError = 100000 + 402,
        Detectorchecksum = 100000 + 403
    }
}
