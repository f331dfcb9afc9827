// Stands in for the USBIO COM library (USBIOCOMLib): its USBIOInterfaceClass, one object per device
// or per pipe. No COM here: a plain managed class over the stand-in bus (Bus.cs). The device object
// opens, acquires and configures an instrument; a pipe object is bound to one endpoint, reads into
// buffers of the size StartReading gives (one ReadComplete per filled buffer, fetched with ReadData)
// or writes (WriteComplete and WriteStatusAvailable per WriteData). Events come on a thread of the
// pipe object's own, as the driver's do.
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
        // Further status codes of this stand-in.
        private const int NotOpened = unchecked((int)0xE0001021);
        private const int Busy = unchecked((int)0xE0001022);
        private const int NotConfigured = unchecked((int)0xE0001023);
        private const int NoSuchEndpoint = unchecked((int)0xE0001024);
        private const int NotBound = unchecked((int)0xE0001025);
        private const int NotStarted = unchecked((int)0xE0001026);
        private const int NoData = unchecked((int)0xE0001027);
        private const int BufferTooLarge = unchecked((int)0xE0001028);
        private const int InvalidParameter = unchecked((int)0xE0001029);

        private readonly Queue<byte[]> received = new Queue<byte[]>();
        private readonly Queue<int> writeContexts = new Queue<int>();
        private UsbDevice device;
        private byte endpoint;
        private EventThread events;
        private int readBufferSize;
        private bool reading;
        /// <summary>Counts StopReading calls; buffers filled before the last one are not reported.</summary>
        private int readGeneration;
        private int writeBufferSize;
        private bool writing;
        private bool writeStatus;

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
        /// <summary>
        /// Speed, build and edition flags are fixed at 0 here, whereas the real library reports
        /// them from the driver and the attached device.
        /// </summary>
        public int IsOperatingAtHighSpeed => 0;
        /// <summary>How many objects have the opened device open.</summary>
        public int OpenCount => device?.OpenCount ?? 0;

        public void EnumerateDevices(string guidDriverInterface, out int numberOfDevices)
        {
            numberOfDevices = UsbBus.Enumerate();
        }

        public void OpenDevice(int deviceNumber, out int status)
        {
            CloseDevice();
            device = UsbBus.Get(deviceNumber);
            if (device == null)
            {
                status = DeviceNotFound;
                return;
            }

            device.OpenCount++;
            status = Success;
        }

        public void CloseDevice()
        {
            if (device == null)
            {
                return;
            }

            Unbind();
            if (device.AcquiredBy == this)
            {
                device.AcquiredBy = null;
            }

            device.OpenCount--;
            device = null;
        }

        public void AcquireDevice(out int status)
        {
            status = device == null ? NotOpened : device.AcquiredBy != null && device.AcquiredBy != this ? Busy : Success;
            if (status == Success)
            {
                device.AcquiredBy = this;
            }
        }

        public void ReleaseDevice(out int status)
        {
            status = device == null ? NotOpened : Success;
            if (device?.AcquiredBy == this)
            {
                device.AcquiredBy = null;
            }
        }

        public void ResetDevice(out int status)
        {
            status = device == null ? NotOpened : Success;
            if (device != null)
            {
                device.Configured = false;
            }
        }

        public void AddInterface(int interfaceNumber, int alternateSetting, int maximumTransferSize, out int status)
        {
            // This stub ignores the interface number, alternate setting and transfer size, whereas
            // the real library records the interface for the following SetConfiguration call.
            status = device == null ? NotOpened : Success;
        }

        public void SetConfiguration(int configurationIndex, out int status)
        {
            status = device == null ? NotOpened : configurationIndex == 0 ? Success : NotConfigured;
            if (status == Success)
            {
                device.Configured = true;
            }
        }

        public void GetConfiguration(out byte configurationValue, out int status)
        {
            configurationValue = (byte)(device?.Configured == true ? 1 : 0);
            status = device == null ? NotOpened : Success;
        }

        public void GetDeviceDescriptor(ref Array descriptor, ref int byteCount, out int status) =>
            Copy(device?.DeviceDescriptor(), ref descriptor, ref byteCount, out status);

        public void GetConfigurationDescriptor(ref Array descriptor, ref int byteCount, byte index, out int status) =>
            Copy(index == 0 ? device?.ConfigurationDescriptor() : null, ref descriptor, ref byteCount, out status);

        public void GetStringDescriptor(ref Array descriptor, ref int byteCount, byte index, int languageId, out int status) =>
            Copy(device?.StringDescriptor(index), ref descriptor, ref byteCount, out status);

        public void GetDescriptor(ref Array descriptor, ref int byteCount, int recipient, byte descriptorType, byte descriptorIndex, short languageId, out int status)
        {
            byte[] bytes = descriptorType == 1 ? device?.DeviceDescriptor()
                : descriptorType == 2 ? device?.ConfigurationDescriptor()
                : descriptorType == 3 ? device?.StringDescriptor(descriptorIndex)
                : null;
            Copy(bytes, ref descriptor, ref byteCount, out status);
        }

        public void GetDriverInfo(out int apiVersion, out int driverVersion, out int driverBuildNumber, out int flags, out int status)
        {
            // This stub returns fixed version numbers and success even with no device opened,
            // while the real library reports the values of the installed driver.
            apiVersion = 0x0230;
            driverVersion = 0x0230;
            driverBuildNumber = 1;
            flags = 0;
            status = Success;
        }

        public void GetDevicePowerState(out int devicePowerState, out int status)
        {
            // This stub always reports the fully powered state D0, while the real library asks the
            // driver for the device's current power state.
            devicePowerState = (int)USBIOCOM_DEVICE_POWER_STATE.DevicePowerStateD0;
            status = device == null ? NotOpened : Success;
        }

        /// <summary>Binds this object to one endpoint (pipe) of a configured device.</summary>
        public void Bind(int deviceNumber, byte endpointAddress, out int status)
        {
            UsbDevice target = UsbBus.Get(deviceNumber);
            status = target == null ? DeviceNotFound
                : !target.Configured ? NotConfigured
                : Array.IndexOf(target.Endpoints, endpointAddress) < 0 ? NoSuchEndpoint
                : Success;
            if (status != Success)
            {
                return;
            }

            if (device != target)
            {
                CloseDevice();
                device = target;
                device.OpenCount++;
            }

            Unbind();
            endpoint = endpointAddress;
            events = new EventThread("USBIO stand-in pipe " + endpointAddress.ToString("X2"));
            device.Bind(endpoint, this);
        }

        public void Unbind()
        {
            if (events == null)
            {
                return;
            }

            StopReading();
            StopWriting();
            device.Unbind(endpoint, this);
            events.Stop();
            events = null;
        }

        public void StartReading(int sizeOfBuffer, int numberOfBuffers, int maxErrorCount, out int status)
        {
            status = events == null ? NotBound : (endpoint & 0x80) == 0 ? NoSuchEndpoint : Success;
            if (status == Success)
            {
                readBufferSize = Math.Max(1, sizeOfBuffer);
                reading = true;
            }
        }

        public void StopReading()
        {
            lock (received)
            {
                reading = false;
                readGeneration++;
                received.Clear();
            }
        }

        /// <summary>Hands over the next filled buffer.</summary>
        public void ReadData(ref Array buffer, out int byteCount, out int status)
        {
            byte[] data = null;
            lock (received)
            {
                if (received.Count > 0)
                {
                    data = received.Dequeue();
                }
            }

            byteCount = data == null ? 0 : Math.Min(data.Length, buffer.Length);
            status = data == null ? NoData : Success;
            if (data != null)
            {
                Array.Copy(data, buffer, byteCount);
            }
        }

        public void StartWriting(int sizeOfBuffer, int numberOfBuffers, int maxErrorCount, int writeStatus, out int status)
        {
            status = events == null ? NotBound : (endpoint & 0x80) != 0 ? NoSuchEndpoint : Success;
            if (status == Success)
            {
                writeBufferSize = sizeOfBuffer;
                this.writeStatus = writeStatus != 0;
                writing = true;
            }
        }

        public void StopWriting()
        {
            writing = false;
        }

        /// <summary>Sends the buffer to the instrument; completion is reported by the events.</summary>
        public void WriteData(ref Array buffer, int userContext, out int status)
        {
            status = events == null ? NotBound : !writing ? NotStarted : buffer.Length > writeBufferSize ? BufferTooLarge : Success;
            if (status != Success)
            {
                return;
            }

            var data = new byte[buffer.Length];
            Array.Copy(buffer, data, data.Length);
            UsbDevice target = device;
            byte ep = endpoint;
            EventThread thread = events;
            target.Post(() =>
            {
                thread.Post(() =>
                {
                    lock (writeContexts)
                    {
                        writeContexts.Enqueue(userContext);
                    }

                    WriteComplete?.Invoke(this);
                    if (writeStatus)
                    {
                        WriteStatusAvailable?.Invoke(this);
                    }
                });
                target.Model?.Receive(ep, data);
            });
        }

        /// <summary>The user context of the oldest completed write.</summary>
        public void GetWriteStatus(out int userContext, out int status)
        {
            lock (writeContexts)
            {
                status = writeContexts.Count > 0 ? Success : NoData;
                userContext = writeContexts.Count > 0 ? writeContexts.Dequeue() : 0;
            }
        }

        /// <summary>
        /// Only success is reported here and nothing is registered, so no plug-and-play arrival or
        /// removal events ever follow, unlike the real library, which registers for such
        /// notifications.
        /// </summary>
        public void EnablePnPNotification(string guidDriverInterface, out int status) => status = Success;
        public void DisablePnPNotification(string guidDriverInterface, out int status) => status = Success;

        public string ErrorText(int statusCode)
        {
            switch (statusCode)
            {
                case Success: return "The operation completed successfully.";
                case DeviceNotFound: return "The device was not found.";
                case NotOpened: return "No device is opened.";
                case Busy: return "The device is acquired by another process.";
                case NotConfigured: return "The device is not configured.";
                case NoSuchEndpoint: return "The device has no such endpoint.";
                case NotBound: return "The pipe is not bound.";
                case NotStarted: return "Reading or writing is not started on the pipe.";
                case NoData: return "No buffer is completed.";
                case BufferTooLarge: return "The buffer is larger than the pipe's buffers.";
                case InvalidParameter: return "The device has no such descriptor.";
                default: return string.Format("USBIO error 0x{0:X8}.", statusCode);
            }
        }

        /// <summary>The device, on its thread, delivers data of this object's in-endpoint.</summary>
        internal void Deliver(byte[] data)
        {
            EventThread thread = events;
            lock (received)
            {
                if (!reading || thread == null)
                {
                    return;
                }

                for (int offset = 0; offset < data.Length; offset += readBufferSize)
                {
                    var chunk = new byte[Math.Min(readBufferSize, data.Length - offset)];
                    Array.Copy(data, offset, chunk, 0, chunk.Length);
                    received.Enqueue(chunk);
                    int generation = readGeneration;
                    thread.Post(() =>
                    {
                        if (reading && generation == readGeneration)
                        {
                            ReadComplete?.Invoke(this);
                        }
                    });
                }
            }
        }

        private void Copy(byte[] bytes, ref Array descriptor, ref int byteCount, out int status)
        {
            status = device == null ? NotOpened : bytes == null ? InvalidParameter : Success;
            int count = bytes == null ? 0 : Math.Min(bytes.Length, Math.Min(byteCount, descriptor.Length));
            if (bytes != null)
            {
                Array.Copy(bytes, descriptor, count);
            }

            byteCount = count;
        }
    }
}
