namespace Velvivel.IC.RCNet.EluentPM
{
    using System;
    using System.Collections.Generic;

    using Velvivel.IC.RCNet.Helper;

    using USBIOCOMLib;

    /// <summary>
    /// Opening and closing of the eluent production module with a given number on the shared USBIO
    /// interface, and the live configuration the auto configuration reads from it.
    /// </summary>
    public partial class EluentPMDevice
    {
        private const int DataPipeNumberOfBuffers = 2;
        private const int MaxErrorCount = 5;
        private const int MaxTransferSize = 4096;

        /// <summary>
        /// Opens and acquires the device with the given number, configures it, binds the response,
        /// data and write pipes and starts reading the two read pipes. The write pipe is started by
        /// the first write. On failure everything is closed again and false is returned.
        /// </summary>
        public bool Open(int deviceNumber)
        {
            Debug.Log(1, $"deviceNumber={deviceNumber}");
            var status = 0;
            try
            {
                if (!this.isDeviceOpened.WaitOne(0))
                {
                    this.usbIOInterface.OpenDevice(deviceNumber, out status);
                    if (status != 0)
                    {
                        Debug.LogError(1, "usbIOInterface.OpenDevice failed. " + this.usbIOInterface.ErrorText(status));
                        return false;
                    }

                    this.isDeviceOpened.Set();
                    Debug.Log(1, "usbIOInterface.OpenDevice succeeded");
                }

                this.AcquireDevice(out status);
                if (this.isDeviceAcquired.WaitOne(0))
                {
                    status = this.StartPipes(deviceNumber);
                }
                else
                {
                    Debug.LogError(1, "usbIOInterface.AcquireDevice failed. " + this.usbIOInterface.ErrorText(status));
                }
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(1, "{0}", ex);
                status = -1;
            }

            var result = status == 0 && this.isDeviceAcquired.WaitOne(0);
            if (!result)
            {
                this.Close(true);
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
            Debug.Log(1, $"unbindPipes={unbindPipes}");
            this.StopWriting();
            if (unbindPipes)
            {
                if (this.usbIOWritePipe != null)
                {
                    this.usbIOWritePipe.Unbind();
                    this.usbIOWritePipe.WriteComplete -= this.OnWriteComplete;
                    this.usbIOWritePipe.WriteStatusAvailable -= this.OnDeviceWriteStatusAvailable;
                    this.usbIOWritePipe = null;
                }

                if (this.usbIOResponsePipe != null)
                {
                    this.usbIOResponsePipe.StopReading();
                    this.usbIOResponsePipe.Unbind();
                    this.usbIOResponsePipe.ReadComplete -= this.OnResponsePipeReadComplete;
                    this.usbIOResponsePipe = null;
                }

                if (this.usbIODataPipe != null)
                {
                    this.usbIODataPipe.StopReading();
                    this.usbIODataPipe.Unbind();
                    this.usbIODataPipe.ReadComplete -= this.DataPipeReadComplete;
                    this.usbIODataPipe = null;
                }
            }

            this.ReleaseAndCloseDevice();
        }

        /// <summary>
        /// Reads what is built into the module with the given device number: the firmware reply
        /// type once the system is idle, then the dosing units on the MSB ports (and the level
        /// sensors when a remote box is fitted), from which the eluent production module is built.
        /// A probe that fails is logged and what it found is kept. Returns null when the device
        /// cannot be opened, does not become idle or gives no firmware reply type. The device is
        /// closed again in any case; the serial number is only logged.
        /// </summary>
        public Instrument GetLiveInstrumentConfiguration(int deviceNumber, string serialNumber)
        {
            Debug.Log(1, $"deviceNumber={deviceNumber}, serialNumber={serialNumber}");
            Instrument liveInstrumentConfiguration = null;
            try
            {
                if (this.Open(deviceNumber))
                {
                    if (!this.WaitForIdle(out var errorMessage))
                    {
                        Debug.LogError(1, errorMessage);
                    }
                    else if (this.GetFirmwareReplyType(out var firmwareReplyType))
                    {
                        liveInstrumentConfiguration = new Instrument
                        {
                            FirmwareReplyType = firmwareReplyType,
                            MsbDevices = new List<InstrumentMsbDevice>(),
                            ExtensionModules = new List<InstrumentExtensionModule>()
                        };
                        if (!this.AddMSBDevices(liveInstrumentConfiguration))
                        {
                            Debug.LogError(1, "Reading the MSB devices failed.");
                        }

                        if (!this.UpdateEluentLevelSensors(liveInstrumentConfiguration))
                        {
                            Debug.LogError(1, "Building the eluent level sensors failed.");
                        }

                        Debug.Log(1, "FirmwareReplyType=" + firmwareReplyType);
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(1, "{0}", ex);
                liveInstrumentConfiguration = null;
            }
            finally
            {
                this.Close(true);
            }

            return liveInstrumentConfiguration;
        }

        /// <summary>
        /// Configures the acquired device and binds and starts the pipes; returns the first failing
        /// status, or 0.
        /// </summary>
        private int StartPipes(int deviceNumber)
        {
            this.usbIOInterface.AddInterface(InterfaceIndex, 0, MaxTransferSize, out var status);
            if (status == 0)
            {
                this.usbIOInterface.SetConfiguration(ConfigurationIndex, out status);
            }

            if (status == 0)
            {
                this.usbIOResponsePipe = new USBIOInterfaceClass();
                this.usbIOResponsePipe.ReadComplete += this.OnResponsePipeReadComplete;
                this.usbIOResponsePipe.Bind(deviceNumber, ResponsePipeAddress, out status);
            }

            if (status == 0)
            {
                // The getter also refreshes the cached size OnResponsePipeReadComplete sizes its
                // buffer with.
                this.usbIOResponsePipe.StartReading(this.ResponsePipeBufferSize, this.ResponsePipeNumberOfBuffers, MaxErrorCount, out status);
            }

            if (status == 0)
            {
                this.usbIODataPipe = new USBIOInterfaceClass();
                this.usbIODataPipe.ReadComplete += this.DataPipeReadComplete;
                this.usbIODataPipe.Bind(deviceNumber, DataPipeAddress, out status);
            }

            if (status == 0)
            {
                this.usbIODataPipe.StartReading(DataPipeBufferSize, DataPipeNumberOfBuffers, MaxErrorCount, out status);
            }

            if (status == 0)
            {
                this.usbIOWritePipe = new USBIOInterfaceClass();
                this.usbIOWritePipe.WriteComplete += this.OnWriteComplete;
                this.usbIOWritePipe.WriteStatusAvailable += this.OnDeviceWriteStatusAvailable;
                this.usbIOWritePipe.Bind(deviceNumber, WritePipeAddress, out status);
            }

            if (status != 0)
            {
                Debug.LogError(1, "Setting up the pipes failed. " + this.usbIOInterface.ErrorText(status));
            }

            return status;
        }
    }
}
