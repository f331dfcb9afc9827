/*
 * Implements the RapidControl process interfaces for the Lumen device type, keeping one
 * configuration object and one method object as shared state. Configuration arrives as XML through
 * SetConfigSettings and method settings through SetMethodSettings. Both are deserialized into
 * objects that later calls read to build reporting XML, audit trails, and chromatogram and
 * UV-spectrum trace run info. The method object is also registered with the resource provider
 * stored under "method", which GetResourceInterface hands out, and SetMethodSettings registers
 * each newly loaded instance. The host's device runtime is stored, copied into every trace run
 * info, and reset to zero when a method is loaded.
 */
using System;
using System.Collections.Generic;
using Agilent.RapidControl.AnalyticalResults;
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.GenericInterfaces;
using Agilent.RapidControl.KeyValueInterfaces;
using Agilent.RapidControl.ProcessInterfaces;
using Agilent.RapidControl.ResourceInterfaces;
using Agilent.RapidControl.SampleExtensionInterfaces;
using Agilent.RapidControl.Types;
using Velvivel.IC.RCNet.Helper;
using Velvivel.IC.RCNet.ResourceProvider;
using Velvivel.IC.RCNet.Lumen.Method;

using DeviceType = Velvivel.IC.RCNet.TTEditor.TimeTableUI.DeviceType;

