/*
 * Drives one sample processor and the dosing units attached to it through an InstrumentControl
 * that owns a SampleProcessor, and exposes connection, pump, stirrer, tower, rack, remote-box and
 * dosino commands behind IDevice. The expected order is Open, called directly or through
 * InitializeDevice or GetLiveInstrumentConfiguration: it creates the control once, subscribes to
 * its events and waits for the connection. InitializeDevice then reads the SP configuration,
 * compares it with the stored ConfigurationObject and builds one DosinoControl per attached dosing
 * unit. Many commands check a volatile connection state that the ConnectionChanged handler keeps
 * current, and dosino commands are routed by index through GetDosinoControl. Results leave through
 * events, some raised on the caller's thread and some on thread-pool threads, while Close and
 * Dispose tear the connection and controls down.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using Agilent.RapidControl.Types;
using Velvivel.IC.Configuration.Dictionary.Configuration;
using Velvivel.IC.Configuration.Dictionary.SP;
using Velvivel.IC.Configuration.Dictionary.SYS;
using Velvivel.IC.Control.Interfaces;
using Velvivel.IC.Method.Instruments.MSBDevices;
using Velvivel.IC.RCNet.Communication;
using Velvivel.IC.RCNet.Flamingo.Control;
using Velvivel.IC.RCNet.Flamingo.RunTimeEventsArgs;
using Velvivel.IC.RCNet.Helper;
using Velvivel.IC.RCNet.LogHelpers;
using Velvivel.IC.RCNet.Virgo;

using DirectCommand = Velvivel.IC.RCNet.Helper.DirectCommand;

namespace Velvivel.IC.RCNet.Flamingo
{
    /// <summary>
    /// Holds a single sample-processor connection in flamingoInstrumentControl plus the dosino
    /// controls built from it; DeviceNum tags this instance in log events and worker thread names.
    /// </summary>
    internal class FlamingoDevice : IDevice, IDisposable
    {
        #region Const
        /// <summary>
        /// Index used for status events about the sample processor itself, as in
        /// RaiseInstrumentFailed.
        /// </summary>
        const int FlamingoDeviceID = 0;
        #endregion

        #region Private Fields
        /// <summary>
        /// Filled by InitDosinos with one DosinoControl per device named DosUnits; GetDosinoControl
        /// searches it by Index and StopDosinos walks all of it. DisposeDevice sets it to null,
        /// after which lookups fail inside GetDosinoControl's try block and dosino commands only
        /// log.
        /// </summary>
        internal List<DosinoControl> dosinoList;
        /// <summary>
        /// Created by the first Open call and reused by later ones; it stays null until then, so
        /// members that use it without a null check require Open to have run first.
        /// </summary>
        private InstrumentControl flamingoInstrumentControl;
        /// <summary>
        /// Serializes UpdateSpStatusChanged across the thread-pool items queued by
        /// BroadcastSpStatusChanged, so two status broadcasts are not formatted and raised at the
        /// same time.
        /// </summary>
        private readonly object lockStatus = new object();
        /// <summary>
        /// Written only by SampleProcessor_ConnectionChanged and read by command methods that may
        /// run on other threads; volatile makes each read see the latest written value. It holds
        /// the enum's default value until the first ConnectionChanged event arrives.
        /// </summary>
        private volatile RunTimeEventsArgs.ConnectionState localConnectionState;
        /// <summary>
        /// Configuration to compare the live instrument against and to take dosino settings from;
        /// null when the parameterless constructor is used, in which case InitializeDevice returns
        /// false. UpdateDosinoCollection may add Dosino entries to it.
        /// </summary>
        private ConfigurationObject configDataObject;
        #endregion

        #region Contructors
        /// <summary>
        /// Creates only the empty dosino list; configDataObject stays null and DeviceNum stays 0.
        /// </summary>
        public FlamingoDevice()
        {
            dosinoList = new List<DosinoControl>();
        }

        /// <summary>
        /// Chains to the parameterless constructor so the dosino list exists first; deviceNum is
        /// passed on in every CustomLogError event and copied into dosino time-program entries.
        /// </summary>
        public FlamingoDevice(int deviceNum, ConfigurationObject configurationObject)
            : this()
        {
            configDataObject = configurationObject;
            DeviceNum = deviceNum;
        }
        #endregion

        #region Public Events

        public event SampleProcessor.ConnectionChangedHandler ConnectionChanged;
        /// <summary>
        /// DosinoStateChangedEvent and StateChangedEvent are raised on thread-pool threads;
        /// StatusChangedEvent is raised synchronously by command methods and the SP handler but
        /// asynchronously for values requested through RequestPropertyValue; the other events fire
        /// on the caller's thread.
        /// </summary>
        public event DosinoStatusChangedEventHandler DosinoStatusChangedEvent;
        public event IcStateChangedEventHandler DosinoStateChangedEvent;
        public event ManualControlStatusChangedHandler ManualControlStatusChangedEvent;
        public event StateChangedEventHandler StateChangedEvent;
        public event SampleProcessor.StatusChangedHandler StatusChangedEvent;
        public event CustomLogErrorEventHandler CustomLogError;
        #endregion

        #region Private Properties
        private int DeviceNum { get; }
        /// <summary>
        /// FirmwareReplyType, RackCode and HasStirrer are refreshed by each successful Open and
        /// read back by GetLiveInstrumentConfiguration.
        /// </summary>
        private string FirmwareReplyType { get; set; }
        private bool HasStirrer { get; set; }
        private int RackCode { get; set; }
        #endregion

        #region Public Delegate Definitions
        public delegate void DosinoStatusChangedEventHandler(object sender, DosinoStatusChangedEventArgs e);
        public delegate void IcStateChangedEventHandler(object sender, IcStateChangedEventArgs e);
        public delegate void ManualControlStatusChangedHandler(object sender, SpStatusChangedEventArgs e);
        public delegate void StateChangedEventHandler(object sender, StateNotificationEventArgs e);
        #endregion        

        #region Public Methods

        /// <summary>
        /// Abort run
        /// </summary>
        public void AbortRun(LogHelpers.LogExecutionType logExecutionType, ref string errorMessage)
        {
            Debug.Log(Debug.BitFlags.LOG_FUNC_ENTRY, string.Empty);

            try
            {
                // Dosinos are stopped first, then the pending sample-processor command. When not
                // connected, the exception thrown below is caught and only logged: nothing is
                // stopped, errorMessage is left as it was and the caller gets no exception.
                if (localConnectionState == RunTimeEventsArgs.ConnectionState.Connected)
                {
                    StopDosinos(logExecutionType, ref errorMessage);

                    // Stop the current test. This function aborts current SampleProcessor command, if any is pending.
                    flamingoInstrumentControl.SampleProcessor.Stop();
                }
                else
                {
                    throw new Exception("Instrument not connected");
                }
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(Debug.BitFlags.LOG_FUNC_ENTRY, "{0}", ex);
            }
        }

        /// <summary>
        /// Disconnect from instrument and dispose resources
        /// </summary>
        /// <param name="unbindPipes"></param>
        public void Close(bool unbindPipes)
        {
            Debug.Log(Debug.BitFlags.LOG_FUNC_ENTRY, string.Format("unbindPipes={0}", unbindPipes));
            // Stop is sent only while connected, but the handlers below are detached in every
            // case.
            if (localConnectionState == RunTimeEventsArgs.ConnectionState.Connected)
            {
                // Stop the current test. This function aborts current SampleProcessor command, if any is pending.
                flamingoInstrumentControl.SampleProcessor.Stop();
            }

            // The handlers are removed before Disconnect, so the ConnectionChanged event from the
            // disconnect no longer reaches this object and localConnectionState keeps its last
            // value after Close.
            flamingoInstrumentControl.SampleProcessor.StatusChanged -= SampleProcessor_StatusChanged;
            flamingoInstrumentControl.SampleProcessor.InstrumentStateChanged -= SampleProcessor_InstrumentStateChanged;
            flamingoInstrumentControl.SampleProcessor.ConnectionChanged -= SampleProcessor_ConnectionChanged;

            // A Disconnect result other than Ok is logged and does not prevent Shutdown and
            // Dispose from running.
            var returnState = flamingoInstrumentControl.SampleProcessor.Disconnect();

            if (returnState != OEMInterface.ReturnState.Ok)
            {
                Debug.LogError(Debug.BitFlags.LOG_FUNC_ENTRY, string.Format("sampleProcessor.Disconnect(0).ReturnState={0}", returnState));
            }

            // Only the SampleProcessor is shut down and disposed here; the InstrumentControl
            // object and the dosino list are released by Dispose through DisposeDevice.
            flamingoInstrumentControl.SampleProcessor.Shutdown();
            flamingoInstrumentControl.SampleProcessor.Dispose();
        }

        /// <summary>
        /// Dispose resources
        /// </summary>
        public void Dispose()
        {
            // Dispose does not call Close, so Stop, handler removal and Disconnect happen only if
            // Close ran before.
            DisposeDevice();
        }

        /// <summary>
        /// Send the command to the dosino to aspirate dosage volume
        /// </summary>
        /// <param name="directCommand"></param>
        internal void DosinoAspirate(DirectCommand directCommand, LogHelpers.LogExecutionType logExecutionType, LogHelpers.LogActionType logActionType, ref ELogErrorCodes errorCode, ref string errorMessage)
        {
            // Each DirectCommand overload of a dosino action builds its TimeProgramEntry the same
            // way: Command names the action, Index and DeviceID come from the command, DeviceNum
            // from this device and Parameters from GetDosinoTimeProgramEntryParameters.
            // InstrumentID is left for the TimeProgramEntry overload to fill in.
            var timeProgramEntry = new TimeProgramEntry
            {
                Command = "DosinoAspirate",
                Index = directCommand.Index,
                DeviceNum = DeviceNum,
                DeviceID = directCommand.DeviceID,
                Parameters = GetDosinoTimeProgramEntryParameters(directCommand)
            };

            DosinoAspirate(timeProgramEntry, logExecutionType, logActionType, ref errorCode, ref errorMessage);
        }

        /// <summary>
        /// Shared path for direct commands and time-program entries: the entry's Index selects the
        /// DosinoControl, InstrumentID is overwritten with the live instrument's ID, and the
        /// control performs the action and reports through errorCode and errorMessage. When no
        /// control or no Dosino matches, the refs stay unchanged and only an error is logged.
        /// </summary>
        internal void DosinoAspirate(TimeProgramEntry timeProgramEntry, LogHelpers.LogExecutionType logExecutionType, LogHelpers.LogActionType logActionType, ref ELogErrorCodes errorCode, ref string errorMessage)
        {
            var dos = GetDosinoControl(timeProgramEntry.Index, out Dosino dosino);

            if (dos != null && dosino != null)
            {
                timeProgramEntry.InstrumentID = flamingoInstrumentControl.InstrumentID;

                dos.Aspirate(timeProgramEntry, logExecutionType, logActionType, ref errorCode, ref errorMessage);
            }
            else
            {
                Debug.LogError(Debug.BitFlags.LOG_FUNC_ENTRY, "Dosino control does not exist");
            }
        }

        /// <summary>
        /// Send the command to the dosino to Change Port (internal/external)
        /// </summary>
        /// <param name="directCommand"></param>
        internal void DosinoChangePort(DirectCommand directCommand, LogHelpers.LogExecutionType logExecutionType, LogHelpers.LogActionType logActionType, ref ELogErrorCodes errorCode, ref string errorMessage)
        {
            // Same entry layout as DosinoAspirate; a DosinoPort parameter, if present, becomes the
            // Port value.
            var timeProgramEntry = new TimeProgramEntry
            {
                Command = "DosinoChangePort",
                Index = directCommand.Index,
                DeviceNum = DeviceNum,
                DeviceID = directCommand.DeviceID,
                Parameters = GetDosinoTimeProgramEntryParameters(directCommand)
            };

            DosinoChangePort(timeProgramEntry, logExecutionType, logActionType, ref errorCode, ref errorMessage);
        }

        /// <summary>
        /// Same lookup and InstrumentID stamping as DosinoAspirate, then ChangePort on the found
        /// control.
        /// </summary>
        internal void DosinoChangePort(TimeProgramEntry timeProgramEntry, LogHelpers.LogExecutionType logExecutionType, LogHelpers.LogActionType logActionType, ref ELogErrorCodes errorCode, ref string errorMessage)
        {
            var dos = GetDosinoControl(timeProgramEntry.Index, out Dosino dosino);

            if (dos != null && dosino != null)
            {
                timeProgramEntry.InstrumentID = flamingoInstrumentControl.InstrumentID;
                dos.ChangePort(timeProgramEntry, logExecutionType, logActionType, ref errorCode, ref errorMessage);
            }
            else
            {
                Debug.LogError(Debug.BitFlags.LOG_FUNC_ENTRY, "Dosino control does not exist");
            }
        }

        /// <summary>
        /// Send the command to the dosino to get the cock Position of the dosino
        /// </summary>
        /// <param name="index"></param>
        public void DosinoCockPosition(int index)
        {
            // Builds a minimal entry from the stored Dosino, using the Dosino's own InstrumentID
            // rather than the live instrument's, queries the cock position and raises it
            // synchronously as an Integer DosinoStatusChanged event; nothing is returned to the
            // caller.
            var dos = GetDosinoControl(index, out Dosino dosino);

            if (dos != null && dosino != null)
            {
                var timeProgramEntry = new TimeProgramEntry
                {
                    InstrumentID = dosino.InstrumentID,
                    DeviceID = dosino.DeviceID,
                    Index = dosino.Index
                };

                var cockPosition = dos.CockPosition(timeProgramEntry);

                var args = new DosinoStatusChangedEventArgs
                {
                    Index = dosino.Index,
                    Type = ItemValueType.Integer,
                    DeviceId = dosino.DeviceID,
                    Value = cockPosition,
                    ItemId = DosinoPropertyEnum.CockPosition
                };

                RaiseDosinoStatusChanged(args);
            }
            else
            {
                Debug.LogErrorFormat(Debug.BitFlags.LOG_FUNC_ENTRY, "{0}: {1}", "DosinoCockPosition", "Dosino control does not exist");
            }
        }

        /// <summary>
        /// Send the command to the dosino to compensate pressure in dosing system
        /// </summary>
        /// <param name="directCommand"></param>
        internal void DosinoCompensate(DirectCommand directCommand)
        {
            // Unlike the other actions, compensate takes no log types and reports no error code or
            // message back to the caller.
            var timeProgramEntry = new TimeProgramEntry
            {
                Command = "DosinoCompensate",
                Index = directCommand.Index,
                DeviceNum = DeviceNum,
                DeviceID = directCommand.DeviceID,
                Parameters = GetDosinoTimeProgramEntryParameters(directCommand)
            };
            DosinoCompensate(timeProgramEntry);
        }

        /// <summary>
        /// Looks up the control by the entry's Index and stamps the live InstrumentID; a missing
        /// control or Dosino is only logged.
        /// </summary>
        internal void DosinoCompensate(TimeProgramEntry timeProgramEntry)
        {
            var dos = GetDosinoControl(timeProgramEntry.Index, out Dosino dosino);

            if (dos != null && dosino != null)
            {
                timeProgramEntry.InstrumentID = flamingoInstrumentControl.InstrumentID;
                dos.Compensate(timeProgramEntry);
            }
            else
            {
                Debug.LogError(Debug.BitFlags.LOG_FUNC_ENTRY, "Dosino control does not exist");
            }
        }

        /// <summary>
        /// Send the command to the dosino to get the cylinder volume of the dosino
        /// </summary>
        /// <param name="index"></param>
        public void DosinoCylinderVolume(int index)
        {
            // The local names are the reverse of the other methods: dosino holds the DosinoControl
            // and dos the Dosino. The volume comes from the Dosino's stored Volume property, with
            // no call to the device.
            var dosino = GetDosinoControl(index, out Dosino dos);

            if (dosino != null && dos != null)
            {
                var volume = dos.Volume;
                var args = new DosinoStatusChangedEventArgs
                {
                    Index = dos.Index,
                    Type = ItemValueType.Integer,
                    DeviceId = dos.DeviceID,
                    Value = volume,
                    ItemId = DosinoPropertyEnum.CylinderVolume
                };

                RaiseDosinoStatusChanged(args);
            }
            else
            {
                Debug.LogErrorFormat(Debug.BitFlags.LOG_FUNC_ENTRY, "{0}: {1}", "DosinoCylinderVolume", "Dosino control does not exist");
            }
        }

        /// <summary>
        /// Send the command to the dosino to Dose
        /// </summary>
        /// <param name="directCommand"></param>
        internal void DosinoDose(DirectCommand directCommand, LogHelpers.LogExecutionType logExecutionType, LogHelpers.LogActionType logActionType, ref ELogErrorCodes errorCode, ref string errorMessage)
        {
            // The rate parameter is named DosingRate only because the incoming DirectCommand's own
            // Command is "DosinoDose"; the Command string set on this entry does not influence
            // that naming.
            var timeProgramEntry = new TimeProgramEntry
            {
                Command = "DosinoDose",
                Index = directCommand.Index,
                DeviceNum = DeviceNum,
                DeviceID = directCommand.DeviceID,
                Parameters = GetDosinoTimeProgramEntryParameters(directCommand)
            };

            DosinoDose(timeProgramEntry, logExecutionType, logActionType, ref errorCode, ref errorMessage);
        }

        /// <summary>
        /// Routes to the control's Dosing method after stamping the live InstrumentID.
        /// </summary>
        internal void DosinoDose(TimeProgramEntry timeProgramEntry, LogHelpers.LogExecutionType logExecutionType, LogHelpers.LogActionType logActionType, ref ELogErrorCodes errorCode, ref string errorMessage)
        {
            var dos = GetDosinoControl(timeProgramEntry.Index, out Dosino dosino);

            if (dos != null && dosino != null)
            {
                timeProgramEntry.InstrumentID = flamingoInstrumentControl.InstrumentID;
                dos.Dosing(timeProgramEntry, logExecutionType, logActionType, ref errorCode, ref errorMessage);
            }
            else
            {
                Debug.LogError(Debug.BitFlags.LOG_FUNC_ENTRY, "Dosino control does not exist");
            }
        }

        /// <summary>
        /// Send the command to the dosino to Eject till the end
        /// </summary>
        /// <param name="directCommand"></param>
        internal void DosinoEject(DirectCommand directCommand, LogHelpers.LogExecutionType logExecutionType, LogHelpers.LogActionType logActionType, ref ELogErrorCodes errorCode, ref string errorMessage)
        {
            // Same entry construction as the other actions; the control's EjectToEnd carries it
            // out.
            var timeProgramEntry = new TimeProgramEntry
            {
                Command = "DosinoEject",
                Index = directCommand.Index,
                DeviceNum = DeviceNum,
                DeviceID = directCommand.DeviceID,
                Parameters = GetDosinoTimeProgramEntryParameters(directCommand)
            };

            DosinoEject(timeProgramEntry, logExecutionType, logActionType, ref errorCode, ref errorMessage);
        }

        /// <summary>
        /// Same lookup and InstrumentID stamping as DosinoAspirate, then EjectToEnd on the found
        /// control.
        /// </summary>
        internal void DosinoEject(TimeProgramEntry timeProgramEntry, LogHelpers.LogExecutionType logExecutionType, LogHelpers.LogActionType logActionType, ref ELogErrorCodes errorCode, ref string errorMessage)
        {
            var dos = GetDosinoControl(timeProgramEntry.Index, out Dosino dosino);

            if (dos != null && dosino != null)
            {
                timeProgramEntry.InstrumentID = flamingoInstrumentControl.InstrumentID;
                dos.EjectToEnd(timeProgramEntry, logExecutionType, logActionType, ref errorCode, ref errorMessage);
            }
            else
            {
                Debug.LogError(Debug.BitFlags.LOG_FUNC_ENTRY, "Dosino control does not exist");
            }
        }

        /// <summary>
        /// Send the command to the dosino to empty the cylinder
        /// </summary>
        /// <param name="directCommand"></param>
        internal void DosinoEmpty(DirectCommand directCommand, LogHelpers.LogExecutionType logExecutionType, LogHelpers.LogActionType logActionType, ref ELogErrorCodes errorCode, ref string errorMessage)
        {
            // Same entry construction as the other actions; the control's Empty carries it out.
            var timeProgramEntry = new TimeProgramEntry
            {
                Command = "DosinoEmpty",
                Index = directCommand.Index,
                DeviceNum = DeviceNum,
                DeviceID = directCommand.DeviceID,
                Parameters = GetDosinoTimeProgramEntryParameters(directCommand)
            };
            DosinoEmpty(timeProgramEntry, logExecutionType, logActionType, ref errorCode, ref errorMessage);
        }

        /// <summary>
        /// Same lookup and InstrumentID stamping as DosinoAspirate, then Empty on the found
        /// control.
        /// </summary>
        internal void DosinoEmpty(TimeProgramEntry timeProgramEntry, LogHelpers.LogExecutionType logExecutionType, LogHelpers.LogActionType logActionType, ref ELogErrorCodes errorCode, ref string errorMessage)
        {
            var dos = GetDosinoControl(timeProgramEntry.Index, out Dosino dosino);

            if (dos != null && dosino != null)
            {
                timeProgramEntry.InstrumentID = flamingoInstrumentControl.InstrumentID;
                dos.Empty(timeProgramEntry, logExecutionType, logActionType, ref errorCode, ref errorMessage);
            }
            else
            {
                Debug.LogError(Debug.BitFlags.LOG_FUNC_ENTRY, "Dosino control does not exist");
            }
        }

        /// <summary>
        /// Send the command to the dosino to fill the cylinder
        /// </summary>
        /// <param name="directCommand"></param>
        internal void DosinoFill(DirectCommand directCommand, LogHelpers.LogExecutionType logExecutionType, LogHelpers.LogActionType logActionType, ref ELogErrorCodes errorCode, ref string errorMessage)
        {
            // Same entry construction as the other actions; a DosinoFillingRate parameter becomes
            // FillingRate.
            var timeProgramEntry = new TimeProgramEntry
            {
                Command = "DosinoFill",
                Index = directCommand.Index,
                DeviceNum = DeviceNum,
                DeviceID = directCommand.DeviceID,
                Parameters = GetDosinoTimeProgramEntryParameters(directCommand)
            };

            DosinoFill(timeProgramEntry, logExecutionType, logActionType, ref errorCode, ref errorMessage);
        }

        /// <summary>
        /// Same lookup and InstrumentID stamping as DosinoAspirate, then Fill on the found control.
        /// </summary>
        internal void DosinoFill(TimeProgramEntry timeProgramEntry, LogHelpers.LogExecutionType logExecutionType, LogHelpers.LogActionType logActionType, ref ELogErrorCodes errorCode, ref string errorMessage)
        {
            var dos = GetDosinoControl(timeProgramEntry.Index, out Dosino dosino);

            if (dos != null && dosino != null)
            {
                timeProgramEntry.InstrumentID = flamingoInstrumentControl.InstrumentID;
                dos.Fill(timeProgramEntry, logExecutionType, logActionType, ref errorCode, ref errorMessage);
            }
            else
            {
                Debug.LogError(Debug.BitFlags.LOG_FUNC_ENTRY, "Dosino control does not exist");
            }
        }

        /// <summary>
        /// Send the command to the dosino to go to exchange position
        /// </summary>
        /// <param name="directCommand"></param>
        public void DosinoMoveToExchangePosition(DirectCommand directCommand, LogHelpers.LogExecutionType logExecutionType, LogHelpers.LogActionType logActionType, ref ELogErrorCodes errorCode, ref string errorMessage)
        {
            // Here the lookup comes before the entry is built, and Index and DeviceID are taken
            // from the found Dosino rather than from the command; InstrumentID is the live
            // instrument's.
            var dos = GetDosinoControl(directCommand.Index, out Dosino dosino);

            if (dos != null && dosino != null)
            {
                var timeProgramEntry = new TimeProgramEntry
                {
                    Command = "DosinoMoveToExchangePosition",
                    InstrumentID = flamingoInstrumentControl.InstrumentID,
                    Index = dosino.Index,
                    DeviceNum = DeviceNum,
                    DeviceID = dosino.DeviceID,
                    Parameters = GetDosinoTimeProgramEntryParameters(directCommand)
                };
                dos.ExchangePosition(timeProgramEntry, logExecutionType, logActionType, ref errorCode, ref errorMessage);
            }
            else
            {
                Debug.LogErrorFormat(Debug.BitFlags.LOG_FUNC_ENTRY, "{0}: {1}", "DosinoMoveToExchangePosition", "Dosino control does not exist");
            }
        }

        /// <summary>
        /// Send the command to the dosino to get the piston position
        /// </summary>
        /// <param name="index"></param>
        public void DosinoPistonPosition(int index)
        {
            // Same pattern as DosinoCockPosition: a minimal entry from the stored Dosino, then the
            // piston position raised synchronously as an Integer event.
            var dos = GetDosinoControl(index, out Dosino dosino);

            if (dos != null && dosino != null)
            {
                var timeProgramEntry = new TimeProgramEntry
                {
                    InstrumentID = dosino.InstrumentID,
                    DeviceID = dosino.DeviceID,
                    Index = dosino.Index
                };
                var pistonPosition = dos.PistonPosition(timeProgramEntry);

                var args = new DosinoStatusChangedEventArgs
                {
                    Index = dosino.Index,
                    Type = ItemValueType.Integer,
                    DeviceId = dosino.DeviceID,
                    Value = pistonPosition,
                    ItemId = DosinoPropertyEnum.PistonPosition
                };

                RaiseDosinoStatusChanged(args);
            }
            else
            {
                Debug.LogErrorFormat(Debug.BitFlags.LOG_FUNC_ENTRY, "{0}: {1}", "DosinoPistonPosition", "Dosino control does not exist");
            }
        }

        /// <summary>
        /// Send the command to the dosino to Prepare for processing
        /// </summary>
        /// <param name="directCommand"></param>
        internal void DosinoPrepare(DirectCommand directCommand, LogHelpers.LogExecutionType logExecutionType, LogHelpers.LogActionType logActionType, ref ELogErrorCodes errorCode, ref string errorMessage)
        {
            // Same entry construction as the other actions; the control's Prepare carries it out.
            var timeProgramEntry = new TimeProgramEntry
            {
                Command = "DosinoPrepare",
                Index = directCommand.Index,
                DeviceNum = DeviceNum,
                DeviceID = directCommand.DeviceID,
                Parameters = GetDosinoTimeProgramEntryParameters(directCommand)
            };
            DosinoPrepare(timeProgramEntry, logExecutionType, logActionType, ref errorCode, ref errorMessage);
        }


        /// <summary>
        /// Same lookup and InstrumentID stamping as DosinoAspirate, then Prepare on the found
        /// control.
        /// </summary>
        internal void DosinoPrepare(TimeProgramEntry timeProgramEntry, LogHelpers.LogExecutionType logExecutionType, LogHelpers.LogActionType logActionType, ref ELogErrorCodes errorCode, ref string errorMessage)
        {
            var dos = GetDosinoControl(timeProgramEntry.Index, out Dosino dosino);

            if (dos != null && dosino != null)
            {
                timeProgramEntry.InstrumentID = flamingoInstrumentControl.InstrumentID;
                dos.Prepare(timeProgramEntry, logExecutionType, logActionType, ref errorCode, ref errorMessage);
            }
            else
            {
                Debug.LogError(Debug.BitFlags.LOG_FUNC_ENTRY, "Dosino control does not exist");
            }
        }

        /// <summary>
        /// Send the command to the dosino to get the serial number of the dosino
        /// </summary>
        /// <param name="index"></param>
        public void DosinoSerialNumber(int index)
        {
            // Reports the serial number cached on the Dosino object as a String event; the device
            // is not queried.
            var dos = GetDosinoControl(index, out Dosino dosino);
            if (dos != null && dosino != null)
            {
                var args = new DosinoStatusChangedEventArgs
                {
                    Index = dosino.Index,
                    Type = ItemValueType.String,
                    DeviceId = dosino.DeviceID,
                    Value = dosino.SerialNumber,
                    ItemId = DosinoPropertyEnum.SerialNumber
                };

                RaiseDosinoStatusChanged(args);
            }
            else
            {
                Debug.LogErrorFormat(Debug.BitFlags.LOG_FUNC_ENTRY, "{0}: {1}", "DosinoSerialNumber", "Dosino control does not exist");
            }
        }

        /// <summary>
        /// Send the command to the dosino to get the status of the dosino
        /// </summary>
        /// <param name="index"></param>
        public void DosinoStatus(int index)
        {
            // The control's raw status is cast to DeviceState and raised with type Enum, so the
            // event carries the enum value rather than the integer.
            var dos = GetDosinoControl(index, out Dosino dosino);

            if (dos != null && dosino != null)
            {
                var status = (DeviceState)dos.Status();

                var args = new DosinoStatusChangedEventArgs
                {
                    Index = dosino.Index,
                    Type = ItemValueType.Enum,
                    DeviceId = dosino.DeviceID,
                    Value = status,
                    ItemId = DosinoPropertyEnum.Status
                };

                RaiseDosinoStatusChanged(args);
            }
            else
            {
                Debug.LogErrorFormat(Debug.BitFlags.LOG_FUNC_ENTRY, "{0}: {1}", "DosinoStatus", "Dosino control does not exist");
            }
        }

        /// <summary>
        /// Send the command to the dosino to stop current operation
        /// </summary>
        /// <param name="directCommand"></param>
        public void DosinoStop(DirectCommand directCommand, LogHelpers.LogExecutionType logExecutionType, ref string errorMessage)
        {
            // Stops only the control matching the command's Index; the command's Params are not
            // read.
            var dos = GetDosinoControl(directCommand.Index, out Dosino dosino);

            if (dos != null && dosino != null)
            {
                dos.Stop(logExecutionType, ref errorMessage);
            }
            else
            {
                Debug.LogErrorFormat(Debug.BitFlags.LOG_FUNC_ENTRY, "{0}: {1}", "DosinoStop", "Dosino control does not exist");
            }
        }

        /// <summary>
        /// Stops all the dosinos in the dosino list
        /// </summary>
        public void StopDosinos(LogHelpers.LogExecutionType logExecutionType, ref string errorMessage)
        {
            // Every control receives the same errorMessage reference, so each Stop call sees
            // whatever earlier calls left in it; an empty list does nothing.
            foreach (var dos in this.dosinoList)
            {
                dos.Stop(logExecutionType, ref errorMessage);
            }
        }

        /// <summary>
        /// Send the command to the dosino to get the volume of the dosing cylinder
        /// </summary>
        /// <param name="index"></param>
        public void DosinoVolume(int index)
        {
            var dos = GetDosinoControl(index, out Dosino dosino);

            if (dos != null && dosino != null)
            {
                // Unlike DosinoCylinderVolume, this asks the control for the current volume,
                // passing the live InstrumentID with the Dosino's DeviceID and Index.
                var volume = dos.Volume(flamingoInstrumentControl.InstrumentID, dosino.DeviceID, dosino.Index);

                // Negative readings are clamped, e.g. -0.05 is reported as 0.0; zero and positive
                // values pass through unchanged and are raised as Float.
                if (volume < 0)
                {
                    volume = 0.0;
                }

                var args = new DosinoStatusChangedEventArgs
                {
                    Index = dosino.Index,
                    Type = ItemValueType.Float,
                    DeviceId = dosino.DeviceID,
                    Value = volume,
                    ItemId = DosinoPropertyEnum.Volume
                };

                RaiseDosinoStatusChanged(args);
            }
            else
            {
                Debug.LogErrorFormat(Debug.BitFlags.LOG_FUNC_ENTRY, "{0}: {1}", "DosinoVolume", "Dosino control does not exist");
            }
        }

        /// <summary>
        /// Ends the sequence (ex. Batch)
        /// </summary>
        public void EndSequence()
        {
        }

        /// <summary>
        /// Gets the live instrument configuration.
        /// </summary>
        public Instrument GetLiveInstrumentConfiguration(int deviceNumber, string serialNumberHex)
        {
            // serialNumberHex is read as base 16, e.g. "1F4" becomes 500; a string that is not
            // hexadecimal makes Convert.ToInt32 throw, and nothing in this method catches it.
            var instrument = (Instrument)null;
            var serialNumber = Convert.ToInt32(serialNumberHex, 16);
            Debug.Log(Debug.BitFlags.LOG_FUNC_ENTRY, string.Format("serialNumberHex={0}, serialNumber={1}", serialNumberHex, serialNumber));

            // Opens the connection with the converted number; if Open fails, null is returned
            // instead of an Instrument.
            var opened = Open(serialNumber);

            if (opened)
            {
                // The values come from the properties Open has just refreshed and from the sample
                // processor's MsbDevices.
                instrument = new Instrument
                {
                    FirmwareReplyType = FirmwareReplyType,
                    RackCode = RackCode,
                    Stirrer = HasStirrer,
                    MsbDevices = flamingoInstrumentControl.SampleProcessor.MsbDevices
                };
            }
            return instrument;
        }

        /// <summary>
        /// Checks if device is ready for injection
        /// </summary>
        public EDeviceReadyForInjection IsDeviceReadyForInjection()
        {
            // Reports Ready without querying the instrument or the connection state.
            return EDeviceReadyForInjection.Ready;
        }

        /// <summary>
        /// Initialize
        /// </summary>
        public bool InitializeDevice(out string errorMessage)
        {
            Debug.Log(Debug.BitFlags.LOG_FUNC_ENTRY, string.Empty);
            var result = true;
            errorMessage = string.Empty;

            // Steps run in this order: Open, read the SP configuration, compare it with
            // configDataObject, and only then build the dosino controls. A failed Open returns
            // false with errorMessage still empty; a failed comparison returns false with the
            // accumulated comparison messages.
            if (configDataObject == null)
            {
                Debug.LogError(Debug.BitFlags.LOG_FUNC_ENTRY, "configDataObject == null");
                return false;
            }

            // SerialNumber is parsed as a decimal integer here, unlike the hexadecimal string
            // GetLiveInstrumentConfiguration takes; a non-numeric value throws FormatException out
            // of this method.
            var serialNumber = int.Parse(configDataObject.SerialNumber);

            result = Open(serialNumber);

            if (result)
            {
                flamingoInstrumentControl.GetSpConfiguration();

                result = CompareConfiguration(configDataObject, out errorMessage);
            }

            if (!result)
            {
                return false;
            }

            Debug.Log(Debug.BitFlags.LOG_FUNC_ENTRY, "Create new instance of icControl");
            // Dosino controls are built only after the configuration check passed, so a mismatch
            // leaves dosinoList untouched and dosino commands find no control.
            InitDosinos(flamingoInstrumentControl);

            return true;
        }

        /// <summary>
        /// Open connection with the device
        /// </summary>
        /// <param name="serialNumber"></param>
        public bool Open(int serialNumber)
        {
            Debug.Log(Debug.BitFlags.LOG_FUNC_ENTRY, string.Format("serialNumber={0}", serialNumber));

            var result = true;

            // The InstrumentControl is created only when none exists, with a pipe connection and a
            // new SampleProcessor; later calls reuse it.
            if (flamingoInstrumentControl == null)
            {
                flamingoInstrumentControl = new InstrumentControl
                {
                    ConnectionType = Configuration.Dictionary.Configuration.ConnectionType.Pipe,
                    SampleProcessor = new SampleProcessor()
                };
            }

            // Handlers are attached before Init, so a ConnectionChanged event raised during Init
            // or the wait below already updates localConnectionState.
            flamingoInstrumentControl.SampleProcessor.StatusChanged += SampleProcessor_StatusChanged;
            flamingoInstrumentControl.SampleProcessor.InstrumentStateChanged += SampleProcessor_InstrumentStateChanged;
            flamingoInstrumentControl.SampleProcessor.ConnectionChanged += SampleProcessor_ConnectionChanged;

            // Init starts the connection for the given serial number; WaitForConnect then blocks
            // the calling thread for up to 180 seconds.
            flamingoInstrumentControl.SampleProcessor.Init(serialNumber);

            var waitSeconds = 180;

            Debug.LogFormat(Debug.BitFlags.LOG_FUNC_ENTRY, string.Format("WaitForConnect({0} sec)", waitSeconds));

            // Device type, rack code and stirrer are read only after a connection; on timeout
            // those properties keep the values of an earlier Open or their defaults.
            if (flamingoInstrumentControl.SampleProcessor.WaitForConnect(waitSeconds))
            {
                Debug.LogFormat(Debug.BitFlags.LOG_FUNC_ENTRY, string.Format("Ready waiting for Connect({0} sec)", waitSeconds));

                FirmwareReplyType = flamingoInstrumentControl.SampleProcessor.GetDeviceTypeAssembly();
                RackCode = flamingoInstrumentControl.SampleProcessor.RackCode;

                string stirrerType;
                var returnValue = flamingoInstrumentControl.SampleProcessor.GetStirrerType(out stirrerType);

                // If the stirrer query fails, HasStirrer is set to false rather than kept from a
                // previous Open.
                if (returnValue == OEMInterface.ReturnState.Ok)
                {
                    // A stirrer type of "0" (or no value) marks an empty slot.
                    HasStirrer = !string.IsNullOrEmpty(stirrerType) && stirrerType != "0";
                }
                else
                {
                    Debug.LogError(Debug.BitFlags.LOG_FUNC_ENTRY, string.Format("GetStirrerType returned {0}", returnValue));
                    HasStirrer = false;
                }
                Debug.Log(Debug.BitFlags.LOG_FUNC_ENTRY, "FirmwareReplyType=" + FirmwareReplyType);
            }
            else
            {
                Debug.LogError(Debug.BitFlags.LOG_FUNC_ENTRY, string.Format("Could not connect to sample processor within {0} seconds", waitSeconds));
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Switch the Peristaltic Pump On or Off
        /// </summary>
        public bool PeristalticPumpOnOff(bool on, int rate)
        {
            Debug.Log(Debug.BitFlags.LOG_FUNC_ENTRY, string.Empty);
            var returnValue = OEMInterface.ReturnState.CommError;
            try
            {
                // returnValue starts at CommError, so a missing connection (the exception below is
                // caught) or any other exception yields false; only an Ok result from the pump
                // yields true. Failing results are logged but not raised as events.
                if (localConnectionState == RunTimeEventsArgs.ConnectionState.Connected)
                {
                    returnValue = flamingoInstrumentControl.SampleProcessor.PeristalticPumpOnOff(on, rate);

                    if (returnValue != OEMInterface.ReturnState.Ok)
                    {
                        Debug.LogError(Debug.BitFlags.LOG_FUNC_ENTRY, string.Format(
                                           "PeristalticPumpOnOff returned {0}", returnValue));
                    }
                }
                else
                {
                    throw new Exception("Instrument not connected");
                }
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(Debug.BitFlags.LOG_FUNC_ENTRY, "{0}", ex);
            }
            return returnValue == OEMInterface.ReturnState.Ok;
        }

        /// <summary>
        /// Setup the Peristaltic Pump pumping rate
        /// </summary>
        /// <param name="rate"></param>
        public OEMInterface.ReturnState PeristalticPumpRate(int rate)
        {
            Debug.Log(Debug.BitFlags.LOG_FUNC_ENTRY, string.Empty);
            var returnValue = OEMInterface.ReturnState.CommError;
            try
            {
                // Returns the pump's own result when connected and CommError otherwise; unlike
                // PeristalticPumpOnOff, a non-Ok result is returned but not logged.
                if (localConnectionState == RunTimeEventsArgs.ConnectionState.Connected)
                {

                    returnValue = flamingoInstrumentControl.SampleProcessor.PeristalticPumpRate(rate);
                }
                else
                {
                    throw new Exception("Instrument not connected");
                }
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(Debug.BitFlags.LOG_FUNC_ENTRY, "{0}", ex);
            }

            return returnValue;
        }

        /// <summary>
        /// Initializes the rack beside the arm
        /// </summary>
        /// <param name="index"></param>
        public void RackInitialize(int index)
        {
            Debug.Log(Debug.BitFlags.LOG_FUNC_ENTRY, string.Empty);
            // No connection check here: the initialize request is sent, a RackInitialize status
            // with Value false goes out synchronously, and the rack position is then requested,
            // whose value arrives later through the thread-pool broadcast in RequestPropertyValue.
            flamingoInstrumentControl.SampleProcessor.RackInitialize();
            var args = new SpStatusChangedEventArgs
            {
                SPProperty = SPProperty.RackInitialize,
                Type = ItemValueType.Integer,
                Value = false,
                Index = index
            };
            RaiseManualControlStatusChanged(args);
            RequestPropertyValue(index, SPProperty.RackPosition);
        }

        /// <summary>
        /// Scans one or more lines of the remote box for one high signal, and returns immediately
        /// </summary>
        /// <param name="cancellationToken">The co-operative cancellation token to use.</param>
        /// <param name="index">1-based index of the remote box</param>
        /// <param name="inputSignal">
        /// Identifies which inputs that are being monitored and to what level, input number and level presented as a comma-separated string
        /// For example, "2,1" means line 2 reporting High (when the scan expects line 2 high)
        /// Multiple inputs with different levels can be requested simultaniously, to request input 1 low and input 2 high: "1,2,2,1"
        /// Format: "{Line number},{0=low/1=high},{Line number},{0=low/1=high},...";
        /// </param>
        /// <param name="timeout">The timeout in seconds</param>
        /// <returns>True if successful, otherwise false.</returns>
        public bool RemoteBoxScanLines(CancellationToken cancellationToken, int index, string inputSignal, int timeout)
        {
            Debug.Log(Debug.BitFlags.LOG_FUNC_ENTRY, string.Format("index={0}, inputSignal={1}, timeout={2}", index, inputSignal, timeout));
            var result = false;

            try
            {
                // Returns false when no SampleProcessor exists or when the call throws, including
                // when Open never ran, so a false result does not distinguish a failed scan from a
                // missing connection. The cancellation token and timeout are passed to the sample
                // processor unchanged.
                if (flamingoInstrumentControl.SampleProcessor != null)
                    result = flamingoInstrumentControl.SampleProcessor.RemoteBoxScanLines(cancellationToken, index, inputSignal, timeout);
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(Debug.BitFlags.LOG_FUNC_ENTRY, "{0}", ex);
            }
            return result;
        }

        /// <summary>
        /// Sets the lines low>high>low or high>low>high with within the same command
        /// </summary>
        /// <param name="index">1-based index of the remote box</param>
        /// <param name="mask">Defines the number of lines to trigger, 1=1line, 3=2lines , </param>
        /// <param name="level">Defines the level to be reached, eg: 3=11=both levels high, 1 = level1 High level2 Low, ...</param>
        /// <param name="pulse">Set this to zero in order to control all lines individually, otherwise check the Methode OEM documentation</param>
        public void RemoteBoxSetLines(int index, int mask, int level, int pulse)
        {
            Debug.Log(Debug.BitFlags.LOG_FUNC_ENTRY, string.Format("index={0}, mask={1}, level={2}, pulse={3}", index, mask, level, pulse));

            try
            {
                if (flamingoInstrumentControl.SampleProcessor != null)
                    flamingoInstrumentControl.SampleProcessor.RemoteBoxSetLines(index, mask, level, pulse);
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(Debug.BitFlags.LOG_FUNC_ENTRY, "{0}", ex);
            }
        }

        /// <summary>
        /// Requests the status of a property.
        /// </summary>
        /// <param name="index">1-based index if required (default=0).</param>
        /// <param name="propertyId">The property identifier which decide directly whether an index is required or not</param>
        public void RequestPropertyValue(int index, SPProperty propertyId)
        {
            try
            {
                if (flamingoInstrumentControl.SampleProcessor != null)
                {
                    // Every request writes an integer to returnValue, which is cast to
                    // ItemValueType below and so decides how UpdateSpStatusChanged formats the
                    // value.
                    int returnValue;
                    int itemValue = 0;
                    Int64 itemValueLong = 0;
                    // Starts as an empty string and is filled by the request; the remote-box cases
                    // read into typed locals (int for inputs, Int64 for outputs) and box them into
                    // this same object.
                    object itemValueStr = string.Empty;

                    switch (propertyId)
                    {
                        case SPProperty.PeristalticPumpRate:
                            flamingoInstrumentControl.SampleProcessor.RequestPeristalticPumpRate(ref itemValueStr, out returnValue);
                            break;

                        case SPProperty.RackPosition:
                            flamingoInstrumentControl.SampleProcessor.RequestRackPosition(ref itemValueStr, out returnValue);
                            break;

                        case SPProperty.LiftPosition:
                            flamingoInstrumentControl.SampleProcessor.RequestLiftPosition(ref itemValueStr, out returnValue);
                            break;

                        case SPProperty.ArmPosition:
                            flamingoInstrumentControl.SampleProcessor.RequestArmPosition(ref itemValueStr, out returnValue);
                            break;

                        case SPProperty.RackName:
                            flamingoInstrumentControl.SampleProcessor.RequestRackName(ref itemValueStr, out returnValue);
                            break;

                        case SPProperty.Status:
                            flamingoInstrumentControl.SampleProcessor.RequestStatus(ref itemValueStr, out returnValue);
                            break;

                        case SPProperty.RemoteBoxInputs:
                            {
                                // index is used only by the remote-box requests; the other
                                // properties ignore it but still carry it in the broadcast.
                                flamingoInstrumentControl.SampleProcessor.RequestRemoteBoxDigitalInputs(index, ref itemValue, out returnValue);
                                itemValueStr = itemValue;
                            }
                            break;

                        case SPProperty.RemoteBoxOutputs:
                            {
                                flamingoInstrumentControl.SampleProcessor.RequestRemoteBoxDigitalOutputs(index, ref itemValueLong, out returnValue);
                                itemValueStr = itemValueLong;
                            }
                            break;

                        case SPProperty.TowerStirrerRate:
                            flamingoInstrumentControl.SampleProcessor.RequestTowerStirrerRate(ref itemValueStr, out returnValue);
                            break;

                        default:
                            // An unknown property throws inside the try block, so it is logged and
                            // nothing is broadcast.
                            throw new ArgumentException(string.Format("Unknown property id ({0})", propertyId));
                    }

                    // The broadcast is queued on the thread pool, so subscribers get the value
                    // after this method has returned.
                    BroadcastSpStatusChanged(index, propertyId, itemValueStr, (ItemValueType)returnValue);
                }
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(Debug.BitFlags.LOG_FUNC_ENTRY, "{0}", ex);
            }
        }

        /// <summary>
        /// Change peristaltic pump params
        /// </summary>
        /// <param name="directCommand"></param>
        public ReturnState SetPeristalticPumpParams(DirectCommand directCommand, LogExecutionType logExecutionType)
        {
            var returnState = ReturnState.InvalidAction;
            // With no parameters or no connection, InvalidAction is returned without a device call
            // and without any log event.
            if (directCommand.Params != null && directCommand.Params.Count > 0
                && localConnectionState == RunTimeEventsArgs.ConnectionState.Connected)
            {
                var onOff = false;
                var rate = 0;

                // Parameters are read by ID in any order; other IDs are skipped, and a missing
                // setting keeps its default of off or rate 0. Values are unboxed with direct
                // casts, so a boxed value of another type throws InvalidCastException to the
                // caller.
                foreach (var param in directCommand.Params)
                {
                    switch ((FlamingoDevicePropertySet)param.ID)
                    {
                        case FlamingoDevicePropertySet.PeristalticPumpOnOff:
                            onOff = (OnOff)param.Value == OnOff.On;
                            break;
                        case FlamingoDevicePropertySet.PeristalticPumpRate:
                            rate = (int)param.Value;
                            break;
                    }
                }

                //value for the off parameter will be ignored
                if (flamingoInstrumentControl.SampleProcessor.PeristalticPumpOnOff(onOff, rate) != OEMInterface.ReturnState.Ok)
                {
                    returnState = ReturnState.InvalidAction;
                    var executionState = ExecutionState.failed;
                    var errorCode = ELogErrorCodes.NotInserted;
                    // The message list puts "1" first and, only when switching on, the rate
                    // second, with the device name always in the same later position; the failure
                    // goes out through CustomLogError with NotInserted and the failed state.
                    var message = onOff ? LogHelper.Instance.GetParamList(null, "1", rate.ToString(), "", "", "", "", "", configDataObject.DeviceName, "")
                                        : LogHelper.Instance.GetParamList(null, "1", "", "", "", "", "", "", configDataObject.DeviceName, "");
                    var values = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");

                    var errorMessage = LogHelper.Instance.GetErrorMessage(logExecutionType,
                        onOff ? LogActionType.PeristalticPumpOn : LogActionType.PeristalticPumpOff,
                        executionState, message, values);

                    RaiseLogError(errorCode, errorMessage, errorMessage);
                }
                else
                {
                    // Success also goes through CustomLogError, with NotImplemented as the code
                    // and the succeeded state, after a synchronous PeristalticPumpRate status
                    // event carrying the rate taken from the parameters.
                    returnState = ReturnState.Ok;
                    var executionState = ExecutionState.succeeded;
                    var errorCode = ELogErrorCodes.NotImplemented;
                    RaiseStatusChanged(directCommand.Index, SPProperty.PeristalticPumpRate, ItemValueType.Integer, rate);

                    var message = onOff ? LogHelper.Instance.GetParamList(null, "1", rate.ToString(), "", "", "", "", "", configDataObject.DeviceName, "")
                                        : LogHelper.Instance.GetParamList(null, "1", "", "", "", "", "", "", configDataObject.DeviceName, "");
                    var values = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");

                    var errorMessage = LogHelper.Instance.GetErrorMessage(logExecutionType,
                        onOff ? LogActionType.PeristalticPumpOn : LogActionType.PeristalticPumpOff,
                        executionState, message, values);

                    RaiseLogError(errorCode, errorMessage, errorMessage);
                }
            }
            return returnState;
        }

        /// <summary>
        /// Sets the start parameters.
        /// </summary>
        /// <param name="methodDataObject">The method data object.</param>
        public void SetStartParameters(ConfigurationObject configurationObject, MethodDataObject methodDataObject)
        {
            Debug.Log(Debug.BitFlags.LOG_FUNC_ENTRY, string.Empty);

            // A null method throws RCFatalException to the caller; this method has no catch, while
            // the per-module setters called below catch their own exceptions.
            if (methodDataObject == null)
            {
                throw new RCFatalException("Instrument Method is empty");
            }

            SetStaticModulesStartParameters(configurationObject, methodDataObject);
        }

        /// <summary>
        /// Set Stirrer params
        /// </summary>
        /// <param name="directCommand"></param>
        public ReturnState SetStirrerParams(DirectCommand directCommand, LogExecutionType logExecutionType)
        {
            var returnState = ReturnState.InvalidAction;
            // Same gate and parameter reading as SetPeristalticPumpParams: no parameters or no
            // connection returns InvalidAction silently.
            if (directCommand.Params != null && directCommand.Params.Count > 0
                && localConnectionState == RunTimeEventsArgs.ConnectionState.Connected)
            {
                var onOff = false;
                var rate = 0;

                foreach (var param in directCommand.Params)
                {
                    switch ((FlamingoDevicePropertySet)param.ID)
                    {
                        case FlamingoDevicePropertySet.StirrerOnOff:
                            onOff = (OnOff)param.Value == OnOff.On;
                            break;
                        case FlamingoDevicePropertySet.StirrerRate:
                            rate = (int)param.Value;
                            break;
                    }
                }

                // One log event is built for both outcomes: executionState and errorCode start as
                // success and are switched to failed and Internal when the stirrer does not return
                // Ok.
                var value = flamingoInstrumentControl.SampleProcessor.TowerStirrerOnOff(onOff, rate);

                var executionState = ExecutionState.succeeded;
                var errorCode = ELogErrorCodes.NotImplemented;

                if (value != OEMInterface.ReturnState.Ok)
                {
                    //something goes wrong
                    errorCode = ELogErrorCodes.Internal;
                    executionState = ExecutionState.failed;
                }

                else
                {
                    returnState = ReturnState.Ok;
                    // The status event uses the command's Index and the rate from the parameters
                    // as sent.
                    RaiseStatusChanged(directCommand.Index, SPProperty.TowerStirrerRate, ItemValueType.Integer, rate);
                }

                // When switching on, the rate is written with the invariant culture as the first
                // message value; when switching off no rate is included.
                var message = onOff ? LogHelper.Instance.GetParamList(null, rate.ToString(CultureInfo.InvariantCulture), "", "", "", "", "", "", configDataObject.DeviceName, "")
                                    : LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", configDataObject.DeviceName, "");
                var values = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");

                var errorMessage = LogHelper.Instance.GetErrorMessage(logExecutionType,
                    onOff ? LogActionType.StirrerOn : LogActionType.StirrerOff,
                    executionState, message, values);

                RaiseLogError(errorCode, errorMessage, errorMessage);
            }
            return returnState;
        }

        /// <summary>
        /// Sets the idle mode. This mode is entered when instrument is Idle or after Recover
        /// </summary>
        public void SetupIdleMode()
        {
        }

        /// <summary>
        /// Setup the mode for Running. This mode is when instrument has got Run command
        /// </summary>
        public void SetupRunningMode()
        {
        }

        /// <summary>
        /// Switch the Tower Stirrer On or Off
        /// </summary>
        /// <param name="on">true -> On / false -> Off</param>
        /// <param name="rate"></param>
        public void StirrerOnOff(bool on, int rate, LogExecutionType logExecutionType)
        {
            Debug.Log(Debug.BitFlags.LOG_FUNC_ENTRY, string.Format("on={0}, rate{1}", on, rate));
            try
            {
                var executionState = ExecutionState.succeeded;
                var errorCode = ELogErrorCodes.NotImplemented;

                // Unlike SetStirrerParams, a missing connection still produces a failed log event
                // (code Internal) instead of a silent return; any exception is caught and only
                // logged.
                if (localConnectionState == RunTimeEventsArgs.ConnectionState.Connected)
                {
                    var returnValue = flamingoInstrumentControl.SampleProcessor.TowerStirrerOnOff(on, rate);
                    if (returnValue != OEMInterface.ReturnState.Ok)
                    {
                        errorCode = ELogErrorCodes.Internal;
                        executionState = ExecutionState.failed;
                    }
                    else
                    {

                        // Switching off reports rate 0 whatever rate was passed, e.g. on=false,
                        // rate=300 reports 0, while on=true, rate=300 reports 300; the event
                        // always uses index 0.
                        int setRate = !on ? 0 : rate; //otherwise send rate factor = 0 for performing board

                        RaiseStatusChanged(0, SPProperty.TowerStirrerRate, ItemValueType.Integer, setRate);
                    }
                }
                else
                {
                    errorCode = ELogErrorCodes.Internal;
                    executionState = ExecutionState.failed;
                }

                var message = on ? LogHelper.Instance.GetParamList(null, rate.ToString(CultureInfo.InvariantCulture), "", "", "", "", "", "", configDataObject.DeviceName, "")
                                 : LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", configDataObject.DeviceName, "");
                var values = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");

                var errorMessage = LogHelper.Instance.GetErrorMessage(logExecutionType,
                    on ? LogActionType.StirrerOn : LogActionType.StirrerOff,
                    executionState, message, values);

                RaiseLogError(errorCode, errorMessage, errorMessage);

            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(Debug.BitFlags.LOG_FUNC_ENTRY, "{0}", ex);
            }
        }

        /// <summary>
        /// Gets the program version.
        /// </summary>
        public string GetProgramVersion()
        {
            Debug.Log(Debug.BitFlags.LOG_FUNC_ENTRY, string.Empty);
            try
            {
                // Returns an empty string when not connected or when the query throws, so callers
                // cannot tell those cases from an empty version.
                if (localConnectionState == RunTimeEventsArgs.ConnectionState.Connected)
                {
                    return flamingoInstrumentControl.SampleProcessor.GetProgramVersion();
                }
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(Debug.BitFlags.LOG_FUNC_ENTRY, "{0}", ex);
            }
            return string.Empty;
        }

        /// <summary>
        /// Switches the tower to specific depth
        /// </summary>
        /// <param name="depth"></param>
        public OEMInterface.ReturnState TowerLift(int depth)
        {
            Debug.Log(Debug.BitFlags.LOG_FUNC_ENTRY, string.Empty);
            // TowerLift, TowerMove and TowerSwing pass straight through with no connection check
            // or exception handling; the result is the sample processor's own ReturnState.
            return flamingoInstrumentControl.SampleProcessor.TowerLift(depth);
        }

        /// <summary>
        /// Moves the tower to specific position (1..10)
        /// </summary>
        /// <param name="rackPosition"></param>
        public OEMInterface.ReturnState TowerMove(int rackPosition)
        {
            Debug.Log(Debug.BitFlags.LOG_FUNC_ENTRY, string.Empty);
            // Passes the rack position to the sample processor unchanged and returns its result.
            return flamingoInstrumentControl.SampleProcessor.TowerMove(rackPosition);
        }

        /// <summary>
        /// Moves the tower to specific angle (0..90)
        /// </summary>
        /// <param name="angle"></param>
        public OEMInterface.ReturnState TowerSwing(double angle)
        {
            Debug.Log(Debug.BitFlags.LOG_FUNC_ENTRY, string.Format("angle={0}", angle));
            // Passes the angle to the sample processor unchanged and returns its result.
            return flamingoInstrumentControl.SampleProcessor.TowerSwing(angle);
        }
        #endregion

        #region Private Methods
        #region FlamingoInstrumentManager Event handlers
        protected virtual void RaiseDosinoStatusChanged(DosinoStatusChangedEventArgs e)
        {
            // The Raise methods invoke their event synchronously on the calling thread through a
            // null-conditional call, so having no subscriber is not an error.
            DosinoStatusChangedEvent?.Invoke(this, e);
        }

        protected virtual void RaiseDosinoStateChanged(IcStateChangedEventArgs e)
        {
            DosinoStateChangedEvent?.Invoke(this, e);
        }

        protected virtual void RaiseManualControlStatusChanged(SpStatusChangedEventArgs e)
        {
            ManualControlStatusChangedEvent?.Invoke(this, e);
        }

        protected virtual void RaiseStateChanged(object sender, StateNotificationEventArgs e)
        {
            // Passes the original sender through instead of this, so subscribers see the object
            // that raised the sample-processor event.
            StateChangedEvent?.Invoke(sender, e);
        }

        protected virtual void RaiseStatusChanged(SpStatusChangedEventArgs e)
        {
            StatusChangedEvent?.Invoke(this, e);
        }

        protected void RaiseLogError(ELogErrorCodes errorCode, string errorMessageInLocalLanguage, string errorMessageInEnglish, bool timeout = false)
        {
            // CustomLogError carries successes as well as failures; DeviceNum and the timeout flag
            // travel with each message, and the callers here pass the same text as both language
            // variants.
            CustomLogError?.Invoke(errorCode, errorMessageInLocalLanguage, errorMessageInEnglish, DeviceNum, timeout);
        }

        private void RaiseInstrumentFailed()
        {
            Debug.Log(Debug.BitFlags.LOG_FUNC_ENTRY, string.Empty);
            // Reports a fixed integer status value for index FlamingoDeviceID through
            // StatusChangedEvent; it is called when applying start parameters throws.
            RaiseStatusChanged(
                new SpStatusChangedEventArgs
                {
                    Index = FlamingoDeviceID,
                    SPProperty = SPProperty.Status,
                    Value = 36,
                    Type = ItemValueType.Integer
                }
             );
        }

        private void RaiseStatusChanged(int index, SPProperty spProperty, ItemValueType itemValueType, object value)
        {
            // Wraps the raw value without formatting, unlike UpdateSpStatusChanged, which converts
            // values to strings, so Value is an object or a string depending on the path.
            var args = new SpStatusChangedEventArgs
            {
                Index = index,
                SPProperty = spProperty,
                Type = itemValueType,
                Value = value
            };
            RaiseStatusChanged(args);
        }

        #endregion

        #region Event Handlers

        private void SampleProcessor_ConnectionChanged(object sender, RunTimeEventsArgs.ConnectionChangedEventArgs e)
        {
            Debug.Log(Debug.BitFlags.LOG_FUNC_ENTRY, string.Format(
                "Error={0}, ConnectionState={1}", e.Error, e.ConnectionState));
            // The stored state is updated before subscribers are told, so a subscriber that calls
            // back into a command already sees the new state.
            this.localConnectionState = e.ConnectionState;

            ConnectionChanged?.Invoke(sender, e);
        }

        private void SampleProcessor_InstrumentStateChanged(object sender, StateNotificationEventArgs e)
        {
            Debug.Log(Debug.BitFlags.LOG_FUNC_ENTRY, string.Format(
                "ErrorCode={0}, Status={1}", e.Description, e.Status));

            // Only logs here; forwarding happens on a thread-pool thread in OnStateChanged.
            OnStateChanged(sender, e);
        }

        private void SampleProcessor_StatusChanged(object sender, SpStatusChangedEventArgs e)
        {
            // Status values are logged as OEMDeviceState, the listed properties are logged raw.
            // Any other property throws ArgumentOutOfRangeException before the event is forwarded,
            // so it reaches no subscriber and the exception returns to whoever raised
            // StatusChanged.
            switch (e.SPProperty)
            {
                case SPProperty.Status:
                    Debug.Log(Debug.BitFlags.LOG_FUNC_ENTRY, string.Format(
                        "Index={0}, SPProperty={1}, Value={2}", e.Index, e.SPProperty, (OEMDeviceState)e.Value));
                    break;

                case SPProperty.Unknown:
                case SPProperty.PeristalticPumpRate:
                case SPProperty.RackPosition:
                case SPProperty.LiftPosition:
                case SPProperty.ArmPosition:
                case SPProperty.RackName:
                case SPProperty.TowerStirrerRate:
                case SPProperty.CylinderVolume:
                case SPProperty.DosedVolume:
                case SPProperty.DosingRate:
                case SPProperty.DosinoStatus:
                case SPProperty.CockPosition:
                case SPProperty.PistonPosition:
                case SPProperty.RemoteBoxOutputs:
                case SPProperty.RemoteBoxInputs:
                    Debug.Log(Debug.BitFlags.LOG_FUNC_ENTRY, string.Format(
                        "Index={0}, SPProperty={1}, Value={2}", e.Index, e.SPProperty, e.Value));
                    break;

                default:
                    throw new ArgumentOutOfRangeException();
            }

            // Forwarded unchanged and synchronously, unlike values requested through
            // RequestPropertyValue.
            RaiseStatusChanged(e);
        }

        #endregion
        /// <summary>
        /// Sets the start parameters for the peristaltic pump.
        /// </summary>
        /// <param name="methodDataObject">The method data object.</param>
        /// <param name="peristalticPump">The _peristaltic pump.</param>
        private void SetPeristalticPumpStartParams(MethodDataObject methodDataObject, InstrumentsInstrumentModulesModule peristalticPump)
        {
            Debug.Log(Debug.BitFlags.LOG_FUNC_ENTRY, string.Empty);

            try
            {
                OnOff onOff;
                int rate;

                // Only the module with Index 0 is set from the method; any other index returns
                // without a command. When the method has the pump off, the rate is forced to 0,
                // e.g. PerPumpOn false with PerPumpRate 50 sends off with rate 0.
                if (peristalticPump.Index == 0)
                {
                    onOff = methodDataObject.PeristalticPump.PerPumpOn ? OnOff.On : OnOff.Off;
                    rate = onOff == OnOff.Off ? 0 : methodDataObject.PeristalticPump.PerPumpRate;
                }
                else
                {
                    //currently no peristaltic pump params are in method so it does not matter if PerPump ModuleNr is not 0
                    return;
                }

                // SetPeristalticPumpParams reads these by ID, so their order here does not matter,
                // and it does not read the command name.
                var commandParams = new List<CommandParam>
                {
                    new CommandParam((int)FlamingoDevicePropertySet.PeristalticPumpRate, rate, CommandParam.ParamValueType.Integer),
                    new CommandParam((int)FlamingoDevicePropertySet.PeristalticPumpOnOff, onOff, CommandParam.ParamValueType.Enum)
                };
                var command = "SetPeristalticPumpOff";

                if (onOff == OnOff.On)
                {
                    command = "SetPeristalticPumpOn";
                }

                var directCommand = new DirectCommand(Guid.Empty, command, 0, peristalticPump.Index, commandParams);

                // Runs through the same path as a direct command, including its connection check,
                // so without a connection InvalidAction comes back and is logged here.
                var returnState = SetPeristalticPumpParams(directCommand, LogExecutionType.MethodStartParameters);
                if (returnState != ReturnState.Ok)
                {
                    Debug.LogError(Debug.BitFlags.LOG_FUNC_ENTRY, string.Format(
                        "SetPeristalticPumpStartParams ({0}) : {1}", onOff, returnState));
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and turned into an instrument-failed status event instead
                // of reaching SetStartParameters.
                Debug.LogError(Debug.BitFlags.LOG_FUNC_ENTRY, ex.Message);
                RaiseInstrumentFailed();
            }
        }

        private void SetStaticModulesStartParameters(ConfigurationObject configurationObject, MethodDataObject methodDataObject)
        {
            // The instrument definition is looked up by the firmware reply type in the passed
            // configuration; every module named PerPump gets its start parameters, in list order.
            var instrument = InstrumentConfigurationsHelper.GetInstrumentByFirmwareReplyType(configurationObject.Instrument.FirmwareReplyType);

            if (instrument.Modules.Module.Exists(mod => mod.Name == "PerPump"))
            {
                var perPumps = instrument.Modules.Module.FindAll(mod => mod.Name == "PerPump");

                foreach (var perPump in perPumps)
                {
                    SetPeristalticPumpStartParams(methodDataObject, perPump);
                }
            }

            // A null Stirrer setting counts as false, so no stirrer command is sent.
            if (configurationObject.Stirrer.GetValueOrDefault())
            {
                SetStirrerStartParams(methodDataObject);
            }
        }

        /// <summary>
        /// Sets the start parameters for the stirrer.
        /// </summary>
        /// <param name="methodDataObject">The method data object.</param>
        private void SetStirrerStartParams(MethodDataObject methodDataObject)
        {
            Debug.Log(Debug.BitFlags.LOG_FUNC_ENTRY, string.Empty);

            try
            {
                // Rate is forced to 0 when the method has the stirrer off; the parameters then go
                // through SetStirrerParams, which needs a connection and logs the outcome as
                // MethodStartParameters.
                var onOff = methodDataObject.Stirrer.StirrerOn ? OnOff.On : OnOff.Off;
                var rate = onOff == OnOff.Off ? 0 : methodDataObject.Stirrer.StirrerRate;

                var commandParams = new List<CommandParam>
                {
                    new CommandParam((int)FlamingoDevicePropertySet.StirrerRate, rate, CommandParam.ParamValueType.Integer),
                    new CommandParam((int)FlamingoDevicePropertySet.StirrerOnOff, onOff, CommandParam.ParamValueType.Enum)
                };
                var command = "SetStirrerOff";

                if (onOff == OnOff.On)
                {
                    command = "SetStirrerOn";
                }

                var directCommand = new DirectCommand(Guid.Empty, command, 0, 0, commandParams);

                var returnState = SetStirrerParams(directCommand, LogExecutionType.MethodStartParameters);
                if (returnState != ReturnState.Ok)
                {
                    Debug.LogError(Debug.BitFlags.LOG_FUNC_ENTRY, string.Format(
                        "SetStirrerParams ({0}) : {1}", onOff, returnState));
                }
            }
            catch (Exception ex)
            {
                Debug.LogError(Debug.BitFlags.LOG_FUNC_ENTRY, ex.Message);
                // Exceptions are logged and turned into an instrument-failed status event instead
                // of reaching SetStartParameters.
                RaiseInstrumentFailed();
            }
        }

        /// <summary>
        /// Broadcasts the sp status changed.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="itemId">The item id.</param>
        /// <param name="value">The value.</param>
        /// <param name="type">The type.</param>
        private void BroadcastSpStatusChanged(int index, SPProperty itemId, object value, ItemValueType type)
        {
            Debug.Log(3, "start");
            // Formatting and raising happen on a thread-pool thread. This lock and the one inside
            // UpdateSpStatusChanged are the same monitor, which a thread may enter twice, so the
            // nesting does not block.
            ThreadPool.QueueUserWorkItem(c =>
            {
                lock (lockStatus)
                {
                    UpdateSpStatusChanged(index, itemId, value, type);
                }
            });
            Debug.Log(3, "end");
        }

        private bool CompareConfiguration(ConfigurationObject configurationObject, out string errorMessage)
        {
            var returnValue = true;
            errorMessage = string.Empty;
            
            try
            {
                // The three comparisons share one errorMessage and each appends its text, so a
                // single call can report several mismatches at once.
                var sysObject = flamingoInstrumentControl.GetSystemObject();

                returnValue = CompareDosUnits(configurationObject, sysObject, ref errorMessage);

                // The non-short-circuit & makes CompareRemBoxes and CompareRackCode run even after
                // an earlier failure, so their messages are still collected; returnValue only ever
                // moves from true to false.
                if (!CompareRemBoxes(configurationObject, sysObject, ref errorMessage) & returnValue)
                {
                    returnValue = false;
                }
                var icObject = flamingoInstrumentControl.GetIcObject();

                if (!CompareRackCode(configurationObject, icObject, ref errorMessage) & returnValue)
                {
                    returnValue = false;
                }
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(Debug.BitFlags.LOG_FUNC_ENTRY, "{0}", ex);
            }
            Debug.Log(Debug.BitFlags.LOG_FUNC_ENTRY, "end");
            return returnValue;
        }

        private bool CompareRackCode(ConfigurationObject configurationObject, object icObject, ref string errorMessage)
        {
            var returnValue = true;

            try
            {

                var configuredRack = configurationObject.Rack;


                // The rack code reported by the changer is parsed as an integer; if parsing fails,
                // no comparison is made and true is returned. Otherwise the code is mapped to a
                // rack name and compared with the configured name; a difference appends a
                // CompareConfigurationRack message listing the instrument's rack first and the
                // configured one second.
                if (int.TryParse(((Changer)icObject).Info.Rack.Code, out int code))
                {
                    var rack = RackMappingsHelper.GetRackByCodeType(code).name;

                    if (configuredRack != rack)
                    {
                        var values = LogHelper.Instance.GetParamList(null, rack, configuredRack, "", "", "", "", "", configDataObject.DeviceName, "");
                        var fillers = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");

                        errorMessage += LogHelper.Instance.GetErrorMessage(LogExecutionType.InstrumentInitialization,
                            LogActionType.CompareConfigurationRack, ExecutionState.failed, values, fillers);

                        returnValue = false;
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(Debug.BitFlags.LOG_FUNC_ENTRY, "{0}", ex);
            }
            return returnValue;
        }

        private bool CompareDosUnits(ConfigurationObject configurationObject, object sysObject, ref string errorMessage)
        {
            var returnValue = true;

            try
            {
                // For each configured MSB device, the dosing-unit slot at the device's Index is
                // checked first: a slot of type "0" for a device of type "800" is reported as not
                // connected, numbered by the device's position in the list (i + 1).
                var dosUnits = ((SYS)sysObject).Info.Assembly.DosUnits;
                for (var i = 0; i < configurationObject.Instrument.MsbDevices.Count; i++)
                {
                    var msbDevice = configurationObject.Instrument.MsbDevices[i];
                    var assemblyDosUnit = ((SYS)sysObject).Info.Assembly.DosUnits[msbDevice.Index];
                    if (assemblyDosUnit.type == "0" && msbDevice.Type == "800")
                    {
                        var values = LogHelper.Instance.GetParamList(null, (i + 1).ToString(), msbDevice.Type, "", "", "", "", "", configDataObject.DeviceName, "");
                        var fillers = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");

                        errorMessage += LogHelper.Instance.GetErrorMessage(LogExecutionType.InstrumentInitialization,
                            LogActionType.CompareConfigurationMSBDeviceNotConnected, ExecutionState.failed, values, fillers);

                        returnValue = false;
                    }

                    // The inner loop only acts on the slot whose position equals the device's
                    // Index and whose type is not "0". There a type mismatch is reported first,
                    // and only with matching types is the slot's ExV compared with the configured
                    // Volume; these messages are numbered by slot (j + 1), e.g. a device with
                    // Index 1 and a differing ExV gives one cylinder-volume message numbered 2.
                    for (var j = 0; j < dosUnits.Length; j++)
                    {
                        assemblyDosUnit = ((SYS)sysObject).Info.Assembly.DosUnits[j];
                        if (assemblyDosUnit.type != "0" && j == msbDevice.Index)
                        {
                            if (assemblyDosUnit.type != msbDevice.Type)
                            {
                                var values = LogHelper.Instance.GetParamList(null, (j + 1).ToString(), assemblyDosUnit.type,
                                    msbDevice.Type, "", "", "", "", configDataObject.DeviceName, "");

                                errorMessage += LogHelper.Instance.GetErrorMessage(LogExecutionType.InstrumentInitialization,
                                    LogActionType.CompareConfigurationMSBDeviceTypeDoesNotMatch, ExecutionState.failed, values, null);
                                returnValue = false;
                            }
                            else if (assemblyDosUnit.ExV != msbDevice.Volume)
                            {
                                var values = LogHelper.Instance.GetParamList(null, (j + 1).ToString(),
                                    assemblyDosUnit.ExV, msbDevice.Volume, "", "", "", "", configDataObject.DeviceName, "");
                                var fillers = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");

                                errorMessage += LogHelper.Instance.GetErrorMessage(LogExecutionType.InstrumentInitialization,
                                    LogActionType.CompareConfigurationMSBDeviceCylinderVolume, ExecutionState.failed, values, fillers);

                                returnValue = false;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An Index past the end of the slot array throws IndexOutOfRangeException, which
                // is logged here; the result so far is returned and later devices are not checked.
                Debug.LogErrorFormat(Debug.BitFlags.LOG_FUNC_ENTRY, "{0}", ex);
            }

            return returnValue;
        }

        private bool CompareRemBoxes(ConfigurationObject configurationObject, object sysObject, ref string errorMessage)
        {
            var returnValue = true;

            try
            {
                // Same checks as CompareDosUnits against the RemBox slots, with type "770" for the
                // not-connected case; there is no volume comparison, only a type-mismatch message.
                var remBoxes = ((SYS) sysObject).Info.Assembly.RemBox;

                for (var i = 0; i < configurationObject.Instrument.MsbDevices.Count; i++)
                {
                    var msbDevice = configurationObject.Instrument.MsbDevices[i];
                    var assemblyDevice = ((SYS) sysObject).Info.Assembly.RemBox[msbDevice.Index];
                    if (assemblyDevice.Type == "0" && msbDevice.Type == "770")
                    {
                        var values = LogHelper.Instance.GetParamList(null, (i + 1).ToString(), msbDevice.Type, "", "", "", "", "",
                            configDataObject.DeviceName, "");
                        var fillers = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");

                        errorMessage += LogHelper.Instance.GetErrorMessage(LogExecutionType.InstrumentInitialization,
                            LogActionType.CompareConfigurationMSBDeviceNotConnected, ExecutionState.failed, values, fillers);

                        returnValue = false;
                    }

                    for (var j = 0; j < remBoxes.Length; j++)
                    {
                        assemblyDevice = ((SYS) sysObject).Info.Assembly.RemBox[j];

                        if (assemblyDevice.Type != "0" && j == msbDevice.Index && assemblyDevice.Type != msbDevice.Type)
                        {
                            var values = LogHelper.Instance.GetParamList(null, (j + 1).ToString(), assemblyDevice.Type, msbDevice.Type,
                                "", "", "", "", configDataObject.DeviceName, "");

                            errorMessage += LogHelper.Instance.GetErrorMessage(LogExecutionType.InstrumentInitialization,
                                LogActionType.CompareConfigurationMSBDeviceTypeDoesNotMatch, ExecutionState.failed, values, null);
                            returnValue = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(Debug.BitFlags.LOG_FUNC_ENTRY, "{0}", ex);
            }

            return returnValue;
        }

        private void DisposeDevice()
        {
            // Afterwards both the list and the control are null: dosino lookups fail inside
            // GetDosinoControl and only log, while the next Open would create a new
            // InstrumentControl.
            if (dosinoList != null)
            {
                this.dosinoList.Clear();
                this.dosinoList = null;
            }

            if (this.flamingoInstrumentControl != null)
            {
                this.flamingoInstrumentControl.SampleProcessor?.Dispose();
                this.flamingoInstrumentControl.Dispose();
                this.flamingoInstrumentControl = null;
            }
            // A full collection and a wait for pending finalizers follow the release, so this call
            // blocks until those finalizers have finished.
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

        public string GetMSBDeviceSerial(int deviceId)
        {
            // Reads the serial from the sample processor's lookup by device ID with no guard here,
            // so a missing ID or a missing control fails in the caller's context.
            return flamingoInstrumentControl.SampleProcessor.msbDeviceIdDictionary[deviceId];
        }

        private DosinoControl GetDosinoControl(int index, out Dosino dosino)
        {
            Debug.Log(Debug.BitFlags.LOG_FUNC_ENTRY, string.Format("index={0}", index));
            DosinoControl dosinoControl = null;
            dosino = null;

            try
            {
                // The control is matched by Index, then the Dosino inside it by the same Index,
                // and callers need both to be non-null. The Dosino can be missing even when a
                // control exists, because InitDosinos stores whatever configuration matched;
                // exceptions, such as from a null dosinoList after Dispose, are logged and leave
                // the results as found so far.
                dosinoControl = this.dosinoList.Find(dos => dos.Index == index);

                dosino = dosinoControl?.Dosinos.Find(dos => dos.Index == index);
            }
            catch (Exception ex)
            {
                Debug.LogError(Debug.BitFlags.LOG_FUNC_ENTRY, ex.Message);
            }
            return dosinoControl;
        }

        private List<TimeProgramEntryParameter> GetDosinoTimeProgramEntryParameters(DirectCommand directCommand)
        {
            // Converts each DirectCommand parameter into a Name/Value string pair by its
            // VirgoDevicePropertySet ID; an ID not listed still adds a parameter, with Name and
            // Value at their defaults.
            var parameters = new List<TimeProgramEntryParameter>();

            foreach (var cmdParam in directCommand.Params)
            {
                var parameter = new TimeProgramEntryParameter();

                switch ((VirgoDevicePropertySet)cmdParam.ID)
                {
                    case VirgoDevicePropertySet.DosinoPort:
                        //port. I or II,1 or 2
                        parameter.Name = "Port";
                        // The int cast unboxes directly, so a value boxed as another numeric type
                        // throws InvalidCastException; integers are written without a culture,
                        // which for whole numbers gives plain digits.
                        parameter.Value = ((int)cmdParam.Value).ToString();
                        break;
                    // The name is DosingRate only when the DirectCommand's Command is
                    // "DosinoDose", otherwise Rate.
                    case VirgoDevicePropertySet.DosinoRate:
                        //rate: mL/min.0.002,0.005; 0.01; 0.02; 0.05; 0.1; 0.2, 0.5, 1, 2 or 5
                        parameter.Name = (directCommand.Command == "DosinoDose" ? "DosingRate" : "Rate");
                        // Decimals are written with the invariant culture, so 0.5 always becomes
                        // "0.5" and never "0,5".
                        parameter.Value = ((double)cmdParam.Value).ToString(CultureInfo.InvariantCulture);
                        break;
                    case VirgoDevicePropertySet.DosinoFillingRate:
                        //filling rate: mL/min. 0.1, 0.2, 0.5, 1, 2 or 5mL/min.
                        parameter.Name = "FillingRate";
                        parameter.Value = ((double)cmdParam.Value).ToString(CultureInfo.InvariantCulture);
                        break;
                    case VirgoDevicePropertySet.DosinoVolumeInput:
                        //volume selection: volume = cylinder volume,3
                        parameter.Name = "VolumeSelection";
                        parameter.Value = ((int)cmdParam.Value).ToString();
                        break;
                    case VirgoDevicePropertySet.DosinoVolume:
                        //volume: volume in mL, 0.1 - 999
                        parameter.Name = "Volume";
                        parameter.Value = ((double)cmdParam.Value).ToString(CultureInfo.InvariantCulture);
                        break;
                }
                parameters.Add(parameter);
            }
            return parameters;
        }

        /// <summary>
        /// get the list of attached msbdevices, create dosino objects and add it to dosinolist
        /// </summary> 
        private void InitDosinos(InstrumentControl instrumentControl)
        {
            Debug.Log(Debug.BitFlags.LOG_FUNC_ENTRY, string.Empty);

            // Nothing is built when the sample processor lists no MSB devices, or when
            // instrumentControl is null, because the null-conditional comparison is then false.
            if (instrumentControl?.SampleProcessor.MsbDevices.Count > 0)
            {
                // Dosino entries are generated from the attached devices only when the
                // configuration has none at all; otherwise the configured list is used as is, and
                // an attached unit with no matching configuration gets a control whose Dosino
                // lookup fails, so its commands only log.
                if (configDataObject.Dosinos.Count == 0 &&
                    instrumentControl.MSBDevicesDictionary.Count > 0)
                {
                    UpdateDosinoCollection(instrumentControl, ref configDataObject);
                }

                foreach (var msbDevice in instrumentControl.SampleProcessor.MsbDevices)
                {
                    if (msbDevice.Name != "DosUnits")
                    {
                        // since dosinos are not static configured in settings, we will get the attached msbDevices here
                        // so only recognized dosinos wil be added to the list everything that is not a Dosino will be skipped

                        continue;
                    }

                    // A null result is kept and stored in the control's Dosinos list below.
                    var configuredDosino = configDataObject.Dosinos.Find(dos => dos.Index == msbDevice.Index);

                    Communication.OEMInterface nativeMethods = null;
                    // Native methods come from the field rather than from the parameter; in the
                    // call from InitializeDevice both refer to the same control.
                    if (flamingoInstrumentControl.SampleProcessor != null)
                    {
                        nativeMethods = flamingoInstrumentControl.SampleProcessor.NativeMethods;
                    }

                    //create a control for this dosino
                    var dosino =
                        new DosinoControl(nativeMethods, configDataObject)
                        {
                            InstrumentControl = instrumentControl,
                            DosinoConfig = configDataObject.Dosinos.Find(dos => dos.Index == msbDevice.Index),
                            Index = msbDevice.Index,
                            DeviceId = msbDevice.DeviceId,
                            Dosinos = new List<Dosino>
                            {
                                //add the configuration from Sysinfo into the dosino objects in the list those configurations are nessesary for parsing command strings
                                configuredDosino
                            }
                        };
                        
                    // Handlers are attached after the control is in the list; status changes go
                    // through OnDosinoStatusChanged synchronously, state changes through the
                    // thread pool in OnDosinoStateChanged.
                    dosinoList.Add(dosino);                   

                    //register for dosino events
                    dosino.DosinoStatusChanged += OnDosinoStatusChanged;
                    dosino.DosinoStateChanged += OnDosinoStateChanged;
                }
            }
        }

        private void OnDosinoStateChanged(object sender, IcStateChangedEventArgs e)
        {
            Debug.Log(Debug.BitFlags.DEVICE_EVENT, "start");

            // Returns at once; the event is forwarded later on a pool thread, so its order
            // relative to synchronously raised status events is not fixed.
            ThreadPool.QueueUserWorkItem(c =>
            {
                // Pool threads are reused, so the name is set only on a thread that has none yet
                // and the thread keeps the first name it got.
                if (Thread.CurrentThread.Name == null) Thread.CurrentThread.Name = String.Format("OnDosinoStateChanged DeviceNum={0}", DeviceNum);
                try
                {
                    Debug.LogFormat(Debug.BitFlags.LOG_FUNC_ENTRY, "instrumentID={0}, deviceID={1}, state={2}",
                                    e.InstrumentId, e.DeviceId, e.State);

                    // Events with a negative DeviceId are logged but not forwarded.
                    if (e.DeviceId >= 0)
                    {
                        RaiseDosinoStateChanged(e);
                    }
                }
                catch (Exception ex)
                {
                    Debug.LogErrorFormat(Debug.BitFlags.LOG_FUNC_ENTRY, "{0}", ex);
                }
            });
            Debug.Log(Debug.BitFlags.DEVICE_EVENT, "end");
        }

        /// <summary>
        /// Sends the statuses that during the initialization were intercepted but not sent
        /// </summary>
        /// <param name="info">The dosino status.</param>
        private void OnDosinoStatusChanged(DosinoStatus info)
        {
            Debug.Log(Debug.BitFlags.LOG_FUNC_ENTRY, "start");

            try
            {
                // Copies the control's DosinoStatus into the event args and raises
                // DosinoStatusChangedEvent on the control's own thread; subscriber exceptions are
                // logged here rather than passed back to the control.
                var args = new DosinoStatusChangedEventArgs
                {
                    InstrumentId = info.InstrumentID,
                    ConnectionType = info.ConnectionType,
                    Index = info.Index,
                    Type = info.Type,
                    DeviceId = info.DeviceID,
                    Value = info.Value,
                    ItemId = info.Property
                };

                RaiseDosinoStatusChanged(args);
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(Debug.BitFlags.LOG_FUNC_ENTRY, "{0}", ex);
            }
            Debug.Log(Debug.BitFlags.LOG_FUNC_ENTRY, "end");
        }

        /// <summary>
        /// Called when [state changed] - forwards the state of the IC if it is successful so that the control module is updated accordingly.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="StateNotificationEventArgs" /> instance containing the event data.</param>
        private void OnStateChanged(object sender, StateNotificationEventArgs e)
        {
            Debug.Log(Debug.BitFlags.DEVICE_EVENT, "start");
            // Forwarded on a pool thread with the original sender; a subscriber exception is
            // logged there and does not reach the sample processor.
            ThreadPool.QueueUserWorkItem(c =>
            {
                if (Thread.CurrentThread.Name == null) Thread.CurrentThread.Name = String.Format("OnStateChanged DeviceNum={0}", DeviceNum);
                try
                {
                    Debug.LogFormat(Debug.BitFlags.LOG_FUNC_ENTRY, string.Format(
                        "e.Status={0}, e.Description={1}", e.Status, e.Description));
                    RaiseStateChanged(sender, e);
                }
                catch (Exception ex)
                {
                    Debug.LogErrorFormat(Debug.BitFlags.LOG_FUNC_ENTRY, "{0}", ex);
                }
            });

            Debug.Log(Debug.BitFlags.DEVICE_EVENT, "end");
        }

        /// <summary>
        /// Adds a dosino configuration for every attached MSB device that is not configured yet
        /// </summary>
        private void UpdateDosinoCollection(InstrumentControl instrumentControl, ref ConfigurationObject configurationObject)
        {
            if (instrumentControl?.MSBDevicesDictionary != null)
            {
                // The instrument definition comes from the parameter's firmware reply type, while
                // the lookup and Add below use the field; InitDosinos passes that same field by
                // ref, so both name one object.
                var instrument = InstrumentConfigurationsHelper.GetInstrumentByFirmwareReplyType(configurationObject.Instrument.FirmwareReplyType);

                foreach (var msbDevice in instrumentControl.MSBDevicesDictionary)
                {
                    var dosino = configDataObject.Dosinos.Find(dos => dos.Index == msbDevice.Index);

                    // Only devices without a Dosino at their Index get one, created with type
                    // "800". The volume string goes through int.Parse, e.g. "20" gives 20, and a
                    // non-integer string throws FormatException.
                    if (dosino == null)
                    {
                        dosino = Dosino.CreateNew(0, instrument.FirmwareReplyType, msbDevice.DeviceID, msbDevice.Index,
                            instrument.FullDescription, msbDevice.Serial, "800", int.Parse(msbDevice.Volume));
                        configDataObject.Dosinos.Add(dosino);
                    }
                }
            }
        }

        /// <summary>
        /// Updates the status/error
        /// </summary>
        /// <param name="index"></param>
        /// <param name="itemId"></param>
        /// <param name="value"></param>
        /// <param name="itemValueType"></param>
        private void UpdateSpStatusChanged(int index, SPProperty itemId, object value, ItemValueType itemValueType)
        {
            Debug.Log(Debug.BitFlags.LOG_FUNC_ENTRY, "start");
            lock (lockStatus)
            {
                string valueString;
                // Every supported value becomes a string before raising: Enum, Integer and String
                // through ToString, Float through the path below. Other types throw
                // ArgumentOutOfRangeException after logging, and no event is raised.
                switch (itemValueType)
                {
                    case ItemValueType.Enum:
                    case ItemValueType.Integer:
                    case ItemValueType.String:
                        valueString = value.ToString();
                        break;
                    case ItemValueType.Float:
                        // Floats are parsed with the current culture and written with the
                        // invariant culture, e.g. a boxed double 2.5 becomes "2.5", and the string
                        // "2,5" under a culture with a decimal comma also becomes "2.5".
                        valueString = Convert.ToSingle(value, CultureInfo.CurrentCulture).
                                            ToString(CultureInfo.InvariantCulture);
                        break;
                    default:
                        Debug.LogErrorFormat(Debug.BitFlags.LOG_FUNC_ENTRY, "Unexpected type={0}. Ignoring", itemValueType);
                        Debug.LogFormat(Debug.BitFlags.DEVICE_EVENT, string.Format("index: {0}, itemId: {1}, value: {2}, ItemValueType: {3}",
                                            index, itemId, value, itemValueType));
                        throw new ArgumentOutOfRangeException("itemValueType");
                }
                var args = new SpStatusChangedEventArgs
                {
                    Index = index,
                    SPProperty = itemId,
                    Type = itemValueType,
                    Value = valueString
                };

                // Subscribers run while lockStatus is held, so the next queued broadcast waits
                // until they return.
                RaiseStatusChanged(args);
            }
            Debug.Log(Debug.BitFlags.LOG_FUNC_ENTRY, "end");
        }
        #endregion

        #region Helper class
        private class ICModule
        {
            #region Properties
            public string BaugruppenNr { get; set; }
            public string ExtensionModuleType { get; set; }
            #endregion
        }
        #endregion
    }
}
