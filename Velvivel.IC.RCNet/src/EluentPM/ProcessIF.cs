/*
 * Answers the host's process-interface calls for an eluent device by holding three data objects:
 * configuration, method and pretreat. Each Set method replaces its object by deserializing XML,
 * and the Get, formatting and audit-trail methods serialize or compare them. The method object is
 * also registered with the single "method" resource provider that GetResourceInterface hands out.
 * Setting the method recomputes DeviceRunTimeInSeconds, which the aux trace info reports. Until
 * SetConfigSettings runs, reports and trace info use the configuration object built at
 * construction. Vial, volume, consistency and validation calls return fixed answers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Agilent.RapidControl.AnalyticalResults;
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.KeyValueInterfaces;
using Agilent.RapidControl.ProcessInterfaces;
using Agilent.RapidControl.ResourceInterfaces;
using Agilent.RapidControl.SampleExtensionInterfaces;
using Agilent.RapidControl.Types;
using Velvivel.IC.RCNet.Helper;
using static Velvivel.IC.RCNet.TTEditor.TimeTableUI;
using Velvivel.IC.RCNet.ResourceProvider;
using Velvivel.IC.RCNet.EluentPM.RunTimeEventArgs;
using log4net;
using Debug = Velvivel.IC.RCNet.Helper.Debug;

#pragma warning disable 67

namespace Velvivel.IC.RCNet.EluentPM
{
    public class ProcessIF : 
        IRCProcessIFFormatMethodSettingsXML,
        IRCProcessIFMethod,
        IRCProcessIFBaseEvents,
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
        IRCProcessIFOverlap,
        IRCProcessIFAutosampler,
        IRCProcessIFAnalyticalResults,
        IRCProcessIFSampleExtension
    {
        /// <summary>
        /// The information about the controlled simulated devices.
        /// </summary>
        private readonly IDictionary<string, ResourceProvider.ResourceProvider> resourceProviders;

        /// <summary>
        /// This is the same for every instance. Guid.ToString() gives the lowercase hyphenated form
        /// without braces, and GetDeviceRuntime returns it as the manufacturer device group ID.
        /// </summary>
        private readonly string manufacturerDeviceGroupId = (new Guid("{EBA88CEB-AA82-44F1-9418-1CABDD150546}")).ToString();
        // a created object of type ConfigurationObject
        private ConfigurationObject configDataObject = new ConfigurationObject("config", DeviceControl.DeviceTypeEnum.EluentPM);
        /// <summary>
        /// Method and pretreat start as two separate default objects, so changing one never changes
        /// the other. SetMethodSettings and SetPretreatSettings replace them with freshly
        /// deserialized objects.
        /// </summary>
        private MethodDataObject methodDataObject = MethodDataObject.GetDefaultMethod();
        private MethodDataObject pretreatDataObject = MethodDataObject.GetDefaultMethod();

        /// <summary>
        /// It is derived as RecordingTime × 60 at construction and in SetMethodSettings, so
        /// RecordingTime 15 gives 900. SetDeviceRuntime can also set it directly, and whichever
        /// call ran last wins. GetAuxTraceRunInfo reports it as the trace run time.
        /// </summary>
        public double DeviceRunTimeInSeconds { get; set; }

        #region IRCDevice Members
        /// <summary>
        /// These start with empty delegates, so raising them needs no null check; nothing in this
        /// class raises either event.
        /// </summary>
        public event DriverRequestEventHandler DriverRequest = delegate { };
        public event LogEntryEventHandler LogEntry = delegate { };
        #endregion

        public ProcessIF()
        {
            // resource interfaces for the openChrom to openLab link
            this.resourceProviders = new Dictionary<string, ResourceProvider.ResourceProvider>
                                    {
                                        {"method", new ResourceProvider.ResourceProvider("method")}
                                    };
            // Registers the initial method object. SetMethodSettings later replaces the field with
            // a new object and registers that one.
            this.resourceProviders["method"].Register(this.methodDataObject);
            // The handler is attached once, to the provider rather than the method object. The
            // provider is never replaced, so the handler stays attached when SetMethodSettings
            // registers a new method object.
            this.resourceProviders["method"].Changed += this.MethodProviderChanged;

            // The default method's RecordingTime seeds the run time, so trace info has a value
            // before any method is set.
            DeviceRunTimeInSeconds = this.methodDataObject.RecordingTime * 60;
        }
        #region IRCProcessIFMethodResolution Members

        /// <summary>
        /// Modify the old method to match new revisions of the instrument.  Acquisition
        /// "calls" this function whenever this instrument is driven in origin = 3, 1007, 1008 (Intelligent Data
        /// I/O, manual run, Online Recal).
        /// </summary>
        /// <param name="oldMethod">old settings</param>
        /// <param name="resolvedMethod">updated settings to match to new revisions of the instrument</param>
        public void AutomaticallyResolveMethod(string oldMethod, out string resolvedMethod)
        {
            // Old methods are accepted unchanged; the resolved text is the same string.
            resolvedMethod = oldMethod;
        }

        #endregion

        #region IRCProcessIFPretreatResolution Members

        /// <summary>
        /// Resolve the method pointed to by the pretreatment SLC file
        /// </summary>
        /// <param name="xmlOldPretreat">the old method pointed to by the pretreat SLC file</param>
        /// <param name="xmlResolvedPretreat">the resolved method pointed to by the pretreat SLC file</param>
        public void AutomaticallyResolvePretreat(string xmlOldPretreat, out string xmlResolvedPretreat)
        {
            // Pretreat text passes through unchanged, as methods do.
            xmlResolvedPretreat = xmlOldPretreat;
        }

        #endregion

        #region IRCProcessIFOverlap Members

        public bool CurrentSettingsSupportOverlap()
        {
            Debug.Log(1, string.Empty);

            // if we don't return true, "Synchronous Techniques" cannot be configured
            return true;
        }
        #endregion  
        #region IRCProcessIFFormatMethodSettingsXML Members

        /// <summary>
        /// The method report includes the configuration and the time table. Reporting uses the
        /// EluentPM device type.
        /// </summary>
        public string FormatMethodSettingsXML()
        {
            return ReportingHelper2.CreateReportingXml<MethodDataObject>(
                Velvivel.IC.RCNet.TTEditor.TimeTableUI.DeviceType.EluentPM,
                "IC",
                this.configDataObject,
                this.methodDataObject,
                this.methodDataObject.TimeTableMethod);
        }

        #endregion

        #region IRCProcessIFFormatPretreatSettingsXML Members

        public string FormatPretreatSettingsXML()
        {
            // Unlike the method report, this one uses ReportingHelper with only the configured
            // device name and the pretreat object. No configuration object or time table is
            // included.
            return ReportingHelper.CreateReportingXml<MethodDataObject>(
                "IC",
                this.configDataObject.DeviceName,
                this.pretreatDataObject);
        }
        #endregion        
        #region IRCProcessIFAnalyticalResults Members

        public void GetAnalyticalResultsRunInfo(int resultNumber, out IRCAnalyticalResultRunInfo resultRunInfo)
        {
            // resultNumber is only logged; every result number gets the same run info below.
            Debug.Log(1, string.Format("resultNumber={0}", resultNumber));

            // call method that creates AnalyticalResultRunInfo 
            // the identifier could be used to get an instance of the class from the the Process Server engine
            resultRunInfo = new AnalyticalResultRunInfo(
                /* identifier= */ "ADVANCED_RUN_INFORMATION",
                /* showInAcquisition= */ true,
                /* name= */ "Run Info",
                /* description= */ "Run Info Description");
        }

        #endregion

        #region IRCProcessIFAuxTrace Members

        public void GetAuxTraceRunInfo(int traceNumber, out IRCAuxTraceRunInfo auxTraceRunInfo)
        {
            // Per-trace values are looked up in the current configuration by traceNumber, and the
            // run time comes from DeviceRunTimeInSeconds. Every other field, including scaling, is
            // identical for all traces.
            Debug.Log(1, string.Empty);

            // call method that creates AuxTraceRunInfo 
            auxTraceRunInfo = new AuxTraceRunInfoHelper()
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
                PostRunACQ = new TraceRunInfoPostRunACQHelper()
                {
                    ClearData = false,
                    EnablePostRunACQ = false
                },
                AdjustRunTime = false,
                Scaling = new TraceRunInfoScalingHelper()
                {
                    TraceMaxScaleRange = 32,
                    TraceMinScaleRange = 30,
                    TraceScaleType = 2, //(1 = linear; 2 = proportional; 3 = logarithmic)
                },
            };
        }

        #endregion

        #region IRCProcessIFChromTrace Members

        public void GetChromTraceRunInfo(int traceNumber, out IRCChromTraceRunInfo chromTraceRunInfo)
        {
            // There are no chromatogram traces: every trace number gets null.
            chromTraceRunInfo = null;
        }

        #endregion

        #region IRCProcessDeviceGroupRuntime Members

        public void GetDefaultMethodSettings(out string xmlMethodSettings)
        {
            // A fresh default object is built on each call, so the result never reflects the
            // current method. The pretreat default below is the same default method.
            SerializableHelper.GetXml(MethodDataObject.GetDefaultMethod(), out xmlMethodSettings);
        }

        public void GetDefaultPretreatSettings(out string pretreatSettings)
        {
            SerializableHelper.GetXml(MethodDataObject.GetDefaultMethod(), out pretreatSettings);
        }

        public void GetDefaultVial(string injectorID, out string vial)
        {
            Debug.Log(1, string.Empty);

            // No default vial is offered for any injector.
            vial = null;
        }

        public void GetDefaultVolume(string injectorID, out double volume, out string volumeUnits)
        {
            Debug.Log(1, string.Empty);

            volume = 0.0;
            volumeUnits = null;
        }

        public double GetDeviceMaximumRunTime()
        {
            // Int32.MaxValue is widened to double, giving 2147483647 as the maximum run time.
            return Int32.MaxValue;
        }

        public void GetDeviceRuntime(out double deviceRuntime, out string manufacturerDeviceGroupID)
        {
            // This reports zero regardless of DeviceRunTimeInSeconds or SetDeviceRuntime, paired
            // with the fixed group ID.
            deviceRuntime = 0;
            manufacturerDeviceGroupID = this.manufacturerDeviceGroupId;
        }

        public void GetMethodSettings(out string xmlMethodSettings)
        {
            SerializableHelper.GetXml(this.methodDataObject, out xmlMethodSettings);
        }

        public string GetMethodSettingsAuditTrailXML(string xmlOldSettings, string xmlNewSettings)
        {
            // Both texts are deserialized before anything is compared. If either fails,
            // RCFatalException is thrown and no audit trail is produced.
            MethodDataObject oldSettings;
            if (!SerializableHelper.SetXml(out oldSettings, xmlOldSettings))
            {
                throw new RCFatalException("old method settings are invalid. could not create the audittrail");
            }
            MethodDataObject newSettings;
            if (!SerializableHelper.SetXml(out newSettings, xmlNewSettings))
            {
                throw new RCFatalException("new method settings are invalid. could not create the audittrail");
            }

            // The method trail also compares the two time tables, while the pretreat trail
            // compares only the objects.
            return AuditTrailHelper.CreateMethodAuditTrailXml(
                		Velvivel.IC.RCNet.TTEditor.TimeTableUI.DeviceType.EluentPM,  
                        oldSettings, newSettings, 
                        oldSettings.TimeTableMethod, newSettings.TimeTableMethod);
        }

        public void GetPretreatSettings(out string pretreatSettings)
        {
            SerializableHelper.GetXml(this.pretreatDataObject, out pretreatSettings);
        }

        public string GetPretreatSettingsAuditTrailXML(string xmlOldPretreatSettings, string xmlNewPretreatSettings)
        {
            // This follows the same deserialize-then-compare order as the method audit trail, but
            // without time tables.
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
                // The identifier is first mapped through GetCompatibleResourceInterfaceId, and the
                // dictionary holds only the "method" key. Every other identifier yields null, and
                // so does any exception from the mapping or lookup.
                resources = this.resourceProviders.TryGetValue(ResourceProvider.ResourceProvider.GetCompatibleResourceInterfaceId(identifier), out resourceProvider) ? resourceProvider : null;
            }
            catch (Exception)
            {
                resources = null;
            }
        }

        public void GetValidVialDescription(string injectorID, out string shortLabel, out string completeMessage)
        {
            Debug.Log(1, string.Empty);

            shortLabel = null;
            completeMessage = null;
        }

        public void GetValidVolumeDescription(string injectorID, out string shortLabel, out string completeMessage)
        {
            Debug.Log(1, string.Empty);

            shortLabel = null;
            completeMessage = null;
        }

        public bool IncrementVial(string injectorID, string currentVial, int incrementBy, out string nextVial)
        {
            Debug.Log(1, string.Empty);

            // Vial incrementing is not supported: the result is false with no next vial.
            nextVial = null;
            return false;
        }

        public EConsistentMethod IsConsistentMethod(string methodSettings, out string inconsistencies)
        {
            // nothing to do here, because nothing can be inconsistent
            inconsistencies = string.Empty;

            // return Consistent so that acquisition continues
            return EConsistentMethod.Consistent;
        }

        public EConsistentPretreat IsConsistentPretreat(string xmlPretreatSettings, out string inconsistencies)
        {
            // nothing to do here, because nothing can be inconsistent
            inconsistencies = string.Empty;

            // return Consistent so that acquisition continues
            return EConsistentPretreat.Consistent;
        }

        public bool IsOKToExit(string status, out string whyNot)
        {
            whyNot = string.Empty;

            // if we return False, RapidControl will not terminate the application
            return true;
        }

        public void SetConfigSettings(string xmlConfigSettings)
        {
            Helper.Debug.Log(1, xmlConfigSettings);

            // The field itself is the out argument. If SetXml returns false, the field has already
            // been overwritten with whatever SetXml assigned before the exception is thrown. Later
            // report and aux trace calls read this object.
            if (!SerializableHelper.SetXml(out this.configDataObject, xmlConfigSettings))
            {
                throw new RCFatalException("configuration settings are invalid. could not set the configuration settings");
            }
        }

        public void SetDeviceRuntime(double deviceRuntime)
        {
            // This overrides the value derived from the method until the next SetMethodSettings
            // call.
            DeviceRunTimeInSeconds = deviceRuntime;
        }

        public void SetMethodSettings(string xmlMethodSettings)
        {
            // As with the configuration, the field is the out argument and is replaced even when
            // SetXml reports failure.
            if (!SerializableHelper.SetXml(out this.methodDataObject, xmlMethodSettings))
            {
                throw new RCFatalException("method settings are invalid. could not create the method");
            }
            // ResourceId is set to "method" so that the new object matches the provider key it is
            // registered under.
            this.methodDataObject.ResourceId = "method";
            // Registering the new object makes the provider serve it in place of the one
            // registered earlier.
            this.resourceProviders["method"].Register(this.methodDataObject);
            // For example, RecordingTime 2.5 gives 150 seconds.
            DeviceRunTimeInSeconds = this.methodDataObject.RecordingTime * 60;
        }

        public void SetPretreatSettings(string xmlPretreatSettings)
        {
            // Pretreat settings are only stored: they are not registered with a provider and do
            // not change the run time.
            if (!SerializableHelper.SetXml(out this.pretreatDataObject, xmlPretreatSettings))
            {
                throw new RCFatalException("Pretreat settings are invalid. could not create the pretreat");
            }
        }

        public bool ValidateEntireMethod()
        {
            // nothing to do here, because we can adjust all the parameters we use
            return true;
        }

        public bool ValidateInjectionVolume(string injectorID, double vialVolume, string vial, out string error)
        {
            Debug.Log(1, string.Format("injectorID={0}, vialVolume={1}, vial={2}", injectorID, vialVolume, vial));

            error = null;
            return true;
        }

        public IRCSampleExtensionValidationResult ValidateSampleExtensionValues(IRCKeyValue[] sampleExtensionValues, out IRCSampleExtensionValidationResult[] validationResults)
        {
            // Any input, including an empty array, gets no per-value results and a null overall
            // result.
            validationResults = new IRCSampleExtensionValidationResult[0];
            return null;
        }

        public bool ValidateVial(string injectorID, string vial, out string error)
        {
            Debug.Log(1, string.Empty);

            error = null;
            return true;
        }
        #endregion

        private void MethodProviderChanged()
        {
            string methodSettings;
            SerializableHelper.GetXml(methodDataObject, out methodSettings);
        }
    }
}
