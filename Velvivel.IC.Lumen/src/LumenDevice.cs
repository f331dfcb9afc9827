/*
 * Drives a USB instrument through the USBIO COM library, holding one COM object for the device and
 * one each for the response, data and write pipes. A synchronous command takes
 * writeSyncLockObject, clears the shared response queue and resets the response event, then writes
 * the command's bytes through Write. Write starts the write pipe once, sends the data and waits
 * for OnWriteComplete to signal. When a response read completes, OnResponsePipeReadComplete queues
 * the bytes and signals the waiting command, which dequeues them as a string (WriteDataSync) or as
 * raw bytes for a spectrum (GetSpectrumSync). Data pipe reads go out only as events. Read or write
 * errors switch IsConnected to false through RaiseConnectionChanged.
 */
namespace Velvivel.IC.Lumen
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Threading;
    using Microsoft.Win32;
    using Utility;
    using LogLevel = Utility.Debug.LogLevel;

    internal partial class LumenDevice : IDisposable
    {
        /// <summary>
        /// Subkey under HKEY_CURRENT_USER that holds the two data pipe settings; the getters read
        /// it and the setters create it first when it is missing.
        /// </summary>
        private const string VelvivelRegistryKeyString = @"Software\Waters\Empower\Velvivel IC";
        /// <summary>
        /// Pipe endpoint addresses. By USB convention the 0x80 bit marks a device-to-host endpoint,
        /// so 0x01 carries data to the device and 0x82 and 0x83 carry data from it.
        /// </summary>
        private const int WritePipe1Address = 0x01;
        private const int ResponsePipeAddress = 0x82;
        private const int DataPipeAddress = 0x83;
        private const int WritePipe2Address = 0x84;
        private const int ConfigurationIndex = 0;
        private const int InterfaceIndex = 0;
        /// <summary>
        /// Size of every response read buffer, and also the default data pipe buffer size when the
        /// registry holds no value.
        /// </summary>
        private const int ResponsePipeBufferSize = 1024;
        /// <summary>
        /// Buffer size that Write passes to StartWriting when it opens the write pipe.
        /// </summary>
        private const int WritePipeBufSize = 1024;
        /// <summary>
        /// The USBIO calls report their result through an int out parameter; zero means the call
        /// succeeded.
        /// </summary>
        private const int Success = 0;
        /// <summary>
        /// Tag sent with every WriteData call; OnDeviceWriteStatusAvailable reads it back and logs
        /// a mismatch.
        /// </summary>
        private const int SUserContext = 0x12BABE34;
        /// <summary>
        /// Integer form of true, used where the COM StartWriting call takes an int flag.
        /// </summary>
        private const int True = 1;
        /// <summary>
        /// Milliseconds that Write waits for the write-complete signal before it reports failure.
        /// </summary>
        private const int WaitWriteTimeout = 10000;
        /// <summary>
        /// Default milliseconds for each wait on a response. GetSpectrumSync can wait up to three
        /// times, so a spectrum can take roughly three times this long.
        /// </summary>
        private const int WaitResponseTimeout = 400;
        /// <summary>
        /// Response read error that is logged but does not mark the device disconnected. The
        /// literal is larger than int.MaxValue, so unchecked reinterprets its bit pattern as a
        /// negative int.
        /// </summary>
        private const int IgnoredResponseReadError = unchecked((int)0xE0000011);

        /// <summary>
        /// Both events are auto-reset, so each Set releases a single WaitOne and then clears
        /// itself. Several Sets made while nobody waits merge into one signal.
        /// </summary>
        private AutoResetEvent writeCompleteResetEvent;
        private AutoResetEvent responseReadCompleteResetEvent;
        private int responsePipeFIFOSize;
        private int dataPipeFIFOSize;
        /// <summary>
        /// Cached data pipe buffer size. OnDataPipeReadComplete sizes its buffer from this field
        /// and not from the property, so a registry value takes effect only after the
        /// DataPipeBufferSize getter has run and copied it here.
        /// </summary>
        private int dataPipeBufferSize = ResponsePipeBufferSize;
        private USBIOCOMLib.USBIOInterfaceClass usbIODevice;
        private USBIOCOMLib.USBIOInterfaceClass usbIOResponsePipe;
        private USBIOCOMLib.USBIOInterfaceClass usbIODataPipe;
        private USBIOCOMLib.USBIOInterfaceClass usbIOWritePipe;
        /// <summary>
        /// Used as a flag, not for waiting. It is set once StartWriting succeeds and cleared by
        /// StopWriting, and WaitOne(0) tests it without blocking.
        /// </summary>
        private readonly ManualResetEvent startWritingWasCalled = new ManualResetEvent(false); 
        /// <summary>
        /// Serializes WriteDataSync and GetSpectrumSync, so only one command at a time clears the
        /// queue and waits for its own reply.
        /// </summary>
        private readonly object writeSyncLockObject = new object();
        /// <summary>
        /// Response reads queued by OnResponsePipeReadComplete and drained by the synchronous
        /// methods. Both sides lock on the queue itself.
        /// </summary>
        private readonly Queue<CommandResponse> commandResponseQueue = new Queue<CommandResponse>();
        private int writePipeFIFOSize;
        /// <summary>
        /// Volatile because the read callbacks change it on their own threads while callers read
        /// IsConnected.
        /// </summary>
        private volatile bool myIsConnected;

        public LumenDevice()
        {
            // Both events start unsignaled, so the first wait blocks until a completion handler
            // calls Set.
            writeCompleteResetEvent = new AutoResetEvent(false);
            responseReadCompleteResetEvent = new AutoResetEvent(false);
        }

        /// <summary>
        /// Raised by RaiseConnectionChanged, and only when the stored connection state actually
        /// changes.
        /// </summary>
        public event ConnectionChangedEventHandler ConnectionChanged;

        public event ReadCompleteEventHandler ResponsePipeReadCompleteEvent;

        public event ReadCompleteEventHandler DataPipeReadCompleteEvent;

        /// <summary>
        /// Starts false and changes only through RaiseConnectionChanged, which raises
        /// ConnectionChanged whenever the value flips.
        /// </summary>
        public bool IsConnected
        {
            get
            {
                return this.myIsConnected;
            }

            private set
            {
                this.myIsConnected = value;
            }
        }

        /// <summary>
        /// Data pipe buffer size kept in the registry, falling back to ResponsePipeBufferSize.
        /// Reading it also refreshes the dataPipeBufferSize field.
        /// </summary>
        private int DataPipeBufferSize
        {
            get
            {
                int value = ResponsePipeBufferSize;
                RegistryKey registryKey = null;
                try
                {
                    registryKey = Registry.CurrentUser.OpenSubKey(VelvivelRegistryKeyString);
                    var registryValue = registryKey?.GetValue("DataPipeBufferSize");
                    if (registryValue != null)
                    {
                        // The value must be stored as a DWORD. Any other type makes the cast
                        // throw; the finally block still closes the key and the exception reaches
                        // the caller.
                        value = (int)registryValue;
                    }
                }
                finally
                {
                    registryKey?.Close();
                }

                Debug.GetInstance().LogFormat(LogLevel.Debug, "dataPipeBufferSize={0}", value);
                // This side effect is how a registry value reaches OnDataPipeReadComplete, which
                // reads only the field.
                this.dataPipeBufferSize = value;
                return this.dataPipeBufferSize;
            }

            set
            {
                RegistryKey registryKey = null;
                try
                {
                    registryKey = Registry.CurrentUser.OpenSubKey(VelvivelRegistryKeyString, true);
                    if (registryKey == null)
                    {
                        // The returned key is replaced by a writable open of the same path,
                        // because SetValue needs write access.
                        registryKey = Registry.CurrentUser.CreateSubKey(VelvivelRegistryKeyString, RegistryKeyPermissionCheck.ReadSubTree);
                        registryKey = Registry.CurrentUser.OpenSubKey(VelvivelRegistryKeyString, true);
                    }

                    // An int argument is stored as a DWORD, which is the type the getter's (int)
                    // cast expects.
                    registryKey?.SetValue("DataPipeBufferSize", value);
                }
                finally
                {
                    registryKey?.Close();
                }

                Debug.GetInstance().LogFormat(LogLevel.Debug, "DataPipeBufferSize={0}", value);
            }
        }

        /// <summary>
        /// Number of data pipe buffers kept in the registry, defaulting to 2. Unlike
        /// DataPipeBufferSize, it caches nothing in a field.
        /// </summary>
        private int DataPipeNumberOfBuffers
        {
            get
            {
                int value = 2;
                RegistryKey registryKey = null;
                try
                {
                    registryKey = Registry.CurrentUser.OpenSubKey(VelvivelRegistryKeyString);
                    var registryValue = registryKey?.GetValue("DataPipeNumberOfBuffers");
                    if (registryValue != null)
                    {
                        value = (int)registryValue;
                    }
                }
                finally
                {
                    registryKey?.Close();
                }

                Debug.GetInstance().LogFormat(LogLevel.Debug, "DataPipeNumberOfBuffers={0}", value);
                return value;
            }

            set
            {
                RegistryKey registryKey = null;
                try
                {
                    registryKey = Registry.CurrentUser.OpenSubKey(VelvivelRegistryKeyString, true);
                    if (registryKey == null)
                    {
                        registryKey = Registry.CurrentUser.CreateSubKey(VelvivelRegistryKeyString, RegistryKeyPermissionCheck.ReadSubTree);
                        registryKey = Registry.CurrentUser.OpenSubKey(VelvivelRegistryKeyString, true);
                    }

                    // Stored as a DWORD so that the getter's cast succeeds.
                    registryKey?.SetValue("DataPipeNumberOfBuffers", value);
                }
                finally
                {
                    registryKey?.Close();
                }

                Debug.GetInstance().LogFormat(LogLevel.Debug, "DataPipeNumberOfBuffers={0}", value);
            }
        }

        /// <summary>
        /// Asks the driver to reset the device. It does nothing when no device object is held.
        /// Errors are logged and never thrown.
        /// </summary>
        public void ResetDevice()
        {
            try
            {
                if (this.usbIODevice != null)
                {
                    Debug.GetInstance().Log(LogLevel.Debug, "Reset device....");
                    int error;
                    this.usbIODevice.ResetDevice(out error);
                    if (error == Success)
                    {
                        Debug.GetInstance().Log(LogLevel.Debug, "Reset device succeeded");
                    }
                    else
                    {
                        var errorText = this.usbIODevice.ErrorText(error);
                        Debug.GetInstance().Log(LogLevel.Debug, errorText);
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(LogLevel.Debug, "{0}", ex);
            }
        }

        /// <summary>
        /// Sends a text command and returns the reply as a string. The result is empty on a failed
        /// write, a timeout, an empty queue, an exception, or a command that expects no reply.
        /// Holding writeSyncLockObject keeps a second command from clearing this command's queue.
        /// </summary>
        public string WriteDataSync(string command, int timeout = WaitResponseTimeout)
        {
            string result = string.Empty;
            lock (this.writeSyncLockObject)
            {
                Debug.GetInstance().Log(LogLevel.Trace, $"command={command}, timeout={timeout}");

                // A command that contains "$G" or "$S" in any letter case returns right after the
                // write, without waiting, and its result is empty.
                bool noResponseExpected = command.ToUpper().Contains("$G") || command.ToUpper().Contains("$S");

                try
                {
                    // Clearing the queue and resetting the event together under the lock drops any
                    // reply or signal left over from an earlier command, so the wait below cannot
                    // be satisfied by stale data.
                    lock (this.commandResponseQueue)
                    {
                        this.commandResponseQueue.Clear();
                        this.responseReadCompleteResetEvent.Reset();
                    }
                    // Each char becomes its low 8 bits, so "AB" gives 0x41 0x42. Characters above
                    // 0xFF lose their high byte.
                    byte[] statusRequestBuffer = new byte[command.Length];
                    var idx = 0;
                    foreach (var b in command)
                    {
                        statusRequestBuffer[idx] = (byte)b;
                        idx++;
                    }

                    if (this.Write(statusRequestBuffer))
                    {
                        if (!noResponseExpected)
                        {                         
                            // OnResponsePipeReadComplete sets this event even after a failed read,
                            // so a signal can arrive while the queue is empty. The Count check
                            // below handles that case.
                            if (!this.responseReadCompleteResetEvent.WaitOne(timeout))
                            {
                                Debug.GetInstance().LogError(LogLevel.Debug, $"Timed out waiting for responseReadCompleteResetEvent after {timeout} ms. command={command}");
                            }
                            else
                            {
                                // The count is read outside the lock and is used only for this
                                // diagnostic.
                                if (this.commandResponseQueue.Count > 1)
                                {
                                    Debug.GetInstance().LogError(LogLevel.Debug, $"WARNING responseQueue contains {commandResponseQueue.Count} items.");
                                }

                                // The lock covers only the following if statement.
                                lock (this.commandResponseQueue)
                                if (this.commandResponseQueue.Count > 0)
                                {
                                    var commandResponse = this.commandResponseQueue.Dequeue();
                                    // Decodes the whole 1024-byte buffer and then keeps BufferSize
                                    // - 1 characters, dropping the last byte received: "OK\r" with
                                    // a count of 3 gives "OK". A zero-byte read makes the length
                                    // -1, which throws; the catch below logs it and the result
                                    // stays empty.
                                    result = Encoding.ASCII.GetString(commandResponse.Buffer).Substring(0, commandResponse.BufferSize - 1);
                                }
                            }
                        }
                    }
                    else
                    {
                        Debug.GetInstance().LogError(LogLevel.Debug, "Write failed");
                    }
                }
                catch (Exception ex)
                {
                    Debug.GetInstance().LogErrorFormat(LogLevel.Debug, "{0}", ex);
                }
            }

            return result;
        }

        /// <summary>
        /// Sends a command and gathers the response pipe bytes, each stored as an int from 0 to
        /// 255, across up to three waits. It then hands the list to
        /// Data.SpectrumContext.getSpectrum. The list is passed on even if it is partial or empty
        /// after a timeout.
        /// </summary>
        public Data.ISpectrum GetSpectrumSync(string command, int timeout = WaitResponseTimeout)
        {
            var spectrumData = new List<int>();
            lock (this.writeSyncLockObject)
            {
                // Each batch drains everything queued so far, so one batch can hold several reads.
                Debug.GetInstance().Log(LogLevel.Debug, $"command={command}, timeout={timeout}");
                try
                {
                    lock (this.commandResponseQueue)
                    {
                        this.commandResponseQueue.Clear();
                        this.responseReadCompleteResetEvent.Reset();
                    }
                    byte[] statusRequestBuffer = new byte[command.Length];
                    var idx = 0;
                    foreach (var b in command)
                    {
                        statusRequestBuffer[idx] = (byte)b;
                        idx++;
                    }

                    if (this.Write(statusRequestBuffer))
                    {
                        Debug.GetInstance().Log(LogLevel.Debug, "Spectrum data first batch");
                        if (!this.responseReadCompleteResetEvent.WaitOne(timeout))
                        {
                            Debug.GetInstance().LogError(LogLevel.Debug, $"Timed out waiting for responseReadCompleteResetEvent after {timeout} ms. command={command}");
                        }
                        else
                        {
                            lock (this.commandResponseQueue)
                            while (commandResponseQueue.Count > 0)
                            {
                                var commandResponse = this.commandResponseQueue.Dequeue();
                                for (int i = 0; i < commandResponse.BufferSize; i++)
                                {
                                    spectrumData.Add(commandResponse.Buffer[i]);
                                }
                            }
                        }

                        Debug.GetInstance().Log(LogLevel.Debug, "Spectrum data second batch");
                        // A further wait happens only when more than two bytes have arrived and
                        // the data does not yet end in CR LF (13, 10). Data ending in 0x41 waits
                        // again, while data ending in 13, 10 skips the wait and drains whatever is
                        // already queued. With two bytes or fewer, for example after a first
                        // timeout, the wait is skipped.
                        if (spectrumData.Count > 2 && (spectrumData[spectrumData.Count - 1] != 10 || spectrumData[spectrumData.Count - 2] != 13) && !this.responseReadCompleteResetEvent.WaitOne(timeout))
                        {
                            Debug.GetInstance().LogError(LogLevel.Debug, $"Timed out waiting for responseReadCompleteResetEvent after {timeout} ms. Spectrum incomplete.");
                        }
                        else
                        {
                            // Runs when no further wait was needed or the wait was signaled,
                            // picking up reads queued since the previous batch.
                            lock (this.commandResponseQueue)
                            while (commandResponseQueue.Count > 0)
                            {
                                var commandResponse = this.commandResponseQueue.Dequeue();
                                for (int i = 0; i < commandResponse.BufferSize; i++)
                                {
                                    spectrumData.Add(commandResponse.Buffer[i]);
                                }
                            }
                        }

                        Debug.GetInstance().Log(LogLevel.Debug, "Spectrum data third batch");
                        // Same test as the second batch, giving the reply one last wait to finish
                        // with CR LF.
                        if (spectrumData.Count > 2 && (spectrumData[spectrumData.Count - 1] != 10 || spectrumData[spectrumData.Count - 2] != 13) && !this.responseReadCompleteResetEvent.WaitOne(timeout))
                        {
                            Debug.GetInstance().LogError(LogLevel.Debug, $"Timed out waiting for responseReadCompleteResetEvent after {timeout} ms. Spectrum incomplete.");
                        }
                        else
                        {
                            lock (this.commandResponseQueue)
                            while (commandResponseQueue.Count > 0)
                            {
                                var commandResponse = this.commandResponseQueue.Dequeue();
                                for (int i = 0; i < commandResponse.BufferSize; i++)
                                {
                                    spectrumData.Add(commandResponse.Buffer[i]);
                                }
                            }
                        }

                    }
                    else
                    {
                        Debug.GetInstance().LogError(LogLevel.Debug, "Write failed");
                    }
                }
                catch (Exception ex)
                {
                    Debug.GetInstance().LogErrorFormat(LogLevel.Debug, "{0}", ex);
                }
            }

            Debug.GetInstance().Log(LogLevel.Debug, "end");
            // Reached on success, timeout and exception alike.
            return Data.SpectrumContext.getSpectrum(spectrumData);
        }

        /// <summary>
        /// Turns a raw power state number into its enum member name for logging. Enum.GetName
        /// returns null when no member has that value.
        /// </summary>
        private static string GetUsBioComDevicePowerState(int state)
        {
            string result = string.Empty;
            try
            {
                result = Enum.GetName(typeof(USBIOCOMLib.USBIOCOM_DEVICE_POWER_STATE), state);
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(LogLevel.Debug, "{0}", ex);
            }

            return result;
        }

        /// <summary>
        /// Releases the COM objects, the pipes before the device, and nulls each field so that
        /// later calls such as ResetDevice and Write see null and skip. The forced collection then
        /// runs finalizers for any remaining runtime wrappers. Failures are logged by message only.
        /// </summary>
        private void DisposeDevice()
        {
            try
            {
                Debug.GetInstance().Log(LogLevel.Debug, "CoFreeUnusedLibraries");
                // Asks COM to unload in-process server libraries that are no longer in use; the
                // call is made only on Windows NT platforms.
                if (Environment.OSVersion.Platform == PlatformID.Win32NT) SafeNativeMethods.CoFreeUnusedLibraries();

                if (this.usbIOResponsePipe != null)
                {
                    Debug.GetInstance().Log(LogLevel.Debug, "FinalReleaseComObject(usbIOResponsePipe)");
                    // FinalReleaseComObject throws for objects that are not COM wrappers, hence
                    // the IsComObject check. The call drops the wrapper's reference count to zero
                    // in one step.
                    if (Marshal.IsComObject(this.usbIOResponsePipe)) Marshal.FinalReleaseComObject(this.usbIOResponsePipe);
                    this.usbIOResponsePipe = null;
                }

                if (this.usbIODataPipe != null)
                {
                    Debug.GetInstance().Log(LogLevel.Debug, "FinalReleaseComObject(usbIODataPipe)");
                    if (Marshal.IsComObject(this.usbIODataPipe)) Marshal.FinalReleaseComObject(this.usbIODataPipe);
                    this.usbIODataPipe = null;
                }

                if (this.usbIOWritePipe != null)
                {
                    Debug.GetInstance().Log(LogLevel.Debug, "FinalReleaseComObject(mUsbioWritePipe)");
                    if (Marshal.IsComObject(this.usbIOWritePipe)) Marshal.FinalReleaseComObject(this.usbIOWritePipe);
                    this.usbIOWritePipe = null;
                }

                if (this.usbIODevice != null)
                {
                    Debug.GetInstance().Log(LogLevel.Debug, "FinalReleaseComObject(mUsbioDevice)");
                    if (Marshal.IsComObject(this.usbIODevice)) Marshal.FinalReleaseComObject(this.usbIODevice);
                    this.usbIODevice = null;
                }

                Debug.GetInstance().Log(LogLevel.Debug, "GC.Collect");
                GC.Collect();
                Debug.GetInstance().Log(LogLevel.Debug, "GC.WaitForPendingFinalizers");
                GC.WaitForPendingFinalizers();
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogError(LogLevel.Debug, ex.Message);
            }
        }

        /// <summary>
        /// Logs the device descriptor fields and fills serialNumber. The number is read through
        /// GetStringDescriptor using the descriptor's serial number index and then passed through
        /// Misc.CleanString. The x2 and x4 formats print hex, and {0,2:00} prints decimal padded to
        /// two digits.
        /// </summary>
        private void DumpDeviceDescriptor(USBio.USB_DEVICE_DESCRIPTOR descriptor, ref string serialNumber)
        {
            try
            {
                Debug.GetInstance().LogFormat(LogLevel.Debug, "bDeviceClass: {0:x2}", descriptor.bDeviceClass);
                Debug.GetInstance().LogFormat(LogLevel.Debug, "idProduct: {0:x4}", descriptor.idProduct);
                Debug.GetInstance().LogFormat(LogLevel.Debug, "idVendor: {0:x4}", descriptor.idVendor);
                // If the string descriptor read fails, GetStringDescriptor returns an empty string
                // and that is what gets cleaned.
                serialNumber = this.GetStringDescriptor(descriptor.iSerialNumber);
                Debug.GetInstance().LogFormat(LogLevel.Debug, "bDescriptorType: {0:x2}", descriptor.bDescriptorType);
                Debug.GetInstance().LogFormat(LogLevel.Debug, "bcdDevice: {0:x4}", descriptor.bcdDevice);
                Debug.GetInstance().LogFormat(LogLevel.Debug, "bDeviceSubClass: {0:x2}", descriptor.bDeviceSubClass);
                Debug.GetInstance().LogFormat(LogLevel.Debug, "bDeviceProtocol: {0:x2}", descriptor.bDeviceProtocol);
                Debug.GetInstance().LogFormat(LogLevel.Debug, "bLength: {0,2:00}", descriptor.bLength);
                Debug.GetInstance().LogFormat(LogLevel.Debug, "iManufacturer: {0,2:00}", descriptor.iManufacturer);
                Debug.GetInstance().LogFormat(LogLevel.Debug, "bMaxPacketSize0: {0,2:00}", descriptor.bMaxPacketSize0);
                Debug.GetInstance().LogFormat(LogLevel.Debug, "bNumConfigurations: {0,2:00}", descriptor.bNumConfigurations);
                Debug.GetInstance().LogFormat(LogLevel.Debug, "iSerialNumber: {0,2:00}", descriptor.iSerialNumber);
                Debug.GetInstance().LogFormat(LogLevel.Debug, "bcdUSB: {0:x4}", descriptor.bcdUSB);
                var cleansedSerialNumber = Misc.CleanString(serialNumber);
                serialNumber = cleansedSerialNumber;
                Debug.GetInstance().LogFormat(LogLevel.Debug, "SerialNumber: {0}", serialNumber);
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(LogLevel.Debug, "{0}", ex);
            }
        }

        /// <summary>
        /// Checks whether the opened device is actually the one we want.
        /// </summary>
        /// <returns>
        /// True if we want this device, false otherwise.
        /// </returns>
        private bool IsTargetedDevice(ref string serialNumber)
        {
            bool result = false;
            try
            {
                if (this.usbIODevice != null)
                {
                    // The buffer is sized to the marshaled descriptor struct. size is passed by
                    // ref, so the driver can report how many bytes it filled.
                    int size = Marshal.SizeOf(typeof(USBio.USB_DEVICE_DESCRIPTOR));
                    Array descriptor = new byte[size];

                    int ret;

                    this.usbIODevice.GetDeviceDescriptor(ref descriptor, ref size, out ret);

                    if (ret == Success)
                    {
                       
                        byte[] descByteArray = (byte[])descriptor;

                        USBio.USB_DEVICE_DESCRIPTOR usbDeviceDescriptor;
                        // serialNumber is updated only when the bytes convert to the struct.
                        if (Misc.TryToStructure(descByteArray, out usbDeviceDescriptor))
                        {
                            this.DumpDeviceDescriptor(usbDeviceDescriptor, ref serialNumber);
                        }

                        // The device is accepted when its product ID is one of these two values;
                        // the vendor ID is not checked.
                        if (usbDeviceDescriptor.idProduct == 0x0028 || usbDeviceDescriptor.idProduct == 0x003C)
                        {
                            result = true;
                        }
                        else
                        {
                            Debug.GetInstance().LogFormat(LogLevel.Debug, "Product ID of device should be {0:x4}. Found {1:x4} in stead.", usbDeviceDescriptor.idProduct);
                        }
                    }
                    else
                    {
                        var errorText = this.usbIODevice.ErrorText(ret);
                        Debug.GetInstance().LogError(LogLevel.Debug, errorText);
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(LogLevel.Debug, "{0}", ex);
            }

            return result;
        }

        /// <summary>
        /// Only logs the options. There is no null check on usbIODevice, so a missing device throws
        /// and the catch logs the exception.
        /// </summary>
        private void GetDeviceOptions()

{           // Retrieves the current options for the device.
            try
            {
                var options = this.usbIODevice.DeviceOptions;
                var optionsFlags = this.GetUSBIOComDeviceOptionsFlags(options);
                Debug.GetInstance().LogFormat(LogLevel.Debug, "Current Device Options: [{0}]", optionsFlags);
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(LogLevel.Debug, "{0}", ex);
            }
        }

        /// <summary>
        /// Logs the device power state by enum name, or the driver's error text when the query
        /// fails. It has no null check, so a missing device throws and is logged.
        /// </summary>
        private void GetDevicePowerState()
        {
            try
            {
                int state;
                int error;
                this.usbIODevice.GetDevicePowerState(out state, out error);
                if (error == Success)
                {
                    string stateText = GetUsBioComDevicePowerState(state);
                    Debug.GetInstance().LogFormat(LogLevel.Debug, "Current Device Power State: [{0}]", stateText);
                }
                else
                {
                    var errorText = this.usbIODevice.ErrorText(error);
                    Debug.GetInstance().LogError(LogLevel.Debug, errorText);
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(LogLevel.Debug, "{0}", ex);
            }
        }

        /// <summary>
        /// Reads the string descriptor at the given index and returns its bString. The result is
        /// empty when no device is held, the driver call fails, the bytes do not convert, or an
        /// exception occurs.
        /// </summary>
        private string GetStringDescriptor(byte index)
        {
            string result = string.Empty;
            try
            {
                if (this.usbIODevice != null)
                {
                    // The buffer is sized to the marshaled struct, so the string can be no longer
                    // than that struct's bString field.
                    int size = Marshal.SizeOf(typeof(USBio.USB_STRING_DESCRIPTOR));
                    Array descriptor = new byte[size];

                    int ret;
                    this.usbIODevice.GetStringDescriptor(ref descriptor, ref size, index, 0, out ret);

                    if (ret == Success)
                    {
                       

                        byte[] byteArr = (byte[])descriptor;

                        USBio.USB_STRING_DESCRIPTOR stringDescriptor;
                        if (Misc.TryToStructure(byteArr, out stringDescriptor))
                        {
                            result = stringDescriptor.bString;
                            Debug.GetInstance().LogFormat(LogLevel.Debug, "GetStringDescriptor: [{0}]", result);
                        }
                    }
                    else
                    {
                        var errorText = this.usbIODevice.ErrorText(ret);
                        Debug.GetInstance().LogError(LogLevel.Debug, errorText);
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(LogLevel.Debug, "{0}", ex);
            }

            return result;
        }

        /// <summary>
        /// Names a device options value for logging by exact match against every combination of the
        /// three flag bits. 3 gives the reset-and-unconfigure text, and 0 or a value with any other
        /// bit gives an empty string. Single flags use the enum member names, while combinations
        /// use the fixed upper-case strings.
        /// </summary>
        private string GetUSBIOComDeviceOptionsFlags(int options)
        {
            string result = string.Empty;
            try
            {
                if (options == (int)UsbiocomDeviceOptionFlags.UsbiocomResetDeviceOnClose)
                    result = Enum.GetName(typeof(UsbiocomDeviceOptionFlags),
                        UsbiocomDeviceOptionFlags.UsbiocomResetDeviceOnClose);
                else if (options == (int)UsbiocomDeviceOptionFlags.UsbiocomUnconfigureOnClose)
                    result = Enum.GetName(typeof(UsbiocomDeviceOptionFlags),
                        UsbiocomDeviceOptionFlags.UsbiocomUnconfigureOnClose);
                else if (options == (int)UsbiocomDeviceOptionFlags.UsbiocomEnableRemoteWakeup)
                    result = Enum.GetName(typeof(UsbiocomDeviceOptionFlags),
                        UsbiocomDeviceOptionFlags.UsbiocomEnableRemoteWakeup);
                else if (options == (1 | 2))
                    result = "USBIOCOM_RESET_DEVICE_ON_CLOSE & USBIOCOM_UNCONFIGURE_ON_CLOSE";
                else if (options == (1 | 4))
                    result = "USBIOCOM_RESET_DEVICE_ON_CLOSE & USBIOCOM_ENABLE_REMOTE_WAKEUP";
                else if (options == (2 | 4))
                    result = "USBIOCOM_UNCONFIGURE_ON_CLOSE & USBIOCOM_ENABLE_REMOTE_WAKEUP";
                else if (options == (1 | 2 | 4))
                    result = "USBIOCOM_RESET_DEVICE_ON_CLOSE & USBIOCOM_UNCONFIGURE_ON_CLOSE & " +
                             "USBIOCOM_ENABLE_REMOTE_WAKEUP";
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(LogLevel.Debug, "{0}", ex);
            }

            return result;
        }

        /// <summary>
        /// Logs driver and API version details when a device is held, or the driver's error text
        /// when the query fails.
        /// </summary>
        private void GetVersion()
        {
            try
            {
                if (this.usbIODevice != null)
                {
                    int apiVersion;
                    int driverVersion;
                    int driverBuildNumber;
                    int driverFlags;
                    int err;

                    this.usbIODevice.GetDriverInfo(out apiVersion, out driverVersion, out driverBuildNumber, out driverFlags, out err);

                    if (err == Success)
                    {
                        Debug.GetInstance().LogFormat(LogLevel.Debug, "APIVersion {0}", apiVersion.ToString("X"));
                        // The high byte becomes the major part and the low byte the minor part,
                        // both printed in decimal: 0x0213 gives "2.19".
                        Debug.GetInstance().LogFormat(LogLevel.Debug, "DriverVersion {0}", (driverVersion / 0x100) + "." + (driverVersion % 0x100));
                        Debug.GetInstance().LogFormat(LogLevel.Debug, "DriverBuildNumber {0:X}", driverBuildNumber);
                        Debug.GetInstance().LogFormat(LogLevel.Debug, "Flags {0:X}", driverFlags);
                        Debug.GetInstance().LogFormat(LogLevel.Debug, "IsDemoVersion {0:X}", this.usbIODevice.IsDemoVersion);
                        Debug.GetInstance().LogFormat(LogLevel.Debug, "CheckedBuildVersion {0:X}", this.usbIODevice.IsCheckedBuild);
                    }
                    else
                    {
                        var errorText = this.usbIODevice.ErrorText(err);
                        Debug.GetInstance().LogError(LogLevel.Debug, errorText);
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(LogLevel.Debug, "{0}", ex);
            }
        }

        /// <summary>
        /// Reads the status of a finished write and checks that the user context matches
        /// SUserContext, as sent by Write. A mismatch is only logged and does not affect Write's
        /// result.
        /// </summary>
        private void OnDeviceWriteStatusAvailable(object sender)
        {
            try
            {
                int userContext;
                int error;
                this.usbIOWritePipe.GetWriteStatus(out userContext, out error);
                if (error == Success)
                {
                    if (userContext != SUserContext)
                    {
                        Debug.GetInstance().LogErrorFormat(LogLevel.Debug, "Error verifying user context, expected: {0:X} found: {1:X}", SUserContext, userContext);
                    }
                }
                else
                {
                    var errorText = this.usbIODataPipe.ErrorText(error);
                    Debug.GetInstance().LogError(LogLevel.Debug, errorText);
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(LogLevel.Debug, "{0}", ex);
            }
        }

        /// <summary>
        /// Releases Write's wait on writeCompleteResetEvent.
        /// </summary>
        private void OnWriteComplete(object sender)
        {
            try
            {
                // Set runs before the sleep, so the waiting Write resumes at once; the 50 ms pause
                // holds only the thread running this handler.
                this.writeCompleteResetEvent.Set();
                Debug.GetInstance().Log(LogLevel.Trace, "writeComplete.Set()");
                Thread.Sleep(50); // after receiving writeCompleteResetEvent waits 50 ms before reading the response
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(LogLevel.Debug, "{0}", ex);
            }
        }

        /// <summary>
        /// Records the new state and notifies subscribers only when the state actually changes, so
        /// repeated errors raise ConnectionChanged once. The state is stored even when nobody is
        /// subscribed.
        /// </summary>
        private void RaiseConnectionChanged(bool isConnected, int error)
        {
            if (this.IsConnected != isConnected)
            {
                this.IsConnected = isConnected;
                // Copying the delegate first means an unsubscribe on another thread between the
                // null check and the call cannot leave a null to invoke.
                var temp = this.ConnectionChanged;
                if (temp != null)
                {
                    Debug.GetInstance().Log(LogLevel.Debug, $"isConnected={isConnected}, error: {error}");
                    var connectionEventArgs = new ConnectionEventArgs
                                             {
                                                 IsConnected = isConnected, 
                                                 ErrorCode = error
                                             };

                    temp(this, connectionEventArgs);
                }
            }
        }

        /// <summary>
        /// The buffer is the whole 1024-byte read array; Count gives how many of its leading bytes
        /// are valid.
        /// </summary>
        private void RaiseResponsePipeReadComplete(byte[] buffer, int count)
        {
            this.ResponsePipeReadCompleteEvent?.Invoke(this, new DataReceivedEventArgs
                                                                 {
                                                                     Buffer = buffer,
                                                                     Count = count,
                                                                 });
        }

        /// <summary>
        /// As with the response pipe, Count says how many leading bytes of the buffer are valid.
        /// </summary>
        private void RaiseDataPipeReadComplete(byte[] buffer, int count)
        {
            this.DataPipeReadCompleteEvent?.Invoke(this, new DataReceivedEventArgs
                                                             {
                                                                 Buffer = buffer,
                                                                 Count = count,
                                                             });
        }

        /// <summary>
        /// Reads one response packet into a new buffer, so queued entries never share an array. On
        /// success it raises ResponsePipeReadCompleteEvent and queues the bytes. On failure it logs
        /// the error and, unless the code is IgnoredResponseReadError, marks the device
        /// disconnected.
        /// </summary>
        private void OnResponsePipeReadComplete(object sender)
        {
            try
            {
                Array data = new byte[ResponsePipeBufferSize];
              int bytesRead, error;
               this.usbIOResponsePipe.ReadData(ref data, out bytesRead, out error);
                 // The numeric error is turned into the enum through its decimal string.
                 // Enum.Parse accepts numeric strings, even for values that have no named member.
                 var code = (USBIOCOMLib.USBIOCOM_ERR_CODES)Enum.Parse(typeof(USBIOCOMLib.USBIOCOM_ERR_CODES), error.ToString());

                if (code == USBIOCOMLib.USBIOCOM_ERR_CODES.USBIOCOM_SUCCESS)
                {

                    Debug.GetInstance().LogFormat(LogLevel.Trace, "ResponsePipe.ReadData: {0} Bytes data received", bytesRead);
                    var byteArrayToHex = Misc.ConvertByteArrayToHex(data, bytesRead);
                    Debug.GetInstance().LogFormat(LogLevel.Trace, "ResponsePipe.ReadData [ByteArrayToHex ={0}] ", byteArrayToHex);
                    this.RaiseResponsePipeReadComplete((byte[])data, bytesRead);
                    CommandResponse commandResponse = new CommandResponse();
                    commandResponse.Buffer = (byte[])data;
                    commandResponse.BufferSize = bytesRead;
                    lock (commandResponseQueue)
                    {
                        commandResponseQueue.Enqueue(commandResponse);
                    }
                }
                else
                {
                    string errorText = this.usbIOResponsePipe.ErrorText(error);
                    Debug.GetInstance().LogError(LogLevel.Debug, errorText);
                    // Only this one error code leaves the connection state as it is; every other
                    // read error reports a disconnect.
                    if ((int)code != IgnoredResponseReadError)
                    {
                        this.RaiseConnectionChanged(false, error);
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(LogLevel.Debug, "{0}", ex);
            }       

            // Placed outside the try, so every completed read wakes a waiting synchronous command,
            // whether it succeeded, failed or threw.
            this.responseReadCompleteResetEvent.Set();
        }

        /// <summary>
        /// Returns true only when the write pipe exists, writing has started, the array is not
        /// empty, WriteData succeeds and OnWriteComplete signals within WaitWriteTimeout. An empty
        /// array returns false without touching the pipe. A WriteData error also reports a
        /// disconnect, while a timeout only logs.
        /// </summary>
        private bool Write(Array byteArray)
        {
            bool result = false;
            try
            {
                if (this.usbIOWritePipe != null)
                {
                    // After the first success StartWriting returns true right away, so the pipe is
                    // started only once until StopWriting clears the flag.
                    if (StartWriting(WritePipeBufSize))
                    {
                        if (byteArray.Length > 0)
                        {
                            int error;                          
                            this.usbIOWritePipe.WriteData(ref byteArray, SUserContext, out error);
                            if (error == Success)
                            {
                                Debug.GetInstance().Log(LogLevel.Trace, string.Format("writeComplete.WaitOne({0}) - start", WaitWriteTimeout));
                                if (!this.writeCompleteResetEvent.WaitOne(WaitWriteTimeout)) // timeout
                                {
                                    Debug.GetInstance().LogError(LogLevel.Debug, string.Format("Timeout of writeComplete.WaitOne({0})", WaitWriteTimeout));
                                }
                                else
                                {
                                    result = true; // Write successful!                              
                                }
                                Debug.GetInstance().Log(LogLevel.Trace, string.Format("writeComplete.WaitOne({0}) - end", WaitWriteTimeout));
                            }
                            else
                            {
                                Debug.GetInstance().LogError(LogLevel.Debug, "usbIOWritePipe.WriteData failed. " + this.usbIOWritePipe.ErrorText(error));
                                this.RaiseConnectionChanged(false, error);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(LogLevel.Debug, "{0}", ex);
            }

            return result;
        }

        /// <summary>
        /// Stops the write pipe only if StartWriting succeeded earlier, waits 100 ms, then clears
        /// the flag so the next Write starts the pipe again. Unlike the other methods, it prints
        /// exceptions to the console and rethrows them.
        /// </summary>
        private void StopWriting()
        {
            Debug.GetInstance().Log(LogLevel.Debug, "WritePipe Stop writing....");
            try
            {
                if (this.startWritingWasCalled.WaitOne(0))
                {
                    this.usbIOWritePipe?.StopWriting();
                    Thread.Sleep(100);
                    this.startWritingWasCalled.Reset();
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }

        /// <summary>
        /// Starts the write pipe at most once. After a success it returns true at once without
        /// calling the driver. If usbIOWritePipe is null, the call is skipped, error stays 0, and
        /// the flag is still set.
        /// </summary>
        private bool StartWriting(int bufferSize)
        {
            var successful = false;
            int error = 0;
            if (!this.startWritingWasCalled.WaitOne(0))
            {
                this.usbIOWritePipe?.StartWriting(bufferSize, 2, 5, True, out error);
                if (error == Success)
                {
                    this.startWritingWasCalled.Set();
                    successful = true;
                }
                else
                {
                    Debug.GetInstance().LogError(LogLevel.Debug, "usbIOWritePipe.StartWriting failed: " + this.usbIOWritePipe?.ErrorText(error));
                }
            }
            else
            {
                successful = true;
            }

            return successful;
        }

        /// <summary>
        /// Reads one data pipe packet into a buffer sized from the dataPipeBufferSize field and
        /// raises DataPipeReadCompleteEvent; nothing is queued. Unlike the response pipe, every
        /// read error reports a disconnect.
        /// </summary>
        private void OnDataPipeReadComplete(object sender)
        {
            try
            {
                Array data = new byte[this.dataPipeBufferSize];
                int bytesRead, error;
                this.usbIODataPipe.ReadData(ref data, out bytesRead, out error);

                if (error == Success)
                {
                    var byteArrayToHex = Misc.ConvertByteArrayToHex(data, bytesRead);
                    Debug.GetInstance().LogFormat(LogLevel.Trace, "DataPipe.ReadData: [Bytes data received = {0}] - [ByteArrayToHex = {1}] ", bytesRead, byteArrayToHex);
                    this.RaiseDataPipeReadComplete((byte[])data, bytesRead);
                }
                else
                {
                    var errorText = this.usbIODataPipe.ErrorText(error);
                    Debug.GetInstance().LogError(LogLevel.Debug, errorText);
                    this.RaiseConnectionChanged(false, error);
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(LogLevel.Debug, "{0}", ex);
            }
        }

        private void ReleaseUnmanagedResources()
        {
        }

        /// <summary>
        /// When disposing, both events are set first, so a thread blocked in Write or in a
        /// synchronous command returns at once instead of waiting out its timeout. Only then are
        /// the COM objects and events released. The finalizer path passes false and touches no
        /// managed objects.
        /// </summary>
        private void Dispose(bool disposing)
        {
            try
            {
                this.ReleaseUnmanagedResources();

                if (disposing)
                {
                    this.writeCompleteResetEvent.Set();
                    this.responseReadCompleteResetEvent.Set();

                    this.DisposeDevice();

                    this.startWritingWasCalled.Dispose();
                    this.responseReadCompleteResetEvent.Dispose();
                    // Nulling the events means any later use of them throws a
                    // NullReferenceException.
                    this.responseReadCompleteResetEvent = null;
                    this.writeCompleteResetEvent.Dispose();
                    this.writeCompleteResetEvent = null;
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(LogLevel.Debug, "{0}", ex);
            }
        }

        /// <summary>
        /// Errors from disposal are logged, not thrown. SuppressFinalize stops the finalizer from
        /// running a second cleanup.
        /// </summary>
        public void Dispose()
        {
            try
            {
                this.Dispose(true);
                GC.SuppressFinalize(this);
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(LogLevel.Debug, "{0}", ex);
            }
        }

        /// <summary>
        /// Runs only if Dispose was never called, and passes false so that no managed objects are
        /// touched.
        /// </summary>
        ~LumenDevice()
        {
            this.Dispose(false);
        }

        public delegate void ReadCompleteEventHandler(object sender, DataReceivedEventArgs e);

        /// <summary>
        /// One response pipe read: the full read buffer plus the count of valid bytes in it.
        /// </summary>
        private class CommandResponse
        {
            internal byte[] Buffer { get; set; }

            internal int BufferSize { get; set; }
        }

        /// <summary>
        /// Single-bit flags that can be combined with OR; GetUSBIOComDeviceOptionsFlags compares
        /// option values against them and against their combinations.
        /// </summary>
        private enum UsbiocomDeviceOptionFlags
        {
            UsbiocomResetDeviceOnClose = 0x00000001,
            UsbiocomUnconfigureOnClose = 0x00000002,
            UsbiocomEnableRemoteWakeup = 0x00000004,
        }
    }
}
