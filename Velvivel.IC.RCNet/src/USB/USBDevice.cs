namespace Velvivel.IC.RCNet.USB
{
    /// <summary>
    /// An instrument found on the USB bus: its serial number (decimal text) and the driver type
    /// its product id stands for.
    /// </summary>
    internal class USBDevice
    {
        public string SerialNumber { get; set; }

        public DeviceControl.DeviceTypeEnum DeviceType { get; set; }
    }
}
