/*
 * Exposes one device's configuration to the RapidControl host through a set of configuration
 * interfaces, and keeps a single ConfigurationObject in configDataObject as the state they share.
 * SetConfigSettings replaces that object from XML, while SetAutoConfigSettings deserializes
 * auto-config XML and fills the existing object with the live instrument, connection, dosinos and
 * identifiers. The getters then read it to build helper objects for options, the injector,
 * chromatogram, aux, monitor and expected traces, audit trails and reports.
 * ConfigModuleDescription wraps a reference to a ConfigurationObject and reads its values again on
 * each property access. Of the calls here that look up an instrument by FirmwareReplyType, only
 * GetConfigOptions checks that value for null first.
 */
using System;
using System.Globalization;
using Agilent.RapidControl;
using Agilent.RapidControl.AnalyticalResults;
using Agilent.RapidControl.ConfigInterfaces;
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.KeyValueIdentificationInterfaces;
using Agilent.RapidControl.KeyValueInterfaces;
using Agilent.RapidControl.Types;
using static Velvivel.IC.RCNet.DeviceControl;
using Velvivel.IC.Method.Instruments.MSBDevices;
using Velvivel.IC.RCNet.Helper;
using Velvivel.IC.RCNet.Properties;
using Velvivel.IC.RCNet.ResourceProvider;

namespace Velvivel.IC.RCNet.Flamingo
{
	public class ConfigIF : IRCConfigIFChromTrace, IRCConfigIFBase, IRCConfigIFBaseEvents, IRCIFBase, IRCConfigIFFormatConfigSettingsXML, IRCConfigIFModuleDescription, IRCConfigIFConfigAuditTrailXML, IRCConfigIFAutoCFGBase, IRCConfigIFAuxTrace, IRCConfigIFMonitorTrace, IRCConfigIFInjector, IRCConfigIFSequenceProcessModes, IRCConfigIFAnalyticalResult, IRCConfigRecoverableErrors, IRCConfigIFExpectedTrace, Agilent.RapidControl.SampleExtensionInterfaces.IRCConfigIFSampleExtension
	{
		#region Constructors

		/// <summary>
		/// Only logs; the fields below are already set to a default configuration by their
		/// initializers, so getters work before any settings arrive.
		/// </summary>
		public ConfigIF()
		{
			Debug.Log(IcInstrumentId, string.Empty);
		}

		#endregion

		#region Member Variables

		/// <summary>
		/// Used as the first argument of most Debug.Log and Debug.LogError calls here;
		/// GetConfigSettings logs its serialized XML under 3 instead.
		/// </summary>
		private const int IcInstrumentId = 1;
		/// <summary>
		/// Central state read by nearly every getter; SetConfigSettings swaps in a whole new
		/// object, while SetAutoConfigSettings changes the current one in place.
		/// </summary>
		private ConfigurationObject configDataObject = new ConfigurationObject("config", DeviceTypeEnum.Flamingo);
		/// <summary>
		/// Replaced by every SetAutoConfigSettings call and read only inside that method.
		/// </summary>
		private AutoConfigSettings autoConfigSettings = new AutoConfigSettings();
		/// <summary>
		/// Overwritten by GetConfigOptions whenever the configuration carries a FirmwareReplyType.
		/// </summary>
		private InstrumentsInstrument instrumentsInstrument = new InstrumentsInstrument();

		#endregion

		#region Events

		/// <summary>
		/// Both events start with an empty delegate, so their invocation lists are not null even
		/// when nothing has subscribed.
		/// </summary>
		public event DriverRequestEventHandler DriverRequest = delegate { };

		public event LogEntryEventHandler LogEntry = delegate { };

		#endregion

		#region IRCConfigIFBase

		public IRCConfigModuleDescription ModuleDescription
		{
			get
			{
				// Return defined module description here. 
				Debug.Log(IcInstrumentId, string.Empty);
				// Each access builds a new description holding one key/value pair of empty strings
				// over the current configDataObject; in-place auto-config changes show through it,
				// but a later SetConfigSettings leaves it pointing at the old object.
				return new ConfigModuleDescription(configDataObject, "", "");
			}
		}

