/*
 * Holds one device's configuration for the host's configuration interfaces and answers its queries
 * about traces, injectors, options and audit trails. Every getter reads from one shared
 * ConfigurationObject field. SetConfigSettings replaces that field from XML, and
 * SetAutoConfigSettings merges live-instrument data from auto-configuration XML into it. The
 * trace-count methods tell the host how many trace numbers to query. The per-trace methods then
 * build one info object for each number from the same configuration. Serialization to and from XML
 * goes through SerializableHelper, and instrument metadata is looked up by firmware reply type
 * through InstrumentConfigurationsHelper.
 */
using System;
using System.Globalization;
using System.Linq;
using Agilent.RapidControl.ConfigInterfaces;
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.KeyValueInterfaces;
using Agilent.RapidControl.KeyValueIdentificationInterfaces;
using Agilent.RapidControl.Types;
using Velvivel.IC.RCNet.Helper;
using Velvivel.IC.RCNet.ResourceProvider;
using InstrumentIF = Velvivel.IC.Method.Instruments;
using Velvivel.IC.RCNet.Properties;

namespace Velvivel.IC.RCNet.EluentPM
{
   public class ConfigIF : IRCConfigIFChromTrace, IRCConfigIFFormatConfigSettingsXML, IRCConfigIFModuleDescription, IRCConfigIFConfigAuditTrailXML, IRCConfigIFAutoCFGBase, IRCConfigIFAuxTrace, IRCConfigIFMonitorTrace, IRCConfigIFInjector, IRCConfigIFSequenceProcessModes, IRCConfigIFAnalyticalResult, IRCConfigRecoverableErrors, IRCConfigIFExpectedTrace, Agilent.RapidControl.SampleExtensionInterfaces.IRCConfigIFSampleExtension
   {
      #region member

      /// <summary>
      /// Filled only by SetAutoConfigSettings; it keeps the last parsed auto-configuration XML.
      /// </summary>
      private AutoConfigSettings autoConfigSettings = new AutoConfigSettings();
      /// <summary>
      /// The working configuration that every getter reads. SetConfigSettings replaces this
      /// reference rather than editing it, so objects built earlier around the old reference keep
      /// reading the old data.
      /// </summary>
      private ConfigurationObject configDataObject = new ConfigurationObject("config", DeviceControl.DeviceTypeEnum.EluentPM);
      /// <summary>
      /// Replaced in GetConfigOptions with the instrument matching the current firmware reply type.
      /// </summary>
      private InstrumentsInstrument instrumentsInstrument = new InstrumentsInstrument();

      #endregion

      #region ConfigIF

      public ConfigIF()
      {
         Debug.Log(1, string.Empty);
      }

      #endregion

      #region events

      /// <summary>
      /// Starts with an empty handler, so invoking the event needs no null check even when no
      /// subscriber is attached.
      /// </summary>
      public event DriverRequestEventHandler DriverRequest = (string[] requestId, ref IRCDriverRequest[] driverRequests) =>
                {
                   // do nothing
                };

      public event LogEntryEventHandler LogEntry = (entryText, dataMark) =>
                {
                   // do nothing
                };

      #endregion

      #region interface IRCIFBase

      /// <summary>
      /// Builds a new description on each access around the current configuration reference and a
      /// single empty key/value pair.
      /// </summary>
      public IRCConfigModuleDescription ModuleDescription
      {
         get
         {
            Debug.Log(1, string.Empty);
            return new ConfigModuleDescription(configDataObject, "", "");
         }
      }

      public IRCConfigModuleDescription[] SubModuleDescriptions
      {
         get
         {
            Debug.Log(1, string.Empty);
            // Returning null rather than an empty array is how this module reports that it has no
            // submodules.
            return null; // EluentPM has no submodule
         }
      }

      #endregion

      #region interface IRCConfigIFFormatConfigSettingsXML

      public string FormatConfigSettings()
      {
         Debug.Log(1, string.Empty);
         // Passes a tab string and a carriage-return string to PropsToString, which uses them when
         // it lays out the properties as text.
         return configDataObject.PropsToString("\t", "\r");
      }

      #endregion

      #region interface IRCConfigIFFormatConfigSettingsXML

      public string FormatConfigSettingsXML()
      {
         Debug.Log(1, string.Empty);
         // The report title is the instrument display type found from the configured firmware
         // reply type; the name and the body come from the configuration.
         return ReportingHelper.CreateReportingXml(InstrumentConfigurationsHelper.GetInstrumentByFirmwareReplyType(configDataObject.Instrument.FirmwareReplyType).DisplayType, configDataObject.DeviceName, configDataObject);
      }

