using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Reflection;

using Agilent.RapidControl.AnalyticalResults;
using Agilent.RapidControl.ConfigInterfaces;
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.KeyValueIdentificationInterfaces;
using Agilent.RapidControl.KeyValueInterfaces;
using Agilent.RapidControl.Types;
using Velvivel.IC.RCNet.Helper;

namespace Velvivel.IC.RCNet.Virgo
{
    public class ConfigIF : IRCConfigIFChromTrace, IRCConfigIFBaseEvents, IRCConfigIFFormatConfigSettingsXML, IRCConfigIFModuleDescription, IRCConfigIFConfigAuditTrailXML, IRCConfigIFAutoCFGBase, IRCConfigIFAuxTrace, IRCConfigIFMonitorTrace, IRCConfigIFInjector, IRCConfigIFSequenceProcessModes, IRCConfigIFAnalyticalResult, IRCConfigRecoverableErrors, IRCConfigIFExpectedTrace, Agilent.RapidControl.SampleExtensionInterfaces.IRCConfigIFSampleExtension
    {

        /// <summary>
        /// This is the live configuration every getter reads from. SetConfigSettings replaces the
        /// whole object rather than updating its fields.
        /// </summary>
        private ConfigurationObject configDataObject = new ConfigurationObject("config", DeviceControl.DeviceTypeEnum.Virgo);
        private AutoConfigSettings autoConfigSettings = new AutoConfigSettings();
        private InstrumentsInstrument instrumentsInstrument = new InstrumentsInstrument();

        #region implementation of IRCConfigIFBaseEvents

        /// <summary>
        /// An empty delegate is attached so the event is never null, and raising it needs no
        /// subscriber check.
        /// </summary>
        public event DriverRequestEventHandler DriverRequest = delegate(string[] sDriver, ref IRCDriverRequest[] apoRCDriverRequest) { };

        /// <summary>
        /// This has the same empty-delegate default as DriverRequest, so LogEntry can always be
        /// invoked.
        /// </summary>
        public event LogEntryEventHandler LogEntry = delegate(string sUniqueName, string sTextToLog) { };

        #endregion

        #region implementation of IRCConfigIFBase

        public ConfigIF()
        {
            Debug.Log(LogLevel.Function, String.Empty);
        }

        public IRCConfigModuleDescription ModuleDescription
        {
            get
            {
                Debug.Log(LogLevel.Function, String.Empty);
                // A new description is built on every read around the current configDataObject,
                // with an empty key and value as its one additional entry. A description fetched
                // earlier keeps pointing at the object it was built with.
                return new ConfigModuleDescription(configDataObject,"","");
            }
        }

        public IRCConfigModuleDescription[] SubModuleDescriptions
        {
            get
            {
                Debug.Log(LogLevel.Function, String.Empty);
                // Null here means this module reports no sub-modules.
                return null;
            }
        }

        public void GetConfigOptions(out IRCConfigOptions configOptions)
        {
            Debug.Log(LogLevel.Function, String.Empty);
            configOptions = null;

            string instrumentDisplayName;

            // FirmwareReplyType stays null until a configuration with instrument data has been set
            // or auto-detected. Until then the module ID falls back to "IC", and
            // instrumentsInstrument keeps its previous value.
            if (configDataObject.Instrument.FirmwareReplyType != null)
            {
                instrumentDisplayName =
                    InstrumentConfigurationsHelper.GetInstrumentByFirmwareReplyType(configDataObject.Instrument.FirmwareReplyType).DisplayType;
                // The same lookup is repeated so the cached instrument matches the display name
                // picked above.
                instrumentsInstrument =
                    InstrumentConfigurationsHelper.GetInstrumentByFirmwareReplyType(configDataObject.Instrument.FirmwareReplyType);
            }
            else
            {
                instrumentDisplayName = "IC";
            }

            ConfigOptions options = new ConfigOptions
            {
                UniqueStorageName = "Virgo",
                TabLabel = configDataObject.DeviceName,
                WantFractionCollection = false, // don't want fraction collection section in UI for this module
                WantPrePostSequencePhases = true, // want Pre- and PostSequence supported
                WantDownloadTabSupport = false, // tab section in UI for this module
                WantUploadMethodSupport = false, // tab section in UI for this module
                HideExpectedTraceGraph = true,//Hide expected trace display,
                EnablePDA = false, //disable pda device
                EnableSEC = false, //disbale sec device
                SerialNumber = configDataObject.SerialNumber,
                ModuleID = instrumentDisplayName,
                FirmwareRevision = configDataObject.FirmwareRevision,
                SampleIdentification = false,
                EnablePretreatment = false,
                MethodVolumeOption = true,
                ASTrayLabel = "",
                EnableBaselineCheck = false, //Do not allow user to enable baseline check during sequence or manually
                EnableSystemCheck = false, //Do not allow user to enable system check.
                EnableSystemSuitability = false,//Do not allow system suitability checking in sequence table
                EnableTrayUI = false//Disable tray control in sequence table
        };
                                                          
            // configOptions is only assigned after the whole options object is built. Before that
            // it holds null.
            configOptions = options;
           

        }

