/*
 * Adapts one Lumen detector's configuration to the RapidControl configuration interfaces, with a
 * single ConfigurationObject as the shared state behind every answer. SetConfigSettings replaces
 * that object wholesale from XML, SetAutoConfigSettings updates selected fields of it from
 * auto-configuration XML, and GetConfigSettings serializes it back. The options, module
 * description, connection and trace-info getters all read whichever object is current, so their
 * results depend on which setter ran last. Trace-info getters are called per trace index, and the
 * total-count methods give the range of those indices. The audit trail methods parse two separate
 * XML snapshots and neither read nor change the stored state.
 */
using System;

namespace Velvivel.IC.RCNet.Lumen
{
   using Agilent.RapidControl.ConfigInterfaces;
   using Agilent.RapidControl.DataInterfaces;
   using Agilent.RapidControl.KeyValueInterfaces;
   using Agilent.RapidControl.Types;
   using Velvivel.IC.RCNet.Helper;
   using static DeviceControl;
   
   
   // The Velvivel Lumen Config IF here
   public class ConfigIF: IRCConfigIFChromTrace,        // ConfigIFBase
                          IRCConfigIFFormatConfigSettingsXML,
                          IRCConfigIFModuleDescription, // Required for modules
                          IRCConfigIFConfigAuditTrailXML, // Required for modules
                          IRCConfigIFAutoCFGBase, // Required for modules
                          IRCConfigIFAuxTrace,
                          IRCConfigIFMonitorTrace,
                          IRCConfigIFSpectraMonitorTrace,
                          IRCConfigIFUVSpectrumTrace
   {
      #region data members
      /// <summary>
      /// Current configuration. It starts as a Lumen default, is replaced or updated by the two
      /// setters, and is read by every getter.
      /// </summary>
      private ConfigurationObject    configDataObject = new ConfigurationObject("config", DeviceTypeEnum.Lumen);
      /// <summary>
      /// Last parsed auto-configuration. It is passed as an out argument, so each
      /// SetAutoConfigSettings call replaces it, even when the helper returns false.
      /// </summary>
      private AutoConfigSettings     autoConfigSettings = new AutoConfigSettings();
      /// <summary>
      /// Overwritten by GetConfigOptions with the instrument matched to the stored firmware reply
      /// type.
      /// </summary>
      private InstrumentsInstrument  instrumentsInstrument = new InstrumentsInstrument();
      #endregion

      #region [IRCConfigIF]
      // This event should always be declared, even if it is never used.
      public event DriverRequestEventHandler DriverRequest = delegate(string[] response, ref IRCDriverRequest[] request) { request = null; };

      /// <summary>
      /// Like DriverRequest, whose default handler also sets request to null, this event starts
      /// with a no-op handler. It is therefore never null and can be raised with no subscribers.
      /// </summary>
      public event LogEntryEventHandler LogEntry = delegate(string unused, string logText) { return; };

      public ConfigIF()
      {
         Debug.Log(1);
      }
      #endregion
      #region [IRCConfigIFModuleDescription]
      /// <summary>
      /// A new description is built on each get around the configDataObject reference current at
      /// that moment, with an empty key and value as its one additional description. A later
      /// SetConfigSettings replaces the field, so descriptions obtained earlier keep reading the
      /// old object.
      /// </summary>
      public IRCConfigModuleDescription ModuleDescription
      {
         get
         {
            Debug.Log(1);
            return (new ConfigModuleDescription(configDataObject, "", ""));
         }
      }

      /// <summary>
      /// Null means no sub-modules are reported.
      /// </summary>
      public IRCConfigModuleDescription[] SubModuleDescriptions
      {
         get
         {
            Debug.Log(1);
            return (null);
         }
      }
      #endregion
      #region [IRCConfigIFBase]

      public void GetConfigOptions(out IRCConfigOptions configOptions)
      {
         Debug.Log(1);

         string moduleID;
         // When a firmware reply type is known, the module ID is the matched instrument's
         // DisplayType and that instrument is also kept in instrumentsInstrument. Otherwise the ID
         // falls back to "IC".
         if (configDataObject.Instrument.FirmwareReplyType != null)
         {
            moduleID = InstrumentConfigurationsHelper.GetInstrumentByFirmwareReplyType(configDataObject.Instrument.FirmwareReplyType).DisplayType;
            instrumentsInstrument = InstrumentConfigurationsHelper.GetInstrumentByFirmwareReplyType(configDataObject.Instrument.FirmwareReplyType);
         }
         else moduleID = "IC";

         // Only the tab label, serial number, module ID and firmware revision vary with the stored
         // configuration; every other option is fixed.
         configOptions = new ConfigOptions()
         {
            UniqueStorageName = "Lumen",
            TabLabel = configDataObject.DeviceName,
            WantFractionCollection = false,
            WantPrePostSequencePhases = true,
            WantDownloadTabSupport = false,
            WantUploadMethodSupport = false,
            HideExpectedTraceGraph = true,

            EnablePDA = true,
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

      public void GetDefaultConfigSettings(out string xmlConfigSettings)
      {
         Debug.Log(1);

         // This serializes a freshly constructed object rather than configDataObject, so the
         // result is independent of any settings applied so far.
         SerializableHelper.GetXml<ConfigurationObject>(new ConfigurationObject("config", DeviceTypeEnum.Lumen), out xmlConfigSettings);
      }

      public void GetConnectionInfo(out IRCConnectionInfo connectionInfo)
      {
         Debug.Log(1);

         // Wraps the stored connection info in a new USBConnectionInfo on each call.
         connectionInfo = new USBConnectionInfo(configDataObject.ConnectionInfo);
      }

      public void GetKeySlots(out int[] slots)
      {
         Debug.Log(1);

         // One slot, whose value is the int default 0.
         slots = new int[1];
      }

      public void SetConfigSettings(string xmlConfigSettings)
      {
         Debug.Log(1, xmlConfigSettings);
         // On success the whole configuration is replaced. Because the field is the out argument,
         // it is also replaced by whatever the helper assigns before returning false, and the
         // exception then follows.
         if (!SerializableHelper.SetXml<ConfigurationObject>(out configDataObject, xmlConfigSettings))
         {
            throw new RCFatalException("configuration settings are invalid. could not set the configuration settings");
         }
      }
      #endregion

      #region [IRCConfigIFChromTrace]
      public void GetChromTraceInfo(int traceNumber, out IRCChromTraceInfo traceInfo)
      {
         Debug.Log(1);

         // Every field comes from a configDataObject getter indexed by traceNumber, except the
         // three flags, which are true for every trace.
         traceInfo = new ChromTraceInfoHelper()
         {
            DetectorName = configDataObject.DeviceName,
            DeviceShortName = configDataObject.DeviceShortName,
            SignalID = configDataObject.GetChromatogramSignalID(traceNumber),
            SignalIndex = configDataObject.GetChromatogramSignalIndex(traceNumber),
            YAxisMult = configDataObject.GetChromatogramYAxisMultiplier(traceNumber),
            YAxisTitle = configDataObject.GetChromatogramYAxisTitle(traceNumber),
            TraceName = configDataObject.GetChromatogramTraceName(traceNumber),
            WantMultiChannnel = true,
            IsEquidistant = true,
            IsIntegrable = true
         };
      }

      public int GetTotalNumberOfChromTraces()
      {
         int count = configDataObject.GetNumChromTraces();
         Debug.Log(1, String.Format("count={0}", count));

         return count;
      }
      #endregion

      #region [IRCConfigIFAuxTrace]
      public void GetAuxTraceInfo(int traceNumber, out IRCAuxTraceInfo traceInfo)
      {
         Debug.Log(1);

         traceInfo = new AuxTraceInfoHelper()
         {
            DetectorName = configDataObject.DeviceName,
            DeviceShortName = configDataObject.DeviceShortName,
            SignalID = configDataObject.GetAuxSignalID(traceNumber),
            SignalIndex = configDataObject.GetAuxSignalIndex(traceNumber),
            TraceName = configDataObject.GetAuxTraceName(traceNumber),
            YAxisMult = configDataObject.GetAuxYAxisMultiplier(traceNumber),
            YAxisTitle = configDataObject.GetAuxYAxisTitle(traceNumber)
         };
      }

      public int GetTotalNumberOfAuxTraces()
      {
         int count = configDataObject.GetNumAuxTraces();
         Debug.Log(1, String.Format("count={0}", count));

         return count;
      }
      #endregion

      #region [IRCConfigIFMonitorTrace]
      public void GetMonitorTraceInfo(int traceNumber, out IRCMonitorTraceInfo traceConfig)
      {
         Debug.Log(1);

         // The data type is read first because MonitorTraceInfoHelper takes it through its
         // constructor rather than as a settable property.
         TraceBase.TraceDataType dataType = configDataObject.GetMonitorTraceType(traceNumber);
         traceConfig = new MonitorTraceInfoHelper(dataType)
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
         Debug.Log(1);

         // Monitor traces are the chromatogram and auxiliary traces together; for example, 3
         // chromatogram plus 2 auxiliary traces give 5. Calling the two counting methods also runs
         // their own logging.
         int count = (GetTotalNumberOfChromTraces() + GetTotalNumberOfAuxTraces());
         return (count);
      }      
      #endregion

      #region [IRCConfigIFConfigAuditTrailXML]
      /// <summary>
      /// Velvivel's configuration audit trail is a simple text string.
      /// It contains a list of differences between the old settings and the new settings,
      /// including all pertinent information that should be tracked.
      /// </summary>
      public string GetConfigAuditTrail(string oldSettings, string newSettings)
      {
         Debug.Log(1);

         ConfigurationObject oldSettingsData;
         // Old settings are parsed first, so when both strings are invalid the exception reports
         // the old ones.
         if (!SerializableHelper.SetXml<ConfigurationObject>(out oldSettingsData, oldSettings))
         {
            throw new RCFatalException("old auto configuration settings are invalid. could not set the configuration settings");
         }

         ConfigurationObject newSettingsData;
         if (!SerializableHelper.SetXml<ConfigurationObject>(out newSettingsData, newSettings))
         {
            throw new RCFatalException("new auto configuration settings are invalid. could not set the configuration settings");
         }

         // The result is built from the two parsed snapshots only; configDataObject is not read or
         // changed here.
         return (AuditTrailHelper.CreateAuditTrailText<ConfigurationObject>(oldSettingsData, newSettingsData));
      }

      /// <summary>
      /// This follows the same parsing order and failure rules as GetConfigAuditTrail, but the
      /// result comes from CreateAuditTrailXml.
      /// </summary>
      public string GetConfigAuditTrailXML(string oldSettings, string newSettings)
      {
         Debug.Log(1);

         ConfigurationObject oldSettingsData;
         if (!SerializableHelper.SetXml<ConfigurationObject>(out oldSettingsData, oldSettings))
         {
            throw new RCFatalException("old configuration settings are invalid. could not create the audittrail");
         }

         ConfigurationObject newSettingsData;
         if (!SerializableHelper.SetXml<ConfigurationObject>(out newSettingsData, newSettings))
         {
            throw new RCFatalException("new configuration settings are invalid. could not create the audittrail");
         }

         return (AuditTrailHelper.CreateAuditTrailXml<ConfigurationObject>(oldSettingsData, newSettingsData));
      }
      #endregion

      #region [IRCConfigIFAutoCFGBase]
      public void GetConfigSettings(out string xmlConfigSettings)
      {
         Debug.Log(1);

         // Serializes the current state, so after SetAutoConfigSettings the output includes the
         // auto-configured fields.
         SerializableHelper.GetXml<ConfigurationObject>(configDataObject, out xmlConfigSettings);

         Debug.Log(3, xmlConfigSettings);
      }

      public void SetAutoConfigSettings(string xmlAutoConfigSettings)
      {
         Debug.Log(1);

         // autoConfigSettings is the out argument, so it is replaced even when the helper returns
         // false and the exception is thrown.
         if (!SerializableHelper.SetXml<AutoConfigSettings>(out autoConfigSettings, xmlAutoConfigSettings))
         {
            throw new RCFatalException("auto configuration settings couldn't be applied");
         }

         try
         {
            // Search for _instruments in InstrumentConfigurations
            InstrumentsInstrument _instrument = InstrumentConfigurationsHelper.GetInstrumentByFirmwareReplyType(autoConfigSettings.LiveInstrumentConfiguration.FirmwareReplyType);

            // The instrument lookup above runs before any field is written, so an exception from
            // it leaves configDataObject unchanged, while an exception from here on can leave it
            // partly updated. Only these five fields change; the rest of the stored configuration
            // stays as it was.
            configDataObject.Instrument = autoConfigSettings.LiveInstrumentConfiguration.Clone();
            configDataObject.ConnectionInfo = new USBConnectionInfo(autoConfigSettings.ConnectionInfo);
            // DeviceID comes from the instrument matched by firmware reply type, not from the
            // auto-configuration XML itself.
            configDataObject.DeviceID = _instrument.AutoConfigId;
            configDataObject.DeviceName = autoConfigSettings.DeviceName;
            configDataObject.SerialNumber = autoConfigSettings.SerialNumber;
         }
         catch (Exception ex)
         {
            Debug.LogError(1, ex.Message);
            // The message is logged and the same exception is rethrown, keeping its original stack
            // trace.
            throw;
         }
      }

      public string FormatConfigSettings()
      {
         Debug.Log(1);

         // Passes a tab and a carriage return to PropsToString, which produces the plain-text
         // form.
         return (configDataObject.PropsToString("\t", "\r"));
      }

      public string FormatConfigSettingsXML()
      {
         Debug.Log(1);

         // Passes "IC" and the device name, along with the whole configuration, to the reporting
         // helper.
         return (ReportingHelper.CreateReportingXml<ConfigurationObject>("IC", configDataObject.DeviceName, configDataObject));
      }
      #endregion
      #region [IRCConfigIFUVSpectrumTrace]
      public int GetTotalNumberOfUVSpectrumTraces()
      {
         int count = configDataObject.GetNumSpectrumTraces();

         Debug.Log(1, String.Format("count={0}", count));

         return count;
      }

      public void GetUVSpectrumTraceInfo(int traceNumber, out IRCUVSpectrumTraceInfo traceConfig)
      {
         Debug.Log(1);

         // Every field is indexed by traceNumber except the Y title, which is shared by all
         // spectrum traces. The Y multiplier and X title come from the chromatogram getters. The
         // slice axis is fixed to nanometres with multiplier 1, and Type is fixed to 0.
         traceConfig = new UVSpectrumTraceInfoHelper()
         {
            Type = 0,
            DetectorName = configDataObject.GetSpectrumSignalDetectorName(traceNumber),
            DeviceShortName = configDataObject.GetSpectrumSignalPrefix(traceNumber),
            DetectorPositionID = configDataObject.DetectorPositionID,
            SignalIndex = configDataObject.GetSpectrumSignalIndex(traceNumber),
            SignalID = configDataObject.GetSpectrumSignalID(traceNumber),
            YAxisMult = configDataObject.GetChromatogramYAxisMultiplier(traceNumber),
            YAxisTitle = configDataObject.GetSpectrumYAxisTitle(),
            SliceAxisMult = 1,
            SliceAxisTitle = Misc.ReportUnit.nm,
            TraceName = configDataObject.GetSpectrumTraceName(traceNumber),
            XAxisMult = 1,
            XAxisTitle = configDataObject.GetChromatogramXAxisTitle(traceNumber)
         };
      }
      #endregion
      #region [IRCConfigIFSpectraMonitorTrace]
      public int GetTotalNumberOfSpectraMonitorTraces()
      {
         int count = configDataObject.GetNumSpectraMonitorTraces();
         Debug.Log(1, String.Format("count={0}", count));

         return count;
      }

      public void GetSpectraMonitorTraceInfo(int traceNumber, out IRCTraceInfoBase traceConfig)
      {
         Debug.Log(1);

         // Detector name, short name, signal ID and trace name come from the same spectrum getters
         // as the UV spectrum trace. The signal index, axis multipliers and Z title come from the
         // spectrum-monitor, monitor and chromatogram getters instead.
         traceConfig = new SpectrumMonitorTraceInfoHelper()
         {
            DetectorName = configDataObject.GetSpectrumSignalDetectorName(traceNumber),
            DeviceShortName = configDataObject.GetSpectrumSignalPrefix(traceNumber),
            DetectorPositionID = configDataObject.DetectorPositionID,
            SignalIndex = configDataObject.GetSpectrumMonitorSignalIndex(traceNumber),
            SignalID = configDataObject.GetSpectrumSignalID(traceNumber),
            TraceName = configDataObject.GetSpectrumTraceName(traceNumber),
            YAxisMult = configDataObject.GetMonitorYAxisMultiplier(traceNumber),
            YAxisTitle = configDataObject.GetSpectrumYAxisTitle(),
            XAxisMult = configDataObject.GetMonitorXAxisMultiplier(traceNumber),
            XAxisTitle = configDataObject.GetSpectrumMonitorXAxisTitle(),
            ZAxisTitle = configDataObject.GetChromatogramZAxisTitle(traceNumber)
         };
      }
      #endregion
   }

}
