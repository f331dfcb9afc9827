/*
 * Reports the instrument's configuration and status to the host control framework. It starts the
 * instrument connection on a thread-pool worker and tracks readiness through pre-sequence, run and
 * post-sequence phases. Run flags and both sequence phases are read and written under
 * DataObjectLock, the configuration XML is built under configurationObjectLock and resource
 * lookups happen under resourceProviderLock. The code enforces an order: the post-sequence phase
 * is accepted only after the pre-sequence phase completed, and a run is prepared only once the
 * rack-initialized event is set. Injection readiness stays negative until DownloadSettingsAsync
 * has signalled downloadSettingsComplete. Moves run only while a resource lock is held for their
 * time-program entry.
 */
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Threading.Tasks;
using Agilent.RapidControl.AnalyticalResults;
using Agilent.RapidControl.AutoConfigControlInterfaces;
using Agilent.RapidControl.ControlInterfaces;
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.ResourceInterfaces;
using Agilent.RapidControl.SampleExtensionInterfaces;
using Agilent.RapidControl.Types;
using log4net;
using Velvivel.IC.RCNet.Flamingo.RunTimeEventsArgs;
using Velvivel.IC.RCNet.Helper;
using Velvivel.IC.RCNet.LogHelpers;
using Velvivel.IC.RCNet.PlugIn;
using Velvivel.IC.RCNet.ResourceProvider;
using DeviceReadyForInjection = Agilent.RapidControl.Types.EDeviceReadyForInjection;
using StatusDataObject = Velvivel.IC.RCNet.PlugIn.StatusDataObject;
using EditorMsbDevice = Velvivel.IC.RCNet.TTEditor.InstrumentMsbDevice;
using EditorDetector = Velvivel.IC.RCNet.TTEditor.InstrumentDetector;

