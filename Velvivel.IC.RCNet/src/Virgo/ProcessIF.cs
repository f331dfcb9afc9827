/*
 * Implements the RapidControl process interfaces for a Virgo ion chromatography device group,
 * keeping three state objects: the instrument configuration, the current method and the pretreat
 * settings. The host pushes each one in as XML through the Set methods and reads it back through
 * the Get and Format methods, all via SerializableHelper. Report and audit-trail XML is built from
 * these objects plus the method's time table. Trace run info combines per-trace data from the
 * configuration with acquisition data from the method, and uses a run time in seconds derived from
 * the method's RecordingTime. The current method object is also published through a resource
 * provider under the "method" key, and SetMethodSettings registers each newly loaded method with
 * it.
 */
namespace Velvivel.IC.RCNet.Virgo
{
    #region Namespace ...
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;

    using Agilent.RapidControl;
    using Agilent.RapidControl.ProcessInterfaces;
    using Agilent.RapidControl.ResourceInterfaces;

    using Velvivel.IC.RCNet.Helper;
    using Velvivel.IC.RCNet.Virgo.DoseIn;
    using Velvivel.IC.RCNet.Virgo.Method;
    using Velvivel.IC.RCNet.Virgo.Regeneration;
    using Agilent.RapidControl.Types;
    using Velvivel.IC.Method.Instruments.Modules;
    using System.Linq;
    using Agilent.RapidControl.DataInterfaces;
    using Velvivel.IC.Method.Instruments.MSBDevices;

    using Velvivel.IC.RCNet.TTEditor;
    using System.Diagnostics;
    using Agilent.RapidControl.AnalyticalResults;

    using Debug = Velvivel.IC.RCNet.Helper.Debug;
    using ConfigurationObject = Velvivel.IC.RCNet.ConfigurationObject;

    #endregion

