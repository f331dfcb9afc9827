/*
 * Holds a remote box's identifiers, device type and serial number as plain properties. UsbDevice
 * keeps these in RemoteBoxsList.
 */
using System;

namespace Velvivel.IC.Control.Devices
{
    internal class RemoteBox
    {
        public int DeviceID { get; set; }
        public UsbDevice.DEVICE_TYPE DeviceType { get; set; }
        public int Index { get; set; }
        public int ProcessID { get; set; }
        public string SerialNumber { get; set; }
        public int ServiceID { get; set; }
        public string Type { get; set; }
    }
}