namespace Velvivel.IC.RCNet.Flamingo
{
	public partial class ControlIF :
		IRCControlAutosampler,
		IRCControlRun,
		IRCResourcesProvider,
		IRCControlDeviceGroupRuntime,
		IRCAutoConfigControlIF,
		IRCControlIFSampleExtension,
		ICustomEvents,
		ICustomControl,
		IRCControlAnalyticalResults
	{
		/// <summary>
		/// One of these codes tags informational entries and the other failures.
		/// </summary>
		private const ELogErrorCodes InformationLogCode = ELogErrorCodes.eLogInformationMessage;
		private const ELogErrorCodes FailureLogCode = ELogErrorCodes.eLogAndAbortSequence;

		/// <summary>
		/// Runs SetupMethod on the calling thread and only then sets downloadSettingsComplete, so
		/// IsDeviceReadyForInjection cannot report readiness before the method setup has finished.
		/// The error state is cleared first so a failure left over from an earlier run does not
		/// show while the new method is being applied.
		/// </summary>
		private void DownloadSettingsAsync()
		{
			Debug.Log(1, string.Empty);

			RaiseSetDeviceErrorState(EDeviceErrorStates.NoError);

			this.SetupMethod();
			this.downloadSettingsComplete.Set();
			var parameter = LogHelper.Instance.GetParamList(null, this.configDataObject.DeviceName, "", "", "", "", "",
				"", "", "");
			var solutionParam = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
			var errorMessage = LogHelper.Instance.GetErrorMessage(LogExecutionType.InstrumentInitialization,
				LogActionType.LoadMethod, ExecutionState.succeeded, parameter, solutionParam);
			RaiseLogError(InformationLogCode, errorMessage, errorMessage, false);

			Debug.Log(1, "end");
		}


		#region Member Implementation

		/// <summary>
		/// Only logs; extendTime is ignored and the run length is not changed.
		/// </summary>
		public void ExtendRun(double extendTime)
		{
			Debug.Log(1, string.Empty);
		}

		public IRCBasicStateInfos GetBasicStateInfos()
		{
			Debug.Log(1, string.Empty);

			return this.BasicStateInfos;
		}

		public IRCBasicStates GetBasicStates()
		{
			// The state is read once into a local so the logged values and the returned object are
			// the same snapshot.
			var basicState = this.BasicState;
			Debug.Log(1,
				$"ConnectionState={basicState.ConnectionState}, ErrorState={basicState.ErrorState}, ReadyState={basicState.ReadyState}, RunState={basicState.RunState}");
			return basicState;
		}

		public void GetDeviceInformation(out string[] deviceID, out string[] autoConfigSettings)
		{
			Debug.Log(1, string.Empty);

			// Assigned before the lock so the out parameter has a value even when the XML
			// conversion below throws.
			autoConfigSettings = new string[0];

			// The device ID array always holds the single entry "1", independent of the
			// configuration.
			var settings = new string[1];
			settings[0] = "1";

			var configSettings = new string[1];

			lock (this.configurationObjectLock)
			{
				// A failed serialization is fatal to the host rather than returning an empty
				// settings array.
				if (!SerializableHelper.GetXml(this.configDataObject, out var configToXml))
				{
					throw new RCFatalException("configuration settings are invalid. could not set the configuration settings");
				}

				configSettings[0] = configToXml;

				deviceID = settings;
				autoConfigSettings = configSettings;
			}
		}

		public void GetDeviceStatus(out string xmlStatus)
		{
			Debug.Log(1, string.Empty);

			try
			{
				Debug.Log(5, "GetDeviceStatus");

				// Order matters: the device status is refreshed first, then copied into
				// SafeStatusDataObject, and only then serialized, so the XML reflects this call's
				// values.
				this.GetInitialDeviceStatus();

				this.UpdateLocalStatusDataObject();

				Debug.Log(5, "SerializableHelper.GetXml");
				SerializableHelper.GetXml(this.SafeStatusDataObject, out xmlStatus);

				Debug.Log(3, xmlStatus ?? "");
			}
			catch (Exception e)
			{
				// Every failure, including one from serialization, reaches the host as an
				// RCFatalException that wraps the original exception.
				var statusException =
					new RCFatalException($"GetDeviceStatus failed. Exception ({e.GetType()}) {e}", e);
				Debug.LogError(1, statusException.Message);
				throw statusException;
			}
		}

		private void UpdateLocalStatusDataObject()
		{
			// Shared fields are read once into locals so each value used below comes from a single
			// read, even if another thread replaces a field during the update.
			var methodDataObject = this.MethodDataObject;

			var basicState = this.BasicState;
			var runtimeSecs = this.GetRuntimeSecs();
			// The elapsed runtime in seconds, which the status object receives as minutes, so 90
			// seconds is reported as 1.5.
			var elapsedRuntimeSecs = this.GetElapsedRuntimeSecs();

			var localPostRunStartTime = this.postRunStartTime;
			var localPeristalticPumpOnList = this.peristalticPumpOnList;
			var localStirrerOnList = this.stirrerOnList;
			var localManualControlExecutedList = this.manualControlExecutedList;
			this.SafeStatusDataObject.ConnectionState = basicState.ConnectionState;
			this.SafeStatusDataObject.DeviceErrorState = basicState.ErrorState;
			this.SafeStatusDataObject.DeviceRunState = basicState.RunState;
			this.SafeStatusDataObject.DeviceReadyState = basicState.ReadyState;
			this.SafeStatusDataObject.IsInitialized = this.Initialized;

			// Post-run reporting fixes the run time at zero and derives the elapsed value from
			// minutes since postRunStartTime; other states convert the run-time counters from
			// seconds.
			if (basicState.RunState == EDeviceRunStates.eRPostrun)
			{
				var runTime = 0;

				var postTimeInMinutes = (DateTime.UtcNow - localPostRunStartTime).TotalMinutes;
				var elapsedPostTime = runTime - postTimeInMinutes;

				this.SafeStatusDataObject.UsePostTime = methodDataObject.UsePostTime;
				this.SafeStatusDataObject.RunTime = runTime;
				this.SafeStatusDataObject.ElapsedRuntime = elapsedPostTime;
			}
			else
			{
				this.SafeStatusDataObject.DisplayInfinityRunTime = false;
				this.SafeStatusDataObject.RunTime = runtimeSecs / 60.0; // convert seconds to minutes;
				this.SafeStatusDataObject.ElapsedRuntime = elapsedRuntimeSecs / 60.0;
			}

			// The three per-module lists are indexed with the status list's indexes, so each must
			// hold at least as many entries as FlamingoModuleStatusList or indexing throws.
			for (int i = 0; i < this.SafeStatusDataObject.FlamingoModuleStatusList.Count; i++)
			{

				this.SafeStatusDataObject.FlamingoModuleStatusList[i].PeristalticPumpIsOn =
					localPeristalticPumpOnList[i];
				this.SafeStatusDataObject.FlamingoModuleStatusList[i].StirrerIsOn = localStirrerOnList[i];
				this.SafeStatusDataObject.FlamingoModuleStatusList[i].ManualControlIsExecuted =
					localManualControlExecutedList[i];
			}

			this.SafeStatusDataObject.IsControlAllowed = this.IsDirectControlAllowed();
			// Post-increment: the status object receives the counter value from before this call,
			// and the next call reports one more.
			this.SafeStatusDataObject.StatusRequestCount = this.statusRequestCount++;
		}

		public void GetResourceInterface(string identifier, out IRCResources resources)
		{
			Debug.Log(1, string.Empty);

			try
			{
				lock (this.resourceProviderLock)
				{
					// The host identifier is first mapped to a compatible interface ID. An unknown
					// ID yields null, and so does any exception, so callers never get an exception
					// from this lookup.
					resources = this.resourceProviders.TryGetValue(
						ResourceProvider.ResourceProvider.GetCompatibleResourceInterfaceId(identifier),
						out var value)
						? value
						: null;
				}
			}
			catch (Exception)
			{
				resources = null;
			}
		}

		public List<EditorMsbDevice> GetMsbDevices()
		{
			// Projects each configured MSB device into an editor object; the numeric Index becomes
			// a string and every entry is marked with the Default configuration type.
			List<EditorMsbDevice> msbDevices = new List<EditorMsbDevice>();
			foreach (var configDevice in this.configDataObject!.Instrument.MsbDevices)
			{
				EditorMsbDevice msbDevice = new EditorMsbDevice
				{
					Index = configDevice.Index.ToString(),
					Description = configDevice.Description,
					Name = configDevice.Name,
					Type = configDevice.Type,
					Volume = configDevice.Volume,
					ConfigurationType =
						EditorMsbDevice.MsbDeviceType.Default
				};
				msbDevices.Add(msbDevice);
			}

			return msbDevices;
		}

		public List<EditorDetector> GetDetectors()
		{
			// Same projection as GetMsbDevices for detectors, without volume or configuration
			// type.
			List<EditorDetector> detectors = new List<EditorDetector>();
			foreach (var configDevice in this.configDataObject!.Instrument.Detectors)
			{
				EditorDetector detector = new EditorDetector
				{
					Index = configDevice.Index.ToString(),
					Description = configDevice.Description,
					Name = configDevice.Name,
					Type = configDevice.Type
				};
				detectors.Add(detector);
			}

			return detectors;
		}

		#endregion

		#region Implementation

			public int MaxVial
		{
			// Delegates to GetMaxVial, so a configuration without a maximum vial yields 0.
			get => this.GetMaxVial();
		}


		/// <summary>
		/// These component counts are fixed at zero and do not read the configuration.
		/// </summary>
		public int InjectorsCount()
		{
			return 0;
		}

		public int MSMCount()
		{
			return 0;
		}

		public int PeristalticPumpsCount()
		{
			return 0;
		}

		public int PumpsCount()
		{
			return 0;
		}

		public int GradientPumpsCount()
		{
			return 0;
		}

		public int ConductivityDetectorsCount()
		{
			return 0;
		}

		public bool HasStirrer()
		{
			// A missing Stirrer value counts as no stirrer, because GetValueOrDefault on a
			// nullable bool returns false.
			return this.configDataObject!.Stirrer.GetValueOrDefault();
		}
		public bool HasPeristalticPump()
		{
			// A peristaltic pump is assumed for every firmware reply type except the single one
			// compared here.
			return this.configDataObject!.Instrument.FirmwareReplyType != "0858.0010";
		}

		public string DeviceName
		{
			get
			{
				// Null when no configuration object is set, instead of throwing.
				return this.configDataObject?.DeviceName;
			}
		}

		private int GetMaxVial()
		{
			int value = 0;
			// Falls back to 0 when the configuration reports no maximum vial.
			if (this.configDataObject!.GetMaxVial().HasValue && this.configDataObject!.GetMaxVial() is int maxVial)
			{
				value = maxVial;
			}

			return value;
		}

		#endregion

		public void InitializeDevice()
		{
			Debug.Log(1, $"DeviceNum={this.DeviceNum}");

			try
			{
				// Initialization flags are cleared before the worker starts, so status queries
				// made during the connection attempt report the device as not initialized.
				this.Initialized = false;
				this.reportedInitialized.Reset();
				this.StatusInitialized = false;

				var deviceAndSerialInfo = this.configDataObject!.DeviceName + " " + this.configDataObject.SerialNumber;

				// States are published before connecting: connected, standby and no error, but not
				// ready until SetupIdleAndReady runs on the worker.
				RaiseSetDeviceReadyState(EDeviceReadyStates.eNotReady);
				RaiseSetDeviceConnectionState(EDeviceConnectionStates.Connected);
				RaiseSetDeviceRunState(EDeviceRunStates.eRStandby);
				RaiseSetDeviceErrorState(EDeviceErrorStates.NoError);

				var parameters = LogHelper.Instance.GetParamList(null, deviceAndSerialInfo, "", "", "", "", "", "", "", "");
				var solutionParam = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
				var errorMessage = LogHelper.Instance.GetErrorMessage(LogExecutionType.InstrumentInitialization,
					LogActionType.DeviceInitializing, ExecutionState.succeeded, parameters, solutionParam);

				RaiseLogError(InformationLogCode, errorMessage, errorMessage, false);
				// The configuration is read once here and the same object is captured by the
				// worker.
				var copyOfConfigDataObject = this.ConfigDataObject;
				if (ReferenceEquals(copyOfConfigDataObject, null))
				{
					Debug.LogError(1, "copyOfConfigDataObject == null");
				}

				// The connection attempt runs on a thread-pool thread, so this method returns
				// before the instrument is connected. Exceptions thrown inside the worker are
				// caught and logged there and never reach the caller; the host learns of a failure
				// through the error state raised before the throw.
				ThreadPool.QueueUserWorkItem(c =>
				{
					if (Thread.CurrentThread.Name == null) Thread.CurrentThread.Name = $"AttemptConnect DeviceNum={this.DeviceNum}";

					try
					{
						// attempt to detect the instrument and start it
						if (this.flamingoDevice == null && !ReferenceEquals(copyOfConfigDataObject, null))
						{
							this.flamingoDevice = new FlamingoDevice(this.DeviceNum, copyOfConfigDataObject);
							this.flamingoDevice.ConnectionChanged += this.FlamingoDevice_ConnectionChanged;
							this.flamingoDevice.StateChangedEvent += this.FlamingoDevice_StateChangedEvent;
							this.flamingoDevice.StatusChangedEvent += this.FlamingoDevice_StatusChanged;
							this.flamingoDevice.ManualControlStatusChangedEvent +=
								this.FlamingoDevice_ManualControlStatusChanged;
							this.flamingoDevice.DosinoStatusChangedEvent += this.FlamingoDevice_DosinoStatusChangedEvent;
							this.flamingoDevice.DosinoStateChangedEvent += this.FlamingoDevice_DosinoStateChangedEvent;
							this.flamingoDevice.CustomLogError += this.FlamingoDevice_CustomLogError;
						}

						this.currentConnectionState = ConnectionState.Connecting;
						var deviceErrorMessage = string.Empty;
						if (!this.flamingoDevice.InitializeDevice(out deviceErrorMessage))
						{
							RaiseSetDeviceErrorState(EDeviceErrorStates.Error);
							// When the device gives no message, a standard connection-failure
							// message built from the device name, type ID and serial number is
							// used instead.
							if (string.IsNullOrEmpty(deviceErrorMessage))
							{
								Debug.LogError(1,
									"flamingoDevice.InitializeDevice failed with error '" + deviceErrorMessage + "'");
								var parametersConnection = LogHelper.Instance.GetParamList(null, this.configDataObject.DeviceName,
									this.configDataObject.TypeId,
									this.configDataObject.SerialNumber, "", "", "", "", "", "");
								var solutionParamConnection = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "",
									"", "");
								deviceErrorMessage = LogHelper.Instance.GetErrorMessage(LogExecutionType.InstrumentInitialization,
									LogActionType.InstrumentConnection, ExecutionState.failed, parametersConnection,
									solutionParamConnection);
							}

							RaiseErrorMessageState(EDeviceErrorStates.Error, deviceErrorMessage);
							throw new RCFatalException(deviceErrorMessage);
						}

						// After a successful connection the instrument is marked initialized, set
						// idle and ready, and the local configuration is updated from the
						// instrument, in that order, before the error state is cleared.
						this.ReportInitialized();

						this.SetupIdleAndReady();

						this.UpdateConfigurationFromInstrument();

						RaiseSetDeviceErrorState(EDeviceErrorStates.NoError);
					}
					catch (Exception e)
					{
						Debug.LogErrorFormat(1, "{0}", e);
					}
				});
			}
			catch (Exception e)
			{
				Debug.LogError(1, e.Message);
				throw;
			}
		}