        public void GetSequenceProcessingMode(out ESequenceProcessModes eSupportedModes, out ESequenceProcessModes eDefaultMode, out bool bSupportNormalMode)
        {
            Debug.Log(LogLevel.Function, string.Empty);

            //This function is called from the FrmMain to get parameters that are used to define the 
            //options for the user in the sequence table editor.
            //eSupportedModes - set to only display: only retained injections.
            eSupportedModes = ESequenceProcessModes.RetainedInjections;
            //eDefaultMode - set to retained injections only since we do not want the other options.
            eDefaultMode = ESequenceProcessModes.RetainedInjections;
            //bSupportNormalMode - set to TRUE so basic 3 data mode are displayed to user (no retained injections): 
            //InjectOnly - method development(lab mode type thing); 
            //ToolboxInject - method develop w/ a chromeleon db); and
            //ToolboxAndDBInject - lab mode version w/ a chromeleon db.
            bSupportNormalMode = true;
        }

        /// <summary>
        /// GetInjectorInfo function creates the information for defining where this instrument interacts with the 
        /// plumbing as a line connected to an injector.  It defines a location and type as well as
        /// naming the injector.
        /// </summary>
        /// <param name="injectorInfo" >The returned object that defines the injectors attached
        /// to the instrument</param>
        public void GetInjectorInfo(out IRCInjectorInfo injectorInfo)
        {
            Debug.Log(LogLevel.Function, string.Empty);
            try
            {
                //Create an object defining the location/type of the injector.
                RCInjectLocationType injectLocationType = new RCInjectLocationType
                {
                    //AllInjectorsName - What will display in UI and series report if an event is not 
                    //specific to an injector.
                    AllInjectorsName = "AllInjectorsName2",
                    //Type is the location type - these are not typically set by the driver
                    LocationID = "LocationID2",
                    MultiInjectSupport = false,
                    Name = "IC"
                };

                //Create an objecting defining the injector
                RCInjectorDescription injectorDescription = new RCInjectorDescription
                {
                    //ID - is how the injector will be addressed in communication w/ the instrument.
                    ID = configDataObject.InjectorID,
                    Icon = new RCInjectorDescriptionIcon(),
                    //Name - what will be displayed to the user in event and injection visialization places.
                    Name = "Injection Valve"
                };

                //add our one injector to the new array
                injectLocationType.InjectorDescriptions = new IRCInjectorDescription[] { injectorDescription };

                // Create the info object we want to pass back to Rapid Control

                RCInjectorInfoHelper injectorInfoHelper = new RCInjectorInfoHelper { InjectLocation = new IRCInjectLocationType[] { injectLocationType } };
                // The driver exposes one location with exactly one injector, whose ID comes from
                // the current configuration.
                injectorInfo = injectorInfoHelper;

            }
            catch (Exception ex)
            {
                // The exception is logged and then rethrown, so the caller still sees the failure.
                Debug.LogError(LogLevel.Function, string.Format("{0}", ex));
                throw;
            }

        }


        /// <summary>
        /// Defaults come from a fresh ConfigurationObject, so they never reflect the settings
        /// currently held.
        /// </summary>
        public void GetDefaultConfigSettings(out string xmlConfigSettings)
        {
            Debug.Log(LogLevel.Function, string.Empty);
            // return an configuration xml string
            SerializableHelper.GetXml<ConfigurationObject>(new ConfigurationObject("config", DeviceControl.DeviceTypeEnum.Virgo),
                                                            out xmlConfigSettings);
        }

