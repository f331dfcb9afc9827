/*
 * Wraps one USB instrument reached through a COM USB I/O interface and exchanges ASCII command
 * strings with it. WriteDataSync encodes a command, sends it with Write on the write pipe, then
 * blocks until OnResponsePipeReadComplete queues the reply and signals an auto-reset event. Data
 * pipe reads go straight to DataPipeReadCompleteEvent subscribers, and failed pipe operations
 * become ConnectionChanged events. A flag tracks StartWriting, so repeat calls are harmless until
 * StopWriting clears it. Data pipe buffer settings live in the current user's registry, and
 * Dispose wakes waiting threads before releasing the COM objects.
 */
using Velvivel.IC.Lumen;
using Velvivel.IC.RCNet.Helper;
using Velvivel.IC.RCNet.Lumen.Functions;
using Velvivel.IC.RCNet.USB;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using USBIOCOMLib;

namespace Velvivel.IC.RCNet.Lumen
{
    internal partial class LumenDevice : IDisposable, IDevice
    {
        /// <summary>
        /// Registry path under HKEY_CURRENT_USER that holds the DataPipeBufferSize and
        /// DataPipeNumberOfBuffers values, which the properties below read and write.
        /// </summary>
        private const string VelvivelRegistryKeyString = @"Software\Waters\Empower\Velvivel IC";

        private const int ProductId944 = 0x28;
        private const int ProductId947 = 0x3C;

        private const int WritePipe1Address = 1;
        private const int ResponsePipeAddress = 130;
        private const int DataPipeAddress = 131;
        private const int WritePipe2Address = 132;

        /// <summary>
        /// Size of the byte array allocated for each response pipe read; it is also the default
        /// data pipe buffer size when the registry holds no value.
        /// </summary>
        private const int ResponsePipeBufferSize = 0x400;
        /// <summary>
        /// Buffer size passed to StartWriting by every caller in this class.
        /// </summary>
        private const int WritePipeBufSize = 0x400;
        /// <summary>
        /// Context value handed to WriteData with every write; OnDeviceWriteStatusAvailable expects
        /// to get it back and logs when a different value is reported.
        /// </summary>
        private const int SUserContext = 0x12BABE34;
        private const int True = 1;
        /// <summary>
        /// Milliseconds that Write waits for OnWriteComplete to signal that the write pipe
        /// finished.
        /// </summary>
        private const int WaitWriteTimeout = 10000;

        /// <summary>
        /// Default milliseconds WriteDataSync waits for a reply; the product and lamp queries pass
        /// 200 instead.
        /// </summary>
        private const int WaitResponseTimeout = 400;

        private const int ConfigurationIndex = 0;

        private const int InterfaceIndex = 0;

        /// <summary>
        /// Status code meaning success; any other value is turned into text through ErrorText for
        /// logging.
        /// </summary>
        private const int StatusSuccess = 0;
        private const int StatusDeviceNotFound = -536866784;
        /// <summary>
        /// OnResponsePipeReadComplete treats this status as a cancelled read and, unlike other
        /// failures, does not report a disconnect for it.
        /// </summary>
        private const int StatusCanceledByUser = -536870895;

        /// <summary>
        /// Signature shared by ResponsePipeReadCompleteEvent and DataPipeReadCompleteEvent; the
        /// args carry the raw buffer and the count of valid bytes in it.
        /// </summary>
        public delegate void ReadCompleteEventHandler(object sender, DataReceivedEventArgs e);

        /// <summary>
        /// Each value is a single bit, so any combination is their bitwise OR;
        /// GetUSBIOComDeviceOptionsFlags turns such a value into text.
        /// </summary>
        private enum UsbiocomDeviceOptionFlags
        {
            UsbiocomResetDeviceOnClose = 1,
            UsbiocomUnconfigureOnClose = 2,
            UsbiocomEnableRemoteWakeup = 4
        }

        /// <summary>
        /// Raised by RaiseConnectionChanged only when the connected state actually flips.
        /// </summary>
        public event ConnectionChangedEventHandler ConnectionChanged;

        /// <summary>
        /// Raised after each successful response pipe read, once ParseResponseData has stored the
        /// cleaned reply.
        /// </summary>
        public event ReadCompleteEventHandler ResponsePipeReadCompleteEvent;

        public event ReadCompleteEventHandler DataPipeReadCompleteEvent;