		public void InitializeDeviceForPostSequencePhase()
		{
			Debug.Log(1, string.Empty);

			lock (DataObjectLock)
			{
				// The post-sequence phase requires the pre-sequence phase to be Completed; any
				// other pre-phase state is rejected as an illegal call sequence.
				if (this.preSequencePhase != SequencePhase.Completed)
				{
					throw new RCFatalException("illegal call sequence.");
				}

				// Both assignments happen inside the lock, so other threads only ever see the
				// phase as Initialized.
				this.postSequencePhase = SequencePhase.Initializing;
				this.postSequencePhase = SequencePhase.Initialized;
			}
		}

		public void InitializeDeviceForPreSequencePhase()
		{
			Debug.Log(1, string.Empty);

			lock (DataObjectLock)
			{
				// A new pre-sequence phase is allowed only when no post phase exists or the
				// previous one completed; a completed post phase is reset to Unused so the next
				// sequence starts clean.
				switch (this.postSequencePhase)
				{
					case SequencePhase.Unused:
						break;
					case SequencePhase.Completed:
						this.postSequencePhase = SequencePhase.Unused;
						break;
					default:
						throw new RCFatalException("illegal call sequence.");
				}

				this.preSequencePhase = SequencePhase.Initializing;
				this.preSequencePhase = SequencePhase.Initialized;
			}
		}

