/*
 * Validates a loaded timetable method against the injection data for the current and next sample,
 * and enforces the order of the pre- and post-sequence phases under DataObjectLock. It also drives
 * peristaltic pump switching, remote box output lines and input scanning on flamingoDevice, and
 * applies XML configuration settings. Each device action builds parameter lists with LogHelper,
 * turns them into a message with GetErrorMessage and reports it through RaiseLogError, whose error
 * code sets the severity. configDataObject supplies the device name for every message, and
 * SetConfigSettings replaces it under configurationObjectLock and registers it with the "config"
 * resource provider. PerformPreSequencePhase has to complete before PerformPostSequencePhase is
 * accepted.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Markup;
using Agilent.RapidControl.AnalyticalResults;
using Agilent.RapidControl.AutoConfigControlInterfaces;
using Agilent.RapidControl.ControlInterfaces;
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.ResourceInterfaces;
using Agilent.RapidControl.SampleExtensionInterfaces;
using Agilent.RapidControl.Types;
using Velvivel.IC.Control;
using Velvivel.IC.Lumen;
using Velvivel.IC.OEMInterface;
using Velvivel.IC.RCNet.Helper;
using Velvivel.IC.RCNet.LogHelpers;
using Velvivel.IC.RCNet.PlugIn;
using Velvivel.IC.RCNet.ResourceProvider;
using Velvivel.IC.RCNet.TTEditor;
using Velvivel.IC.RCNet.TTEditor.UserControls;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Flamingo.Move;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;
using Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable;
using Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Dosino;
using Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Flamingo;
using ExecutionState = Velvivel.IC.RCNet.LogHelpers.ExecutionState;

namespace Velvivel.IC.RCNet.Flamingo
{
    #region class ControlIF

    /// <summary>
    /// Implementation of the instrument control interface.
    /// </summary>
    public partial class ControlIF : IRCControlAutosampler, IRCControlAnalyticalResults
    {
        #region methods

        #region private

        /// <summary>
        /// Check multiple entries in TT like after injection has to be set next vial and volume
        /// </summary>
        private bool CheckMethodAgainstInjectionInfo(out String errorMessage)
        {
            // Starts empty so that a true return always comes with an empty message; only the
            // first failing entry sets it.
            errorMessage = String.Empty;
            var methodDataObject = MethodDataObject;
            // The timetable parser gets a snapshot of the current device capabilities, such as
            // vial limit, detector and pump counts, so the entries it builds match the configured
            // hardware.
            var configObject = new TTEditor.ConfigurationObject()
            {
                MaxVial = MaxVial,
                MsbDevices = GetMsbDevices(),
                Detectors = GetDetectors(),
                InjectorsCount = InjectorsCount(),
                PeristalticPumpsCount = PeristalticPumpsCount(),
                MSMCount = MSMCount(),
                PumpsCount = PumpsCount(),
                HasStirrer = HasStirrer(),
                HasPeristalticPump = HasPeristalticPump(),
                GradientPumpsCount = GradientPumpsCount()
            };

            MethodBaseTypeTimetable timetable;
            // With no timetable text there is nothing to check, so the method only logs a warning
            // and returns true.
            if (!string.IsNullOrEmpty(methodDataObject.TimeTableMethod))
            {
                timetable = new TimeTableUI().GetTimetable(TimeTableUI.DeviceType.Flamingo,
                    methodDataObject.TimeTableMethod, configObject);

                // A timetable that can't be parsed (null) or has no entries is also accepted with
                // just a warning.
                if (timetable != null && timetable.TimetableEntry.Count > 0)
                {
                    foreach (TimeTableEntryBaseType timetableEntry in timetable.TimetableEntry)
                    {
                        Debug.Log(1, "timetableEntry.Function=" + timetableEntry.Function);
                        var item = new TimeProgramEntry
                        {
                            StartTime = DateTime.MinValue,
                            State = TimeProgramEntry.EventState.Reset,
                            RunningState = TimeProgramEntry.ExecutionState.None,
                            DeviceNum = this.DeviceNum,
                            Parallel = timetableEntry.Parallel,
                            WaitTime = 0
                        };

                        // Function holds a full type name. Only Move, Dose and Aspirate entries
                        // are checked, and every other function passes without a check.
                        switch (timetableEntry.Function)
                        {
                            case "Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Flamingo.Move.Move":
                                // The entry's PositionType is turned into text and parsed back as
                                // TTPositionType, so the two enums must share member names; a name
                                // that TTPositionType lacks makes Enum.Parse throw
                                // ArgumentException.
                                var positionType =
                                    (TTPositionType) Enum.Parse(typeof(TTPositionType),
                                        ((Move) timetableEntry).PositionType
                                        .ToString());
                                switch (positionType)
                                {
                                    // A move to the next sample's vial needs next-sample injection
                                    // data; without it the whole check fails at this entry with
                                    // the missing-next-vial message.
                                    case TTPositionType.NextVialFromSequence:
                                        if (nextSampleInjectionType == null)
                                        {
                                            // Only the ninth slot, the device name, is filled in
                                            // the error parameters; the info parameters stay all
                                            // empty. The Dose and Aspirate branches build the same
                                            // shape.
                                            var errorParameters =
                                                LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "",
                                                    configDataObject.DeviceName, "");
                                            var infoParameters =
                                                LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "",
                                                    "", "");
                                            errorMessage =
                                                LogHelper.Instance.GetErrorMessage(
                                                    LogExecutionType.LoadMethod,
                                                    LogActionType.TimeProgramMissingInformationNextVial,
                                                    Velvivel.IC.RCNet.LogHelpers.ExecutionState.failed,
                                                    errorParameters, infoParameters);
                                            return false; // Error
                                        }

                                        break;
                                    // Both sequence-vial position types depend on the current
                                    // sample's injection data. Any other position type needs no
                                    // sample data and passes.
                                    case TTPositionType.VialFromSequence:
                                    case TTPositionType.VialFromSequencePlusOne:
                                        if (currentSampleInjectionType == null)
                                        {
                                            var errorParameters =
                                                LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "",
                                                    configDataObject.DeviceName, "");
                                            var infoParameters =
                                                LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "",
                                                    "", "");
                                            errorMessage =
                                                LogHelper.Instance.GetErrorMessage(
                                                    LogExecutionType.LoadMethod,
                                                    LogActionType.TimeProgramMissingInformationVial,
                                                    Velvivel.IC.RCNet.LogHelpers.ExecutionState.failed,
                                                    errorParameters, infoParameters);
                                            return false; // Error
                                        }

                                        break;
                                }

                                break;
                            case "Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.Dose":
                                // If the object is not a Dose even though the function name says
                                // it is, the entry is skipped instead of failing.
                                var dose = timetableEntry as Dose;
                                if (dose == null)
                                    continue;
                                // Same enum round trip as for Move: VolumeInput is parsed by name
                                // into TTDosinoVolumeInput.
                                switch ((TTDosinoVolumeInput)Enum.Parse(typeof(TTDosinoVolumeInput), dose.VolumeInput.ToString()))
                                {
                                    case TTDosinoVolumeInput.InjectionVolume:
                                        // Inside a switch, continue applies to the enclosing
                                        // foreach. A satisfied condition moves on to the next
                                        // entry, and otherwise execution falls through to the
                                        // error and returns false. Volume inputs other than the
                                        // two injection-volume kinds need no check.
                                        if (currentSampleInjectionType != null
                                            && currentSampleInjectionType.VolumeSpecified)
                                            continue;
                                        var errorParameters1 =
                                            LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "",
                                                configDataObject.DeviceName, "");
                                        var infoParameters1 =
                                            LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "",
                                                "");
                                        errorMessage =
                                            LogHelper.Instance.GetErrorMessage(LogExecutionType.LoadMethod,
                                                LogActionType.TimeProgramMissingInformationVolume,
                                                Velvivel.IC.RCNet.LogHelpers.ExecutionState.failed, errorParameters1, infoParameters1);
                                        return false; // Error

                                    // Here the volume must come from the next sample, so
                                    // nextSampleInjectionType must exist and carry a specified
                                    // volume.
                                    case TTDosinoVolumeInput.InjectionVolumeNextSample:
                                        if (nextSampleInjectionType != null
                                            && nextSampleInjectionType.VolumeSpecified)
                                            continue;
                                        var errorParameters2 =
                                            LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "",
                                                configDataObject.DeviceName, "");
                                        var infoParameters2 =
                                            LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "",
                                                "");
                                        errorMessage =
                                            LogHelper.Instance.GetErrorMessage(LogExecutionType.LoadMethod,
                                                LogActionType.TimeProgramMissingInformationVolume,
                                                Velvivel.IC.RCNet.LogHelpers.ExecutionState.failed, errorParameters2, infoParameters2);
                                        return false; // Error
                                }

                                break;
                            // Aspirate entries get exactly the same volume rules as Dose entries,
                            // with the same missing-volume message.
                            case "Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.Aspirate":
                                var aspirate = timetableEntry as Aspirate;
                                if (aspirate == null)
                                    continue;
                                switch ((TTDosinoVolumeInput)Enum.Parse(typeof(TTDosinoVolumeInput), aspirate.VolumeInput.ToString()))
                                {
                                    case TTDosinoVolumeInput.InjectionVolume:
                                        if (currentSampleInjectionType != null
                                            && currentSampleInjectionType.VolumeSpecified)
                                            continue;
                                        var errorParameters3 =
                                            LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "",
                                                configDataObject.DeviceName, "");
                                        var infoParameters3 =
                                            LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "",
                                                "");
                                        errorMessage =
                                            LogHelper.Instance.GetErrorMessage(LogExecutionType.LoadMethod,
                                                LogActionType.TimeProgramMissingInformationVolume,
                                                Velvivel.IC.RCNet.LogHelpers.ExecutionState.failed, errorParameters3, infoParameters3);
                                        return false; // Error

                                    case TTDosinoVolumeInput.InjectionVolumeNextSample:
                                        if (nextSampleInjectionType != null
                                            && nextSampleInjectionType.VolumeSpecified)
                                            continue;
                                        var errorParameters4 =
                                            LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "",
                                                configDataObject.DeviceName, "");
                                        var infoParameters4 =
                                            LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "",
                                                "");
                                        errorMessage =
                                            LogHelper.Instance.GetErrorMessage(LogExecutionType.LoadMethod,
                                                LogActionType.TimeProgramMissingInformationVolume,
                                                Velvivel.IC.RCNet.LogHelpers.ExecutionState.failed, errorParameters4, infoParameters4);
                                        return false; // Error
                                }

                                break;
                        }
                    }
                }
                else
                {
                    // A parsed but empty timetable is not treated as an error.
                    Debug.LogWarning(1, "TimeTable.Entry Count is 0");
                }
            }
            else
            {
                Debug.LogWarning(1, "TimeTable is null or empty");
            }

            // Reached when every Move, Dose and Aspirate entry found the sample data it needs, or
            // when there was nothing to check.
            return true;
        }

        #endregion

        #endregion

        #region implemented members

        #region sequence phases

        #region PerformPostSequencePhase

        /// <summary>
        /// Control the post sequence phase.
        /// </summary>
        public void PerformPostSequencePhase()
        {
            Debug.Log(1, string.Empty);
            // The phase fields are read and written only while DataObjectLock is held, so the
            // check and the update happen as one step for any caller that takes the same lock.
            lock (DataObjectLock)
            {
                // The post phase is accepted only while it is Initialized and the pre phase has
                // Completed; any other combination is a fatal call-order error.
                if (postSequencePhase != SequencePhase.Initialized)
                {
                    throw new RCFatalException("illegal call sequence.");
                }

                if (preSequencePhase != SequencePhase.Completed)
                {
                    throw new RCFatalException("illegal call sequence.");
                }

                // Starting and Completed are both set inside the same lock, so another thread that
                // takes DataObjectLock never sees Starting.
                postSequencePhase = SequencePhase.Starting;

                postSequencePhase = SequencePhase.Completed;
                // Resetting the pre phase to Unused makes PerformPreSequencePhase throw for as
                // long as preSequencePhase stays Unused, because that method requires Initialized.
                preSequencePhase = SequencePhase.Unused;
                
            }
        }
        #endregion

        #region PerformPreSequencePhase

        /// <summary>
        /// Moves the pre phase from Initialized to Completed under DataObjectLock. It is accepted
        /// only while the post phase is Unused (no post phase yet) or Completed (earlier cycle
        /// finished); every other state throws RCFatalException.
        /// </summary>
        public void PerformPreSequencePhase()
        {
            Debug.Log(1, string.Empty);
            lock (DataObjectLock)
            {
                if (preSequencePhase != SequencePhase.Initialized)
                {
                    throw new RCFatalException("illegal call sequence.");
                }

                // For example, a post phase that is already Initialized or Starting at this point
                // counts as an illegal call sequence.
                switch (postSequencePhase)
                {
                    case SequencePhase.Unused:
                    case SequencePhase.Completed:
                        preSequencePhase = SequencePhase.Starting;
                        preSequencePhase = SequencePhase.Completed;
                        break;
                    default:
                        throw new RCFatalException("illegal call sequence.");
                }
            }
        }
        #endregion
           
        #endregion

        #region IRCControlAutosampler

        #region PerformPretreatInjection
        /// <summary>
        /// Control the pre treatment injection.
        /// </summary>
        /// <param name="injectInfo">Contains all information about the single injectors.</param>
        public void PerformPretreatInjection(IRCInjectionInfo injectInfo)
        {
            Debug.Log(1, string.Empty);
            // injectInfo isn't read; the only effect is a request to change the run state to
            // injecting.
            this.RequestRunStateChange(EDeviceRunStates.eRInjecting);
        }
        #endregion

        #region PeristalticPump
        
        /// <summary>
        /// Retries switching the pump until the device confirms, the retries run out or
        /// cancellation is requested. It then builds one log message from that outcome and raises
        /// it at the matching severity.
        /// </summary>
        public void PeristalticPumpOnOff(LogExecutionType logExecutionType, CancellationToken cancellationToken, int index, bool on, int rate)
        {
            Debug.Log(1, string.Format("logExecutionType={0}, index={1}, on={2}, rate={3}", logExecutionType, index, on, rate));
            // The loop makes at most 80 attempts, each followed by a sleep of
            // ProcessRunStateSleepTime. The sleep runs even after a successful attempt, so the
            // shortest call still waits once.
            int retries = 80;
            bool onOff = false;
            // Cancellation is checked only before each attempt; an attempt or sleep already under
            // way is not cut short.
            while (!onOff && retries > 0 && !cancellationToken.IsCancellationRequested)
            {
                Debug.Log(1, string.Format("Retries left:{0}", retries));
                onOff = flamingoDevice.PeristalticPumpOnOff(on, rate);
                Thread.Sleep(ProcessRunStateSleepTime);
                retries--;
            }
            ELogErrorCodes errorCode;
            ExecutionState executionState;
            IList<IList<string>> errorParameters = (LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", ""));
            // The pump number is logged 1-based (index 0 shows as "1"). The rate is added only
            // when switching on, and the device name sits in the ninth slot.
            IList<IList<string>> varInformationStrings = (!on
                ? LogHelper.Instance.GetParamList(null, (index + 1).ToString(), "", "", "", "", "", "",
                    configDataObject.DeviceName, "")
                : LogHelper.Instance.GetParamList(null, (index + 1).ToString(), rate.ToString(), "", "", "", "", "",
                    configDataObject.DeviceName, ""));
            // Outcome mapping: not confirmed and cancelled gives an information message with state
            // cancelled; not confirmed after all retries gives abort-current-run with state
            // failed.
            if (!onOff)
            {
                if (cancellationToken.IsCancellationRequested)
                {
                    errorCode = ELogErrorCodes.eLogInformationMessage;
                    executionState = ExecutionState.cancelled;
                }
                else
                {
                    errorCode = ELogErrorCodes.eLogAndAbortCurrentRunOnly;
                    executionState = ExecutionState.failed;
                }
            }
            else
            {
                // A successful switch is logged with eLogInformationMessage and the succeeded state, so
                // the switch below routes it to the plain log.
                errorCode = ELogErrorCodes.eLogInformationMessage;
                executionState = ExecutionState.succeeded;
            }

            // The action type follows the requested direction, pump on or pump off, whatever the
            // outcome was.
            string message = LogHelper.Instance.GetErrorMessage(logExecutionType,
                    !on?LogActionType.PeristalticPumpOff: LogActionType.PeristalticPumpOn,
                    executionState,
                    varInformationStrings,
                    errorParameters
                    
            );
            // The host gets the message first; the switch below only mirrors it into the debug log
            // at a matching level.
            this.RaiseLogError(errorCode, message, message, false);
            // Only eLogAndAbortCurrentRunOnly and eLogInformationMessage can be set above, so the
            // other cases and the default throw are not reached from this method.
            switch (errorCode)
            {
                case ELogErrorCodes.eLogAndAbortCurrentRunOnly:
                {
                    Debug.LogError(1, message);
                    break;
                }

                case ELogErrorCodes.eLogAndAbortSequence:
                {
                    Debug.LogError(1, message);
                    break;
                }
                case ELogErrorCodes.eLogAndAbortSequenceAfterRunCompletes:
                {
                    Debug.LogError(1, message);
                    break;
                }
                case ELogErrorCodes.eLogWarningMessage:
                {
                    Debug.LogWarning(1, message);
                    break;
                }
                case ELogErrorCodes.eLogInformationMessage:
                {
                    Debug.Log(1, message);
                    break;
                }
                default:
                {
                    throw new ArgumentOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// Returns the device's ReturnState unchanged; only the rate is passed to flamingoDevice.
        /// </summary>
        public ReturnState PeristalticPumpRate(int index, int rate)
        {
            return flamingoDevice.PeristalticPumpRate(rate);
        }
        #endregion

        #region PresetInjectionInfo
        /// <summary>
        /// Only writes the injection data of each injector to the debug log; no field is changed.
        /// </summary>
        public void PresetInjectionInfo(IRCInjectionInfo injectInfo)
        {
            // Each injector's Injection is read without a null check, while NextInjection is
            // logged only when present.
            for (int i = 0; i < injectInfo.Injectors.Length; i++)
            {
                Debug.Log(1, string.Format("Injectors[{0}].InjectorTypeID={1}", i, injectInfo.Injectors[i].InjectorTypeID));
                Debug.Log(1, string.Format("Injectors[{0}].Injection.InjectionVial={1}", i, injectInfo.Injectors[i].Injection.InjectionVial));
                Debug.Log(1, string.Format("Injectors[{0}].Injection.InjectionVolume={1}", i, injectInfo.Injectors[i].Injection.InjectionVolume));
                Debug.Log(1, string.Format("Injectors[{0}].Injection.OnSampleIDMismatch={1}", i, injectInfo.Injectors[i].Injection.OnSampleIDMismatch));
                Debug.Log(1, string.Format("Injectors[{0}].Injection.SampleID={1}", i, injectInfo.Injectors[i].Injection.SampleID));
                if (injectInfo.Injectors[i].NextInjection != null)
                {
                    Debug.Log(1, string.Format("Injectors[{0}].NextInjection.VolumeSpecified={1}", i, injectInfo.Injectors[i].NextInjection.VolumeSpecified));
                    Debug.Log(1, string.Format("Injectors[{0}].NextInjection.NextInjectionVial={1}", i, injectInfo.Injectors[i].NextInjection.InjectionVial));
                    Debug.Log(1, string.Format("Injectors[{0}].NextInjection.NextInjectionVolume={1}", i, injectInfo.Injectors[i].NextInjection.InjectionVolume));
                    Debug.Log(1, string.Format("Injectors[{0}].NextInjection.OnSampleIDMismatch={1}", i, injectInfo.Injectors[i].NextInjection.OnSampleIDMismatch));
                    Debug.Log(1, string.Format("Injectors[{0}].NextInjection.SampleID={1}", i, injectInfo.Injectors[i].NextInjection.SampleID));
                    Debug.Log(1, string.Format("Injectors[{0}].NextInjection.VolumeSpecified={1}", i, injectInfo.Injectors[i].NextInjection.VolumeSpecified));
                }
            }
        }
        #endregion

        #region RemoteBoxSetLines

        /// <summary>
        /// Turns a line pattern of '0', '1', '*' and 'p' characters into a bit mask and a level,
        /// sends both to the remote box, and logs success. The leftmost character is the highest
        /// bit.
        /// </summary>
        public void RemoteBoxSetLines(LogExecutionType logExecutionType, int index, string outputSignal, int pulseLength)
        {
            Debug.Log(1, "start");
            int pulseLengthms = 0;
            // A null or empty pattern does nothing: no device call and no log entry.
            if (!string.IsNullOrEmpty(outputSignal))
            {
                // Any 'p' makes the whole command a pulse of pulseLength; otherwise the pulse
                // length stays 0.
                if (outputSignal.Contains("p"))
                {
                    pulseLengthms = pulseLength;
                }
                // In the level, '*' counts as 0 and 'p' as 1. For example, "1*p0" becomes "1010",
                // so the level is 10. Any other character makes Convert.ToInt64 throw
                // FormatException.
                int level = (int)Convert.ToInt64(outputSignal.Replace('*', '0').Replace('p', '1'), 2);
                string mask = String.Empty;
                // Without a pulse, every '0' or '1' line is selected and '*' lines are left out;
                // "1*0*" gives mask "1010" = 10 with level "1000" = 8. With a pulse, only 'p'
                // lines are selected; "1*p0" gives mask "10" = 2. Leading zeros are never added,
                // which does not change the value.
                foreach (var c in outputSignal.ToCharArray())
                {
                    if (!string.IsNullOrEmpty(mask) && c == '*')
                        mask = mask + "0";

                    if (pulseLengthms > 0)
                    {
                        if (c == 'p')
                            mask = mask + "1";
                        else if (!string.IsNullOrEmpty(mask) && (c == '0' || c == '1'))
                            mask = mask + "0";
                    }
                    else
                    {
                        if (c == '0' || c == '1')
                            mask = mask + "1";
                    }
                }

                // A pattern that selects no line, for example "****", leaves the mask at 0.
                int intMask = 0;
                if (!string.IsNullOrEmpty(mask))
                    intMask = (int)Convert.ToInt64(mask, 2);
                Debug.Log(1, string.Format("Index = {0} - mask = {1} - level = {2})", index, intMask, level));
                // The device call's result isn't checked, so the message below always reports
                // success.
                flamingoDevice.RemoteBoxSetLines(index, intMask, level, pulseLengthms);

                // The log records the 1-based output index and the raw pattern as given, not the
                // derived mask and level.
                IList<IList<string>> varInformationStrings = (LogHelper.Instance.GetParamList(null, (index + 1).ToString(), outputSignal, "", "",
                        "", "", "", configDataObject.DeviceName, ""));
                IList<IList<string>> errorParameters = (LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", ""));

                // Direct control and timetable execution are logged under different action types.
                string message = LogHelper.Instance.GetErrorMessage(logExecutionType,
                    (logExecutionType == LogExecutionType.DirectControl )
                    ? LogActionType.RemoteBoxSetLines
                    : LogActionType.TimeProgramRemoteBoxSetLines,

                    Velvivel.IC.RCNet.LogHelpers.ExecutionState.succeeded, varInformationStrings, errorParameters);

                RaiseLogError(ELogErrorCodes.eLogInformationMessage, message, message, false);
            }
        }

        /// <summary>
        /// Reads the three scan settings from a timetable entry's parameter list. Missing names
        /// keep the defaults null, false and 0.0, unknown names are ignored, and a repeated name
        /// overwrites the earlier value.
        /// </summary>
        private static void ParseRemoteBoxScanLinesParameters(List<TimeProgramEntryParameter> parameters,
            out string inputSignal, out bool useTimeOut, out double timeOut)
        {
            inputSignal = null;
            useTimeOut = false;
            timeOut = 0.0;
            foreach (TimeProgramEntryParameter parameter in parameters)
            {
                switch (parameter.Name)
                {
                    case "InputSignal":
                        inputSignal = parameter.Value.ToString();
                        break;
                    case "UseTimeOut":
                        // Boolean.Parse and Double.Parse throw FormatException on text they can't
                        // read. Double.Parse uses the current culture, so the decimal separator
                        // depends on the machine's settings.
                        useTimeOut = Boolean.Parse(parameter.Value.ToString());
                        break;
                    case "TimeOut":
                        timeOut = Double.Parse(parameter.Value.ToString());
                        break;
                }
            }
        }

        // only use if ResourceLockHelper.LockResource was successful
        // otherwise RaiseLogError
        internal void RemoteBoxScanLines(TimeProgramEntry timeProgramEntry, CancellationToken cancellationToken)
        {
            Debug.Log(1, string.Empty);
            string processName;
            string explanation;
            // The scan runs only while the resource lock for this entry is held. If the lock can't
            // be taken, the helper's processName and explanation are raised as an
            // abort-current-run error instead.
            if (resourceLockHelper.LockResource(timeProgramEntry, ConfigDataObject.DeviceName, out processName, out explanation))
            {
                try
                {
                    string inputSignal;
                    bool useTimeOut;
                    double timeOut;
                    ParseRemoteBoxScanLinesParameters(timeProgramEntry.Parameters, out inputSignal, out useTimeOut, out timeOut);
                    RemoteBoxScanLines(cancellationToken, timeProgramEntry.Index, inputSignal, useTimeOut, timeOut);
                }
                finally
                {
                    // The lock is released in finally so that a parse exception or a failing scan
                    // can't leave the resource locked.
                    resourceLockHelper.UnlockResource(timeProgramEntry);
                }
            }
            else
            {
                RaiseLogError(ELogErrorCodes.eLogAndAbortCurrentRunOnly, processName, explanation, false);
            }
        }

        /// <summary>
        /// Waits on the remote box for the given input pattern, then logs the result. A failed wait
        /// raises two messages, first a timeout error that aborts the current run and then the
        /// scan-lines entry marked failed.
        /// </summary>
        internal void RemoteBoxScanLines(CancellationToken cancellationToken, int index, string inputSignal, bool useTimeOut, double timeOut)
        {
            Debug.Log(1, string.Empty);
            // An empty pattern ends the call at once, with no device call and no log.
            if (string.IsNullOrEmpty(inputSignal))
            {
                return;
            }
            int timeOutSec = 0;
            if (useTimeOut)
            {
                // timeOut is given in minutes and cut to whole seconds: 1.5 minutes gives 90, and
                // 0.01 minutes (0.6 s) gives 0. When useTimeOut is false, 0 is passed.
                timeOutSec = (int) TimeSpan.FromMinutes(timeOut).TotalSeconds;
            }
            Debug.Log(1, string.Format("Index = {0} - inputSignal = {1} - TimeOut = {2})", index, inputSignal, timeOutSec));
            ExecutionState successLogState = ExecutionState.succeeded;
            ELogErrorCodes errorLogCode = ELogErrorCodes.eLogInformationMessage;
            if (!flamingoDevice.RemoteBoxScanLines(cancellationToken, index, inputSignal, timeOutSec))
            {
                successLogState = ExecutionState.failed;
                errorLogCode = ELogErrorCodes.eLogWarningMessage;
                IList<IList<string>> errorParameters = (LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", ""));
                // For the timeout message the seconds come first, then the 1-based index, then the
                // device name. This list goes in as the fifth argument, with the empty list
                // fourth.
                IList<IList<string>> varInformationStrings = (LogHelper.Instance.GetParamList(null, timeOutSec.ToString(), (index + 1).ToString(), configDataObject.DeviceName, "", "", "", "", "", ""));
                string error = LogHelper.Instance.GetErrorMessage(LogExecutionType.TimeProgram,
                    LogActionType.RemoteBoxTimeout,
                    ExecutionState.failed,
                    errorParameters,
                    varInformationStrings
                );
                RaiseLogError(ELogErrorCodes.eLogAndAbortCurrentRunOnly, error, error, false);
            }

            // The timeout is logged in its original minutes with invariant formatting, so 1.5
            // always appears as "1.5".
            IList<IList<string>> parameters = (LogHelper.Instance.GetParamList(null, (index + 1).ToString(), inputSignal, useTimeOut.ToString(), timeOut.ToString(CultureInfo.InvariantCulture),
                        "", "", "", configDataObject.DeviceName, "")
                );
            IList<IList<string>> errorInfo = (LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", ""));
            string message = LogHelper.Instance.GetErrorMessage(LogExecutionType.TimeProgram,
                LogActionType.TimeProgramRemoteBoxScanLines,
                successLogState,
                parameters,
                errorInfo
                );

            // The summary is an information message on success and a warning on failure; the abort
            // on failure comes only from the earlier timeout message.
            RaiseLogError(errorLogCode, message, message, false);
        }
        #endregion
        
        #region RunHasBeenTriggered
        /// <summary>
        /// Starts the run only if it hasn't started yet and the device is still in prerun, so a
        /// repeated trigger has no effect.
        /// </summary>
        public void RunHasBeenTriggered()
        {
            Debug.Log(1, string.Empty);
            // BasicState is read once, before the lock is taken.
            var basicState = BasicState;
            bool started;
            // Only the runStarted read is under the lock; StartRun is called after the lock has
            // been released.
            lock (DataObjectLock)
            {
                started = runStarted;
            }
            if (!started && basicState.RunState == EDeviceRunStates.eRPrerun)
            {
                StartRun();
            }
        }
        #endregion

        #region SetAutoConfigInfo
        /// <summary>
        /// Set configuration info from auto configuration to the device.
        /// </summary>
        /// <param name="xmlAutoConfigInfo">XML based string with auto configuration info.</param>
        public void SetAutoConfigInfo(string xmlAutoConfigInfo)
        {
            // Only logs the call; the auto-configuration XML is not applied.
            Debug.Log(1, string.Empty);
        }

        #endregion
        #endregion

        #region IRCControlDeviceDriver

        #region SetConfigSettings

        /// <summary>
        /// Applies new configuration XML. On the first call it also reports the device as
        /// connected. It then replaces configDataObject, registers it as the "config" resource,
        /// picks the instrument configuration from the firmware reply type and notifies the host.
        /// </summary>
        public void SetConfigSettings(string xmlConfigSettings)
        {
            Debug.Log(1, xmlConfigSettings);

            // The connected state is raised before the XML is parsed, so even an invalid first
            // configuration clears initialConfig and raises Connected once.
            if (initialConfig)
            {
                RaiseSetDeviceConnectionState(EDeviceConnectionStates.Connected);
                initialConfig = false;
            }

            lock (configurationObjectLock)
            {
                // XML that can't be deserialized ends the call with RCFatalException, before
                // registration or notification.
                if (!SerializableHelper.SetXml(out configDataObject, xmlConfigSettings))
                    throw new RCFatalException("configuration settings are invalid. could not set the configuration settings");
            }

            lock (resourceProviderLock)
            {
                // The object is registered under the fixed ID "config" with the matching provider,
                // inside resourceProviderLock.
                configDataObject.ResourceId = "config";
                resourceProviders["config"].Register(configDataObject);
            }

            // The static instrument configuration is derived only from the firmware reply type in
            // the new settings.
            staticInstrumentConfiguration = InstrumentConfigurationsHelper.GetInstrumentByFirmwareReplyType(
                configDataObject.Instrument.FirmwareReplyType);

            // The host receives the unchanged XML string with the config-changed notification.
            RaiseDeviceNotification(EDeviceNotification.eConfigChanged, xmlConfigSettings);
        }
        #endregion

        #region SetConnectionInfo
        public void SetConnectionInfo(IRCConnectionInfo connectionInfo)
        {
            Debug.Log(1, string.Empty);
            // Wraps the host's connection info with the address fixed to "USB" and stores it on
            // configDataObject, replacing any earlier connection info.
            configDataObject.ConnectionInfo = new USBConnectionInfo(connectionInfo) {Address = "USB"};
        }
        #endregion

        #region SetDeviceActivityState
        /// <summary>
        /// Set the device activity states like idle, running, ...
        /// </summary>
        /// <param name="activityState">The activity state.</param>
        public void SetDeviceActivityState(ERCDeviceActivityState activityState)
        {
            // Only logs the call; the activity state is not stored or acted on.
            Debug.Log(1, string.Empty);
        }
        #endregion
        #endregion
        #endregion
    }
    #endregion
}
