/*
 * Pairs a device identifier and a device-type value with an untyped control interface object; the
 * constructor sets all three, and each stays writable afterwards.
 */
using System;

namespace Velvivel.IC.RCNet
{
    public class DeviceControl
    {
        public enum DeviceTypeEnum
        {
            UnKnown,
			Flamingo,
			Virgo, 
			Alias,
            Lumen,
            EluentPM
        }

        public DeviceControl(Guid deviceID, DeviceTypeEnum deviceType, Object controlIF)
        {
            DeviceID = deviceID;
            ControlIF = controlIF;
            DeviceType = deviceType;
        }

        public Object ControlIF
        { get; set; }

        public Guid DeviceID
        { get; set; }

        public DeviceTypeEnum DeviceType
        { get; set; }
    }
}