        /// <summary>
        /// Return a configuration object containing the configuration settings 
        /// used to access the instrument (via USB).
        /// </summary>
        /// <param name="connectionInfo"></param>
        public void GetConnectionInfo(out IRCConnectionInfo connectionInfo)
        {
            Debug.Log(LogLevel.Function, string.Empty);
            // A new USB connection wrapper is built on each call from the stored connection info.
            connectionInfo = new USBConnectionInfo(configDataObject.ConnectionInfo);
           

        }

        /// <summary>
        /// GetKeySlots is a way to identify that an add on module should be used for this driver.
        /// Not fully implemented since no add on modules exist for this implementation.
        /// </summary>
        /// <param name="slots"></param>
        public void GetKeySlots(out int[] slots)
        {
            Debug.Log(LogLevel.Function, string.Empty);
            // This returns a one-element array whose single slot holds the default value 0.
            slots = new int[1];

        }

        /// <summary>
        /// SetConfigSettings is used to set a specific xml config settings (usually after it was
        /// modified by the user in the configuration tab.
        /// </summary>
        /// <param name="xmlConfigSettings"></param>
        public void SetConfigSettings(string xmlConfigSettings)
        {
            Debug.Log(LogLevel.Function, xmlConfigSettings);

            // On success, configDataObject is replaced by the deserialized object. Failure to
            // parse ends in RCFatalException.
            if (!SerializableHelper.SetXml<ConfigurationObject>(out configDataObject, xmlConfigSettings))
            {
                throw new RCFatalException("configuration settings are invalid. could not set the configuration settings");
            }
            
        }

        #endregion

        #region implementation of IRCConfigIFChromTrace

        /// <summary>
        /// GetChromTraceInfo is called by rapid control to get a specific chromatogram trace.
        /// </summary>
        /// <param name="traceNumber"></param>
        /// <param name="traceInfo"></param>
        public void GetChromTraceInfo(int traceNumber, out IRCChromTraceInfo traceInfo)
        {
            Debug.Log(LogLevel.Function, string.Empty);

            try
            {
                 // Any exception from the per-trace getters, such as an unknown trace number, is
                 // logged and not rethrown. The caller then receives a null traceInfo.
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
                     IsEquidistant = false,  //Get Data at non-equidistant points.
                     IsIntegrable = configDataObject.GetChromatogramIsIntegrable(traceNumber)
                 };

                // The values are queried again for logging after traceInfo is built, so each
                // getter runs twice per call.
                Debug.Log(LogLevel.Function,string.Format("DetectorName={0}, DeviceShortName={1}, SignalID={2}, SignalIndex={3}, YAxisMult={4}, YAxisTitle={5}, TraceName={6}",
                                               traceInfo.DetectorName,
                                               configDataObject.DeviceShortName,
                                                configDataObject.GetChromatogramSignalID(traceNumber),
                                                configDataObject.GetChromatogramSignalIndex(traceNumber),
                                                configDataObject.GetChromatogramYAxisMultiplier(traceNumber),
                                                configDataObject.GetChromatogramYAxisTitle(traceNumber),
                                                configDataObject.GetChromatogramTraceName(traceNumber)));
            }

            catch (Exception ex)
            {
                Debug.LogError(LogLevel.Function, ex.Message);
                traceInfo = null;
            }
    
            
        }

        /// <summary>
        /// Returns the number of chrom traces defined.
        /// </summary>
        /// <returns></returns>
        public int GetTotalNumberOfChromTraces()
        {
            int result = configDataObject.GetNumChromTraces();
            Debug.Log(LogLevel.Function,string.Format("result={0}",result));
            return result;

        }

        #endregion

        #region implementation of IRCConfigIFAuxTrace

