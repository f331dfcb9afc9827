/*
 * Handles run start, measurement start, device shutdown and settings upload for the device control
 * interface, and forwards column heater and dosing-unit commands to virgoControlDevice. StartRun
 * and StartMeasuring for current, charge and conductivity both lead to SetInjected. SetInjected
 * stamps startOfRun, flags every chromatogram and auxiliary channel as injected, sets runStarted
 * and requests the Run state, doing all of this only once per run. TerminateDevice sets the
 * run-state thread stop flag, calls CloseDevice, and then raises not-ready, unknown-error,
 * disconnected and idle states. CloseDevice sets aborted, writes column data back, and detaches
 * the device event handlers. Time-program dosing steps hold a resource lock around the device call
 * and abort the sequence when locking or volume setting fails, while direct-control steps call the
 * device without locking.
 */
using Agilent.RapidControl;
using Agilent.RapidControl.AnalyticalResults;
using Agilent.RapidControl.AutoConfigControlInterfaces;
using Agilent.RapidControl.ControlInterfaces;
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.ResourceInterfaces;
using Agilent.RapidControl.SampleExtensionInterfaces;
using Agilent.RapidControl.Types;
using log4net;
using Velvivel.IC.Control;
using Velvivel.IC.Control.Interfaces;
using Velvivel.IC.Method;
using Velvivel.IC.RCNet;
using Velvivel.IC.RCNet.Generic.ManualControlUI.DataSource;
using Velvivel.IC.RCNet.Helper;
using Velvivel.IC.RCNet.LogHelpers;
using Velvivel.IC.RCNet.PlugIn;
using Velvivel.IC.RCNet.TTEditor;
using Velvivel.IC.RCNet.Virgo.Method;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;

namespace Velvivel.IC.RCNet.Virgo
{
    /// <summary>
    /// System interface for a Rapid Control Compliant Device
    /// or for an expansion of a Rapid Control device for other device manufacturers.
    /// </summary>
    /// <remarks>Documents all interface methods / properties</remarks>
    public partial class ControlIF : IRCControlAutosampler, IRCControlIFBase, IRCControlIFBaseEvents, IRCIFBase, IRCControlDeviceStatus, IRCControlDeviceActivityState, IRCControlRun, IRCControlBasicRunStatesEvents, IRCControlAuxTraces, IRCControlChromTraces, IRCControlDeviceControl, IRCControlPreSequencePhase, IRCControlPostSequencePhase, IRCControlExtendRun, IRCControlPretreatUpload, IRCControlMethodUpload, IRCControlBasicStates, IRCControlBasicStateInfoEvents, IRCControlMonitorTrace, IRCControlInjectionInfo, IRCResourcesProvider, IRCControlDeviceGroupRuntime, IRCAutoConfigControlIF, IRCAutoConfigControlIFBaseEvents, IRCPostAutoConfigIF, IRCControlIFSampleExtension, IDisposable, ICustomEvents, ICustomControl, IRCControlAnalyticalResults
    {
        #region Interface implementation

        #region IRCPluginRC


        #region Connection Info

        #endregion

        #region IRCPluginRC Timing Info

        #endregion

        #region IRCIFBase

        #endregion

        #endregion

        #region IRCControlNormalFlow

        #endregion

        #region IRCControlInjectionValve

        #endregion

        #region IRCControlAutosampler

        #region IRCControlRun