		public IRCConfigModuleDescription[] SubModuleDescriptions
		{
			// IC driver without subdevices - don't return the module description
			get
			{
				Debug.Log(IcInstrumentId, string.Empty);
				// Null rather than an empty array, reporting no submodules.
				return null;
			}
		}

		public void GetConfigOptions(out IRCConfigOptions configOptions)
		{
			Debug.Log(IcInstrumentId, string.Empty);

			configOptions = null;

			string moduleID;
			// With a known firmware reply type, ModuleID becomes that instrument's DisplayType and
			// instrumentsInstrument is set from the same lookup; otherwise ModuleID falls back to
			// "IC".
			if (configDataObject.Instrument.FirmwareReplyType != null)
			{
				moduleID = InstrumentConfigurationsHelper.GetInstrumentByFirmwareReplyType(configDataObject.Instrument.FirmwareReplyType).DisplayType; 
				instrumentsInstrument = InstrumentConfigurationsHelper.GetInstrumentByFirmwareReplyType(configDataObject.Instrument.FirmwareReplyType);
			}
			else
			{
				moduleID = "IC";
			}

			// Every flag is fixed; only TabLabel, SerialNumber, ModuleID and FirmwareRevision come
			// from the current configuration.
			var options = new ConfigOptions
				{
					UniqueStorageName = "Flamingo",
					TabLabel = configDataObject.DeviceName,
					WantFractionCollection = false,
					WantPrePostSequencePhases = false,
					WantDownloadTabSupport = false,
					WantUploadMethodSupport = false,
					HideExpectedTraceGraph = true,
					EnablePDA = false,
					EnableSEC = false,
					SerialNumber = configDataObject.SerialNumber,
					ModuleID = moduleID,
					FirmwareRevision = configDataObject.FirmwareRevision,
					SampleIdentification = false,
					EnablePretreatment = false,
					MethodVolumeOption = true,
					ASTrayLabel = "",
					EnableBaselineCheck = false,
					EnableSystemCheck = false,
					EnableSystemSuitability = false,
					EnableTrayUI = false

				};
			configOptions = options;
		}

		public void GetSequenceProcessingMode(out ESequenceProcessModes eSupportedModes, out ESequenceProcessModes eDefaultMode,
			out bool bSupportNormalMode)
		{
			Debug.Log(IcInstrumentId, string.Empty);

			// WaitForReady is both the single supported mode and the default, and normal mode is
			// reported as supported too.
			eSupportedModes = ESequenceProcessModes.WaitForReady;
			eDefaultMode = ESequenceProcessModes.WaitForReady;
			bSupportNormalMode = true;
		}

		public void GetInjectorInfo(out IRCInjectorInfo injectorInfo)
		{
			Debug.Log(IcInstrumentId, string.Empty);

			// Get description for the one and only injector device
			RCInjectLocationType injectLocation = new RCInjectLocationType
				{
					AllInjectorsName = "AllInjectorsName1",
					LocationID = "LocationID1",
					MultiInjectSupport = false,
					Name = "Sample Processor"
				};
			// Builds one location holding exactly one injector; only its ID comes from the
			// configuration, the names are constants.
			RCInjectorDescription injector = new RCInjectorDescription
				{
					ID = configDataObject.InjectorID,
					Icon = new RCInjectorDescriptionIcon(),
					Name = "Tower"
				};
			injectLocation.InjectorDescriptions = new IRCInjectorDescription[] {injector};

			//return result
			var info = new RCInjectorInfoHelper {InjectLocation = new IRCInjectLocationType[] {injectLocation}};

			injectorInfo = info;
		}

		public void GetDefaultConfigSettings(out string xmlConfigSettings)
		{
			Debug.Log(IcInstrumentId, string.Empty);
			// Serializes a freshly built ConfigurationObject rather than configDataObject, so the
			// defaults never reflect settings applied earlier.
			SerializableHelper.GetXml(new ConfigurationObject("config", DeviceTypeEnum.Flamingo), out xmlConfigSettings);
		}

		public void GetConnectionInfo(out IRCConnectionInfo connectionInfo)
		{
			Debug.Log(IcInstrumentId, string.Empty);
			// Wraps the stored connection info in a new USBConnectionInfo on every call.
			connectionInfo = new USBConnectionInfo(configDataObject.ConnectionInfo);
		}