		public void InitializeDeviceForRun(IRCInitializeDeviceFlags flags)
		{
			Debug.Log(1,
				$"DeviceNum={this.DeviceNum}, flags.BaselineCheck={flags.BaselineCheck}, flags.Preview={flags.Preview}, flags.Shutdown={flags.Shutdown}");

			try
			{
				// WaitOne(0) tests the rack event without blocking. Run flags and injection state
				// are reset only when the rack is initialized; otherwise nothing is reset and a
				// failure is logged with the abort-sequence code instead of throwing.
				if (this.rackIsInitialized.WaitOne(0))
				{
					this.runStarted = false;
					this.aborted = false;
					this.currentSampleInjectionType = null;
					this.nextSampleInjectionType = null;
					this.useInternalInjectionSource = false;

					this.currentSampleInjectionType = null;
					this.nextSampleInjectionType = null;
					this.turnOffComponentsPerformed.Reset();
					this.isInjectionInformationSet.Reset();
					this.isPostTimeComplete = false;

					RaiseSetDeviceErrorState(EDeviceErrorStates.NoError);
					RaiseSetDeviceReadyState(EDeviceReadyStates.eNotReady);
					// Requesting Prerun is what IsDeviceInitializedForRun later checks for before
					// reporting readiness.
					RequestRunStateChange(EDeviceRunStates.eRPrerun);
				}
				else
				{
					var runAlreadyStartedParams = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
					var runNotAlreadyStartedSolutionParams =
						LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
					var runAlreadyStartedErrorMessage = LogHelper.Instance.GetErrorMessage(LogExecutionType.RunningEngine,
						LogActionType.SampleProcessorRackNotInitialized, ExecutionState.failed, runAlreadyStartedParams,
						runNotAlreadyStartedSolutionParams);
					RaiseLogError(FailureLogCode, runAlreadyStartedErrorMessage,
						runAlreadyStartedErrorMessage, false);
				}	
			}
			catch (Exception e)
			{
				Debug.LogError(1, e.Message);
				throw;
			}
		}