        /// <summary>
        /// Returns the aux (non-chrom) trace with the given number.
        /// </summary>
        /// <param name="traceNumber"></param>
        /// <param name="traceInfo"></param>
        public void GetAuxTraceInfo(int traceNumber, out IRCAuxTraceInfo traceInfo)
        {
            Debug.Log(LogLevel.Function, String.Format("traceNumber={0}", traceNumber));

            try
            {
                // As with chrom traces, a failure is logged and yields a null traceInfo instead of
                // an exception.
                traceInfo = new AuxTraceInfoHelper
                {
                    DetectorName = configDataObject.GetAuxSignalDetectorName(traceNumber),
                    DetectorPositionID = configDataObject.DetectorPositionID,
                    DeviceShortName = configDataObject.GetAuxSignalPrefix(traceNumber),
                    SignalID = configDataObject.GetAuxSignalID(traceNumber),
                    SignalIndex = configDataObject.GetAuxSignalIndex(traceNumber),
                    TraceName = configDataObject.GetAuxTraceName(traceNumber),
                    YAxisMult = configDataObject.GetAuxYAxisMultiplier(traceNumber),
                    YAxisTitle = configDataObject.GetAuxYAxisTitle(traceNumber)
                };
                
            }
            catch (Exception ex)
            {
                Debug.LogError(LogLevel.Function, ex.Message);
                traceInfo = null;
            }

           

        }

        /// <summary>
        /// Returns the total # of aux traces defined.
        /// </summary>
        /// <returns></returns>
        public int GetTotalNumberOfAuxTraces()
        {
            int result = configDataObject.GetNumAuxTraces();
            Debug.Log(LogLevel.Function,String.Format("result={0}",result));
            return result;

        }

        #endregion

        #region implementation of IRCConfigIFMonitorTrace

