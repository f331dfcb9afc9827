/*
 * Drives one USB instrument through a USBIO COM interface. Open opens and acquires the device,
 * sets the configuration and binds three pipes: a response pipe and a data pipe that read, and a
 * write pipe that sends text queries. Replies to the queries arrive on the response pipe's
 * callback thread. There ParseResponseData keeps the value right of '=' in responsesList and
 * signals responsePipeCompleteAutoResetEvent, and each query method waits on that event for at
 * most 200 ms before reading the last list entry. Data pipe buffers go unparsed to
 * DataPipeReadCompleteEvent subscribers. The write pipe must be started with StartWriting before
 * Write sends anything, and startWritingWasCalled records whether it is running.
 */
#region using

using Agilent.RapidControl.Types;
using Velvivel.IC.RCNet.Helper;
using Velvivel.IC.RCNet.USB;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using USBIOCOMLib;
using Debug = Velvivel.IC.RCNet.Helper.Debug;
#endregion

namespace Velvivel.IC.RCNet.Virgo
{
	/// <summary>
	/// Keeps the pipe objects and wait handles for one device. Each Open overwrites the pipe
	/// fields, so an instance serves one device number at a time, and Close(true) must run before
	/// it binds again.
	/// </summary>
	public class VirgoDevice : IDisposable, IDevice
	{
		/// <summary>
		/// USB endpoint address with the direction bit set, so the device sends on it. The data
		/// pipe is bound to it in Open.
		/// </summary>
		private const byte DataPipeAddress = 0x82;
        /// <summary>
        /// The data pipe reads with buffers of this size, and DataPipeReadComplete allocates its
        /// copy buffer with the same size, so the two must stay equal.
        /// </summary>
        private const int DataPipeBufferSize = 512; // increased from 64
	    /// <summary>
	    /// Key under the current user that may hold ResponsePipeBufferSize and
	    /// ResponsePipeNumberOfBuffers. The property getters below fall back to defaults when the
	    /// key or a value is missing.
	    /// </summary>
	    private const string VelvivelRegistryKeyString = @"Software\Waters\Empower\VelvivelIC";
		/// <summary>
		/// USB endpoint address with the direction bit set. The response pipe, which carries
		/// replies to text queries, is bound to it.
		/// </summary>
		private const byte ResponsePipeAddress = 0x84;
		private const int StopSyncWritingDelay = 100;
		/// <summary>
		/// Milliseconds StopWriting sleeps after stopping the write pipe and before it clears
		/// startWritingWasCalled.
		/// </summary>
		private const int StopWritingDelay = 100;
        /// <summary>
        /// Passed with every write as the user context. OnDeviceWriteStatusAvailable compares the
        /// reported write status with it and logs a mismatch.
        /// </summary>
        private const int SUserContext = 0x12BABE34;
		/// <summary>
		/// Passed as the last argument of the write pipe's StartWriting call.
		/// </summary>
		private const int True = 1;
        /// <summary>
        /// Milliseconds the write methods wait for OnWriteComplete. A timeout is only logged and
        /// the method returns normally.
        /// </summary>
        private const int WriteCompletedTimeout = 1000;
		/// <summary>
		/// USB endpoint address without the direction bit, so the host sends on it. All commands go
		/// out through this pipe.
		/// </summary>
		private const byte WritePipeAddress = 0x03;
        /// <summary>
        /// Frame size given to every StartWriting call. The ResponsePipeBufferSize getter also
        /// returns it when the registry has no value.
        /// </summary>
        private const int WritePipeBufSize = 512;
        /// <summary>
        /// Each query waits at most this many milliseconds for a reply. WaitForIdle sleeps twice
        /// this long, 400 ms, between polls.
        /// </summary>
        private const int ResponsePipeTimeout = 200; // Response from device within 200 ms
	    /// <summary>
	    /// With GLOBAL_SHIFT this keeps the top four bits of a 32-bit status word and moves them
	    /// down to a value from 0 to 15. For example, 0x10000000 gives 1.
	    /// </summary>
	    internal const long GLOBAL_MASK = 0xF0000000;
        internal const int GLOBAL_SHIFT = 28;

        //-----------------------------------------------------------------------------
        //|   defines
        //-----------------------------------------------------------------------------
        private const int ConfigurationIndex = 0;
        /// <summary>
        /// Interface 0 and configuration 0 are the ones Open passes to AddInterface and
        /// SetConfiguration.
        /// </summary>
        private const int InterfaceIndex = 0;
        /// <summary>
        /// Number of read buffers the data pipe keeps queued in StartReading.
        /// </summary>
        private const int DataPipeNumberOfBuffers = 2;
        /// <summary>
        /// Error limit passed to StartReading on both read pipes and to StartWriting on the write
        /// pipe.
        /// </summary>
        private const int MaxErrorCount = 5;
        /// <summary>
        /// Largest transfer size registered with AddInterface in Open.
        /// </summary>
        private const int MaxTransferSize = 4096;

        //-----------------------------------------------------------------------------
        //|   externals
        //-----------------------------------------------------------------------------
        private readonly USBIOInterfaceClass usbIOInterface;
        private int dataPipeFIFOSize;
        private int responsePipeFIFOSize;
        /// <summary>
        /// The pipe objects are null until Open creates them, and DisposeDevice sets them back to
        /// null. Close and the write methods check for null before they touch them.
        /// </summary>
        private USBIOInterfaceClass usbIODataPipe;
        private USBIOInterfaceClass usbIOResponsePipe;
        private USBIOInterfaceClass usbIOWritePipe;

        //-----------------------------------------------------------------------------
        //|   internals
        //-----------------------------------------------------------------------------
        private readonly ManualResetEvent isDeviceAcquired = new ManualResetEvent(false);
        private readonly ManualResetEvent isDeviceOpened = new ManualResetEvent(false);
        /// <summary>
        /// ParseResponseData sets this after each response buffer. Auto reset lets one query wait
        /// consume one signal.
        /// </summary>
        private readonly AutoResetEvent responsePipeCompleteAutoResetEvent = new AutoResetEvent(false);
        /// <summary>
        /// Filled on the response pipe callback thread, and read and cleared by the query methods.
        /// A query clears the list before it writes and then uses only the last entry.
        /// </summary>
        private readonly List<string> responsesList = new List<string>();
        //------------------------------------------------------------------------
        private readonly ManualResetEvent startWritingWasCalled = new ManualResetEvent(false);
        /// <summary>
        /// OnWriteComplete sets this. Write, WriteData and WriteLotsOfData wait on it after a
        /// successful WriteData call.
        /// </summary>
        private readonly AutoResetEvent writeCompletedAutoResetEvent = new AutoResetEvent(false);
	    /// <summary>
	    /// OnResponsePipeReadComplete sizes its read buffer with this value. The
	    /// ResponsePipeBufferSize getter overwrites it each time it runs, and Open runs that getter
	    /// before reading starts.
	    /// </summary>
	    private int cachedResponsePipeBufferSize = 512;   // earlier values: 256, 512, 128

        //-----------------------------------------------------------------------------
        //|   externals
        //-----------------------------------------------------------------------------
        #region IDevice Members

        public VirgoDevice(USBIOInterfaceClass usbIOInterface)
        {
            // Only stores the shared interface. The device stays closed until Open is called.
            this.usbIOInterface = usbIOInterface;
        }