		public void GetKeySlots(out int[] slots)
		{
			Debug.Log(IcInstrumentId, string.Empty);
			// Reports a single key slot whose value is the int default 0.
			slots = new int[1];
		}

		public void SetConfigSettings(string xmlConfigSettings)
		{
			Debug.Log(IcInstrumentId, xmlConfigSettings);
			// configDataObject is passed as an out argument, so it holds whatever SetXml assigned
			// even when SetXml returns false; the exception does not bring back the previous
			// configuration.
			if (!SerializableHelper.SetXml(out configDataObject, xmlConfigSettings))
			{
				throw new RCFatalException("configuration settings are invalid. could not set the configuration settings");
			}
		}

		#region IRCConfigIFChromTrace

		public void GetChromTraceInfo(int traceNumber, out IRCChromTraceInfo traceInfo)
		{
			Debug.Log(IcInstrumentId, string.Empty);
			// traceNumber goes unchanged to each per-trace getter of the configuration, which
			// decides valid ranges; the trace is marked multichannel, non-equidistant and
			// integrable.
			traceInfo = new ChromTraceInfoHelper
				{
					DetectorName = configDataObject.DeviceName,
					DeviceShortName = configDataObject.DeviceShortName,
					SignalID = configDataObject.GetChromatogramSignalID(traceNumber),
					SignalIndex = configDataObject.GetChromatogramSignalIndex(traceNumber),
					YAxisMult = configDataObject.GetChromatogramYAxisMultiplier(traceNumber),
					YAxisTitle = configDataObject.GetChromatogramYAxisTitle(traceNumber),
					TraceName = configDataObject.GetChromatogramTraceName(traceNumber),
					WantMultiChannnel = true,
					IsEquidistant = false,
					IsIntegrable = true
				};
		}

		public int GetTotalNumberOfChromTraces()
		{
			var result = configDataObject.GetNumChromTraces();
			Debug.Log(IcInstrumentId, string.Format("result={0}", result));
			return result;
		}

		#endregion

		#region IRCConfigIFAuxTrace

		public void GetAuxTraceInfo(int traceNumber, out IRCAuxTraceInfo traceInfo)
		{
			Debug.Log(IcInstrumentId, string.Empty);
			// Same per-trace lookup as the chromatogram traces, but through the aux getters and
			// without the multichannel and integration flags.
			traceInfo = new AuxTraceInfoHelper
				{
					DetectorName = configDataObject.DeviceName,
					DeviceShortName = configDataObject.DeviceShortName,
					SignalID = configDataObject.GetAuxSignalID(traceNumber),
					SignalIndex = configDataObject.GetAuxSignalIndex(traceNumber),
					TraceName = configDataObject.GetAuxTraceName(traceNumber),
					YAxisMult = configDataObject.GetAuxYAxisMultiplier(traceNumber),
					YAxisTitle = configDataObject.GetAuxYAxisTitle(traceNumber),
				};
		}

		public int GetTotalNumberOfAuxTraces()
		{
			var result = configDataObject.GetNumAuxTraces();
			Debug.Log(IcInstrumentId, string.Format("result={0}", result));
			return result;
		}

		#endregion

		#region IRCConfigIFMonitorTrace

		public void GetMonitorTraceInfo(int traceNumber, out IRCMonitorTraceInfo traceConfig)
		{
			Debug.Log(IcInstrumentId, string.Empty);

			// The trace type is read first because the helper takes it as a constructor argument;
			// the other fields come from the monitor getters for the same number.
			var traceType = configDataObject.GetMonitorTraceType(traceNumber);
			traceConfig = new MonitorTraceInfoHelper(traceType)
				{
					DetectorName = configDataObject.DeviceName,
					DeviceShortName = configDataObject.DeviceShortName,
					SignalID = configDataObject.GetMonitorSignalID(traceNumber),
					SignalIndex = configDataObject.GetMonitorSignalIndex(traceNumber),
					TraceName = configDataObject.GetMonitorTraceName(traceNumber),
					YAxisMult = configDataObject.GetMonitorYAxisMultiplier(traceNumber),
					YAxisTitle = configDataObject.GetMonitorYAxisTitle(traceNumber)
				};
		}