        /// <summary>
        /// This function returns either a chrom or aux trace depending onthe traceNumeber passed in.
        /// 
        /// The chrom trace count and aux trace are the 2 things added together to get the monitor traces
        /// this makes sure everything is appropriately numbered between 1 and the total numbner of traces.
        /// </summary>
        /// <param name="traceNumber"></param>
        /// <param name="traceConfig"></param>
        public void GetMonitorTraceInfo(int traceNumber, out IRCMonitorTraceInfo traceConfig)
        {
            Debug.Log(LogLevel.Function, string.Empty);

            try
            {
                // The trace type must be resolved first because it is passed to the helper's
                // constructor. If it throws, no helper is created and traceConfig becomes null.
                TraceBase.TraceDataType traceType = configDataObject.GetMonitorTraceType(traceNumber);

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
            catch (Exception ex)
            {
                Debug.LogError(LogLevel.Function, ex.Message);
                traceConfig = null;
            }
        }

        /// <summary>
        /// Gets the count of total traces (chrom + aux)
        /// </summary>
        /// <returns></returns>
        public int GetTotalNumberOfMonitorTraces()
        {
            // Monitor numbering spans chrom traces followed by aux traces. For example, 2 chrom
            // and 3 aux traces give 5 monitor traces.
            int result = GetTotalNumberOfChromTraces() + GetTotalNumberOfAuxTraces();
            Debug.Log(LogLevel.Function, String.Format("result={0}", result));
           return result;

        }

        #endregion

        #region implementation  of IRCConfigIFConfigAuditTrail

        /// <summary>
        /// getConfigAuditTrail is used to return a string that is a text blob of the settings that
        /// were changed in the most recent configuration.  With some explanation put in the string
        /// so the user knows what they changed.
        /// </summary>
        /// <param name="oldSettings"></param>
        /// <param name="newSettings"></param>
        public string GetConfigAuditTrail(string oldSettings, string newSettings)
        {
            Debug.Log(LogLevel.Function, string.Empty);

            ConfigurationObject configurationObject;
            // Both documents must deserialize before any comparison is made. The old settings are
            // checked first, so their failure is reported even if the new ones are also bad.
            if (!SerializableHelper.SetXml<ConfigurationObject>(out configurationObject, oldSettings))
            {
                throw new RCFatalException("old auto configuration settings are invalid. could not set the configuration settings");
            }
            ConfigurationObject newConfigurationObject;
            if (!SerializableHelper.SetXml<ConfigurationObject>(out newConfigurationObject, newSettings))
            {
                throw new RCFatalException("new auto configuration settings are invalid. could not set the configuration settings");
            }

            // The audit text is produced from the two deserialized objects and does not touch
            // configDataObject.
            return AuditTrailHelper.CreateAuditTrailText(configurationObject, newConfigurationObject);
        }

        public string GetConfigAuditTrailXML(string oldSettings, string newSettings)
        {
            Debug.Log(LogLevel.Function, string.Empty);

            ConfigurationObject configurationObject;
            if (!SerializableHelper.SetXml<ConfigurationObject>(out configurationObject, oldSettings))
            {
                throw new RCFatalException("old configuration settings are invalid. could not create the audittrail");
            }
            ConfigurationObject newConfigurationObject;
            if (!SerializableHelper.SetXml<ConfigurationObject>(out newConfigurationObject, newSettings))
            {
                throw new RCFatalException("new configuration settings are invalid. could not create the audittrail");
            }

            // This is the XML form of the same old-versus-new comparison, with the same parse
            // preconditions.
            return AuditTrailHelper.CreateAuditTrailXml(configurationObject, newConfigurationObject);

         
        }

        /// <summary>
        /// getConfigSettings is used to return the current configurationobject in XML format.  This is 
        /// typiccaly used to save this config as a series of separate values that are set to the instrument for 
        /// initialization at a later time.
        /// </summary>
        /// <param name="xmlConfigSettings"></param>
        public void GetConfigSettings(out string xmlConfigSettings)
        {
            Debug.Log(LogLevel.Function, string.Empty);

            // The serialized XML is also logged at debug level below.
            SerializableHelper.GetXml<ConfigurationObject>(configDataObject,out xmlConfigSettings);

            Debug.Log(LogLevel.Debug,xmlConfigSettings);  


        }

        public void SetAutoConfigSettings(string xmlAutoConfigSettings)
        {
            Debug.Log(LogLevel.Function, xmlAutoConfigSettings);

            // autoConfigSettings is overwritten before anything else is applied. A parse failure
            // throws before configDataObject is touched.
            if (!SerializableHelper.SetXml<AutoConfigSettings>(out autoConfigSettings, xmlAutoConfigSettings))
            {
                throw new RCFatalException("auto configuration settings couldn't be applied");
            }

            
            try
            {
                // The instrument is looked up from the auto-detected firmware reply type. It
                // supplies the Dosino description and the DeviceID further down.
                InstrumentsInstrument instrument = InstrumentConfigurationsHelper.GetInstrumentByFirmwareReplyType(autoConfigSettings.LiveInstrumentConfiguration.FirmwareReplyType);
                // ConnectionInfo and Instrument are assigned before the loop. If a later step
                // throws, these two changes remain in configDataObject even though the exception
                // is rethrown.
                configDataObject.ConnectionInfo = new USBConnectionInfo(autoConfigSettings.ConnectionInfo);
                // The result of Clone() is stored rather than the live configuration object
                // itself.
                configDataObject.Instrument = autoConfigSettings.LiveInstrumentConfiguration.Clone();

                foreach (InstrumentMsbDevice msbDevice in configDataObject.Instrument.MsbDevices)
                {
                    // Only MSB devices of type "800" lead to Dosino entries. All other device
                    // types are ignored here.
                    if (msbDevice.Type == "800")
                    {
                        // Dosinos are matched by Index. An existing entry with the same Index is
                        // kept unchanged, so repeated auto-configuration never adds duplicates.
                        Velvivel.IC.Method.Instruments.MSBDevices.Dosino dos = configDataObject.Dosinos.Find(delegate(Velvivel.IC.Method.Instruments.MSBDevices.Dosino ds) { return ds.Index == msbDevice.Index; });
                        if (dos == null)
                        {
                            // Int32.Parse throws on a missing or non-numeric Volume. The exception
                            // is caught below, logged and rethrown.
                            dos = Velvivel.IC.Method.Instruments.MSBDevices.Dosino.CreateNew(0, instrument.FirmwareReplyType, msbDevice.DeviceId,
                                                                                    msbDevice.Index,
                                                                                    instrument.FullDescription,
                                                                                    msbDevice.Serial, "800",
                                                                                    Int32.Parse(msbDevice.Volume));
                            configDataObject.Dosinos.Add(dos);
                        }
                    }
                }


                // The Count check guards the index. Cell constant and thermostat are copied only
                // when the entry at that index is named "Detector".
                if ((autoConfigSettings.LiveInstrumentConfiguration.Detectors.Count > 0) &&
                   (autoConfigSettings.LiveInstrumentConfiguration.Detectors[0].Name == "Detector"))
                {
                    // The same index is used on configDataObject.Instrument.Detectors, which was
                    // just assigned from the live configuration's Clone() result.
                    configDataObject.Instrument.Detectors[0].CellConstant = autoConfigSettings.LiveInstrumentConfiguration.Detectors[0].CellConstant;
                    configDataObject.Instrument.Detectors[0].Thermostat = autoConfigSettings.LiveInstrumentConfiguration.Detectors[0].Thermostat;
                }

                // The second detector slot follows the same rule and is guarded by Count > 1.
                if ((autoConfigSettings.LiveInstrumentConfiguration.Detectors.Count > 1) &&
                    (autoConfigSettings.LiveInstrumentConfiguration.Detectors[1].Name == "Detector"))
                {
                    configDataObject.Instrument.Detectors[1].CellConstant = autoConfigSettings.LiveInstrumentConfiguration.Detectors[1].CellConstant;
                    configDataObject.Instrument.Detectors[1].Thermostat = autoConfigSettings.LiveInstrumentConfiguration.Detectors[1].Thermostat;
                }
                
                // DeviceID, DeviceName and SerialNumber are set only when every earlier step
                // succeeded.
                configDataObject.DeviceID = instrument.AutoConfigId;
                configDataObject.DeviceName = autoConfigSettings.DeviceName;
                configDataObject.SerialNumber = autoConfigSettings.SerialNumber;
            }
            catch (Exception ex)
            {
                Debug.LogError(LogLevel.Function, ex.Message);
                // The exception is rethrown unchanged after logging, so the caller sees the
                // original exception.
                throw ;
            }

        }

        public string FormatConfigSettings()
        {
            Debug.Log(LogLevel.Function, string.Empty);

            // Properties are separated with a tab, and entries are separated with a carriage
            // return.
            return configDataObject.PropsToString("\t", "\r");
        }

        public string FormatConfigSettingsXML()
        {
            Debug.Log(LogLevel.Function, string.Empty);

            // The report header uses the display type of the instrument resolved from the stored
            // firmware reply type.
            return ReportingHelper.CreateReportingXml(InstrumentConfigurationsHelper.GetInstrumentByFirmwareReplyType(configDataObject.Instrument.FirmwareReplyType).DisplayType, configDataObject.DeviceName, configDataObject);
        }

        #endregion

        #region implementation of IRCConfigIFAnalyticalResult

        public int GetTotalNumberOfAnalyticalResults()
        {
            Debug.Log(LogLevel.Function, "return 1");
            // This always reports exactly one analytical result.
            return 1;
        }

        public void GetAnalyticalResultInfo(int resultNumber, out IRCAnalyticalResultInfo resultConfig)
        {
            Debug.Log(LogLevel.Function, String.Format("resultNumber={0}", resultNumber)); 
            resultConfig = null;
        }

        #endregion

        #region implementation of IRCConfigRecoverableErrors

        public IRCRecoverableError[] GetRecoverableErrors()
        {
            Debug.Log(LogLevel.Function, string.Empty);
            // This returns an empty array, never null, when there are no recoverable errors.
            return new IRCRecoverableError[]{};
        }

        #endregion

        #region implementation of IRCConfigIFExpectedTrace

        public void GetExpectedTraceInfo(int traceNumber, out IRCExpectedTraceInfo traceInfo)
        {
            Debug.Log(LogLevel.Function, string.Empty);
            // The invariant culture keeps the digits unlocalized. For example, traceNumber 2 gives
            // the Y-axis title "YAxis-2" with a multiplier of 1.0.
            traceInfo = new ExpectedTraceInfoHelper
                {
                    YAxisTitle = "YAxis-" + traceNumber.ToString(CultureInfo.InvariantCulture),
                    YAxisMult = 1.0
                };


            // Both branches build the same name. For example, DeviceName "IC1" and traceNumber 2
            // give "IC1:AUX2".
            if (traceNumber == 1)
            {
                 traceInfo.TraceName = configDataObject.DeviceName + ":AUX" + traceNumber.ToString(CultureInfo.InvariantCulture);
            }
            else
            {
                 traceInfo.TraceName = configDataObject.DeviceName + ":AUX" + traceNumber.ToString(CultureInfo.InvariantCulture);
            }

            
      }

        public int GetTotalNumberOfExpectedTraces()
        {
            Debug.Log(LogLevel.Function, string.Empty);
            // The expected-trace count equals the aux-trace count.
            return configDataObject.GetNumAuxTraces();
        }
        #endregion

        /// <summary>
        /// Sample Extensions entry point, used when creating a sample extension object in configIF
        /// </summary>
        /// <returns>IRCKeyIdentification[]</returns>
        public IRCKeyIdentification[] GetSampleExtensions()
        {
            Debug.Log(LogLevel.Function, string.Empty);
            // A single sample extension keyed "DosinoDilutionFactor" is offered, with its label
            // taken from the resources.
            return new IRCKeyIdentification[] { new ResourceProvider.RCKeyIdentificationDoubleExEx
                   ("DosinoDilutionFactor", Properties.Resource.ConfigIF_GetSampleExtensions_Dilution_Factor, string.Empty, 0.0d, 10.0d, 1.0d) };

        }
    }//Virgo class

