/*
 * Drives an instrument attached through the USBIO COM library: a write pipe carries ASCII query
 * commands, a response pipe returns their replies, and a data pipe hands raw buffers to
 * subscribers. Every query follows one pattern: StartWriting opens the write pipe once, WriteData
 * sends the text, and OnResponsePipeReadComplete, when called, reads the reply. ParseResponseData
 * then appends the value after '=' to responsesList and signals
 * responsePipeCompleteAutoResetEvent, which the querying method waits on for ResponsePipeTimeout
 * before taking the last list entry. AddMSBDevices, AddEluentPMSensors, UpdateEluentLevelSensors
 * and SetInputSignals turn those replies into entries of an Instrument configuration, and
 * WaitForIdle polls the status until its top four bits read 1. ManualResetEvents act as flags for
 * acquisition, opening and write-pipe state, and Dispose wakes waiters, releases the COM pipe
 * objects and then disposes the events.
 */
namespace Velvivel.IC.RCNet.EluentPM
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Threading;

    using Agilent.RapidControl.Types;

    using Velvivel.IC.Method.Instruments;
    using Velvivel.IC.RCNet.Helper;
    using Velvivel.IC.RCNet.USB;

    using Microsoft.Win32;

    using USBIOCOMLib;

    /// <summary>
    /// Class responsible for communication with the USBIO module.
    /// </summary>
    public partial class EluentPMDevice : IDisposable, IDevice
    {
        #region Constants and Fields

        /// <summary>
        /// Global mask constant.
        /// </summary>
        internal const long GLOBAL_MASK = 0xF0000000;

        /// <summary>
        /// Global shift constant.
        /// </summary>
        internal const int GLOBAL_SHIFT = 28;

        private const byte DataPipeAddress = 130;

        /// <summary>
        /// Size of each data-pipe read buffer in DataPipeReadComplete, and the default response
        /// buffer size when the registry holds no ResponsePipeBufferSize value.
        /// </summary>
        private const int DataPipeBufferSize = 512;

        //// ReSharper disable once InconsistentNaming
        private const string VelvivelRegistryKeyString = @"Software\Waters\Empower\VelvivelIC";

        private const byte ResponsePipeAddress = 132;

        /// <summary>
        /// Milliseconds each query method waits on responsePipeCompleteAutoResetEvent before
        /// treating the reply as missing; every query in this class shares this 200 ms limit.
        /// </summary>
        private const int ResponsePipeTimeout = 200;

        private const int StopSyncWritingDelay = 100;

        /// <summary>
        /// Pause in StopWriting between stopping the pipe and clearing the started flag, so a
        /// following StartWriting on the same thread comes at least 100 ms after the stop.
        /// </summary>
        private const int StopWritingDelay = 100;

        /// <summary>
        /// Tag passed with every WriteData call on the write pipe; OnDeviceWriteStatusAvailable
        /// compares the reported context against it and logs a mismatch.
        /// </summary>
        private const int SUserContext = 0x12BABE34;

        private const int True = 1;

        //// ReSharper disable once InconsistentNaming
        private const int WriteCompletedTimeout = 1000;

        private const byte WritePipeAddress = 3;

        /// <summary>
        /// Constant int WritePipeBufSize.
        /// </summary>
        private const int WritePipeBufSize = 512;

        /// <summary>
        /// Constant int ConfigurationIndex.
        /// </summary>
        private const int ConfigurationIndex = 0;

        /// <summary>
        /// Constant int InterfaceIndex.
        /// </summary>
        private const int InterfaceIndex = 0;

        /// <summary>
        /// The USB IO interface.
        /// </summary>
        private readonly USBIOInterfaceClass usbIOInterface;

        /// <summary>
        /// Used as a boolean: set after a successful AcquireDevice and tested with WaitOne(0), so
        /// acquisition happens once and ReleaseAndCloseDevice releases only what was acquired.
        /// </summary>
        private readonly ManualResetEvent isDeviceAcquired = new ManualResetEvent(false);
        /// <summary>
        /// Flag tested by ReleaseAndCloseDevice to decide whether CloseDevice is needed; it is
        /// reset after closing.
        /// </summary>
        private readonly ManualResetEvent isDeviceOpened = new ManualResetEvent(false);

        /// <summary>
        /// Signalled by ParseResponseData after each response-pipe read; as an AutoResetEvent it
        /// wakes one waiting query and rearms, so a signal that arrives with no waiter stays set
        /// and satisfies the next WaitOne at once.
        /// </summary>
        private readonly AutoResetEvent responsePipeCompleteAutoResetEvent = new AutoResetEvent(false);

        /// <summary>
        /// Replies parsed from the response pipe; it is filled on the read-complete path, cleared
        /// before most queries and read from its last entry afterwards.
        /// </summary>
        private readonly List<string> responsesList = new List<string>();
        /// <summary>
        /// Flag meaning the write pipe's StartWriting succeeded and StopWriting has not run since;
        /// StartWriting and StopWriting test it with WaitOne(0), which makes both calls idempotent.
        /// </summary>
        private readonly ManualResetEvent startWritingWasCalled = new ManualResetEvent(false);
        /// <summary>
        /// Set by OnWriteComplete; the write methods wait on it for up to WriteCompletedTimeout
        /// after sending data and only log when the wait times out.
        /// </summary>
        private readonly AutoResetEvent writeCompletedAutoResetEvent = new AutoResetEvent(false);

        /// <summary>
        /// Length of the buffer OnResponsePipeReadComplete allocates for each read; starts at 512.
        /// </summary>
        private int cachedResponsePipeBufferSize = DataPipeBufferSize;

        private int dataPipeFIFOSize;

        private int responsePipeFIFOSize;

        /// <summary>
        /// Pipe objects for raw reads, reply reads and command writes; DisposeDevice releases each
        /// and sets it to null.
        /// </summary>
        private USBIOInterfaceClass usbIODataPipe;

        private USBIOInterfaceClass usbIOResponsePipe;

        private USBIOInterfaceClass usbIOWritePipe;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="EluentPMDevice" /> class.
        /// </summary>
        /// <param name="usbIOInterface">
        /// The usb io interface.
        /// </param>
        public EluentPMDevice(USBIOInterfaceClass usbIOInterface)
        {
            // Kept for acquire, release, close and error-text calls; this class does not create
            // it.
            this.usbIOInterface = usbIOInterface;
        }

        #endregion

        #region Public Events

        /// <summary>
        /// The connection changed event handler.
        /// </summary>
        /// <param name="info">
        /// The usb io error code.
        /// </param>
        public delegate void ConnectionChangedHandler(ConnectionInfo info);

        /// <summary>
        /// The connection changed event.
        /// </summary>
        public event ConnectionChangedHandler ConnectionChanged;

        #endregion

        #region Delegates

        /// <summary>
        /// Read complete event handler.
        /// </summary>
        /// <param name="buffer">
        /// The buffer.
        /// </param>
        /// <param name="count">
        /// The count.
        /// </param>
        internal delegate void ReadCompleteEventHandler(byte[] buffer, int count);

        #endregion

        #region Public Properties

        /// <summary>
        /// Persisted in HKCU under VelvivelRegistryKeyString; only the setter is visible outside
        /// the class, and the getter reads the registry on every call.
        /// </summary>
        internal int ResponsePipeBufferSize
        {
            private get
            {
                // Stays 512 when the key or the value is missing.
                var value = DataPipeBufferSize;
                RegistryKey registryKey = null;
                try
                {
                    registryKey = Registry.CurrentUser.OpenSubKey(VelvivelRegistryKeyString, false);
                    var val = registryKey?.GetValue("ResponsePipeBufferSize");
                    if (val != null)
                    {
                        // Unboxing cast: the stored value must be a DWORD, which is what the
                        // setter writes for an int; any other registry type throws
                        // InvalidCastException here.
                        value = (int)val;
                    }
                }
                finally
                {
                    registryKey?.Close();
                }

                // Updating the cache here is what makes a new registry value reach
                // OnResponsePipeReadComplete; storing through the setter alone does not change the
                // cache.
                this.cachedResponsePipeBufferSize = value;
                return this.cachedResponsePipeBufferSize;
            }
            set
            {
                RegistryKey registryKey = null; 
                try
                {
                    // Writable open; when the key is missing it is created and then opened again
                    // writable before the value is stored.
                    registryKey = Registry.CurrentUser.OpenSubKey(VelvivelRegistryKeyString, true);
                    if (registryKey == null)
                    {
                        registryKey = Registry.CurrentUser.CreateSubKey(VelvivelRegistryKeyString, RegistryKeyPermissionCheck.ReadSubTree);
                        registryKey = Registry.CurrentUser.OpenSubKey(VelvivelRegistryKeyString, true);
                    }

                    if (registryKey == null)
                    {
                        // Returns without storing and without raising when the key still cannot be
                        // opened.
                        return;
                    }

                    registryKey.SetValue("ResponsePipeBufferSize", value);
                }
                finally
                {
                    registryKey?.Close();
                }
            }
        }

        internal int ResponsePipeNumberOfBuffers
        {
            private get
            {
                // Defaults to two buffers when nothing is stored; unlike ResponsePipeBufferSize,
                // no cached copy is kept.
                var numberOfBuffers = 2;
                RegistryKey subKey = null;
                try
                {
                    subKey = Registry.CurrentUser.OpenSubKey(VelvivelRegistryKeyString, false);
                    var val = subKey?.GetValue("ResponsePipeNumberOfBuffers");
                    if (val != null)
                    {
                        numberOfBuffers = (int)val;
                    }
                }
                finally
                {
                    subKey?.Close();
                }

                return numberOfBuffers;
            }
            set
            {
                RegistryKey subKey = null;
                try
                {
                    subKey = Registry.CurrentUser.OpenSubKey(VelvivelRegistryKeyString, true);
                    if (subKey == null)
                    {
                        subKey = Registry.CurrentUser.CreateSubKey(VelvivelRegistryKeyString, RegistryKeyPermissionCheck.ReadSubTree);
                        subKey = Registry.CurrentUser.OpenSubKey(VelvivelRegistryKeyString, true);
                    }

                    if (subKey == null)
                    {
                        return;
                    }

                    subKey.SetValue("ResponsePipeNumberOfBuffers", value);
                }
                finally
                {
                    subKey?.Close();
                }
            }
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// The dispose.
        /// </summary>
        public void Dispose()
        {
            // Signalling both completion events first releases any thread blocked in a write or
            // query wait before the pipes are released and the events disposed.
            this.writeCompletedAutoResetEvent.Set();
            this.responsePipeCompleteAutoResetEvent.Set();
            this.DisposeDevice();

            this.startWritingWasCalled.Set();
            // After this point any Set or WaitOne on these events throws ObjectDisposedException,
            // so no method of this class may run after Dispose.
            this.startWritingWasCalled.Dispose();
            this.writeCompletedAutoResetEvent.Dispose();
            this.responsePipeCompleteAutoResetEvent.Dispose();
            this.isDeviceAcquired.Dispose();
            this.isDeviceOpened.Dispose();
        }

        #endregion

        #region Methods

        /// <summary>
        /// The data pipe read complete event handler.
        /// </summary>
        internal event ReadCompleteEventHandler DataPipeReadCompleteEvent;

        /// <summary>
        /// The response pipe read complete event handler.
        /// </summary>
        internal event ReadCompleteEventHandler ResponsePipeReadCompleteEvent;

        /// <summary>
        /// The write.
        /// </summary>
        /// <param name="byteArray">
        /// The byte array.
        /// </param>
        internal void Write(Array byteArray)
        {
            // Sends through a write pipe that must already be started, since no StartWriting or
            // StopWriting happens here; a null usbIOWritePipe surfaces as an RCFatalException.
            try
            {
                // Empty input returns before any pipe call.
                if (byteArray.Length <= 0)
                {
                    return;
                }

                int status;
                this.usbIOWritePipe.WriteData(ref byteArray, SUserContext, out status);
                // Status 0 is followed by a wait for OnWriteComplete's signal; a timeout is logged
                // and the method still returns normally.
                if (status == 0)
                {
                    if (!this.writeCompletedAutoResetEvent.WaitOne(WriteCompletedTimeout))
                    {
                        Debug.Log(1, $"Timeout of writeComplete.WaitOne({WriteCompletedTimeout})");
                    }

                    return;
                }

                // A nonzero status is logged with the library's error text and the method returns
                // without raising.
                var errorText = this.usbIOWritePipe.ErrorText(status);
                Debug.Log(1, errorText ?? "");
            }
            catch (Exception ex)
            {
                // Every exception, a null pipe included, leaves as RCFatalException wrapping the
                // original.
                throw new RCFatalException(ex);
            }
        }

        internal void WriteData(string command)
        {
            Debug.Log(1, "WriteData (" + command + ")");
            try
            {
                var asciiArray = new byte[command.Length + 1];
                var index = 0;
                foreach (var t in command)
                {
                    // The cast keeps only the low 8 bits of each UTF-16 char, so characters above
                    // 255 are truncated rather than encoded.
                    asciiArray[index] = (byte)t;
                    index++;
                }

                this.Write(asciiArray);
            }
            catch (Exception ex)
            {
                // Exceptions from Write are already RCFatalException, so they arrive here wrapped
                // twice.
                throw new RCFatalException(ex);
            }
        }

        /// <summary>
        /// The write data.
        /// </summary>
        /// <param name="byteArray">
        /// The byte array.
        /// </param>
        internal void WriteData(Array byteArray)
        {
            // Restarts the write pipe around each call: a running session is stopped, with its 100
            // ms pause, and a new one started before sending, then stopped again after a
            // successful write. A null pipe makes the whole call a no-op.
            try
            {
                if (this.usbIOWritePipe != null)
                {
                    this.StopWriting();
                    if (this.StartWriting(WritePipeBufSize))
                    {
                        // An empty array leaves the freshly started pipe running.
                        if (byteArray.Length > 0)
                        {
                            int status;
                            this.usbIOWritePipe.WriteData(ref byteArray, SUserContext, out status);
                            if (status == 0)
                            {
                                if (!this.writeCompletedAutoResetEvent.WaitOne(WriteCompletedTimeout))
                                {
                                    Debug.Log(1, $"Timeout of writeComplete.WaitOne({WriteCompletedTimeout})");
                                }

                                this.StopWriting();
                            }
                            else
                            {
                                // On a nonzero status only the error is logged and the pipe is
                                // left started.
                                var errorText = this.usbIOWritePipe.ErrorText(status);
                                Debug.LogError(1, errorText);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new RCFatalException(ex);
            }
        }

        /// <summary>
        /// Same sequence as WriteData(Array), except that a successful write does not stop the
        /// pipe, so the session stays open for following writes.
        /// </summary>
        internal void WriteLotsOfData(Array byteArray)
        {
            try
            {
                if (this.usbIOWritePipe != null)
                {
                    this.StopWriting();
                    if (this.StartWriting(WritePipeBufSize))
                    {
                        if (byteArray.Length > 0)
                        {
                            int status;
                            this.usbIOWritePipe.WriteData(ref byteArray, SUserContext, out status);
                            if (status == 0)
                            {
                                if (!this.writeCompletedAutoResetEvent.WaitOne(WriteCompletedTimeout))
                                {
                                    Debug.Log(1, $"Timeout of writeComplete.WaitOne({WriteCompletedTimeout})");
                                }

                                if (status != 0)
                                {
                                    var errorText = this.usbIOWritePipe.ErrorText(status);
                                    Debug.LogError(1, errorText);
                                }
                            }
                            else
                            {
                                var errorText = this.usbIOWritePipe.ErrorText(status);
                                Debug.LogError(1, errorText);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new RCFatalException(ex);
            }
        }

        /// <summary>
        /// Returns the top four bits of a decimal status value, or 0 when the text is not an int.
        /// Example: "268435456" (0x10000000) gives 1, and "-1" gives 15 because the int is
        /// sign-extended to long before masking with 0xF0000000.
        /// </summary>
        private static int CalculateSystemStateValue(string value)
        {
            Debug.LogFormat(1, string.Empty);
            var result = 0;
            try
            {
                // TryParse makes a reply outside the int range or with letters yield 0 instead of
                // an exception.
                if (int.TryParse(value, out var decimalStatus))
                {
                    result = (int)((decimalStatus & GLOBAL_MASK) >> GLOBAL_SHIFT);
                }
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(1, $"{ex}");
            }

            Debug.LogFormat(1, $"result={result}");
            return result;
        }

        /// <summary>
        /// Turns a decimal reply into a 32-bit BitArray, or null when it does not parse as int.
        /// BitConverter uses machine byte order; on little-endian hardware bit i of the array is
        /// bit i of the value, so "48" sets bits 4 and 5.
        /// </summary>
        private static BitArray GetBytes(string value)
        {
            if (int.TryParse(value, out var decimalValue))
            {
                return new BitArray(BitConverter.GetBytes(decimalValue));
            }

            return null;
        }

        /// <summary>
        /// The device is acquired only while the flag is clear, and only a zero status sets the
        /// flag; when no call is made, status keeps the device-not-found code.
        /// </summary>
        private void AcquireDevice(out int status)
        {
            status = (int)USBIOCOM_ERR_CODES.USBIOCOM_ERR_DEVICE_NOT_FOUND;
            if (!this.isDeviceAcquired.WaitOne(0))
            {
                this.usbIOInterface.AcquireDevice(out status);
                if (status == 0)
                {
                    this.isDeviceAcquired.Set();
                    Debug.Log(1, "usbIOInterface.AcquireDevice succeeded");
                }
            }
        }

        /// <summary>
        /// Queries one value, hands the last reply to SetInputSignals, and returns false when
        /// StartWriting fails or no reply arrives within ResponsePipeTimeout.
        /// </summary>
        private bool AddEluentPMSensors(Instrument liveInstrumentConfiguration)
        {
            var result = true;

            if (this.StartWriting(WritePipeBufSize))
            {
                this.responsesList.Clear();

                this.WriteData($"0.0.8004.0=$Q");
                var responseWasReceived = this.responsePipeCompleteAutoResetEvent.WaitOne(ResponsePipeTimeout);
                if (responseWasReceived)
                {
                    // A signal with an empty list, from a reply without a line ending, still
                    // counts as success but adds no sensors.
                    if (this.responsesList.Count > 0)
                    {
                        var value = this.responsesList[this.responsesList.Count - 1];
                        this.SetInputSignals(liveInstrumentConfiguration, value);
                    }
                }
                else
                {
                    Debug.Log(1, $"Failed to receive response within {ResponsePipeTimeout} milliseconds.");
                    result = false;
                }
                
            }
            else
            {
                Debug.Log(1, "StartWriting failed.");
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Scans MSB ports 1 to 3: a port whose serial reply and ExV reply both differ from "0"
        /// becomes an InstrumentMsbDevice, unless the configuration already holds one at that
        /// index. DeviceId counts only devices added in this call, so units found on ports 1 and 3
        /// get 0 and 1.
        /// </summary>
        private bool AddMSBDevices(Instrument liveInstrumentConfiguration)
        {
            var result = true;
            var deviceId = 0;
            if (this.StartWriting(WritePipeBufSize))
            {
                const int firstIndex = 1;
                const int lastIndex = 3;

                for (var msbPortIndex = firstIndex; msbPortIndex <= lastIndex; msbPortIndex++)
                {
                    this.responsesList.Clear();
                    this.WriteData($"0.SYS.Info.Assembly.DosUnits.{msbPortIndex}.Serial=$Q");
                    // A missing serial reply marks the scan failed, yet the remaining ports are
                    // still queried.
                    var responseWasReceived = this.responsePipeCompleteAutoResetEvent.WaitOne(ResponsePipeTimeout);
                    if (responseWasReceived)
                    {
                        if (this.responsesList.Count > 0)
                        {
                            var serialNumber = this.responsesList[this.responsesList.Count - 1];
                            if (serialNumber != "0")
                            {
                                this.responsesList.Clear();
                                this.WriteData($"0.SYS.Info.Assembly.DosUnits.{msbPortIndex}.ExV=$Q");

                                var dosinoWasReceived = this.responsePipeCompleteAutoResetEvent.WaitOne(ResponsePipeTimeout);
                                // A missing ExV reply skips this port without changing result.
                                if (dosinoWasReceived && this.responsesList.Count > 0)
                                {
                                    var value = this.responsesList[this.responsesList.Count - 1];
                                    if (value != "0")
                                    {
                                        this.responsesList.Clear();

                                        // Existing entries are never replaced, so a repeated scan
                                        // keeps the earlier serial and volume.
                                        if (!liveInstrumentConfiguration.MsbDevices.Exists(msb => msb.Index == msbPortIndex))
                                        {
                                            // Description numbers the port one higher than Index,
                                            // so port 1 is described as "Dosino(MSB 2)"; Volume
                                            // keeps the raw ExV text, which
                                            // UpdateEluentLevelSensors later parses as int.
                                            liveInstrumentConfiguration.MsbDevices.Add(
                                                new InstrumentMsbDevice
                                                {
                                                    Index = msbPortIndex,
                                                    Type = "800",
                                                    Description = $"Dosino(MSB {msbPortIndex + 1})",
                                                    Name = "DosUnits",
                                                    Serial = serialNumber,
                                                    DeviceId = deviceId++,
                                                    Volume = value
                                                });
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        Debug.Log(1, $"Failed to receive response within {ResponsePipeTimeout} milliseconds.");
                        result = false;
                    }
                }

                this.WriteData($"0.SYS.Info.Assembly.RemBox.0.Type=$Q");
                var responseResult = this.responsePipeCompleteAutoResetEvent.WaitOne(ResponsePipeTimeout);
                if (responseResult)
                {
                    if (this.responsesList.Count > 0)
                    {
                        var remBoxType = this.responsesList[this.responsesList.Count - 1];
                        // On a reply of "770" the sensor query runs and its return value replaces
                        // result, including any false set during the port loop.
                        if (remBoxType == "770")
                        {
                            result = this.AddEluentPMSensors(liveInstrumentConfiguration);
                        }
                    }
                }
                else
                {
                    Debug.Log(1, $"Failed to receive response within {ResponsePipeTimeout} milliseconds.");
                    result = false;
                }
                
            }
            else
            {
                Debug.Log(1, "StartWriting failed.");
                result = false;
            }

            return result;
        }

        /// <summary>
        /// The on data pipe read complete.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        private void DataPipeReadComplete(object sender)
        {
            // Reads one buffer of up to DataPipeBufferSize bytes; subscribers receive the whole
            // array together with count and must use only the first count bytes.
            try
            {
                Array buffer = new byte[DataPipeBufferSize];

                int status;
                int count;
                this.usbIODataPipe.ReadData(ref buffer, out count, out status);
                if (status == 0)
                {
                    Debug.Log(1, $"DataPipe.ReadData: {count} Bytes data received");

                    var hex = Misc.ConvertByteArrayToHex(buffer, count, 0);
                    Debug.Log(1, "DataPipe.ReadData [ByteArrayToHex =" + hex + "]");

                    this.RaiseDataPipeReadComplete((byte[])buffer, count);
                }
                else
                {
                    // A failed read is reported as a connection change carrying the raw status,
                    // which the response and write paths do not do.
                    var errorMessage = this.usbIODataPipe.ErrorText(status);
                    Debug.Log(1, errorMessage);
                    this.RaiseConnectionChanged(status);
                }
            }
            catch (Exception ex)
            {
                throw new RCFatalException(ex);
            }
        }

        /// <summary>
        /// The dispose device.
        /// </summary>
        private void DisposeDevice()
        {
            if (Environment.OSVersion.Platform == PlatformID.Win32NT) SafeNativeMethods.CoFreeUnusedLibraries();

            // FinalReleaseComObject drops the wrapper's reference count to zero at once rather
            // than by one, and the field is then nulled so the released object cannot be reused.
            if (this.usbIODataPipe != null)
            {
                if (Marshal.IsComObject(this.usbIODataPipe)) Marshal.FinalReleaseComObject(this.usbIODataPipe);
                this.usbIODataPipe = null;
            }

            if (this.usbIOResponsePipe != null)
            {
                if (Marshal.IsComObject(this.usbIOResponsePipe)) Marshal.FinalReleaseComObject(this.usbIOResponsePipe);
                this.usbIOResponsePipe = null;
            }

            // With the write pipe nulled, WriteData(Array) and WriteLotsOfData become no-ops while
            // Write throws RCFatalException.
            if (this.usbIOWritePipe != null)
            {
                if (Marshal.IsComObject(this.usbIOWritePipe)) Marshal.FinalReleaseComObject(this.usbIOWritePipe);
                this.usbIOWritePipe = null;
            }

            // Forces a collection and waits for finalizers so that remaining COM wrappers are
            // finalized now instead of at an arbitrary later collection.
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

        /// <summary>
        /// Returns true whenever a reply signal arrives, even when nothing was parsed, in which
        /// case firmwareReplyType stays empty; otherwise it takes the last list entry.
        /// </summary>
        private bool GetFirmwareReplyType(out string firmwareReplyType)
        {
            firmwareReplyType = string.Empty;
            if (this.StartWriting(WritePipeBufSize))
            {
                this.WriteData($"0.0.111.0=$Q");
                var responseResult = this.responsePipeCompleteAutoResetEvent.WaitOne(ResponsePipeTimeout);
                if (responseResult)
                {
                    if (this.responsesList.Count > 0)
                    {
                        Debug.Log(5, "ParseResponsePipeData: [response = " + this.responsesList[this.responsesList.Count - 1] +"]");
                        firmwareReplyType = this.responsesList[this.responsesList.Count - 1];
                    }
                }
                else
                {
                    Debug.Log(1, $"Failed to receive response within {ResponsePipeTimeout} milliseconds.");
                    return false;
                }
                    
            }
            else
            {
                Debug.Log(1, "StartWriting failed.");
                return false;
            }

            return true;
        }

        /// <summary>
        /// The on device write status available.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        private void OnDeviceWriteStatusAvailable(object sender)
        {
            Debug.Log(1, "OnDeviceWriteStatusAvailable");

            // Checks that the completed write carries SUserContext; a mismatch or a nonzero status
            // is only logged.
            try
            {
                int userContext;
                int status;
                this.usbIOWritePipe.GetWriteStatus(out userContext, out status);
                if (status == 0)
                {
                    if (userContext != SUserContext)
                    {
                        Debug.Log(1, $"Error verifying user context, expected: {SUserContext:X} found: {userContext:X}");
                    }
                }
                else
                {
                    var errorText = this.usbIOResponsePipe.ErrorText(status);
                    Debug.Log(1, errorText);
                }
            }
            catch (Exception ex)
            {
                throw new RCFatalException(ex);
            }
        }

        /// <summary>
        /// The response pipe read complete event handler.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        private void OnResponsePipeReadComplete(object sender)
        {
            Debug.Log(1, "ResponsePipeComplete");

            // A successful read goes through RaiseResponsePipeReadComplete, which parses before
            // notifying subscribers; a failed read is logged and neither parsed nor signalled, so
            // the waiting query runs into its timeout.
            try
            {
                Array buffer = new byte[this.cachedResponsePipeBufferSize];

                int status;
                int count;
                this.usbIOResponsePipe.ReadData(ref buffer, out count, out status);

                if (status == 0)
                {
                    var hex = Misc.ConvertByteArrayToHex(buffer, count, 0);
                    Debug.Log(1, $"ResponsePipe.ReadData: [Bytes data received = {count}] - [ByteArrayToHex = {hex}] ");

                    this.RaiseResponsePipeReadComplete((byte[])buffer, count);
                }
                else
                {
                    var errorMessage = this.usbIOResponsePipe.ErrorText(status);
                    Debug.Log(1, errorMessage);
                }
            }
            catch (Exception ex)
            {
                throw new RCFatalException(ex);
            }
        }

        /// <summary>
        /// The on write complete.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        private void OnWriteComplete(object sender)
        {
            Debug.Log(1, "OnWriteComplete");

            try
            {
                // Releases the waiting writer first; the sleep then holds the calling thread
                // another 50 ms before it returns.
                this.writeCompletedAutoResetEvent.Set();
                Thread.Sleep(50);
            }
            catch (Exception ex)
            {
                throw new RCFatalException(ex);
            }
        }

        /// <summary>
        /// Keeps only the first CRLF-terminated line and, when it contains '=', only the text
        /// between the first and second '='. Examples: "X=42\r\nY=7\r\n" adds "42", "42\r\n" adds
        /// "42", and "a=b=c\r\n" adds "b".
        /// </summary>
        private void ParseResponseData(byte[] buffer, int count)
        {
            try
            {
                var response = Encoding.ASCII.GetString(buffer, 0, count);
                Debug.Log(3, "response before split=" + response);
                var endOfLine = response.IndexOf("\r\n", StringComparison.Ordinal);
                
                // A line ending at index 0, or none at all, adds nothing, yet the event below is
                // still set, which is why callers check Count before reading.
                if (endOfLine > 0)
                {
                    response = response.Substring(0, endOfLine);
                    var responseArray = response.Split('=');
                    if (responseArray.Length > 1)
                    {
                        response = responseArray[1];
                    }

                    Debug.Log(3, "response after split=" + response);
                    this.responsesList.Add(response);
                }

                // Set after every successful decode, also when nothing was added; a decode failure
                // is logged and leaves the event unset.
                this.responsePipeCompleteAutoResetEvent.Set();
            }
            catch (Exception ex)
            {
                Debug.LogError(1, $"{ex}");
            }
        }

        /// <summary>
        /// The raise connection changed.
        /// </summary>
        /// <param name="error">
        /// The error.
        /// </param>
        private void RaiseConnectionChanged(int error)
        {
            this.ConnectionChanged?.Invoke(new ConnectionInfo { ErrorCode = error });
        }

        /// <summary>
        /// The raise data pipe read complete.
        /// </summary>
        /// <param name="buffer">
        /// The buffer.
        /// </param>
        /// <param name="count">
        /// The count.
        /// </param>
        private void RaiseDataPipeReadComplete(byte[] buffer, int count)
        {
            this.DataPipeReadCompleteEvent?.Invoke(buffer, count);
        }

        /// <summary>
        /// The raise response pipe read complete.
        /// </summary>
        /// <param name="buffer">
        /// The buffer.
        /// </param>
        /// <param name="count">
        /// The count.
        /// </param>
        private void RaiseResponsePipeReadComplete(byte[] buffer, int count)
        {
            // Parsing runs before subscribers are invoked, so a query waiting on
            // responsePipeCompleteAutoResetEvent can resume before ResponsePipeReadCompleteEvent
            // handlers have run.
            this.ParseResponseData(buffer, count);
            this.ResponsePipeReadCompleteEvent?.Invoke(buffer, count);
        }

        /// <summary>
        /// The release and close device.
        /// </summary>
        private void ReleaseAndCloseDevice()
        {
            // Release and close are each guarded by their flag and the flags are reset, so a
            // second call does nothing.
            if (this.isDeviceAcquired.WaitOne(0))
            {
                int status;
                this.usbIOInterface.ReleaseDevice(out status);
                Debug.Log(1, status != 0 ? "usbIOInterface.ReleaseDevice failed. " + this.usbIOInterface.ErrorText(status) : "usbIOInterface.ReleaseDevice succeeded");
                this.isDeviceAcquired.Reset();
            }

            if (this.isDeviceOpened.WaitOne(0))
            {
                this.usbIOInterface.CloseDevice();
                this.isDeviceOpened.Reset();
                Debug.Log(1, "usbIOInterface.CloseDevice succeeded");
            }
        }
 
        /// <summary>
        /// Builds a module with four level sensors, Index 1 to 4, from bits 4 to 7 of a decimal
        /// reply: bits 4 and 5 mark a sensor active when set, bits 6 and 7 when clear. Example:
        /// "48" makes all four active, while "0" makes only sensors 3 and 4 active.
        /// </summary>
        private void SetInputSignals(Instrument liveInstrumentConfiguration, string value)
        {
            try
            {
                // An unparsable reply gives null here; indexing it below throws, the catch logs
                // it, and the configuration is left unchanged.
                var byteArray = GetBytes(value);
                var epm = new EluentPModule
                {
                    EluentLevelSensors = new List<Velvivel.IC.Method.Instruments.Modules.EluentLevelSensor>()
                };

                for (var i = 4; i <= 7; i++)
                {
                    switch (i)
                    {
                        case 4:
                        case 5:
                            {
                                var state = byteArray[i] ? 1 : 0;

                                var inputSignal = new Velvivel.IC.Method.Instruments.Modules.EluentLevelSensor
                                {
                                    Active = state == 1,
                                    DeviceID = 0,
                                    Index = i - 3,
                                    Mode = Velvivel.IC.Method.Instruments.Modules.EluentLevelSensor.ProductionMode.Full,
                                    Monitoring = Velvivel.IC.Method.Instruments.Modules.EluentLevelSensor.MonitoringAction.RecordMessage,
                                };

                                epm.EluentLevelSensors.Add(inputSignal);
                            }

                            continue;
                        case 6:
                        case 7:
                            {
                                var state = byteArray[i] ? 0 : 1;

                                var inputSignal = new Velvivel.IC.Method.Instruments.Modules.EluentLevelSensor
                                {
                                    Active = state == 1,
                                    DeviceID = 0,
                                    Index = i - 3,
                                    Mode = Velvivel.IC.Method.Instruments.Modules.EluentLevelSensor.ProductionMode.Full,
                                    Monitoring = Velvivel.IC.Method.Instruments.Modules.EluentLevelSensor.MonitoringAction.RecordMessage,
                                };

                                epm.EluentLevelSensors.Add(inputSignal);
                            }

                            continue;
                        default:
                            continue;
                    }
                }

                // Replaces the serialized module on the existing InstrumentEluentPM, so that
                // object must already exist; UpdateEluentLevelSensors is the method here that
                // creates it.
                liveInstrumentConfiguration.InstrumentEluentPM.EluentProductionModule = epm.Xml();
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(1, "{0}", ex);
            }
        }

        /// <summary>
        /// Starts the write pipe with two buffers of bufferSize unless the started flag is already
        /// set, in which case it reports success without a call. With a null usbIOWritePipe the
        /// call is skipped, status stays 0 and the flag is still set.
        /// </summary>
        private bool StartWriting(int bufferSize)
        {
            const int numberOfBuffers = 2;

            var result = false;
            var status = 0;

            if (!this.startWritingWasCalled.WaitOne(0))
            {
                this.usbIOWritePipe?.StartWriting(bufferSize, numberOfBuffers, 0x05, 1, out status);
                if (status == 0)
                {
                    this.startWritingWasCalled.Set();
                    result = true;
                }
                else
                {
                    Debug.LogError(1, "usbIOWritePipe.StartWriting failed: " + this.usbIOWritePipe?.ErrorText(status));
                }
            }
            else
            {
                result = true;
            }

            return result;
        }

        private void StopWriting()
        {
            Debug.Log(1, "WritePipe Stop writing....");

            // Stops only a started pipe; the flag is reset after the pause, so a StartWriting from
            // another thread during the pause still sees the pipe as started. Exceptions are
            // printed to the console and rethrown unchanged.
            try
            {
                if (this.startWritingWasCalled.WaitOne(0))
                {
                    this.usbIOWritePipe?.StopWriting();
                    Thread.Sleep(StopWritingDelay);
                    this.startWritingWasCalled.Reset();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                throw;
            }
        }

        /// <summary>
        /// Rebuilds the configuration's eluent module from scratch: four short, monitoring-only
        /// slots, then slots 1 to 3 switched to production with a Dosino for each MSB device at
        /// that port index; slot 0 never receives a dosing device.
        /// </summary>
        private bool UpdateEluentLevelSensors(Instrument liveInstrumentConfiguration)
        {
            var result = true;

            try
            {
                // Clearing both first means that a failure below leaves InstrumentEluentPM null
                // and no extension modules.
                liveInstrumentConfiguration.ExtensionModules.Clear();
                liveInstrumentConfiguration.InstrumentEluentPM = null;

                var epm = new EluentPModule
                {
                    Dosinos = new List<Velvivel.IC.Method.Instruments.MSBDevices.Dosino>(),

                    RodLengths = new List<EluentPModule.EluentPMRodLength>
                    {
                        EluentPModule.EluentPMRodLength.Short,
                        EluentPModule.EluentPMRodLength.Short,
                        EluentPModule.EluentPMRodLength.Short,
                        EluentPModule.EluentPMRodLength.Short
                    },

                    Modes = new List<EluentPModule.EluentPMMode>
                    {
                        EluentPModule.EluentPMMode.MonitoringFull,
                        EluentPModule.EluentPMMode.MonitoringFull,
                        EluentPModule.EluentPMMode.MonitoringFull,
                        EluentPModule.EluentPMMode.MonitoringFull
                    },

                    MsbDevices = new List<EluentPModule.EluentPMMsbDevices>
                    {
                        EluentPModule.EluentPMMsbDevices.None,
                        EluentPModule.EluentPMMsbDevices.None,
                        EluentPModule.EluentPMMsbDevices.None,
                        EluentPModule.EluentPMMsbDevices.None
                    }
                };

                // Sensor Index runs 1 to 4 while list positions run 0 to 3, so MSB port n lands on
                // the sensor with Index n+1.
                for (var i = 0; i < 4; i++)
                {
                    var eluentPlevelSensor = new Velvivel.IC.Method.Instruments.Modules.EluentLevelSensor
                    {
                        Active = true,
                        Type = "Short",
                        DeviceID = 0,
                        DosingDevice = null,
                        Index = i + 1,
                        InstrumentID = 1,
                        Mode = Velvivel.IC.Method.Instruments.Modules.EluentLevelSensor.ProductionMode.Full,
                        Monitoring = Velvivel.IC.Method.Instruments.Modules.EluentLevelSensor.MonitoringAction.RecordMessage,
                        Dosinos = new List<Velvivel.IC.Method.Instruments.MSBDevices.Dosino>()
                    };

                    eluentPlevelSensor.Mode = Velvivel.IC.Method.Instruments.Modules.EluentLevelSensor.ProductionMode.Full;
                    epm.EluentLevelSensors.Add(eluentPlevelSensor);
                }

                for (var index = 0; index < liveInstrumentConfiguration.MsbDevices.Count; index++)
                {
                    Velvivel.IC.Method.Instruments.MSBDevices.Dosino dosino;
                    var device = liveInstrumentConfiguration.MsbDevices[index];
                    // Devices at any other index are ignored; int.Parse throws FormatException for
                    // non-numeric volume text, which ends the whole update with false.
                    switch (device.Index)
                    {
                        case 1:
                            epm.Modes[1] = EluentPModule.EluentPMMode.ProductionFull;
                            epm.MsbDevices[1] = EluentPModule.EluentPMMsbDevices.Dosino;

#pragma warning disable
                            dosino = Velvivel.IC.Method.Instruments.MSBDevices.Dosino.CreateNew(0,liveInstrumentConfiguration.FirmwareReplyType, device.DeviceId, device.Index, "DosUnit", device.Serial, "800", int.Parse(device.Volume));

                            epm.EluentLevelSensors[1].DosingDevice = dosino;
                            break;

                        case 2:
                            epm.Modes[2] = EluentPModule.EluentPMMode.ProductionFull;
                            epm.MsbDevices[2] = EluentPModule.EluentPMMsbDevices.Dosino;

#pragma warning disable
                            dosino = Velvivel.IC.Method.Instruments.MSBDevices.Dosino.CreateNew(0, liveInstrumentConfiguration.FirmwareReplyType, device.DeviceId, device.Index, "DosUnit", device.Serial, "800", int.Parse(device.Volume));

                            epm.EluentLevelSensors[2].DosingDevice = dosino;
                            break;

                        case 3:
                            epm.Modes[3] = EluentPModule.EluentPMMode.ProductionFull;
                            epm.MsbDevices[3] = EluentPModule.EluentPMMsbDevices.Dosino;

#pragma warning disable
                            dosino = Velvivel.IC.Method.Instruments.MSBDevices.Dosino.CreateNew(0,liveInstrumentConfiguration.FirmwareReplyType, device.DeviceId, device.Index, "DosUnit", device.Serial, "800", int.Parse(device.Volume));

                            epm.EluentLevelSensors[3].DosingDevice = dosino;
                            break;
                    }
                }

                // Every dosing device is shared: each sensor's Dosinos list receives all of them
                // in slot order, and epm.Dosinos receives each once. Example: Dosinos on ports 1
                // and 3 give every sensor the list [port 1, port 3].
                foreach (var levelSensor in epm.EluentLevelSensors)
                {
                    var dosingDevice = levelSensor.DosingDevice;
                    if (dosingDevice != null)
                    {
                        foreach (var eachSensor in epm.EluentLevelSensors)
                        {
                            eachSensor.Dosinos.Add(dosingDevice);
                        }

                        epm.Dosinos.Add(dosingDevice);
                    }
                }
                
                liveInstrumentConfiguration.InstrumentEluentPM = null;
                // The new object, with Index 0 and the serialized module, replaces any earlier
                // InstrumentEluentPM; SetInputSignals writes into this same object.
                liveInstrumentConfiguration.InstrumentEluentPM = new InstrumentInstrumentEluentPM { Index = 0, EluentProductionModule = epm.Xml() };

            }
            catch (Exception ex)
            {
                result = false;
                Debug.LogError(1, ex.Message);
            }

            return result;
        }

        /// <summary>
        /// Polls the status reply until its top four bits equal 1, a reply fails to arrive, or 301
        /// polls have run as counter falls from 300 to 0. Each poll sleeps 400 ms after its wait,
        /// so the sleeps alone add up to about 120 s.
        /// </summary>
        private bool WaitForIdle(out string errorMessage)
        {
            var result = true;
            errorMessage = string.Empty;

            var calculatedStatus = 0;
            var counter = 300;

            if (this.StartWriting(WritePipeBufSize))
            {
                // A reply that parses to another state, or a signal with no entry, keeps the loop
                // polling; only a missing reply stops it early with false.
                while (calculatedStatus != 1 && result && counter >= 0)
                {
                    this.responsesList.Clear();
                    this.WriteData($"0.SYS.Info.Status=$Q");
                    var responseResult = this.responsePipeCompleteAutoResetEvent.WaitOne(ResponsePipeTimeout);
                    if (responseResult)
                    {
                        if (this.responsesList.Count > 0)
                        {
                            var value = this.responsesList[this.responsesList.Count - 1];
                            calculatedStatus = CalculateSystemStateValue(value);
                            Debug.Log(1, $"status={calculatedStatus}");
                        }
                    }
                    else
                    {
                        errorMessage = $"Failed waiting for idle for  {120000} ms";
                        Debug.LogError(1, errorMessage);
                        result = false;
                    }

                    Thread.Sleep(400);
                    counter--;
                }
            }
            else
            {
                Debug.LogError(1, errorMessage);
                errorMessage = "StartWriting failed.";
                result = false;
            }

            return result;
        }

        #endregion
    }
}