        /// <summary>
        /// Starts collecting on the channel whose DetectorIndex and MeasurementType both match.
        /// Find returns null when no channel matches, so with the null-conditional call an
        /// unmatched pair does nothing, yet the success message is still logged. Current, charge
        /// and conductivity first start the run if it has not started; pressure does not. UvVis and
        /// Other do nothing and log nothing, and any other value throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public void StartMeasuring(MeasurementType measurementType, int detectorIndex)
        {
            Debug.Log(Category.Info, string.Format("measurementType={0}, detectorIndex={1}", measurementType, detectorIndex));

            // InitializeRack is used here as a marker meaning no action. Only the cases that
            // replace it produce a log entry, so UvVis and Other stay silent.
            LogActionType logActionType = LogActionType.InitializeRack;

            switch (measurementType)
            {
                // Pressure collection never calls SetInjected, so it can start before the run and
                // leaves runStarted untouched.
                case MeasurementType.Pressure:
                    lock (chromDataObjectLock)
                    {
                        chromTraceChannels.Find(chan => chan.DetectorIndex == detectorIndex && chan.MeasurementType == measurementType)?.StartCollecting();
                        logActionType = LogActionType.TimeProgramMeasurePressure;
                    }
                    break;
                case MeasurementType.Current:
                    // A current measurement that arrives before any run start marks the run as
                    // injected first, so startOfRun and the channel injected state are set before
                    // collecting begins.
                    if (!runStarted)
                    {
                        SetInjected();
                    }
                    lock (chromDataObjectLock)
                    {
                        chromTraceChannels.Find(chan => chan.DetectorIndex == detectorIndex && chan.MeasurementType == measurementType)?.StartCollecting();
                        logActionType = LogActionType.TimeProgramMeasureCurrent;
                    }
                    break;
                case MeasurementType.Charge:
                    if (!runStarted)
                    {
                        SetInjected();
                    }
                    // The charge and conductivity cases hold DataObjectLock around the channel
                    // lookup, while pressure and current hold chromDataObjectLock.
                    lock (DataObjectLock)
                    {
                        chromTraceChannels.Find(chan => chan.DetectorIndex == detectorIndex && chan.MeasurementType == measurementType)?.StartCollecting();
                        logActionType = LogActionType.TimeProgramMeasureCharge;
                    }
                    break;
                case MeasurementType.Conductivity:
                    if (!runStarted)
                    {
                        SetInjected();
                    }
                    lock (DataObjectLock)
                    {
                        chromTraceChannels.Find(chan => chan.DetectorIndex == detectorIndex && chan.MeasurementType == measurementType)?.StartCollecting();
                        logActionType = LogActionType.TimeProgramConductivityDetector;
                    }
                    break;
                case MeasurementType.UvVis:
                case MeasurementType.Other:
                    break;
                default:
                    throw new ArgumentOutOfRangeException("measurementType", measurementType, null);
            }

            // The log entry is raised only when a measured type replaced the marker value above.
            if (logActionType != LogActionType.InitializeRack)
            {
                // The detector is reported one-based, so detectorIndex 0 appears as "1". The
                // device name goes in a later slot, and the other slots are empty strings.
                var paramList = LogHelper.Instance.GetParamList(null, (detectorIndex + 1).ToString(), "", "", "", "", "", "", configDataObject.DeviceName, "");
                var emptyParamList = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
                string message = LogHelper.Instance.GetErrorMessage(LogExecutionType.TimeProgram, logActionType, ExecutionState.succeeded, paramList, emptyParamList);
                RaiseLogError(ELogErrorCodes.eLogInformationMessage, message, message);
            }
        }

        /// <summary>
        /// Runs only while runStarted is false, so a second call during the same run does nothing.
        /// The aborted flag is read once under DataObjectLock before any change. Each channel list
        /// is walked under its own lock, chromatogram channels first and then auxiliary ones.
        /// runStarted is set only after every channel has been flagged, and then the Run state is
        /// requested.
        /// </summary>
        private void SetInjected()
        {
            Debug.Log(Category.Info, string.Empty);

            bool wasAborted;
            lock (DataObjectLock)
            {
                wasAborted = aborted;
            }

            if (!runStarted)
            {
                // Local wall-clock time is captured before the channels are flagged.
                startOfRun = DateTime.Now;

                lock (chromDataObjectLock)
                {
                    foreach (var channel in chromTraceChannels)
                    {
                        channel.SetInjected();
                    }
                }

                lock (auxDataObjectLock)
                {
                    foreach (var channel in auxTraceChannels)
                    {
                        channel.SetInjected();
                    }
                }

                lock (DataObjectLock)
                {
                    runStarted = true;
                }

                // This branch runs only while runStarted was false, so the Run state is requested
                // once per run.
                RequestRunStateChange(EDeviceRunStates.eRRun);

                // The RunStarted information message is skipped once aborted is set, which
                // CloseDevice does during TerminateDevice.
                if (!wasAborted)
                {
                    var paramList = LogHelper.Instance.GetParamList(null, configDataObject.DeviceName, "", "", "", "", "", "", "", "");
                    var emptyParamList = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
                    string message = LogHelper.Instance.GetErrorMessage(LogExecutionType.RunningEngine, LogActionType.RunStarted, ExecutionState.succeeded, paramList, emptyParamList);
                    RaiseLogError(ELogErrorCodes.eLogInformationMessage, message, message);
                }
            }
        }