        /// <summary>
        /// Opens and acquires the device with the given number on the shared USBIO interface,
        /// configures it, binds the response, data and write pipes and starts reading the two read
        /// pipes. The write pipe is started by the first write. On failure everything is closed
        /// again and false is returned.
        /// </summary>
        public bool Open(int deviceNumber)
        {
            Debug.Log(1, string.Format("deviceNumber={0}", deviceNumber));
            var status = 0;
            try
            {
                // When isDeviceOpened is already set the open step is skipped, so a repeated Open
                // reuses the opened device and only acquires and binds again.
                if (!isDeviceOpened.WaitOne(0))
                {
                    usbIOInterface.OpenDevice(deviceNumber, out status);
                    if (status != 0)
                    {
                        Debug.LogError(Debug.Errors, "usbIOInterface.OpenDevice failed. " + usbIOInterface.ErrorText(status));
                        return false;
                    }
                    isDeviceOpened.Set();
                    Debug.Log(1, "usbIOInterface.OpenDevice succeeded");
                }

                // When the device is already acquired, AcquireDevice leaves a nonzero status. For
                // that reason the acquired flag, not the status, decides the branch, and
                // AddInterface then overwrites the status.
                AcquireDevice(out status);
                if (isDeviceAcquired.WaitOne(0))
                {
                    // Each later step runs only when every earlier one left status at 0. The first
                    // failing call's status is therefore the one logged and the one that makes
                    // Open fail.
                    usbIOInterface.AddInterface(InterfaceIndex, 0, MaxTransferSize, out status);
                    if (status == 0)
                    {
                        usbIOInterface.SetConfiguration(ConfigurationIndex, out status);
                    }

                    if (status == 0)
                    {
                        // The completion handler is attached before StartReading, so completions
                        // of the first queued buffers already reach it.
                        usbIOResponsePipe = new USBIOInterfaceClass();
                        usbIOResponsePipe.ReadComplete += OnResponsePipeReadComplete;
                        usbIOResponsePipe.Bind(deviceNumber, ResponsePipeAddress, out status);
                    }

                    if (status == 0)
                    {
                        // The getter also refreshes the cached size OnResponsePipeReadComplete
                        // sizes its buffers with.
                        usbIOResponsePipe.StartReading(ResponsePipeBufferSize, ResponsePipeNumberOfBuffers, MaxErrorCount, out status);
                    }

                    if (status == 0)
                    {
                        // The data pipe follows the same bind-then-read order, with its fixed size
                        // and two buffers.
                        usbIODataPipe = new USBIOInterfaceClass();
                        usbIODataPipe.ReadComplete += DataPipeReadComplete;
                        usbIODataPipe.Bind(deviceNumber, DataPipeAddress, out status);
                    }

                    if (status == 0)
                    {
                        usbIODataPipe.StartReading(DataPipeBufferSize, DataPipeNumberOfBuffers, MaxErrorCount, out status);
                    }

                    if (status == 0)
                    {
                        // The write pipe is only bound here. StartWriting starts it on demand, and
                        // its two handlers drive the completion event and the user-context check.
                        usbIOWritePipe = new USBIOInterfaceClass();
                        usbIOWritePipe.WriteComplete += OnWriteComplete;
                        usbIOWritePipe.WriteStatusAvailable += OnDeviceWriteStatusAvailable;
                        usbIOWritePipe.Bind(deviceNumber, WritePipeAddress, out status);
                    }

                    if (status != 0)
                    {
                        Debug.LogError(Debug.Errors, "Setting up the pipes failed. " + usbIOInterface.ErrorText(status));
                    }
                }
                else
                {
                    Debug.LogError(Debug.Errors, "usbIOInterface.AcquireDevice failed. " + usbIOInterface.ErrorText(status));
                }
            }
            catch (Exception e)
            {
                Debug.LogError(Debug.Errors, string.Format("{0}", e));
                // Any exception forces a nonzero status, so the cleanup below runs.
                status = -1;
            }

            // Open succeeds only when every step returned 0 and the device is still flagged as
            // acquired.
            var result = status == 0 && isDeviceAcquired.WaitOne(0);
            if (!result)
            {
                // Close(true) undoes partial setup. It skips pipes that were never created and
                // releases or closes the device only where the flags show that step was done.
                Close(true);
            }
            return result;
        }

        /// <summary>
        /// Stops writing, releases and closes the device. With unbindPipes the read pipes are
        /// stopped, all three pipes are unbound and released, so the next Open binds new ones.
        /// Calling it again, or on a device never opened, does nothing more.
        /// </summary>
        public void Close(bool unbindPipes)
        {
            Debug.Log(1, string.Format("unbindPipes={0}", unbindPipes));
            // StopWriting does nothing when the write pipe was never started. When it was, the
            // pipe is stopped here before it is unbound.
            StopWriting();
            if (unbindPipes)
            {
                if (usbIOWritePipe != null)
                {
                    // Only the write pipe has handlers to detach and no read to stop. Both read
                    // pipes stop reading before they are unbound.
                    usbIOWritePipe.Unbind();
                    usbIOWritePipe.WriteComplete -= OnWriteComplete;
                    usbIOWritePipe.WriteStatusAvailable -= OnDeviceWriteStatusAvailable;
                }
                if (usbIOResponsePipe != null)
                {
                    usbIOResponsePipe.StopReading();
                    usbIOResponsePipe.Unbind();
                    usbIOResponsePipe.ReadComplete -= OnResponsePipeReadComplete;
                }
                if (usbIODataPipe != null)
                {
                    usbIODataPipe.StopReading();
                    usbIODataPipe.Unbind();
                    usbIODataPipe.ReadComplete -= DataPipeReadComplete;
                }
                // DisposeDevice releases the pipe COM objects and sets the fields to null. A
                // second Close skips these blocks, and the next Open creates new pipes.
                DisposeDevice();
            }
            // Runs with or without unbindPipes. With false, the pipe objects stay alive while the
            // device is released and closed.
            ReleaseAndCloseDevice();
        }

        /// <summary>
        /// Reads what is built into the instrument with the given device number: the firmware
        /// reply type once the system is idle, then the MSB devices, detectors and extension
        /// modules. A probe that times out is logged and what it found is kept. Returns null when
        /// the device cannot be opened, does not become idle or gives no firmware reply type. The
        /// device is closed again in any case; the serial number is only logged.
        /// </summary>
        public Instrument GetLiveInstrumentConfiguration(int deviceNumber, string serialNumber)
        {
            Debug.Log(1, string.Format("deviceNumber={0}, serialNumber={1}", deviceNumber, serialNumber));
            Instrument liveInstrumentConfiguration = null;
            try
            {
                // When Open fails the result stays null. The finally block still calls
                // Close(true).
                if (Open(deviceNumber))
                {
                    string errorMessage;
                    string firmwareReplyType;
                    // This can block for about two minutes while the instrument polls as busy. A
                    // single missed reply ends it at once.
                    if (!WaitForIdle(out errorMessage))
                    {
                        Debug.LogError(Debug.Errors, errorMessage);
                    }
                    else if (GetFirmwareReplyType(out firmwareReplyType))
                    {
                        // The lists start empty so the Add methods can append to them and use
                        // Exists to skip indexes or serials already present.
                        liveInstrumentConfiguration = new Instrument
                        {
                            FirmwareReplyType = firmwareReplyType,
                            MsbDevices = new List<InstrumentMsbDevice>(),
                            Detectors = new List<InstrumentDetector>(),
                            ExtensionModules = new List<InstrumentExtensionModule>()
                        };
                        // The three probes always run in this order. A false return means some
                        // query timed out, but the entries found so far stay in the result.
                        if (!AddMSBDevices(liveInstrumentConfiguration))
                        {
                            Debug.LogError(Debug.Errors, "Reading the MSB devices failed.");
                        }
                        if (!AddDetectors(liveInstrumentConfiguration))
                        {
                            Debug.LogError(Debug.Errors, "Reading the detectors failed.");
                        }
                        if (!AddExtensionModules(liveInstrumentConfiguration))
                        {
                            Debug.LogError(Debug.Errors, "Reading the extension modules failed.");
                        }
                        Debug.Log(1, "FirmwareReplyType=" + firmwareReplyType);
                    }
                }
            }
            catch (Exception e)
            {
                Debug.LogError(Debug.Errors, string.Format("{0}", e));
                // An exception, such as a FormatException from parsing a detector reply, discards
                // the partly built configuration.
                liveInstrumentConfiguration = null;
            }
            finally
            {
                // The device is always closed and its pipes unbound, so the same instance can be
                // opened again afterwards.
                Close(true);
            }
            return liveInstrumentConfiguration;
        }
        #endregion