namespace Velvivel.IC.RCNet.Lumen
{    
    public class ProcessIF :    IRCProcessIFFormatMethodSettingsXML,                                // Needed for automatic reporting; not for classic reporting
                            IRCProcessIFMethod,                                                     // Method functionality
                            IRCProcessIFBase,                                                       // General functionality that must be implemented
                            IRCProcessIFBaseEvents,                                                 // Needed for error logging and driver request
                            IRCProcessIFMethodSettingsAuditTrailXML,                                // Needed for version 1.4 instruments
                            IRCProcessIFMethodResolution,                                           // Needed for version 2.0 instruments
                            IRCProcessIFFormatPretreatSettingsXML,                                  // Pretreat is new and should be set in the device driver
                            IRCProcessIFPretreat,                                                   // Pretreat has to be implemened
                            IRCProcessIFPretreatSettingsAuditTrailXML,                              // Needed for version 1.4 instruments
                            IRCProcessIFPretreatResolution,                                         // Needed for version 2.0 instruments
                            IRCProcessIFChromTrace,                                                 // Chromatogram Interface for Traces
                            IRCProcessDeviceGroupRuntime,                                           // Time table
                            IRCProcessIFAuxTrace,                                                   // Chromatogram Interface for Auxtraces
                            IRCResourcesProvider,                                                   // Provides a resource interface.
                            IRCProcessIFAnalyticalResults,                                          // Provides us with an Analytical Result
                            IRCProcessIFOverlap,                                                    // Provides overlap
                            IRCProcessIFAutosampler,                                                // Needed for Partial Loop Inject feature
                            IRCProcessIFSampleExtension,                                            // Needed for sample extension capability, checks that the sample extension parameters being set are supported
                            IRCProcessIFUVSpectrumTrace                                             // Provides us with UVS Traces
    {
        // Both events start with an empty handler, so invoking them needs no null check even when
        // the host has not subscribed.
        public event DriverRequestEventHandler DriverRequest = delegate { };
        public event LogEntryEventHandler LogEntry = delegate(string multipart, string data) { return; };

        // Keyed by resource interface id; the constructor adds the single "method" entry, and
        // GetResourceInterface looks ids up here after mapping them to a compatible id.
        private readonly IDictionary<string, ResourceProvider.ResourceProvider> resourceProviders;
        // Parsed once from a fixed GUID literal; Guid.ToString() yields the hyphenated form
        // without braces, and GetDeviceRuntime reports this string as the manufacturer device
        // group id.
        private readonly string manufacturerDeviceGroupId = new Guid("{EBA88CEB-AA82-44F1-9418-1CABDD150546}").ToString();

        // Starts as a default Lumen configuration and is replaced as a whole by SetConfigSettings;
        // reporting, vial validation and trace run info all read from it.
        private ConfigurationObject configDataObject = new ConfigurationObject("config", DeviceControl.DeviceTypeEnum.Lumen);        
        // Starts as the default method so the getters work before any method XML arrives;
        // SetMethodSettings replaces the instance.
        private MethodDataObject methodDataObject = MethodDataObject.GetDefaultMethod();
        
        #region Custom Methods

        public ProcessIF()
        {
            // Only the "method" provider exists, so GetResourceInterface returns null for any id
            // that does not map to "method".
            resourceProviders = new Dictionary<string, ResourceProvider.ResourceProvider>
                                    {{"method", new ResourceProvider.ResourceProvider("method")}};

            // The current method object is registered with the "method" provider. Replacing
            // methodDataObject later requires registering the new instance.
            resourceProviders["method"].Register(methodDataObject);

            // Subscribed after the initial Register call.
            resourceProviders["method"].Changed += new ObjectChangedEventHandler(MethodProviderChanged);

            // The runtime starts at zero and feeds the RunTime field of both trace run info kinds
            // until the host calls SetDeviceRuntime.
            DeviceRunTimeInSeconds = 0.0;
        }

        // Handler for the "method" provider's Changed event, attached in the constructor.
        private void MethodProviderChanged()
        {
            string temp;
            SerializableHelper.GetXml<MethodDataObject>(methodDataObject, out temp);
        }

        // Seconds of device runtime; written by SetDeviceRuntime, cleared by the constructor and
        // SetMethodSettings, and read when trace run info is built.
        public double DeviceRunTimeInSeconds { get; set; }

        #endregion

        #region IRCProcessIFMethod Members

        public void AutomaticallyResolveMethod(string oldMethod, out string resolvedMethod)
        {
            // Every interface entry point below first logs at Warning level, most of them with an
            // empty message.
            Debug.Log(DebugLevel.Warning, string.Empty);
            // Resolution is a pass-through: the old method XML is returned unchanged.
            resolvedMethod = oldMethod;
        }

        public void AutomaticallyResolvePretreat(string xmlOldPretreat, out string xmlResolvedPretreat)
        {
            Debug.Log(DebugLevel.Warning, string.Empty);
            // No pretreat data is held, so resolution yields null.
            xmlResolvedPretreat = null;
        }

        public bool CurrentSettingsSupportOverlap()
        {
            Debug.Log(DebugLevel.Warning, string.Empty);

            return true;
        }

        public string FormatMethodSettingsXML()
        {
            Debug.Log(DebugLevel.Warning, string.Empty);

            // Combines the current configuration, the current method and that method's time table
            // into reporting XML; if SetConfigSettings has not run yet, the default Lumen
            // configuration is used.
            return ReportingHelper2.CreateReportingXml<MethodDataObject>(DeviceType.Lumen, "IC", configDataObject, methodDataObject, methodDataObject.TimeTableMethod);    
        }

        public string FormatPretreatSettingsXML()
        {
            Debug.Log(DebugLevel.Warning, string.Empty);

            return null;
        }

        public void GetAnalyticalResultsRunInfo(int resultNumber, out IRCAnalyticalResultRunInfo resultRunInfo)
        {
            Debug.Log(DebugLevel.Warning, string.Empty);
            resultRunInfo = null;
        }

        public void GetAuxTraceRunInfo(int traceNumber, out IRCAuxTraceRunInfo traceRunInfo)
        {
            Debug.Log(DebugLevel.Warning, string.Empty);
            traceRunInfo = null;
        }

        public void GetChromTraceRunInfo(int traceNumber, out IRCChromTraceRunInfo traceRunInfo)
        {

            // The trace number is logged because it selects the signal in every configuration
            // lookup below.
            Debug.Log(DebugLevel.Warning, string.Format("traceNumber={0}", traceNumber));
            try
            {


                // A time-table configuration with null device lists and all counts at zero, built
                // only to be passed to GetChromatogramTraceAcquire.
                var configObject = new TTEditor.ConfigurationObject()
                {
                    MsbDevices = null,
                    Detectors = null,
                    MaxVial = 0,
                    InjectorsCount = 0,
                    PumpsCount = 0,
                    PeristalticPumpsCount = 0,
                    MSMCount = 0,
                    GradientPumpsCount = 0
                };

                // Detector name, prefix, signal index, Y-axis data and signal id come from the
                // configuration for this trace number, while Acquire and TraceName come from the
                // current method. The trace is marked non-equidistant and integrable, sampled at
                // 10.0, with no run delay and post-run acquisition off.
                traceRunInfo = new ChromTraceRunInfoHelper
                {
                    DetectorName = configDataObject.GetChromSignalDetectorName(traceNumber),
                    DeviceShortName = configDataObject.GetChromSignalPrefix(traceNumber),
                    DetectorPositionID = configDataObject.DetectorPositionID,
                    SignalIndex = configDataObject.GetChromatogramSignalIndex(traceNumber),
                    YAxisMult = configDataObject.GetChromatogramYAxisMultiplier(traceNumber),
                    YAxisTitle = configDataObject.GetChromatogramYAxisTitle(traceNumber),
                    IsEquidistant = false,
                    IsIntegrable = true,
                    RunTime = DeviceRunTimeInSeconds,
                    RunDelayTime = 0.0,
                    SignalID = configDataObject.GetChromatogramSignalID(traceNumber),
                    Acquire = methodDataObject.GetChromatogramTraceAcquire(configDataObject.GetChromatogramSignalID(traceNumber), configObject),
                    TraceName = methodDataObject.GetChromatogramTraceName(traceNumber),
                    SampleFreq = 10.0,
                    PostRunACQ = new TraceRunInfoPostRunACQHelper {ClearData = false, EnablePostRunACQ = false},
                    SignalAssociation = ChromTraceRunInfoSignalAssociationHelper.SingleInjectionAssociation
                };
            }
            catch (Exception e)
            {
                // The exception is logged with its full text and then rethrown with "throw;",
                // which keeps the original stack trace for the caller.
                Debug.LogError(DebugLevel.Warning, string.Format("{0}", e));
                throw;
            }
        }
        

        public void GetDefaultMethodSettings(out string xmlMethodSettings)
        {
            Debug.Log(DebugLevel.Warning, string.Empty);

            // Serializes a freshly created default method, not the current methodDataObject, so
            // the result does not depend on any loaded method.
            SerializableHelper.GetXml(MethodDataObject.GetDefaultMethod(), out xmlMethodSettings);
        }

        public void GetDefaultPretreatSettings(out string pretreatSettings)
        {
            Debug.Log(DebugLevel.Warning, string.Empty);
            // Pretreat settings are not held, so no default XML is produced.
            pretreatSettings = null;
        }

        public void GetDefaultVial(string injectorID, out string vial)
        {
            Debug.Log(DebugLevel.Warning, string.Empty);
            vial = null;
        }

        public void GetDefaultVolume(string injectorID, out double volume, out string volumeUnits)
        {
            Debug.Log(DebugLevel.Warning, string.Empty);
            // No default injection volume is offered: zero with null units.
            volume = 0.0;
            volumeUnits = null;
        }

        public double GetDeviceMaximumRunTime()
        {
            // int.MaxValue is returned as a double, so the host sees a very large maximum run
            // time.
            Debug.Log(DebugLevel.Warning, string.Empty);
            // Should be set to something besides zero
            return int.MaxValue;
        }

        public void GetDeviceRuntime(out double deviceRuntime, out string manufacturerDeviceGroupID)
        {
            Debug.Log(DebugLevel.Warning, string.Empty);
            // Reports a runtime of 0.0 together with the fixed manufacturer group id, independent
            // of the stored DeviceRunTimeInSeconds.
            deviceRuntime = 0.0;
            manufacturerDeviceGroupID = manufacturerDeviceGroupId;
        }

        public void GetMethodSettings(out string xmlMethodSettings)
        {
            Debug.Log(DebugLevel.Warning, string.Empty);
            // Serializes the current method object, which is the default until SetMethodSettings
            // succeeds.
            SerializableHelper.GetXml(methodDataObject, out xmlMethodSettings);
        }

        public String GetMethodSettingsAuditTrailXML(String xmlOldSettings, String xmlNewSettings)
        {
            Debug.Log(DebugLevel.Warning, string.Empty);

            MethodDataObject oldSettings;
            // Both XML strings must deserialize into MethodDataObject, or RCFatalException is
            // thrown; the old settings are checked first, so when both are invalid the message
            // names the old ones.
            if (SerializableHelper.SetXml(out oldSettings, xmlOldSettings) != true)
            {
                throw new RCFatalException("old method settings are invalid. could not create the audit-trail");
            }

            MethodDataObject newSettings;
            if (SerializableHelper.SetXml(out newSettings, xmlNewSettings) != true)
            {
                throw new RCFatalException("new method settings are invalid. could not create the audit-trail");
            }

            // The method-specific helper also receives each side's time table, so time-table
            // differences can appear in the audit trail.
            return AuditTrailHelper.CreateMethodAuditTrailXml(DeviceType.Lumen, oldSettings, newSettings, oldSettings.TimeTableMethod, newSettings.TimeTableMethod);
        }

        public void GetPretreatSettings(out string pretreatSettings)
        {
            Debug.Log(DebugLevel.Warning, string.Empty);
            pretreatSettings = null;
        }

        public String GetPretreatSettingsAuditTrailXML(String xmlOldPretreatSettings, String xmlNewPretreatSettings)
        {
            Debug.Log(DebugLevel.Warning, string.Empty);

            MethodDataObject oldSettings;
            // Pretreat XML is parsed with the same MethodDataObject type and the same
            // invalid-input rule as the method audit trail.
            if (SerializableHelper.SetXml(out oldSettings, xmlOldPretreatSettings) != true)
            {
                throw new RCFatalException("old Pretreat settings are invalid. could not create the audit-trail");
            }

            MethodDataObject newSettings;
            if (SerializableHelper.SetXml(out newSettings, xmlNewPretreatSettings) != true)
            {
                throw new RCFatalException("new Pretreat settings are invalid. could not create the audit-trail");
            }

            // Unlike the method audit trail, the generic helper is used and no time tables are
            // passed.
            return AuditTrailHelper.CreateAuditTrailXml(oldSettings, newSettings);
        }

        public void GetResourceInterface(string identifier, out IRCResources resources)
        {
            Debug.Log(DebugLevel.Warning, string.Empty);

            try
            {
                ResourceProvider.ResourceProvider provider;
                // The identifier is first mapped to a compatible interface id; an unknown id gives
                // null instead of an exception.
                resources = resourceProviders.TryGetValue(ResourceProvider.ResourceProvider.GetCompatibleResourceInterfaceId(identifier), out provider)
                                   ? provider
                                   : null;
            }
            catch (Exception)
            {
                // Any failure during mapping or lookup is swallowed and reported as no resource
                // interface.
                resources = null;
            }
        }

        public void GetValidVialDescription(string injectorID, out string shortLabel, out string completeMessage)
        {
            Debug.Log(DebugLevel.Warning, string.Empty);
            shortLabel = null;
            completeMessage = null;
        }

        public void GetValidVolumeDescription(string injectorID, out string shortLabel, out string completeMessage)
        {
            Debug.Log(DebugLevel.Warning, string.Empty);
            shortLabel = null;
            completeMessage = null;
        }

        public bool IncrementVial(string injectorID, string currentVial, int incrementBy, out string nextVial)
        {
            Debug.Log(DebugLevel.Warning, string.Empty);
            nextVial = null;
            // Vial incrementing is not offered: nextVial stays null and false is returned.
            return false;
        }

        public EConsistentMethod IsConsistentMethod(string methodSettings, out string inconsistencies)
        {
            Debug.Log(DebugLevel.Warning, string.Empty);
            inconsistencies = null;
            // Method XML is not inspected; every input is reported as consistent with no
            // inconsistency text.
            return EConsistentMethod.ecmNO_ERROR;
        }

        public EConsistentPretreat IsConsistentPretreat(string xmlPretreatSettings, out string inconsistencies)
        {
            Debug.Log(DebugLevel.Warning, string.Empty);
            inconsistencies = null;
            return EConsistentPretreat.ecpNO_ERROR;
        }

        public bool IsOKToExit(string status, out string whyNot)
        {
            Debug.Log(DebugLevel.Warning, string.Empty);
            whyNot = "";
            // Exit is always allowed, with an empty reason instead of null.
            return true;
        }

        public void SetConfigSettings(string xmlConfigSettings)
        {
            Debug.Log(DebugLevel.Warning, xmlConfigSettings);
            // The whole configuration object is replaced; invalid XML raises RCFatalException so
            // the host sees the failure.
            if (SerializableHelper.SetXml(out configDataObject, xmlConfigSettings) != true)
            {
                throw new RCFatalException("configuration settings are invalid. could not set the configuration settings");
            }
        }

        public void SetDeviceRuntime(double deviceRuntime)
        {
            Debug.Log(DebugLevel.Warning, string.Empty);
            // Stored only; it appears as RunTime in later trace run info.
            DeviceRunTimeInSeconds = deviceRuntime;
        }

        public void SetMethodSettings(string xmlMethodSettings)
        {
            Debug.Log(DebugLevel.Warning, string.Empty);
            // Invalid XML raises RCFatalException before any registration or runtime reset takes
            // place.
            if (SerializableHelper.SetXml(out methodDataObject, xmlMethodSettings) != true)
            {
                throw new RCFatalException("method settings are invalid. could not create the method");
            }
            // The id is not kept in the XML, so the loaded object gets it before it is registered.
            methodDataObject.ResourceId = "method";
            // The new instance must be registered because the provider was set up with the
            // previous object.
            resourceProviders["method"].Register(methodDataObject);
            // A new method clears the runtime, so trace run info shows zero until SetDeviceRuntime
            // is called again.
            DeviceRunTimeInSeconds = 0.0;
        }

        public void SetPretreatSettings(string xmlPretreatSettings)
        {
            // Pretreat settings are accepted and discarded.
            Debug.Log(DebugLevel.Warning, string.Empty);
        }

        public bool ValidateEntireMethod()
        {
            Debug.Log(DebugLevel.Warning, string.Empty);
            return true;
        }

        public bool ValidateInjectionVolume(string injectorID, double vialVolume, string vial, out string error)
        {
            // Arguments are logged, but every volume is accepted and no error text is set.
            Debug.Log(DebugLevel.Warning, string.Format("injectorID={0}, vialVolume={1}, vial={2}", injectorID, vialVolume, vial));
            error = null;
            return true;
        }

        public IRCSampleExtensionValidationResult ValidateSampleExtensionValues(IRCKeyValue[] sampleExtensionValues, out IRCSampleExtensionValidationResult[] validationResults)
        {
            Debug.Log(DebugLevel.Warning, string.Empty);
            // An empty result array and a null overall result are returned for any input,
            // including null.
            validationResults = new IRCSampleExtensionValidationResult[0];
            return null;
        }


        public bool ValidateVial(string injectorID, string vial, out string error)
        {
            Debug.Log(DebugLevel.Warning, "injectorID=" + injectorID + ", vial=" + vial);
            var ret = true;
            error = null;
            // An empty or null vial is accepted with no error.
            if (string.IsNullOrEmpty(vial)) return true;
            try
            {
                // The upper limit comes from the current configuration; if reading it throws, the
                // catch below turns the exception into a false result.
                var maxVial = configDataObject.GetMaxVial();
                int intVial;
                // When parsing fails, TryParse sets intVial to 0, so the same error covers
                // non-numbers and numbers below 1. For example, with maxVial 10, "abc" gives "Not
                // a valid position number (1 - 10)."
                if (!int.TryParse(vial, out intVial) || intVial < 1)
                {
                    error = string.Format("Not a valid position number (1 - {0}).", maxVial);
                    ret = false;
                }
                // Checked separately from the lower bound. With maxVial 10, "12" passes the first
                // check and fails here with "Not a valid position for this rack (1 - 10)."
                if (intVial > maxVial)
                {
                    error = string.Format("Not a valid position for this rack (1 - {0}).", maxVial);
                    ret = false;
                }
                // Accepted vials are logged at Verbose level and rejected vials at Warning level.
                Debug.Log(ret ? DebugLevel.Verbose : DebugLevel.Warning,
                    string.Format("injectorID={0}, vial={1}, error={2}, result={3}", injectorID, vial, error, ret));
                
            }
            catch (Exception ex)
            {
                Debug.LogError(DebugLevel.Warning, ex.Message);
                ret = false;
            }
            return ret;
        }

        public void GetUVSpectrumTraceRunInfo(int traceNumber, out IRCUVSpectrumTraceRunInfo traceRunInfo)
        {
            Debug.Log(DebugLevel.Warning, string.Empty);

            // The same empty time-table configuration as in GetChromTraceRunInfo, needed only as
            // the argument to GetChromatogramTraceAcquire.
            var configObject = new TTEditor.ConfigurationObject()
            {
                MsbDevices = null,
                Detectors = null,
                MaxVial = 0,
                InjectorsCount = 0,
                PumpsCount = 0,
                PeristalticPumpsCount = 0,
                MSMCount = 0,
                GradientPumpsCount = 0
            };

            // Spectrum signals are looked up with the spectrum getters of the configuration, but
            // acquisition is decided by the method's chromatogram acquire check on the spectrum
            // signal id. The trace name comes from the configuration, not from the method.
            traceRunInfo = new UVSpectrumTraceRunInfoHelper
            {
                DetectorName = configDataObject.GetSpectrumSignalDetectorName(traceNumber),
                DeviceShortName = configDataObject.GetSpectrumSignalPrefix(traceNumber),
                DetectorPositionID = configDataObject.DetectorPositionID,
                SignalIndex = configDataObject.GetSpectrumSignalIndex(traceNumber),
                SignalID = configDataObject.GetSpectrumSignalID(traceNumber),
                YAxisMult = configDataObject.GetChromatogramYAxisMultiplier(traceNumber),
                YAxisTitle = configDataObject.GetSpectrumYAxisTitle(),
                RunTime = DeviceRunTimeInSeconds,
                RunDelayTime = 0.0,
                FromWavelength = 190,
                ToWavelength = 900,
                Step = 710f/
                       (configDataObject.NumberOfWavelengths - 1),
                EnabledBackgroundSpectrum = false,
                Acquire = methodDataObject.GetChromatogramTraceAcquire(configDataObject.GetSpectrumSignalID(traceNumber), configObject),
                TraceName = configDataObject.GetSpectrumTraceName(traceNumber),
                SampleFreq = 10.0,
                PostRunACQ = new TraceRunInfoPostRunACQHelper { ClearData = false, EnablePostRunACQ = false },
                SignalAssociation = ChromTraceRunInfoSignalAssociationHelper.SingleInjectionAssociation,
            };
        }
        # endregion
    }
}