    /// <summary>
    /// One object serves every interface in the list, so all of them share the configuration,
    /// method, pretreat and run-time state held in the fields below.
    /// </summary>
    public class ProcessIF : Agilent.RapidControl.ProcessInterfaces.IRCProcessIFFormatMethodSettingsXML, // interface for formatting and displaying run info
                             Agilent.RapidControl.ProcessInterfaces.IRCProcessIFMethod, // interface for dealing with method settings, must be implemented
                             Agilent.RapidControl.ProcessInterfaces.IRCProcessIFBase, // interface for dealing with run times, must be implemented
                             Agilent.RapidControl.ProcessInterfaces.IRCProcessIFBaseEvents, // interface for services, services are used to perform asynchronous functionality's
                             Agilent.RapidControl.ProcessInterfaces.IRCProcessIFMethodSettingsAuditTrailXML, // interface for dealing with the method audit trail
                             Agilent.RapidControl.ProcessInterfaces.IRCProcessIFMethodResolution, // interface for dealing with method version control
                             Agilent.RapidControl.ProcessInterfaces.IRCProcessIFFormatPretreatSettingsXML, // interface for formatting and displaying run info
                             Agilent.RapidControl.ProcessInterfaces.IRCProcessIFPretreat, // interface for dealing with pretreat settings, must be implemented
                             Agilent.RapidControl.ProcessInterfaces.IRCProcessIFPretreatSettingsAuditTrailXML, // interface for dealing with the pretreat audit trail
                             Agilent.RapidControl.ProcessInterfaces.IRCProcessIFPretreatResolution, // interface for dealing with pretreat version control
                             IRCProcessIFChromTrace, // interface for dealing with chromatographic (detector) traces, must be implemented
                             IRCProcessDeviceGroupRuntime, // interface for dealing with the runtime of a device group
                             IRCProcessIFAuxTrace, // interface for dealing with auxillary traces
                             IRCResourcesProvider,
                             IRCProcessIFOverlap, // interface for dealing with overlap related stuff
                             IRCProcessIFAutosampler,
                             IRCProcessIFAnalyticalResults,
                             Agilent.RapidControl.SampleExtensionInterfaces.IRCProcessIFSampleExtension
    {
        public ProcessIF()
        {
            // The literal key "method" equals METHOD_GROUP_NAME, which is why the lookups by the
            // constant below and in SetMethodSettings find this entry.
            this.resourceProviders = new Dictionary<string, ResourceProvider.ResourceProvider>
                                  {
                                      { "method", new ResourceProvider.ResourceProvider(METHOD_GROUP_NAME) }
                                  };

            // The provider receives the default method object created in the field initializer. A
            // later SetMethodSettings writes a new object into the methodDataObject field and
            // registers that new object with the provider.
            this.resourceProviders[METHOD_GROUP_NAME].Register(this.methodDataObject);
            // After this subscription, MethodProviderChanged runs whenever the provider raises
            // Changed.
            this.resourceProviders[METHOD_GROUP_NAME].Changed += this.MethodProviderChanged;

            // Field initializers run before the constructor body, so this reads the default
            // method's RecordingTime and multiplies it by 60; for example, a RecordingTime of 10
            // gives 600.
            this.DeviceRunTimeInSeconds = this.methodDataObject.RecordingTime * 60;
        }

        // Maps a resource interface id to its provider. The constructor adds only the "method"
        // entry, so GetResourceInterface resolves nothing else.
        private readonly IDictionary<string, ResourceProvider.ResourceProvider> resourceProviders;
        // Guid.ToString() uses the default "D" format, so the braced upper-case constant becomes a
        // lower-case hyphenated string without braces.
        private readonly string manufacturerDeviceGroupId = new Guid(VIRGO_DEVICEGROUP_MANUFACTURER_GUID).ToString();

        // Starts as a Virgo configuration named "config" and is replaced by SetConfigSettings; the
        // trace, detector and module helpers all read from it.
        private ConfigurationObject configDataObject = new ConfigurationObject("config", DeviceControl.DeviceTypeEnum.Virgo);
        private MethodDataObject methodDataObject = MethodDataObject.GetDefaultMethod();
        // Pretreat settings share the MethodDataObject type and default with the method, but they
        // are never registered with the resource provider and never affect the run time.
        private MethodDataObject pretreatDataObject = MethodDataObject.GetDefaultMethod();

        // Written by the constructor, SetMethodSettings and SetDeviceRuntime, and reported as
        // RunTime in both trace run infos. GetDeviceRuntime does not read it.
        public double DeviceRunTimeInSeconds
        {
            get;
            set;
        }

        // Starting with an empty delegate means raising the event needs no null check, even when
        // nobody has subscribed.
        public event Agilent.RapidControl.Types.DriverRequestEventHandler DriverRequest = delegate { };

        public event Agilent.RapidControl.Types.LogEntryEventHandler LogEntry = delegate { };

        // Resolution is the identity: the old method XML is handed back unchanged.
        public void AutomaticallyResolveMethod(string oldMethod, out string resolvedMethod)
        {
            resolvedMethod = oldMethod;
        }

        // Like method resolution, this returns the input XML unchanged.
        public void AutomaticallyResolvePretreat(string xmlOldPretreat, out string xmlResolvedPretreat)
        {
            xmlResolvedPretreat = xmlOldPretreat;
        }

        // Report XML for the method is built by ReportingHelper2 with the Virgo device type and
        // includes the current configuration and the method's time table.
        public string FormatMethodSettingsXML()
        {
            return ReportingHelper2.CreateReportingXml<MethodDataObject>(
                        TTEditor.TimeTableUI.DeviceType.Virgo,
                        "IC",
                        this.configDataObject,
                        this.methodDataObject,
                        this.methodDataObject.TimeTableMethod);
        }

        // Pretreat reports use the older ReportingHelper with only the configured device name, so
        // they contain no time table.
        public string FormatPretreatSettingsXML()
        {
            return ReportingHelper.CreateReportingXml<MethodDataObject>("IC", this.configDataObject.DeviceName, this.pretreatDataObject);
        }

        // Per-trace names, signal ids, indices and axis data come from the configuration, keyed by
        // traceNumber; the sample frequency comes from the current method; post-run acquisition
        // and run-time adjustment are switched off.
        public void GetAuxTraceRunInfo(int traceNumber, out IRCAuxTraceRunInfo auxTraceRunInfo)
        {
            Debug.Log(1, string.Empty);

            auxTraceRunInfo = new AuxTraceRunInfoHelper
                        {
                            DetectorName = this.configDataObject.GetAuxSignalDetectorName(traceNumber),
                            DeviceShortName = this.configDataObject.GetAuxSignalPrefix(traceNumber),
                            DetectorPositionID = this.configDataObject.DetectorPositionID,
                            SignalIndex = this.configDataObject.GetAuxSignalIndex(traceNumber),
                            YAxisMult = this.configDataObject.GetAuxYAxisMultiplier(traceNumber),
                            YAxisTitle = this.configDataObject.GetAuxYAxisTitle(traceNumber),
                            RunTime = this.DeviceRunTimeInSeconds,
                            SignalID = this.configDataObject.GetAuxSignalID(traceNumber),
                            TraceName = this.configDataObject.GetAuxTraceName(traceNumber),
                            SampleFreq = this.methodDataObject.GetAuxSampleFrequency(traceNumber),
                            PostRunACQ = new TraceRunInfoPostRunACQHelper
                                        {
                                            ClearData = false,
                                            EnablePostRunACQ = false
                                        },
                            AdjustRunTime = false,
                            Scaling = new TraceRunInfoScalingHelper
                                        {
                                            TraceMaxScaleRange = 32.0,
                                            TraceMinScaleRange = 30.0,
                                            TraceScaleType = 2
                                        },
                        };
        }

        // Builds chromatogram trace info. The Acquire flag depends on a time-table configuration
        // snapshot assembled from the current instrument configuration.
        public void GetChromTraceRunInfo(int traceNumber, out IRCChromTraceRunInfo chromTraceRunInfo)
        {
            Debug.Log(1, string.Format("traceNumber={0}", traceNumber));
            try
            {
                // The opening and closing Trace.Write markers bracket the work, so a missing
                // closing marker in the trace output shows that this method threw.
                Trace.Write("{ RCNetSampleDetectorDriver - ProcessIF::GetChromTraceRunInfo{");

                // The snapshot is rebuilt on every call. Building it parses the Regeneration and
                // DoseIn XML once for each MSB device and looks up the instrument definition three
                // times. MaxVial is fixed at 0.
                TTEditor.ConfigurationObject configurationObject = new TTEditor.ConfigurationObject
                {
                    MsbDevices = this.GetMsbDevices(),
                    Detectors = this.GetDetectors(),
                    MaxVial = 0,
                    InjectorsCount = this.InjectorsCount(),
                    PeristalticPumpsCount = this.PeristalticPumpsCount(),
                    MSMCount = this.MSMCount()
                };

                // IsEquidistant, RunDelayTime, SampleFreq and the single-injection association are
                // fixed; only the names, ids, axis data, integrability and Acquire vary with
                // traceNumber.
                chromTraceRunInfo = new ChromTraceRunInfoHelper
                {
                    DetectorName = this.configDataObject.GetChromSignalDetectorName(traceNumber),
                    DeviceShortName = this.configDataObject.GetChromSignalPrefix(traceNumber),
                    DetectorPositionID = this.configDataObject.DetectorPositionID,
                    SignalIndex = this.configDataObject.GetChromatogramSignalIndex(traceNumber),
                    YAxisMult = this.configDataObject.GetChromatogramYAxisMultiplier(traceNumber),
                    YAxisTitle = this.configDataObject.GetChromatogramYAxisTitle(traceNumber),
                    IsEquidistant = false,
                    IsIntegrable = this.configDataObject.GetChromatogramIsIntegrable(traceNumber),
                    RunTime = this.DeviceRunTimeInSeconds,
                    RunDelayTime = 0,
                    SignalID = this.configDataObject.GetChromatogramSignalID(traceNumber),
                    Acquire = this.methodDataObject.GetChromatogramTraceAcquire(this.configDataObject.GetChromatogramSignalID(traceNumber), configurationObject),
                    TraceName = this.configDataObject.GetChromatogramTraceName(traceNumber),
                    SampleFreq = 10.0, // hard coded value for the time being
                    PostRunACQ =
                        new TraceRunInfoPostRunACQHelper
                        {
                            ClearData = false,
                            EnablePostRunACQ = false
                        },
                    SignalAssociation = ChromTraceRunInfoSignalAssociationHelper.SingleInjectionAssociation
                };
                Trace.Write("{ RCNetSampleDetectorDriver - ProcessIF::GetChromTraceRunInfo}");
            }
            catch (Exception e)
            {
                // The full exception text is logged, then the bare throw rethrows it with its
                // original stack trace, skipping the closing trace marker.
                Debug.LogError(1, string.Format("{0}", e));
                throw;
            }
        }

        // Serializes a fresh default method rather than the current one, so earlier
        // SetMethodSettings calls do not change the result.
        public void GetDefaultMethodSettings(out string xmlMethodSettings)
        {
            SerializableHelper.GetXml(MethodDataObject.GetDefaultMethod(), out xmlMethodSettings);
        }

        // Pretreat defaults come from the same default MethodDataObject as method defaults.
        public void GetDefaultPretreatSettings(out string pretreatSettings)
        {
            SerializableHelper.GetXml(MethodDataObject.GetDefaultMethod(), out pretreatSettings);
        }

        // The 99999 returned here is the same upper bound that SetDeviceRuntime rejects.
        public double GetDeviceMaximumRunTime()
        {
            return 99999;
        }

        // The runtime is recomputed from the method's RecordingTime times 60, so a value stored by
        // SetDeviceRuntime is not reported here.
        public void GetDeviceRuntime(out double deviceRuntime, out string manufacturerDeviceGroupID)
        {
            deviceRuntime = this.methodDataObject.RecordingTime * 60;
            manufacturerDeviceGroupID = this.manufacturerDeviceGroupId;
        }

        public void GetMethodSettings(out string xmlMethodSettings)
        {
            SerializableHelper.GetXml(this.methodDataObject, out xmlMethodSettings);
        }

        // Both XML strings must deserialize. The old settings are checked first, so when both are
        // invalid the error names the old ones. The audit trail also compares the two time tables.
        public string GetMethodSettingsAuditTrailXML(string xmlOldSettings, string xmlNewSettings)
        {
            MethodDataObject oldMethodDataObject;
            if (!SerializableHelper.SetXml(out oldMethodDataObject, xmlOldSettings))
            {
                throw new RCFatalException("old method settings are invalid. could not create the audittrail");
            }

            MethodDataObject newMethodDataObject;
            if (!SerializableHelper.SetXml(out newMethodDataObject, xmlNewSettings))
            {
                throw new RCFatalException("new method settings are invalid. could not create the audittrail");
            }

            return AuditTrailHelper.CreateMethodAuditTrailXml(
                        TTEditor.TimeTableUI.DeviceType.Virgo,
                        oldMethodDataObject,
                        newMethodDataObject,
                        oldMethodDataObject.TimeTableMethod,
                        newMethodDataObject.TimeTableMethod);
        }

        public void GetPretreatSettings(out string pretreatSettings)
        {
            SerializableHelper.GetXml(this.pretreatDataObject, out pretreatSettings);
        }

        // Same validation order as the method audit trail, but the comparison uses the generic
        // helper and includes no time tables.
        public string GetPretreatSettingsAuditTrailXML(string xmlOldPretreatSettings, string xmlNewPretreatSettings)
        {
            MethodDataObject oldPretreatDataObject;
            if (!SerializableHelper.SetXml(out oldPretreatDataObject, xmlOldPretreatSettings))
            {
                throw new RCFatalException("old Pretreat settings are invalid. could not create the audittrail");
            }

            MethodDataObject newPretreatDataObject;
            if (!SerializableHelper.SetXml(out newPretreatDataObject, xmlNewPretreatSettings))
            {
                throw new RCFatalException("new Pretreat settings are invalid. could not create the audittrail");
            }

            return AuditTrailHelper.CreateAuditTrailXml(oldPretreatDataObject, newPretreatDataObject);
        }

        // The identifier is first normalized by GetCompatibleResourceInterfaceId and then looked
        // up. An unknown id, or any exception during the lookup, yields null instead of an error.
        public void GetResourceInterface(string identifier, out IRCResources resources)
        {
            try
            {
                ResourceProvider.ResourceProvider resource;
                resources = this.resourceProviders.TryGetValue(ResourceProvider.ResourceProvider.GetCompatibleResourceInterfaceId(identifier), out resource)
                         ? resource
                         : null;
            }
            catch (Exception)
            {
                resources = null;
            }
        }


        // Every method is reported as consistent with no inconsistency text; the XML argument is
        // not inspected.
        public Agilent.RapidControl.ProcessInterfaces.EConsistentMethod IsConsistentMethod(string methodSettings, out string inconsistencies)
        {
            inconsistencies = string.Empty;
            return Agilent.RapidControl.ProcessInterfaces.EConsistentMethod.cmConsistent;
        }

        // Pretreat settings are likewise always reported as consistent.
        public Agilent.RapidControl.ProcessInterfaces.EConsistentPretreat IsConsistentPretreat(string xmlPretreatSettings, out string inconsistencies)
        {
            inconsistencies = string.Empty;
            return Agilent.RapidControl.ProcessInterfaces.EConsistentPretreat.cpConsistent;
        }

        // Exit is never refused.
        public bool IsOKToExit(string status, out string whyNot)
        {
            whyNot = string.Empty;
            return true;
        }

        // The raw configuration XML is logged before parsing. Because SetXml writes straight into
        // the field through an out parameter, the previous configuration is replaced even when
        // parsing fails and the exception is thrown.
        public void SetConfigSettings(string xmlConfigSettings)
        {
            Debug.Log(1, xmlConfigSettings);
            if (!SerializableHelper.SetXml(out this.configDataObject, xmlConfigSettings))
            {
                throw new RCFatalException("configuration settings are invalid. could not set the configuration settings");
            }
        }

        // Inputs below 0.01 or at least 99999 are replaced by 5.99994e+06, which equals 99999 ×
        // 60. For example, 0 or 99999 stores 5999940, while 120 stores 120 unchanged.
        public void SetDeviceRuntime(double deviceRuntime)
        {
            if (deviceRuntime < 0.01 || deviceRuntime >= 99999)
            {
                this.DeviceRunTimeInSeconds = 5.99994e+06;
                return;
            }

            this.DeviceRunTimeInSeconds = deviceRuntime;
        }

        // As with configuration, the out parameter overwrites the current method before the check,
        // so a failed parse still replaces it.
        public void SetMethodSettings(string xmlMethodSettings)
        {
            if (!SerializableHelper.SetXml(out this.methodDataObject, xmlMethodSettings))
            {
                throw new RCFatalException("method settings are invalid. could not create the method");
            }

            // ResourceId is set before registration so the provider sees the new object under the
            // "method" id. The run time is then recomputed from the new RecordingTime, overriding
            // any earlier SetDeviceRuntime value.
            this.methodDataObject.ResourceId = METHOD_GROUP_NAME;
            this.resourceProviders[METHOD_GROUP_NAME].Register(this.methodDataObject);

            this.DeviceRunTimeInSeconds = this.methodDataObject.RecordingTime * 60;
        }

        // Only the field is replaced; unlike SetMethodSettings, there is no provider registration
        // and no run-time update.
        public void SetPretreatSettings(string xmlPretreatSettings)
        {
            if (!SerializableHelper.SetXml(out this.pretreatDataObject, xmlPretreatSettings))
            {
                throw new RCFatalException("Pretreat settings are invalid. could not create the pretreat");
            }
        }

        // Whole-method validation always succeeds.
        public bool ValidateEntireMethod()
        {
            return true;
        }

        // Reports no per-value results (an empty array) and a null overall result, whatever values
        // are passed in.
        public Agilent.RapidControl.SampleExtensionInterfaces.IRCSampleExtensionValidationResult ValidateSampleExtensionValues(
                    Agilent.RapidControl.KeyValueInterfaces.IRCKeyValue[] sampleExtensionValues,
                    out Agilent.RapidControl.SampleExtensionInterfaces.IRCSampleExtensionValidationResult[] validationResults)
        {
            validationResults = new Agilent.RapidControl.SampleExtensionInterfaces.IRCSampleExtensionValidationResult[0];
            return null;
        }

        // Provides no default injection volume: the volume is 0 and the unit is null for every
        // injector.
        public void GetDefaultVolume(string injectorID, out double volume, out string volumeUnits)
        {
            Debug.Log(1, string.Empty);
            volume = 0.0;
            volumeUnits = null;
        }

        // Any injection volume is accepted and no error text is given.
        public bool ValidateInjectionVolume(string injectorID, double vialVolume, string vial, out string error)
        {
            Debug.Log(1, string.Empty);
            error = null;
            return true;
        }

        // No description is provided for valid volumes; both texts are null.
        public void GetValidVolumeDescription(string injectorID, out string shortLabel, out string completeMessage)
        {
            Debug.Log(1, string.Empty);
            shortLabel = null;
            completeMessage = null;
        }

        // No default vial is suggested.
        public void GetDefaultVial(string injectorID, out string vial)
        {
            Debug.Log(1, string.Empty);
            vial = null;
        }

        // Any vial string is accepted for any injector.
        public bool ValidateVial(string injectorID, string vial, out string error)
        {
            Debug.Log(1, string.Empty);
            error = null;
            return true;
        }

        // Returning false with a null nextVial tells the caller that the vial could not be
        // incremented, for any input.
        public bool IncrementVial(string injectorID, string currentVial, int incrementBy, out string nextVial)
        {
            Debug.Log(1, string.Empty);
            nextVial = null;
            return false;
        }

        // No vial description is provided; both texts are null.
        public void GetValidVialDescription(string injectorID, out string shortLabel, out string completeMessage)
        {
            Debug.Log(1, string.Empty);
            shortLabel = null;
            completeMessage = null;
        }

        // Overlapped injections are always reported as supported, whatever the current settings
        // are.
        public bool CurrentSettingsSupportOverlap()
        {
            Debug.Log(1, string.Empty);
            return true;
        }

        #region Private methods

        // Handler attached in the constructor to the method provider's Changed event; it
        // serializes the current methodDataObject with SerializableHelper.
        private void MethodProviderChanged()
        {
            string xmlMethodSettings;
            SerializableHelper.GetXml(this.methodDataObject, out xmlMethodSettings);
        }

        // Copies each configured detector into the time-table editor's type, turning the numeric
        // Index into a string. An empty detector list gives an empty result.
        private List<TTEditor.InstrumentDetector> GetDetectors()
        {
            List<TTEditor.InstrumentDetector> detectors = new List<TTEditor.InstrumentDetector>();
            foreach (var detector in this.configDataObject.Instrument.Detectors)
            {
                var instrumentDetector = new TTEditor.InstrumentDetector
                {
                    Index = detector.Index.ToString(),
                    Description = detector.Description,
                    Name = detector.Name,
                    Type = detector.Type
                };
                detectors.Add(instrumentDetector);
            }

            return detectors;
        }

        // Copies each configured MSB device into the time-table editor's type and classifies it by
        // its Index.
        private List<TTEditor.InstrumentMsbDevice> GetMsbDevices()
        {
            List<TTEditor.InstrumentMsbDevice> msbDevices = new List<TTEditor.InstrumentMsbDevice>();
            foreach (var device in this.configDataObject.Instrument.MsbDevices)
            {
                var instrumentMsbDevice = new TTEditor.InstrumentMsbDevice
                {
                    Index = device.Index.ToString(),
                    Description = device.Description,
                    Name = device.Name,
                    Type = device.Type,
                    Volume = device.Volume,
                    ConfigurationType = TTEditor.InstrumentMsbDevice.MsbDeviceType.Default
                };

                // Regeneration is checked first, so a device used by both regeneration and a
                // dose-in gradient is marked Regeneration. A device that matches neither keeps
                // Default.
                if (IsPartOfRegeneration(device.Index))
                {
                    instrumentMsbDevice.ConfigurationType = TTEditor.InstrumentMsbDevice.MsbDeviceType.Regeneration;
                }
                else if (IsPartOfDoseInGradient(device.Index))
                {
                    instrumentMsbDevice.ConfigurationType = TTEditor.InstrumentMsbDevice.MsbDeviceType.DoseInGradient;
                }

                msbDevices.Add(instrumentMsbDevice);
            }

            return msbDevices;
        }

        // A null or empty Regeneration string, or missing MSM modules, means no device belongs to
        // regeneration. Otherwise a device matches when a module's DosingDevice has the same
        // Index; modules without a dosing device are skipped. The XML is parsed again on every
        // call.
        private bool IsPartOfRegeneration(int index)
        {
            if (string.IsNullOrEmpty(configDataObject.Instrument.Regeneration))
            {
                return false;
            }

            var regenerationData = RegenerationData.FromXml(this.configDataObject.Instrument.Regeneration);

            if (regenerationData.MsmModules == null)
            {
                return false;
            }

            return
                regenerationData.MsmModules.Any(
                    msmModule => (msmModule.DosingDevice != null && msmModule.DosingDevice.Index == index));
        }

        // Mirrors IsPartOfRegeneration for the DoseIn XML, matching on each gradient module's
        // GradientDosino Index and skipping modules that have none.
        private bool IsPartOfDoseInGradient(int index)
        {
            if (string.IsNullOrEmpty(configDataObject.Instrument.DoseIn))
            {
                return false;
            }

            var doseInData = DoseInData.FromXml(this.configDataObject.Instrument.DoseIn);

            if (doseInData.DoseInGradientData == null)
            {
                return false;
            }

            return
                doseInData.DoseInGradientData.Any(gradientModule => (gradientModule.GradientDosino != null && gradientModule.GradientDosino.Index == index));
        }

        // Counts the modules named exactly "Injector" (case-sensitive) in the instrument
        // definition selected by the configured FirmwareReplyType.
        private int InjectorsCount()
        {
            int count = 0;
            List<InstrumentsInstrumentModulesModule> modules =
                InstrumentConfigurationsHelper.GetInstrumentByFirmwareReplyType(configDataObject.Instrument.FirmwareReplyType).Modules.Module;
            foreach (InstrumentsInstrumentModulesModule module in modules)
            {
                if (module.Name == "Injector")
                {
                    count++;
                }
            }
            return count;
        }

        // Same lookup as InjectorsCount, counting modules named exactly "PerPump".
        private int PeristalticPumpsCount()
        {
            int count = 0;
            List<InstrumentsInstrumentModulesModule> modules =
                InstrumentConfigurationsHelper.GetInstrumentByFirmwareReplyType(configDataObject.Instrument.FirmwareReplyType).Modules.Module;
            foreach (var module in modules)
            {
                if (module.Name == "PerPump")
                {
                    count++;
                }
            }
            return count;
        }

        // Same lookup, counting modules named "Suppressor"; this count is passed to the snapshot
        // as MSMCount.
        private int MSMCount()
        {
            int count = 0;
            List<InstrumentsInstrumentModulesModule> modules =
                InstrumentConfigurationsHelper.GetInstrumentByFirmwareReplyType(configDataObject.Instrument.FirmwareReplyType).Modules.Module;
            foreach (var module in modules)
            {
                if (module.Name == "Suppressor")
                {
                    count++;
                }
            }
            return count;
        }

        // If any detector is named exactly "Detector", the result is the total number of
        // detectors, not only the matching ones. For example, three detectors with one named
        // "Detector" gives 3, and no such name gives 0.
        private int ConductivityDetectorsCount()
        {
            int count = 0;
            if (configDataObject.Instrument.Detectors.Exists(det => det.Name == "Detector"))
            {
                count = configDataObject.Instrument.Detectors.Count;
            }
            return count;
        }

        // Must stay equal to the dictionary key added in the constructor, because all provider
        // lookups use this constant.
        private const string METHOD_GROUP_NAME = "method";

        private const string VIRGO_DEVICEGROUP_MANUFACTURER_GUID = "{EBA88CEB-AA82-44F1-9418-1CABDD150546}";

        #endregion
        // Returns the same fixed "ADVANCED_RUN_INFORMATION" entry with acquisition on for every
        // resultNumber; the number is only logged.
        public void GetAnalyticalResultsRunInfo(int resultNumber, out IRCAnalyticalResultRunInfo resultRunInfo)
        {
            Debug.Log(1, string.Format("resultNumber={0}", resultNumber));
            resultRunInfo = new AnalyticalResultRunInfo(
                id: "ADVANCED_RUN_INFORMATION",
                acquire: true,
                name: "Run Info",
                description: "Run Info Description");
        }
    }
}