      #endregion

      #region interface IRCConfigIFAnalyticalResult
      
      public void GetAnalyticalResultInfo(int resultNumber, out IRCAnalyticalResultInfo resultConfig)
      {
         Debug.Log(1, string.Format("resultNumber={0}", resultNumber));
         resultConfig = null; // EluentPM has no analytical results
      }

      #endregion

      #region interface IRCConfigIFAuxTrace
      
      public void GetAuxTraceInfo(int traceNumber, out IRCAuxTraceInfo traceInfo)
      {
         Debug.Log(1, string.Empty);
         // Any failure in a per-trace lookup, for example a trace number out of range, is logged
         // and reported as a null traceInfo instead of being thrown.
         try
         {
            traceInfo = new AuxTraceInfoHelper
            {
               DetectorName = configDataObject.GetAuxSignalDetectorName(traceNumber),
               DetectorPositionID = configDataObject.DetectorPositionID,
               DeviceShortName = configDataObject.GetAuxSignalPrefix(traceNumber),
               SignalID = configDataObject.GetAuxSignalID(traceNumber),
               SignalIndex = configDataObject.GetAuxSignalIndex(traceNumber),
               TraceName = configDataObject.GetAuxTraceName(traceNumber),
               YAxisMult = configDataObject.GetAuxYAxisMultiplier(traceNumber),
               YAxisTitle = configDataObject.GetAuxYAxisTitle(traceNumber),
            };
         }
         catch (Exception exc)
         {
            Debug.LogError(1, exc.Message);
            traceInfo = null;
         }
      }

      #endregion

      #region interface IRCConfigIFChromTrace

      public void GetChromTraceInfo(int traceNumber, out IRCChromTraceInfo traceInfo)
      {
         Debug.Log(1, string.Empty);
         try
         {
            // Besides the per-trace values, every chromatogram trace is flagged as multi-channel,
            // not equidistant and integrable.
            traceInfo = new ChromTraceInfoHelper
            {
               DetectorName = configDataObject.GetChromSignalDetectorName(traceNumber),
               DeviceShortName = configDataObject.GetChromSignalPrefix(traceNumber),
               DetectorPositionID = configDataObject.DetectorPositionID,
               SignalID = configDataObject.GetChromatogramSignalID(traceNumber),
               SignalIndex = configDataObject.GetChromatogramSignalIndex(traceNumber),
               YAxisMult = configDataObject.GetChromatogramYAxisMultiplier(traceNumber),
               YAxisTitle = configDataObject.GetChromatogramYAxisTitle(traceNumber),
               TraceName = configDataObject.GetChromatogramTraceName(traceNumber),
               WantMultiChannnel = true,
               IsEquidistant = false,
               IsIntegrable = true
            };
            Debug.Log(1, string.Format("DetectorName={0}, DeviceShortName={1}, SignalID={2}, SignalIndex={3}, YAxisMult={4}, YAxisTitle={5}, TraceName={6}",
                                                      traceInfo.DetectorName, 
                                                      configDataObject.DeviceShortName,
                                                      configDataObject.GetChromatogramSignalID(traceNumber),
                                                      configDataObject.GetChromatogramSignalIndex(traceNumber),
                                                      configDataObject.GetChromatogramYAxisMultiplier(traceNumber),
                                                      configDataObject.GetChromatogramYAxisTitle(traceNumber),
                                                      configDataObject.GetChromatogramTraceName(traceNumber)));
         }
         catch (Exception exc)
         {
            Debug.LogError(1, exc.Message);
            traceInfo = null;
         }
      }

      #endregion

      #region interface IRCConfigIFConfigAuditTrailXML

      public string GetConfigAuditTrail(string oldSettings, string newSettings)
      {
         Debug.Log(1, string.Empty);

         ConfigurationObject oldConfigurationObject;
         // The old settings are parsed first, so when both inputs are invalid the exception names
         // the old settings.
         if (!SerializableHelper.SetXml(out oldConfigurationObject, oldSettings))
         {
            throw new RCFatalException("old auto configuration settings are invalid. could not set the configuration settings");
         }

         ConfigurationObject newConfigurationObject;
         if (!SerializableHelper.SetXml(out newConfigurationObject, newSettings))
         {
            throw new RCFatalException("new auto configuration settings are invalid. could not set the configuration settings");
         }

         // Both sides are full ConfigurationObjects, so the helper compares them directly rather
         // than comparing raw XML text.
         return AuditTrailHelper.CreateAuditTrailText(oldConfigurationObject, newConfigurationObject);
      }