		public bool IsAutoConfigResolutionNeeded(string[] deviceId, string[] autoConfigSettings)
		{
			Debug.Log(1, string.Empty);

			return false;
		}

		public bool IsDeviceInitializedForPostSequencePhase()
		{
			Debug.Log(1, string.Empty);

			bool isInitialized;
			lock (DataObjectLock)
			{
				isInitialized = this.postSequencePhase == SequencePhase.Initialized;
			}

			Debug.Log(1, $"DeviceNum={this.DeviceNum}, {isInitialized}");
			return isInitialized;
		}

		public bool IsDeviceInitializedForPreSequencePhase()
		{
			Debug.Log(1, string.Empty);

			bool isInitialized;
			lock (DataObjectLock)
			{
				isInitialized = this.preSequencePhase == SequencePhase.Initialized;
			}

			Debug.Log(1, $"DeviceNum={this.DeviceNum}, {isInitialized}");
			return isInitialized;
		}

		public bool IsDeviceInitializedForRun()
		{
			Debug.Log(1, string.Empty);

			var isInitialized = false;
			try
			{
				var localBasicState = this.BasicState;
				bool localRunStarted;
				bool localAborted;
				lock (DataObjectLock)
				{
					localRunStarted = this.runStarted;
					localAborted = this.aborted;
				}

				// True only while no run has started, the run was not aborted and the state is
				// Prerun. A true result also publishes the ready state, so this poll has a side
				// effect.
				isInitialized = !localRunStarted && !localAborted && localBasicState.RunState == EDeviceRunStates.eRPrerun;
				Debug.Log(1,
					$"localRunStarted={localRunStarted}, localAborted={localAborted}, localBasicState.RunState={localBasicState.RunState}");
				if (isInitialized)
				{
					RaiseSetDeviceReadyState(EDeviceReadyStates.eReady);
				}
			}
			catch (Exception)
			{
			}

			Debug.Log(1, $"DeviceNum={this.DeviceNum}, {isInitialized}");
			return isInitialized;
		}

