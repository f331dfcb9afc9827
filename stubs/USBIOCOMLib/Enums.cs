// Stands in for the USBIO COM library (USBIOCOMLib): the enums its callers name.
namespace USBIOCOMLib
{
    /// <summary>Status codes the calls return in their status out parameter.</summary>
    public enum USBIOCOM_ERR_CODES
    {
        USBIOCOM_SUCCESS = 0,
        /// <summary>No device at the given number, or no device opened (the callers' StatusDeviceNotFound).</summary>
        USBIOCOM_ERR_DEVICE_NOT_FOUND = unchecked((int)0xE0001020),
    }

    /// <summary>Device power states returned by GetDevicePowerState.</summary>
    public enum USBIOCOM_DEVICE_POWER_STATE
    {
        DevicePowerStateD0 = 0,
        DevicePowerStateD1 = 1,
        DevicePowerStateD2 = 2,
        DevicePowerStateD3 = 3,
    }
}
