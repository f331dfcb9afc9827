namespace Velvivel.IC.Lumen
{
    using System;
    using Utility;
    using LogLevel = Utility.Debug.LogLevel;

    /// <summary>
    /// Opening and closing: finds the Lumen with the wanted serial number on the USBIO bus, binds the
    /// response, data and write pipes and starts reading; closing stops and unbinds them again.
    /// </summary>
    internal partial class LumenDevice
    {
        /// <summary>
        /// Driver interface the USBIO devices are enumerated under.
        /// </summary>
        private const string UsbioInterfaceGuid = "{1041A00E-934D-47b2-8886-DAFF452BD30C}";
        private const int NumberOfResponseBuffers = 2;
        private const int MaxErrorCount = 5;
        /// <summary>
        /// Largest transfer on the interface, as the VA detector's UsbIo adds it.
        /// </summary>
        private const int MaxTransferSize = 4096;

        /// <summary>
        /// Opens the first Lumen (product 0x28 or 0x3C) whose serial number is serialNumber. Returns
        /// false, leaving IsConnected false, when there is none or a pipe cannot be started.
        /// </summary>
        public bool OpenDevice(string serialNumber)
        {
            Debug.GetInstance().Log(LogLevel.Debug, "serialNumber=" + serialNumber);
            try
            {
                if (this.usbIODevice == null)
                {
                    this.usbIODevice = new USBIOCOMLib.USBIOInterfaceClass();
                }

                int numberOfDevices;
                this.usbIODevice.EnumerateDevices(UsbioInterfaceGuid, out numberOfDevices);
                for (int deviceNumber = 0; deviceNumber < numberOfDevices; deviceNumber++)
                {
                    int error;
                    this.usbIODevice.OpenDevice(deviceNumber, out error);
                    if (error != Success)
                    {
                        Debug.GetInstance().LogError(LogLevel.Debug, "usbIODevice.OpenDevice failed. " + this.usbIODevice.ErrorText(error));
                        continue;
                    }

                    string foundSerialNumber = string.Empty;
                    // The configuration holds the descriptor's hex serial in decimal (as 012's GetUSBDevices gives it).
                    if (this.IsTargetedDevice(ref foundSerialNumber) && (foundSerialNumber == serialNumber
                        || (int.TryParse(foundSerialNumber, System.Globalization.NumberStyles.HexNumber, null, out int hexSerial) && hexSerial.ToString() == serialNumber)))
                    {
                        this.GetVersion();
                        this.GetDeviceOptions();
                        this.GetDevicePowerState();
                        if (this.StartPipes(deviceNumber))
                        {
                            this.RaiseConnectionChanged(true, Success);
                            return true;
                        }

                        this.StopPipes();
                    }

                    this.usbIODevice.CloseDevice();
                }

                Debug.GetInstance().LogError(LogLevel.Debug, $"No Lumen with serial number {serialNumber} among {numberOfDevices} USBIO devices.");
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(LogLevel.Debug, "{0}", ex);
            }

            return false;
        }

        /// <summary>
        /// Stops and unbinds the pipes and closes the device. With disposeDevice the USBIO objects
        /// are released as well.
        /// </summary>
        public void CloseDevice(bool disposeDevice)
        {
            Debug.GetInstance().Log(LogLevel.Debug, "disposeDevice=" + disposeDevice);
            try
            {
                this.StopPipes();
                this.usbIODevice?.CloseDevice();
                this.RaiseConnectionChanged(false, Success);
                if (disposeDevice)
                {
                    this.DisposeDevice();
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(LogLevel.Debug, "{0}", ex);
            }
        }

        /// <summary>
        /// Sets the configuration, binds the three pipes of the opened device and starts reading
        /// the response and data pipes. The write pipe is started by the first write.
        /// </summary>
        private bool StartPipes(int deviceNumber)
        {
            int error;
            this.usbIODevice.AddInterface(InterfaceIndex, 0, MaxTransferSize, out error);
            if (error == Success)
            {
                this.usbIODevice.SetConfiguration(ConfigurationIndex, out error);
            }

            if (error != Success)
            {
                Debug.GetInstance().LogError(LogLevel.Debug, "Configuring the device failed. " + this.usbIODevice.ErrorText(error));
                return false;
            }

            this.usbIOResponsePipe = new USBIOCOMLib.USBIOInterfaceClass();
            this.usbIOResponsePipe.ReadComplete += this.OnResponsePipeReadComplete;
            this.usbIODataPipe = new USBIOCOMLib.USBIOInterfaceClass();
            this.usbIODataPipe.ReadComplete += this.OnDataPipeReadComplete;
            this.usbIOWritePipe = new USBIOCOMLib.USBIOInterfaceClass();
            this.usbIOWritePipe.WriteComplete += this.OnWriteComplete;
            this.usbIOWritePipe.WriteStatusAvailable += this.OnDeviceWriteStatusAvailable;

            this.usbIOResponsePipe.Bind(deviceNumber, ResponsePipeAddress, out error);
            if (error == Success)
            {
                this.usbIOResponsePipe.StartReading(ResponsePipeBufferSize, NumberOfResponseBuffers, MaxErrorCount, out error);
            }

            if (error == Success)
            {
                this.usbIODataPipe.Bind(deviceNumber, DataPipeAddress, out error);
            }

            if (error == Success)
            {
                this.usbIODataPipe.StartReading(this.DataPipeBufferSize, this.DataPipeNumberOfBuffers, MaxErrorCount, out error);
            }

            if (error == Success)
            {
                this.usbIOWritePipe.Bind(deviceNumber, WritePipe1Address, out error);
            }

            if (error != Success)
            {
                Debug.GetInstance().LogError(LogLevel.Debug, "Starting the pipes failed. " + this.usbIODevice.ErrorText(error));
            }

            return error == Success;
        }

        private void StopPipes()
        {
            this.StopWriting();
            if (this.usbIOResponsePipe != null)
            {
                this.usbIOResponsePipe.StopReading();
                this.usbIOResponsePipe.Unbind();
                this.usbIOResponsePipe.ReadComplete -= this.OnResponsePipeReadComplete;
            }

            if (this.usbIODataPipe != null)
            {
                this.usbIODataPipe.StopReading();
                this.usbIODataPipe.Unbind();
                this.usbIODataPipe.ReadComplete -= this.OnDataPipeReadComplete;
            }

            if (this.usbIOWritePipe != null)
            {
                this.usbIOWritePipe.Unbind();
                this.usbIOWritePipe.WriteComplete -= this.OnWriteComplete;
                this.usbIOWritePipe.WriteStatusAvailable -= this.OnDeviceWriteStatusAvailable;
            }
        }
    }
}
