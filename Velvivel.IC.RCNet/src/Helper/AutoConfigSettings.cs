using Velvivel.IC.Configuration;
using Velvivel.IC.RCNet.Communication;
using System;

namespace Velvivel.IC.RCNet.Helper
{
    /// <summary>
    /// Instantiable class to provide auto configuration settings
    /// </summary>
    public class AutoConfigSettings
    {
        /// <summary>
        /// Starts with a USB connection; LiveInstrumentConfiguration starts null and must be set
        /// before DeviceName, AutoConfigId or ToString is read.
        /// </summary>
        public AutoConfigSettings()
        {
            ConnectionInfo = new USBConnectionInfo();
        }

        /// <summary>
        /// Gets or sets live instrument configuration
        /// </summary>
        public Instrument LiveInstrumentConfiguration { get; set; }

        /// <summary>
        /// Gets or sets connection info
        /// </summary>
        public USBConnectionInfo ConnectionInfo { get; set; }

        /// <summary>
        /// Gets device name based on instrument configuration
        /// </summary>
        public string DeviceName
        {
            // Lookup failures are swallowed, so an unknown firmware reply type gives an empty name
            // instead of an exception.
            get
            {
                string deviceName = string.Empty;
                if (!string.IsNullOrEmpty(LiveInstrumentConfiguration.FirmwareReplyType))
                {
                    try
                    {
                        deviceName = InstrumentConfigurationsHelper.GetInstrumentByFirmwareReplyType(LiveInstrumentConfiguration.FirmwareReplyType).FullDescription;
                    }
                    catch (Exception) { }
                }
                return deviceName;
            }
        }

        /// <summary>
        /// Gets auto config Id based on configuration
        /// </summary>
        public string AutoConfigId
        {
            // Same lookup as DeviceName; failures give an empty string.
            get
            {
                string autoConfigId = string.Empty;
                if (!string.IsNullOrEmpty(LiveInstrumentConfiguration.FirmwareReplyType))
                {
                    try
                    {
                        autoConfigId = InstrumentConfigurationsHelper.GetInstrumentByFirmwareReplyType(LiveInstrumentConfiguration.FirmwareReplyType).AutoConfigId;
                    }
                    catch (Exception) { }
                }
                return autoConfigId;
            }
        }

        /// <summary>
        /// Gets or sets serial number
        /// </summary>
        public string SerialNumber { get; set; }

        /// <summary>
        /// Gets or sets whether this configuration has been selected in the drop down or not
        /// </summary>
        public bool Selected { get; set; }

        /// <summary>
        /// Gets or sets device type
        /// </summary>
        public DeviceFamilyType DeviceFamily { get; set; }

        /// <summary>
        /// Gets the full info string for the device
        /// </summary>
        /// <returns>Auto config string</returns>
        public override string ToString()
        {
            // Gives for example "Device [1234]", or " [1234]" when the name lookup finds nothing.
            return this.DeviceName + " [" + this.SerialNumber + "]";
        }

        /// <summary>
        /// Enumeration containing supported device types
        /// </summary>
        public enum DeviceFamilyType
        {
            /// <summary>
            /// Micro Lab IC systems
            /// </summary>
            IC,

            /// <summary>
            /// Sample Processor system
            /// </summary>
            SampleProcessor,

            /// <summary>
            /// Electrolytic Pump Module
            /// </summary>
            EPM,

            /// <summary>
            /// Sample changer
            /// </summary>
            SampleCenter,

            UVVISDetector
        }
    }
}