        /// <summary>
        /// Volatile because USB callback threads write it and callers on other threads read it.
        /// </summary>
        private volatile bool myIsConnected;
        /// <summary>
        /// Set by OnWriteComplete and awaited by Write; being auto-reset, each signal releases one
        /// waiter and then clears itself.
        /// </summary>
        private AutoResetEvent writeCompleteResetEvent;
        /// <summary>
        /// Set at the end of every OnResponsePipeReadComplete, success or failure, and awaited by
        /// WriteDataSync after it has sent a command.
        /// </summary>
        private AutoResetEvent responsePipeReadCompleteResetEvent;
        private int responsePipeFIFOSize = 0;
        private int dataPipeFIFOSize = 0;
        private USBIOInterfaceClass usbIOInterface = null;
        private USBIOInterfaceClass usbIOResponsePipe = null;
        private USBIOInterfaceClass usbIODataPipe = null;
        private USBIOInterfaceClass usbIOWritePipe = null;
        private int writePipeFIFOSize = 0;
        /// <summary>
        /// Used as a thread-visible flag rather than for waiting: WaitOne(0) tests it, Set marks
        /// the write pipe as started and Reset marks it stopped.
        /// </summary>
        private readonly ManualResetEvent startWritingWasCalled = new ManualResetEvent(false);
        /// <summary>
        /// Flag in the same style; it stays set once AcquireDevice succeeds, so later calls skip
        /// the driver call.
        /// </summary>
        private readonly ManualResetEvent isDeviceAcquired = new ManualResetEvent(false);
        /// <summary>
        /// Serializes whole WriteDataSync calls so a second command cannot clear the queue or take
        /// the reply meant for the first.
        /// </summary>
        private readonly object writeSyncLockObject = new object();
        /// <summary>
        /// ParseResponseData clears it before each add, so it holds only the latest cleaned reply;
        /// access is guarded by locking the list itself.
        /// </summary>
        private readonly List<string> responsesList = new List<string>();
        /// <summary>
        /// Byte count used for each data pipe read; it starts at the response buffer size and
        /// changes only when the DataPipeBufferSize getter runs and caches the registry value.
        /// </summary>
        private int dataPipeBufferSize = ResponsePipeBufferSize;
        /// <summary>
        /// Filled by the response pipe callback and drained by WriteDataSync; the code that clears,
        /// fills or empties it locks on the queue itself.
        /// </summary>
        private readonly Queue<CommandResponse> commandResponseQueue = new Queue<CommandResponse>();

        /// <summary>
        /// Only the interface is stored here; the pipe fields stay null and both auto-reset events
        /// start unsignalled.
        /// </summary>
        public LumenDevice(USBIOInterfaceClass usbIOInterface)
        {
            this.usbIOInterface = usbIOInterface;
            writeCompleteResetEvent = new AutoResetEvent(false);
            responsePipeReadCompleteResetEvent = new AutoResetEvent(false);
        }

        public bool IsConnected
        {
            get => myIsConnected;
            private set { myIsConnected = value; }
        }

        /// <summary>
        /// The getter reads DataPipeBufferSize from the registry on every call, falls back to
        /// 0x400, and caches the result in dataPipeBufferSize; the setter writes the registry only
        /// and leaves the cached field unchanged.
        /// </summary>
        private int DataPipeBufferSize
        {
            get
            {
                var bufferSize = ResponsePipeBufferSize;

                RegistryKey applicationKey = null;
                try
                {
                    // OpenSubKey returns null when the key does not exist, and the
                    // null-conditional call below then leaves the default in place.
                    applicationKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(VelvivelRegistryKeyString);

                    var key = applicationKey?.GetValue("DataPipeBufferSize");
                    // A value stored as anything other than a DWORD makes this cast throw; the
                    // finally block still closes the key and the exception reaches the caller.
                    if (key != null)
                        bufferSize = (int)key;
                }
                finally
                {
                    applicationKey?.Close();
                }

                Debug.LogFormat(Severity.Debug, "dataPipeBufferSize={0}", bufferSize);

                dataPipeBufferSize = bufferSize;
                return dataPipeBufferSize;
            }

            set
            {

                RegistryKey applicationKey = null;
                try
                {
                    applicationKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(VelvivelRegistryKeyString, true);

                    // When the key is missing it is created and then opened again with write
                    // access before the value is set.
                    if (applicationKey == null)
                    {
                        applicationKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(VelvivelRegistryKeyString,
                            RegistryKeyPermissionCheck.ReadSubTree);
                        applicationKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(VelvivelRegistryKeyString, true);
                    }

                    applicationKey?.SetValue("DataPipeBufferSize", value);
                }
                finally
                {
                    applicationKey?.Close();
                }

                Debug.LogFormat(Severity.Debug, "DataPipeBufferSize={0}", value);
            }
        }

        /// <summary>
        /// Follows the same registry pattern as DataPipeBufferSize with a default of 2, but caches
        /// nothing in a field, so each get reads the registry again.
        /// </summary>
        private int DataPipeNumberOfBuffers
        {
            get
            {
                var numberOfBuffers = 2;

                RegistryKey applicationKey = null;
                try
                {
                    applicationKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(VelvivelRegistryKeyString);
                    
                    var key = applicationKey?.GetValue("DataPipeNumberOfBuffers");
                    if (key != null)
                        numberOfBuffers = (int)key;
                }
                finally
                {
                    applicationKey?.Close();
                }

                Debug.LogFormat(Severity.Debug, "DataPipeNumberOfBuffers={0}", numberOfBuffers);

                return numberOfBuffers;
            }
            set
            {
                RegistryKey applicationKey = null;
                try
                {
                    applicationKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(VelvivelRegistryKeyString, true);

                    if (applicationKey == null)
                    {
                        applicationKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(VelvivelRegistryKeyString,
                            RegistryKeyPermissionCheck.ReadSubTree);
                        applicationKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(VelvivelRegistryKeyString, true);
                    }

                    applicationKey?.SetValue("DataPipeNumberOfBuffers", value);
                }
                finally
                {
                    applicationKey?.Close();
                }

                Debug.LogFormat(Severity.Debug, "DataPipeNumberOfBuffers={0}", value);
            }
        }