        #region Delegates

        /// <summary>
        /// Handlers receive a ConnectionInfo whose ErrorCode is the data pipe read error that
        /// DataPipeReadComplete got.
        /// </summary>
        public delegate void ConnectionChangedHandler(ConnectionInfo info);

        #endregion

        // local buffer size is currently 256; 
        //           we need a bigger buffer to retrieve more of the chrom buffer.
        internal int ResponsePipeBufferSize
        {
            // The getter is private, so only this class reads the value, while other code in the
            // assembly can store one. Open reads it just before StartReading on the response pipe.
            private get {
                // Default when the key or the value is missing.
                var resPipeBufferSz = WritePipeBufSize; // was 256;
            RegistryKey registryKey = null;
            try
            {
                // The key is opened read-only. A missing key gives null, and the default is kept.
                registryKey = Registry.CurrentUser.OpenSubKey(VelvivelRegistryKeyString, false);
                var resPipeBufferSzObj = registryKey?.GetValue("ResponsePipeBufferSize");
                if (resPipeBufferSzObj != null)
                    resPipeBufferSz = (int)resPipeBufferSzObj;
            }
            finally
            {
                registryKey?.Close();
            }
            // in any case return the size that is currently valid
                cachedResponsePipeBufferSize = resPipeBufferSz;
                return cachedResponsePipeBufferSize;
            }
            set {
                // set to registry
                RegistryKey registryKey = null;
                try
                {
                    // The key is opened with write access. When it is missing it is created and
                    // then opened again with write access.
                    registryKey = Registry.CurrentUser.OpenSubKey(VelvivelRegistryKeyString, true);
                    if (registryKey == null)
                    {
                        registryKey = Registry.CurrentUser.CreateSubKey(VelvivelRegistryKeyString, RegistryKeyPermissionCheck.ReadSubTree);
                        registryKey = Registry.CurrentUser.OpenSubKey(VelvivelRegistryKeyString, true);
                    }
                    // When the key still cannot be opened, the value is not stored and no error is
                    // raised.
                    if (registryKey == null)
                        return;
                    // An int is stored as a 32-bit integer value, which is the type the getter's
                    // cast expects.
                    registryKey.SetValue("ResponsePipeBufferSize", value);
                }
                finally
                {
                    registryKey?.Close();
                }
            }
        }

        // we need to let the user decide how many response buffers to allocate.
        internal int ResponsePipeNumberOfBuffers
        {
            private get {
                // Two response buffers are used unless the registry holds another number. Unlike
                // the buffer size, this value is not cached, because only Open needs it.
                int resPipeNoOfBuffers = 2;
                RegistryKey registryKey = null;
                try
                {
                    registryKey = Registry.CurrentUser.OpenSubKey(VelvivelRegistryKeyString, false);
                    var resPipeNoOfBuffersObj = registryKey?.GetValue("ResponsePipeNumberOfBuffers");
                    if (resPipeNoOfBuffersObj != null)
                        resPipeNoOfBuffers = (int)resPipeNoOfBuffersObj;
                }
                finally
                {
                    registryKey?.Close();
                }
                return resPipeNoOfBuffers;
            }
            set {
                // set to registry
                RegistryKey registryKey = null;
                try
                {
                    // Same open, create and write steps as the buffer size setter, under the value
                    // name ResponsePipeNumberOfBuffers.
                    registryKey = Registry.CurrentUser.OpenSubKey(VelvivelRegistryKeyString, true);
                    if (registryKey == null)
                    {
                        registryKey = Registry.CurrentUser.CreateSubKey(VelvivelRegistryKeyString, RegistryKeyPermissionCheck.ReadSubTree);
                        registryKey = Registry.CurrentUser.OpenSubKey(VelvivelRegistryKeyString, true);
                    }
                    if (registryKey == null)
                        return;
                    registryKey.SetValue("ResponsePipeNumberOfBuffers", value);
                }
                finally
                {
                    registryKey?.Close();
                }
            }
        }

        public void Dispose()
        {
            // The events are set first, so a thread blocked in WaitOne on them returns before the
            // handles are disposed.
            writeCompletedAutoResetEvent.Set();
            responsePipeCompleteAutoResetEvent.Set();
            // Only the pipe COM objects are released here. Unlike Close(true), this does not stop
            // reading, unbind, or release and close the device.
            DisposeDevice();
            startWritingWasCalled.Set();

            // After this, any call that touches one of these handles, such as Open or a write,
            // throws ObjectDisposedException.
            startWritingWasCalled.Dispose();
            writeCompletedAutoResetEvent.Dispose();
            responsePipeCompleteAutoResetEvent.Dispose();
	        isDeviceAcquired.Dispose();
            isDeviceOpened.Dispose();
        }

        #region Event Declarations

        /// <summary>
        /// Raised only from DataPipeReadComplete when a data pipe read returns an error.
        /// </summary>
        public event ConnectionChangedHandler ConnectionChanged;
        internal delegate void ReadCompleteEventHandler(byte[] buffer, int count);
        /// <summary>
        /// Both events run on the pipe callback thread. The response event fires only after
        /// ParseResponseData has stored the reply and signalled the waiting query.
        /// </summary>
        internal event ReadCompleteEventHandler DataPipeReadCompleteEvent;
        internal event ReadCompleteEventHandler ResponsePipeReadCompleteEvent;

        #endregion
	    #region Write Methods

        /// <summary>
        /// Sends without starting the write pipe, so a caller must have called StartWriting first.
        /// An empty array sends nothing.
        /// </summary>
        internal void Write(Array byteArray)
        {
            try
            {
                if (byteArray.Length > 0)
                {
                    int count;
                    usbIOWritePipe.WriteData(ref byteArray, SUserContext, out count);
                    // WriteData reports an error code in count, and 0 means the write was queued.
                    // The method then waits up to one second for OnWriteComplete.
                    if (count == 0)
                    {
                        // wait until the write completed event occurs in the worst case for 1s
                        if (!writeCompletedAutoResetEvent.WaitOne(WriteCompletedTimeout))
                        {
                            Debug.Log(1, string.Format("Timeout of writeComplete.WaitOne({0})", WriteCompletedTimeout));
                        }
                    }
                    else
                    {
                        // A nonzero count is treated as an error code and only logged. No
                        // exception is thrown.
                        var error = usbIOWritePipe.ErrorText(count);
                        Debug.Log(1, error ?? "");
                    }
                }
            }
            catch (Exception e)
            {
                // Every failure, including a null write pipe, reaches callers as RCFatalException.
                throw new RCFatalException(e);
            }
        }

