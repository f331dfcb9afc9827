namespace Velvivel.IC.RCNet.Alias
{
    using Agilent.RapidControl.AnalyticalResults;
    using Agilent.RapidControl.AutoConfigControlInterfaces;
    using Agilent.RapidControl.ContainerConfig;
    using Agilent.RapidControl.ControlInterfaces;
    using Agilent.RapidControl.DataInterfaces;
    using Agilent.RapidControl.KeyValueInterfaces;
    using Agilent.RapidControl.ResourceInterfaces;
    using Agilent.RapidControl.SampleExtensionInterfaces;
    using Agilent.RapidControl.Types;
    using Velvivel.IC.Configuration;
    using Velvivel.IC.EluentProductionModule;
    using Velvivel.IC.Method;
    using Velvivel.IC.Method.Instruments.Modules;
    using Velvivel.IC.RCNet.Helper;
    using Velvivel.IC.RCNet.LogHelpers;
    using Velvivel.IC.RCNet.PlugIn;
    using Velvivel.IC.RCNet.ResourceProvider;
    using System;
    using System.Linq;
    using System.Threading;

	/// <summary>
	/// Implementation of the RapidControl-API.
	/// </summary>
	public partial class ControlIF : IRCControlAutosampler, IRCControlIFBase, IRCControlIFBaseEvents, Agilent.RapidControl.IRCIFBase, IRCControlDeviceStatus, IRCControlDeviceActivityState, IRCControlRun, IRCControlBasicRunStatesEvents, IRCControlDeviceControl, IRCControlPreSequencePhase, IRCControlPostSequencePhase, IRCControlExtendRun, IRCControlPretreatUpload, IRCControlMethodUpload, IRCControlBasicStates, IRCControlBasicStateInfoEvents, IRCControlInjectionInfo, IRCResourcesProvider, IRCControlDeviceGroupRuntime, IRCAutoConfigControlIF, IRCAutoConfigControlIFBaseEvents, IRCPostAutoConfigIF, IRCControlIFSampleExtension, IDisposable, ICustomEvents, ICustomControl, IRCControlAnalyticalResults, IRCControlSampleContainerDevice, IRCControlSampleContainerDeviceEvents, IRCSampleContainerDeviceConsumer {

        /// <summary>
        /// Rapid control will call this method if a new method has been downloaded.
        /// Communication is optional, start a new thread to handle time consuming communications.
        /// </summary>
        /// <param name="flags">Initialize flags.</param>
        public void InitializeDeviceForRun(IRCInitializeDeviceFlags flags) {
			Debug.Log(1, $"DeviceNum={this.DeviceNum}, flags.BaselineCheck={flags.BaselineCheck}, flags.Preview={flags.Preview}, flags.Shutdown={flags.Shutdown}");

			try {
				// A failed soft reset is only logged; the flags below are still reset so the next
				// run starts from a known state.
				if (!this.aliasDevice.SoftReset()) {
					Debug.LogError(1, "SoftReset() failed");
				}

				this.currentSampleInjectionType = null;

				// Each of these flags selects which completion event IsDeviceRunComplete waits on,
				// so all of them must be cleared before every run.
				this.injectionTimeProgramExecuted = false;
				this.injectorSwitchToInjectTimeProgramExecuted = false;
				this.injectionTimeProgramWithWashExecuted = false;
				this.syringeTimeProgramExecuted = false;
				this.washTimeProgramExecuted = false;

                this.aborted = false;
				this.runStarted = false;
				this.currentSampleInjectionType = null;
				this.nextSampleInjectionType = null;
				this.useInternalInjectionSource = false;

				// The device is marked critical and not ready until IsDeviceInitializedForRun
				// reports success, and the run state is set back to READY so that poll can
				// succeed.
				this.RaiseSetDeviceErrorState(EDeviceErrorStates.Error);
				this.RaiseSetDeviceReadyState(EDeviceReadyStates.eNotReady);
				this.RequestRunStateChange(EDeviceRunStates.eRPrerun);

				// The injection data of the previous run no longer applies, so the event is
				// cleared until PerformInjection validates the new data.
				this.setInjectionInformationCompleted.Reset();
			}
			catch (Exception ex) {
				Debug.LogError(1, ex.Message);
				throw;
			}
		}

	    /// <summary>
	    /// Gets the number of injectors of the device
	    /// </summary>
	    /// <returns>The number of injectors of the device</returns>
	    public int InjectorsCount() {
			Debug.Log(1);

			return 0;
		}

		/// <summary>
		/// Check if this device can resolve the corresponding AutoConfig settings
		/// that are assigned from the AutoConfig settings box
		/// </summary>
		/// <param name="deviceID">Reserved for future use</param>
		/// <param name="autoConfigSettings">AutoConfigSettings from Method Design</param>
		/// <returns>Always false</returns>
		public bool IsAutoConfigResolutionNeeded(string[] deviceID, string[] autoConfigSettings) {
			Debug.Log(1);

			return false;
		}

	    /// <summary>
	    /// Determines is device the device initialized
	    /// for Post Sequence phase.
	    /// This should always reply "true" if the device supports this execution phase.
	    /// </summary>
	    /// <returns>True if the device is initialized for the Post-Sequence Phase</returns>
	    public bool IsDeviceInitializedForPostSequencePhase() {
			Debug.Log(1);

			bool result;
			// The phase fields are shared with the sequence-phase calls, so they are read under
			// DataObjectLock.
			lock (DataObjectLock) {
				result = this.postSequencePhase == SequencePhase.Initialized;
			}

			Debug.Log(1, "DeviceNum=" + this.DeviceNum + ", " + result);
			return result;
		}

	    /// <summary>
	    /// Determines if device is initialized for Pre Sequence phase.
	    /// This should always be "true" if the device can to execute the execution phase.
	    /// </summary>
	    /// <returns>Returns true if the device is initialized for the Pre- Sequence Phase</returns>
	    public bool IsDeviceInitializedForPreSequencePhase() {
			Debug.Log(1);

			bool result;
			lock (DataObjectLock) {
				result = this.preSequencePhase == SequencePhase.Initialized;
			}

			Debug.Log(1, "DeviceNum=" + this.DeviceNum + ", " + result);
			return result;
		}

		/// <summary>
		/// Rapid control will poll for completion of the initialization step
		/// </summary>
		/// <returns>ture if device is initialized, otherwise returns false if device is not finished initialization.</returns>
		public bool IsDeviceInitializedForRun() {
			Debug.Log(1);

			bool rc = false;

			try {
				var localBasicState = this.BasicState;

				bool localRunStarted;
				bool localAborted;
				lock (DataObjectLock) {
					localRunStarted = this.runStarted;
					localAborted = this.aborted;
				}

				// this is here to make sure that we are waiting for the run to start
				rc = !localRunStarted && !localAborted && localBasicState.RunState == EDeviceRunStates.eRPrerun;

				Debug.Log(1, "localRunStarted=" + localRunStarted + ", localAborted=" + localAborted + ", localBasicState.RunState=" + localBasicState.RunState);

				// READY is reported to the data system only when the poll succeeds, so the device
				// stays NOT_READY from InitializeDeviceForRun until then.
				if (rc) {
					RaiseSetDeviceReadyState(EDeviceReadyStates.eReady);
				}
			}
			catch (Exception) {
			}

			Debug.Log(1, "DeviceNum=" + this.DeviceNum + ", " + rc);
			return rc;
		}

	    /// <summary>
	    /// Determines if the devices are ready for injection.
	    /// </summary>
	    /// <returns>YES once the settings download has completed, otherwise NO</returns>
	    public EDeviceReadyForInjection IsDeviceReadyForInjection() {
			var rc = EDeviceReadyForInjection.eDeviceNotReady;

	        // A zero timeout makes this a non-blocking check. The answer is YES only after the
	        // settings download has set the event.
	        if (this.downloadSettingsCompleted.WaitOne(0)) {
	            rc = EDeviceReadyForInjection.eDeviceReady;
	        }

	        Debug.Log(1, $"result={rc}");
			return rc;
		}

	    /// <summary>
        /// Rapid control will poll for completion of a run.
        /// </summary>
        /// <returns>true if device has completed run, otherwise flase if run havn't finished.</returns>
        public bool IsDeviceRunComplete() {
			Debug.Log(1);

			bool rc;

			var basicStateInfo = this.BasicState;

	        // The events are sampled with a zero timeout, so this poll never blocks. Each flag is
	        // a snapshot taken before the run state is checked.
	        var injectorIsInInjectPosition = this.injectorSwitchedToInjectPositionIsCompleted.WaitOne(0);
	        var syringeActionIsInCompleted = this.syringeActionIsCompleted.WaitOne(0);
	        var washActionIsCompleted = this.washActionIsCompleted.WaitOne(0);
			bool localAborted;
			lock (DataObjectLock) {
				localAborted = this.aborted;
			}

			switch (basicStateInfo.RunState) {
				// A device that is not connected cannot finish a run, so it is reported as
				// complete at once to keep the data system from polling forever.
				case EDeviceRunStates.eUnknown:
				{
					rc = true;
					break;
				}
				case EDeviceRunStates.eRPrerun:
				case EDeviceRunStates.eRInjecting:
				{
					// eRPrerun or eRInjecting counts as complete only once the injector has reached the
					// inject position, or the run was aborted.
					rc = injectorIsInInjectPosition || localAborted;
					break;
				}
				case EDeviceRunStates.eRRun:
				{
					// The first time program that was executed decides which completion event is
					// checked: injection, then syringe, then wash. In eRRun with none of them
					// executed, the run completes only on abort.
					if (this.injectionTimeProgramExecuted) {
						rc = injectorIsInInjectPosition || localAborted;
					} else if (this.syringeTimeProgramExecuted) {
						rc = syringeActionIsInCompleted || localAborted;
					} else if (this.washTimeProgramExecuted) {
						rc = washActionIsCompleted || localAborted;
					} else {
						rc = localAborted;
					}

					break;
				}
				default:
				{
					rc = true;
					break;
				}
			}

			// Once the run is complete the device returns to idle and ready on every poll that
			// sees completion. The success message is skipped after an abort, so an aborted run is
			// never logged as completed.
			if (rc) {
				this.SetupIdleAndReady();

				if (!localAborted) {
					var contentList = LogHelper.Instance.GetParamList(null, this.configDataObject.DeviceName);
					var paramList = LogHelper.Instance.GetParamList();
					var logMessage = LogHelper.Instance.GetErrorMessage(LogExecutionType.InstrumentInitialization, LogActionType.RunComplete, ExecutionState.succeeded, contentList, paramList);

					RaiseLogError(ELogErrorCodes.eLogInformationMessage, logMessage, logMessage, false);
				}
			}

			Debug.Log(1, "DeviceNum=" + this.DeviceNum + ", " + rc);
			return rc;
		}

	    /// <summary>
	    /// Determines if the post sequnece phase of this device is complete.
	    /// Communication is normally not necessary, however a seperate thread is highly recommended to handle incompleted methods etc.
	    /// </summary>
	    /// <returns>Returns true if Post Sequence Phase is complete</returns>
	    public bool IsPostSequencePhaseComplete() {
			bool result;
			lock (DataObjectLock) {
				result = this.postSequencePhase == SequencePhase.Completed;
			}

			Debug.Log(1, "DeviceNum=" + this.DeviceNum + ", " + result);
			return result;
		}

	    /// <summary>
	    /// Determines if the pre sequnece phase of this device is complete.
	    /// Communication is normally not necessary, however a seperate thread is highly recommended to handle incompleted methods etc.
	    /// </summary>
	    /// <returns>Returns true if Pre Sequence Phase is complete</returns>
	    public bool IsPreSequencePhaseComplete() {
			bool result;
			lock (DataObjectLock) {
				result = this.preSequencePhase == SequencePhase.Completed;
			}

			Debug.Log(1, "DeviceNum=" + this.DeviceNum + ", " + result);
			return result;
		}

	    public bool IsPresetInjectionInfoComplete() {
			Debug.Log(1);

			return false;
		}

	    /// <summary>
	    /// Gets the number of Velvivel Spectral Modules of the device
	    /// </summary>
	    /// <returns>The number of Velvivel Spectral Modules of the device</returns>
	    public int MSMCount() {
			Debug.Log(1);

			return 0;
		}

		/// <summary>
		/// Send injection data to the device then perform injection.
		/// Communication is necessary, start a new thread to handle time consuming communications.
		/// </summary>
		/// <param name="injectInfo">Injection Info Object</param>
		public void PerformInjection(IRCInjectionInfo injectInfo) {
			Debug.Log(1);

			try {
				bool localAborted;
				lock (DataObjectLock) {
					localAborted = this.aborted;
				}

				// More than one injector is logged as unsupported but does not stop the injection;
				// processing goes on with the first injector only.
				if (injectInfo.Injectors.Length > 1) {
					// Alias is using only on injector
					var contentParamList = LogHelper.Instance.GetParamList();
					var formatParamList = LogHelper.Instance.GetParamList();
					var logMessage = LogHelper.Instance.GetErrorMessage(LogExecutionType.RunningEngine,
						LogActionType.MultipleInjectorsNotSupported,
						ExecutionState.failed, contentParamList, formatParamList);

					RaiseLogError(ELogErrorCodes.eLogWarningMessage, logMessage, logMessage, false);
				}


				// Only the first injector is handled, and only when it carries an injection and
				// has type "889". Any other injector type leaves the stored injection data and the
				// InjectionInformationCompleted event untouched.
				if (injectInfo.Injectors[0].Injection != null && injectInfo.Injectors[0].InjectorTypeID == "889") {
					Debug.Log(1, $@"Current Injection: InjectorTypeID={injectInfo.Injectors[0].InjectorTypeID}, 
                        InjectionVial={injectInfo.Injectors[0].Injection.InjectionVial}, 
                        InjectionVolume={injectInfo.Injectors[0].Injection.InjectionVolume}, 
                        OnSampleIDMismatch={injectInfo.Injectors[0].Injection.OnSampleIDMismatch}, 
                        SampleID={injectInfo.Injectors[0].Injection.SampleID}, 
                        VolumeSpecified={injectInfo.Injectors[0].Injection.VolumeSpecified}");

					this.currentSampleInjectionType = RCInjectionType.CreateNewFrom(injectInfo.Injectors[0].Injection);

                    // The internal injection source is used only when the reported injector type
                    // matches the configured InjectorID. Otherwise the injection comes from an
                    // external source.
                    this.useInternalInjectionSource = injectInfo.Injectors[0].InjectorTypeID == this.configDataObject.InjectorID;

					if (injectInfo.Injectors[0].NextInjection != null) {
						Debug.Log(1, $@"Next    Injection: InjectorTypeID={injectInfo.Injectors[0].InjectorTypeID}, 
                      InjectionVial={injectInfo.Injectors[0].NextInjection.InjectionVial}, 
                      InjectionVolume={injectInfo.Injectors[0].NextInjection.InjectionVolume}, 
                      OnSampleIDMismatch={injectInfo.Injectors[0].NextInjection.OnSampleIDMismatch}, 
                      SampleID={injectInfo.Injectors[0].NextInjection.SampleID}, VolumeSpecified={injectInfo.Injectors[0].NextInjection.VolumeSpecified}");

						this.nextSampleInjectionType = RCInjectionType.CreateNewFrom(injectInfo.Injectors[0].NextInjection);

						// RCInjectionType has the property this.InjectionVolume
						// overridded, so that the lack of a value ensures
						// that the old value is retained
						// Needed for the alias stack ( alias + autosampler plugIn)
						// when the xml-file has not an InjectionVolume-Element
						// because it used to be disabled
						nextSampleInjectionType.InjectionVolume =
							nextSampleInjectionType.InjectionVolume;
					}

					string errorMsg;
					// The InjectionInformationCompleted event is set only when the method agrees
					// with the injection data, so work that waits on it never runs with mismatched
					// settings. On a mismatch the error is reported to the data system first, and
					// then the call fails.
					if (this.CheckMethodAgainstInjectionInfo(out errorMsg)) {
						Debug.Log(1, "Set InjectionInformationCompleted event");
						this.setInjectionInformationCompleted.Set();
					} else {
						RaiseLogError(ELogErrorCodes.eLogAndAbortCurrentRunOnly, errorMsg, errorMsg, false);
						throw new Exception("PerformInjection failed");
					}
				}

				// The eRInjecting check keeps a second PerformInjection call for the same run from
				// requesting the state again and starting the run twice; only injector type "889"
				// starts a run here.
				if (BasicState.RunState != EDeviceRunStates.eRInjecting && injectInfo.Injectors[0].InjectorTypeID == "889") {
					RequestRunStateChange(EDeviceRunStates.eRInjecting);

					if (!localAborted) {
						var contentList = LogHelper.Instance.GetParamList(null, this.configDataObject.DeviceName);
						var paramList = LogHelper.Instance.GetParamList();
						var logMessage = LogHelper.Instance.GetErrorMessage(LogExecutionType.RunningEngine, LogActionType.InjectionStarted, ExecutionState.succeeded, contentList, paramList);

						RaiseLogError(ELogErrorCodes.eLogInformationMessage, logMessage, logMessage, false);
					}

					this.StartRun();
				}
			} catch (Exception comEx) {
				Debug.LogError(1, comEx.Message);
				throw;
			}

			Debug.Log(1, "end");
		}

		/// <summary>
		/// Execute post sequence phase of device
		/// </summary>
		public void PerformPostSequencePhase() {
			Debug.Log(1);

			lock (DataObjectLock) {
				// The post-sequence phase may run only after initialization and after a completed
				// pre-sequence phase. Any other order throws a fatal error.
				if (this.postSequencePhase != SequencePhase.Initialized) {
					throw new RCFatalException("illegal call sequence.");
				}

				if (this.preSequencePhase != SequencePhase.Completed) {
					throw new RCFatalException("illegal call sequence.");
				}

				// The phase has no device work, so it passes through Starting straight to
				// Completed under the lock, and no poller ever sees Starting.
				this.postSequencePhase = SequencePhase.Starting;

				this.postSequencePhase = SequencePhase.Completed;

				// Resetting the pre-sequence phase to Unused lets the next PerformPreSequencePhase
				// proceed, since that method accepts only Unused or Completed here.
				this.preSequencePhase = SequencePhase.Unused;
			}
		}

	    /// <summary>
	    /// Execute pre sequence phase of device
	    /// </summary>
	    public void PerformPreSequencePhase() {
			Debug.Log(1);

			lock (DataObjectLock) {
				if (this.preSequencePhase != SequencePhase.Initialized) {
					throw new RCFatalException("illegal call sequence.");
				}

				// A pre-sequence phase may start only when no post-sequence phase is pending: it
				// must be unused or completed.
				switch (this.postSequencePhase) {
					case SequencePhase.Unused:
					case SequencePhase.Completed:
					{
						this.preSequencePhase = SequencePhase.Starting;

						this.preSequencePhase = SequencePhase.Completed;

						break;
					}
					default:
					{
						throw new RCFatalException("illegal call sequence.");
					}
				}
			}
		}

		/// <summary>
		/// Not implemented
		/// </summary>
		/// <param name="injectInfo">Injection Info Object</param>
		public void PerformPretreatInjection(IRCInjectionInfo injectInfo) {
			Debug.Log(1);
		}


        /// <summary>
		/// Gets the number of peristaltic pumps of the device
		/// </summary>
		/// <returns>The number of peristaltic pumps of the device</returns>
		public int PeristalticPumpsCount() {
			Debug.Log(1);

			return 0;
		}



		/// <summary>
		/// Logs the preset injection information of all injectors.
		/// </summary>
		/// <param name="injectInfo">Injection Info Object</param>
		public void PresetInjectionInfo(IRCInjectionInfo injectInfo) {
			Debug.Log(1);

			for (var index = 0; index < injectInfo.Injectors.Length; index++) {
				Debug.Log(1, $"Injectors[{index}].InjectorTypeID={injectInfo.Injectors[index].InjectorTypeID}");
				if (injectInfo.Injectors[index].Injection != null) {
				Debug.Log(1, $"Injectors[{index}].Injection.InjectionVial={injectInfo.Injectors[index].Injection.InjectionVial}");
				Debug.Log(1, $"Injectors[{index}].Injection.InjectionVolume={injectInfo.Injectors[index].Injection.InjectionVolume}");
				Debug.Log(1, $"Injectors[{index}].Injection.OnSampleIDMismatch={injectInfo.Injectors[index].Injection.OnSampleIDMismatch}");
				Debug.Log(1, $"Injectors[{index}].Injection.SampleID={injectInfo.Injectors[index].Injection.SampleID}");
				}

				if (injectInfo.Injectors[index].NextInjection != null) {
					Debug.Log(1, $"Injectors[{index}].NextInjection.VolumeSpecified={injectInfo.Injectors[index].NextInjection.VolumeSpecified}");
					Debug.Log(1, $"Injectors[{index}].NextInjection.NextInjectionVial={injectInfo.Injectors[index].NextInjection.InjectionVial}");
					Debug.Log(1, $"Injectors[{index}].NextInjection.NextInjectionVolume={injectInfo.Injectors[index].NextInjection.InjectionVolume}");
					Debug.Log(1, $"Injectors[{index}].NextInjection.OnSampleIDMismatch={injectInfo.Injectors[index].NextInjection.OnSampleIDMismatch}");
					Debug.Log(1, $"Injectors[{index}].NextInjection.SampleID={injectInfo.Injectors[index].NextInjection.SampleID}");
					Debug.Log(1, $"Injectors[{index}].NextInjection.VolumeSpecified={injectInfo.Injectors[index].NextInjection.VolumeSpecified}");
				}
			}
		}

		/// <summary>
		/// The number of availiable pumps
		/// </summary>
		/// <returns>The number of availiable pumps</returns>
		public int PumpsCount() {
			return 0;
		}

		/// <summary>
		/// Starts the run if it has not been started yet and the device is ready.
		/// </summary>
		public void RunHasBeenTriggered() {
			Debug.Log(1);

			var localBasicState = this.BasicState;

			bool localRunStarted;
			lock (DataObjectLock) {
				localRunStarted = this.runStarted;
			}

			if (!localRunStarted && localBasicState.RunState == EDeviceRunStates.eRPrerun) {
				this.StartRun();
			}
		}

		/// <summary>
		/// Not implemented
		/// </summary>
		/// <param name="xmlAutoConfigInfo">Reserved for future use</param>
		public void SetAutoConfigInfo(string xmlAutoConfigInfo) {
			Debug.Log(1);

			// Reserved for future use
		}


		/// <summary>
		/// This will be called every time a new Method is seleced by the user from the UI.
		/// </summary>
		/// <param name="xmlConfigSettings">Configuration Settings Obect xml-code</param>
		public void SetConfigSettings(string xmlConfigSettings) {
			Debug.Log(1, xmlConfigSettings);

			// The device reports NOT_CONNECTED while the new configuration is applied.
			this.RaiseSetDeviceConnectionState(EDeviceConnectionStates.Disconnected);

			// lock on resource
			lock (ResourceProviderLock) {
				// Invalid XML throws before any field changes, so the previous configuration stays
				// registered.
				var newConfigDataObject = this.configDataObject;
				if (!SerializableHelper.SetXml(out newConfigDataObject, xmlConfigSettings)) {
					throw new RCFatalException("configuration settings are invalid. could not set the configuration settings");
				}

				this.configDataObject = newConfigDataObject;

				// The object is registered under the fixed id "config", and the resource provider
				// looks it up by that id.
				this.configDataObject.ResourceId = "config";

				this.resourceProviders["config"].Register(this.configDataObject);

                this.staticInstrumentConfiguration = InstrumentConfigurationsHelper.GetInstrumentByFirmwareReplyType(this.configDataObject.Instrument.FirmwareReplyType);

                // A missing rack type is treated the same as No_Rack.
                if (configDataObject.Instrument.LeftRackType == null)
                {
                    Debug.Log(1, "configDataObject.Instrument.LeftRackType == null");
                    this.leftTrayIsNone = true;
                }
                else
                {
                    this.leftTrayIsNone = configDataObject.Instrument.LeftRackType.Value == (uint)RackType.None;
                    Debug.Log(1, $"configDataObject.Instrument.LeftRackType == {(RackType)configDataObject.Instrument.LeftRackType.Value}");
                }

                if (configDataObject.Instrument.RightRackType == null)
                {
                    Debug.Log(1, "configDataObject.Instrument.RightRackType == null");
                    this.rightTrayIsNone = true;
                }
                else
                {
                    this.rightTrayIsNone = configDataObject.Instrument.RightRackType.Value == (uint)RackType.None;
                    Debug.Log(1, $"configDataObject.Instrument.RightRackType == {(RackType)configDataObject.Instrument.RightRackType.Value}");
                }

                // MaxVial is recalculated only when at least one tray holds a rack. With both
                // trays empty it keeps its previous value.
                if (!leftTrayIsNone || !rightTrayIsNone)
                {
                    MaxVial = AliasRackHelper.GetMaxVialInRow(configDataObject);
                }
            }

			this.RaiseDeviceNotification(EDeviceNotification.eConfigChanged, xmlConfigSettings);
		}

		/// <summary>
		/// Sets the USB connection info of the configuration
		/// </summary>
		/// <param name="connectionInfo">IConnectionInfo object</param>
		public void SetConnectionInfo(IRCConnectionInfo connectionInfo) {
			Debug.Log(1);

		    lock (ConfigurationObjectLock)
		    {
		        // The address is always set to "USB", whatever address is given in connectionInfo.
		        configDataObject.ConnectionInfo = new USBConnectionInfo(connectionInfo)
		        {
		            Address = "USB"
		        };
		    }
		}

	    /// <summary>
	    /// Reserved for IMS confgiguration
	    /// </summary>
	    /// <param name="activityState">Device activity state</param>
	    public void SetDeviceActivityState(ERCDeviceActivityState activityState) {
			Debug.Log(1);

			// not applicable

		}

	    /// <summary>
	    /// Gets the device execution time
	    /// </summary>
	    /// <param name="deviceRuntime">Device execution time in seconds</param>
	    public void SetDeviceRuntime(double deviceRuntime) {
			Debug.Log(1, $"deviceRuntime={deviceRuntime}");

            // The runtime is in seconds and is stored as given, without checks.
            this.DeviceRunTimeInSeconds = deviceRuntime;
        }

		/// <summary>
		/// Not implemented
		/// </summary>
		/// <param name="tempPath">A specified path to store any information</param>
		/// <param name="instID">Instrument Id</param>
		public void SetInstrumentInfo(string tempPath, string instID) {
			Debug.Log(1);

			// not applicable
		}

		/// <summary>
		/// Logs the sample extension values
		/// </summary>
		/// <param name="sampleExtensionValues">The specific sample values</param>
		public void SetSampleExtensionValues(IRCKeyValue[] sampleExtensionValues) {
			Debug.Log(1);

			foreach (var value in sampleExtensionValues) {
				Debug.Log(1, $"{value.ID}={value}");
			}
		}

		/// <summary>
		/// Handle State change event from TimeProgramEngine
		/// </summary>
		/// <param name="state">Current TimeProgramEngineState</param>
		public void SetTimeProgramEngineState(TimeProgramEngineState state) {
			Debug.Log(1, $"State changed  {this.timeProgramEngineState} => {state}");

			this.timeProgramEngineState = state;
		}

		/// <summary>
		/// Marks the run as started and requests the RUN state
		/// </summary>
		public void StartRun() {
			Debug.Log(1, $"DeviceNum={this.DeviceNum}");

			bool localAborted;

			// The abort flag is read before runStarted is set, so the start message is logged only
			// for a run that was not aborted when this call began.
			lock (DataObjectLock) {
				localAborted = this.aborted;
			}

			// startOfRun is stamped before the RUN state is requested, so the run time counts from
			// here.
			this.startOfRun = DateTime.Now;

			lock (DataObjectLock) {
				this.runStarted = true;
			}

			this.RequestRunStateChange(EDeviceRunStates.eRRun);

			if (!localAborted) {
				var contentList = LogHelper.Instance.GetParamList(null, this.configDataObject.DeviceName);
				var paramList = LogHelper.Instance.GetParamList();
				var logMessage = LogHelper.Instance.GetErrorMessage(LogExecutionType.RunningEngine, LogActionType.RunStarted, ExecutionState.succeeded, contentList, paramList);

				RaiseLogError(ELogErrorCodes.eLogInformationMessage, logMessage, logMessage, false);
			}
		}

		/// <summary>
		/// Not implemented.
		/// </summary>
		public void SystemIsReadyForRun() {
			Debug.Log(1);

			// Reserved for future UI- / run-relation handling. This will be noticed after every method download.
		}







	    /// <summary>
	    /// Closes the instrument and reports the device as terminated.
	    /// </summary>
	    public void TerminateDevice() {
			Debug.Log(1);

			lock (ThreadStateUpdateLock) {
				// The run-state thread is told to stop before the device is closed.
				this.stopProcessRunStateThread = true;
			}

			this.aborted = true;

		    aliasDevice?.Close(true);

		    if (aliasDevice != null)
		    {
		        // The event handlers are detached after closing, so that late instrument events do
		        // not reach this terminated instance.
		        aliasDevice.ConnectionChanged -= AliasDeviceConnectionChanged;
		        aliasDevice.InstrumentStateChanged -= AliasDeviceStateChangedEvent;
		        aliasDevice.StatusChanged -= AliasDeviceStatusChanged;
		    }

		   
            this.RaiseSetDeviceReadyState(EDeviceReadyStates.eReady);
			this.RaiseSetDeviceErrorState(EDeviceErrorStates.Error);
			this.RaiseSetDeviceConnectionState(EDeviceConnectionStates.Disconnected);
			this.RaiseSetDeviceRunState(EDeviceRunStates.eUnknown);

			var contentList = LogHelper.Instance.GetParamList(null, this.configDataObject.DeviceName);
			var paramList = LogHelper.Instance.GetParamList();
			var logMessage = LogHelper.Instance.GetErrorMessage(LogExecutionType.RunningEngine, LogActionType.DeviceTerminated, ExecutionState.succeeded, contentList, paramList);

			RaiseLogError(ELogErrorCodes.eLogInformationMessage, logMessage, logMessage, false);

			// Clearing Initialized and reportedInitialized means the device must be initialized
			// again before it is used.
			this.Initialized = false;
			this.reportedInitialized.Reset();
		}

		/// <summary>
		/// Checks the status plug-in type of a direct command while the device is connected.
		/// </summary>
		/// <param name="abortRun">flag indicating that an abort should be sent</param>
		/// <param name="directCommand">Direct command to execute</param>
		public void TurnOffComponents(bool abortRun, DirectCommand directCommand) {
			Debug.Log(1);

			BasicState basicStateInBuffer = this.BasicState;
	        var statusPluginType = StatusPlugIn.StatusPluginType.All;

			// The plug-in type is checked only while the device is connected; otherwise the
			// command is ignored.
			if (basicStateInBuffer.ConnectionState == EDeviceConnectionStates.Connected) {
				// The parameter with ID 1 selects the status plug-in type. Without one the type
				// stays All; an unknown value throws ArgumentOutOfRangeException.
				foreach (var param in directCommand.Params) {
					if (param.ID == (int)AliasDevicePropertySet.StatusPluginType) {
						statusPluginType = (StatusPlugIn.StatusPluginType)param.Value;
					}
				}

				Debug.Log(1, "statusPluginType=" + statusPluginType);

				switch (statusPluginType) {
					case StatusPlugIn.StatusPluginType.All:
					case StatusPlugIn.StatusPluginType.FlamingoStatusUI:
					case StatusPlugIn.StatusPluginType.PumpsAndInjectors:
					case StatusPlugIn.StatusPluginType.ColumnOvensAndColumns:
					case StatusPlugIn.StatusPluginType.Detectors:
					case StatusPlugIn.StatusPluginType.AllOtherModules:
					case StatusPlugIn.StatusPluginType.MsbDevices:
					case StatusPlugIn.StatusPluginType.AliasStatusUI:
					case StatusPlugIn.StatusPluginType.EluentPMStatusUI:
					case StatusPlugIn.StatusPluginType.UVVISStatusUI:
						break;
					default:
						throw new ArgumentOutOfRangeException();
				}
			}
		}

		/// <summary>
		/// No pretreat settings are uploaded from the instrument.
		/// </summary>
		/// <param name="xmlPretreat">Returns null</param>
		public void UploadPretreatSettings(out string xmlPretreat) {
			xmlPretreat = null;
		}

		/// <summary>
		/// No method settings are uploaded from the instrument.
		/// </summary>
		/// <param name="xmlMethod">Returns null</param>
		public void UploadSettings(out string xmlMethod) {
			xmlMethod = null;
		}


        internal void FullLoopInjection(TimeProgramEntry timeProgramEntry, CancellationToken cancellationToken)
        {
            // Without a configured sample loop volume, a full-loop injection step does nothing and
            // reports no error.
            if (this.configDataObject.Instrument.SampleLoopVolume.HasValue)
            {
                var sampleLoopVolume = this.configDataObject.Instrument.SampleLoopVolume.Value;

                string errorMessage;
                string errorMessageEn;
                // The device resource is locked for the whole step and is always released in
                // finally, even on cancellation or an exception. If the lock cannot be taken, the
                // step is skipped and the reason is logged.
                if (resourceLockHelper.LockResource(timeProgramEntry, this.ConfigDataObject.DeviceName, out errorMessage, out errorMessageEn))
                {
                    try
                    {
                        int rinsingVolume;
                        bool airSegment;
                        bool headSpacePressure;
                        bool washAfterInjection;
                        SyringeSpeed syringeSpeed;
                        float needleHeight;
						ParseFullLoopInjectionParameters(timeProgramEntry.Parameters, out rinsingVolume, out airSegment, out headSpacePressure, out washAfterInjection, out syringeSpeed, out needleHeight);

                        FullLoopInjection(cancellationToken, sampleLoopVolume, rinsingVolume, airSegment, headSpacePressure, washAfterInjection, syringeSpeed, needleHeight);
                    }
                    finally
                    {
                        resourceLockHelper.UnlockResource(timeProgramEntry);
                    }
                }
                else
                {
                    this.RaiseLogError(ELogErrorCodes.eLogWarningMessage, errorMessage, errorMessageEn);
                }
            }
        }

        /// <summary>
        /// Runs a timed injector valve switch while holding the resource lock, and always releases
        /// the lock afterwards.
        /// </summary>
        internal void InjectorSwitchPosition(TimeProgramEntry timeProgramEntry, CancellationToken cancellationToken)
        {
            string errorMessage;
            string errorMessageEn;
            if (resourceLockHelper.LockResource(timeProgramEntry, this.ConfigDataObject.DeviceName, out errorMessage, out errorMessageEn))
            {
                try
                {
                    InjectorStartPosition injectorPosition;
					ParseInjectorParameters(timeProgramEntry.Parameters, out injectorPosition);

                    Injector(cancellationToken, injectorPosition);
                }
                finally
                {
                    resourceLockHelper.UnlockResource(timeProgramEntry);
                }
            }
            else
            {
                this.RaiseLogError(ELogErrorCodes.eLogWarningMessage, errorMessage, errorMessageEn);
            }
        }

        /// <summary>
        /// Runs a timed needle move while holding the resource lock. The parsed position type
        /// decides which of the position, item or rack values applies.
        /// </summary>
        internal void Move(TimeProgramEntry timeProgramEntry, CancellationToken cancellationToken)
        {
            string errorMessage;
            string errorMessageEn;
            if (resourceLockHelper.LockResource(timeProgramEntry, this.ConfigDataObject.DeviceName, out errorMessage, out errorMessageEn))
            {
                try
                {
					AliasPositionType positionType;
					string rackType;
					string rackRow;
					int rackCol;
					NeedlePosition needlePosition;
					float needleDepth;

                    ParseMoveParameters(timeProgramEntry.Parameters, out positionType, out rackType, out rackRow, out rackCol, out needlePosition, out needleDepth);

                    Move(cancellationToken, positionType, rackType, rackRow, rackCol, needlePosition, needleDepth);
                }
                finally
                {
                    resourceLockHelper.UnlockResource(timeProgramEntry);
                }
            }
            else
            {
                this.RaiseLogError(ELogErrorCodes.eLogWarningMessage, errorMessage, errorMessageEn);
            }
        }
    }
}
