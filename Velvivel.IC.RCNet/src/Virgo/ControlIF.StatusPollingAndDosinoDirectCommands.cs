namespace Velvivel.IC.RCNet.Virgo {
	using System;
	using System.Collections.Generic;
	using System.Dynamic;
	using System.Globalization;
	using System.Linq;
	using Agilent.RapidControl.AnalyticalResults;
	using Agilent.RapidControl.ControlInterfaces;
	using Agilent.RapidControl.SampleExtensionInterfaces;
	using Agilent.RapidControl.Types;
	using Velvivel.IC.Control.Interfaces;
	using Velvivel.IC.Method;
	using Velvivel.IC.Method.Instruments;
	using Velvivel.IC.Method.Instruments.Modules;
	using Velvivel.IC.RCNet.Communication;
	using Velvivel.IC.RCNet.Generic.ManualControlUI.DataSource;
	using Velvivel.IC.RCNet.Helper;
	using Velvivel.IC.RCNet.LogHelpers;
	using Velvivel.IC.RCNet.PlugIn;
	using Velvivel.IC.RCNet.TTEditor;
	using Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable;
	using Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Dosino;
	using Velvivel.IC.RCNet.Virgo.Gradient;
	using Velvivel.IC.RCNet.Virgo.Regeneration;
	using InstrumentDetector = Velvivel.IC.RCNet.InstrumentDetector;
	using InstrumentMsbDevice = Velvivel.IC.RCNet.InstrumentMsbDevice;

	/// <summary>
	/// This class implements the interface between the virtual control and the device control
	/// part of the system.RapidControl.
	/// This class includes the following:
	/// * Update routines for all defined events of the device control.
	/// * Command methods called by the (virtual) device control for initiating certain actions.
	/// </summary>
	public partial class ControlIF : IRCControlAutosampler, IRCControlIFSampleExtension, IRCControlAnalyticalResults {

		/// <summary>
		/// Gets the column heater status after an initialization or after switching on the device.
		/// </summary>
		private void GetColumnHeaterStatus() {
			Debug.Log(1);

			RequestPropertyValue(1, 0, 0, DeviceProperty.ColumnHeaterControlMode);
			RequestPropertyValue(1, 0, 0, DeviceProperty.ColumnHeaterSetValvePosition);
			RequestPropertyValue(1, 0, 0, DeviceProperty.ColumnHeaterTemperatureSet);
			RequestPropertyValue(1, 0, 0, DeviceProperty.ColumnHeaterTolerance);
		}

		/// <summary>
		/// Gets the column parameters according to the column index after a method is loaded.
		/// </summary>
		private void GetColumnIDStatus(int index) {
			Debug.Log(1);

			RequestPropertyValue(1, 0, index, DeviceProperty.ColumnplusQRcodeIDColumnIndex);
			RequestPropertyValue(1, 0, index, DeviceProperty.ColumnIDColumnInitializationDone);
			RequestPropertyValue(1, 0, index, DeviceProperty.ColumnIDName);
			RequestPropertyValue(1, 0, index, DeviceProperty.ColumnIDPR_Guard);

			RequestPropertyValue(1, 0, index, DeviceProperty.ColumnIDType);
			RequestPropertyValue(1, 0, index, DeviceProperty.ColumnIDLength);
			RequestPropertyValue(1, 0, index, DeviceProperty.ColumnIDVendor);
			RequestPropertyValue(1, 0, index, DeviceProperty.ColumnIDSerial);

			// ColumnStatus is only requested during the initial status pass; later calls, after a
			// method load, leave the cached status untouched.
			if (!StatusInitialized) {
				RequestPropertyValue(1, 0, index, DeviceProperty.ColumnStatus);
			}

			RequestPropertyValue(1, 0, index, DeviceProperty.ColumnIDInnerDiameter);
			RequestPropertyValue(1, 0, index, DeviceProperty.ColumnIDColumn_within_time_table);
			RequestPropertyValue(1, 0, index, DeviceProperty.ColumnIDceck_if_the_loaded_column_has_been_fully_initialized);
			RequestPropertyValue(1, 0, index, DeviceProperty.ColumnIDColumnDataComplete);
		}

		/// <summary>
		/// Calculates the flow of all pumps which are part of the gradient
		/// </summary>
		/// <returns></returns>
		private double GetGradientFlow() {
			double gradientFlow = 0;

			// Only pump modules 0 to 3 are summed; e.g. pumps 0 and 2 in the gradient at 0.5 and
			// 0.3 mL/min give 0.8.
			for (int i = 0; i < 4; i++) {
				if (IsPartOfGradient(i)) {
					gradientFlow += SafeStatusDataObject.ICModuleStatusList[i].PumpFlow;
				}
			}

			return gradientFlow;
		}

		/// <summary>
		/// Gets the msm index according to the dosino index.
		/// </summary>
		/// <param name="dosinoIndex"></param>
		/// <returns></returns>
		private int GetRegenerationMsmIndex(int dosinoIndex) {
			// Returns -1 when no regeneration is configured or the dosino has no MSM at the same
			// list position.
			if (string.IsNullOrEmpty(configDataObject.Instrument.Regeneration)) {
				return -1;
			}

			RegenerationData regenerationData = RegenerationData.FromXml(configDataObject.Instrument.Regeneration);
			if (regenerationData != null
				&& (regenerationData.Dosinos?.Count > 0)
				&& (regenerationData.Msms?.Count > 0)) {
				// Dosinos and Msms are parallel lists: the MSM at position i belongs to the dosino
				// at position i, so a shorter Msms list gives no match.
				for (int i = 0; i < regenerationData.Dosinos.Count; i++) {
					if (regenerationData.Dosinos[i] == dosinoIndex) {
						if (regenerationData.Msms?.Count > i) {
							return regenerationData.Msms[i];
						}
					}
				}
			}

			return -1;
		}

		/// <summary>
		/// Returns true, when the pump is part of the gradient. Otherwise false.
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		private bool IsPartOfGradient(int index) {
			if (configDataObject == null) {
				return false;
			}

			// configDataObject is locked so the lazy parse of GradientPumpObject happens once and
			// is not raced by another caller.
			lock (configDataObject) {
				if ((GradientPumpObject == null)
					&& !string.IsNullOrEmpty(configDataObject.Instrument.GradientPump)) {
					GradientPumpObject = GradientPumpData.FromXml(configDataObject.Instrument.GradientPump);
				}

				if (GradientPumpObject == null) {
					return false;
				}

				IEnumerable<Pump> gradientPumps = GradientPumpObject.Gradient.AllPumps;

				foreach (Pump pump in gradientPumps) {
					if ((pump != null)
						&& (pump.IsPartOfGradient)
						&& (pump.Index == index)) {
						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Poll the device statuses that have to be polled cyclically based on a device communication timer.
		/// </summary>
		private void PollDeviceStatuses() {
			InstrumentDetector configVADetector =
				ConfigDataObject.Instrument.Detectors.Find(delegate(InstrumentDetector det) { return (det.Name == "VADetector"); });

			if (configVADetector != null) {
				int vaDetectorIndex = configVADetector.Index;

				RequestVirtualPropertyValue(1, 0, vaDetectorIndex, DeviceProperty.VADetectorPrRange);
				RequestVirtualPropertyValue(1, 0, vaDetectorIndex, DeviceProperty.VADetectorSampleRate);
			}
		}

		/// <summary>
		/// Gets the first device status from the connected remote controlled devices with a separate thread.
		/// Once, we get a reply from a device, the method must always be triggered by a finished event, so to get
		/// all the information available after loading the method or after switching on of the device.
		/// It is important to mention here that all the requests will be accumulated in the queue of the communication. So, all the requests will be sent only if there is a reply from a device.
		/// </summary>
		private void GetInitialDeviceStatuses() {
			Debug.Log(1);

			// Nothing is requested until initialization is done, and only once per initialization,
			// because StatusInitialized is set at the end.
			if (!Initialized) {
				return;
			}

			if (StatusInitialized) {
				return;
			}

			// common requests, always called after loading the method
			List<InstrumentExtensionModule> extensionModule = null;
			StatusRequest mStatusRequest = new StatusRequest();

			if (staticInstrumentConfiguration.ColumnHeater) {
				GetColumnHeaterStatus();
				mStatusRequest.DosinoProperty = DosinoPropertyEnum.Unknown;
				mStatusRequest.Index = 0;
				mStatusRequest.DeviceProperty = DeviceProperty.ColumnHeaterTolerance;
			}

			// Each column index 0 to MaxColumn - 1 is requested; the tracked request ends up on
			// the last column.
			if (staticInstrumentConfiguration.MaxColumn > 0) {
				for (int i = 0; i < staticInstrumentConfiguration.MaxColumn; i++) {
					GetColumnIDStatus(i);
					mStatusRequest.DosinoProperty = DosinoPropertyEnum.Unknown;
					mStatusRequest.Index = i;
					mStatusRequest.DeviceProperty = DeviceProperty.ColumnIDColumnDataComplete;
				}
			}

			// Don't move this code line to another position, because it will have different code logic
			List<InstrumentsInstrumentModulesModule> modules = staticInstrumentConfiguration.Modules.Module;

			if (staticInstrumentConfiguration.MaxExtModule > 0) {
				if (ConfigDataObject?.Instrument != null) {
					extensionModule = ConfigDataObject?.Instrument?.ExtensionModules;
				}

			}

			if (staticInstrumentConfiguration.MaxMsb > 0) {
				if (ConfigDataObject?.Instrument != null) {
					List<InstrumentMsbDevice> msbDevices =
						ConfigDataObject.Instrument.MsbDevices.FindAll(
							delegate(InstrumentMsbDevice device) { return device.Type == "800"; });

					// Only MSB devices of type "800" are queried as dosinos, and those of type
					// "770" as MSM cock modules.
					foreach (InstrumentMsbDevice msbDevice in msbDevices) {
						RequestDosinoPropertyValue(msbDevice.Index, DosinoPropertyEnum.CylinderVolume);
						RequestDosinoPropertyValue(msbDevice.Index, DosinoPropertyEnum.Volume);
						RequestDosinoPropertyValue(msbDevice.Index, DosinoPropertyEnum.CockPosition);
						RequestDosinoPropertyValue(msbDevice.Index, DosinoPropertyEnum.PistonPosition);
						RequestDosinoPropertyValue(msbDevice.Index, DosinoPropertyEnum.Status);
						RequestDosinoPropertyValue(msbDevice.Index, DosinoPropertyEnum.SerialNumber);
						mStatusRequest.DeviceProperty = 0;
						mStatusRequest.Index = msbDevice.Index;
						mStatusRequest.DosinoProperty = DosinoPropertyEnum.SerialNumber;
					}

					List<InstrumentMsbDevice> msbMsmDevices =
						ConfigDataObject.Instrument.MsbDevices.FindAll(
							delegate(InstrumentMsbDevice device) { return device.Type == "770"; });

					foreach (InstrumentMsbDevice msbDevice in msbMsmDevices) {
						RequestPropertyValue(1, 0, msbDevice.Index, DeviceProperty.MsmMsbMsmplusCockModuleIndex);
						RequestPropertyValue(1, 0, msbDevice.Index, DeviceProperty.MsmMsbMsmplusCockInletValve);
						mStatusRequest.DosinoProperty = DosinoPropertyEnum.Unknown;
						mStatusRequest.Index = msbDevice.Index;
						mStatusRequest.DeviceProperty = DeviceProperty.MsmMsbMsmplusCockInletValve;
					}
				}
			}

			// Offsets and moduleIndex are passed by ref and carried across all main modules and
			// then the extension modules, so their counting continues over instruments instead of
			// restarting per module.
			Offsets offsets = new Offsets();
			int moduleIndex = -1;
			DeviceProperty deviceProperty = 0;
			if (modules != null) {
				if (modules.Count >= 0) {
					// iterate through all modules in method
					foreach (InstrumentsInstrumentModulesModule module in modules) {
						GetModuleStatus(module, ref offsets, ref moduleIndex, ref deviceProperty);
						mStatusRequest.DosinoProperty = DosinoPropertyEnum.Unknown;
						mStatusRequest.Index = moduleIndex;
						mStatusRequest.DeviceProperty = deviceProperty;
					}
				}
			}

			if (extensionModule != null) {
				if (extensionModule.Count > 0) {
					// moduleIndex and deviceProperty are reset here, but offsets is kept, so
					// extension modules keep counting from where the main instrument's modules
					// stopped.
					moduleIndex = -1;
					deviceProperty = 0;

					foreach (InstrumentExtensionModule ext in extensionModule) {
						InstrumentsInstrument extensionInstrument =
							InstrumentConfigurationsHelper.GetInstrumentByFirmwareReplyType(ext.FirmwareReplyType);

						// iterate through all modules of current instrument
						foreach (InstrumentsInstrumentModulesModule module in extensionInstrument.Modules.Module) {
							GetModuleStatus(module, ref offsets, ref moduleIndex, ref deviceProperty);
							mStatusRequest.DosinoProperty = DosinoPropertyEnum.Unknown;
							mStatusRequest.Index = moduleIndex;
							mStatusRequest.DeviceProperty = deviceProperty;
						}
					}
				}
			}

			Debug.Log(1, "Wait for Status ready - start");

			// mStatusRequest only holds the last request queued above, so waiting on it covers
			// every earlier one because the communication queue answers requests in order. Note
			// that this test only passes when a dosino or SP property was set last; a column,
			// heater, MSM or module request left last skips the wait entirely.
			if ((mStatusRequest.DosinoProperty != DosinoPropertyEnum.Unknown)
				|| (mStatusRequest.SPProperty != Flamingo.RunTimeEventsArgs.SPProperty.Unknown)) {
				this.mStatusRequest = null;
				// The field gets a fresh copy, so the local request object used for bookkeeping
				// above is never shared with the reply handler that compares against this field.
				this.mStatusRequest =
					new StatusRequest {
						DosinoProperty = mStatusRequest.DosinoProperty,
						DeviceProperty = mStatusRequest.DeviceProperty,
						Index = mStatusRequest.Index,
						SPProperty = mStatusRequest.SPProperty
					};

				// Waits at most 10000 ms for the reply to the last queued request;
				// StatusInitialized is set afterwards even if the wait ran out.
				Wait(10000);
			}

			Debug.Log(1, "Wait for Status ready - End");
			StatusInitialized = true;
		}

		private int GetElapsedRuntimeSecs() {
			int elapsed = 0;
			if (runStarted) {
				// Rounded to whole seconds; before the run has started the elapsed time is 0.
				elapsed = (int)Math.Round((DateTime.Now - startOfRun).TotalSeconds);
			}

			Debug.Log(1, string.Format("elapsed={0}", elapsed));
			return elapsed;
		}

		private bool ModuleExist(string moduleName, int index = 0) {
			Debug.Log(1);

			try {
				if (staticInstrumentConfiguration == null) {
					return false;
				}

				List<InstrumentsInstrumentModulesModule> mod = staticInstrumentConfiguration.Modules.Module.FindAll(
					delegate(InstrumentsInstrumentModulesModule modu) { return modu.Name == moduleName; });

				int count = mod.Count;
				// Main instrument modules are checked first; extension modules are only searched,
				// under the configuration lock, if not enough were found. Index is zero based, so
				// index 1 needs at least two matching modules.
				if (count > index) {
					return true;
				}

				lock (configurationObjectLock) {
					foreach (InstrumentExtensionModule ext in configDataObject.Instrument.ExtensionModules) {
						InstrumentsInstrument extInstrument =
							InstrumentConfigurationsHelper.GetInstrumentByFirmwareReplyType(ext.FirmwareReplyType);

						int countExt = extInstrument.Modules.Module.FindAll(
												   delegate(InstrumentsInstrumentModulesModule modu) { return modu.Name == moduleName; }).
											   Count;

						count += countExt;
					}
				}

				if (count > index) {
					return true;
				}
			}
			catch (Exception e) {
				// Any failure is rethrown as RCFatalException with the original as inner
				// exception.
				RCFatalException re = new RCFatalException(String.Format("GetModule failed. Exception ({0}) {1}", e.GetType(), e), e);
				Debug.LogError(Debug.Errors, re.Message);
				throw re;
			}

			return false;
		}

		/// <summary>
		/// Sets the volume parameter of a time program entry from the injection information of the
		/// current or next sample, if the entry requests it.
		/// </summary>
		/// <param name="timeProgramEntry">The time program entry whose volume is set.</param>
		/// <param name="errorMessage">The error message, if the volume information is missing.</param>
		/// <param name="errorMessageEN">The English error message, if the volume information is missing.</param>
		private bool SetVolume(TimeProgramEntry timeProgramEntry, out string errorMessage, out string errorMessageEN) {
			bool success = true;
			errorMessage = string.Empty;
			errorMessageEN = string.Empty;

			TimeProgramEntryParameter volumeSelectionParam = timeProgramEntry.Parameters.SingleOrDefault(p => p.Name.Equals("VolumeSelection"));
			TimeProgramEntryParameter volumeParam = timeProgramEntry.Parameters.SingleOrDefault(p => p.Name.Equals("Volume"));
			// Entries without both a VolumeSelection and a Volume parameter are left unchanged and
			// count as success.
			if (volumeSelectionParam != null && volumeParam != null) {
				TTDosinoVolumeInput volumeSel =
					(TTDosinoVolumeInput)Enum.Parse(typeof(TTDosinoVolumeInput), volumeSelectionParam.Value.ToString());
				if (volumeSel == TTDosinoVolumeInput.InjectionVolume ||
					volumeSel == TTDosinoVolumeInput.InjectionVolumeNextSample) {
					// Blocks for at most WaitForInjectionInfoTimeout until the injection
					// information arrives; on timeout the method still goes on and reports missing
					// volume if none is set.
					isInjectionInformationSet.WaitOne(WaitForInjectionInfoTimeout);
				}

				switch (volumeSel) {
					case TTDosinoVolumeInput.FromMethod:
						break;
					case TTDosinoVolumeInput.InjectionVolume:
						if (currentSampleInjectionType != null && currentSampleInjectionType.VolumeSpecified) {
							// The volume is written with the invariant culture, so 2.5 becomes
							// "2.5" and never "2,5" on a German system.
							volumeParam.Value = currentSampleInjectionType.InjectionVolume.ToString(CultureInfo.InvariantCulture);
							Debug.Log(1, String.Format("Volume set to {0}", volumeParam.Value));
						}
						else {
							IList<IList<string>> timeProgramParameters = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", this.configDataObject.DeviceName, "");
							IList<IList<string>> analyticalResultsParameters = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");

							errorMessage = errorMessageEN = LogHelper.Instance.GetErrorMessage(LogExecutionType.TimeProgram,
																LogActionType.TimeProgramMissingInformationVolume,
																ExecutionState.failed, timeProgramParameters, analyticalResultsParameters);
							success = false;
						}
						break;
					case TTDosinoVolumeInput.InjectionVolumeNextSample:
						if (nextSampleInjectionType != null && nextSampleInjectionType.VolumeSpecified) {
							volumeParam.Value = nextSampleInjectionType.InjectionVolume.ToString(CultureInfo.InvariantCulture);
							Debug.Log(1, String.Format("Volume set to {0}", volumeParam.Value));
						}
						else {
							IList<IList<string>> timeProgramParameters = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", this.configDataObject.DeviceName, "");
							IList<IList<string>> analyticalResultsParameters = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");

							errorMessage = errorMessageEN = LogHelper.Instance.GetErrorMessage(LogExecutionType.TimeProgram,
																LogActionType.TimeProgramMissingInformationVolume,
																ExecutionState.failed, timeProgramParameters, analyticalResultsParameters);
							success = false;
						}
						break;
					default:
						// Reached only for a TTDosinoVolumeInput member without a case here.
						throw new ArgumentOutOfRangeException();
				}
			}
			return success;
		}

		/// <summary>
		/// Tell the Dosino to go not further than the end volume then eject.
		/// </summary>
		/// <param name="directCommand">Contains information which Dosino shall move and which volume shall not be exceeded</param>
		private void DosinoEject(DirectCommand directCommand) {
			Debug.Log(1);
			string message = string.Empty;
			ELogErrorCodes logErrorCode = ELogErrorCodes.eLogWarningMessage;
			// The control mode is updated before the device command, so the status shows Eject
			// even while the command is running or if it fails.
			UpdateDosinoControlModeState(directCommand.Index, DosinoDataSource.ControlModeEnum.Eject);
			virgoControlDevice?.DosinoEject(directCommand, LogExecutionType.TimeProgram, LogActionType.TimeProgramDosinoEjectToEndVolume, ref logErrorCode, ref message);
			RaiseLogError(logErrorCode, message, message);
			Debug.Log(1, "end");
		}

		/// <summary>
		/// Tell the Dosino to empty him self
		/// </summary>
		/// <param name="directCommand">Contains information which Dosino is to empty</param>
		private void DosinoEmpty(DirectCommand directCommand) {
			Debug.Log(1);
			string message = string.Empty;
			ELogErrorCodes logErrorCode = ELogErrorCodes.eLogWarningMessage;
			UpdateDosinoControlModeState(directCommand.Index, DosinoDataSource.ControlModeEnum.Empty);
			virgoControlDevice?.DosinoEmpty(directCommand, LogExecutionType.DirectControl, LogActionType.DosinoEmpty, ref logErrorCode, ref message);
			RaiseLogError(logErrorCode, message, message);
			Debug.Log(1, "end");
		}

		/// <summary>
		/// Tell the Dosino to fill him self
		/// </summary>
		/// <param name="directCommand">Contains information which Dosino is to fill</param>
		private void DosinoFill(DirectCommand directCommand) {
			Debug.Log(1);
			string message = string.Empty;
			ELogErrorCodes logErrorCode = ELogErrorCodes.eLogWarningMessage;
			UpdateDosinoControlModeState(directCommand.Index, DosinoDataSource.ControlModeEnum.Fill);
			virgoControlDevice?.DosinoFill(directCommand, LogExecutionType.DirectControl, LogActionType.DosinoFill, ref logErrorCode, ref message);
			RaiseLogError(logErrorCode, message, message);
			Debug.Log(1, "end");
		}

		/// <summary>
		/// Tell the Dosino to move to exchange position.
		/// </summary>
		/// <param name="directCommand">Contains information which Dosino shall move</param>
		private void DosinoMoveToExchangePosition(DirectCommand directCommand) {
			Debug.Log(1);
			string message = string.Empty;
			ELogErrorCodes logErrorCode = ELogErrorCodes.eLogWarningMessage;
			UpdateDosinoControlModeState(directCommand.Index, DosinoDataSource.ControlModeEnum.MoveToExchangePosition);
			virgoControlDevice?.DosinoMoveToExchangePosition(directCommand, LogExecutionType.DirectControl, LogActionType.DosinoMoveToExchangePosition, ref logErrorCode, ref message);
			RaiseLogError(logErrorCode, message, message);
			Debug.Log(1, "end");
		}

		/// <summary>
		/// Tell the Dosino to prepare himself.
		/// <para>Preparing the Dosino means to fill the tube, set it on and dose some volume.</para>
		/// </summary>
		/// <param name="directCommand">Contains information which Dosino shall move and how long</param>
		private void DosinoPrepare(DirectCommand directCommand) {
			Debug.Log(1);
			string message = string.Empty;
			ELogErrorCodes logErrorCode = ELogErrorCodes.eLogWarningMessage;
			UpdateDosinoControlModeState(directCommand.Index, DosinoDataSource.ControlModeEnum.Prepare);
			virgoControlDevice?.DosinoPrepare(directCommand, LogExecutionType.DirectControl, LogActionType.DosinoPrepare, ref logErrorCode, ref message);
			RaiseLogError(logErrorCode, message, message);
			Debug.Log(1, "end");
		}

		private bool CanStop(int index) {
			Debug.Log(1);
			// can't stop when fill mode;
			if (SafeStatusDataObject.ICMSBStatusList[index].DosinoControlMode == DosinoDataSource.ControlModeEnum.Fill) {
				return false;
			}

			return true;
		}

		/// <summary>
		/// Tell the Dosino to end its current activity.
		/// </summary>
		/// <param name="directCommand">Contains information which Dosino shall stop</param>
		private void DosinoStop(DirectCommand directCommand) {
			Debug.Log(1);
			if (CanStop(directCommand.Index)) {
				// A regenerating dosino first has its MSM auto step switched off and the dosino
				// gradient stopped before the stop command is sent, and its regeneration status is
				// reset.
				if (IsPartOfRegeneration(directCommand.Index)) {
					int regenMsmIndex = GetMsmRegenerationIndex(directCommand.Index);
					if (regenMsmIndex >= 0) {
						virgoControlDevice?.SetMSMAutoStepOff(regenMsmIndex);
					}

					virgoControlDevice?.StopDosinoGradient();
					SafeStatusDataObject.ICMSBStatusList[directCommand.Index].DosinoRegenerationStatus = (int)DeviceState.DOS_STAT_UNDEFINED;
				}
				else if (IsPartOfDoseInGradient(directCommand.Index)) {
					virgoControlDevice?.StopDosinoGradient();
					SafeStatusDataObject.ICMSBStatusList[directCommand.Index].DosinoDoseInGradientStatus = (int)DeviceState.DOS_STAT_UNDEFINED;
				}

				string message = string.Empty;
				ELogErrorCodes logErrorCode = ELogErrorCodes.eLogWarningMessage;
				UpdateDosinoControlModeState(directCommand.Index, DosinoDataSource.ControlModeEnum.Stop);
				virgoControlDevice?.DosinoStop(directCommand, LogExecutionType.DirectControl, ref message);
				RaiseLogError(logErrorCode, message, message);
			}
			else {
				Debug.Log(1, "Can not stop during Fill mode");
			}

			Debug.Log(1, "end");
		}

		private void EndPostRun() {
			Debug.Log(1);

			bool isAborted;
			// aborted is read under DataObjectLock because it is set from another thread.
			lock (DataObjectLock) {
				isAborted = aborted;
			}

			// A post run ending while the time program is neither finished nor cancelled, without
			// an abort, is reported as a fatal run error and leaves idle mode unentered.
			if (timeProgramEngineState != TimeProgramEngineState.Finished
				&& timeProgramEngineState != TimeProgramEngineState.Cancelled && !isAborted) {

				IList<IList<string>> timeProgramParameters = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
				IList<IList<string>> analyticalResultsParameters = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
				string errorMessage = LogHelper.Instance.GetErrorMessage(LogExecutionType.RunningEngine, LogActionType.TimeProgramNotFinish, ExecutionState.failed, timeProgramParameters, analyticalResultsParameters);

				RaiseLogError(ELogErrorCodes.eLogAndAbortSequence, errorMessage, errorMessage);
				Debug.LogError(Debug.Errors, errorMessage);
				return;
			}

			// A normal end logs the post-run-complete message; an abort skips it but still goes to
			// idle mode.
			if (!isAborted) {
				IList<IList<string>> timeProgramParameters = LogHelper.Instance.GetParamList(null, this.configDataObject.DeviceName, "", "", "", "", "", "", "", "");
				IList<IList<string>> analyticalResultsParameters = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
				string errorMessage = LogHelper.Instance.GetErrorMessage(LogExecutionType.RunningEngine, LogActionType.PostRunComplete, ExecutionState.succeeded, timeProgramParameters, analyticalResultsParameters);

				RaiseLogError(ELogErrorCodes.eLogWarningMessage, errorMessage, errorMessage);
			}

			SetupIdleMode();
		}
	}
}
