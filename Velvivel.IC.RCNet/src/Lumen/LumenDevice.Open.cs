namespace Velvivel.IC.RCNet.Lumen
{
    using System;
    using System.Threading;

    using Velvivel.IC.RCNet.Helper;

    using USBIOCOMLib;

    /// <summary>
    /// Opening and closing of the Lumen with a given number on the shared USBIO interface, and the
    /// live configuration the auto configuration reads from it.
    /// </summary>
    internal partial class LumenDevice
    {
        private const int ResponsePipeNumberOfBuffers = 2;
        private const int MaxErrorCount = 5;
        private const int MaxTransferSize = 4096;

        private readonly ManualResetEvent isDeviceOpened = new ManualResetEvent(false);

        /// <summary>
        /// Opens the device with the given number, checks that it is a Lumen (944 or 947), acquires
        /// and configures it, binds the response, data and write pipes and starts reading the two
        /// read pipes. The write pipe is started by the first write. On failure everything is
        /// closed again and false is returned.
        /// </summary>
        public bool Open(int deviceNumber)
        {
            Debug.Log(Severity.Debug, $"deviceNumber={deviceNumber}");
            var status = StatusDeviceNotFound;
            try
            {
                if (!isDeviceOpened.WaitOne(0))
                {
                    usbIOInterface.OpenDevice(deviceNumber, out status);
                    if (status != StatusSuccess)
                    {
                        Debug.LogError(Severity.Debug, "usbIOInterface.OpenDevice failed. " + usbIOInterface.ErrorText(status));
                        return false;
                    }

                    isDeviceOpened.Set();
                }

                GetVersion();
                GetDeviceOptions();
                GetDevicePowerState();

                var serialNumber = string.Empty;
                if (!IsTargetedDevice(ref serialNumber, ProductId944) && !IsTargetedDevice(ref serialNumber, ProductId947))
                {
                    status = StatusDeviceNotFound;
                }
                else
                {
                    AcquireDevice(out status);
                    if (isDeviceAcquired.WaitOne(0))
                    {
                        status = StartPipes(deviceNumber);
                    }
                    else
                    {
                        Debug.LogError(Severity.Debug, "usbIOInterface.AcquireDevice failed. " + usbIOInterface.ErrorText(status));
                    }
                }
            }
            catch (Exception e)
            {
                Debug.LogErrorFormat(Severity.Debug, "{0}", e);
                status = StatusDeviceNotFound;
            }

            var result = status == StatusSuccess && isDeviceAcquired.WaitOne(0);
            if (result)
            {
                RaiseConnectionChanged(true, status);
            }
            else
            {
                Close(true);
            }

            return result;
        }

        /// <summary>
        /// Stops writing, releases and closes the device. With unbindPipes the read pipes are
        /// stopped and all three pipes are unbound and dropped, so the next Open binds new ones.
        /// Calling it again, or on a device never opened, does nothing more.
        /// </summary>
        public void Close(bool unbindPipes)
        {
            Debug.Log(Severity.Debug, $"unbindPipes={unbindPipes}");
            try
            {
                StopWriting();
                if (unbindPipes)
                {
                    if (usbIOWritePipe != null)
                    {
                        usbIOWritePipe.Unbind();
                        usbIOWritePipe.WriteComplete -= OnWriteComplete;
                        usbIOWritePipe.WriteStatusAvailable -= OnDeviceWriteStatusAvailable;
                        usbIOWritePipe = null;
                    }

                    if (usbIOResponsePipe != null)
                    {
                        usbIOResponsePipe.StopReading();
                        usbIOResponsePipe.Unbind();
                        usbIOResponsePipe.ReadComplete -= OnResponsePipeReadComplete;
                        usbIOResponsePipe = null;
                    }

                    if (usbIODataPipe != null)
                    {
                        usbIODataPipe.StopReading();
                        usbIODataPipe.Unbind();
                        usbIODataPipe.ReadComplete -= OnDataPipeReadComplete;
                        usbIODataPipe = null;
                    }
                }

                if (isDeviceAcquired.WaitOne(0))
                {
                    usbIOInterface.ReleaseDevice(out var status);
                    if (status != StatusSuccess)
                    {
                        Debug.LogError(Severity.Debug, "usbIOInterface.ReleaseDevice failed. " + usbIOInterface.ErrorText(status));
                    }

                    isDeviceAcquired.Reset();
                }

                if (isDeviceOpened.WaitOne(0))
                {
                    usbIOInterface.CloseDevice();
                    isDeviceOpened.Reset();
                }

                RaiseConnectionChanged(false, StatusSuccess);
            }
            catch (Exception e)
            {
                Debug.LogErrorFormat(Severity.Debug, "{0}", e);
            }
        }

        /// <summary>
        /// Reads the firmware reply type and which lamps are built in from the device with the
        /// given number. Returns null when it cannot be opened or gives no firmware reply type.
        /// The device is closed again in any case; the serial number is only logged.
        /// </summary>
        public Instrument GetLiveInstrumentConfiguration(int deviceNumber, string serialNumber)
        {
            Debug.Log(Severity.Debug, $"deviceNumber={deviceNumber}, serialNumber={serialNumber}");
            Instrument liveInstrumentConfiguration = null;
            try
            {
                if (Open(deviceNumber) && GetFirmwareReplyType(out var firmwareReplyType))
                {
                    liveInstrumentConfiguration = new Instrument
                    {
                        FirmwareReplyType = firmwareReplyType,
                        UVLamp = GetIsUVLampAvailable(),
                        VISLamp = GetIsVISLampAvailable(),
                        // A Lumen has its one absorbance detector, as the ConfigUI sets it.
                        Detectors = { new InstrumentDetector { Description = "Absorbance Detector", Name = "AbsDetector", Index = 0, Type = "38509999" } }
                    };
                    Debug.Log(Severity.Debug, "FirmwareReplyType=" + firmwareReplyType);
                }
            }
            catch (Exception e)
            {
                Debug.LogErrorFormat(Severity.Debug, "{0}", e);
                liveInstrumentConfiguration = null;
            }
            finally
            {
                Close(true);
            }

            return liveInstrumentConfiguration;
        }

        /// <summary>
        /// Configures the acquired device and binds and starts the pipes; returns the first failing
        /// status, or success.
        /// </summary>
        private int StartPipes(int deviceNumber)
        {
            usbIOInterface.AddInterface(InterfaceIndex, 0, MaxTransferSize, out var status);
            if (status == StatusSuccess)
            {
                usbIOInterface.SetConfiguration(ConfigurationIndex, out status);
            }

            if (status == StatusSuccess)
            {
                usbIOResponsePipe = new USBIOInterfaceClass();
                usbIOResponsePipe.ReadComplete += OnResponsePipeReadComplete;
                usbIOResponsePipe.Bind(deviceNumber, ResponsePipeAddress, out status);
            }

            if (status == StatusSuccess)
            {
                usbIOResponsePipe.StartReading(ResponsePipeBufferSize, ResponsePipeNumberOfBuffers, MaxErrorCount, out status);
            }

            if (status == StatusSuccess)
            {
                usbIODataPipe = new USBIOInterfaceClass();
                usbIODataPipe.ReadComplete += OnDataPipeReadComplete;
                usbIODataPipe.Bind(deviceNumber, DataPipeAddress, out status);
            }

            if (status == StatusSuccess)
            {
                // The getter also stores the size OnDataPipeReadComplete sizes its buffer with.
                usbIODataPipe.StartReading(DataPipeBufferSize, DataPipeNumberOfBuffers, MaxErrorCount, out status);
            }

            if (status == StatusSuccess)
            {
                usbIOWritePipe = new USBIOInterfaceClass();
                usbIOWritePipe.WriteComplete += OnWriteComplete;
                usbIOWritePipe.WriteStatusAvailable += OnDeviceWriteStatusAvailable;
                usbIOWritePipe.Bind(deviceNumber, WritePipe1Address, out status);
            }

            if (status != StatusSuccess)
            {
                Debug.LogError(Severity.Debug, "Setting up the pipes failed. " + usbIOInterface.ErrorText(status));
            }

            return status;
        }
    }
}