		public int GetTotalNumberOfMonitorTraces()
		{
			// The monitor count is the sum of the other two counts: with 2 chromatogram traces and
			// 3 aux traces this returns 5.
			var result = GetTotalNumberOfChromTraces() + GetTotalNumberOfAuxTraces();
			Debug.Log(IcInstrumentId, string.Format("result={0}", result));
			return result;
		}

		#endregion

		#region IRCConfigAuditTrail

		public string GetConfigAuditTrail(string oldSettings, string newSettings)
		{
			Debug.Log(IcInstrumentId, string.Empty);

			ConfigurationObject ocOld;
			ConfigurationObject ocNew;

			//deserialize the old data
			if (!SerializableHelper.SetXml(out ocOld, oldSettings))
			{
				throw new RCFatalException("old auto configuration settings are invalid. could not set the configuration settings");
			}

			//deserialize the new data
			if (!SerializableHelper.SetXml(out ocNew, newSettings))
			{
				throw new RCFatalException("new auto configuration settings are invalid. could not set the configuration settings");
			}

			return AuditTrailHelper.CreateAuditTrailText(ocOld, ocNew);
		}

		public string GetConfigAuditTrailXML(string oldSettings, string newSettings)
		{
			Debug.Log(IcInstrumentId, string.Empty);

			ConfigurationObject ocOld;
			ConfigurationObject ocNew;

			//deserialize the old configuration data in the device class
			if (!SerializableHelper.SetXml(out ocOld, oldSettings))
			{
				throw new RCFatalException("old configuration settings are invalid. could not create the audittrail");
			}

			//deserialize the new configuration data in the device class
			if (!SerializableHelper.SetXml(out ocNew, newSettings))
			{
				throw new RCFatalException("new configuration settings are invalid. could not create the audittrail");
			}

			return AuditTrailHelper.CreateAuditTrailXml(ocOld, ocNew);
		}

		#endregion

		public void GetConfigSettings(out string xmlConfigSettings)
		{
			Debug.Log(IcInstrumentId, string.Empty);
			SerializableHelper.GetXml(configDataObject, out xmlConfigSettings);
			// A second entry logs the full serialized XML under id 3, separate from the call entry
			// above.
			Debug.Log(3, xmlConfigSettings);
		}

		#region IRCConfigOptions

		public void SetAutoConfigSettings(string xmlAutoConfigSettings)
		{
			Debug.Log(IcInstrumentId, xmlAutoConfigSettings);

			//deserialize the auto config settings
			if (!SerializableHelper.SetXml(out autoConfigSettings, xmlAutoConfigSettings))
			{
				throw new RCFatalException("auto configuration settings couldn't be applied");
			}

			try
			{
				//get information about the instrument first
				var instrumentConfiguration = InstrumentConfigurationsHelper.GetInstrumentByFirmwareReplyType(autoConfigSettings.LiveInstrumentConfiguration.FirmwareReplyType);

				//OK, everything is serialized alright. Now initialize the configDataObject for the live instrument
				configDataObject.ConnectionInfo = new USBConnectionInfo(autoConfigSettings.ConnectionInfo);

				// From here on configDataObject is changed step by step; an exception later in the
				// try leaves the connection info and instrument already replaced.
				configDataObject.Instrument = autoConfigSettings.LiveInstrumentConfiguration.Clone();

				//add a dosino for every connected 800 device that is not yet known
				foreach (var msbDevice in configDataObject.Instrument.MsbDevices)
				{
					// Only MSB devices of type "800" get a dosino, matched by Index; an existing
					// dosino with that index is kept as is, so repeated auto-config does not
					// duplicate it.
					if (msbDevice.Type == "800")
					{
						var dosino = configDataObject.Dosinos.Find(dos => dos.Index == msbDevice.Index);
						if (dosino == null)
						{
							// Volume is parsed with int.Parse, so a non-numeric volume throws
							// FormatException, which the catch below logs and rethrows after
							// earlier dosinos have already been added.
							dosino = Dosino.CreateNew(1, instrumentConfiguration.FirmwareReplyType, msbDevice.DeviceId, msbDevice.Index,
								instrumentConfiguration.FullDescription, msbDevice.Serial, "800", int.Parse(msbDevice.Volume));
							configDataObject.Dosinos.Add(dosino);
						}
					}
				}

				// DeviceID comes from the instrument lookup, while name and serial number come
				// from the auto-config data; pretreatment is always switched off.
				configDataObject.DeviceID = instrumentConfiguration.AutoConfigId;
				configDataObject.DeviceName = autoConfigSettings.DeviceName;

				configDataObject.SerialNumber = autoConfigSettings.SerialNumber;
				configDataObject.HasPretreatment = false;
			}
			catch (Exception ex)
			{
				// Logs only the message, then rethrows with a bare throw, which keeps the original
				// stack trace for the host.
				Debug.LogError(IcInstrumentId, ex.Message);
				throw;
			}
		}

