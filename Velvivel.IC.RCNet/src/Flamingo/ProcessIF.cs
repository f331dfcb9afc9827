/*
 * Exposes the Flamingo detector's process-side driver interfaces by keeping its configuration,
 * method and pretreat settings as objects and converting them to and from XML through
 * SerializableHelper. The setters replace the held objects and throw RCFatalException when parsing
 * fails, and the getters serialize them back. Reporting and audit-trail calls hand the parsed
 * objects to the reporting and audit helpers. The method object is registered with a "method"
 * resource provider, which GetResourceInterface returns and SetMethodSettings re-registers. Trace
 * run info and autosampler vial checks read the configuration object, and many members return
 * fixed answers.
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
using Velvivel.IC.RCNet;
using Velvivel.IC.RCNet.Helper;
using Velvivel.IC.RCNet.ResourceProvider;

namespace Velvivel.IC.RCNet.Flamingo
{
    /// <summary>
    /// Process interface object that provides interfaces for configuring and managing verious aspects of the
    /// Flamingo sample dector driver within ChemStation.
    /// </summary>
    public class ProcessIF :
        IRCProcessIFFormatMethodSettingsXML,
        IRCProcessIFMethod,
        IRCProcessIFMethodSettingsAuditTrailXML,
        IRCProcessIFMethodResolution,
        IRCProcessIFFormatPretreatSettingsXML,
        IRCProcessIFPretreat,
        IRCProcessIFPretreatSettingsAuditTrailXML,
        IRCProcessIFPretreatResolution,
        IRCProcessIFChromTrace,
        IRCProcessDeviceGroupRuntime,
        IRCProcessIFAuxTrace,
        IRCResourcesProvider,
        IRCProcessIFAnalyticalResults,
        IRCProcessIFOverlap,
        IRCProcessIFAutosampler,
        IRCProcessIFSampleExtension
    {
        /// <summary>
        /// Resource providers keyed by resource id; the constructor adds only a "method" entry, so
        /// GetResourceInterface can only find that one.
        /// </summary>
        private readonly IDictionary<string, ResourceProvider.ResourceProvider> resourceProviders;
        /// <summary>
        /// Fixed GUID string handed out by GetDeviceRuntime as the manufacturer device group id.
        /// </summary>
        private readonly string manufacturerDeviceGroupId = new Guid("{EBA88CEB-AA82-44F1-9418-1CABDD150546}").ToString();
        /// <summary>
        /// Default configuration used until SetConfigSettings replaces it; it supplies device
        /// names, trace details and the maximum vial number.
        /// </summary>
        private ConfigurationObject configDataObject = new ConfigurationObject("config", DeviceControl.DeviceTypeEnum.Flamingo);
        /// <summary>
        /// Starts as the default method and is replaced by SetMethodSettings; this is the object
        /// registered with the "method" provider.
        /// </summary>
        private MethodDataObject methodDataObject = MethodDataObject.GetDefaultMethod();
        /// <summary>
        /// Starts as the default method too and is replaced only by SetPretreatSettings; no
        /// resource provider holds it.
        /// </summary>
        private MethodDataObject pretreatDataObject = MethodDataObject.GetDefaultMethod();

        /// <summary>
        /// Initialized with an empty delegate so the event can be invoked without a null check.
        /// </summary>
        public event DriverRequestEventHandler DriverRequest = delegate { };

        public event LogEntryEventHandler LogEntry = delegate { };

        #region Methods

        public ProcessIF()
        {
            this.resourceProviders = new Dictionary<string, ResourceProvider.ResourceProvider>
            { 
                { "method", new ResourceProvider.ResourceProvider("method") }
            };

            // Registers the initial default method object so the "method" resource is backed
            // before any settings arrive.
            resourceProviders["method"].Register(methodDataObject);
            // Subscribes MethodProviderChanged so changes raised by the provider reach this
            // object.
            resourceProviders["method"].Changed += MethodProviderChanged;
            this.DeviceRunTimeInSeconds = 0;
        }

        /// <summary>
        /// Run time in seconds, copied into RunTime of both trace run infos; SetDeviceRuntime sets
        /// it and the constructor and SetMethodSettings reset it to 0.
        /// </summary>
        public double DeviceRunTimeInSeconds { get; set; }

        /// <summary>
        /// Determine manufacturer-specific resolution of the proposed method using current driver settings.
        /// </summary>
        public void AutomaticallyResolveMethod(string oldMethod, out string resolvedMethod)
        {
            // Returns the proposed method unchanged, so resolution never alters the settings.
            resolvedMethod = oldMethod; //method is already resolved
        }

        /// <summary>
        /// Determine manufacturer-specific resolution of the proposed Pretreat using current driver settings.
        /// </summary>

        public void AutomaticallyResolvePretreat(string xmlOldPretreat, out string xmlResolvedPretreat)
        {
            xmlResolvedPretreat = xmlOldPretreat; //Pretreat is already resolved
        }

        #region IOF

        public string FormatMethodSettingsXML()
        {
            // Method reports include the configuration and the method's time table, whereas the
            // pretreat report below passes only the device name and the pretreat object.
            return
                ReportingHelper2.CreateReportingXml<MethodDataObject>(TTEditor.TimeTableUI.DeviceType.Flamingo, "IC", configDataObject, methodDataObject, methodDataObject.TimeTableMethod);
        }

        public string FormatPretreatSettingsXML()
        {
            return
                ReportingHelper.CreateReportingXml<MethodDataObject>("IC",
                                                                     configDataObject.DeviceName, pretreatDataObject);
        }

        public void GetAuxTraceRunInfo(int traceNumber, out IRCAuxTraceRunInfo auxTraceRunInfo)
        {
            Debug.Log((int)LogLevelEnum.INT, string.Empty);

            // All detector fields come from the configuration for the given trace number; sample
            // frequency is 0, post-run acquisition is off, and scaling is a fixed 30 to 32 range
            // of type 2.
            auxTraceRunInfo = new AuxTraceRunInfoHelper
                    {
                        DetectorName = configDataObject.DeviceName,
                        DeviceShortName = configDataObject.DeviceShortName,
                        DetectorPositionID = configDataObject.DetectorPositionID,
                        SignalIndex = configDataObject.GetAuxSignalIndex(traceNumber),
                        YAxisMult = configDataObject.GetAuxYAxisMultiplier(traceNumber),
                        YAxisTitle = configDataObject.GetAuxYAxisTitle(traceNumber),
                        RunTime = DeviceRunTimeInSeconds,
                        SignalID = configDataObject.GetAuxSignalID(traceNumber),
                        TraceName = configDataObject.GetAuxTraceName(traceNumber),
                        SampleFreq = 0,
                        PostRunACQ = new TraceRunInfoPostRunACQHelper
                        {
                            ClearData = false,
                            EnablePostRunACQ = false
                        },
                        AdjustRunTime = false,
                        Scaling = new TraceRunInfoScalingHelper
                        {
                            TraceMaxScaleRange = 32,
                            TraceMinScaleRange = 30,
                            TraceScaleType = 2 //Fixed Type
                        }
                    };
        }

        public void GetChromTraceRunInfo(int traceNumber, out IRCChromTraceRunInfo chromTraceRunInfo)
        {
            Debug.Log((int)LogLevelEnum.INT, string.Empty);
            System.Diagnostics.Trace.Write("{RCNetSampleDetectorDriver - ProcessIF::GetChromTraceRunInfo{");
            // Builds a non-equidistant, integrable trace at a sample frequency of 10 with a
            // single-injection association, taking names, signal index and Y axis data from the
            // configuration for this trace number.
            chromTraceRunInfo = new ChromTraceRunInfoHelper
                    {
                        DetectorName = configDataObject.DeviceName,
                        DeviceShortName = configDataObject.DeviceShortName,
                        DetectorPositionID = configDataObject.DetectorPositionID,
                        SignalIndex = configDataObject.GetChromatogramSignalIndex(traceNumber),
                        YAxisMult = configDataObject.GetChromatogramYAxisMultiplier(traceNumber),
                        YAxisTitle = configDataObject.GetChromatogramYAxisTitle(traceNumber),
                        IsEquidistant = false,
                        IsIntegrable = true,
                        RunTime = DeviceRunTimeInSeconds,
                        RunDelayTime = 0,
                        SignalID = configDataObject.GetChromatogramSignalID(traceNumber),
                        Acquire = false,
                        TraceName = configDataObject.GetChromatogramTraceName(traceNumber),
                        SampleFreq = 10,
                        PostRunACQ = new TraceRunInfoPostRunACQHelper
                        {
                            ClearData = false,
                            EnablePostRunACQ = false
                        },
                        SignalAssociation = ChromTraceRunInfoSignalAssociationHelper.SingleInjectionAssociation
                    };
            System.Diagnostics.Trace.Write("{RCNetSampleDetectorDriver - ProcessIF::GetChromTraceRunInfo}");

        }

        #region Default/Getter/Setter Settings

        public void GetDefaultMethodSettings(out string xmlMethodSettings)
        {
            // Method and pretreat defaults both serialize a fresh default MethodDataObject, so the
            // two default XML strings are identical.
            SerializableHelper.GetXml(MethodDataObject.GetDefaultMethod(), out xmlMethodSettings);
        }

        public void GetDefaultPretreatSettings(out string pretreatSettings)
        {
            SerializableHelper.GetXml(MethodDataObject.GetDefaultMethod(), out pretreatSettings);
        }

        public double GetDeviceMaximumRunTime()
        {
            // Int32.MaxValue widened to double, so the reported maximum run time is 2147483647.
            return Int32.MaxValue;
        }

        public void GetDeviceRuntime(out double deviceRuntime, out string manufacturerDeviceGroupID)
        {
            // Reports 0 here regardless of the value stored by SetDeviceRuntime.
            deviceRuntime = 0;
            manufacturerDeviceGroupID = manufacturerDeviceGroupId;
        }

        public void GetMethodSettings(out string xmlMethodSettings)
        {
            SerializableHelper.GetXml(methodDataObject, out xmlMethodSettings);

        }

        public string GetMethodSettingsAuditTrailXML(string xmlOldSettings, string xmlNewSettings)
        {
            MethodDataObject oldSettings;
            // Both XML strings must parse; a failure on either throws before any comparison is
            // made.
            if (!SerializableHelper.SetXml(out oldSettings, xmlOldSettings))
            {
                throw new RCFatalException("old method settings are invalid. could not create the audittrail");
            }

            MethodDataObject newSettings;
            if (!SerializableHelper.SetXml(out newSettings, xmlNewSettings))
            {
                throw new RCFatalException("new method settings are invalid. could not create the audittrail");
            }

            // The method audit trail also compares the old and new time tables, unlike the
            // pretreat audit trail, which compares only the two settings objects.
            return AuditTrailHelper.CreateMethodAuditTrailXml(TTEditor.TimeTableUI.DeviceType.Flamingo, oldSettings, newSettings, oldSettings.TimeTableMethod, newSettings.TimeTableMethod);
        }

        public void GetPretreatSettings(out string pretreatSettings)
        {
            SerializableHelper.GetXml(pretreatDataObject, out pretreatSettings);
        }

        public string GetPretreatSettingsAuditTrailXML(string xmlOldPretreatSettings, string xmlNewPretreatSettings)
        {
            MethodDataObject oldSettings;
            if (!SerializableHelper.SetXml(out oldSettings, xmlOldPretreatSettings))
            {
                throw new RCFatalException("old Pretreat settings are invalid. could not create the audittrail");
            }


            MethodDataObject newSettings;
            if (!SerializableHelper.SetXml(out newSettings, xmlNewPretreatSettings))
            {
                throw new RCFatalException("new Pretreat settings are invalid. could not create the audittrail");
            }

            return AuditTrailHelper.CreateAuditTrailXml(oldSettings, newSettings);
        }

        public void GetResourceInterface(string identifier, out IRCResources resources)
        {
            try
            {
                ResourceProvider.ResourceProvider resourceProvider;
                // The identifier is first mapped to a compatible resource id; an unknown id gives
                // null, and any exception thrown during the lookup also yields null instead of
                // reaching the caller.
                resources = resourceProviders.TryGetValue(ResourceProvider.ResourceProvider.GetCompatibleResourceInterfaceId(identifier), out resourceProvider) ? (IRCResources)resourceProvider : null;
            }
            catch (Exception)
            {
                resources = null;
            }
        }

        public EConsistentMethod IsConsistentMethod(string methodSettings, out string inconsistencies)
        {
            // Returns the enum's zero value with no inconsistencies and never reads the settings.
            inconsistencies = string.Empty;
            return default(EConsistentMethod);
        }

        public EConsistentPretreat IsConsistentPretreat(string xmlPretreatSettings, out string inconsistencies)
        {
            // Same fixed answer as IsConsistentMethod, for pretreat settings.
            inconsistencies = string.Empty;
            return default(EConsistentPretreat);
        }

        public bool IsOKToExit(string status, out string whyNot)
        {
            whyNot = string.Empty;
            // Exit is always allowed, with an empty reason.
            return true;
        }

        public void SetConfigSettings(string xmlConfigSettings)
        {
            // The raw configuration XML is logged before parsing.
            Debug.Log((int)LogLevelEnum.INT, xmlConfigSettings);
            // Because the field is passed as an out argument, SetXml assigns it even when it
            // returns false, so the previous configuration is replaced before the exception is
            // thrown.
            if (!SerializableHelper.SetXml(out configDataObject, xmlConfigSettings))
            {
                throw new RCFatalException("configuration settings are invalid. could not set the configuration settings");
            }

        }

        public void SetDeviceRuntime(double deviceRuntime)
        {
            DeviceRunTimeInSeconds = deviceRuntime;
        }

        public void SetMethodSettings(string xmlMethodSettings)
        {
            // As with the configuration, the field is reassigned by the out argument whether or
            // not parsing succeeds.
            if (!SerializableHelper.SetXml(out methodDataObject, xmlMethodSettings))
            {
                throw new RCFatalException("method settings are invalid. could not create the method");
            }
            // The resource id is set before registering so the new object is registered under
            // "method", the key GetResourceInterface looks up.
            methodDataObject.ResourceId = "method";
            // Re-registration points the provider at the freshly parsed object; without it the
            // provider would keep the object that was replaced.
            resourceProviders["method"].Register(methodDataObject);

            // Loading a method clears the stored run time until SetDeviceRuntime sets it again.
            this.DeviceRunTimeInSeconds = 0;
        }

        public void SetPretreatSettings(string xmlPretreatSettings)
        {
            // Pretreat settings are parsed into their own field and are neither registered with a
            // provider nor reset the run time.
            if (!SerializableHelper.SetXml(out pretreatDataObject, xmlPretreatSettings))
            {
                throw new RCFatalException("Pretreat settings are invalid. could not create the pretreat");
            }
        }

        #endregion Default/Getter/Setter Settings

        public bool ValidateEntireMethod()
        {
            return true;
        }

        /// <summary>
        /// Called when the "method" provider raises Changed, and serializes the current method
        /// object.
        /// </summary>
        private void MethodProviderChanged()
        {
            string xml;

            SerializableHelper.GetXml(methodDataObject, out xml);
        }

        public IRCSampleExtensionValidationResult ValidateSampleExtensionValues(IRCKeyValue[] sampleExtensionValues, out IRCSampleExtensionValidationResult[] validationResults)
        {
            // Reports no per-value results and a null overall result for any input.
            validationResults = new IRCSampleExtensionValidationResult[0];
            return null;
        }

        #endregion

        #endregion

        #region IRCProcessIFAutosampler Members

        public void GetDefaultVolume(string injectorID, out double volume, out string volumeUnits)
        {
            Debug.Log((int)LogLevelEnum.INT, string.Empty);
            // the method does not set the volume and therefor the deafult is always 0
            volume = 0;
            volumeUnits = null;
        }

        public bool ValidateInjectionVolume(string injectorID, double vialVolume, string vial, out string error)
        {
            Debug.Log((int)LogLevelEnum.INT, "injectorID=" + injectorID + ", vialVolume=" + vialVolume + ", vial=" + vial);
            //the method does not have inj volume so the Flamingo does not have to check this
            error = null;
            // Any volume is accepted with no error text.
            return true;
        }

        public void GetValidVolumeDescription(string injectorID, out string shortLabel, out string completeMessage)
        {
            Debug.Log((int)LogLevelEnum.INT, string.Empty);
            // not used because the method does not have inj volume
            shortLabel = null;
            completeMessage = null;
        }

        public void GetDefaultVial(string injectorID, out string vial)
        {
            Debug.Log((int)LogLevelEnum.INT, string.Empty);
            // the method does not set the vial
            vial = null;
        }

        public bool ValidateVial(string injectorID, string vial, out string error)
        {
            Debug.Log((int)LogLevelEnum.INT, "injectorID=" + injectorID + ", vial=" + vial);
            bool success = true;
            error = null;
            // A null or empty vial passes without reading the configuration.
            if (string.IsNullOrEmpty(vial))
            {
                // everything is valid because the vial is unknown
                // if the vial is unknown the validation by the injector plug-in is skipped
                return success;
            }

            try
            {
                // Nullable maximum; when it is null, the lifted comparison below is false, so
                // every numeric vial passes the range check.
                int? maxVials = configDataObject.GetMaxVial();

                // vial is an integer
                int vialNumber;
                // TryParse leaves vialNumber at 0 on failure, so the range check that follows does
                // not overwrite this error.
                if (!int.TryParse(vial, out vialNumber))
                {
                    error = String.Format("Not a valid position number (1 - {0}).", maxVials);
                    success = false;
                }

                // Example: with a maximum of 12, "15" fails with "Not a valid position for this
                // rack (1 - 12)." and "7" passes.
                if (vialNumber > maxVials)
                {
                    error = String.Format("Not a valid position for this rack (1 - {0}).", maxVials);
                    success = false;
                }

                // Successes are logged at the DEG level and failures at the INT level.
                Debug.Log(success ? (int)LogLevelEnum.DEG : (int)LogLevelEnum.INT,
                          string.Format("injectorID={0}, vial={1}, error={2}, result={3}", injectorID, vial, error,
                          success));
            }
            catch (Exception ex)
            {
                // An exception thrown while reading the maximum or checking the vial makes the
                // result false.
                Debug.LogError((int)LogLevelEnum.INT, ex.Message);
                success = false;
            }

            return success;
        }

        public bool IncrementVial(string injectorID, string currentVial, int incrementBy, out string nextVial)
        {
            Debug.Log((int)LogLevelEnum.INT,
                      string.Format("injectorID = {0}, currentVial = {1}, incrementBy = {2} ", injectorID, currentVial,
                                    incrementBy));
            bool success = false;
            nextVial = null;

            int? maxVials = configDataObject.GetMaxVial();
            int vialNumber;
            // A non-numeric current vial fails with nextVial left null.
            if (!int.TryParse(currentVial, out vialNumber))
            {
                Debug.LogError((int)LogLevelEnum.INT, "currentVial in not numeric");
            }
            else
            {
                int oldIndex = vialNumber;
                // Example: current "5" plus 3 gives 8; with a maximum of 10 this returns true and
                // "8", with a maximum of 7 it returns false and null.
                int newIndex = oldIndex + incrementBy;
                // A null maximum makes this comparison false, so no vial can be incremented
                // without one.
                if (newIndex <= maxVials)
                {
                    success = true;
                    nextVial = newIndex.ToString();
                    Debug.Log((int) LogLevelEnum.INT, "nextVial = " + nextVial);
                }
                else
                    Debug.Log((int)LogLevelEnum.INT, string.Format("nextVial {0} exceeds max vials {1}", newIndex, maxVials));
            }
            return success;
        }

        public void GetValidVialDescription(string injectorID, out string shortLabel, out string completeMessage)
        {
            Debug.Log((int)LogLevelEnum.INT, string.Empty);
            // currently there is no speical valid vial info
            // no sepcial labels
            shortLabel = null;
            // No vial labels or messages are offered.
            completeMessage = null;
        }

        #endregion

        #region IRCProcessIFOverlap Members

        public bool CurrentSettingsSupportOverlap()
        {
            Debug.Log((int)LogLevelEnum.INT, string.Empty);
            // Hardware overlapping is always supported
            return true;
        }
        #endregion

        #region IRCProcessIFAnalyticalResults Members

        public void GetAnalyticalResultsRunInfo(int resultNumber, out IRCAnalyticalResultRunInfo resultRunInfo)
        {
            Debug.Log((int)LogLevelEnum.INT, string.Format("resultNumber={0}", resultNumber));
            // The same run info object is returned for every result number, which is only logged.
            resultRunInfo = new AnalyticalResultRunInfo("ADVANCED_RUN_INFORMATION", true, "Run Info", "Run Info Description");
        }

        #endregion
    }
}
