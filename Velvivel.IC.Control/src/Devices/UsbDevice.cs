/*
 * Describes one USB-connected device as a settable property bag holding identifiers, vendor and
 * product data, state, an error buffer, and lists of the attached burets and remote boxes. No
 * lists are created here, so they stay null until a caller assigns them.
 */
using Velvivel.IC.Control.Interfaces;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Velvivel.IC.Control.Devices
{
    internal class UsbDevice
    {
        internal enum DEVICE_TYPE
        {
            /// <summary>
            /// SYSTEM is 0, so a new UsbDevice, Buret or RemoteBox reports SYSTEM until its
            /// DeviceType is set.
            /// </summary>
            SYSTEM = 0,
            IC = 1,
            BURET = 2,
            REMOTEBOX = 3
        }

        public List<Buret> BuretList { get; set; }
        public int ClassID { get; set; }
        public int DeviceID { get; set; }
        public DEVICE_TYPE DeviceType { get; set; }
        public int Index { get; set; }
        public int ProcessID { get; set; }
        public int ProductID { get; set; }
        public string ProductName { get; set; }
        public List<RemoteBox> RemoteBoxsList { get; set; }
        public string SerialNumber { get; set; }
        public int ServiceID { get; set; }
        public ArrayList SpecificErrorBufferArray { get; set; }
        public DeviceState State { get; set; }
        public string Type { get; set; }
        public int VendorID { get; set; }
    }
}