      #endregion

      #region interface IRCConfigIFConfigAuditTrailXML

      public string GetConfigAuditTrailXML(string oldSettings, string newSettings)
      {
         Debug.Log(1, string.Empty);

         ConfigurationObject oldConfigurationObject;
         if (!SerializableHelper.SetXml(out oldConfigurationObject, oldSettings))
         {
            throw new RCFatalException("old configuration settings are invalid. could not create the audittrail");
         }

         ConfigurationObject newConfigurationObject;
         if (!SerializableHelper.SetXml(out newConfigurationObject, newSettings))
         {
            throw new RCFatalException("new configuration settings are invalid. could not create the audittrail");
         }

         // Parses both settings the same way as GetConfigAuditTrail but returns the audit trail as
         // XML instead of text.
         return AuditTrailHelper.CreateAuditTrailXml(oldConfigurationObject, newConfigurationObject);
      }

      #endregion

      #region interface IRCConfigIFAutoCFGBase

      public void GetConfigOptions(out IRCConfigOptions configOptions)
      {
         Debug.Log(1, string.Empty);
         configOptions = null;

         string moduleID;
         // Before any live instrument has been applied, FirmwareReplyType is null and the module
         // ID falls back to "IC". The instrumentsInstrument field then keeps its earlier value.
         if (configDataObject.Instrument.FirmwareReplyType != null)
         {
            moduleID = InstrumentConfigurationsHelper.GetInstrumentByFirmwareReplyType(configDataObject.Instrument.FirmwareReplyType).DisplayType;
            instrumentsInstrument = InstrumentConfigurationsHelper.GetInstrumentByFirmwareReplyType(configDataObject.Instrument.FirmwareReplyType);
         }
         else
         {
            moduleID = "IC";
         }

         // The flags fix what the host shows for this module: pre/post sequence phases and method
         // volume are on, while fraction collection, tray UI, PDA, SEC and all check features are
         // off.
         configOptions = new ConfigOptions
         {
            UniqueStorageName = "EluentPM",
            TabLabel = configDataObject.DeviceName,
            WantFractionCollection = false,
            WantPrePostSequencePhases = true,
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

      }

      #endregion

      #region interface  IRCConfigIFBase

      public void GetConfigSettings(out string xmlConfigSettings)
      {
         Debug.Log(1, string.Empty);
         // Serializes the live object, so the XML reflects any changes made by
         // SetAutoConfigSettings since the last SetConfigSettings.
         SerializableHelper.GetXml(configDataObject, out xmlConfigSettings);
         Debug.Log(3, xmlConfigSettings);
      }

      #endregion

      #region interface IRCConfigIFAutoCFGBase

      public void GetConnectionInfo(out IRCConnectionInfo connectionInfo)
      {
         Debug.Log(1, string.Empty);
         // Wraps the stored connection info in a new USB connection object on each call.
         connectionInfo = new USBConnectionInfo(configDataObject.ConnectionInfo);
      }

      #endregion

      #region interface  IRCConfigIFBase

      public void GetDefaultConfigSettings(out string xmlConfigSettings)
      {
         Debug.Log(1, string.Empty);
         // Builds a fresh object with the same arguments as the field initializer, so the defaults
         // are returned without touching the current configuration.
         var defaultConfiguration = new ConfigurationObject("config", DeviceControl.DeviceTypeEnum.EluentPM);

         SerializableHelper.GetXml(defaultConfiguration, out xmlConfigSettings);
      }

      #endregion

      #region interface IRCConfigIFExpectedTrace

      public void GetExpectedTraceInfo(int traceNumber, out IRCExpectedTraceInfo traceInfo)
      {
         Debug.Log(1, string.Empty);
         // For trace number 2 with device name "Pump", this gives YAxisTitle "YAxis-2", TraceName
         // "Pump:AUX2" and a multiplier of 1.0. The invariant culture keeps the digits plain on
         // any locale.
         traceInfo = new ExpectedTraceInfoHelper
         {
            YAxisTitle = "YAxis-" + traceNumber.ToString(CultureInfo.InvariantCulture),
            YAxisMult = 1.0,
         };
         if (traceNumber == 1)
         {
            traceInfo.TraceName = configDataObject.DeviceName + ":AUX" + traceNumber.ToString(CultureInfo.InvariantCulture);
         }
         else
         {
            traceInfo.TraceName = configDataObject.DeviceName + ":AUX" + traceNumber.ToString(CultureInfo.InvariantCulture);
         }
      }

      #endregion

      #region interface IRCConfigIFInjector

      public void GetInjectorInfo(out IRCInjectorInfo injectorInfo)
      {
         Debug.Log(1, string.Empty);
         // Describes exactly one inject location that holds exactly one injector. The injector ID
         // comes from the configuration; the other strings are fixed.
         var injectLocation = new RCInjectLocationType
         {
            AllInjectorsName = "AllInjectorsName2",
            LocationID = "LocationID2",
            MultiInjectSupport = false,
            Name = "IC"
         };

         var injectorDescription = new RCInjectorDescription
         {
            ID = configDataObject.InjectorID,
            Icon = new RCInjectorDescriptionIcon(),
            Name = "Injection Valve"
         };
         injectLocation.InjectorDescriptions = new IRCInjectorDescription[] { injectorDescription };
         RCInjectorInfoHelper injectorInfoHelper = new RCInjectorInfoHelper();
         injectorInfoHelper.InjectLocation = new IRCInjectLocationType[] { injectLocation };
         injectorInfo = injectorInfoHelper;
      }

      #endregion

      #region interface  IRCConfigIF

      public void GetKeySlots(out int[] slots)
      {
         Debug.Log(1, string.Empty);
         // Returns a single slot whose value is the int default, 0.
         slots = new int[1];
      }

      #endregion

      #region interface IRCConfigIFMonitorTrace

      public void GetMonitorTraceInfo(int traceNumber, out IRCMonitorTraceInfo traceConfig)
      {
         Debug.Log(1, string.Empty);
         try
         {
            var traceType = configDataObject.GetMonitorTraceType(traceNumber);
            // The trace type is read first because MonitorTraceInfoHelper takes it in its
            // constructor; the properties are then filled per trace number.
            traceConfig = new MonitorTraceInfoHelper(traceType)
            {
               DetectorName = configDataObject.GetMonitorSignalDetectorName(traceNumber),
               DeviceShortName = configDataObject.GetMonitorSignalPrefix(traceNumber),
               DetectorPositionID = configDataObject.DetectorPositionID,
               SignalID = configDataObject.GetMonitorSignalID(traceNumber),
               SignalIndex = configDataObject.GetMonitorSignalIndex(traceNumber),
               TraceName = configDataObject.GetMonitorTraceName(traceNumber),
               YAxisMult = configDataObject.GetMonitorYAxisMultiplier(traceNumber),
               YAxisTitle = configDataObject.GetMonitorYAxisTitle(traceNumber)
            };
         }
         catch (Exception exc)
         {
            Debug.LogError(1, exc.Message);
            traceConfig = null;
         }
      }

      #endregion

      #region interface IRCConfigRecoverableErrors

      public IRCRecoverableError[] GetRecoverableErrors()
      {
         Debug.Log(1, string.Empty);
         // An empty array, not null, tells the host that there are no recoverable errors.
         return new IRCRecoverableError[]{};
      }

      #endregion

      #region interface IRCConfigIFBase

      public IRCKeyIdentification[] GetSampleExtensions()
      {
         Debug.Log(1, string.Empty);
         // Offers one numeric sample field keyed "DosinoDilutionFactor" with a label from the
         // resources. The three numbers are passed in the order the constructor defines.
         RCKeyIdentificationDoubleExEx dilutionFactor = 
            new RCKeyIdentificationDoubleExEx("DosinoDilutionFactor", 
                                              Resource.ConfigIF_GetSampleExtensions_Dilution_Factor, 
                                              string.Empty, 
                                              0.0, 
                                              10.0, 
                                              1.0);
         return new IRCKeyIdentification[] { dilutionFactor };
      }

      #endregion

      #region interface IRCConfigIFSequenceProcessModes

      public void GetSequenceProcessingMode(out ESequenceProcessModes eSupportedModes, out ESequenceProcessModes eDefaultMode, out bool bSupportNormalMode)
      {
         Debug.Log(1, string.Empty);
         // Standard is both the only supported mode and the default.
         eSupportedModes = ESequenceProcessModes.Standard;
         eDefaultMode = ESequenceProcessModes.Standard;
         bSupportNormalMode = true;
      }

      #endregion

      #region interface IRCConfigIFAnalyticalResult

      public int GetTotalNumberOfAnalyticalResults()
      {
         Debug.Log(1, "return 1");
         return 1;
      }

      #endregion

      #region interface IRCConfigIFAuxTrace

      public int GetTotalNumberOfAuxTraces()
      {
         var result = configDataObject.GetNumAuxTraces();
         Debug.Log(1, string.Format("result={0}", result));
         return result;
      }

      #endregion

      #region interface IRCConfigIFChromTrace

      public int GetTotalNumberOfChromTraces()
      {
         var result = configDataObject.GetNumChromTraces();
         Debug.Log(1, string.Format("result={0}", result));
         return result;
      }

      #endregion

      #region interface IRCConfigIFExpectedTrace

      public int GetTotalNumberOfExpectedTraces()
      {
         Debug.Log(1, string.Empty);
         // The expected-trace count follows the aux-trace count, so GetExpectedTraceInfo is
         // queried once for each aux trace number.
         return configDataObject.GetNumAuxTraces();
      }

      #endregion

      #region interface IRCConfigIFMonitorTrace

      public int GetTotalNumberOfMonitorTraces()
      {
         // Monitor traces cover chromatogram and aux traces together; for example, 2 chromatogram
         // traces and 1 aux trace give 3.
         var result = GetTotalNumberOfChromTraces() + GetTotalNumberOfAuxTraces();
         Debug.Log(1, string.Format("result={0}", result));
         return result;
      }

      #endregion

      #region interface IRCConfigIFAutoCFGBase

      public void SetAutoConfigSettings(string xmlAutoConfigSettings)
      {
         Debug.Log(1, xmlAutoConfigSettings);
         // The parsed settings overwrite the autoConfigSettings field before the instrument data
         // is merged below.
         if (!SerializableHelper.SetXml(out autoConfigSettings, xmlAutoConfigSettings))
         {
            throw new RCFatalException("auto configuration settings couldn't be applied");
         }

         try
         {
            // The instrument metadata is looked up from the live configuration's firmware reply
            // type and later supplies the device ID and the values used for new dosinos.
            var instr = InstrumentConfigurationsHelper.GetInstrumentByFirmwareReplyType(autoConfigSettings.LiveInstrumentConfiguration.FirmwareReplyType);
            configDataObject.ConnectionInfo = new USBConnectionInfo(autoConfigSettings.ConnectionInfo);
            // Instrument must be assigned before the loop, because the loop walks
            // configDataObject.Instrument.MsbDevices.
            configDataObject.Instrument = autoConfigSettings.LiveInstrumentConfiguration.Clone();

            //create new dosino if it doesn't already exist for the msb device

            foreach (var msbDevice in configDataObject.Instrument.MsbDevices)
            {
               // Only MSB devices of type "800" get a dosino entry. Entries are matched by Index:
               // an existing entry is left unchanged and a missing one is appended. For example,
               // with devices at Index 1 and 2 and a dosino already at Index 1, only Index 2 is
               // added.
               if (msbDevice.Type == "800")
               {
                  var dos = configDataObject.Dosinos.Find(dos1 => dos1.Index == msbDevice.Index);
                  if (dos == null)
                  {
                     // int.Parse throws when Volume is not an integer; the catch below logs the
                     // message and rethrows.
                     dos = InstrumentIF.MSBDevices.Dosino.CreateNew(0, instr.FirmwareReplyType, msbDevice.DeviceId, msbDevice.Index, instr.FullDescription, msbDevice.Serial,
                                                                    "800", int.Parse(msbDevice.Volume));
                     configDataObject.Dosinos.Add(dos);
                  }
               }
            }

            // These identity fields are set only after the dosino loop, so they stay unchanged if
            // the loop throws.
            configDataObject.DeviceID = instr.AutoConfigId;
            configDataObject.DeviceName = autoConfigSettings.DeviceName;
            configDataObject.SerialNumber = autoConfigSettings.SerialNumber;
         }
         catch (Exception e)
         {
            Debug.LogError(1, e.Message);
            // A bare throw keeps the original stack trace after logging.
            throw;
         }
      }

      #endregion

      #region interface  IRCConfigIFBase

      public void SetConfigSettings(string xmlConfigSettings)
      {
         Debug.Log(1, xmlConfigSettings);
         // Replaces the whole configuration object, so later getters and ModuleDescription
         // instances created after this call see the new settings.
         if (!SerializableHelper.SetXml(out configDataObject, xmlConfigSettings))
         {
            throw new RCFatalException("configuration settings are invalid. could not set the configuration settings");
         }
      }

      #endregion
   }
}
