/*
 * Implements sequence-phase bookkeeping, timetable validation, remote box line control, MSM and
 * peristaltic pump forwarding, and host-supplied settings for a device controller. The pre- and
 * post-sequence calls are a small state machine guarded by DataObjectLock, and each call checks
 * the other phase before moving on. Remote box scan and set requests become calls on
 * virgoControlDevice, and every completed request is reported through RaiseLogError with a
 * localized message from LogHelper. Method data read under methodDataObjectLock is cloned, so that
 * device calls run on a copy outside the lock.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using Agilent.RapidControl;
using Agilent.RapidControl.AnalyticalResults;
using Agilent.RapidControl.AutoConfigControlInterfaces;
using Agilent.RapidControl.ControlInterfaces;
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.KeyValueInterfaces;
using Agilent.RapidControl.ResourceInterfaces;
using Agilent.RapidControl.SampleExtensionInterfaces;
using Agilent.RapidControl.Types;
using Velvivel.IC.RCNet.Helper;
using Velvivel.IC.RCNet.Virgo.DoseIn;
using Types = Agilent.RapidControl.Types;

namespace Velvivel.IC.RCNet.Virgo {
	public partial class ControlIF : IRCControlAutosampler, IRCControlIFBase, IRCControlIFBaseEvents, IRCIFBase, IRCControlDeviceStatus, IRCControlDeviceActivityState, IRCControlRun, IRCControlBasicRunStatesEvents, IRCControlAuxTraces, IRCControlChromTraces, IRCControlDeviceControl, IRCControlPreSequencePhase, IRCControlPostSequencePhase, IRCControlExtendRun, IRCControlPretreatUpload, IRCControlMethodUpload, IRCControlBasicStates, IRCControlBasicStateInfoEvents, IRCControlMonitorTrace, IRCControlInjectionInfo, IRCResourcesProvider, IRCControlDeviceGroupRuntime, IRCAutoConfigControlIF, IRCAutoConfigControlIFBaseEvents, IRCPostAutoConfigIF, IRCControlIFSampleExtension, IDisposable, ICustomEvents, ICustomControl, IRCControlAnalyticalResults {
		/// <summary>
		/// A resource that cannot be locked is reported with the abort-sequence code, so the
		/// running sequence stops rather than carrying on.
		/// </summary>
		private const ELogErrorCodes DeviceNotReadyToStartErrorCode = ELogErrorCodes.eLogAndAbortSequence;
		/// <summary>
		/// Remote box outcomes are logged without stopping anything: information on success or
		/// cancellation, warning on any other return state.
		/// </summary>
		private const ELogErrorCodes RemoteBoxSuccessErrorCode = ELogErrorCodes.eLogInformationMessage;
		private const ELogErrorCodes RemoteBoxIssueErrorCode = ELogErrorCodes.eLogWarningMessage;

		/// <summary>
		/// Returns false with a localized errorMessage when a Dose or Aspirate timetable entry
		/// takes its volume from the current or next sample's injection but that injection has no
		/// volume specified. A method with no timetable text, or with a timetable that parses to
		/// null or to no entries, passes.
		/// </summary>
		private bool CheckMethodAgainstInjectionInfo(out string errorMessage) {
			errorMessage = string.Empty;
			Method.MethodDataObject methodDataObject = MethodDataObject;
			TTEditor.ConfigurationObject ttConfigDataObject = new TTEditor.ConfigurationObject {MaxVial = MaxVial, MsbDevices = GetMsbDevices(), Detectors = GetDetectors(), InjectorsCount = InjectorsCount(), PeristalticPumpsCount = PeristalticPumpsCount(), MSMCount = MSMCount(), PumpsCount = PumpsCount(), HasStirrer = HasStirrer(), HasPeristalticPump = HasPeristalticPump(), GradientPumpsCount = GradientPumpsCount()};
			if (string.IsNullOrEmpty(methodDataObject.TimeTableMethod)) {
				Debug.LogWarning(Debug.Area.COMMON, "TimeTable is null or empty");
				return true;
			}
			// The timetable is rebuilt from the method's text using the present hardware counts,
			// so it is parsed against the current configuration.
			TTEditor.UserControls.Method.MethodBaseTypeTimetable timetable = new TTEditor.TimeTableUI().GetTimetable(TTEditor.TimeTableUI.DeviceType.Virgo, methodDataObject.TimeTableMethod, ttConfigDataObject);
			if (null == timetable || 0 == timetable.TimetableEntry.Count) {
				Debug.LogWarning(Debug.Area.COMMON, "TimeTable.Entry Count is 0");
				return true;
			}
			foreach (TTEditor.UserControls.Method.TimeTableEntryBaseType timetableEntry in timetable.TimetableEntry) {
				Debug.Log(Debug.Area.COMMON, "timetableEntry.Function=" + timetableEntry.Function);
				switch (timetableEntry.Function) {
					case "Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.Dose": {
						TTEditor.UserControls.FlexCubeMethod.Dosino.Dose dose = timetableEntry as TTEditor.UserControls.FlexCubeMethod.Dosino.Dose;
						if (null == dose) {
							// An entry whose function name matches but which is not actually a
							// Dose instance is skipped rather than failing the check.
							continue;
						}
						// The entry's VolumeInput is turned into TTDosinoVolumeInput through its
						// name, and Enum.Parse throws ArgumentException if that name is not a
						// member. Volume inputs other than the two injection cases are accepted
						// without any check.
						switch ((TTEditor.UserControls.TimeTable.UserControls.Dosino.TTDosinoVolumeInput)Enum.Parse(typeof(TTEditor.UserControls.TimeTable.UserControls.Dosino.TTDosinoVolumeInput), dose.VolumeInput.ToString()))
						{
							case TTEditor.UserControls.TimeTable.UserControls.Dosino.TTDosinoVolumeInput.InjectionVolume:
								if (currentSampleInjectionType != null && currentSampleInjectionType.VolumeSpecified) {
									break;
								}
								IList<IList<string>> paramList = LogHelpers.LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", configDataObject.DeviceName, "");
								IList<IList<string>> nullParamList = LogHelpers.LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
								errorMessage = LogHelpers.LogHelper.Instance.GetErrorMessage(LogHelpers.LogExecutionType.LoadMethod, LogHelpers.LogActionType.TimeProgramMissingInformationVolume, LogHelpers.ExecutionState.failed, paramList, nullParamList);
								return false;
							case TTEditor.UserControls.TimeTable.UserControls.Dosino.TTDosinoVolumeInput.InjectionVolumeNextSample:
								if (nextSampleInjectionType != null && nextSampleInjectionType.VolumeSpecified) {
									break;
								}
								IList<IList<string>> paramList1 = LogHelpers.LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", configDataObject.DeviceName, "");
								IList<IList<string>> nullParamList1 = LogHelpers.LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
								errorMessage = LogHelpers.LogHelper.Instance.GetErrorMessage(LogHelpers.LogExecutionType.LoadMethod, LogHelpers.LogActionType.TimeProgramMissingInformationVolume, LogHelpers.ExecutionState.failed, paramList1, nullParamList1);
								return false;
						}
						break;
					}
					case "Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.Aspirate": {
						TTEditor.UserControls.FlexCubeMethod.Dosino.Aspirate aspirate = timetableEntry as TTEditor.UserControls.FlexCubeMethod.Dosino.Aspirate;
						if (null == aspirate) {
							continue;
						}
						switch ((TTEditor.UserControls.TimeTable.UserControls.Dosino.TTDosinoVolumeInput)Enum.Parse(typeof(TTEditor.UserControls.TimeTable.UserControls.Dosino.TTDosinoVolumeInput), aspirate.VolumeInput.ToString()))
						{
							case TTEditor.UserControls.TimeTable.UserControls.Dosino.TTDosinoVolumeInput.InjectionVolume:
								// Same rule as for Dose, written as a direct failure test: a
								// missing injection object counts the same as one without a
								// volume.
								if (null == currentSampleInjectionType || !currentSampleInjectionType.VolumeSpecified) {
									IList<IList<string>> paramList = LogHelpers.LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", configDataObject.DeviceName, "");
									IList<IList<string>> nullParamList = LogHelpers.LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
									errorMessage = LogHelpers.LogHelper.Instance.GetErrorMessage(LogHelpers.LogExecutionType.LoadMethod, LogHelpers.LogActionType.TimeProgramMissingInformationVolume, LogHelpers.ExecutionState.failed, paramList, nullParamList);
									return false;
								}

								break;
							case TTEditor.UserControls.TimeTable.UserControls.Dosino.TTDosinoVolumeInput.InjectionVolumeNextSample:
								if (null == nextSampleInjectionType || !nextSampleInjectionType.VolumeSpecified) {
									IList<IList<string>> paramList = LogHelpers.LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", configDataObject.DeviceName, "");
									IList<IList<string>> nullParamList = LogHelpers.LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
									errorMessage = LogHelpers.LogHelper.Instance.GetErrorMessage(LogHelpers.LogExecutionType.LoadMethod, LogHelpers.LogActionType.TimeProgramMissingInformationVolume, LogHelpers.ExecutionState.failed, paramList, nullParamList);
									return false;
								}

								break;
						}
						break;
					}
				}
			}

			return true;
		}

		/// <summary>
		/// Closes a sequence: it requires postSequencePhase to be Initialized and the pre-sequence
		/// phase to be Completed. Afterwards preSequencePhase is Unused, so PerformPreSequencePhase
		/// throws again until that phase is set back to Initialized.
		/// </summary>
		public void PerformPostSequencePhase() {
			Debug.Log(Debug.Area.COMMON, string.Empty);
			lock (DataObjectLock) {
				if (ControlIF.SequencePhase.Initialized != postSequencePhase) {
					throw new RCFatalException("illegal call sequence.");
				}

				if (ControlIF.SequencePhase.Completed != preSequencePhase) {
					throw new RCFatalException("illegal call sequence.");
				}

				// No work is done between Starting and Completed, so under the lock the phase
				// moves straight to Completed.
				postSequencePhase = ControlIF.SequencePhase.Starting;
				postSequencePhase = ControlIF.SequencePhase.Completed;
				preSequencePhase = ControlIF.SequencePhase.Unused;
			}
		}

		/// <summary>
		/// Opens a sequence: preSequencePhase must be Initialized, and the post phase must be
		/// either never used or already completed. This keeps pre and post calls strictly
		/// alternating.
		/// </summary>
		public void PerformPreSequencePhase() {
			Debug.Log(Debug.Area.COMMON, string.Empty);
			lock (DataObjectLock) {
				if (ControlIF.SequencePhase.Initialized != preSequencePhase) {
					throw new RCFatalException("illegal call sequence.");
				}

				if (ControlIF.SequencePhase.Unused != postSequencePhase && ControlIF.SequencePhase.Completed != postSequencePhase) {
					throw new RCFatalException("illegal call sequence.");
				}

				preSequencePhase = ControlIF.SequencePhase.Starting;
				preSequencePhase = ControlIF.SequencePhase.Completed;
			}
		}

		/// <summary>
		/// Only requests the injecting run state; RunHasBeenTriggered later starts the run when it
		/// finds that state.
		/// </summary>
		public void PerformPretreatInjection(IRCInjectionInfo injectInfo) {
			Debug.Log(Debug.Area.COMMON, string.Empty);
			RequestRunStateChange(Types.EDeviceRunStates.eRInjecting);
		}

		/// <summary>
		/// MSM steps always go to device ID 0, and they are dropped silently if no device is
		/// connected.
		/// </summary>
		public void MsmStep(int index, bool executionCondition, double regenerationTime) {
			if (virgoControlDevice == null) {
				return;
			}
			virgoControlDevice.MsmStep(0, index, executionCondition, regenerationTime);
		}

		/// <summary>
		/// The on/off flag is stored in peristalticPumpOnList before the device is checked, so it
		/// is updated even when no device is connected. OnOff values other than On and Off leave
		/// the list unchanged.
		/// </summary>
		public void PeristalticMsmOnOff(int index, Velvivel.IC.Control.Interfaces.OnOff onOff, int rate) {
			if (Velvivel.IC.Control.Interfaces.OnOff.Off == onOff) {
				peristalticPumpOnList[index] = false;
			}
			else if (Velvivel.IC.Control.Interfaces.OnOff.On == onOff) {
				peristalticPumpOnList[index] = true;
			}
			PeristalticMsmOnOff(0, index, onOff, rate);
		}

		/// <summary>
		/// The rate is sent only when the device accepted the on/off command with Ok; any other
		/// return state leaves the rate untouched.
		/// </summary>
		public void PeristalticMsmOnOff(int deviceID, int index, Velvivel.IC.Control.Interfaces.OnOff onOff, int rate) {
			if (virgoControlDevice == null) {
				return;
			}
			Velvivel.IC.Control.Interfaces.ReturnState rs = virgoControlDevice.PeristalticMsmOnOff(deviceID, index, onOff);
			if (Velvivel.IC.Control.Interfaces.ReturnState.Ok == rs) {
				virgoControlDevice.PeristalticMsmRate(deviceID, index, rate);
			}
		}

		public void PeristalticMsmRate(int index, int rate) {
			PeristalticMsmRate(0, index, rate);
		}

		public void PeristalticMsmRate(int deviceID, int index, int rate) {
			if (virgoControlDevice == null) {
				return;
			}
			virgoControlDevice.PeristalticMsmRate(deviceID, index, rate);
		}

		/// <summary>
		/// Only writes each injector's current and next injection details to the debug log, and
		/// changes no state.
		/// </summary>
		public void PresetInjectionInfo(IRCInjectionInfo injectInfo) {
			for (int i = 0; i < injectInfo.Injectors.Length; i++) {
				Debug.Log(Debug.Area.COMMON, string.Format("Injectors[{0}].InjectorTypeID={1}", i, injectInfo.Injectors[i].InjectorTypeID));
				Debug.Log(Debug.Area.COMMON, string.Format("Injectors[{0}].Injection.InjectionVial={1}", i, injectInfo.Injectors[i].Injection.InjectionVial));
				Debug.Log(Debug.Area.COMMON, string.Format("Injectors[{0}].Injection.InjectionVolume={1}", i, injectInfo.Injectors[i].Injection.InjectionVolume));
				Debug.Log(Debug.Area.COMMON, string.Format("Injectors[{0}].Injection.OnSampleIDMismatch={1}", i, injectInfo.Injectors[i].Injection.OnSampleIDMismatch));
				Debug.Log(Debug.Area.COMMON, string.Format("Injectors[{0}].Injection.SampleID={1}", i, injectInfo.Injectors[i].Injection.SampleID));
				if (null != injectInfo.Injectors[i].NextInjection) {
					Debug.Log(Debug.Area.COMMON, string.Format("Injectors[{0}].NextInjection.VolumeSpecified={1}", i, injectInfo.Injectors[i].NextInjection.VolumeSpecified));
					Debug.Log(Debug.Area.COMMON, string.Format("Injectors[{0}].NextInjection.NextInjectionVial={1}", i, injectInfo.Injectors[i].NextInjection.InjectionVial));
					Debug.Log(Debug.Area.COMMON, string.Format("Injectors[{0}].NextInjection.NextInjectionVolume={1}", i, injectInfo.Injectors[i].NextInjection.InjectionVolume));
					Debug.Log(Debug.Area.COMMON, string.Format("Injectors[{0}].NextInjection.OnSampleIDMismatch={1}", i, injectInfo.Injectors[i].NextInjection.OnSampleIDMismatch));
					Debug.Log(Debug.Area.COMMON, string.Format("Injectors[{0}].NextInjection.SampleID={1}", i, injectInfo.Injectors[i].NextInjection.SampleID));
					Debug.Log(Debug.Area.COMMON, string.Format("Injectors[{0}].NextInjection.VolumeSpecified={1}", i, injectInfo.Injectors[i].NextInjection.VolumeSpecified));
				}
			}
		}

		/// <summary>
		/// Unknown parameter names are ignored, and a repeated name overwrites the earlier value.
		/// When a parameter is absent the defaults are null, false and 0. bool.Parse and
		/// double.Parse throw FormatException on text they cannot read, and double.Parse uses the
		/// current culture.
		/// </summary>
		private static void ParseRemoteBoxScanLinesParameters(List<TimeProgramEntryParameter> parameters, out string inputSignal, out bool useTimeOut, out double timeOut) {
			inputSignal = null;
			useTimeOut = false;
			timeOut = 0;
			foreach (TimeProgramEntryParameter parameter in parameters) {
				switch (parameter.Name) {
					case "InputSignal":
						inputSignal = parameter.Value.ToString();
						break;
					case "UseTimeOut":
						useTimeOut = bool.Parse(parameter.Value.ToString());
						break;
					case "TimeOut":
						timeOut = double.Parse(parameter.Value.ToString());
						break;
				}
			}
		}

		/// <summary>
		/// Time program entry point: it locks the entry's resource for this device, runs the scan,
		/// and always unlocks in finally, even if parsing throws.
		/// </summary>
		internal void RemoteBoxScanLines(TimeProgramEntry timeProgramEntry, CancellationToken cancellationToken) {
			Debug.Log(Debug.Area.COMMON, string.Empty);
			string deviceReady = null;
			string errorMessageSection = null;
			string inputSignal;
			bool useTimeOut;
			double timeOut;
			
			if (false == resourceLockHelper.LockResource(timeProgramEntry, ConfigDataObject.DeviceName, out deviceReady, out errorMessageSection)) {
				RaiseLogError(DeviceNotReadyToStartErrorCode, deviceReady, errorMessageSection, false);
				return;
			}
			try {
				ParseRemoteBoxScanLinesParameters(timeProgramEntry.Parameters, out inputSignal, out useTimeOut, out timeOut);
				RemoteBoxScanLines(cancellationToken, timeProgramEntry.Index, inputSignal, useTimeOut, timeOut);
			}
			finally {
				resourceLockHelper.UnlockResource(timeProgramEntry);
			}
		}

		/// <summary>
		/// An empty input signal returns at once and logs nothing.
		/// </summary>
		public void RemoteBoxScanLines(CancellationToken cancellationToken, int index, string inputSignal, bool useTimeOut, double timeOut) {
			Debug.Log(Debug.Area.COMMON, string.Empty);
			if (string.IsNullOrEmpty(inputSignal)) {
				return;
			}
			int timeOutInMilliseconds;

			if (useTimeOut) {
				// The timeout is given in minutes and passed on as whole TotalSeconds: 2 minutes
				// gives 120, and 0.01 minutes gives 0 after truncation.
				timeOutInMilliseconds = (int)TimeSpan.FromMinutes(timeOut).TotalSeconds;
			}
			else {
				// Without a timeout, int.MaxValue is passed to the device as the wait limit.
				timeOutInMilliseconds = int.MaxValue;
			}

			var res = virgoControlDevice.RemoteBoxScanLines(index, inputSignal, timeOutInMilliseconds);
			LogHelpers.ExecutionState logState;
			ELogErrorCodes errorCode;
			// A cancelled scan is logged at the success level with state cancelled, whatever the
			// device returned.
			if (Velvivel.IC.Control.Interfaces.ReturnState.Ok == res || cancellationToken.IsCancellationRequested) {
				errorCode = RemoteBoxSuccessErrorCode;
				logState = cancellationToken.IsCancellationRequested ? LogHelpers.ExecutionState.cancelled : LogHelpers.ExecutionState.succeeded;
			}
			else {
				errorCode = RemoteBoxIssueErrorCode;
				logState = LogHelpers.ExecutionState.failed;
			}
			// The index is logged 1-based (index 0 appears as "1"), and the timeout is formatted
			// with the invariant culture.
			IList<IList<string>> paramList = LogHelpers.LogHelper.Instance.GetParamList(null, (index + 1).ToString(), inputSignal, useTimeOut.ToString(), timeOut.ToString(CultureInfo.InvariantCulture), "", "", "", configDataObject.DeviceName, "");
			IList<IList<string>> nullParamList = LogHelpers.LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
			string errorMessage = LogHelpers.LogHelper.Instance.GetErrorMessage(LogHelpers.LogExecutionType.TimeProgram, LogHelpers.LogActionType.TimeProgramRemoteBoxScanLines, logState, paramList, nullParamList);
			RaiseLogError(errorCode, errorMessage, errorMessage, false);
		}

		/// <summary>
		/// Parses an output signal string of '0', '1', '*' and 'p' characters, most significant
		/// line first, into a level and a mask for the remote box. It returns CommunicationError
		/// without logging when the signal is empty, and otherwise returns the device's own return
		/// state.
		/// </summary>
		public Velvivel.IC.Control.Interfaces.ReturnState RemoteBoxSetLines(LogHelpers.LogExecutionType logExecutionType, int index, string outputSignal, int pulseLength) {
			Debug.Log(Debug.Area.COMMON, string.Empty);
			Velvivel.IC.Control.Interfaces.ReturnState returnState = Velvivel.IC.Control.Interfaces.ReturnState.CommunicationError;
			int pulseTimeWidth = 0;
			if (string.IsNullOrEmpty(outputSignal)) {
				return returnState;
			}
			// Pulse mode applies only when the signal contains 'p'; in that case pulseLength
			// becomes the pulse width.
			if (outputSignal.Contains("p")) {
				pulseTimeWidth = pulseLength;
			}
			// For the level, '*' becomes 0 and 'p' becomes 1 before the binary parse: "1*0p" gives
			// 1001, which is 9. Any other character makes Convert.ToInt64 throw FormatException.
			int level = (int)Convert.ToInt64(outputSignal.Replace('*', '0').Replace('p', '1'), 2);
			string mask = string.Empty;
			foreach (Char c in outputSignal.ToCharArray()) {
				// Leading '*' characters add nothing to the mask, since leading zeros do not
				// change its value. Later '*' characters add a 0 bit.
				if (false == string.IsNullOrEmpty(mask) && '*' == c) {
					mask += "0";
				}
				// In pulse mode only the 'p' lines are masked: "1*0p" with pulseLength 500 builds
				// "0001", so the mask is 1.
				if (0 < pulseTimeWidth) {
					if ('p' == c) {
						mask += "1";
					}
					else if ('0' == c || '1' == c) {
						mask += "0";
					}
				}
				else {
					// Without pulses every fixed line is masked: "10*1" builds "1101", so the mask
					// is 13 and the level is 9.
					if ('0' == c || '1' == c) {
						mask += "1";
					}
				}
			}
			int intMask = 0;
			if (false == string.IsNullOrEmpty(mask)) {
				intMask = (int)Convert.ToInt64(mask, 2);
			}

			Debug.LogFormat(Debug.Area.COMMON, string.Format("Index = {0} - mask = {1} - level = {2})", index, intMask, level));
			ELogErrorCodes errorCode = RemoteBoxSuccessErrorCode;
			returnState = virgoControlDevice.RemoteBoxSetLines(index, intMask, level, pulseTimeWidth);
			if (Velvivel.IC.Control.Interfaces.ReturnState.Ok != returnState) {
				errorCode = RemoteBoxIssueErrorCode;
				Debug.LogError(Debug.Area.COMMON, string.Format("Index = {0} - mask = {1} - level = {2} - result = {3})", index, intMask, level, returnState));
			}
			LogHelpers.ExecutionState logState = Velvivel.IC.Control.Interfaces.ReturnState.Ok == returnState ? LogHelpers.ExecutionState.succeeded : LogHelpers.ExecutionState.failed;
			IList<IList<string>> paramList = LogHelpers.LogHelper.Instance.GetParamList(null, (index + 1).ToString(), outputSignal, "", "", "", "", "", configDataObject.DeviceName, "");
			IList<IList<string>> nullParamList = LogHelpers.LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
			// Direct control and time program calls are reported under different action types, but
			// with the same parameters.
			string errorMessage = LogHelpers.LogHelper.Instance.GetErrorMessage(logExecutionType, LogHelpers.LogExecutionType.DirectControl == logExecutionType ? LogHelpers.LogActionType.RemoteBoxSetLines : LogHelpers.LogActionType.TimeProgramRemoteBoxSetLines, logState, paramList, nullParamList);

			RaiseLogError(errorCode, errorMessage, errorMessage, false);
			return returnState;
		}

		/// <summary>
		/// Starts the run only once: runStarted is read under DataObjectLock, and StartRun is
		/// called only if the run has not started and the run state is eRInjecting, as set by
		/// PerformPretreatInjection.
		/// </summary>
		public void RunHasBeenTriggered() {
			Debug.Log(Debug.Area.COMMON, string.Empty);
			PlugIn.BasicState bs = BasicState;
			bool startRun;
			lock (DataObjectLock) {
				startRun = runStarted;
			}
			if (startRun == false) {
				if (bs.RunState == Types.EDeviceRunStates.eRInjecting) {
					StartRun();
				}
			}
		}

		/// <summary>
		/// Accepted for the interface; it only writes a debug entry.
		/// </summary>
		public void SetAutoConfigInfo(string xmlAutoConfigInfo) {
			Debug.Log(Debug.Area.COMMON, string.Empty);
		}

		public void SetCollectAuxTraceInfo(int traceNum, double auxRunTime) {
			Debug.Log(Debug.Area.COMMON, string.Empty);
		}

		/// <summary>
		/// The connection state is raised as Connected before the XML is parsed, and an invalid XML
		/// then throws RCFatalException.
		/// </summary>
		public void SetConfigSettings(string xmlConfigSettings) {
			Debug.Log(Debug.Area.COMMON, xmlConfigSettings);
			RaiseSetDeviceConnectionState(Types.EDeviceConnectionStates.Connected);
			lock (resourceProviderLock) {
				// Parsing, registering under the "config" key and resolving the instrument
				// description happen together under resourceProviderLock, so no resource provider
				// sees a half-set configuration.
				if (false == SerializableHelper.SetXml(out configDataObject, xmlConfigSettings)) {
					throw new RCFatalException("configuration settings are invalid. could not set the configuration settings");
				}
				configDataObject.ResourceId = "config";
				resourceProviders["config"].Register(configDataObject);
				staticInstrumentConfiguration = Helper.InstrumentConfigurationsHelper.GetInstrumentByFirmwareReplyType(configDataObject.Instrument.FirmwareReplyType);
			}
			// Listeners are told of the change only after the lock is released.
			RaiseDeviceNotification(Types.EDeviceNotification.eConfigChanged, xmlConfigSettings);
		}

		/// <summary>
		/// Writes into configDataObject, so it relies on that object already being set, for example
		/// by SetConfigSettings. The address is always stored as "USB".
		/// </summary>
		public void SetConnectionInfo(IRCConnectionInfo connectionInfo) {
			Debug.Log(Debug.Area.COMMON, string.Empty);
			configDataObject.ConnectionInfo = new Helper.USBConnectionInfo(connectionInfo) {Address = "USB"};
		}

		public void SetDeviceActivityState(Types.ERCDeviceActivityState activityState) {
			Debug.Log(Debug.Area.COMMON, string.Empty);
		}

		/// <summary>
		/// Runtimes below 0.01 or at least 99999 are stored as 99999: 0 becomes 99999, while 30
		/// stays 30. Channel runtimes are then recomputed from the stored value.
		/// </summary>
		public void SetDeviceRuntime(double deviceRuntime) {
			Debug.Log(Debug.Area.COMMON, string.Format("deviceRuntime={0}", deviceRuntime));
			if (deviceRuntime < 0.01 || deviceRuntime >= 99999) {
				DeviceRunTimeInSeconds = 99999;
			}
			else {
				DeviceRunTimeInSeconds = deviceRuntime;
			}
			UpdateChannelRuntimes();
		}

		public void SetInstrumentInfo(string tempPath, string instId) {
			Debug.Log(Debug.Area.COMMON, string.Empty);
		}

		public void SetSampleExtensionValues(IRCKeyValue[] sampleExtensionValues) {
			Debug.Log(Debug.Area.COMMON, string.Empty);
			foreach (IRCKeyValue sampleExtensionValue in sampleExtensionValues) {
				// The second placeholder is filled from the key-value object itself, so the log
				// shows its ToString text.
				Debug.Log(Debug.Area.COMMON, string.Format("{0}={1}", sampleExtensionValue.ID, sampleExtensionValue));
			}
		}

		/// <summary>
		/// Returns a clone of the dose-in gradient whose gradient dosino index matches the entry's
		/// Index, so callers can use it after the lock is released. It returns null when there is
		/// no dose-in data, no gradient list or no match; a null Count makes the loop condition
		/// false.
		/// </summary>
		private DoseInGradientData GetDoseInGradientData(TimeProgramEntry timeProgramEntry) {
			lock (methodDataObjectLock) {
				for (int iDosinu = 0; iDosinu < methodDataObject.DoseIn?.DoseInData.DoseInGradientData?.Count; iDosinu++) {
					if (methodDataObject.DoseIn?.DoseInData.DoseInGradientData[iDosinu].GradientDosino?.Index == timeProgramEntry.Index) {
						return methodDataObject.DoseIn?.DoseInData.DoseInGradientData[iDosinu].Clone<DoseInGradientData>();
					}
				}

				return null;
			}
		}

		/// <summary>
		/// The gradient table is cloned under methodDataObjectLock, and the device is started
		/// outside it. Nothing is sent when the gradient pump is missing or inactive, or when it
		/// has no gradient data.
		/// </summary>
		public void StartGradient() {
			Debug.Log(Debug.Area.COMMON, "start");
			if (virgoControlDevice == null) {
				Debug.Log(Debug.Area.COMMON, "end");
				return;
			}
			System.ComponentModel.BindingList<Velvivel.IC.Method.TimeProgram.TimeProgramData.Gradient.GradientLine> gradient = null;
			lock (methodDataObjectLock) {
				if (null != methodDataObject.GradientPump && methodDataObject.GradientPump.Active) {
					gradient = methodDataObject?.GradientPump?.GradientData?.TimeTable.Clone<System.ComponentModel.BindingList<Velvivel.IC.Method.TimeProgram.TimeProgramData.Gradient.GradientLine>>();
				}
			}
			if (gradient != null) {
				virgoControlDevice.StartGradient(gradient);
			}
			Debug.Log(Debug.Area.COMMON, "end");
		}

		/// <summary>
		/// Negative indexes are skipped entirely. For any other index the dosino's control mode is
		/// switched to dose-in gradient before the data is looked up, so the mode changes even when
		/// no active gradient is found.
		/// </summary>
		public void StartDoseInGradient(TimeProgramEntry timeProgramEntry) {
			Debug.Log(Debug.Area.COMMON, string.Empty);
			if (timeProgramEntry.Index >= 0) {
				UpdateDosinoControlModeState(timeProgramEntry.Index, Generic.ManualControlUI.DataSource.DosinoDataSource.ControlModeEnum.DoseInGradient);
				DoseInGradientData doseInGradientData = GetDoseInGradientData(timeProgramEntry);
				if (null != doseInGradientData && doseInGradientData.Active) {
					// The stored total is 0.001 below the configured one: a total volume of 10 is
					// stored as 9.999.
					DoseInGradientTotalVolume[timeProgramEntry.Index] = doseInGradientData.TotalVolume - .001f;
					// The state starts as failed and only the device call can change it, so
					// without a device the status list is never updated.
					LogHelpers.ExecutionState state = LogHelpers.ExecutionState.failed;
					if (null != virgoControlDevice) {
						virgoControlDevice.StartDoseInGradient(timeProgramEntry, doseInGradientData, LogHelpers.LogExecutionType.TimeProgram, ref state);
					}
					if (null != doseInGradientData.GradientDosino) {
						if (state == LogHelpers.ExecutionState.succeeded) {
							SafeStatusDataObject.ICMSBStatusList[doseInGradientData.GradientDosino.Index].DosinoDoseInGradientStatus = 33;
						}
					}
				}
			}
			Debug.Log(Debug.Area.COMMON, "end");
		}
	}
}