		public DeviceReadyForInjection IsDeviceReadyForInjection()
		{
			DeviceReadyForInjection result = this.flamingoDevice!.IsDeviceReadyForInjection();
			// Whatever the device reports, injection readiness is eDeviceNotReady until
			// downloadSettingsComplete is set; the zero timeout keeps the poll non-blocking.
			if (!this.downloadSettingsComplete.WaitOne(0))
				result = DeviceReadyForInjection.eDeviceNotReady;
			Debug.Log(1, $"result={result}");
			return result;
		}

		public bool IsDeviceRunComplete()
		{
			Debug.Log(1, string.Empty);

			bool isDone;

			var basicState = this.BasicState;
			var localAborted = false;
			var localPostTimeComplete = false;
			var methodDataObject = this.MethodDataObject;

			lock (DataObjectLock)
			{
				localAborted = this.aborted;
				localPostTimeComplete = this.isPostTimeComplete;
			}

			// Example: in Run with UsePostTime set and no abort, completion depends on the cached
			// isPostTimeComplete flag, which is refreshed only while the state is Postrun. In
			// Prerun or Injecting only an abort ends the run, while Standby and unknown states
			// count as finished.
			switch (basicState.RunState)
			{
				case EDeviceRunStates.eRPostrun:
					localPostTimeComplete = this.IsPostRunComplete();
					isDone = localPostTimeComplete;
					lock (DataObjectLock)
					{
						this.isPostTimeComplete = localPostTimeComplete;
					}

					break;
				case EDeviceRunStates.eRStandby:
					isDone = true;
					break;
				case EDeviceRunStates.eRPrerun:
				case EDeviceRunStates.eRInjecting:
					isDone = localAborted;
					break;
				case EDeviceRunStates.eRRun:
					isDone = localAborted;
					if (!isDone && methodDataObject.UsePostTime)
					{
						isDone = localPostTimeComplete;
					}

					break;
				default:
					isDone = true;
					break;
			}

			// A finished run returns the device to idle and ready; the run-complete entry is
			// logged only when the run was not aborted.
			if (isDone)
			{
				this.SetupIdleAndReady();
				if (!localAborted)
				{
					var parameter = LogHelper.Instance.GetParamList(null, this.configDataObject.DeviceName, "", "", "", "",
						"", "", "", "");
					var solutionParam = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
					var errorMessage = LogHelper.Instance.GetErrorMessage(LogExecutionType.InstrumentInitialization,
						LogActionType.RunComplete, ExecutionState.succeeded, parameter, solutionParam);
					RaiseLogError(InformationLogCode, errorMessage, errorMessage,
						false);
				}
			}

			Debug.Log(1, $"DeviceNum={this.DeviceNum}, {isDone}");
			return isDone;
		}