        /// <summary>
        /// The device is told to start only when one is attached. SetInjected still runs without a
        /// device, so the run state change and the channel flags happen either way.
        /// </summary>
        public void StartRun()
        {
            Debug.Log(Category.Info, string.Empty);

            if (virgoControlDevice != null)
            {
                virgoControlDevice.StartRun();
            }

            SetInjected();
        }

        /// <summary>
        /// Initializes chromatogram channels before auxiliary channels. If the first step throws,
        /// the auxiliary channels are not initialized. The exception text is logged and the same
        /// exception is rethrown to the caller.
        /// </summary>
        public void SystemIsReadyForRun()
        {
            Debug.Log(Category.Info, string.Empty);

            try
            {
                InitializeChromChannels();
                InitializeAuxChannels();
            }
            catch (Exception e)
            {
                Debug.LogError(Category.Info, e.ToString());
                throw;
            }
        }

        /// <summary>
        /// The order is fixed: set the stop flag, close the device, raise the four states, then log
        /// DeviceTerminated. The states and the log message are raised even when no device is
        /// attached.
        /// </summary>
        public void TerminateDevice()
        {
            Debug.Log(Category.Info, string.Empty);

            lock (ThreadStateUpdateLock)
            {
                // The flag is set under ThreadStateUpdateLock before the device is closed.
                stopProcessRunStateThread = true;
            }

            CloseDevice();

            // The states are raised in this order: ready, error, connection, run. The run state is
            // raised directly as idle, not requested.
            RaiseSetDeviceReadyState(EDeviceReadyStates.eNotReady);
            RaiseSetDeviceErrorState(EDeviceErrorStates.Unknown);
            RaiseSetDeviceConnectionState(EDeviceConnectionStates.Disconnected);
            RaiseSetDeviceRunState(EDeviceRunStates.eRIdle);

            var paramList = LogHelper.Instance.GetParamList(null, configDataObject.DeviceName, "", "", "", "", "", "", "", "");
            var emptyParamList = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
            string message = LogHelper.Instance.GetErrorMessage(LogExecutionType.RunningEngine, LogActionType.DeviceTerminated, ExecutionState.succeeded, paramList, emptyParamList);
            RaiseLogError(ELogErrorCodes.eLogInformationMessage, message, message);
        }

        #region IRCControlBasicRunStatesEvents
        #endregion

        #region IRCControlAuxTraces
        #endregion

        #region IRCControlChromTraces
        #endregion

        #region IRCControlDeviceControl
        #endregion

        #region IRCControlPreSequencePhase
        #endregion

        #region IRCControlPostSequencePhase
        #endregion

        #region IRCControlExtendRun
        #endregion

        #region IRCControlPretreatUpload

        /// <summary>
        /// Returns PretreatDataObject serialized to XML through SerializableHelper.GetXml, in the
        /// same way that UploadSettings serializes MethodDataObject.
        /// </summary>
        public void UploadPretreatSettings(out string xmlPretreat)
        {
            Debug.Log(Category.Info, string.Empty);

            SerializableHelper.GetXml(PretreatDataObject, out xmlPretreat);
        }

        #endregion

        #region IRCControlMethodUpload

        /// <summary>
        /// Upload the device settings in xml form to the rapidcontrol.
        /// </summary>
        /// <param name="xmlMethod">The device settings in xml form.</param>
        public void UploadSettings(out string xmlMethod)
        {
            Debug.Log(Category.Info, string.Empty);

            SerializableHelper.GetXml(MethodDataObject, out xmlMethod);
        }
        #endregion