		#endregion

		#region IRCConfigFormatSettings

		public string FormatConfigSettings()
		{
			Debug.Log(IcInstrumentId, string.Empty);
			// Renders the configuration's properties as text, using a tab and a carriage return as
			// the two separators.
			return VelvivelDriverExtensions.PropsToString(configDataObject, "\t", "\r");
		}

		#endregion

		#region IRCConfigFormatSettingsXML

		public string FormatConfigSettingsXML()
		{
			Debug.Log(IcInstrumentId, string.Empty);
			// The report is labeled with the instrument's DisplayType and device name; unlike
			// GetConfigOptions there is no fallback when FirmwareReplyType is null.
			return ReportingHelper.CreateReportingXml(InstrumentConfigurationsHelper.GetInstrumentByFirmwareReplyType(configDataObject.Instrument.FirmwareReplyType).DisplayType, configDataObject.DeviceName, configDataObject);
		}

		#endregion

		#region IRCConfigIFAnalyticalResult

		/// <summary>
		///     caller should buffer the value of the retuned interface and not request for it one more time
		/// </summary>
		/// <returns>the number of analytical results provided by this driver, if -1 is returned it hides the pages from the UI</returns>
		public int GetTotalNumberOfAnalyticalResults()
		{
			Debug.Log(IcInstrumentId, "return 1");

			return 1;
		}

		/// <summary>
		/// resultNumber is only logged; the result info is null for any number.
		/// </summary>
		public void GetAnalyticalResultInfo(int resultNumber, out IRCAnalyticalResultInfo resultConfig)
		{
			Debug.Log(IcInstrumentId, string.Format("resultNumber={0}", resultNumber));

			//we do not have analytic data
			resultConfig = null;
		}

		#endregion

		#region IRCConfigRecoverableErrors

		public IRCRecoverableError[] GetRecoverableErrors()
		{
			Debug.Log(IcInstrumentId, string.Empty);
			// Returns an empty array rather than null, meaning no recoverable errors are declared.
			return new IRCRecoverableError[0];
		}

		#endregion

		#region IRCConfigIFExpectedTrace

		public void GetExpectedTraceInfo(int traceNumber, out IRCExpectedTraceInfo traceInfo)
		{
			Debug.Log(IcInstrumentId, string.Empty);
            // The Y axis title is "YAxis-" plus the invariant-culture trace number, with
            // multiplier 1.0.
            traceInfo = new ExpectedTraceInfoHelper
				{
					YAxisTitle = "YAxis-" + traceNumber.ToString(CultureInfo.InvariantCulture), 
					YAxisMult = 1.0
				};
			// The trace name is the device name plus ":AUX" and the number; for a device named
			// "Dev", trace 2 gives "Dev:AUX2".
			if (traceNumber == 1)
				traceInfo.TraceName = configDataObject.DeviceName + ":AUX" + traceNumber.ToString(CultureInfo.InvariantCulture);
			else
			{
				traceInfo.TraceName = configDataObject.DeviceName + ":AUX" + traceNumber.ToString(CultureInfo.InvariantCulture);
			}
		}

		public int GetTotalNumberOfExpectedTraces()
		{
			// The number of expected traces equals the number of aux traces.
			var result = configDataObject.GetNumAuxTraces();
			Debug.Log(IcInstrumentId, string.Format("result={0}", result));
			return result;
		}

		#endregion

		public IRCKeyIdentification[] GetSampleExtensions()
		{
			Debug.Log(IcInstrumentId, string.Empty);
			// A single double-valued sample extension keyed "DosinoDilutionFactor", with its label
			// from resources, an empty third argument and the numeric arguments 0.0, 10.0 and 1.0.
			var dilutionFactor = new RCKeyIdentificationDoubleExEx("DosinoDilutionFactor",
				Resource.ConfigIF_GetSampleExtensions_Dilution_Factor,
				string.Empty, 0.0, 10.0, 1.0);

            return new IRCKeyIdentification[] { dilutionFactor };
		}