		public bool IsPostSequencePhaseComplete()
		{
			Debug.Log(1, string.Empty);

			bool isComplete;
			lock (DataObjectLock)
			{
				isComplete = this.postSequencePhase == SequencePhase.Completed;
			}

			return isComplete;
		}

		public bool IsPreSequencePhaseComplete()
		{
			Debug.Log(1, string.Empty);

			bool isComplete;
			lock (DataObjectLock)
			{
				isComplete = this.preSequencePhase == SequencePhase.Completed;
			}

			return isComplete;
		}

		public bool IsPresetInjectionInfoComplete()
		{
			Debug.Log(1, string.Empty);

			return false;
		}

		private static void ParseMoveParameters(List<TimeProgramEntryParameter> parameters, out RackPosition rackPositionType, out int rackPosition, out LiftPosition liftPosition, out int depth)
		{
			// Defaults apply for any parameter not present: a sequence vial, the work lift
			// position and depth 0. Parameter names not matched below are ignored, and a repeated
			// name keeps its last value.
			rackPositionType = RackPosition.VialFromSequence;
			depth = 0;

			liftPosition =LiftPosition.Work;
			
			// Potential position fields
			rackPosition = 0;
			int vial = 0, extPosition = 0;
			try
			{
				foreach (var parameter in parameters)
				{
					switch (parameter.Name)
					{
						case "LiftPosition":
							// Enum.Parse throws for names that are not LiftPosition members; valid
							// members other than Home, Work and UserDefined are rejected as well.
							liftPosition = (LiftPosition)Enum.Parse(typeof(LiftPosition), parameter.Value.ToString());
							if (liftPosition != LiftPosition.Home && liftPosition != LiftPosition.Work &&
								liftPosition != LiftPosition.UserDefined)
							{
								throw new ArgumentOutOfRangeException(nameof(liftPosition), liftPosition, null);
							}
							break;
						case "PositionType":
							rackPositionType = (RackPosition)Enum.Parse(typeof(RackPosition), parameter.Value.ToString());
							break;
						case "ExternalPosition":
							extPosition = int.Parse(parameter.Value.ToString());
							break;
						case "Vial":
							vial = int.Parse(parameter.Value.ToString());
							break;
						case "Depth":
							depth = int.Parse(parameter.Value.ToString());
							break;
					}
				}

				// decide which position field is valid
				rackPosition = (rackPositionType == RackPosition.ExternalPosition) ? extPosition : vial;
			}
			catch (Exception e)
			{
				Debug.LogError(1, e.Message);
				rackPosition = 0;
				throw;
			}

			Debug.Log(1,
				$"parameters={parameters}, rackPositionType={rackPositionType}, rackPosition={rackPosition}, liftPosition={liftPosition}, depth={depth}");
		}

		internal void Move(TimeProgramEntry timeProgramEntry, CancellationToken cancellationToken)
		{
			// The move runs only while the shared resource for this entry is locked, which stops
			// competing entries from driving the same hardware at once.
			var moveAllowed = this.resourceLockHelper.LockResource(timeProgramEntry, this.ConfigDataObject.DeviceName, out var errorCode, out var errorMessage);
			if (moveAllowed)
			{
				try
				{
					ParseMoveParameters(timeProgramEntry.Parameters, out var rackPositionType, out var rackPosition, out var liftPosition, out var depth);
					this.Move(cancellationToken, rackPositionType, rackPosition, liftPosition, timeProgramEntry.Parallel, depth);
				}
				finally
				{
					// Unlocking in finally releases the resource even when parameter parsing or
					// the move throws.
					this.resourceLockHelper.UnlockResource(timeProgramEntry); 
				}
			}
			else
			{
				// A refused lock is logged with the abort-sequence code and the move is skipped.
				RaiseLogError(FailureLogCode, errorCode, errorMessage, false);
			}
		}
	}
}