        #endregion

        #region IRCControlBasicStates
        #endregion

        #region IRCControlBasicStateInfoEvents
        #endregion

        #region IRCControlMonitorTrace
        #endregion

        #region IRCControlInjectionInfo
        #endregion

        #region IRCControlDeviceGroupRuntime

        #endregion

        #endregion

        #region IRCAutoConfigControlIF

        #endregion

        #region IRCControlIFSampleExtension
        #endregion

        #region IRCControlAnalyticalResults
        #endregion

        #endregion

        #region EventHandler

        /// <summary>
        /// Any property change on BasicStateInfos, whatever its name, forwards the whole object to
        /// StateInfoChanged.
        /// </summary>
        private void BasicStateInfosPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            Debug.Log(Category.Info, string.Empty);

            StateInfoChanged(BasicStateInfos);
        }

        /// <summary>
        /// Only ConnectionState changes are checked. The four known values pass without action, and
        /// any other value throws RCFatalException wrapping ArgumentOutOfRangeException. Changes to
        /// ErrorState, ReadyState, RunState or any other property name are ignored.
        /// </summary>
        private void BasicStatePropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            Debug.Log(Category.Info, string.Empty);

            // BasicState is read once into a local, so every check in the switch below sees the
            // same value.
            BasicState tmpBasicState = BasicState;
            switch (e.PropertyName)
            {
                case "ConnectionState":
                    switch (tmpBasicState.ConnectionState)
                    {
                        case EDeviceConnectionStates.Connecting:
                            break;
                        case EDeviceConnectionStates.Connected:
                            break;
                        case EDeviceConnectionStates.Unknown:
                            break;
                        case EDeviceConnectionStates.Disconnected:
                            break;
                        default:
                            throw new RCFatalException(new ArgumentOutOfRangeException("ConnectionState"));
                    }
                    break;
                case "ErrorState":
                    break;
                case "ReadyState":
                    break;
                case "RunState":
                    break;
            }
        }
        #endregion

        #region Helper functions
        /// <summary>
        /// Returns CommunicationError when there is no device or when the call throws; exceptions are
        /// logged and never passed to the caller.
        /// </summary>
        private ReturnState ColumnHeaterOnOff(Velvivel.IC.RCNet.Helper.DirectCommand directCommand, LogExecutionType logExecutionType)
        {
            Debug.Log(Category.Info, "start");

            ReturnState returnState = ReturnState.CommunicationError;

            try
            {
                if (virgoControlDevice != null)
                {
                    // When a device is attached, its result replaces the CommunicationError
                    // default. An exception thrown here is logged and leaves the default in place.
                    returnState = virgoControlDevice.SetColumnOvenParams(directCommand, logExecutionType);
                }
            }
            catch (Exception e)
            {
                Debug.LogErrorFormat(Category.Info, "{0}", new object[] { e });
            }

            Debug.Log(Category.Info, "end");
            return returnState;
        }

        /// <summary>
        /// Reads the current heater on/off state from the status object first and passes it to the
        /// device together with the command. Like ColumnHeaterOnOff, it returns CommunicationError
        /// when no device is attached or the call throws, and it logs the exception instead of
        /// rethrowing it.
        /// </summary>
        private ReturnState ColumnHeaterSetTemperature(Velvivel.IC.RCNet.Helper.DirectCommand directCommand, LogExecutionType logExecutionType)
        {
            Debug.Log(Category.Info, "start");

            ReturnState returnState = ReturnState.CommunicationError;

            try
            {
                // get actual status
                var isOn = IsColumnHeaterOn();
                if (virgoControlDevice != null)
                {
                    returnState = virgoControlDevice.SetColumnHeaterTemperature(directCommand, isOn, logExecutionType);
                }
            }
            catch (Exception e)
            {
                Debug.LogErrorFormat(Category.Info, "{0}", new object[] { e });
            }

            Debug.Log(Category.Info, "end");
            return returnState;
        }

        /// <summary>
        /// Reads ColumnHeaterIsOn from SafeStatusDataObject. Any exception is logged and the heater
        /// is reported as off, so ColumnHeaterSetTemperature then passes false.
        /// </summary>
        private bool IsColumnHeaterOn()
        {
            Debug.Log(Category.Info, "start");

            bool onOff = false;

            try
            {
                onOff = SafeStatusDataObject.ColumnHeaterIsOn;
            }
            catch (Exception e)
            {
                Debug.LogErrorFormat(Category.Info, "{0}", new object[] { e });
            }

            Debug.Log(Category.Info, "end");
            return onOff;
        }

        /// <summary>
        /// Does nothing when methodDataObject is null. Otherwise it builds a direct command with
        /// one enum parameter that sets the ColumnHeaterOnOff property to Off, and sends it through
        /// ColumnHeaterOnOff.
        /// </summary>
        private void ColumnHeatersOff(LogExecutionType logExecutionType)
        {
            Debug.Log(Category.Info, string.Empty);

            if (methodDataObject == null)
                return;

            var directCommandOvenStateParam = new List<CommandParam> { new CommandParam((int)VirgoDevicePropertySet.ColumnHeaterOnOff, OnOff.Off, CommandParam.ParamValueType.Enum) };
            var directCommand = new DirectCommand(Guid.Empty, DirectControlCmdColumnHeaterOff, 0, 0, directCommandOvenStateParam);

            // The ReturnState is discarded, so a missing device or a failed call is only visible
            // in the debug log.
            ColumnHeaterOnOff(directCommand, logExecutionType);
        }

        /// <summary>
        /// Serializes ConfigDataObject after casting it to ConfigurationObject and raises
        /// eConfigChanged with that XML. The cast throws InvalidCastException if the object is of
        /// another type.
        /// </summary>
        private void ConfigProviderChanged()
        {
            Debug.Log(Category.Info, string.Empty);

            SerializableHelper.GetXml((ConfigurationObject)ConfigDataObject, out string xmlConfig);
            RaiseDeviceNotification(EDeviceNotification.eConfigChanged, xmlConfig);
        }

        /// <summary>
        /// Sets aborted before touching the device. When a device is attached, buffering of channel
        /// data stops. Column operating hours, max flows and max pressures are written back only
        /// while BasicState reports Connected. Then all seven event handlers are detached.
        /// virgoControlDevice itself is left assigned.
        /// </summary>
        private void CloseDevice()
        {
            Debug.Log(Category.Info, string.Empty);

            // Setting aborted before any later SetInjected call suppresses that call's RunStarted
            // message.
            aborted = true;

            BasicState tmpBasicState = BasicState;

            if (virgoControlDevice is not null)
            {
                virgoControlDevice?.StopBufferingChannelData();

                // When the connection state is anything other than Connected, the device is not
                // paused and no column data is written; only buffering stops and the handlers are
                // detached.
                if (tmpBasicState.ConnectionState == EDeviceConnectionStates.Connected)
                {
                    virgoControlDevice.SetMsmPauseStepping();
                    virgoControlDevice.WriteAllColumnOperatingHours();
                    virgoControlDevice.WriteAllColumnMaxFlows();
                    virgoControlDevice.WriteAllColumnMaxPressures();
                }

                // After detaching, state, status, dosing, channel data, connection and log events
                // from the device no longer reach this instance.
                virgoControlDevice.StateChangedEvent -= VirgoControlDevice_StateChangedEvent;
                virgoControlDevice.DosinoStatusChangedEvent -= VirgoControlDevice_DosinoStatusChangedEvent;
                virgoControlDevice.DosinoStateChangedEvent -= VirgoControlDevice_DosinoStateChangedEvent;
                virgoControlDevice.StatusChangedEvent -= VirgoControlDevice_StatusChangedEvent;
                virgoControlDevice.ChannelDataChangedEvent -= VirgoControlDevice_ChannelDataChangedEvent;
                virgoControlDevice.ConnectionChangedEvent -= VirgoControlDevice_ConnectionChangedEvent;
                virgoControlDevice.CustomLogError -= VirgoControlDevice_CustomLogError;
            }
        }

        /// <summary>
        /// Direct-control aspirate, with no volume setting and no resource lock. The control mode
        /// is updated before the device call. The message starts empty and the code defaults to
        /// warning, and the device may overwrite both through ref. The result is raised even when
        /// no device is attached, in which case an empty warning is raised.
        /// </summary>
        private void DosinoAspirate(Velvivel.IC.RCNet.Helper.DirectCommand directCommand)
        {
            Debug.Log(Category.Info, string.Empty);

            string message = string.Empty;
            ELogErrorCodes resultErrorCode = ELogErrorCodes.eLogWarningMessage;

            UpdateDosinoControlModeState(directCommand.Index, DosinoDataSource.ControlModeEnum.Aspirate);
            virgoControlDevice?.DosinoAspirate(directCommand, LogExecutionType.DirectControl, LogActionType.DosinoAspirate, ref resultErrorCode, ref message);
            RaiseLogError(resultErrorCode, message, message);
            Debug.Log(Category.Info, "end");
        }

        /// <summary>
        /// Time-program aspirate. Because of the &amp;&amp; short-circuit, SetVolume must succeed
        /// before a resource lock is even attempted. If either step fails, the out messages of the
        /// failing step are raised with eLogAndAbortSequence. For example, when SetVolume returns
        /// false, LockResource is never called, so there is nothing to unlock.
        /// </summary>
        internal void DosinoAspirate(TimeProgramEntry timeProgramEntry)
        {
            Debug.Log(Category.Info, string.Empty);

            string message;
            string justLoggingMessage;

            if (SetVolume(timeProgramEntry, out message, out justLoggingMessage) && resourceLockHelper.LockResource(timeProgramEntry, ConfigDataObject.DeviceName, out message, out justLoggingMessage))
            {
                try
                {
                    // The message is reset because the lock call filled it, so only the device's
                    // own text is raised after the step.
                    message = string.Empty;
                    ELogErrorCodes resultErrorCode = ELogErrorCodes.eLogWarningMessage;

                    UpdateDosinoControlModeState(timeProgramEntry.Index, DosinoDataSource.ControlModeEnum.Aspirate);
                    virgoControlDevice?.DosinoAspirate(timeProgramEntry, LogExecutionType.TimeProgram, LogActionType.TimeProgramDosinoAspirate, ref resultErrorCode, ref message);
                    RaiseLogError(resultErrorCode, message, message);
                }
                finally
                {
                    // The unlock is in finally, so the resource is released even if the device
                    // call or RaiseLogError throws.
                    resourceLockHelper.UnlockResource(timeProgramEntry);
                }
            }
            else
            {
                // message and justLoggingMessage come from whichever of SetVolume or LockResource
                // returned false.
                RaiseLogError(ELogErrorCodes.eLogAndAbortSequence, message, justLoggingMessage);
            }
        }

        /// <summary>
        /// Same lock, execute, unlock and abort-on-failure pattern as the time-program aspirate,
        /// but without setting a volume first. The control mode becomes ChangePort.
        /// </summary>
        internal void DosinoChangePort(TimeProgramEntry timeProgramEntry)
        {
            Debug.Log(Category.Info, string.Empty);

            string message;
            string justLoggingMessage;

            if (resourceLockHelper.LockResource(timeProgramEntry, ConfigDataObject.DeviceName, out message, out justLoggingMessage))
            {
                try
                {
                    message = string.Empty;
                    ELogErrorCodes resultErrorCode = ELogErrorCodes.eLogWarningMessage;

                    UpdateDosinoControlModeState(timeProgramEntry.Index, DosinoDataSource.ControlModeEnum.ChangePort);
                    virgoControlDevice?.DosinoChangePort(timeProgramEntry, LogExecutionType.TimeProgram, LogActionType.TimeProgramDosinoChangePort, ref resultErrorCode, ref message);
                    RaiseLogError(resultErrorCode, message, message);
                }
                finally
                {
                    resourceLockHelper.UnlockResource(timeProgramEntry);
                }
            }
            else
            {
                RaiseLogError(ELogErrorCodes.eLogAndAbortSequence, message, justLoggingMessage);
            }
        }

        /// <summary>
        /// Time-program dose. As with aspirate, the volume is set before the resource is locked,
        /// and either failure aborts the sequence with that step's messages.
        /// </summary>
        internal void DosinoDose(TimeProgramEntry timeProgramEntry)
        {
            Debug.Log(Category.Info, string.Empty);

            string message;
            string justLoggingMessage;

            if (SetVolume(timeProgramEntry, out message, out justLoggingMessage) && resourceLockHelper.LockResource(timeProgramEntry, ConfigDataObject.DeviceName, out message, out justLoggingMessage))
            {
                try
                {
                    message = string.Empty;
                    ELogErrorCodes resultErrorCode = ELogErrorCodes.eLogWarningMessage;

                    UpdateDosinoControlModeState(timeProgramEntry.Index, DosinoDataSource.ControlModeEnum.Dose);
                    virgoControlDevice?.DosinoDose(timeProgramEntry, LogExecutionType.TimeProgram, LogActionType.TimeProgramDosinoDose, ref resultErrorCode, ref message);
                    RaiseLogError(resultErrorCode, message, message);
                }
                finally
                {
                    resourceLockHelper.UnlockResource(timeProgramEntry);
                }
            }
            else
            {
                RaiseLogError(ELogErrorCodes.eLogAndAbortSequence, message, justLoggingMessage);
            }
        }

        /// <summary>
        /// Time-program eject, locked like the other steps but with no volume setting. It is logged
        /// under the eject-to-end-volume action type.
        /// </summary>
        internal void DosinoEject(TimeProgramEntry timeProgramEntry)
        {
            Debug.Log(Category.Info, string.Empty);

            string message;
            string justLoggingMessage;

            if (resourceLockHelper.LockResource(timeProgramEntry, ConfigDataObject.DeviceName, out message, out justLoggingMessage))
            {
                try
                {
                    message = string.Empty;
                    ELogErrorCodes resultErrorCode = ELogErrorCodes.eLogWarningMessage;

                    UpdateDosinoControlModeState(timeProgramEntry.Index, DosinoDataSource.ControlModeEnum.Eject);
                    virgoControlDevice?.DosinoEject(timeProgramEntry, LogExecutionType.TimeProgram, LogActionType.TimeProgramDosinoEjectToEndVolume, ref resultErrorCode, ref message);
                    RaiseLogError(resultErrorCode, message, message);
                }
                finally
                {
                    resourceLockHelper.UnlockResource(timeProgramEntry);
                }
            }
            else
            {
                RaiseLogError(ELogErrorCodes.eLogAndAbortSequence, message, justLoggingMessage);
            }
        }

        /// <summary>
        /// Time-program empty, using the same lock, execute and unlock pattern with no volume
        /// setting. A lock failure aborts the sequence.
        /// </summary>
        internal void DosinoEmpty(TimeProgramEntry timeProgramEntry)
        {
            Debug.Log(Category.Info, string.Empty);

            string message;
            string justLoggingMessage;

            if (resourceLockHelper.LockResource(timeProgramEntry, ConfigDataObject.DeviceName, out message, out justLoggingMessage))
            {
                try
                {
                    message = string.Empty;
                    ELogErrorCodes resultErrorCode = ELogErrorCodes.eLogWarningMessage;

                    UpdateDosinoControlModeState(timeProgramEntry.Index, DosinoDataSource.ControlModeEnum.Empty);
                    virgoControlDevice?.DosinoEmpty(timeProgramEntry, LogExecutionType.TimeProgram, LogActionType.TimeProgramDosinoEmpty, ref resultErrorCode, ref message);
                    RaiseLogError(resultErrorCode, message, message);
                }
                finally
                {
                    resourceLockHelper.UnlockResource(timeProgramEntry);
                }
            }
            else
            {
                RaiseLogError(ELogErrorCodes.eLogAndAbortSequence, message, justLoggingMessage);
            }
        }

        /// <summary>
        /// Time-program fill, using the same lock, execute and unlock pattern with no volume
        /// setting. A lock failure aborts the sequence.
        /// </summary>
        internal void DosinoFill(TimeProgramEntry timeProgramEntry)
        {
            Debug.Log(Category.Info, string.Empty);

            string message;
            string justLoggingMessage;

            if (resourceLockHelper.LockResource(timeProgramEntry, ConfigDataObject.DeviceName, out message, out justLoggingMessage))
            {
                try
                {
                    message = string.Empty;
                    ELogErrorCodes resultErrorCode = ELogErrorCodes.eLogWarningMessage;

                    UpdateDosinoControlModeState(timeProgramEntry.Index, DosinoDataSource.ControlModeEnum.Fill);
                    virgoControlDevice?.DosinoFill(timeProgramEntry, LogExecutionType.TimeProgram, LogActionType.TimeProgramDosinoFill, ref resultErrorCode, ref message);
                    RaiseLogError(resultErrorCode, message, message);
                }
                finally
                {
                    resourceLockHelper.UnlockResource(timeProgramEntry);
                }
            }
            else
            {
                RaiseLogError(ELogErrorCodes.eLogAndAbortSequence, message, justLoggingMessage);
            }
        }

        /// <summary>
        /// Time-program prepare, using the same lock, execute and unlock pattern with no volume
        /// setting. A lock failure aborts the sequence.
        /// </summary>
        internal void DosinoPrepare(TimeProgramEntry timeProgramEntry)
        {
            Debug.Log(Category.Info, string.Empty);

            string message;
            string justLoggingMessage;

            if (resourceLockHelper.LockResource(timeProgramEntry, ConfigDataObject.DeviceName, out message, out justLoggingMessage))
            {
                try
                {
                    message = string.Empty;
                    ELogErrorCodes resultErrorCode = ELogErrorCodes.eLogWarningMessage;

                    UpdateDosinoControlModeState(timeProgramEntry.Index, DosinoDataSource.ControlModeEnum.Prepare);
                    virgoControlDevice?.DosinoPrepare(timeProgramEntry, LogExecutionType.TimeProgram, LogActionType.TimeProgramDosinoPrepare, ref resultErrorCode, ref message);
                    RaiseLogError(resultErrorCode, message, message);
                }
                finally
                {
                    resourceLockHelper.UnlockResource(timeProgramEntry);
                }
            }
            else
            {
                RaiseLogError(ELogErrorCodes.eLogAndAbortSequence, message, justLoggingMessage);
            }
        }

        /// <summary>
        /// Direct-control port change, with no resource lock. The control mode is updated first,
        /// then the device result is raised, starting from an empty warning when no device is
        /// attached.
        /// </summary>
        private void DosinoChangePort(Velvivel.IC.RCNet.Helper.DirectCommand directCommand)
        {
            Debug.Log(Category.Info, string.Empty);

            string message = string.Empty;
            ELogErrorCodes resultErrorCode = ELogErrorCodes.eLogWarningMessage;

            UpdateDosinoControlModeState(directCommand.Index, DosinoDataSource.ControlModeEnum.ChangePort);
            virgoControlDevice?.DosinoChangePort(directCommand, LogExecutionType.DirectControl, LogActionType.TimeProgramDosinoChangePort, ref resultErrorCode, ref message);
            RaiseLogError(resultErrorCode, message, message);
            Debug.Log(Category.Info, "end");
        }

        /// <summary>
        /// Direct-control dose, with no volume setting and no resource lock. Its result is raised
        /// in the same way as the direct-control aspirate and port change.
        /// </summary>
        private void DosinoDose(Velvivel.IC.RCNet.Helper.DirectCommand directCommand)
        {
            Debug.Log(Category.Info, string.Empty);

            string message = string.Empty;
            ELogErrorCodes resultErrorCode = ELogErrorCodes.eLogWarningMessage;

            UpdateDosinoControlModeState(directCommand.Index, DosinoDataSource.ControlModeEnum.Dose);
            virgoControlDevice?.DosinoDose(directCommand, LogExecutionType.DirectControl, LogActionType.DosinoDose, ref resultErrorCode, ref message);
            RaiseLogError(resultErrorCode, message, message);
            Debug.Log(Category.Info, "end");
        }

        #endregion
    }
}
