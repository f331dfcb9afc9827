/*
 * Implements the driver interfaces for an autosampler device. Configuration, method and status
 * data objects are kept behind their own locks, and private properties hand out copies of them.
 * InitializeDevice reports its starting states at once, then hands the connection to a pool
 * thread, which creates the AliasDevice on first use, subscribes to its events, connects, and on
 * success pushes the state and configuration back. DownloadConfigSettings and DownloadSettings
 * deserialize XML and replace the stored objects, and the method is re-registered with the
 * "method" resource provider. The pre- and post-sequence phase methods enforce their call order
 * under DataObjectLock.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Agilent.RapidControl;
using Agilent.RapidControl.AnalyticalResults;
using Agilent.RapidControl.AutoConfigControlInterfaces;
using Agilent.RapidControl.ContainerConfig;
using Agilent.RapidControl.ControlInterfaces;
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.GenericInterfaces;
using Agilent.RapidControl.KeyValueInterfaces;
using Agilent.RapidControl.ResourceInterfaces;
using Agilent.RapidControl.SampleExtensionInterfaces;
using Agilent.RapidControl.SequenceInterfaces;
using Agilent.RapidControl.Types;
using log4net.Layout.Pattern;
using Velvivel.IC.Configuration;
using System.Diagnostics;
using Velvivel.IC.RCNet.LogHelpers;
using Debug = Velvivel.IC.RCNet.Alias.Debug;
using Velvivel.IC.RCNet.Helper;
using Velvivel.IC.RCNet.PlugIn;
using Velvivel.IC.RCNet.TTEditor;
using Velvivel.IC.RCNet.XML.SampleContainer;
using Velvivel.IC.RCNet.XML.SampleContainerDevice;
using AliasDevice = Velvivel.IC.RCNet.Alias.AliasDevice;
using System.Reflection.Emit;
using log4net;
using Velvivel.IC.RCNet.ResourceProvider;

namespace Velvivel.IC.RCNet.Alias {
	// ReSharper disable once InconsistentNaming
	// ReSharper disable once RedundantExtendsListEntry
	public partial class ControlIF : IRCControlAutosampler, IRCControlIFBase, IRCControlIFBaseEvents, IRCIFBase, IRCControlDeviceStatus, IRCControlDeviceActivityState, IRCControlRun, IRCControlBasicRunStatesEvents, IRCControlDeviceControl, IRCControlPreSequencePhase, IRCControlPostSequencePhase, IRCControlExtendRun, IRCControlPretreatUpload, IRCControlMethodUpload, IRCControlBasicStates, IRCControlBasicStateInfoEvents, IRCControlInjectionInfo, IRCResourcesProvider, IRCControlDeviceGroupRuntime, IRCAutoConfigControlIF, IRCAutoConfigControlIFBaseEvents, IRCPostAutoConfigIF, IRCControlIFSampleExtension, IDisposable, ICustomEvents, ICustomControl, IRCControlAnalyticalResults, IRCControlSampleContainerDevice, IRCControlSampleContainerDeviceEvents, IRCSampleContainerDeviceConsumer {
		#region static string resources

		/// <summary>
		/// Direct-control command names. Several constant names differ from their values, e.g.
		/// DirectControlCmdMoveNeedleToNeedleExchange holds "NeedleToNeedleExchange", so use the
		/// constant rather than building the string from the name.
		/// </summary>
		public const string DirectControlCmdAspirate = "Aspirate";
		public const string DirectControlCmdAssignWellPlates = "AssignWellPlates";
		public const string DirectControlCmdDispense = "Dispense";
		public const string DirectControlCmdEject = "Eject";
		public const string DirectControlCmdFill = "Fill";
		public const string DirectControlCmdHome = "Home";
		public const string DirectControlCmdMove = "Move";
		public const string DirectControlCmdMoveNeedleToNeedleExchange = "NeedleToNeedleExchange";
		public const string DirectControlCmdMoveRackToNeedleExchange = "RackToNeedleExchange";
		public const string DirectControlCmdRackExchange = "RackExchange";
		public const string DirectControlCmdReset = "Reset";
		public const string DirectControlCmdSetCompressorOff = "SetCompressorOff";
		public const string DirectControlCmdSetCompressorOn = "SetCompressorOn";
		public const string DirectControlCmdSetCoolingOff = "SetCoolingOff";
		public const string DirectControlCmdSetCoolingOn = "SetCoolingOn";
		public const string DirectControlCmdSetCoolingPoint = "SetCoolingPoint";
		public const string DirectControlCmdSetInjectorFill = "SetInjectorFill";
		public const string DirectControlCmdSetInjectorInject = "SetInjectorInject";
		public const string DirectControlCmdWash = "Wash";
		/// <summary>
		/// Request name for the connection state; DoRequestResponse below does not look at its
		/// request and always answers null.
		/// </summary>
		public const string RequestResponseConnectionState = "GetConnectionState";
		#endregion

		#region events
		/// <summary>
		/// Events given an empty delegate can be raised without a null check. DeviceNotification,
		/// SetDeviceReadyState, SetDeviceConnectionState, SetDeviceErrorState, SetTimeProgramEvent
		/// and StatusChangedEvent have no default and stay null until a handler subscribes.
		/// </summary>
		public event CustomDeviceNotificationEventHandler CustomDeviceNotification = delegate { };
		public event CustomDriverRequestEventHandler CustomDriverRequest = delegate { };
		public event CustomErrorMessageStateEventHandler CustomErrorMessageState = delegate { };
		public event CustomLogErrorEventHandler CustomLogError = delegate { };
		public event CustomSequenceLockEventHandler CustomSequenceLock = delegate { };
		public event CustomConnectionStateEventHandler CustomSetDeviceConnectionState = delegate { };
		public event CustomErrorStateEventHandler CustomSetDeviceErrorState = delegate { };
		public event CustomReadyStateEventHandler CustomSetDeviceReadyState = delegate { };
		public event CustomRunStateEventHandler CustomSetDeviceRunState = delegate { };
		/// <summary>
		/// Lower-case driverRequest uses the fully qualified library delegate type and is a
		/// separate event from DriverRequest, with its own subscriber list.
		/// </summary>
		public event Agilent.RapidControl.Types.DriverRequestEventHandler driverRequest = delegate { };
		public event DriverRequestEventHandler DriverRequest = delegate { };
		public event DeviceNotificationEventHandler DeviceNotification;
		public event LogErrorEventHandler LogError = delegate { };
		public event ReadyStateEventHandler SetDeviceReadyState;
		public event RunStateEventHandler SetDeviceRunState = delegate { };
		public event ConnectionStateEventHandler SetDeviceConnectionState;
		public event ErrorStateEventHandler SetDeviceErrorState;
		public event SetTimeProgramEventHandler SetTimeProgramEvent;
		public event global::IC.SampleCenter.SampleCenter.StatusChangedHandler StatusChangedEvent;
		public event TurnOffComponentsEventHandler RequestTurnOffComponents = delegate { };
		public event StateInfoChangedEventHandler StateInfoChanged = delegate { };
		public event SampleContainerDeviceChangedHandler SampleContainerDeviceChanged = delegate { };
		#endregion

		/// <summary>
		/// Keyed by resource id: "config", "method" and "controling", spelled as it stands. The
		/// dictionary is created once in the constructor, and its keys are looked up directly, so a
		/// missing key throws KeyNotFoundException.
		/// </summary>
		private readonly IDictionary<string, ResourceProvider.ResourceProvider> resourceProviders;
		/// <summary>
		/// Field initializers run before this body, so configDataObject and methodDataObject
		/// already hold the default configuration and default method when they are registered here.
		/// The "controling" provider gets neither a registered object nor a Changed handler.
		/// </summary>
		public ControlIF() {
			lock (ResourceProviderLock) {
				resourceProviders = new Dictionary<string, ResourceProvider.ResourceProvider> {
					{ "config", new ResourceProvider.ResourceProvider( "config")},
					{ "method", new ResourceProvider.ResourceProvider( "method")},
					{ "controling", new ResourceProvider.ResourceProvider( "controling")}};
				resourceProviders["config"].Register(configDataObject);
				resourceProviders["method"].Register(methodDataObject);
				resourceProviders["config"].Changed += ConfigProviderChanged;
				resourceProviders["method"].Changed += MethodProviderChanged;
			}
			manualControlExecuted = false;

			// Handlers are attached to the live state objects. The BasicState and BasicStateInfos
			// getters return copies, so only changes made to these originals raise the handlers.
			basicState.PropertyChanged += BasicStatePropertyChanged;
			basicStateInfos.PropertyChanged += BasicStateInfosPropertyChanged;
		}

		/// <summary>
		/// Read under ConfigurationObjectLock so a concurrent DownloadConfigSettings cannot swap
		/// the object mid-read; yields null only if configDataObject is null.
		/// </summary>
		public string DeviceName {
			get {
				lock (ConfigurationObjectLock) {
					return configDataObject?.DeviceName;
				}
			}
		}

		public int DeviceNum {
			get;
			set;
		}

		public int MaxVial {
			get;
			set;
		}

		public string MethodName {
			get;
			set;
		}

		public string MethodXmlSettings {
			get;
			set;
		}

		public ESequenceModeEndReason SequenceModeEndReason {
			get;
			set;
		}

		public int StartLineNumber {
			get;
			set;
		}

		/// <summary>
		/// Stops the device first and logs an empty user-halt entry. It then sets aborted under
		/// DataObjectLock, so a later AcquisitionIsComplete skips its completion log, and returns
		/// to idle and ready. A second entry carries the formatted RunAborted message with the
		/// device name.
		/// </summary>
		public void AbortRun() {
			Debug.Log(Debug.Level.Info, $"DeviceNum={DeviceNum}");
			aliasDevice.Stop();
			var errorMessage = string.Empty;
			RaiseLogError(ELogErrorCodes.UserHaltEvent, errorMessage, errorMessage, false);
			lock (DataObjectLock) {
				aborted = true;
				SetupIdleAndReady();
			}
			var paramList = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", configDataObject.DeviceName, "");
			var solutionParamList = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
			errorMessage = LogHelper.Instance.GetErrorMessage(LogExecutionType.RunningEngine, LogActionType.RunAborted, ExecutionState.succeeded, paramList, solutionParamList);
			RaiseLogError(ELogErrorCodes.UserHaltEvent, errorMessage, errorMessage, false);
		}

		/// <summary>
		/// Copies aborted into a local under the lock so the logging runs outside it. StartPostRun
		/// is called whether or not the run was aborted; only the AcquisitionComplete log entry
		/// depends on the flag.
		/// </summary>
		public void AcquisitionIsComplete() {
			Debug.Log(Debug.Level.Info, $"DeviceNum={DeviceNum}");
			bool abort;
			lock (DataObjectLock) {
				abort = aborted;
			}
			if (abort == false) {
				var paramList = LogHelper.Instance.GetParamList(null, configDataObject.DeviceName, "", "", "", "", "", "", "", "");
				var solutionParamList = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
				var errorMessage = LogHelper.Instance.GetErrorMessage(LogExecutionType.RunningEngine, LogActionType.AcquisitionComplete, ExecutionState.succeeded, paramList, solutionParamList);
				RaiseLogError(ELogErrorCodes.UserHaltEvent, errorMessage, errorMessage, false);
			}
			StartPostRun();
		}

		/// <summary>
		/// Fixed capability answers: no conductivity detectors, no gradient pumps, no peristaltic
		/// pump and no stirrer.
		/// </summary>
		public int ConductivityDetectorsCount() { return 0; }

		/// <summary>
		/// aliasDevice stays null until the InitializeDevice worker creates it, hence the
		/// null-conditional. Afterwards a full garbage collection is forced and the call blocks
		/// until pending finalizers have run, so Dispose can take noticeable time.
		/// </summary>
		public void Dispose() {
			Debug.Log(Debug.Level.Info, String.Empty);
			mWait?.Dispose();
			aliasDevice?.Dispose();
			GC.Collect();
			GC.WaitForPendingFinalizers();
		}

		/// <summary>
		/// A command that fails to deserialize throws to the caller synchronously. A valid one runs
		/// on a thread-pool thread, so this method returns before execution and
		/// ExecuteDirectCommand failures are only logged, never reaching the caller.
		/// </summary>
		public void DoDirectControl(string xmlDirectInfo) {
			Debug.Log(Debug.Level.Info, String.Empty);
			DirectCommand command;
			if (SerializableHelper.SetXml(out command, xmlDirectInfo) == false) {
				throw new RCFatalException("bad sample center command");
			}
			ThreadPool.QueueUserWorkItem(delegate {
				// Pool threads are reused, and the name is set only when none exists yet, so a
				// reused thread keeps the name from its first work item.
				if (Thread.CurrentThread.Name == null) Thread.CurrentThread.Name = $"ExecuteDirectCommand DeviceNum={DeviceNum}";
				try {
					ExecuteDirectCommand(command, xmlDirectInfo);
				} catch (Exception ex) {
					Debug.LogErrorFormat(Debug.Level.Error, "{0}", ex);
				}
			});
		}

		/// <summary>
		/// Logs the request and always returns a null response, whatever the request.
		/// </summary>
		public void DoRequestResponse(string xmlRequest, out string xmlResponse) {
			Debug.Log(Debug.Level.Info, "xmlRequest=" + xmlRequest);
			xmlResponse = null;
		}

		/// <summary>
		/// Deserializes into a new object and replaces configDataObject only on success, so invalid
		/// XML throws and leaves the previous configuration in place. Unlike DownloadSettings,
		/// nothing is re-registered with the "config" resource provider here.
		/// </summary>
		public void DownloadConfigSettings(string xmlConfigSettings) {
			Debug.Log(Debug.Level.Info, xmlConfigSettings);
			lock (ConfigurationObjectLock) {
				if (!SerializableHelper.SetXml(out ConfigurationObject newConfigDataObject, xmlConfigSettings)) {
					throw new RCFatalException("configuration settings are invalid. could not set the configuration settings");
				}
				configDataObject = newConfigDataObject;
			}
		}

		public void DownloadPretreatSettings(string xmlPretreat) {
			Debug.Log(Debug.Level.Info, String.Empty);
		}

		/// <summary>
		/// The method XML is deserialized straight into methodDataObject, tagged with the "method"
		/// resource id and registered with the matching provider. The rest of the work runs on the
		/// task pool as DownloadSettingsAsync, followed by CheckCoolingTemp as its continuation.
		/// </summary>
		public void DownloadSettings(string method, IRCDownloadInfo downloadInfo) {
			Debug.Log(Debug.Level.Info, String.Empty);
			lock (DataObjectLock) {
				if (!SerializableHelper.SetXml(out methodDataObject, method)) {
					throw new RCFatalException("method xml is invalid. could not create the method");
				}
				methodDataObject.ResourceId = "method";
				resourceProviders["method"].Register(methodDataObject);
			}
			var checkCoolingThread = Task.Factory.StartNew(DownloadSettingsAsync).ContinueWith(CheckCoolingTemp);
			// IsFaulted is read right after the continuation is scheduled, so it is true only if
			// that task has already failed by now; this method does not wait for either task.
			if (checkCoolingThread.IsFaulted) {
				Debug.LogError(Debug.Level.Error, checkCoolingThread.Exception?.Message);
			}
		}

		/// <summary>
		/// Accepts the call and leaves the run unchanged; extendTime is ignored.
		/// </summary>
		public void ExtendRun(double extendTime) {
		}

		/// <summary>
		/// Ignores resultNumber and always returns one entry of four key/value strings built from
		/// the current instrument volumes, each suffixed with " μl"; a SyringeVolume of 250 becomes
		/// "250 μl".
		/// </summary>
		public void GetAnalyticalResultData(int resultNumber, out IRCAnalyticalResultData[] resultData, out IRCAnalyticalResultDataInfo resultDataInfo) {
			Debug.Log(Debug.Level.Info, $"resultNumber={resultNumber}");

			var keyValues = new IRCKeyValue[4];
			keyValues[0] = new KeyValueString("Syringe Volume", "Syringe Volume", $"{configDataObject.Instrument.SyringeVolume} μl");
			keyValues[1] = new KeyValueString("Buffer Loop Volume", "Buffer Loop Volume", $"{configDataObject.Instrument.BufferLoopVolume} μl");
			keyValues[2] = new KeyValueString("Needle Volume", "Needle Volume", $"{configDataObject.Instrument.NeedleVolume} μl");
			keyValues[3] = new KeyValueString("Sample Loop Volume", "Sample Loop Volume", $"{configDataObject.Instrument.SampleLoopVolume} μl");
			resultData = new IRCAnalyticalResultData[] { new AnalyticalResultData(keyValues) };

			resultDataInfo = new AnalyticalResultDataInfo(true);
		}

		public IRCBasicStateInfos GetBasicStateInfos() {
			Debug.Log(Debug.Level.Info, String.Empty);
			// BasicStateInfos returns a copy taken under BasicStateInfoLock, so the caller cannot
			// change the live object.
			return BasicStateInfos;
		}

		public IRCBasicStates GetBasicStates() {
			// Works on a copy taken under BasicStateLock, so the four logged values and the
			// returned object agree even if the live state changes right after.
			var ret = this.BasicState;
			Debug.Log(Debug.Level.Info, $"ConnectionState={ret.ConnectionState}, ErrorState={ret.ErrorState}, ReadyState={ret.ReadyState}, RunState={ret.RunState}");
			return ret;
		}

		/// <summary>
		/// Both detector queries return null, while the explicit ICustomControl.GetMsbDevices
		/// returns an empty list; callers of these must handle null.
		/// </summary>
		public List<InstrumentDetector> GetDetectors() { return null; }
		List<RCNet.TTEditor.InstrumentDetector> ICustomControl.GetDetectors() { return null; }
		public void GetDeviceInformation(out string[] deviceID, out string[] autoConfigSettings) {
			// Always empty arrays, never null.
			deviceID = new string[0];
			autoConfigSettings = new string[0];
		}

		/// <summary>
		/// Refreshes the status through the parameterless overload, takes the local status object
		/// and serializes it. Any exception is wrapped in an RCFatalException that keeps the
		/// original as InnerException, then logged and rethrown.
		/// </summary>
		public void GetDeviceStatus(out string xmlStatus) {
			Debug.Log(Debug.Level.Info, String.Empty);
			// read the instrument status and set local status object and send it xml serialized back
			try {
				Debug.Log(Debug.Level.Verbose, "GetDeviceStatus");
				GetDeviceStatus();
				Debug.Log(Debug.Level.Verbose, "GetLocalStatusDataObject");
				var status = GetLocalStatusDataObject();
				Debug.Log(Debug.Level.Verbose, "SerializableHelper.GetXml");
				SerializableHelper.GetXml(status, out xmlStatus);
				Debug.Log(Debug.Level.Level5, xmlStatus ?? "");
			} catch (Exception ex) {
				var rcEx = new RCFatalException(string.Format("GetDeviceStatus failed. Exception ({0}) {1}", ex.GetType(), ex), ex);
				Debug.LogError(Debug.Level.Error, rcEx.Message);
				throw rcEx;
			}
		}

		public List<InstrumentMsbDevice> GetMsbDevices() { return null; }

		// ReSharper disable once SuggestBaseTypeForParameter
		List<RCNet.TTEditor.InstrumentMsbDevice> ICustomControl.GetMsbDevices() {
			// current list cannot be converted to TT conform list
			return new List<RCNet.TTEditor.InstrumentMsbDevice>();
		}

		/// <summary>
		/// Not implemented
		/// </summary>
		/// <param name="identifier"></param>
		/// <param name="resources"></param>
		public void GetResourceInterface(string identifier, out IRCResources resources) { resources = null; }

		public int GradientPumpsCount() { return 0; }

		public bool HasPeristalticPump() { return false; }

		public bool HasStirrer() { return false; }

		/// <summary>
		/// Resets the flags, reports Checking, Connected, Initializing and NoError at once, logs
		/// progress, then returns. The actual connection runs on a pool thread, so returning does
		/// not mean connected. Initialized becomes true only after the connection and every
		/// follow-up step succeed.
		/// </summary>
		public void InitializeDevice() {
			Debug.Log(Debug.Level.Info, $"DeviceNum={DeviceNum}");
			try {
				Initialized = false;
				// Reset before the worker is queued so that no waiter can see a signal left over
				// from an earlier initialization.
				reportedInitialized.Reset();
				StatusInitialized = false;
				string deviceName;
				lock (ConfigurationObjectLock) {
					deviceName = $"{configDataObject.DeviceName} {configDataObject.SerialNumber}";
				}
				// update the ready state icon
				RaiseSetDeviceReadyState(EDeviceReadyStates.Checking);
				// Update the IC Server with the Device Connection State.
				RaiseSetDeviceConnectionState(EDeviceConnectionStates.Connected);
				// Update the IC Server with the Device Run State.
				RaiseSetDeviceRunState(EDeviceRunStates.Initializing);
				// Update the IC Server with the Device Error State.
				RaiseSetDeviceErrorState(EDeviceErrorStates.NoError);
				// Log progress info for the initialization.
				var paramList = LogHelper.Instance.GetParamList(null, deviceName, "", "", "", "", "", "", "", "");
				var solutionParamList = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
				var errorMessage = LogHelper.Instance.GetErrorMessage(LogExecutionType.InstrumentInitialization, LogActionType.DeviceInitializing, ExecutionState.succeeded, paramList, solutionParamList);
				RaiseLogError(ELogErrorCodes.UserHaltEvent, errorMessage, errorMessage, false);
				ThreadPool.QueueUserWorkItem(delegate {
					if (Thread.CurrentThread.Name == null) Thread.CurrentThread.Name = $"AttemptConnect DeviceNum={DeviceNum}";
					try {
						lock (ConfigurationObjectLock) {
							// The device is created once and reused on later InitializeDevice
							// calls, so its three event handlers are attached only once.
							if (aliasDevice == null) {
								aliasDevice = new AliasDevice(DeviceNum, configDataObject);
								aliasDevice.ConnectionChanged += AliasDeviceConnectionChanged;
								aliasDevice.InstrumentStateChanged += AliasDeviceStateChangedEvent;
								aliasDevice.StatusChanged += AliasDeviceStatusChanged;
							}
						}
						currentConnectionState = RunTimeEventsArgs.ConnectionState.Connecting;
						errorMessage = string.Empty;
						// On failure errorMessage may come back empty. In that case a generic
						// InstrumentConnection failure message is built from the device name, type
						// id and serial number.
						var connected = aliasDevice.InitializeDevice(out errorMessage);
						RaiseSetDeviceConnectionState(connected ? EDeviceConnectionStates.Connected : EDeviceConnectionStates.Disconnected);
						if (connected) {
							ReportInitialized();
							SetupIdleAndReady();
							RaiseSetDeviceErrorState(EDeviceErrorStates.NoError);
							UpdateConfigurationFromInstrument();
							SendConfigSettings();
							Initialized = true;
						} else {
							RaiseSetDeviceErrorState(EDeviceErrorStates.Error);
							if (string.IsNullOrEmpty(errorMessage)) {
								paramList = LogHelper.Instance.GetParamList(null, configDataObject.DeviceName, configDataObject.TypeId, configDataObject.SerialNumber, "", "", "", "", "", "");
								solutionParamList = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
								errorMessage = LogHelper.Instance.GetErrorMessage(LogExecutionType.InstrumentInitialization, LogActionType.InstrumentConnection, ExecutionState.failed, paramList, solutionParamList);
							}
							RaiseErrorMessageState(EDeviceErrorStates.Error, errorMessage);
							// This throw is caught by the worker's own catch below and only
							// logged; InitializeDeviceForPostSequencePhase-style callers never see
							// it, and it does not reach InitializeDevice's caller.
							throw new RCFatalException(errorMessage);
						}
					} catch (Exception ex) {
						Debug.LogErrorFormat(Debug.Level.Error, "{0}", ex);
					}
				});
			} catch (Exception ex) {
				// Covers only the synchronous part; failures on the worker thread are handled by
				// the inner catch.
				Debug.LogError(Debug.Level.Error, ex.Message);
			}
		}

		/// <summary>
		/// Requires the pre-sequence phase to be Completed and otherwise throws. The phase passes
		/// through Initializing to Initialized inside one lock, so anyone reading under
		/// DataObjectLock sees only Initialized.
		/// </summary>
		public void InitializeDeviceForPostSequencePhase() {
			Debug.Log(Debug.Level.Info, string.Empty);
			lock (DataObjectLock) {
				if (preSequencePhase != SequencePhase.Completed) {
					throw new RCFatalException("illegal call sequence.");
				}
				postSequencePhase = SequencePhase.Initializing;
				postSequencePhase = SequencePhase.Initialized;
			}
		}

		/// <summary>
		/// Allowed only while the post phase is Unused or Completed. Completed is reset to Unused
		/// so the next post phase starts fresh, while any other value, such as Initialized, throws.
		/// The pre phase then ends as Initialized.
		/// </summary>
		public void InitializeDeviceForPreSequencePhase() {
			Debug.Log(Debug.Level.Info, string.Empty);
			lock (DataObjectLock) {
				switch (postSequencePhase) {
					case SequencePhase.Unused: {
							postSequencePhase = SequencePhase.Unused;
							break;
						}
					case SequencePhase.Completed: {
							postSequencePhase = SequencePhase.Unused;
							break;
						}
					default: {
							throw new RCFatalException("illegal call sequence.");
						}
				}
				preSequencePhase = SequencePhase.Initializing;
				preSequencePhase = SequencePhase.Initialized;
			}
		}

		/// <summary>
		/// Returns 0 until a value has been assigned; after that it returns the last assigned
		/// value, even 0. If never set, the getter gives 0; after setting 120, it gives 120.
		/// Nothing here clears the flag.
		/// </summary>
		protected double DeviceRunTimeInSeconds {
			get {
				var deviceRunTimeIsSet = isDeviceRunTimeSet;
				var runTimeInSeconds = deviceRunTimeInSeconds;
				var newDeviceRunTimeInSeconds = deviceRunTimeIsSet ? runTimeInSeconds : 0;
				Debug.Log(Debug.Level.Info, $"newDeviceRunTimeInSeconds={newDeviceRunTimeInSeconds}");
				return newDeviceRunTimeInSeconds;
			}
			set {
				isDeviceRunTimeSet = true;
				deviceRunTimeInSeconds = value;
			}
		}

		/// <summary>
		/// Returns a copy made under BasicStateLock, so callers can neither change the live state
		/// nor see it half-updated.
		/// </summary>
		private BasicState BasicState {
			get {
				BasicState basicStateCopy;
				lock (BasicStateLock) {
					basicStateCopy = new BasicState(basicState);
				}
				return basicStateCopy;
			}
		}

		private BasicStateInfos BasicStateInfos {
			get {
				BasicStateInfos basicStateInfosCopy;
				lock (BasicStateInfoLock) {
					basicStateInfosCopy = new BasicStateInfos(basicStateInfos);
				}
				return basicStateInfosCopy;
			}
		}

		/// <summary>
		/// Each read allocates a new copy under ConfigurationObjectLock, so changes to the result
		/// never reach the stored configuration.
		/// </summary>
		private ConfigurationObject ConfigDataObject {
			get {
				lock (ConfigurationObjectLock) {
					return new ConfigurationObject(configDataObject);
				}
			}
		}

		/// <summary>
		/// Copies under MethodDataObjectLock; changes to the returned object do not affect the
		/// stored method.
		/// </summary>
		private MethodDataObject MethodDataObject {
			get {
				MethodDataObject copy;
				lock (MethodDataObjectLock) {
					copy = new MethodDataObject(methodDataObject);
				}
				return copy;
			}
		}

		/// <summary>
		/// Waits at most LockTimeoutInSeconds for the lock. On success it returns the live
		/// statusDataObject itself, not a copy. On timeout it logs an error and returns a new
		/// default StatusDataObject, so callers never block past one second but may get empty data.
		/// </summary>
		private StatusDataObject SafeStatusDataObject {
			get {
				StatusDataObject data = new StatusDataObject();
				var lockTimeout = TimeSpan.FromSeconds(LockTimeoutInSeconds);
				var lockTaken = false;
				try {
					Monitor.TryEnter(StatusDataObjectLock, lockTimeout, ref lockTaken);
					if (lockTaken) {
						Debug.Log(Debug.Level.Level5, $"acquired lock on statusDataObject");
						data = statusDataObject;
					}
				} finally {
					if (lockTaken) {
						Monitor.Exit(StatusDataObjectLock);
						Debug.Log(Debug.Level.Level5, "released lock on statusDataObject");
					} else {
						Debug.LogError(Debug.Level.Error, $"could not acquire lock on statusDataObject within {LockTimeoutInSeconds} seconds.");
					}
				}
				return data;
			}
		}

		/// <summary>
		/// Unlike SafeStatusDataObject, this waits for the lock without a time limit and returns an
		/// independent copy.
		/// </summary>
		private StatusDataObject StatusDataObjectCopy {
			get {
				StatusDataObject copy;
				lock (StatusDataObjectLock) {
					copy = new StatusDataObject(statusDataObject);
				}

				return copy;
			}
		}

		private readonly BasicState basicState = new BasicState();
		private readonly BasicStateInfos basicStateInfos = new BasicStateInfos();
		/// <summary>
		/// Manual-reset events start unsignalled and stay signalled after Set until they are
		/// explicitly reset.
		/// </summary>
		private readonly ManualResetEvent downloadSettingsCompleted = new ManualResetEvent(false);
		private readonly ManualResetEvent injectorSwitchedToInjectPositionIsCompleted = new ManualResetEvent(false);

		private readonly ManualResetEvent mWait = new ManualResetEvent(false);
		private readonly DateTime postRunStartTime = DateTime.MinValue;
		private readonly ManualResetEvent reportedInitialized = new ManualResetEvent(false);
		private readonly ResourceLockHelper resourceLockHelper = new ResourceLockHelper();

		private readonly ManualResetEvent setInjectionInformationCompleted = new ManualResetEvent(false);

		/// <summary>
		/// Readonly, so the reference never changes; status updates must modify this instance in
		/// place, under StatusDataObjectLock.
		/// </summary>
		private readonly StatusDataObject statusDataObject = new StatusDataObject(true);
		private readonly ManualResetEvent syringeActionIsCompleted = new ManualResetEvent(false);
		private readonly ManualResetEvent washActionIsCompleted = new ManualResetEvent(false);

		private int coolingSetPoint = 20;

		/// <summary>
		/// All of these describe or control the instrument. DataObjects are identified by their resource id.
		/// </summary>
		private ConfigurationObject configDataObject = new ConfigurationObject("config", DeviceControl.DeviceTypeEnum.Alias);
		/// <summary>
		/// The default method is registered with the "method" provider in the constructor and
		/// replaced by DownloadSettings.
		/// </summary>
		private MethodDataObject methodDataObject = MethodDataObject.GetDefaultMethod();

		#region Booleans

		private bool aborted;
		private AliasDevice aliasDevice;
		private RunTimeEventsArgs.ConnectionState currentConnectionState;
		private RCInjectionType currentSampleInjectionType;
		private double deviceRunTimeInSeconds;
		private bool directControlWashStarted;
		private bool isDeviceRunTimeSet;
		private bool leftTrayIsNone;
		private bool rightTrayIsNone;
		private bool manualControlExecuted;
		private bool injectionTimeProgramExecuted;
		private bool injectionTimeProgramWithWashExecuted;
		private bool syringeTimeProgramExecuted;
		private bool injectorSwitchToInjectTimeProgramExecuted;
		private bool washTimeProgramExecuted;
		private int statusRequestCount;
		private StatusRequest mStatusRequest;
		/// <summary>
		/// Volatile because the initialization worker thread writes it and other threads read it
		/// without a lock.
		/// </summary>
		public volatile bool Initialized;
		private EDeviceRunStates newRunState;
		private RCInjectionType nextSampleInjectionType;
		private SequencePhase postSequencePhase;
		private SequencePhase preSequencePhase;
		private bool runStarted;
		private Thread runStateUpdateThread;
		private DateTime startOfRun;
		/// <summary>
		/// This one contains all settings about the current instrument -> related to the config data object ... but is completely generated.
		/// </summary>
		private InstrumentsInstrument staticInstrumentConfiguration;
		private bool stopProcessRunStateThread;
		private int syringeTargetVolumeInTimeProgram;
		private TimeProgramEngineState timeProgramEngineState;
		/// <summary>
		/// Volatile for the same cross-thread, lock-free reads as Initialized.
		/// </summary>
		public volatile bool StatusInitialized;
		private bool useInternalInjectionSource;

		#endregion

		#region Sample Centers stuff

		/// <summary>
		/// this is the data structure that sample center understands
		/// </summary>
		private SampleContainer sampleContainer;
		/// <summary>
		/// this is the raw data structure that sample center understands
		/// </summary>
		private SampleContainerDevice sampleContainerDevice;

		#endregion

		private const int ProcessRunStateSleepTime = 500;
		private const int WaitForInjectionInfoTimeout = 1000;
		private const int WaitForInjectionToCompleteTimeout = 180000;
		/// <summary>
		/// SafeStatusDataObject passes this to TimeSpan.FromSeconds, so its status reads give up
		/// after one second.
		/// </summary>
		private const int LockTimeoutInSeconds = 1;

		// ReSharper disable once InconsistentNaming
		internal int IdMethod;
	}

}