        /// <summary>
        /// Returns false only when the write pipe cannot be started, so true with an empty string
        /// means no reply arrived within 200 ms.
        /// </summary>
        private bool GetFirmwareReplyType(out string firmwareReplyType)
        {
            firmwareReplyType = string.Empty;

            // Write also calls StartWriting, which then returns at once because the started flag
            // is already set; StopWriting below clears it again.
            var result = StartWriting(WritePipeBufSize);


            if (result)
            {
                // The command text is whatever ReadFunctions.Product.ToString() yields, and the
                // 200 ms limit replaces WaitResponseTimeout.
                var response = WriteDataSync(ReadFunctions.Product.ToString(), 200);

                if (response.Length > 0)
                {
                    Debug.Log(Severity.Trace, $"ParseResponsePipeData: [response = {response}]");
                    // This takes the reply to this command as WriteDataSync returns it, and strips
                    // it the same way ParseResponseData strips the entries it stores.
                    firmwareReplyType = response.Replace("\r", "").Replace("\n", "").Replace("\"", "").Replace(".", "");
                }

                StopWriting();
            }
            else
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Sends the UV lamp query with a 200 ms reply limit inside its own StartWriting and
        /// StopWriting pair.
        /// </summary>
        private bool GetIsUVLampAvailable()
        {
            bool returnValue;
            var result = StartWriting(WritePipeBufSize);
            if (result)
            {
                var response = WriteDataSync(ReadFunctions.UVLampAvailable.ToString(), 200);
                // CR, LF and quotes are stripped and the compare ignores case, so "\"YES\"\r" means
                // available. A timeout gives an empty reply, which reads as not available, the
                // same as a failure to start writing.
                response = response.Replace("\r", "").Replace("\n", "").Replace("\"", "");
                Debug.Log(Severity.Debug, $"response={response}");
                returnValue = response.ToLower() == "yes";
                StopWriting();
            }
            else
            {
                return false;
            }

            return returnValue;
        }

        /// <summary>
        /// Uses the same sequence and the same yes rule as GetIsUVLampAvailable, for the VIS lamp
        /// query.
        /// </summary>
        private bool GetIsVISLampAvailable()
        {
            bool returnValue;
            var result = StartWriting(WritePipeBufSize);
            if (result)
            {
                var response = WriteDataSync(ReadFunctions.VISLampAvailable.ToString(), 200);
                response = response.Replace("\r", "").Replace("\n", "").Replace("\"", "");
                Debug.Log(Severity.Debug, $"response={response}");
                returnValue = response.ToLower() == "yes";
                StopWriting();
            }
            else
            {
                return false;
            }

            return returnValue;
        }

        /// <summary>
        /// Asks the driver to reset the device; failures are only logged and exceptions are
        /// swallowed, so the caller gets no indication of the outcome.
        /// </summary>
        public void Reset()
        {
            try
            {
                if (usbIOInterface != null)
                {
                    Debug.Log(Severity.Debug, "Reset device....");
                    usbIOInterface.ResetDevice(out var error);
                    if (error == StatusSuccess)
                    {
                        Debug.Log(Severity.Debug, "Reset device succeeded");
                    }
                    else
                    {
                        var errorText = usbIOInterface.ErrorText(error);
                        Debug.Log(Severity.Debug, errorText);
                    }
                }
            }
            catch (Exception e)
            {
                Debug.LogErrorFormat(Severity.Debug, "{0}", e);
            }
        }

        /// <summary>
        /// Sends one command and returns its reply text. It returns an empty string on write
        /// failure, timeout or an exception, and for any command containing $G or $S, where no
        /// reply is awaited.
        /// </summary>
        public string WriteDataSync(string command, int timeout = WaitResponseTimeout)
        {
            var responseText = string.Empty;
            lock (writeSyncLockObject)
            {
                Debug.Log(Severity.Trace, $"command={command}, timeout={timeout}");
                // The check ignores case and matches anywhere in the command, so "x$g1" also skips
                // the wait and returns an empty string.
                var isIdOrUtilVersionCommand = command.ToUpper().Contains("$G") || command.ToUpper().Contains("$S");

                try
                {
                    // Replies and a leftover signal from earlier reads are cleared before sending,
                    // so they are not mistaken for this command's reply.
                    lock (commandResponseQueue)
                    {
                        commandResponseQueue.Clear();
                        responsePipeReadCompleteResetEvent.Reset();
                    }

                    // A plain cast turns each char into one byte and keeps only its low 8 bits;
                    // ASCII commands map one to one, e.g. "ID?" becomes 0x49 0x44 0x3F.
                    var byteArray = new byte[command.Length];
                    var bytesCounter = 0;
                    foreach (var character in command)
                    {
                        byteArray[bytesCounter] = (byte)character;
                        bytesCounter++;
                    }

                    var result = Write(byteArray);

                    if (result)
                    {
                        if (!isIdOrUtilVersionCommand)
                        {
                            // The response callback sets this event even after a failed read; the
                            // queue is then empty and the reply stays empty.
                            if (!responsePipeReadCompleteResetEvent.WaitOne(timeout))
                            {
                                Debug.LogError(Severity.Debug,
                                    $"Timed out waiting for responseReadCompleteResetEvent after {timeout} ms. command={command}");
                            }
                            else
                            {
                                // More than one entry means several reads completed since the
                                // queue was cleared; only the oldest one is used.
                                if (commandResponseQueue.Count > 1)
                                    Debug.LogError(Severity.Debug, $"WARNING responseQueue contains {commandResponseQueue.Count} items.");

                                lock (commandResponseQueue)
                                if (commandResponseQueue.Count > 0)
                                {
                                    var commandResponse = commandResponseQueue.Dequeue();

                                    // The stored buffer is 0x400 bytes long, so only the first
                                    // BufferSize - 1 characters are kept, which drops the last
                                    // received byte: a 5-byte read "OK12\r" yields "OK12". A
                                    // zero-byte read makes Substring throw; the catch below logs
                                    // it and the reply stays empty.
                                    responseText = Encoding.ASCII.GetString(commandResponse.Buffer).Substring(0, commandResponse.BufferSize - 1);

                                    Debug.Log(Severity.Info, $"responseText={responseText}");
                                }
                            }
                        }
                    }
                    else
                    {
                        Debug.LogError(Severity.Debug, "Write failed");
                    }
                }
                catch (Exception e)
                {
                    Debug.LogErrorFormat(Severity.Debug, "{0}", e);
                }
            }

            return responseText;
        }

        /// <summary>
        /// Only calls the driver while the acquired flag is clear. Once it is set, status keeps
        /// StatusDeviceNotFound, so only the first successful call reports success.
        /// </summary>
        private void AcquireDevice(out int status)
        {
            status = StatusDeviceNotFound;

            if (!isDeviceAcquired.WaitOne(0))
            {
                usbIOInterface.AcquireDevice(out status);

                if (status == StatusSuccess)
                {
                    isDeviceAcquired.Set();
                    Debug.Log(Severity.Debug, "usbIOInterface.AcquireDevice succeeded");
                }

            }
        }

        /// <summary>
        /// Enum.GetName returns null for a value the power state enum does not define, so callers
        /// can get null rather than the empty default.
        /// </summary>
        private static string GetUsBioComDevicePowerState(int state)
        {
            string returnValue = string.Empty;
            try
            {
                returnValue = Enum.GetName(typeof(USBIOCOM_DEVICE_POWER_STATE), state);
            }
            catch (Exception e)
            {
                Debug.LogErrorFormat(Severity.Debug, "{0}", e);
            }

            return returnValue;
        }

        /// <summary>
        /// Calls CoFreeUnusedLibraries on Windows NT platforms, then releases each pipe object and
        /// finally the interface with FinalReleaseComObject, nulling each field so a repeat call
        /// skips it. It ends with a full collection and a wait for pending finalizers before
        /// returning.
        /// </summary>
        private void DisposeDevice()
        {
            try
            {
                Debug.Log(Severity.Debug, "CoFreeUnusedLibraries");
                if (Environment.OSVersion.Platform == PlatformID.Win32NT) SafeNativeMethods.CoFreeUnusedLibraries();

                if (usbIOResponsePipe != null)
                {
                    Debug.Log(Severity.Debug, "FinalReleaseComObject(usbIOResponsePipe)");
                    if (System.Runtime.InteropServices.Marshal.IsComObject(usbIOResponsePipe)) System.Runtime.InteropServices.Marshal.FinalReleaseComObject(usbIOResponsePipe);
                    usbIOResponsePipe = null;
                }

                if (usbIODataPipe != null)
                {
                    Debug.Log(Severity.Debug, "FinalReleaseComObject(usbIODataPipe)");
                    if (System.Runtime.InteropServices.Marshal.IsComObject(usbIODataPipe)) System.Runtime.InteropServices.Marshal.FinalReleaseComObject(usbIODataPipe);
                    usbIODataPipe = null;
                }
                
                if (usbIOWritePipe != null)
                {
                    Debug.Log(Severity.Debug, "FinalReleaseComObject(mUsbioWritePipe)");
                    if (System.Runtime.InteropServices.Marshal.IsComObject(usbIOWritePipe)) System.Runtime.InteropServices.Marshal.FinalReleaseComObject(usbIOWritePipe);
                    usbIOWritePipe = null;
                }

                if (usbIOInterface != null)
                {
                    Debug.Log(Severity.Debug, "FinalReleaseComObject(mUsbioDevice)");
                    if (System.Runtime.InteropServices.Marshal.IsComObject(usbIOInterface)) System.Runtime.InteropServices.Marshal.FinalReleaseComObject(usbIOInterface);
                    usbIOInterface = null;
                }

                Debug.Log(Severity.Debug, "GC.Collect");
                GC.Collect();

                Debug.Log(Severity.Debug, "GC.WaitForPendingFinalizers");
                GC.WaitForPendingFinalizers();
            }
            catch (Exception e)
            {
                Debug.LogError(Severity.Debug, e.Message);
            }
        }

        /// <summary>
        /// Logs the descriptor fields and fills serialNumber from the string descriptor at
        /// iSerialNumber, passed through Misc.CleanString; x2 and x4 print hex, and {0,2:00} prints
        /// two decimal digits. An exception leaves serialNumber at whatever was already assigned.
        /// </summary>
        private void DumpDeviceDescriptor(USBIOHelper.USBDeviceDescriptor descriptor, ref string serialNumber)
        {
            try
            {
                Debug.LogFormat(Severity.Debug, "bDeviceClass: {0:x2}", descriptor.bDeviceClass);
                Debug.LogFormat(Severity.Debug, "idProduct: {0:x4}", descriptor.idProduct);
                Debug.LogFormat(Severity.Debug, "idVendor: {0:x4}", descriptor.idVendor);
                serialNumber = GetStringDescriptor(descriptor.iSerialNumber);
                Debug.LogFormat(Severity.Debug, "bDescriptorType: {0:x2}", descriptor.bDescriptorType);
                Debug.LogFormat(Severity.Debug, "bcdDevice: {0:x4}", descriptor.bcdDevice);
                Debug.LogFormat(Severity.Debug, "bDeviceSubClass: {0:x2}", descriptor.bDeviceSubClass);
                Debug.LogFormat(Severity.Debug, "bDeviceProtocol: {0:x2}", descriptor.bDeviceProtocol);
                Debug.LogFormat(Severity.Debug, "bLength: {0,2:00}", descriptor.bLength);
                Debug.LogFormat(Severity.Debug, "iManufacturer: {0,2:00}", descriptor.iManufacturer);
                Debug.LogFormat(Severity.Debug, "bMaxPacketSize0: {0,2:00}", descriptor.bMaxPacketSize0);
                Debug.LogFormat(Severity.Debug, "bNumConfigurations: {0,2:00}", descriptor.bNumConfigurations);
                Debug.LogFormat(Severity.Debug, "iSerialNumber: {0,2:00}", descriptor.iSerialNumber);
                Debug.LogFormat(Severity.Debug, "bcdUSB: {0:x4}", descriptor.bcdUSB);
                var endOfString = Misc.CleanString(serialNumber);
                serialNumber = endOfString;
                Debug.LogFormat(Severity.Debug, "SerialNumber: {0}", serialNumber);
            }
            catch (Exception e)
            {
                Debug.LogErrorFormat(Severity.Debug, "{0}", e);
            }
        }

        /// <summary>
        /// Reads the device descriptor into a byte array sized to the descriptor struct and returns
        /// true only when its idProduct equals productID; a failed read or an exception returns
        /// false.
        /// </summary>
        private bool IsTargetedDevice(ref string serialNumber, int productID)
        {
            var returnValue = false;
            try
            {
                if (usbIOInterface != null)
                {
                    Array returnDescriptorData = null;
                    var packetSize = System.Runtime.InteropServices.Marshal.SizeOf(typeof(USBIOHelper.USBDeviceDescriptor));
                    returnDescriptorData = new byte[packetSize];
                    usbIOInterface.GetDeviceDescriptor(ref returnDescriptorData, ref packetSize, out var status);
                    if (status == StatusSuccess)
                    {
                        if (Misc.TryToStructure((byte[])returnDescriptorData,
                                out USBIOHelper.USBDeviceDescriptor descriptor))
                        {
                            DumpDeviceDescriptor(descriptor, ref serialNumber);
                        }

                        // This comparison runs even when TryToStructure returned false, using
                        // whatever descriptor value that call left in the out variable.
                        if (descriptor.idProduct == productID)
                        {
                            returnValue = true;
                        }
                        else
                        {
                            Debug.LogFormat(Severity.Debug,
                                "Product ID of device should be {0:x4}. Found {1:x4} in stead.", productID, descriptor.idProduct);
                        }
                    }
                    else
                    {
                        var errorText = usbIOInterface.ErrorText(status);
                        Debug.LogError(Severity.Debug, errorText);
                    }
                }
            }
            catch (Exception e)
            {
                Debug.LogErrorFormat(Severity.Debug, "{0}", e);
            }

            return returnValue;
        }

        /// <summary>
        /// Logs DeviceOptions as names; any value outside 1 to 7, including 0, logs as empty
        /// brackets.
        /// </summary>
        private void GetDeviceOptions()
        {
            try
            {
                var returnOptions = usbIOInterface.DeviceOptions;
                var optionsFlags = GetUSBIOComDeviceOptionsFlags(returnOptions);

                Debug.LogFormat(Severity.Debug, "Current Device Options: [{0}]", optionsFlags);
            }
            catch (Exception e)
            {
                Debug.LogErrorFormat(Severity.Debug, "{0}", e);
            }
        }

        /// <summary>
        /// Logs the power state's enum name; a failed read logs the driver's error text instead.
        /// </summary>
        private void GetDevicePowerState()
        {
            try
            {
                usbIOInterface.GetDevicePowerState(out var powerState, out var error);

                if (error == StatusSuccess)
                {
                    var powerStateString = GetUsBioComDevicePowerState(powerState);
                    Debug.LogFormat(Severity.Debug, "Current Device Power State: [{0}]", powerStateString);
                }
                else
                {
                    var errorText = usbIOInterface.ErrorText(error);
                    Debug.LogError(Severity.Debug, errorText);
                }
            }
            catch (Exception e)
            {
                Debug.LogErrorFormat(Severity.Debug, "{0}", e);
            }
        }

        /// <summary>
        /// Returns the bString of the string descriptor numbered index, read into a buffer sized to
        /// USBStringDescriptor. A failed read, a failed conversion or an exception returns an empty
        /// string.
        /// </summary>
        private string GetStringDescriptor(byte index)
        {
            var deviceStringDescriptor = string.Empty;
            try
            {
                if (usbIOInterface != null)
                {
                    Array returnDescriptorData = null;
                    var packetSize = System.Runtime.InteropServices.Marshal.SizeOf(typeof(USBIOHelper.USBStringDescriptor));
                    returnDescriptorData = new byte[packetSize];
                    usbIOInterface.GetStringDescriptor(ref returnDescriptorData, ref packetSize, index, 0, out var status);
                    if (status == StatusSuccess)
                    {
                        if (Misc.TryToStructure((byte[])returnDescriptorData,
                                out USBIOHelper.USBStringDescriptor descriptor))
                        {
                            deviceStringDescriptor = descriptor.bString;
                            Debug.LogFormat(Severity.Debug, "GetStringDescriptor: [{0}]", deviceStringDescriptor);
                        }
                    }
                    else
                    {
                        var errorText = usbIOInterface.ErrorText(status);
                        Debug.LogError(Severity.Debug, errorText);
                    }
                }
            }
            catch (Exception e)
            {
                Debug.LogErrorFormat(Severity.Debug, "{0}", e);
            }

            return deviceStringDescriptor;
        }

        /// <summary>
        /// Maps an exact option value to text. A single flag gives the enum member name, such as
        /// UsbiocomResetDeviceOnClose; combinations 3, 5, 6 and 7 give fixed upper-case texts
        /// joined by "&amp;" (e.g. 5 = 1 | 4); any other value gives an empty string.
        /// </summary>
        private string GetUSBIOComDeviceOptionsFlags(int options)
        {
            var optionsFlags = string.Empty;
            try
            {
                if (options == (int)UsbiocomDeviceOptionFlags.UsbiocomResetDeviceOnClose)
                {
                    optionsFlags = Enum.GetName(typeof(UsbiocomDeviceOptionFlags), UsbiocomDeviceOptionFlags.UsbiocomResetDeviceOnClose);
                }
                else if (options == (int)UsbiocomDeviceOptionFlags.UsbiocomUnconfigureOnClose)
                {
                    optionsFlags = Enum.GetName(typeof(UsbiocomDeviceOptionFlags), UsbiocomDeviceOptionFlags.UsbiocomUnconfigureOnClose);
                }
                else if (options == (int)UsbiocomDeviceOptionFlags.UsbiocomEnableRemoteWakeup)
                {
                    optionsFlags = Enum.GetName(typeof(UsbiocomDeviceOptionFlags), UsbiocomDeviceOptionFlags.UsbiocomEnableRemoteWakeup);
                }
                else if (options == 3)
                {
                    optionsFlags = @"USBIOCOM_RESET_DEVICE_ON_CLOSE & USBIOCOM_UNCONFIGURE_ON_CLOSE";
                }
                else if (options == 5)
                {
                    optionsFlags = @"USBIOCOM_RESET_DEVICE_ON_CLOSE & USBIOCOM_ENABLE_REMOTE_WAKEUP";
                }
                else if (options == 6)
                {
                    optionsFlags = @"USBIOCOM_UNCONFIGURE_ON_CLOSE & USBIOCOM_ENABLE_REMOTE_WAKEUP";
                }
                else if (options == 7)
                {
                    optionsFlags = @"USBIOCOM_RESET_DEVICE_ON_CLOSE & USBIOCOM_UNCONFIGURE_ON_CLOSE & USBIOCOM_ENABLE_REMOTE_WAKEUP";
                }
            }
            catch (Exception e)
            {
                Debug.LogErrorFormat(Severity.Debug, "{0}", e);
            }

            return optionsFlags;
        }

        /// <summary>
        /// Logs driver information; driverVersion is split by 256 into the two numbers around the
        /// dot, e.g. 515 logs as "2.3".
        /// </summary>
        private void GetVersion()
        {
            try
            {
                if (usbIOInterface != null)
                {
                    usbIOInterface.GetDriverInfo(out var apiVersion, out var driverVersion, out var driverBuildNumber, out var flags, out var status);
                    if (status == StatusSuccess)
                    {
                        Debug.LogFormat(Severity.Debug, "APIVersion {0}", apiVersion.ToString("X"));
                        Debug.LogFormat(Severity.Debug, "DriverVersion {0}", (driverVersion / 256) + @"." + (driverVersion % 256));
                        Debug.LogFormat(Severity.Debug, "DriverBuildNumber {0:X}", driverBuildNumber);
                        Debug.LogFormat(Severity.Debug, "Flags {0:X}", flags);
                        Debug.LogFormat(Severity.Debug, "IsDemoVersion {0:X}", usbIOInterface.IsDemoVersion);
                        Debug.LogFormat(Severity.Debug, "CheckedBuildVersion {0:X}", usbIOInterface.IsCheckedBuild);
                    }
                    else
                    {
                        var errorText = usbIOInterface.ErrorText(status);
                        Debug.LogError(Severity.Debug, errorText);
                    }
                }
            }
            catch (Exception e)
            {
                Debug.LogErrorFormat(Severity.Debug, "{0}", e);
            }
        }

        /// <summary>
        /// Callback for write status: reads back the context of the completed write and logs a
        /// mismatch when it differs from SUserContext.
        /// </summary>
        private void OnDeviceWriteStatusAvailable(object sender)
        {
            try
            {
                usbIOWritePipe.GetWriteStatus(out var context, out var error);

                if (error == StatusSuccess)
                {
                    if (context != SUserContext)
                    {
                        Debug.LogErrorFormat(Severity.Debug,
                            "Error verifying user context, expected: {0:X} found: {1:X}", SUserContext, context);
                    }
                }
                else
                {
                    var errorText = usbIODataPipe.ErrorText(error);
                    Debug.LogError(Severity.Debug, errorText);
                }
            }
            catch (Exception e)
            {
                Debug.LogErrorFormat(Severity.Debug, "{0}", e);
            }
        }

        /// <summary>
        /// Signals the waiting Write and then holds the callback thread for 50 ms before returning.
        /// </summary>
        private void OnWriteComplete(object sender)
        {
            try
            {
                writeCompleteResetEvent.Set();
                Debug.Log(Severity.Trace, $"writeComplete.Set()");

                Thread.Sleep(50);
            }
            catch (Exception e)
            {
                Debug.LogErrorFormat(Severity.Debug, "{0}", e);
            }
        }

        /// <summary>
        /// Sets IsConnected before invoking handlers, so they see the new value. The handler is
        /// copied to a local so an unsubscribe between the null check and the call cannot cause a
        /// null call.
        /// </summary>
        private void RaiseConnectionChanged(bool isConnected, int error)
        {
            Debug.Log(Severity.Trace);

            if (IsConnected != isConnected)
            {
                IsConnected = isConnected;

                var handler = ConnectionChanged;

                if (handler != null)
                {
                    Debug.Log(Severity.Debug, $"isConnected={isConnected}, error: {error}");
                    handler(this, new ConnectionEventArgs
                    {
                        IsConnected = isConnected,
                        ErrorCode = error,
                    });
                }
            }
        }

        /// <summary>
        /// ParseResponseData runs before subscribers are notified, and subscribers receive the same
        /// array that is later queued for WriteDataSync.
        /// </summary>
        private void RaiseResponsePipeReadComplete(byte[] buffer, int count)
        {
            Debug.Log(Severity.Trace);

            ParseResponseData(buffer, count);

            ResponsePipeReadCompleteEvent?.Invoke(this, new DataReceivedEventArgs() { Buffer = buffer, Count = count });
        }

        /// <summary>
        /// Decodes count bytes as ASCII, where bytes above 127 become '?'. It strips CR, LF, quotes
        /// and periods, e.g. "\"1.20\"\r\n" becomes "120", and keeps the result as the only list
        /// entry. A decoding error is logged and leaves the list unchanged.
        /// </summary>
        private void ParseResponseData(byte[] buffer, int count)
        {
            Debug.Log(Severity.Trace);
            try
            {
                var response = Encoding.ASCII.GetString(buffer, 0, count);
                response = response.Replace("\r", "").Replace("\n", "").Replace("\"", "").Replace(".", "");
                lock (responsesList)
                {
                    responsesList.Clear();
                    responsesList.Add(response);
                }
            }
            catch (Exception ex)
            {
                Debug.Log(Severity.Debug, $"{ex}");
            }
        }

        private void RaiseDataPipeReadComplete(byte[] buffer, int count)
        {
            DataPipeReadCompleteEvent?.Invoke(this, new DataReceivedEventArgs() { Buffer = buffer, Count = count });
        }

        /// <summary>
        /// Callback for a finished response pipe read: reads up to 0x400 bytes and, on success,
        /// notifies subscribers and queues the reply for WriteDataSync.
        /// </summary>
        private void OnResponsePipeReadComplete(object sender)
        {
            Debug.Log(Severity.Trace);
            try
            {
                Array dataBuffer = new byte[ResponsePipeBufferSize];
                usbIOResponsePipe.ReadData(ref dataBuffer, out var dataSize, out var status);

                // Converts the numeric status to text and back through the error code enum;
                // Enum.Parse accepts a numeric string even when no member matches, so the
                // comparisons below still use the raw value.
                var statusCode = (USBIOCOM_ERR_CODES)Enum.Parse(typeof(USBIOCOM_ERR_CODES), status.ToString());

                if ((int)statusCode == StatusSuccess)
                {
                    Debug.LogFormat(Severity.Trace,
                        "ResponsePipe.ReadData: {0} Bytes data received", dataSize);

                    var dataReceivedString = Misc.ConvertByteArrayToHex(dataBuffer, dataSize, 0);

                    Debug.LogFormat(Severity.Trace,
                        "ResponsePipe.ReadData [ByteArrayToHex ={0}] ", dataReceivedString);

                    RaiseResponsePipeReadComplete((byte[])dataBuffer, dataSize);

                    // The array given to event subscribers is the one queued here, so a subscriber
                    // that changes it also changes the text WriteDataSync returns.
                    var commandResponse =
                        new CommandResponse()
                        {
                            Buffer = (byte[])dataBuffer,
                            BufferSize = dataSize
                        };

                    lock (commandResponseQueue)
                    {
                        commandResponseQueue.Enqueue(commandResponse);
                    }
                }
                else
                {
                    var errorText = usbIOResponsePipe.ErrorText(status);
                    Debug.LogError(Severity.Debug, errorText);

                    // A cancelled read is logged but not reported as a disconnect; every other
                    // failure reports IsConnected false with the status.
                    if ((int)statusCode != StatusCanceledByUser)
                    {
                        RaiseConnectionChanged(false, status);
                    }
                }
            }
            catch (Exception e)
            {
                Debug.LogErrorFormat(Severity.Debug, "{0}", e);
            }

            // Placed outside the try, so it runs after success, failure and exceptions alike, and
            // only after the reply is queued; this releases WriteDataSync without waiting for its
            // timeout.
            responsePipeReadCompleteResetEvent.Set();
        }

        /// <summary>
        /// Pairs a read buffer with the number of valid bytes in it; the buffer keeps its full
        /// allocated length, so BufferSize marks where the data ends.
        /// </summary>
        private class CommandResponse
        {
            internal byte[] Buffer { get; set; }
            internal int BufferSize { get; set; }
        }

        /// <summary>
        /// Sends the bytes and waits up to WaitWriteTimeout for OnWriteComplete. It returns false
        /// without writing when the pipe is null, starting fails or the array is empty, and also
        /// returns false after a timeout.
        /// </summary>
        private bool Write(Array byteArray)
        {
            var writeSucceeded = false;
            try
            {
                // The && chain short-circuits, so StartWriting is attempted only when the pipe
                // exists, and the length check comes after the start.
                if (usbIOWritePipe != null && StartWriting(WritePipeBufSize) && byteArray.Length > 0)
                {
                    usbIOWritePipe.WriteData(ref byteArray, SUserContext, out var status);
                    if (status == StatusSuccess)
                    {
                        Debug.Log(Severity.Trace, $"writeComplete.WaitOne({WaitWriteTimeout}) - start");

                        if (!writeCompleteResetEvent.WaitOne(WaitWriteTimeout))
                        {
                            Debug.LogError(Severity.Debug, $"Timeout of writeComplete.WaitOne({WaitWriteTimeout})");
                        }
                        else
                        {
                            writeSucceeded = true;
                        }

                        Debug.Log(Severity.Trace, $"writeComplete.WaitOne({WaitWriteTimeout}) - end");
                    }
                    else
                    {
                        Debug.LogError(Severity.Debug,
                            $"usbIOWritePipe.WriteData failed. {usbIOWritePipe.ErrorText(status)}");
                        // A rejected WriteData is treated as loss of connection, raising
                        // ConnectionChanged if the device was marked connected.
                        RaiseConnectionChanged(false, status);
                    }
                }
            }
            catch (Exception e)
            {
                Debug.LogErrorFormat(Severity.Debug, "{0}", e);
            }

            return writeSucceeded;
        }

        /// <summary>
        /// Stops the write pipe only when StartWriting marked it started, waits 100 ms, then clears
        /// the flag. Unlike most methods here, it rethrows exceptions after printing them to the
        /// console.
        /// </summary>
        private void StopWriting()
        {
            Debug.Log(Severity.Debug, "WritePipe Stop writing....");

            try
            {
                if (startWritingWasCalled.WaitOne(0))
                {
                    usbIOWritePipe?.StopWriting();
                    Thread.Sleep(100);
                    startWritingWasCalled.Reset();
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }

        /// <summary>
        /// Starts the write pipe once; while the flag is set, further calls return true without
        /// calling the driver. The three extra arguments are passed unchanged on every start.
        /// </summary>
        private bool StartWriting(int bufferSize)
        {
            var returnValue = false;
            var errorCode = 0;
            
            if (!startWritingWasCalled.WaitOne(0))
            {
                // With a null pipe the call is skipped, errorCode stays 0 and the start counts as
                // successful.
                usbIOWritePipe?.StartWriting(bufferSize, 2, 5, 1, out errorCode);
                if (errorCode == StatusSuccess)
                {
                    startWritingWasCalled.Set();
                    returnValue = true;
                }
                else
                {
                    Debug.LogError(Severity.Debug, "usbIOWritePipe.StartWriting failed: " + usbIOWritePipe?.ErrorText(errorCode));
                }
            }
            else
            {
                returnValue = true;
            }

            return returnValue;
        }

        /// <summary>
        /// Callback for a finished data pipe read: reads into a buffer of dataPipeBufferSize bytes
        /// and hands it, with its byte count, to subscribers.
        /// </summary>
        private void OnDataPipeReadComplete(object sender)
        {
            try
            {
                Array dataBuffer = new byte[dataPipeBufferSize];
                usbIODataPipe.ReadData(ref dataBuffer, out var dataSize, out var status);

                if (status == StatusSuccess)
                {
                    var dataReceivedString = Misc.ConvertByteArrayToHex(dataBuffer, dataSize, 0);

                    Debug.LogFormat(Severity.Trace,
                        "DataPipe.ReadData: [Bytes data received = {0}] - [ByteArrayToHex = {1}] ", dataSize, dataReceivedString);

                    RaiseDataPipeReadComplete((byte[])dataBuffer, dataSize);
                }
                else
                {
                    var errorText = usbIODataPipe.ErrorText(status);
                    Debug.LogError(Severity.Debug, errorText);

                    // Unlike the response pipe, every failed status here, a cancelled read
                    // included, reports a disconnect.
                    RaiseConnectionChanged(false, status);
                }
            }
            catch (Exception e)
            {
                Debug.LogErrorFormat(Severity.Debug, "{0}", e);
            }
        }

        private void ReleaseUnmanagedResources()
        {
        }

        /// <summary>
        /// With disposing true, both events are set first so a thread blocked in Write or
        /// WriteDataSync wakes at once, and Write then counts that signal as a finished write. The
        /// COM objects are then released and the events disposed and nulled. With disposing false
        /// nothing is released.
        /// </summary>
        private void Dispose(bool disposing)
        {
            try
            {
                ReleaseUnmanagedResources();
                if (disposing)
                {
                    writeCompleteResetEvent.Set();
                    responsePipeReadCompleteResetEvent.Set();
                    DisposeDevice();

                    responsePipeReadCompleteResetEvent.Dispose();
                    responsePipeReadCompleteResetEvent = null;

                    writeCompleteResetEvent.Dispose();
                    writeCompleteResetEvent = null;
                }
            }
            catch (Exception e)
            {
                Debug.LogErrorFormat(Severity.Debug, "{0}", e);
            }
        }

        /// <summary>
        /// Exceptions are logged rather than thrown, so callers cannot tell from this call whether
        /// release finished.
        /// </summary>
        public void Dispose()
        {
            try
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }
            catch (Exception e)
            {
                Debug.LogErrorFormat(Severity.Debug, "{0}", e);
            }
        }

        /// <summary>
        /// The finalizer passes false, so COM objects and events are released only through
        /// Dispose().
        /// </summary>
        ~LumenDevice()
        {
            Dispose(false);
        }
    }
}
