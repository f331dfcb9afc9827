namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    /// <summary>
    /// LC capabilities that add firmware, device series and auxiliary connection support.
    /// </summary>
    public interface ILCDeviceCapability : IDeviceCapability
    {

        IApplicationCustomization ApplicationCustomization { get; }
        FirmwarePlatformEnum FirmwarePlatform { get; }

        /// <summary>
        /// Lowest firmware revision the module needs.
        /// </summary>
        string MinimumRequiredFirmwareRevision { get; }


        DeviceSeriesEnum DeviceSeries { get; }


        /// <summary>
        /// Tells whether an auxiliary connection is supported.
        /// </summary>
        bool AuxiliaryConnectionSupported { get; }


        /// <summary>
        /// indicates, whether or not this device supports the EXTERNAL CONTACTS.
        /// </summary>
        bool IsExternalContactsBoardSupported { get; }
    }
}