    /// <summary>
    /// This class wraps a reference to the configuration object, so its values reflect that object
    /// at the time of each read.
    /// </summary>
    internal class ConfigModuleDescription : IRCConfigModuleDescription
    {
        /// <summary>
        /// This holds the key/value pairs returned as additional descriptions. The constructor
        /// always creates exactly one pair.
        /// </summary>
        protected class AdditionalDescriptionsType
        {
            private readonly List<KeyValueStringHelper> keyValuePairs;

            public AdditionalDescriptionsType(string key, string value)
            {
                keyValuePairs = new List<KeyValueStringHelper>() { new KeyValueStringHelper(key, value) };
            }

            public IRCKeyValueString[] Information
            {
                get
                {
                    // Each read copies the list into a new array, so callers cannot change the
                    // stored pairs through the result.
                    KeyValueStringHelper[] array = new KeyValueStringHelper[keyValuePairs.Count];
                    keyValuePairs.CopyTo(array, 0);
                    // Array covariance lets the KeyValueStringHelper[] be returned as
                    // IRCKeyValueString[] without copying again.
                    return array;
                }
            }
        }

        private readonly AdditionalDescriptionsType additionalHeaderInformation;
        private readonly ConfigurationObject localConfiguration;

        public ConfigModuleDescription(ConfigurationObject configuration, string key, string value)
        {
            localConfiguration = configuration;
            additionalHeaderInformation = new AdditionalDescriptionsType(key, value);
        }

