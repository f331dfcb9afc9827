namespace Velvivel.IC.RCNet.USB
{
    /// <summary>
    /// Passed with a device's ConnectionChanged event: the USBIO error code of the pipe that
    /// failed, 0 when the connection is fine.
    /// </summary>
    public class ConnectionInfo
    {
        public int ErrorCode { get; set; }
    }
}
