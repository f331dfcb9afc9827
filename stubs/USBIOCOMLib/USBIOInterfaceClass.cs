// Stands in for the USBIO COM library (USBIOCOMLib): its USBIOInterfaceClass, one object per device
// or per pipe. No COM here: a plain managed class. No device is attached, so EnumerateDevices finds
// none and every call that needs an opened device answers USBIOCOM_ERR_DEVICE_NOT_FOUND.
using System;
using System.Collections.Generic;

namespace USBIOCOMLib
{
    public delegate void _IUSBIOInterfaceEvents_ReadCompleteEventHandler(object Obj);
    public delegate void _IUSBIOInterfaceEvents_WriteCompleteEventHandler(object Obj);
    public delegate void _IUSBIOInterfaceEvents_WriteStatusAvailableEventHandler(object Obj);

    public class USBIOInterfaceClass
    {
        private const int Success = (int)USBIOCOM_ERR_CODES.USBIOCOM_SUCCESS;
        private const int DeviceNotFound = (int)USBIOCOM_ERR_CODES.USBIOCOM_ERR_DEVICE_NOT_FOUND;

        /// <summary>The devices on the bus, in enumeration order. Empty: nothing is attached.</summary>
        private static readonly List<object> Devices = new List<object>();

        /// <summary>Raised when a buffer started by StartReading has been filled.</summary>
        public event _IUSBIOInterfaceEvents_ReadCompleteEventHandler ReadComplete;
        /// <summary>Raised when a buffer passed to WriteData has been sent.</summary>
        public event _IUSBIOInterfaceEvents_WriteCompleteEventHandler WriteComplete;
        /// <summary>Raised when GetWriteStatus has a status to return.</summary>
        public event _IUSBIOInterfaceEvents_WriteStatusAvailableEventHandler WriteStatusAvailable;

        public int DeviceOptions => 0;
        public int IsDemoVersion => 0;
        public int IsCheckedBuild => 0;
        public int IsLightVersion => 0;
        public int IsOperatingAtHighSpeed => 0;
        /// <summary>How often the device is opened; no device, so 0.</summary>
        public int OpenCount => 0;

        public void EnumerateDevices(string guidDriverInterface, out int numberOfDevices)
        {
            numberOfDevices = Devices.Count;
        }

        public void OpenDevice(int deviceNumber, out int status)
        {
            // Every device number is out of range of the empty device list.
            status = DeviceNotFound;
        }

        /// <summary>Nothing is open, so there is nothing to close.</summary>
        public void CloseDevice()
        {
        }

        public void AcquireDevice(out int status) => status = DeviceNotFound;
        public void ReleaseDevice(out int status) => status = DeviceNotFound;
        public void ResetDevice(out int status) => status = DeviceNotFound;
        public void AddInterface(int interfaceNumber, int alternateSetting, int maximumTransferSize, out int status) => status = DeviceNotFound;
        public void SetConfiguration(int configurationIndex, out int status) => status = DeviceNotFound;

        public void GetConfiguration(out byte configurationValue, out int status)
        {
            configurationValue = 0;
            status = DeviceNotFound;
        }

        /// <summary>The descriptor calls leave the buffer as it is and report no bytes.</summary>
        public void GetDeviceDescriptor(ref Array descriptor, ref int byteCount, out int status) => NoBytes(ref byteCount, out status);
        public void GetConfigurationDescriptor(ref Array descriptor, ref int byteCount, byte index, out int status) => NoBytes(ref byteCount, out status);
        public void GetStringDescriptor(ref Array descriptor, ref int byteCount, byte index, int languageId, out int status) => NoBytes(ref byteCount, out status);
        public void GetDescriptor(ref Array descriptor, ref int byteCount, int recipient, byte descriptorType, byte descriptorIndex, short languageId, out int status) => NoBytes(ref byteCount, out status);

        public void GetDriverInfo(out int apiVersion, out int driverVersion, out int driverBuildNumber, out int flags, out int status)
        {
            apiVersion = driverVersion = driverBuildNumber = flags = 0;
            status = DeviceNotFound;
        }

        public void GetDevicePowerState(out int devicePowerState, out int status)
        {
            devicePowerState = 0;
            status = DeviceNotFound;
        }

        /// <summary>Binds this object to one endpoint (pipe) of an opened device.</summary>
        public void Bind(int deviceNumber, byte endpointAddress, out int status) => status = DeviceNotFound;

        /// <summary>Nothing is bound, so there is nothing to unbind.</summary>
        public void Unbind()
        {
        }

        public void StartReading(int sizeOfBuffer, int numberOfBuffers, int maxErrorCount, out int status) => status = DeviceNotFound;

        public void StopReading()
        {
        }

        public void ReadData(ref Array buffer, out int byteCount, out int status) => NoRead(out byteCount, out status);

        public void StartWriting(int sizeOfBuffer, int numberOfBuffers, int maxErrorCount, int writeStatus, out int status) => status = DeviceNotFound;

        public void StopWriting()
        {
        }

        public void WriteData(ref Array buffer, int userContext, out int status) => status = DeviceNotFound;

        public void GetWriteStatus(out int userContext, out int status) => NoRead(out userContext, out status);

        public void EnablePnPNotification(string guidDriverInterface, out int status) => status = Success;
        public void DisablePnPNotification(string guidDriverInterface, out int status) => status = Success;

        public string ErrorText(int statusCode)
        {
            switch ((USBIOCOM_ERR_CODES)statusCode)
            {
                case USBIOCOM_ERR_CODES.USBIOCOM_SUCCESS:
                    return "The operation completed successfully.";
                case USBIOCOM_ERR_CODES.USBIOCOM_ERR_DEVICE_NOT_FOUND:
                    return "The device was not found.";
                default:
                    return string.Format("USBIO error 0x{0:X8}.", statusCode);
            }
        }

        private static void NoBytes(ref int byteCount, out int status)
        {
            byteCount = 0;
            status = DeviceNotFound;
        }

        private static void NoRead(out int count, out int status)
        {
            count = 0;
            status = DeviceNotFound;
        }
    }
}