        internal void WriteData(string command)
        {
            Debug.Log(1, "WriteData (" + command + ")");
            try
            {
                var data = new byte[command.Length + 1];
                var index = 0;
                foreach (char c in command)
                {
                    // Each character is narrowed to its low byte, which keeps ASCII commands as
                    // they are.
                    data[index] = (byte)c;
                    index++;
                }

                // Goes through Write, which does not start the pipe. Each query method calls
                // StartWriting before it calls this.
                Write(data);
            }
            catch (Exception e)
            {
                throw new RCFatalException(e);
            }
        }

        /// <summary>
        /// Restarts the write pipe and sends a block of data to the instrument,
        /// waiting up to 1 sec for the write to complete.
        /// </summary>
        /// <param name="byteArray"></param>
        internal void WriteData(Array byteArray)
        {
            try
            {
                // Before Open binds the write pipe this method returns without sending.
                if (usbIOWritePipe != null)
                {
                    // Stopping first clears startWritingWasCalled, so the StartWriting below
                    // always restarts the pipe.
                    StopWriting();
                    // use constant maximum size to be sure that it is the size of the device buffer
                    if (StartWriting(WritePipeBufSize) && byteArray.Length > 0)
                    {
                        int count;
                        usbIOWritePipe.WriteData(ref byteArray, SUserContext, out count);
                        if (count == 0)
                        {
                            // wait until the write completed event occurs in the worst case for 1s
                            if (!writeCompletedAutoResetEvent.WaitOne(WriteCompletedTimeout))
                            {
                                Debug.Log(1, string.Format("Timeout of writeComplete.WaitOne({0})", WriteCompletedTimeout));
                            }
                            // The pipe is stopped again after the wait, even on a timeout. A later
                            // Write therefore needs a new StartWriting.
                            StopWriting();
                        }
                        else
                        {
                            // On a write error the pipe is left started.
                            var error = usbIOWritePipe.ErrorText(count);
                            Debug.LogError(Debug.Errors, error);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                throw new RCFatalException(e);
            }
        }

        /// <summary>
        /// Same restart and write steps as WriteData(Array), but the write pipe is left running
        /// after the transfer.
        /// </summary>
        internal void WriteLotsOfData(Array byteArray)
        {
            try
            {
                if (usbIOWritePipe != null)
                {
                    StopWriting();
                    // use constant maximum size to be sure that it is the size of the device buffer
                    if (StartWriting(WritePipeBufSize) && byteArray.Length > 0)
                    {
                        int count;
                        usbIOWritePipe.WriteData(ref byteArray, SUserContext, out count);
                        if (count == 0)
                        {
                            // wait until the write completed event occurs in the worst case for 1s
                            if (!writeCompletedAutoResetEvent.WaitOne(WriteCompletedTimeout))
                            {
                                Debug.Log(1, string.Format("Timeout of writeComplete.WaitOne({0})", WriteCompletedTimeout));
                            }
                            if (count != 0)
                            {
                                var error = usbIOWritePipe.ErrorText(count);
                                Debug.LogError(Debug.Errors, error);
                            }
                        }
                        else
                        {
                            Debug.LogError(Debug.Errors, usbIOWritePipe.ErrorText(count));
                        }
                    }
                }
            }
            catch (Exception e)
            {
                throw new RCFatalException(e);
            }
        }

        #endregion


        #region Static readonly members

        /// <summary>
        /// Turns one item of a raw reply buffer into text, chosen by the type code. The payload
        /// starts two bytes after startIndex. Unknown codes and any exception give an empty string.
        /// </summary>
        private static string GetItemValue(byte[] buffer, int value, int type, int startIndex, int count)
        {
            var result = string.Empty;
            try
            {
                switch (type)
                {
                    case 0x0000:
                        // Reads a big-endian 16-bit value. For example, bytes 0x01 and 0x2C give
                        // 300.
                        var dValue = (buffer[startIndex + 2] << 8) + buffer[startIndex + 3];
                        result = dValue.ToString(CultureInfo.InvariantCulture);
                        break;
                    case 0x2004:
                        // The four bytes of the int value are read as a float.
                        var fValue = BitConverter.ToSingle(Misc.ToByteArray(value), 0);
                        result = fValue.ToString(CultureInfo.InvariantCulture);
                        break;
                    case 0x1F04:
                        result = value.ToString(CultureInfo.InvariantCulture);
                        break;
                    default:
                        // For the other types, the high byte picks the kind of item and the low
                        // byte holds a count.
                        switch (type & 0xFF00)
                        {
                            case 0x1E00:
                            {
                                // This kind returns its count itself. For example, type 0x1E05
                                // gives "5".
                                var valCount = type & 0xFF;
                                    result = valCount.ToString(CultureInfo.InvariantCulture);
                                    break;
                            }
                            case 0x2100:
                            {
                                    var valCount = type & 0xFF;
                                // Reads count bytes as one character each. For example, type
                                // 0x2103 followed by bytes for A, B and C gives "ABC".
                                var res = new StringBuilder(valCount);
                                int index = startIndex + 2;
                                while (valCount-- > 0)
                                {
                                    res.Append((char)buffer[index]);
                                    index++;
                                }
                                result = res.ToString();
                            }
                                break;
                            case 0x2200:
                                // Decodes big-endian UTF-16 from the payload start. The length in
                                // bytes is count minus startIndex minus 6.
                                result = Encoding.BigEndianUnicode.GetString(buffer, startIndex + 2, count - (startIndex + 6));
                                break;
                            case 0x2400:
                            {
                                    var valCount = type & 0xFF;
                                var block = new sbyte[valCount];
                                var blockIndex = 0;
                                int index = startIndex + 2;
                                while (valCount-- > 0)
                                {
                                    block[blockIndex++] = (sbyte)buffer[index];
                                    index++;
                                }
                                result = string.Empty;
                            }
                            break;
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                Debug.Log(1, ex.Message);
            }

            return result;
        }

        #endregion

        #region Private Methods

        private void AcquireDevice(out int status)
        {
            // Preset so that a device that is already acquired returns a nonzero status. Callers
            // check isDeviceAcquired instead.
            status = -536866784;
            if (isDeviceAcquired.WaitOne(0)) return;
            // Only a status of 0 marks the device as acquired. On failure the flag stays clear and
            // Open logs the error text.
            usbIOInterface.AcquireDevice(out status);
            if (0 == status)
            {
                isDeviceAcquired.Set();
                Debug.Log(1, "usbIOInterface.AcquireDevice succeeded");
            }
        }

        // individually implementation of this command
        private bool WaitForIdle(out string errorMessage)
        {
            // Polls the system status until its top four bits equal 1. The watchdog counts down
            // from 300 to 0, so there are at most 301 polls about 400 ms apart.
            var result = true;
            errorMessage = String.Empty;
            var systemState = 0;
            // use constant maximum size to be sure that it is the size of the device buffer
            var watchdog = 300; // defines timeout, 300 * 400 ms = 120 seconds
            // StartWriting must succeed before the loop, because WriteData sends through Write,
            // which does not start the pipe.
            if (StartWriting(WritePipeBufSize))
            {
                while ( (systemState != 1) 
                    && result == true 
                    && watchdog >= 0)
                {
                    #region Issue Status if system idle
                    // The list is cleared before each poll, so its last entry can only be the
                    // reply to this poll.
                    responsesList.Clear();
                    WriteData("0.SYS.Info.Status=$Q");
                    // A reply that does not arrive within 200 ms stops the polling at once with
                    // false. A busy reply keeps it polling.
                    if (responsePipeCompleteAutoResetEvent.WaitOne(ResponsePipeTimeout))
                    {
                        if (responsesList.Count > 0)
                        {
                            //computer Bit state value for system bit
                            systemState = CalculateSystemStateValue(responsesList[responsesList.Count - 1]);
                            Debug.Log(1, string.Format("status={0}", systemState));
                        }
                    }
                    else
                    {
                        errorMessage = string.Format("Failed waiting for idle for  {0} ms", 120000);
                        Debug.LogError(Debug.Errors, errorMessage);
                        result = false;
                    }
                    #endregion
                    // The sleep also runs after the poll that found idle, which adds 400 ms before
                    // the method returns.
                    Thread.Sleep(ResponsePipeTimeout * 2);
                    watchdog--;
                }
                // The watchdog ran out while the state never became 1.
                if (result && systemState != 1)
                {
                    errorMessage = string.Format("Failed waiting for idle for  {0} ms", 120000);
                    Debug.LogError(Debug.Errors, errorMessage);
                    result = false;
                }
            }
            else
            {
                Debug.LogError(Debug.Errors, "StartWriting failed.");
                errorMessage = "StartWriting failed.";
                result = false;
            }

            return result;
        }

        // Calculate state bit for system
        private static int CalculateSystemStateValue(string value)
        {
            Debug.LogFormat(1, string.Empty);
            int result = 0;
            try
            {
                int systemState;
                // Global Info indicate state bit
                if (Int32.TryParse(value, out systemState))
                {
                    result = (int)((systemState & GLOBAL_MASK) >> GLOBAL_SHIFT);
                }
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(Debug.Errors, string.Format("{0}", ex));
            }
            Debug.LogFormat(1, string.Format("result={0}", result));
            return result;
        }

        /// <summary>
        /// Checks MSB ports 0 and 1 in turn. A port first gets a dosing unit check, and the remote
        /// box check runs only when no dosing unit was found on it.
        /// </summary>
        private bool AddMSBDevices(Instrument liveInstrumentConfiguration)
        {
            var result = true;
            // Starts at 1 and counts up only for dosing units, so the first dosing unit found gets
            // DeviceId 1.
            var deviceId = 1;
            // use constant maximum size to be sure that it is the size of the device buffer
            if (StartWriting(WritePipeBufSize))
            {
                for (int msbPortIndex = 0; msbPortIndex < 2; msbPortIndex++)
                {
                    // first check whether there is a dosing unit ...
                    bool dosinoFound = false;
                    #region Dosino

                    // It is not allow to  send more commands than the response pipe is set to be able to store.
                    // After each command wait until the response pipe is complete.
                    // Dosino check
                    // Indicate Dosino available
                    responsesList.Clear();
                    // A serial of "0" means no dosing unit on this port. Without a reply within
                    // 200 ms the method's result becomes false.
                    WriteData(string.Format("0.SYS.Info.Assembly.DosUnits.{0}.Serial=$Q", msbPortIndex));

                    if (responsePipeCompleteAutoResetEvent.WaitOne(ResponsePipeTimeout))
                    {
                        if (responsesList.Count > 0)
                        {
                            var dosinoSerial = responsesList[responsesList.Count - 1];
                            // A nonzero serial counts as a dosing unit even when the volume query
                            // below fails. The remote box query is then skipped for this port.
                            if (dosinoSerial != "0")
                            {
                                dosinoFound = true;
                                responsesList.Clear();
                                WriteData(string.Format("0.SYS.Info.Assembly.DosUnits.{0}.ExV=$Q", msbPortIndex));
                                if (responsePipeCompleteAutoResetEvent.WaitOne(ResponsePipeTimeout))
                                    if (responsesList.Count > 0)
                                    {
                                        var dosinoVolume = responsesList[responsesList.Count - 1];
                                        // A missing volume reply or a volume of "0" adds nothing,
                                        // and the result stays true.
                                        if (dosinoVolume != "0")
                                        {
                                            responsesList.Clear();
                                            // A port index already in the list is never added
                                            // twice.
                                            if (!liveInstrumentConfiguration.MsbDevices.Exists((msb) => msb.Index == msbPortIndex))
                                            {
                                                // the respective MSB port needs to be assigned as the index.
                                                liveInstrumentConfiguration.MsbDevices.Add(new InstrumentMsbDevice
                                                {
                                                    Index = msbPortIndex,
                                                    Type = "800",
                                                    Description = String.Format("Dosino(MSB {0})", msbPortIndex + 1),
                                                    Name = "DosUnits",
                                                    Serial = dosinoSerial,
                                                    DeviceId = deviceId++,
                                                    Volume = dosinoVolume
                                                });
                                            }
                                        }
                                    }
                            }
                        }
                    }
                    else
                    {
                        Debug.Log(1,
                                    string.Format("Failed to receive response within {0} milliseconds.", ResponsePipeTimeout));
                        result = false;
                    }
                    #endregion
                    // Also runs after the serial query timed out, since dosinoFound is still false
                    // then.
                    if (dosinoFound == false)
                    {
                    #region RemoBox

                    // It is not allow to  send more commands than the response pipe is set to be able to store.
                    // After each command wait until the response pipe is complete.
                    responsesList.Clear();
                    WriteData(string.Format("0.SYS.Info.Assembly.RemBox.{0}.Type=$Q", msbPortIndex));

                    if (responsePipeCompleteAutoResetEvent.WaitOne(ResponsePipeTimeout))
                    {
                        // Any reply other than "0" counts as a remote box. Its type text is not
                        // stored.
                        if (responsesList.Count > 0 && responsesList[responsesList.Count - 1] != "0")
                        {
                            responsesList.Clear();
                            if (!liveInstrumentConfiguration.MsbDevices.Exists((msb) => msb.Index == msbPortIndex))
                            {
                                // the respective MSB port needs to be assigned as the index.
                                liveInstrumentConfiguration.MsbDevices.Add(new InstrumentMsbDevice
                                {
                                    Index = msbPortIndex,
                                    Type = "770",
                                    Description = String.Format("Remote Box (MSB {0})", msbPortIndex + 1),
                                    Name = "RemBox"
                                });
                            }
                        }
                    }
                    else
                    {
                        Debug.Log(1,
                                    string.Format("Failed to receive response within {0} milliseconds.", ResponsePipeTimeout));
                        result = false;
                    }
#endregion
                    }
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
        /// Checks detector indexes 0 and 1, first as a conductivity detector and then as an
        /// amperometric detector. Each index gets at most one entry, because both checks skip an
        /// index already present.
        /// </summary>
        private bool AddDetectors(Instrument liveInstrumentConfiguration)
        {
            var result = true;
            // use constant maximum size to be sure that it is the size of the device buffer
            if (StartWriting(WritePipeBufSize))
            {
                // remove incremental counter concept.
                for (var index = 0; index < 2; index++)
                {
                    // It is not allow to  send more commands than the response pipe is set to be able to store.
                    // After each command wait until the response pipe is complete.
                    responsesList.Clear();
                    // Any reply other than "0" means a conductivity detector is at this index.
                    WriteData(string.Format("1.IC.Detector.{0}.Ident.Type=$Q", index));

                    if (responsePipeCompleteAutoResetEvent.WaitOne(ResponsePipeTimeout))
                    {
                        if (responsesList.Count > 0 && responsesList[responsesList.Count - 1] != "0")
                        {
                            if (!liveInstrumentConfiguration.Detectors.Exists((det) => det.Index == index))
                            {
                                var detector = new InstrumentDetector
                                {
                                    Index = index,
                                    Type = "18509010",
                                    Description = "Conductivity Detector",
                                    Name = "Detector"
                                };

                                responsesList.Clear();
                                WriteData(string.Format("1.IC.Detector.{0}.Parameter.CellConst=$Q", index));
                                if (responsePipeCompleteAutoResetEvent.WaitOne(ResponsePipeTimeout))
                                {
                                    if (responsesList.Count > 0)
                                    {
                                        var cellConst = responsesList[responsesList.Count - 1];
                                        // The reply is in tenths. For example, "25" gives a cell
                                        // constant of 2.5. A reply that is not numeric throws out
                                        // of this method, and GetLiveInstrumentConfiguration then
                                        // returns null.
                                        detector.CellConstant = int.Parse(cellConst) / 10.0;
                                        Debug.Log(1, "CellConstant=" + cellConst);
                                    }
                                }

                                responsesList.Clear();
                                WriteData(string.Format("1.IC.Detector.{0}.Parameter.Heater=$Q", index));
                                if (responsePipeCompleteAutoResetEvent.WaitOne(ResponsePipeTimeout))
                                {
                                    if (responsesList.Count > 0)
                                    {
                                        var thermostat = responsesList[responsesList.Count - 1];
                                        // Parsed as a plain integer, so a reply that is not
                                        // numeric throws here too.
                                        detector.Thermostat = int.Parse(thermostat);
                                        Debug.Log(1, "Thermostat=" + thermostat);
                                    }
                                }

                                liveInstrumentConfiguration.Detectors.Add(detector);
                            }
                        }
                    }
                    else
                    {
                        Debug.Log(1, string.Format("Failed to receive response within {0} milliseconds.", ResponsePipeTimeout));
                        result = false;
                    }

                    responsesList.Clear();
                    // This runs even when a conductivity detector was already added at this index.
                    // In that case the Exists check below drops the amperometric result.
                    WriteData(string.Format("1.IC.VADetector.{0}.Ident.Type=$Q", index));

                    if (responsePipeCompleteAutoResetEvent.WaitOne(ResponsePipeTimeout))
                    {
                        if (responsesList.Count > 0 && responsesList[responsesList.Count - 1] != "0")
                        {
                            responsesList.Clear();
                            if (!liveInstrumentConfiguration.Detectors.Exists((det) => det.Index == index))
                            {
                                var detector = new InstrumentDetector
                                {
                                    Index = index,
                                    Type = "38501060",
                                    Description = "Amperometric Detector",
                                    Name = "VADetector"
                                };

                                responsesList.Clear();
                                WriteData(string.Format("1.IC.VADetector.{0}.CellId.Ident.Type=$Q", index));
                                if (responsePipeCompleteAutoResetEvent.WaitOne(ResponsePipeTimeout))
                                {
                                    if (responsesList.Count > 0)
                                    {
                                        var cellType = responsesList[responsesList.Count - 1];
                                        // The cell type is only logged. No field of the detector
                                        // records it.
                                        switch (cellType)
                                        {
                                            case "WallJet":
                                                Debug.Log(1, "CellType=0 (" + cellType + ")");
                                                break;
                                            case "ThinLayer":
                                                Debug.Log(1, "CellType=1 (" + cellType + ")");
                                                break;
                                            default:
                                                Debug.LogWarning(1, "CellType=unknown (" + cellType + ")");
                                                break;
                                        }
                                    }
                                }
                                liveInstrumentConfiguration.Detectors.Add(detector);
                            }
                        }
                    }
                    else
                    {
                        Debug.Log(1, string.Format("Failed to receive response within {0} milliseconds.", ResponsePipeTimeout));
                        result = false;
                    }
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
        /// For each index 0 to 3, checks the modules under both the pump and the precolumn pump. It
        /// adds those whose device type passes the filter and whose serial is new, then numbers
        /// them by position.
        /// </summary>
        private bool AddExtensionModules(Instrument liveInstrumentConfiguration)
        {
            var result = true;
            // Provisional index used when the position query gets no reply. It counts up across
            // both pump kinds.
            var deviceId = 0;
            // use constant maximum size to be sure that it is the size of the device buffer
            if (StartWriting(WritePipeBufSize))
            {
                for (int pumpIndex = 0; pumpIndex < 4; pumpIndex++)
                {
                    #region Check the extensionmooule under the pump 1.IC.Pump

                    // It is not allow to  send more commands than the response pipe is set to be able to store.
                    // After each command wait until the response pipe is complete.
                    responsesList.Clear();
                    WriteData(string.Format("1.IC.Pump.{0}.Ident.ExtensionModul.DeviceType=$Q", pumpIndex));

                    if (responsePipeCompleteAutoResetEvent.WaitOne(ResponsePipeTimeout))
                    {
                        if (responsesList.Count > 0)
                        {
                            var extensionModuleFirmwareReplyType = responsesList[responsesList.Count - 1];
                            // A device type reply is accepted only when it is neither of the two
                            // placeholder texts and contains the literal "0942".
                            if (extensionModuleFirmwareReplyType != "UnDefined" && extensionModuleFirmwareReplyType != "xxxx.xxxx" &&
                                extensionModuleFirmwareReplyType.Contains("0942"))
                            {
                                #region Serial

                                responsesList.Clear();
                                WriteData(string.Format("1.IC.Pump.{0}.Ident.ExtensionModul.Serial=$Q", pumpIndex));

                                if (responsePipeCompleteAutoResetEvent.WaitOne(ResponsePipeTimeout))
                                {
                                    if (responsesList.Count > 0)
                                    {
                                        var extensionModuleSerial = responsesList[responsesList.Count - 1];
                                        // A serial of "-1" is skipped, and so is a serial already
                                        // listed, so a module seen under both pump kinds is added
                                        // once.
                                        if (extensionModuleSerial != "-1" &&
                                            !liveInstrumentConfiguration.ExtensionModules.Exists((ext) =>
                                            ext.Serial == extensionModuleSerial))
                                        {
                                            var index = deviceId++;
                                            // for FW 3.0.0.X
                                            WriteData(string.Format("1.IC.Pump.{0}.Ident.Msb.Pos=$Q", pumpIndex));
                                            if (responsePipeCompleteAutoResetEvent.WaitOne(ResponsePipeTimeout))
                                            {
                                                if (responsesList.Count > 0)
                                                {
                                                    // When a reply arrives, the position reported for
                                                    // the module replaces the provisional index. A reply
                                                    // that is not numeric throws.
                                                    index = int.Parse(responsesList[responsesList.Count - 1]);
                                                }
                                            }
                                            liveInstrumentConfiguration.ExtensionModules.Add(new InstrumentExtensionModule
                                            {
                                                FirmwareReplyType = extensionModuleFirmwareReplyType,
                                                Index = index,
                                                Serial = extensionModuleSerial
                                            });
                                        }
                                    }
                                }
                                else
                                {
                                    Debug.Log(1,
                                              string.Format("Failed to receive response within {0} milliseconds.", ResponsePipeTimeout));
                                    result = false;
                                }

                                #endregion
                            }
                        }
                    }
                    else
                    {
                        Debug.Log(1, string.Format("Failed to receive response within {0} milliseconds.", ResponsePipeTimeout));
                        result = false;
                    }

                    #endregion

                    #region Check the extensionmooule under the precolumnpump 1.IC.PerPump

                    // It is not allow to  send more commands than the response pipe is set to be able to store.
                    // After each command wait until the response pipe is complete.
                    responsesList.Clear();
                    // Same checks as for the pump, under the precolumn pump path.
                    WriteData(string.Format("1.IC.PerPump.{0}.Ident.ExtensionModul.DeviceType=$Q", pumpIndex));

                    if (responsePipeCompleteAutoResetEvent.WaitOne(ResponsePipeTimeout))
                    {
                        if (responsesList.Count > 0)
                        {
                            Debug.Log(Debug.Traces, "ParseResponsePipeData: [response = " + responsesList[responsesList.Count - 1] + "]");
                            var extensionModuleFirmwareReplyType = responsesList[responsesList.Count - 1];
                            if (extensionModuleFirmwareReplyType != "UnDefined" && extensionModuleFirmwareReplyType != "xxxx.xxxx" &&
                                extensionModuleFirmwareReplyType.Contains("0942"))
                            {
                                responsesList.Clear();
                                WriteData(string.Format("1.IC.PerPump.{0}.Ident.ExtensionModul.Serial=$Q", pumpIndex));

                                if (responsePipeCompleteAutoResetEvent.WaitOne(ResponsePipeTimeout))
                                {
                                    if (responsesList.Count > 0)
                                    {
                                        Debug.Log(Debug.Traces,
                                                  "ParseResponsePipeData: [response = " + responsesList[responsesList.Count - 1] +
                                                  "]");
                                        var extensionModuleSerial = responsesList[responsesList.Count - 1];
                                        if (extensionModuleSerial != "-1" &&
                                            !liveInstrumentConfiguration.ExtensionModules.Exists((ext) =>
                                                                                                    ext.Serial ==
                                                                                                    extensionModuleSerial))
                                        {
                                            var index = deviceId++;
                                            // for FW 3.0.0.X
                                            WriteData(string.Format("1.IC.PerPump.{0}.Ident.Msb.Pos=$Q", pumpIndex));
                                            if (responsePipeCompleteAutoResetEvent.WaitOne(ResponsePipeTimeout))
                                            {
                                                if (responsesList.Count > 0)
                                                {
                                                    index = int.Parse(responsesList[responsesList.Count - 1]);
                                                }
                                            }
                                            liveInstrumentConfiguration.ExtensionModules.Add(new InstrumentExtensionModule
                                            {
                                                FirmwareReplyType = extensionModuleFirmwareReplyType,
                                                Index = index,
                                                Serial = extensionModuleSerial
                                            });
                                        }
                                    }
                                }
                                else
                                {
                                    Debug.Log(1,
                                              string.Format("Failed to receive response within {0} milliseconds.", ResponsePipeTimeout));
                                    result = false;
                                }
                            }
                        }
                    }
                    else
                    {
                        Debug.Log(1, string.Format("Failed to receive response within {0} milliseconds.", ResponsePipeTimeout));
                        result = false;
                    }

                    #endregion

                }

                // Only the Index values change, and the ExtensionModules list keeps its discovery
                // order. For example, modules found with positions 3 and then 1 end up with
                // indexes 1 and 0.
                int nextIndex = 0;
                foreach (InstrumentExtensionModule ext in liveInstrumentConfiguration.ExtensionModules.OrderBy((ext) => ext.Index).ToList())
                {
                    //order extension modules by index and properly record them.
                    ext.Index = nextIndex++;
                }
            }
            else
            {
                Debug.Log(1, "StartWriting failed.");
                result = false;
            }
            return result;
        }

        // added this variation of the command to handle large responses that could exceed 256 bytes
        // Added a callback mechanism
        private void DataPipeReadComplete(object sender)
        {
            try
            {
                Array buffer = new byte[DataPipeBufferSize];
                int count;
                int error;
                // Only the first count bytes of the buffer are valid. The rest stay 0.
                usbIODataPipe.ReadData(ref buffer, out count, out error);
                if (error == 0)
                {
                    Debug.Log(1, string.Format("DataPipe.ReadData: {0} Bytes data received", count));
                    string byteArray = Misc.ConvertByteArrayToHex(buffer, count, 0);
                    Debug.Log(1, "DataPipe.ReadData [ByteArrayToHex =" + byteArray + "]");
                    RaiseDataPipeReadComplete((byte[])buffer, count);
                }
                else
                {
                    Debug.Log(1, usbIODataPipe.ErrorText(error));
                    // A read error goes to subscribers as a connection change carrying the error
                    // code. Reading is not stopped here.
                    RaiseConnectionChanged(error);
                }
            }
            catch (Exception e)
            {
                // The exception is wrapped and rethrown on the callback thread, not on the thread
                // that opened the device.
                throw new RCFatalException(e);
            }
        }

        private void DisposeDevice()
        {

            // let the instrument clean up the resources by itselfs. otherwise the device seems to have some timeout issues after a lot of cycles.
            if (Environment.OSVersion.Platform == PlatformID.Win32NT) SafeNativeMethods.CoFreeUnusedLibraries();

            // FinalReleaseComObject lets each pipe's COM object go at once instead of waiting for
            // garbage collection. Setting the field to null is what later null checks rely on.
            if (usbIODataPipe != null)
            {
                if (Marshal.IsComObject(usbIODataPipe)) Marshal.FinalReleaseComObject(usbIODataPipe);
                usbIODataPipe = null;
            }
            if (usbIOResponsePipe != null)
            {
                if (Marshal.IsComObject(usbIOResponsePipe)) Marshal.FinalReleaseComObject(usbIOResponsePipe);
                usbIOResponsePipe = null;
            }
            if (usbIOWritePipe != null)
            {
                if (Marshal.IsComObject(usbIOWritePipe)) Marshal.FinalReleaseComObject(usbIOWritePipe);
                usbIOWritePipe = null;
            }

            // Forces a collection and waits for finalizers, so wrappers with no remaining
            // references are finalized before this returns.
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }


        /// <summary>
        /// Returns true with an empty string when a signal came but no line was stored. Only a
        /// timeout or a failed StartWriting gives false.
        /// </summary>
        private bool GetFirmwareReplyType(out string firmwareReplyType)
        {
            firmwareReplyType = String.Empty;
            // just start a little reading from the device
            // use constant maximum size to be sure that it is the size of the device buffer
            if (StartWriting(WritePipeBufSize))
            {
                // It is not allow to  send more commands than the response pipe is set to be able to store.
                // After each command wait until the response pipe is complete.
                WriteData("0.0.111.0=$Q");
                // The list is not cleared before this query, so its last entry is the newest
                // stored reply.
                if (responsePipeCompleteAutoResetEvent.WaitOne(ResponsePipeTimeout))
                {
                    if (responsesList.Count > 0)
                    {
                        Debug.Log(Debug.Traces, "ParseResponsePipeData: [response = " + responsesList[responsesList.Count - 1] + "]");
                        // use the last response
                        firmwareReplyType = responsesList[responsesList.Count - 1];
                    }
                }
                else
                {
                    Debug.Log(1, string.Format("Failed to receive response within {0} milliseconds.", ResponsePipeTimeout));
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
        /// Same query pattern as GetFirmwareReplyType, for the maximum pressure of the column with
        /// the given index.
        /// </summary>
        private bool GetColumnIdMaximumPressure(int index, out string maximumPressure)
        {
            maximumPressure = String.Empty;
            if (StartWriting(WritePipeBufSize))
            {
                WriteData(string.Format("1.IC.ColumnId.{0}.Maximum.Pressure=$Q", index));
                if (responsePipeCompleteAutoResetEvent.WaitOne(ResponsePipeTimeout))
                {
                    if (responsesList.Count > 0)
                    {
                        Debug.Log(Debug.Traces, "ParseResponsePipeData: [response = " + responsesList[responsesList.Count - 1] + "]");
                        // use the last response
                        maximumPressure = responsesList[responsesList.Count - 1];
                    }
                }
                else
                {
                    Debug.Log(1, string.Format("Failed to receive response within {0} milliseconds.", ResponsePipeTimeout));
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


        private void OnDeviceWriteStatusAvailable(object sender)
        {
            Debug.Log(1, "OnDeviceWriteStatusAvailable");
            try
            {
                int count;
                int error;
                // On success the count reported by the status is compared with the user context
                // sent with each write.
                usbIOWritePipe.GetWriteStatus(out count, out error);
                if (error == 0)
                {
                    if (count != SUserContext)
                    {
                        Debug.Log(1, string.Format("Error verifying user context, expected: {0:X} found: {1:X}", SUserContext, count));
                    }
                }
                else
                {
                    // Errors are only logged. Nothing signals a waiting writer, so it waits for
                    // the write-complete event or the one-second timeout.
                    var info = usbIOResponsePipe.ErrorText(error);
                    Debug.Log(1, info);
                }
            }
            catch (Exception e)
            {
                throw new RCFatalException(e);
            }
        }

        // Added a callback mechanism
        private void OnResponsePipeReadComplete(object sender)
        {
            Debug.Log(1, "ResponsePipeComplete");
            try
            {
                // Sized by the cached value from the ResponsePipeBufferSize getter. It stays 512
                // until that getter has run.
                Array buffer = new byte[cachedResponsePipeBufferSize];
                int count;
                int error;
                usbIOResponsePipe.ReadData(ref buffer, out count, out error);
                if (error == 0)
                {
                    var byteArray = Misc.ConvertByteArrayToHex(buffer, count, 0);
                    Debug.Log(1, string.Format("ResponsePipe.ReadData: [Bytes data received = {0}] - [ByteArrayToHex = {1}] ", count, byteArray));
                    RaiseResponsePipeReadComplete((byte[])buffer, count);
                }
                else
                {
                    // On a read error nothing is parsed or signalled, so the waiting query runs
                    // into its 200 ms timeout.
                    Debug.Log(1, usbIOResponsePipe.ErrorText(error));
                }
            }
            catch (Exception e)
            {
                throw new RCFatalException(e);
            }
        }

        private void OnWriteComplete(object sender)
        {
            Debug.Log(1, "OnWriteComplete");
            try
            {
                // Releases the thread waiting in a write method. The sleep then holds this
                // callback thread for 50 ms.
                writeCompletedAutoResetEvent.Set();
                Thread.Sleep(50); // reduced from 100
            }
            catch (Exception e)
            {
                throw new RCFatalException(e);
            }
        }

        // Added a callback mechanism
        private void ParseResponseData(byte[] buffer, int count)
        {
            try
            {
                // Only the first line of each buffer is used. Text after the first CR LF is
                // dropped.
                var response = Encoding.ASCII.GetString(buffer, 0, count);
                Debug.Log(Debug.Information, "response before split=" + response);
                var idx = response.IndexOf("\r\n", StringComparison.Ordinal);
                // A buffer with no CR LF, or one that starts with it, adds nothing to the list.
                if (idx > 0)
                {
                    // for example cut off: 0.0.112.5=syrphus[3] =>
                    response = response.Substring(0, idx);
                    // take the value from the left.right pair
                    string[] index = response.Split(new char[] { '=' });
                    // A line without '=' is stored whole. With more than one '=' only the second
                    // field is kept, so "a=b=c" gives "b".
                    if (index.Length > 1)
                    {
                        response = index[1];
                    }
                    Debug.Log(Debug.Information, "response after split=" + response);
                    // For example, "0.SYS.Info.Status=268435456" followed by CR LF stores
                    // "268435456".
                    responsesList.Add(response);
                }
                // Signalled even when nothing was stored. The waiting query then finds an empty
                // list or an older entry.
                responsePipeCompleteAutoResetEvent.Set();
            }
            catch (Exception ex)
            {
                Debug.LogError(Debug.Errors, string.Format("{0}", ex));
            }
        }

        private void RaiseConnectionChanged(int error)
        {
            if (ConnectionChanged != null)
            {
                // Handlers run on the data pipe callback thread.
                ConnectionChanged(new ConnectionInfo() { ErrorCode = error });
            }
        }

        private void RaiseDataPipeReadComplete(byte[] buffer, int count)
        {
            if (DataPipeReadCompleteEvent != null)
            {
                DataPipeReadCompleteEvent(buffer, count);
            }
        }

        private void RaiseResponsePipeReadComplete(byte[] buffer, int count)
        {
            // Parsing comes first, so responsesList is updated and the waiting query released
            // before subscribers see the raw buffer.
            ParseResponseData(buffer, count);
            if (ResponsePipeReadCompleteEvent != null)
            {
                ResponsePipeReadCompleteEvent(buffer, count);
            }
        }

        private void ReleaseAndCloseDevice()
        {
            if (isDeviceAcquired.WaitOne(0))
            {
                int status;
                // The device is released before it is closed. A failed release is only logged, and
                // the flag is cleared anyway.
                usbIOInterface.ReleaseDevice(out status);
                Debug.Log(1,status != 0 ? "usbIOInterface.ReleaseDevice failed. " + usbIOInterface.ErrorText(status) : "usbIOInterface.ReleaseDevice succeeded");
                isDeviceAcquired.Reset();
            }
            if (isDeviceOpened.WaitOne(0))
            {
                // Closes the device only when Open set the flag, so a repeated call does nothing.
                usbIOInterface.CloseDevice();
                isDeviceOpened.Reset();
                Debug.Log(1, "usbIOInterface.CloseDevice succeeded");
            }
        }

        // Add frame size
        private bool StartWriting(int bufferSize)
        {
            var result = false;

            var error = 0;
            // When the pipe is already started, true is returned without a restart, and bufferSize
            // is ignored.
            if (!startWritingWasCalled.WaitOne(0))
            {
                // NOT thread safe!
                if (usbIOWritePipe != null)
                {
                    // HIGH PRIORY to make sure we are not NULL
                    usbIOWritePipe.StartWriting(/* frame size*/ bufferSize, 2, MaxErrorCount, True, out error);
                }
                if (error == 0)
                {
                    // The flag is set only after a start without error.
                    startWritingWasCalled.Set();
                    result = true;
                }
                else 
                {
                    Debug.LogError(Debug.Errors, "usbIOWritePipe.StartWriting failed: " +
                        (usbIOWritePipe == null ? "NULL" : usbIOWritePipe.ErrorText(error)));
                }
            }
            else
            {
                result = true;  // why in this case is result = true, old legacy code. changing to false crashes the driver
            }

            return result;
        }

        private void StopWriting()
        {
            Debug.Log(1, "WritePipe Stop writing....");
            try
            {
                // NOT thread safe!
                if (startWritingWasCalled.WaitOne(0))
                {
                        usbIOWritePipe?.StopWriting();
                    Thread.Sleep(StopWritingDelay);
                    startWritingWasCalled.Reset();
                }
            }
            catch (Exception ex)
            {
                // The exception is written to the console and rethrown as it is, without being
                // wrapped in RCFatalException.
                Console.WriteLine(ex);
                throw;
            }
        }
        #endregion
    }
}