		#endregion
	}

    /// <summary>
    /// Describes a module by reading a shared ConfigurationObject on every property access rather
    /// than storing copies of its values.
    /// </summary>
    internal class ConfigModuleDescription : IRCConfigModuleDescription
    {
        #region Member Variables

        private readonly AdditionalDescriptionsType additionalHeaderInformation;

        private readonly ConfigurationObject localConfiguration;

        #endregion

        #region Constructors

        /// <summary>
        /// Keeps a reference to the configuration, not a snapshot; the key and value become the
        /// single additional description.
        /// </summary>
        public ConfigModuleDescription(ConfigurationObject configuration, string key, string value)
        {
            localConfiguration = configuration;
            additionalHeaderInformation = new AdditionalDescriptionsType(key, value);
        }

        #endregion

        #region Implementation of IRCConfigModuleDescription
        public IRCKeyValueString[] AdditionalDescriptions
        {
            get
            {
                return additionalHeaderInformation.Information;
            }
        }

        public IRCConnectionInfo ConnectionInfo
        {
            get
            {
                return localConfiguration.ConnectionInfo;
            }
        }

        public string FirmwareRevision
        {
            get
            {
                return localConfiguration.FirmwareRevision;
            }
        }

        public virtual string ModuleDisplayName
        {
            get
            {
                // string.Format with "{0}" turns a null DeviceName into an empty string instead of
                // null.
                return string.Format("{0}", localConfiguration.DeviceName);
            }
        }

        public string ModuleID
        {
            get
            {
                // The instrument lookup runs on every read, so the result follows the
                // configuration's current firmware reply type.
                return InstrumentConfigurationsHelper.GetInstrumentByFirmwareReplyType(localConfiguration.Instrument.FirmwareReplyType).DisplayType;
            }
        }

        public string SerialNumber
        {
            get
            {
                return localConfiguration.SerialNumber;
            }
        }

        public string Vendor
        {
            get
            {
                // Reads the company attribute of the assembly containing this code;
                // GetCustomAttribute returns null when that attribute is absent, and the Company
                // access then throws.
                return (
                       ((System.Reflection.AssemblyCompanyAttribute)
                        System.Attribute.GetCustomAttribute(System.Reflection.Assembly.GetExecutingAssembly(), typeof (System.Reflection.AssemblyCompanyAttribute), false)).Company);
            }
        }
        #endregion

        #region Nested type: AdditionalDescriptionsType

        /// <summary>
        /// Holds the key/value pairs for a module's additional descriptions; the constructor starts
        /// it with exactly one pair.
        /// </summary>
        protected class AdditionalDescriptionsType
        {
            #region Member Variables

            private readonly System.Collections.Generic.List<KeyValueStringHelper> keyValuePairs;

            #endregion

            #region Constructors

            public AdditionalDescriptionsType(string key, string value)
            {
                keyValuePairs =
                    new System.Collections.Generic.List<KeyValueStringHelper>
                        {
                            new KeyValueStringHelper(key, value)
                        };
            }

            #endregion

            #region Properties

            public IRCKeyValueString[] Information
            {
                get
                {
                    // Copies the list into a new array on each call, so callers cannot change the
                    // stored pairs through the returned array.
                    var result = new KeyValueStringHelper[keyValuePairs.Count];
                    keyValuePairs.CopyTo(result, 0);
                    return result;
                }
            }

            #endregion
        }

        #endregion

        #region Nested type: KeyValueStringHelper

        /// <summary>
        /// Minimal IRCKeyValueString that stores the key as ID and passes the value through
        /// unchanged.
        /// </summary>
        private class KeyValueStringHelper:IRCKeyValueString
        {
            #region Constructors

            public KeyValueStringHelper(string key, string value)
            {
                ID = key;
                Value = value;
            }

            #endregion

            #region Implementation of IRCKeyValueString
            public string ID { get; set; }
            public string Value { get; set; }
            #endregion
        }

        #endregion
    }
}
