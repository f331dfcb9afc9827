/*
 * Holds the firmware platform, minimum firmware revision, device series and auxiliary connection
 * flag of an LC module's capability, filled either from a serializer object or from another
 * capability of this type. Each value has a private setter that raises PropertyChanged only when
 * the new value differs from the stored one, so copying equal values sends no notification. Both
 * copy paths run the base copy first and then set the four values in the same order. Derived
 * classes supply IsExternalContactsBoardSupported.
 */
using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeConfig
{
    /// <summary>
    /// Capability of a LC module: the device capability plus firmware, device series and auxiliary
    /// connection data read from the LCDeviceCapabilityBaseType element.
    /// </summary>
    public abstract class LCDeviceCapabilityBaseType : DeviceCapabilityBaseType, ILCDeviceCapability
    {
        private FirmwarePlatformEnum m_firmwarePlatform;
        private string m_minimumRequiredFirmwareRevision;
        private DeviceSeriesEnum m_deviceSeries;
        private bool m_auxiliaryConnectionSupported;

        protected LCDeviceCapabilityBaseType(CapabilitiesBaseType root)
            : base(root)
        {
        }

        /// <summary>
        /// No application customization is held by the capabilities.
        /// </summary>
        [IncludeIntoReport(false)]
        [NoLimitCheck(true)]
        public IApplicationCustomization ApplicationCustomization
        {
            get { return null; }
        }

        public FirmwarePlatformEnum FirmwarePlatform
        {
            get { return m_firmwarePlatform; }
            // Private, so the two copy methods below are the only places that set this value; the
            // other three properties follow the same pattern.
            private set
            {
                // Comparing first means a copy that repeats the current platform raises no
                // PropertyChanged event.
                if (m_firmwarePlatform != value)
                {
                    m_firmwarePlatform = value;
                    OnPropertyChanged("FirmwarePlatform");
                }
            }
        }

        public string MinimumRequiredFirmwareRevision
        {
            get { return m_minimumRequiredFirmwareRevision; }
            private set
            {
                // The string != compares contents, so copying "1.2" over "1.2", or null over null,
                // raises nothing.
                if (m_minimumRequiredFirmwareRevision != value)
                {
                    m_minimumRequiredFirmwareRevision = value;
                    OnPropertyChanged("MinimumRequiredFirmwareRevision");
                }
            }
        }

        public DeviceSeriesEnum DeviceSeries
        {
            get { return m_deviceSeries; }
            private set
            {
                if (m_deviceSeries != value)
                {
                    m_deviceSeries = value;
                    OnPropertyChanged("DeviceSeries");
                }
            }
        }

        public bool AuxiliaryConnectionSupported
        {
            get { return m_auxiliaryConnectionSupported; }
            private set
            {
                if (m_auxiliaryConnectionSupported != value)
                {
                    m_auxiliaryConnectionSupported = value;
                    OnPropertyChanged("AuxiliaryConnectionSupported");
                }
            }
        }

        /// <summary>
        /// indicates, whether or not this device supports the EXTERNAL CONTACTS.
        /// </summary>
        public abstract bool IsExternalContactsBoardSupported { get; }

        protected override void OnCopyFromSerializer(object serObj)
        {
            base.OnCopyFromSerializer(serObj);
            // The cast throws InvalidCastException unless serObj is a
            // SerializerLCDeviceCapabilityBaseType or derives from it.
            SerializerLCDeviceCapabilityBaseType src = (SerializerLCDeviceCapabilityBaseType)serObj;
            // Each assignment goes through a private setter, so only the values that differ raise
            // PropertyChanged.
            FirmwarePlatform = src.FirmwarePlatform;
            MinimumRequiredFirmwareRevision = src.MinimumRequiredFirmwareRevision;
            DeviceSeries = src.DeviceSeries;
            AuxiliaryConnectionSupported = src.AuxiliaryConnectionSupported;
        }

        protected override void OnCopyFrom(IBusinessObject src)
        {
            base.OnCopyFrom(src);
            // The cast throws InvalidCastException unless src is an LCDeviceCapabilityBaseType.
            LCDeviceCapabilityBaseType from = (LCDeviceCapabilityBaseType)src;
            FirmwarePlatform = from.FirmwarePlatform;
            MinimumRequiredFirmwareRevision = from.MinimumRequiredFirmwareRevision;
            DeviceSeries = from.DeviceSeries;
            AuxiliaryConnectionSupported = from.AuxiliaryConnectionSupported;
        }
    }
}
