/*
 * Drives one USBIO device through COM. OpenDevice(serialNumber) enumerates devices and finds the
 * one whose descriptor serial matches. It then acquires and configures that device and binds two
 * read pipes and one write pipe, each a separate USBIO object bound to the same device number.
 * Reads arrive as driver callbacks that copy each buffer out and raise Pipe1ReadCompleteEvent or
 * Pipe2ReadCompleteEvent, and a failing pipe-1 read also raises ConnectionChanged. Writes start
 * the write pipe on demand and block until OnWriteComplete signals the shared AutoResetEvent or 10
 * s pass. Two ManualResetEvents record whether the device is open and acquired, so CloseDevice
 * undoes only what succeeded; DisposeDevice then frees the COM objects.
 */
using Velvivel.IC.UsbIO.Utility;
using Velvivel.IC.UsbIO;
using Microsoft.Win32;
using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace Velvivel.IC.UsbIO
{
  /// <summary>
  /// Public methods catch and log their own exceptions instead of throwing, so callers learn of
  /// failures only from OpenDevice's result, the log and ConnectionChanged. Every write method
  /// returns without effect while usbIOWritePipe is null, that is before a successful
  /// OpenDevice(string).
  /// </summary>
  public class ReadWrite : IDisposable
  {
    #region Private Constants

    /// <summary>
    /// Length of the fresh array ReadPipe1Complete hands to ReadData on each completion, and the
    /// buffer size pipe 1 is started with.
    /// </summary>
    private const int ReadPipe1BufferSize = 512;
    /// <summary>
    /// Endpoint addresses given to Bind for pipe 1 and pipe 2 respectively.
    /// </summary>
    private const byte ReadPipeAddress1 = 130;
    private const byte ReadPipeAddress2 = 132;
    /// <summary>
    /// Milliseconds StopWriting sleeps before it stops the write pipe; the constructor logs the
    /// value.
    /// </summary>
    private const int AfterWriteDelay = 10;
    private const int ConfigurationIndex = 0;
    private const int InterfaceIndex = 0;
    /// <summary>
    /// Status the USBIO calls report on success; any other status is turned into text with
    /// ErrorText.
    /// </summary>
    private const int Success = 0;
    /// <summary>
    /// Context value passed with every WriteData call and expected back from GetWriteStatus in
    /// OnDeviceWriteStatusAvailable; a different value is only logged.
    /// </summary>
    private const int SUserContext = 314228276;
    /// <summary>
    /// Compared with IsOperatingAtHighSpeed in GetVersion, which reports the speed as an int.
    /// </summary>
    private const int True = 1;
    /// <summary>
    /// Endpoint address given to Bind for the write pipe.
    /// </summary>
    private const byte WritePipeAddress = 3;
    /// <summary>
    /// Buffer size Write and WriteData start the write pipe with; WriteLotsOfData uses the array
    /// length instead.
    /// </summary>
    private const int WritePipeBufSize = 512;

    #endregion Private Constants

    #region Private Fields

    /// <summary>
    /// True while the write pipe is started. StartWriting sets it only on success and StopWriting
    /// clears it, so repeated Write calls reuse a running pipe and the stop is issued once.
    /// </summary>
    private volatile bool startWritingWasCalled;
    /// <summary>
    /// Signalled by OnWriteComplete to end the writer's wait. As an AutoResetEvent, each Set lets
    /// one WaitOne through and resets itself; a Set with no waiter stays pending, so the next
    /// WaitOne returns at once.
    /// </summary>
    private AutoResetEvent waitForWriteComplete;
    private int readPipe1FIFOSize;
    private int readPipe2FIFOSize;
    /// <summary>
    /// Device-level USBIO object used to enumerate, open, acquire, configure and describe the
    /// device; the three pipe objects below are separate instances bound to the same device number.
    /// </summary>
    private USBIOCOMLib.USBIOInterfaceClass usbIODevice;
    private USBIOCOMLib.USBIOInterfaceClass usbIOReadPipe1;
    private USBIOCOMLib.USBIOInterfaceClass usbIOReadPipe2;
    private USBIOCOMLib.USBIOInterfaceClass usbIOWritePipe;
    private int writePipeFIFOSize;
    /// <summary>
    /// Array length ReadPipe2Complete allocates. It is 512 until the ReadPipe2BufferSize getter
    /// runs, which OpenDevice does before starting pipe 2.
    /// </summary>
    private int cachedReadPipe2BufferSize = 512;
    /// <summary>
    /// Used as flags, not for waiting: WaitOne(0) tests the state without blocking. Set after the
    /// driver's open or acquire succeeds and reset in ReleaseAndCloseDevice, they keep those calls
    /// from repeating and let closing undo only what succeeded.
    /// </summary>
    readonly ManualResetEvent isDeviceOpened = new ManualResetEvent(false);
    readonly ManualResetEvent isDeviceAcquired = new ManualResetEvent(false);
    #endregion Private Fields

    #region Public Constructors

    /// <summary>
    /// configurationName is passed only to Debug.GetInstance for the delay log line; no device is
    /// touched until OpenDevice.
    /// </summary>
    public ReadWrite(string configurationName)
    {
      // Create the Autoresetevent - initialized to a non-signaled state
      waitForWriteComplete = new AutoResetEvent(false);
      Debug.GetInstance(configurationName).Log(1, string.Format("Using WriteDelay={0}", AfterWriteDelay));
    }

    #endregion Public Constructors

    #region Public Events

    /// <summary>Event handler for device connection events.</summary>
    /// <param name="sender">An object reference to the sender. This parameter is null if the event was sent to indicate a failue
    ///  status to the application that registered for connection notifications.</param>
    /// <param name="e">A connection event arguments argument containing information about the event.</param>
    public delegate void ConnectionChangedHandler(object sender, ConnectionEventArgs e);
    /// <summary>Occurs when a read on pipe 1 fails.</summary>
    public event ConnectionChangedHandler ConnectionChanged;

    /// <summary>
    /// Event handler for device read events.
    /// </summary>
    /// <param name="sender">An object reference to the sender.</param>
    /// <param name="e">A <see cref="Velvivel.IC.UsbIO.DataReceivedEventArgs"/> type parameter containing information about the event.</param>
    public delegate void ReadCompleteEventHandler(object sender, DataReceivedEventArgs e);
    /// <summary>Occurs when USBIO driver completed read buffer on pipe1.</summary>
    public event ReadCompleteEventHandler Pipe1ReadCompleteEvent;

    /// <summary>Occurs when USBIO driver completed read buffer on pipe2.</summary>
    public event ReadCompleteEventHandler Pipe2ReadCompleteEvent;


    #endregion Public Events

    #region Public properties
    /// <summary>
    /// Per-user registry key under HKEY_CURRENT_USER that holds the pipe-2 read settings.
    /// </summary>
    const string VelvivelRegistryKeyString = @"Software\Waters\Empower\Velvivel IC";


    /// <summary>
    /// Bit flags of the device's DeviceOptions value; GetUSBIOComDeviceOptionsFlags matches their
    /// OR combinations.
    /// </summary>
    enum UsbiocomDeviceOptionFlags
    {
      UsbiocomResetDeviceOnClose = 0x0001, /*!< Resets the device when it is closed. */
      UsbiocomUnconfigureOnClose = 0x0002, /*!< Unconfigures the device when it is closed. */
      UsbiocomEnableRemoteWakeup = 0x0004 /*!< Enables remote wake-up for the device */
    }
    /// <summary>
    /// Only the setter is public, so other code can store the size while only this class reads it.
    /// Each read goes to the registry, and a missing key or value yields 512. A value stored as
    /// another type, such as a string, makes the (int) cast throw; OpenDevice's catch logs that and
    /// returns false.
    /// </summary>
    public int ReadPipe2BufferSize
    {
      private get
      {
        int value = 512;
        RegistryKey rk = null;
        try
        {
          rk = Registry.CurrentUser.OpenSubKey(VelvivelRegistryKeyString, false);
          object o = rk?.GetValue("ReadPipe2BufferSize");
          if (o != null)
          {
            value = (int)o;
          }
        }
        finally
        {
          rk?.Close();
        }
        Debug.GetInstance().LogFormat(3, "ReadPipe2BufferSize={0}", value);
        // This is the only place cachedReadPipe2BufferSize changes.
        cachedReadPipe2BufferSize = value;
        return cachedReadPipe2BufferSize;
      }
      set
      {
        RegistryKey rk = null;
        try
        {
          rk = Registry.CurrentUser.OpenSubKey(VelvivelRegistryKeyString, true);
          // When the key is missing it is created and then reopened writable, because the key
          // CreateSubKey returns is not kept.
          if (rk == null)
          {
            Registry.CurrentUser.CreateSubKey(VelvivelRegistryKeyString, RegistryKeyPermissionCheck.ReadSubTree);
            rk = Registry.CurrentUser.OpenSubKey(VelvivelRegistryKeyString, true);
          }
          rk?.SetValue("ReadPipe2BufferSize", value);
        }
        finally
        {
          rk?.Close();
        }
        Debug.GetInstance().LogFormat(1, "ReadPipe2BufferSize={0}", value);
      }
    }
    /// <summary>
    /// Works like ReadPipe2BufferSize but defaults to 2 and is not cached. OpenDevice reads it only
    /// when starting pipe 2, as that pipe's buffer count.
    /// </summary>
    public int ReadPipe2NumberOfBuffers
    {
      private get
      {
        int value = 2;
        RegistryKey rk = null;
        try
        {
          rk = Registry.CurrentUser.OpenSubKey(VelvivelRegistryKeyString, false);
          object o = rk?.GetValue("ReadPipe2NumberOfBuffers");
          if (o != null)
          {
            value = (int)o;
          }
        }
        finally
        {
          rk?.Close();
        }
        Debug.GetInstance().LogFormat(3, "ReadPipe2NumberOfBuffers={0}", value);
        return value;
      }
      set
      {
        RegistryKey rk = null;
        try
        {
          rk = Registry.CurrentUser.OpenSubKey(VelvivelRegistryKeyString, true);
          if (rk == null)
          {
            Registry.CurrentUser.CreateSubKey(VelvivelRegistryKeyString, RegistryKeyPermissionCheck.ReadSubTree);
            rk = Registry.CurrentUser.OpenSubKey(VelvivelRegistryKeyString, true);
          }
          rk?.SetValue("ReadPipe2NumberOfBuffers", value);
        }
        finally
        {
          rk?.Close();
        }
        Debug.GetInstance().LogFormat(1, "ReadPipe2NumberOfBuffers={0}", value);
      }
    }
    #endregion Public properties

        #region Public Methods

        /// <summary>Releases all resources used by this instance.</summary>
        /// <filterpriority>2</filterpriority>
        public void Dispose()
        {
            // Exceptions from cleanup are logged here instead of reaching the caller.
            try
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
        }

        #region IDisposable Implementation
        /// <summary>Releases all resources used by this instance.</summary>
        /// <param name="disposing">A Boolean value indicating whether the method has been called directly or indirectly by user's code. <b>true</b> to release managed and unmanaged resources; <b>false</b> to release only unmanaged resources.</param>
        /// <filterpriority>2</filterpriority>
        protected virtual void Dispose(bool disposing)
        {
            // Only the disposing path releases anything; the COM objects and all three events are
            // freed from there.
            if (!disposing)
                return;
            try
            {
                // Releases any writer blocked in WaitOne before the event is disposed, so it does
                // not sit out its 10 s timeout.
                waitForWriteComplete.Set();
                DisposeDevice();
                isDeviceAcquired.Dispose();
                isDeviceOpened.Dispose();
                waitForWriteComplete.Dispose();
                // After this, a second Dispose throws at the Set above, and the catch logs it.
                waitForWriteComplete = null;
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
        }
        #endregion IDisposable Implementation
        /// <summary>
        /// Opens device index i unless it is already open. When it is already open, the preset
        /// status is what comes back, so callers test isDeviceOpened rather than status.
        /// </summary>
        void OpenDevice(int i, out int status)
        {
            // Init status to non-zero in-case .Net does not populate the out parameter on failure
            status = unchecked((int)0xE000A010);
            if(!isDeviceOpened.WaitOne(0))
            {
                usbIODevice.OpenDevice(i, out status);
                if (status == 0)
                {
                    isDeviceOpened.Set();
                    Debug.GetInstance().Log(1, "usbIODevice.OpenDevice succeeded");
                }
            }
        }
        /// <summary>
        /// Acquires the open device unless it is already acquired. As with OpenDevice(int), an
        /// already-acquired device returns the preset nonzero status, so callers test
        /// isDeviceAcquired.
        /// </summary>
        void AcquireDevice(out int status)
        {
            // Init status to non-zero in-case .Net does not populate the out parameter on failure
            status = unchecked((int)0xE0001020);
            if(!isDeviceAcquired.WaitOne(0))
            {
                usbIODevice.AcquireDevice(out status);
                if (status == 0)
                {
                    isDeviceAcquired.Set();
                    Debug.GetInstance().Log(1, "usbIODevice.AcquireDevice succeeded");
                }
            }
        }
        /// <summary>
        /// Undoes AcquireDevice, then OpenDevice, in reverse order and each only if its flag is
        /// set. A failed release is logged, but the flag is still reset and the device closed, so a
        /// later OpenDevice starts from scratch.
        /// </summary>
        void ReleaseAndCloseDevice()
        {
            if (isDeviceAcquired.WaitOne(0))
            {
                int status;
                usbIODevice.ReleaseDevice(out status);
                string msg = status == Success ? "usbIODevice.ReleaseDevice succeeded" : "usbIODevice.ReleaseDevice failed. " + usbIODevice.ErrorText(status);
                Debug.GetInstance().Log(1, msg);
                isDeviceAcquired.Reset();
            }
            if (isDeviceOpened.WaitOne(0))
            {
                usbIODevice.CloseDevice();
                isDeviceOpened.Reset();
                Debug.GetInstance().Log(1, "usbIODevice.CloseDevice succeeded");
            }
        }
        /// <summary>Resets the device.</summary>
        public void ResetDevice()
        {
            try
            {
                // Does nothing before OpenDevice has created usbIODevice or after DisposeDevice
                // cleared it. A failing reset is only logged, so the caller cannot tell it failed.
                if (usbIODevice != null)
                {
                    Debug.GetInstance().Log(1, "Reset device....");
                    int status;
                    this.usbIODevice.ResetDevice(out status);
                    if (status == 0)
                    {
                        Debug.GetInstance().Log(1, "Reset device succeeded");
                    }
                    else
                    {
                        string errorText = usbIODevice.ErrorText(status);
                        Debug.GetInstance().Log(1, errorText);
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
        }

        /// <summary>
        /// Opens the USBIO device whose serial number (8 hex digits, compared without regard to
        /// case) is serialNumber, acquires it, sets its configuration, binds the two read pipes and
        /// the write pipe and starts reading. Writing starts with the first write. Returns false
        /// when no such device is found or a step fails; the device is then released and closed
        /// again.
        /// </summary>
        public bool OpenDevice(string serialNumber)
        {
            // Interface class identifier handed to EnumerateDevices; only devices under it are
            // counted and tried.
            const string UsbioInterfaceGuid = "{1041A00E-934D-47b2-8886-DAFF452BD30C}";
            // Buffer count and error limit passed to pipe 1's StartReading; MaxTransferSize goes
            // to AddInterface.
            const int NumberOfReadPipe1Buffers = 2;
            const int MaxErrorCount = 5;
            const int MaxTransferSize = 4096;

            bool result = false;
            try
            {
                Debug.GetInstance().LogFormat(1, "OpenDevice: serialNumber={0}", serialNumber);
                // Kept across calls. DisposeDevice sets it to null, after which a new COM object
                // is created here.
                if (usbIODevice == null)
                {
                    usbIODevice = new USBIOCOMLib.USBIOInterfaceClass();
                }

                int numberOfDevices;
                usbIODevice.EnumerateDevices(UsbioInterfaceGuid, out numberOfDevices);
                // Devices are tried in enumeration order, and the loop ends after the first one
                // that matches and sets up fully.
                for (int deviceNumber = 0; deviceNumber < numberOfDevices && !result; deviceNumber++)
                {
                    int status;
                    OpenDevice(deviceNumber, out status);
                    // A device that fails to open is skipped with its error text; nothing was
                    // opened, so it needs no closing.
                    if (!isDeviceOpened.WaitOne(0))
                    {
                        Debug.GetInstance().LogError(1, "usbIODevice.OpenDevice failed. " + usbIODevice.ErrorText(status));
                        continue;
                    }

                    string foundSerialNumber = string.Empty;
                    // Serials are compared ordinally, ignoring case, after GetDeviceDescriptor has
                    // cut the device's value to 8 characters. For example, a device reporting
                    // 'a1b2c3d4XY' matches a request for 'A1B2C3D4'.
                    if (GetDeviceDescriptor(ref foundSerialNumber) &&
                        string.Equals(foundSerialNumber, serialNumber, StringComparison.OrdinalIgnoreCase))
                    {
                        // Diagnostic logging only; failures inside these calls are logged and do
                        // not stop setup.
                        GetVersion();
                        GetDeviceOptions();
                        GetDevicePowerState();

                        AcquireDevice(out status);
                        if (isDeviceAcquired.WaitOne(0))
                        {
                            // From here, each step runs only while status is Success, so the first
                            // failing status is the one left for the log below.
                            usbIODevice.AddInterface(InterfaceIndex, 0, MaxTransferSize, out status);
                            if (status == Success)
                            {
                                usbIODevice.SetConfiguration(ConfigurationIndex, out status);
                            }

                            if (status == Success)
                            {
                                usbIOReadPipe1 = new USBIOCOMLib.USBIOInterfaceClass();
                                // The handler is attached before StartReading, so completions of
                                // the first buffers already have a receiver.
                                usbIOReadPipe1.ReadComplete += ReadPipe1Complete;
                                usbIOReadPipe1.Bind(deviceNumber, ReadPipeAddress1, out status);
                            }

                            if (status == Success)
                            {
                                usbIOReadPipe1.StartReading(ReadPipe1BufferSize, NumberOfReadPipe1Buffers, MaxErrorCount, out status);
                            }

                            if (status == Success)
                            {
                                usbIOReadPipe2 = new USBIOCOMLib.USBIOInterfaceClass();
                                usbIOReadPipe2.ReadComplete += ReadPipe2Complete;
                                usbIOReadPipe2.Bind(deviceNumber, ReadPipeAddress2, out status);
                            }

                            if (status == Success)
                            {
                                // The getter also refreshes the size ReadPipe2Complete sizes its
                                // buffers with.
                                usbIOReadPipe2.StartReading(ReadPipe2BufferSize, ReadPipe2NumberOfBuffers, MaxErrorCount, out status);
                            }

                            if (status == Success)
                            {
                                // Writing is not started here. StartWriting does that on the first
                                // write, with the buffer size that write method chooses.
                                usbIOWritePipe = new USBIOCOMLib.USBIOInterfaceClass();
                                usbIOWritePipe.WriteComplete += OnWriteComplete;
                                usbIOWritePipe.WriteStatusAvailable += OnDeviceWriteStatusAvailable;
                                usbIOWritePipe.Bind(deviceNumber, WritePipeAddress, out status);
                            }

                            result = status == Success;
                            if (!result)
                            {
                                Debug.GetInstance().LogError(1, "Setting up the pipes failed. " + usbIODevice.ErrorText(status));
                            }
                        }
                        else
                        {
                            Debug.GetInstance().LogError(1, "usbIODevice.AcquireDevice failed. " + usbIODevice.ErrorText(status));
                        }
                    }

                    // A non-matching device and a failed setup are both released and closed here,
                    // with the USBIO objects kept. The next index is then opened through the same
                    // device object.
                    if (!result)
                    {
                        CloseDevice(false);
                    }
                }

                if (!result)
                {
                    Debug.GetInstance().LogErrorFormat(1, "No device with serial number {0} among {1} USBIO devices.", serialNumber, numberOfDevices);
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
            return result;
        }

        /// <summary>
        /// Stops writing and reading, unbinds the pipes and releases and closes the device, so
        /// OpenDevice can open it again. With disposeDevice the USBIO objects are released as
        /// well.
        /// </summary>
        public void CloseDevice(bool disposeDevice)
        {
            try
            {
                Debug.GetInstance().LogFormat(1, "CloseDevice: disposeDevice={0}", disposeDevice);
                // Writing is stopped before the write pipe is unbound, and reads are stopped
                // before their pipes are unbound. Removing the handlers means ReadComplete and
                // WriteComplete no longer call into this instance.
                StopWriting();
                if (usbIOWritePipe != null)
                {
                    usbIOWritePipe.Unbind();
                    usbIOWritePipe.WriteComplete -= OnWriteComplete;
                    usbIOWritePipe.WriteStatusAvailable -= OnDeviceWriteStatusAvailable;
                }
                if (usbIOReadPipe1 != null)
                {
                    usbIOReadPipe1.StopReading();
                    usbIOReadPipe1.Unbind();
                    usbIOReadPipe1.ReadComplete -= ReadPipe1Complete;
                }
                if (usbIOReadPipe2 != null)
                {
                    usbIOReadPipe2.StopReading();
                    usbIOReadPipe2.Unbind();
                    usbIOReadPipe2.ReadComplete -= ReadPipe2Complete;
                }
                // The device is released and closed only after the pipes are let go. Because of
                // the open/acquired flags, this does nothing when the device was never opened.
                if (usbIODevice != null)
                {
                    ReleaseAndCloseDevice();
                }
                // Without disposeDevice, the COM objects stay for a later OpenDevice; with it,
                // they are freed and the fields set to null.
                if (disposeDevice)
                {
                    DisposeDevice();
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
        }

        /// <summary>Writes commands to the instrument.</summary>
        /// <param name="byteArray">Buffer containing the data to write.</param>
        public void Write(Array byteArray)
        {
            try
            {
                // Writing is started once and left running between calls, so back-to-back Write
                // calls skip the restart and its delays.
                if (this.usbIOWritePipe != null)
                {
                    if (StartWriting(WritePipeBufSize))
                    {
                        // An empty array still starts writing but sends nothing and does not wait.
                        if (byteArray.Length > 0)
                        {
                            int status;
                            this.usbIOWritePipe.WriteData(ref byteArray, SUserContext, out status);
                            if (status == 0)
                            {
                                Debug.GetInstance().Log(3, "writeComplete.WaitOne(10000) - start");
                                // Blocks up to 10 s for OnWriteComplete. On timeout the problem is
                                // only logged, and the method returns as if the write had
                                // finished.
                                bool isEventSet = waitForWriteComplete.WaitOne(10000);
                                if (!isEventSet)
                                {
                                    Debug.GetInstance().LogError(1, "Timeout of writeComplete.WaitOne(10000)");
                                }
                                Debug.GetInstance().Log(3, "writeComplete.WaitOne(10000) - end");
                            }
                            else
                            {
                                string errorText = this.usbIOWritePipe.ErrorText(status);
                                Debug.GetInstance().LogError(1, errorText);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
        }
        /// <summary>Writes commands to the instrument as a string.</summary>
        /// <param name="command">Buffer containing the data to write.</param>
        public void WriteData(string command)
        {
            try
            {
                Array byteArray;
                // The array is one element longer than the string, so a trailing zero byte is
                // sent. Each char keeps only its low 8 bits: 'A' (0x41) is sent as 0x41, while
                // U+20AC becomes 0xAC. A null command throws at Length, and the catch logs it.
                byte[] bytes = new byte[command.Length + 1];
                int index = 0;
                foreach (char c in command)
                {
                    bytes[index] = (byte)c;
                    index++;
                }
                byteArray = bytes;
                // Goes through Write, so the write pipe stays started afterwards.
                Write(byteArray);
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
        }
        /// <summary>Writes commands to the instrument.</summary>
        /// <param name="byteArray">Buffer containing the data to write.</param>
        public void WriteData(Array byteArray)
        {
            try
            {
                if (this.usbIOWritePipe != null)
                {
                    // Unlike Write, each call stops any running write session first, starts a
                    // fresh one with WritePipeBufSize, and stops it again after the write. Each
                    // stop costs AfterWriteDelay plus 100 ms while writing is active.
                    StopWriting();
                    if (StartWriting(WritePipeBufSize))
                    {
                        if (byteArray.Length > 0)
                        {
                            int status;
                            this.usbIOWritePipe.WriteData(ref byteArray, SUserContext, out status);
                            if (status == 0)
                            {
                                bool isEventSet = waitForWriteComplete.WaitOne(10000);
                                if (!isEventSet)
                                {
                                    Debug.GetInstance().LogError(1, "Timeout of writeComplete.WaitOne(10000)");
                                }
                                // Reached after a timeout too, so the pipe is stopped whether or
                                // not completion arrived. When WriteData reports an error status,
                                // writing stays started.
                                StopWriting();
                            }
                            else
                            {
                                string errorText = this.usbIOWritePipe.ErrorText(status);
                                Debug.GetInstance().LogError(1, errorText);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
        }
        /// <summary>Writes large amounts of command data to the instrument.</summary>
        /// <param name="byteArray">Buffer containing the data to write.</param>
        public void WriteLotsOfData(Array byteArray)
        {
            try
            {
                if (this.usbIOWritePipe != null)
                {
                    // The write pipe is restarted with a buffer size equal to the array length;
                    // for example, a 10000-byte array starts writing with size 10000. Writing is
                    // left running with that size. A following Write reuses it, while WriteData
                    // restarts at WritePipeBufSize.
                    StopWriting();
                    if (StartWriting(byteArray.Length))
                    {
                        if (byteArray.Length > 0)
                        {
                            int status;
                            this.usbIOWritePipe.WriteData(ref byteArray, SUserContext, out status);
                            if (status == 0)
                            {
                                bool isEventSet = waitForWriteComplete.WaitOne(10000);
                                if (!isEventSet)
                                {
                                    Debug.GetInstance().LogError(1, "Timeout of writeComplete.WaitOne(10000)");
                                }
                            }
                            else
                            {
                                string errorText = this.usbIOWritePipe.ErrorText(status);
                                Debug.GetInstance().LogError(1, "Error calling WriteData: " + errorText);
                                Debug.GetInstance().LogError(1, string.Format("Buffersize={0}", byteArray.Length));
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Returns the name of the power-state enum member for state. Enum.GetName returns null
        /// when no member has that value; the result is empty only if the call throws.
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
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
            return result;
        }

        /// <summary>
        /// Frees the pipe COM objects first and the device object last, nulling each field so
        /// OpenDevice creates new ones. FinalReleaseComObject drops all runtime references to each
        /// object at once, and the forced collection plus the finalizer wait let pending finalizers
        /// run before returning. CoFreeUnusedLibraries is called only on Win32NT platforms. The
        /// open and acquired flags are left as they are.
        /// </summary>
        private void DisposeDevice()
        {
            Debug.GetInstance().Log(1, "CoFreeUnusedLibraries");
            if (Environment.OSVersion.Platform == PlatformID.Win32NT) SafeNativeMethods.CoFreeUnusedLibraries();

            if (usbIOReadPipe1 != null)
            {
                Debug.GetInstance().Log(1, "FinalReleaseComObject(mUsbioReadPipe1)");
                if (Marshal.IsComObject(usbIOReadPipe1)) Marshal.FinalReleaseComObject(usbIOReadPipe1);
                usbIOReadPipe1 = null;
            }
            if (usbIOReadPipe2 != null)
            {
                Debug.GetInstance().Log(1, "FinalReleaseComObject(mUsbioReadPipe2)");
                if (Marshal.IsComObject(usbIOReadPipe2)) Marshal.FinalReleaseComObject(usbIOReadPipe2);
                usbIOReadPipe2 = null;
            }
            if (usbIOWritePipe != null)
            {
                Debug.GetInstance().Log(1, "FinalReleaseComObject(mUsbioWritePipe)");
                if (Marshal.IsComObject(usbIOWritePipe)) Marshal.FinalReleaseComObject(usbIOWritePipe);
                usbIOWritePipe = null;
            }
            if (usbIODevice != null)
            {
                Debug.GetInstance().Log(1, "FinalReleaseComObject(mUsbioDevice)");
                if (Marshal.IsComObject(usbIODevice)) Marshal.FinalReleaseComObject(usbIODevice);
                usbIODevice = null;
            }
            Debug.GetInstance().Log(1, "GC.Collect");
            GC.Collect();

            Debug.GetInstance().Log(1, "GC.WaitForPendingFinalizers");
            GC.WaitForPendingFinalizers();
        }
        /// <summary>
        /// Logs each descriptor field and, as its one side effect, fetches the serial string
        /// through the descriptor's iSerialNumber index into serialNumber. If an exception stops
        /// it, serialNumber keeps whatever it held at that point.
        /// </summary>
        private void DumpDeviceDescriptor(USBio.USB_DEVICE_DESCRIPTOR descriptor, ref string serialNumber)
        {
            try
            {
                Debug.GetInstance().LogFormat(1, "bDeviceClass: {0:x2}", descriptor.bDeviceClass);
                Debug.GetInstance().LogFormat(1, "idProduct: {0:x4}", descriptor.idProduct);
                Debug.GetInstance().LogFormat(1, "idVendor: {0:x4}", descriptor.idVendor);
                serialNumber = GetStringDescriptor(descriptor.iSerialNumber);
                Debug.GetInstance().LogFormat(1, "bDescriptorType: {0:x2}", descriptor.bDescriptorType);
                Debug.GetInstance().LogFormat(1, "bcdDevice: {0:x4}", descriptor.bcdDevice);
                Debug.GetInstance().LogFormat(1, "bDeviceSubClass: {0:x2}", descriptor.bDeviceSubClass);
                Debug.GetInstance().LogFormat(1, "bDeviceProtocol: {0:x2}", descriptor.bDeviceProtocol);
                Debug.GetInstance().LogFormat(1, "bLength: {0,2:00}", descriptor.bLength);
                Debug.GetInstance().LogFormat(1, "iManufacturer: {0,2:00}", descriptor.iManufacturer);
                Debug.GetInstance().LogFormat(1, "bMaxPacketSize0: {0,2:00}", descriptor.bMaxPacketSize0);
                Debug.GetInstance().LogFormat(1, "bNumConfigurations: {0,2:00}", descriptor.bNumConfigurations);
                Debug.GetInstance().LogFormat(1, "iSerialNumber: {0,2:00}", descriptor.iSerialNumber);
                Debug.GetInstance().LogFormat(1, "bcdUSB: {0:x4}", descriptor.bcdUSB);
                Debug.GetInstance().LogFormat(1, "SerialNumber: {0}", serialNumber);
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
        }
        /// <summary>
        /// Returns true whenever the driver call succeeds, even if the bytes could not be
        /// converted; serialNumber then keeps the caller's value. A serial longer than 8 characters
        /// is cut to its first 8, and a warning is logged.
        /// </summary>
        private bool GetDeviceDescriptor(ref string serialNumber)
        {
            bool result = false;
            try
            {
                if (this.usbIODevice != null)
                {
                    // The buffer is sized to the descriptor struct, and bytesReturned passes that
                    // size to the driver by reference.
                    int bytesReturned = Marshal.SizeOf(typeof(USBio.USB_DEVICE_DESCRIPTOR));
                    Array byteArray = new byte[bytesReturned];
                    int status;
                    this.usbIODevice.GetDeviceDescriptor(ref byteArray, ref bytesReturned, out status);

                    if (status == 0)
                    {
                        var buffer = (byte[])byteArray;
                        if (Misc.TryToStructure<USBio.USB_DEVICE_DESCRIPTOR>(buffer, out var device_descriptor))
                        {
                            DumpDeviceDescriptor(device_descriptor, ref serialNumber);
                        }
                        string origSn = serialNumber;
                        // For example, 'ABCD1234-01' becomes 'ABCD1234'; null and shorter values
                        // pass unchanged and log no warning.
                        if (serialNumber != null && serialNumber.Length > 8)
                        {
                            serialNumber = serialNumber.Substring(0, 8);
                        }
                        if (serialNumber != origSn)
                        {
                            Debug.GetInstance().LogWarning(1, $"Serialnumber was scrubbed: formerly '{origSn}', now '{serialNumber}'");
                        }
                        result = true;
                    }
                    else
                    {
                        string errorText = this.usbIODevice.ErrorText(status);
                        Debug.GetInstance().LogError(1, errorText);
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }

            return result;
        }
        private void GetDeviceOptions()
        {
            try
            {
                // Reads and logs the options only. A value GetUSBIOComDeviceOptionsFlags does not
                // list logs as empty brackets.
                int options = this.usbIODevice.DeviceOptions;
                string optionsFlags = GetUSBIOComDeviceOptionsFlags(options);
                Debug.GetInstance().LogFormat(1, "Current Device Options: [{0}]", optionsFlags);
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
        }
        private void GetDevicePowerState()
        {
            try
            {
                int state;
                int status;
                // state is turned into a name only when the call succeeds; otherwise only the
                // error text is logged.
                this.usbIODevice.GetDevicePowerState(out state, out status);
                if (status == 0)
                {
                    string deviceState = GetUsBioComDevicePowerState(state);
                    Debug.GetInstance().LogFormat(1, "Current Device Power State: [{0}]", deviceState);
                }
                else
                {
                    string errorText = this.usbIODevice.ErrorText(status);
                    Debug.GetInstance().LogError(1, errorText);
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
        }
        /// <summary>
        /// Returns bString from the string descriptor at index, read into a buffer the size of the
        /// string descriptor struct. It returns empty when the call fails, the bytes cannot be
        /// converted, or usbIODevice is null.
        /// </summary>
        private string GetStringDescriptor(byte index)
        {
            string result = string.Empty;
            try
            {
                if (this.usbIODevice != null)
                {
                    int bytesReturned = Marshal.SizeOf(typeof(USBio.USB_STRING_DESCRIPTOR));
                    Array byteArray = new byte[bytesReturned];
                    int status;
                    this.usbIODevice.GetStringDescriptor(ref byteArray, ref bytesReturned, index, 0, out status);
                    if (status == 0)
                    {
                        var buffer = (byte[])byteArray;
                        if (Misc.TryToStructure<USBio.USB_STRING_DESCRIPTOR>(buffer, out var descriptorBuffer))
                        {
                            result = descriptorBuffer.bString;
                            Debug.GetInstance().LogFormat(1, "GetStringDescriptor: [{0}]", result);
                        }
                    }
                    else
                    {
                        string errorText = this.usbIODevice.ErrorText(status);
                        Debug.GetInstance().LogError(1, errorText);
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
            return result;
        }
        /// <summary>
        /// Matches options exactly against each of the seven nonzero combinations of the three
        /// flags, so 0, or any value with other bits set, returns empty. A single flag gives its
        /// enum member name, and a combination gives a fixed text joined by ' &amp; '; for example,
        /// 5 (1|4) gives the reset-and-wakeup text.
        /// </summary>
        private string GetUSBIOComDeviceOptionsFlags(int options)
        {
            string result = string.Empty;
            try
            {
                if (options == (int)UsbiocomDeviceOptionFlags.UsbiocomResetDeviceOnClose)
                {
                    result = Enum.GetName(typeof(UsbiocomDeviceOptionFlags), UsbiocomDeviceOptionFlags.UsbiocomResetDeviceOnClose);
                }

                else if (options == (int)UsbiocomDeviceOptionFlags.UsbiocomUnconfigureOnClose)
                {
                    result = Enum.GetName(typeof(UsbiocomDeviceOptionFlags), UsbiocomDeviceOptionFlags.UsbiocomUnconfigureOnClose);
                }
                else if (options == (int)UsbiocomDeviceOptionFlags.UsbiocomEnableRemoteWakeup)
                {
                    result = Enum.GetName(typeof(UsbiocomDeviceOptionFlags), UsbiocomDeviceOptionFlags.UsbiocomEnableRemoteWakeup);
                }
                else if (options == ((int)UsbiocomDeviceOptionFlags.UsbiocomResetDeviceOnClose |
                         (int)UsbiocomDeviceOptionFlags.UsbiocomUnconfigureOnClose))
                {
                    result = "USBIOCOM_RESET_DEVICE_ON_CLOSE & USBIOCOM_UNCONFIGURE_ON_CLOSE";
                }
                else if (options == ((int)UsbiocomDeviceOptionFlags.UsbiocomResetDeviceOnClose |
                         (int)UsbiocomDeviceOptionFlags.UsbiocomEnableRemoteWakeup))
                {
                    result = "USBIOCOM_RESET_DEVICE_ON_CLOSE & USBIOCOM_ENABLE_REMOTE_WAKEUP";
                }
                else if (options == ((int)UsbiocomDeviceOptionFlags.UsbiocomUnconfigureOnClose |
                         (int)UsbiocomDeviceOptionFlags.UsbiocomEnableRemoteWakeup))
                {
                    result = "USBIOCOM_UNCONFIGURE_ON_CLOSE & USBIOCOM_ENABLE_REMOTE_WAKEUP";
                }
                else if (options == ((int)UsbiocomDeviceOptionFlags.UsbiocomResetDeviceOnClose |
                         (int)UsbiocomDeviceOptionFlags.UsbiocomUnconfigureOnClose |
                         (int)UsbiocomDeviceOptionFlags.UsbiocomEnableRemoteWakeup))
                {
                    result = "USBIOCOM_RESET_DEVICE_ON_CLOSE & USBIOCOM_UNCONFIGURE_ON_CLOSE & USBIOCOM_ENABLE_REMOTE_WAKEUP";
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
            return result;
        }
        /// <summary>
        /// Sleeps AfterWriteDelay before stopping and 100 ms after, and only when writing was
        /// started. The flag is cleared before the driver call, so even if that call throws, the
        /// next write starts afresh. Exceptions are printed and rethrown to the caller's catch.
        /// </summary>
        private void StopWriting()
        {
            Debug.GetInstance().Log(3, "WritePipe Stop writing....");
            try
            {
                if (startWritingWasCalled)
                {
                    Thread.Sleep(AfterWriteDelay);
                    startWritingWasCalled = false;
                    usbIOWritePipe?.StopWriting();
                    Thread.Sleep(100);
                }
            }
            catch(Exception ex)
            {
                Console.WriteLine(ex);
                throw;
            }
        }
        /// <summary>
        /// Starts the write pipe with bufferSize unless it is already started; in that case it
        /// returns true without looking at the size. status starts at 0, so a null usbIOWritePipe
        /// skips the call and still counts as success; callers test the pipe first.
        /// </summary>
        private bool StartWriting(int bufferSize)
        {
            bool result = false;
            int status = 0;
            if (!startWritingWasCalled)
            {
                this.usbIOWritePipe?.StartWriting(bufferSize, 2, 5, 1, out status);
                if (status == 0) result = startWritingWasCalled = true;
                else
                {
                    Debug.GetInstance().LogError(1, "usbIOWritePipe.StartWriting failed: " + usbIOWritePipe?.ErrorText(status));
                }
            }
            else result = true;
            return result;
        }
        /// <summary>
        /// Logs driver information. The version string is driverVersion/256 and driverVersion%256
        /// joined by a dot: 533 (0x0215) gives 2 and 21, logged as '2.21'. The low part is not
        /// zero-padded, so 517 (0x0205) logs as '2.5'.
        /// </summary>
        private void GetVersion()
        {
            try
            {
                if (this.usbIODevice != null)
                {
                    int apiVersion;
                    int driverVersion;
                    int buildNumber;
                    int flags;
                    int status;
                    this.usbIODevice.GetDriverInfo(out apiVersion, out driverVersion, out buildNumber, out flags, out status);
                    if (status == 0)
                    {
                        string driverVersionMajor = (driverVersion / 256).ToString() + "." + (driverVersion % 256).ToString();
                        Debug.GetInstance().LogFormat(1, "APIVersion {0}", apiVersion.ToString("X"));
                        Debug.GetInstance().LogFormat(1, "DriverVersion {0}", driverVersionMajor);
                        Debug.GetInstance().LogFormat(1, "DriverBuildNumber {0:X}", buildNumber);
                        Debug.GetInstance().LogFormat(1, "Flags {0:X}", flags);
                        Debug.GetInstance().LogFormat(1, "IsDemoVersion {0:X}", this.usbIODevice.IsDemoVersion);
                        Debug.GetInstance().LogFormat(1, "CheckedBuildVersion {0:X}", this.usbIODevice.IsCheckedBuild);
                        // Any value other than True (1) logs the low- or full-speed line.
                        Debug.GetInstance().LogFormat(1, this.usbIODevice.IsOperatingAtHighSpeed == ReadWrite.True ? "Device is operating in High-Speed-Mode (480Mbit/s)" : "Device is operating in Low- or Full-Speed-Mode (1.5Mbit/s or 12Mbit/s)");
                    }
                    else
                    {
                        string errorText = this.usbIODevice.ErrorText(status);
                        Debug.GetInstance().LogError(1, errorText);
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
        }
        /// <summary>
        /// Handles the write pipe's WriteStatusAvailable. A context mismatch or a failed status is
        /// only logged and does not affect the waiting writer.
        /// </summary>
        void OnDeviceWriteStatusAvailable(object sender)
        {
            try
            {
                int bytes;
                int status;
                this.usbIOWritePipe.GetWriteStatus(out bytes, out status);
                if (status == 0)
                {
                    if (bytes != SUserContext) //This doesn't correlate to actual bytes written, it's the user context!
                    {
                        Debug.GetInstance().LogErrorFormat(1, "Error verifying user context, expected: {0:X} found: {1:X}", SUserContext, bytes);
                    }
                }
                else
                {
                    string text = this.usbIOReadPipe2.ErrorText(status);
                    Debug.GetInstance().LogError(1, text);
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
        }
        /// <summary>
        /// Wakes the writer blocked in Write, WriteData or WriteLotsOfData, then sleeps 50 ms on
        /// the thread that raised WriteComplete.
        /// </summary>
        private void OnWriteComplete(object sender)
        {
            try
            {
                // Set the signal state of the event to signaled
                waitForWriteComplete.Set();
                Debug.GetInstance().Log(3, "writeComplete.Set()");
                Thread.Sleep(50);
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
        }
        /// <summary>
        /// The handler list is copied to a local first, so a handler removed on another thread
        /// between the null check and the call cannot cause a null call. Nothing is logged when
        /// there is no subscriber. Only a failed pipe-1 read calls this, with the driver status as
        /// ErrorCode.
        /// </summary>
        private void RaiseConnectionChanged(int error)
        {
            ConnectionChangedHandler connectionChanged = this.ConnectionChanged;
            if (connectionChanged != null)
            {
                Debug.GetInstance().LogFormat(1, "error: {0}", error);
                connectionChanged(this, new ConnectionEventArgs
                {
                    ErrorCode = error
                });
            }
        }
        /// <summary>
        /// Handlers receive the whole array, of which only the first Count bytes came from the
        /// device. They run synchronously on the thread that raised ReadComplete, so a slow handler
        /// delays the next completion on that thread.
        /// </summary>
        private void RaisePipe1ReadComplete(byte[] buffer, int count)
        {
            ReadCompleteEventHandler pipe1ReadCompleteEvent = this.Pipe1ReadCompleteEvent;
            if (pipe1ReadCompleteEvent != null)
            {
                var e = new DataReceivedEventArgs
                {
                    Buffer = buffer,
                    Count = count
                };
                pipe1ReadCompleteEvent(this, e);
            }
        }
        /// <summary>
        /// Same as RaisePipe1ReadComplete, but for Pipe2ReadCompleteEvent subscribers.
        /// </summary>
        private void RaisePipe2ReadComplete(byte[] buffer, int count)
        {
            ReadCompleteEventHandler pipe2ReadCompleteEvent = this.Pipe2ReadCompleteEvent;
            if (pipe2ReadCompleteEvent != null)
            {
                var e = new DataReceivedEventArgs
                {
                    Buffer = buffer,
                    Count = count
                };
                pipe2ReadCompleteEvent(this, e);
            }
        }
        /// <summary>
        /// A new array is made for every completion, so handlers may keep the buffer after
        /// returning. A failed read is logged and reported through ConnectionChanged with its
        /// status.
        /// </summary>
        private void ReadPipe1Complete(object sender)
        {
            try
            {
                Array byteArray = new byte[ReadPipe1BufferSize];
                int numBytesAvailable;
                int status;
                this.usbIOReadPipe1.ReadData(ref byteArray, out numBytesAvailable, out status);
                if (status == 0)
                {
                    Debug.GetInstance().LogFormat(5, "ReadPipe1.ReadData: {0} Bytes data received", numBytesAvailable);

                    // Only numBytesAvailable bytes are converted, and the hex is logged at level
                    // 5.
                    string convertByteArrayToHex = Misc.ConvertByteArrayToHex(byteArray, numBytesAvailable, 0);
                    Debug.GetInstance().LogFormat(5, "ReadPipe1.ReadData [ByteArrayToHex ={0}] ", convertByteArrayToHex);
                    // Send signal that next read has completed
                    RaisePipe1ReadComplete((byte[])byteArray, numBytesAvailable);
                }
                else
                {
                    string errorText = this.usbIOReadPipe1.ErrorText(status);
                    Debug.GetInstance().LogError(1, errorText);
                    RaiseConnectionChanged(status);
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
        }
        /// <summary>
        /// Same as ReadPipe1Complete, but the array is sized from cachedReadPipe2BufferSize. A
        /// failed read is only logged; ConnectionChanged is not raised for pipe 2.
        /// </summary>
        private void ReadPipe2Complete(object sender)
        {
            try
            {
                Array byteArray = new byte[cachedReadPipe2BufferSize];
                int numBytesAvailable;
                int status;
                this.usbIOReadPipe2.ReadData(ref byteArray, out numBytesAvailable, out status);
                if (status == 0)
                {
                    string convertByteArrayToHex = Misc.ConvertByteArrayToHex(byteArray, numBytesAvailable, 0);
                    Debug.GetInstance().LogFormat(5, "ReadPipe2.ReadData: [Bytes data received = {0}] - [ByteArrayToHex = {1}] ", numBytesAvailable, convertByteArrayToHex);
                    // Send signal that next read has completed
                    RaisePipe2ReadComplete((byte[])byteArray, numBytesAvailable);
                }
                else
                {
                    string errorText = this.usbIOReadPipe2.ErrorText(status);
                    Debug.GetInstance().LogError(1, errorText);
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
        }
        #endregion Private Methods
    }
}
