/*
 * Holds the settings and status of one buret as plain settable properties with no logic of its
 * own. A UsbDevice keeps these objects in its BuretList.
 */
using Velvivel.IC.Control.Interfaces;
using System;
using System.Collections;

namespace Velvivel.IC.Control.Devices
{
    internal class Buret
    {
        public enum DosinoSystemMode
        {
            /// <summary>
            /// UNKNOWN is 0, the enum default, so Mode reads UNKNOWN on a new Buret until it is
            /// assigned.
            /// </summary>
            UNKNOWN = 0,
            DIS,
            BURET
        }
        public DosinoSystemMode Mode { get; set; }
        public string Address { get; set; }
        public string CylinderVolume { get; set; }
        public int DeviceID { get; set; }
        public UsbDevice.DEVICE_TYPE DeviceType { get; set; }
        public int IDx { get; set; }
        public int Index { get; set; }
        public string Led { get; set; }
        public string Lock { get; set; }
        public int ProcessID { get; set; }
        public string SerialNumber { get; set; }
        public string ServiceData { get; set; }
        public int ServiceID { get; set; }
        /// <summary>
        /// An untyped ArrayList that stays null until a caller assigns one.
        /// </summary>
        public ArrayList SpecificErrorBufferArray { get; set; }
        public DeviceState State { get; set; }
        public string Type { get; set; }
    }
}