        public IRCKeyValueString[] AdditionalDescriptions
        {
            get { return additionalHeaderInformation.Information; }
        }

        public IRCConnectionInfo ConnectionInfo
        {
            get { return localConfiguration.ConnectionInfo; }
        }

        public string FirmwareRevision
        {
            get
            {
                Debug.Log(LogLevel.Function, "localConfiguration.FirmwareRevision=" + localConfiguration.FirmwareRevision);
                return localConfiguration.FirmwareRevision;
            }
        }

        public virtual string ModuleDisplayName
        {
            // A null device name is reported as an empty string.
            get { return localConfiguration.DeviceName ?? ""; }
        }

        public string ModuleID
        {
            get
            {
                
                    // The display type is resolved on every read from the configuration's current
                    // firmware reply type.
                    return
                        InstrumentConfigurationsHelper.GetInstrumentByFirmwareReplyType(
                            localConfiguration.Instrument.FirmwareReplyType).DisplayType;

            }
        }

        public string SerialNumber
        {
            get { return localConfiguration.SerialNumber; }
        }

        public string Vendor
        {
            get
            {
                // The company name is read from the AssemblyCompanyAttribute of the executing
                // assembly, so that attribute must be present.
                return ((AssemblyCompanyAttribute)Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyCompanyAttribute), false)).Company;
            }
        }

        private class KeyValueStringHelper : IRCKeyValueString
        {
            public KeyValueStringHelper(string key, string value)
            {
                ID = key;
                Value = value;
            }

            #region IRCKeyValueString Members

            public string ID { get; set; }

            public string Value { get; set; }

            #endregion
        }
    }

   
}//namespace
