/*
 * Implements the configuration side of an instrument driver through the host's config interfaces.
 * One ConfigurationObject holds the current settings: SetAutoConfigSettings fills it field by
 * field from auto-configuration XML, SetConfigSettings replaces it whole, and the getters
 * serialize it, describe it or read counts from it when called. Most trace, result and error
 * queries answer with null, zero or empty arrays. The module description, config options, injector
 * info and reports are built anew on each call from whatever configDataObject holds at that
 * moment. The sample container and device definitions are XML files read from the assembly's
 * folder.
 */
using System;
using Agilent.RapidControl;
using Agilent.RapidControl.AnalyticalResults;
using Agilent.RapidControl.ConfigInterfaces;
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.KeyValueIdentificationInterfaces;
using Agilent.RapidControl.Types;
using Velvivel.IC.RCNet.Helper;
using Velvivel.IC.RCNet.XML.SampleContainer;
using Velvivel.IC.RCNet.XML.SampleContainerDevice;

namespace Velvivel.IC.RCNet.Alias
{
    /// <summary>
    /// One instance carries all configuration state, so every answer it gives reflects the last
    /// successful Set call made on that instance.
    /// </summary>
    public class ConfigIF :
            IRCConfigIFBase,
            IRCConfigIFInjector,
            IRCConfigIFAutoCFGBase,
            IRCConfigIFModuleDescription,
            IRCConfigIFMonitorTrace,
            IRCConfigIFAuxTrace,
            IRCConfigIFChromTrace,
            IRCConfigIFExpectedTrace,
            IRCConfigIFFormatConfigSettingsXML,
            IRCConfigIFConfigAuditTrailXML,
            IRCConfigIFSequenceProcessModes,
            IRCConfigIFAnalyticalResult,
            IRCConfigRecoverableErrors, Agilent.RapidControl.SampleExtensionInterfaces.IRCConfigIFSampleExtension
    {
        /// <summary>
        /// The initializer gives the event a handler from the start, so raising it never finds it
        /// null; the handler answers every JSON request with an empty callback array.
        /// </summary>
        public event DriverRequestEventHandler DriverRequest = (string[] json_request, ref IRCDriverRequest[] callback_requests) =>
        {
            // we should not throw an exception.. otherwise the ic.sample center will not start...
            callback_requests = new IRCDriverRequest[] { };
        };

        /// <summary>
        /// Default no-op handler, so the event always has a subscriber and raising it needs no null
        /// check.
        /// </summary>
        public event LogEntryEventHandler LogEntry = (string TraceMessages, string Error) =>
        {
            // this will not be called in our case, so do nothing, this prevents ReSharper from throwing us Warnings
        };

        /// <summary>
        /// Holds the formatter from the last SetSampleContainerLocationFormatter call; each call
        /// replaces it.
        /// </summary>
        private Agilent.RapidControl.Types.IRCSampleContainerLocationFormatter locationFormatter;
        /// <summary>
        /// Current configuration, starting as a default Alias object; SetAutoConfigSettings changes
        /// fields on this same object, while SetConfigSettings swaps in a new one.
        /// </summary>
        private ConfigurationObject configDataObject = new ConfigurationObject("config", DeviceControl.DeviceTypeEnum.Alias);
        private SampleContainer sampleContainer;
        private SampleContainerDevice sampleContainerDevice;
        /// <summary>
        /// Receives the out argument of the parse in SetAutoConfigSettings, so it holds whatever
        /// that parse produced, even when the parse reports failure.
        /// </summary>
        private AutoConfigSettings autoConfigSettings = new AutoConfigSettings();

        public ConfigIF()
        {
            Helper.Debug.Log(1);
        }

        #region Generic Functions

        /// <summary>
        /// Each read builds a new description with an empty key and value as its extra pair. The
        /// description keeps the object reference, so field changes from SetAutoConfigSettings show
        /// through, but a later SetConfigSettings installs a new object that an older description
        /// never sees.
        /// </summary>
        public IRCConfigModuleDescription ModuleDescription
        {
            get
            {
                Helper.Debug.Log(2);
                return new ConfigModuleDescription(configDataObject, "", "");
            }
        }

        /// <summary>
        /// No submodules are reported; the value is null rather than an empty array.
        /// </summary>
        public IRCConfigModuleDescription[] SubModuleDescriptions
        {
            get
            {
                Helper.Debug.Log(1);
                return null;
            }
        }

        public string FormatConfigSettingsXML()
        {
            Helper.Debug.Log(1);
            // Requires Instrument.FirmwareReplyType to be known to the helper. Like
            // GetConfigOptions, this falls back to "IC" for null.
            string displayType = configDataObject.Instrument.FirmwareReplyType == null ? "IC" : InstrumentConfigurationsHelper.GetInstrumentByFirmwareReplyType(configDataObject.Instrument.FirmwareReplyType).DisplayType;
            // The reporting XML is built from the display type, the device name and the whole
            // configuration object.
            return ReportingHelper.CreateReportingXml<ConfigurationObject>(displayType, configDataObject.DeviceName, configDataObject);
        }

        /// <summary>
        /// Any result number, including the one result counted by
        /// GetTotalNumberOfAnalyticalResults, gets null info.
        /// </summary>
        public void GetAnalyticalResultInfo(int resultNumber, out IRCAnalyticalResultInfo resultConfig)
        {
            Helper.Debug.Log(1, string.Format("resultNumber={0}", resultNumber));
            resultConfig = null;
        }

        public void GetAuxTraceInfo(int traceNumber, out IRCAuxTraceInfo traceConfig)
        {
            Helper.Debug.Log(1);
            traceConfig = null;
        }

        /// <summary>
        /// Returns null info for every trace number, without logging, even though
        /// GetTotalNumberOfChromTraces may report a nonzero count.
        /// </summary>
        public void GetChromTraceInfo(int traceNumber, out IRCChromTraceInfo traceConfig)
        {
            traceConfig = null;
        }

        public string GetConfigAuditTrailXML(string xmlOldSettings, string xmlNewSettings)
        {
            Helper.Debug.Log(1);
            // The old settings are parsed first, so when both strings are invalid the exception
            // names the old ones; the audit trail is built only when both parse.
            if (!SerializableHelper.SetXml<ConfigurationObject>(out ConfigurationObject oldConfigSettings, xmlOldSettings))
            {
                throw new RCFatalException("old configuration settings are invalid. could not create the audit trail");
            }
            if (!SerializableHelper.SetXml<ConfigurationObject>(out ConfigurationObject newConfigSettings, xmlNewSettings))
            {
                throw new RCFatalException("new configuration settings are invalid. could not create the audit trail");
            }

            return AuditTrailHelper.CreateAuditTrailXml<ConfigurationObject>(oldConfigSettings, newConfigSettings);
        }

        public void GetConfigOptions(out IRCConfigOptions configOptions)
        {
            Helper.Debug.Log(1);
            // A null FirmwareReplyType falls back to "IC"; any other value is looked up through
            // the instrument helper, and that lookup decides the ModuleID below.
            string displayType = configDataObject.Instrument.FirmwareReplyType == null ? "IC" : InstrumentConfigurationsHelper.GetInstrumentByFirmwareReplyType(configDataObject.Instrument.FirmwareReplyType).DisplayType;

            // The storage name is fixed to Alias. The tab label, serial number, module ID and
            // firmware revision come from the configuration, and the optional host features,
            // including the tray UI, are switched off.
            configOptions = new Helper.ConfigOptions()
            {
                UniqueStorageName = "Alias",
                TabLabel = configDataObject.DeviceName,
                WantFractionCollection = false,
                WantPrePostSequencePhases = false,
                WantDownloadTabSupport = false,
                WantUploadMethodSupport = false,
                HideExpectedTraceGraph = true,
                EnablePDA = false,
                EnableSEC = false,
                SerialNumber = configDataObject.SerialNumber,
                ModuleID = displayType,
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

        public void GetConfigSettings(out string xmlConfigSettings)
        {
            Helper.Debug.Log(1);
            // Only serializes the current object and does not change it; the XML is also logged at
            // level 3.
            SerializableHelper.GetXml<ConfigurationObject>(configDataObject, out xmlConfigSettings);
            Helper.Debug.Log(3, xmlConfigSettings);
        }

        public void GetConnectionInfo(out IRCConnectionInfo connectionInfo)
        {
            Helper.Debug.Log(1);
            // Each call builds a new USBConnectionInfo from the stored connection info.
            connectionInfo = new USBConnectionInfo(configDataObject.ConnectionInfo);
        }

        public void GetDefaultConfigSettings(out string xmlConfigSettings)
        {
            Helper.Debug.Log(1);
            // Serializes a freshly built default object, so the result never depends on the
            // settings currently held.
            SerializableHelper.GetXml<ConfigurationObject>(new ConfigurationObject("config", DeviceControl.DeviceTypeEnum.Alias), out xmlConfigSettings);
        }

        public void GetExpectedTraceInfo(int traceNumber, out IRCExpectedTraceInfo traceConfig)
        {
            Helper.Debug.Log(1);
            traceConfig = null;
        }

        public void GetInjectorInfo(out IRCInjectorInfo injectorInfo)
        {
            Helper.Debug.Log(1);
            // One inject location with multi-inject support off; it holds the single injector
            // description built below.
            Helper.RCInjectLocationType injectLocationType = new Helper.RCInjectLocationType()
            {
                AllInjectorsName = "AllInjectorsName3",
                LocationID = "LocationID3",
                MultiInjectSupport = false,
                Name = "Sample Center"
            };

            // The injector's ID is the only value taken from the configuration; its name and icon
            // are fixed.
            Helper.RCInjectorDescription injectorDescription = new Helper.RCInjectorDescription()
            {
                ID = configDataObject.InjectorID,
                Icon = new Helper.RCInjectorDescriptionIcon(),
                Name = "Injection Valve"
            };

            // The location lists exactly one injector, and the info lists exactly one location.
            injectLocationType.InjectorDescriptions = new IRCInjectorDescription[] { injectorDescription };

            Helper.RCInjectorInfoHelper injectorInfoHelper = new Helper.RCInjectorInfoHelper();
            injectorInfoHelper.InjectLocation = new IRCInjectLocationType[] { injectLocationType };
            injectorInfo = injectorInfoHelper;
        }

        public void GetKeySlots(out int[] slots)
        {
            Helper.Debug.Log(1);
            // A single slot whose value is the int default, 0.
            slots = new int[1];
        }

        public void GetMonitorTraceInfo(int traceNumber, out IRCMonitorTraceInfo traceConfig)
        {
            Helper.Debug.Log(1);
            traceConfig = null;
        }

        public IRCRecoverableError[] GetRecoverableErrors()
        {
            Helper.Debug.Log(1);
            return new IRCRecoverableError[] { };
        }

        public void GetSequenceProcessingMode(out ESequenceProcessModes eSupportedModes, out ESequenceProcessModes eDefaultMode, out bool bSupportNormalMode)
        {
            Helper.Debug.Log(1);
            // Packed is the only mode offered and also the default, while normal mode is reported
            // as unsupported.
            eSupportedModes = ESequenceProcessModes.Packed;
            eDefaultMode = ESequenceProcessModes.Packed;
            bSupportNormalMode = false;
        }

        public int GetTotalNumberOfAnalyticalResults()
        {
            Helper.Debug.Log(1, "return 1");
            // Fixed at one result, independent of the configuration.
            return 1;
        }

        public int GetTotalNumberOfAuxTraces()
        {
            // Trace counts come from the configuration object, so they change with
            // SetConfigSettings or SetAutoConfigSettings.
            int result = configDataObject.GetNumAuxTraces();
            Helper.Debug.Log(1, string.Format("result={0}", result));
            return result;
        }

        public int GetTotalNumberOfChromTraces()
        {
            int result = configDataObject.GetNumChromTraces();
            Helper.Debug.Log(1, string.Format("result={0}", result));
            return result;
        }

        public int GetTotalNumberOfExpectedTraces()
        {
            Helper.Debug.Log(1);
            // Zero here matches the null returned by GetExpectedTraceInfo.
            return 0;
        }

        public int GetTotalNumberOfMonitorTraces()
        {
            Helper.Debug.Log(1);
            // Zero here matches the null returned by GetMonitorTraceInfo.
            return 0;
        }

        public void SetAutoConfigSettings(string xmlAutoConfigSettings)
        {
            Helper.Debug.Log(1, xmlAutoConfigSettings);
            // The parse writes straight into the autoConfigSettings field through the out
            // parameter, so the field is overwritten before success is checked; on failure the
            // fatal exception follows and configDataObject is left unchanged.
            if (!SerializableHelper.SetXml<AutoConfigSettings>(out autoConfigSettings, xmlAutoConfigSettings))
            {
                throw new RCFatalException("auto configuration settings couldn't be applied");
            }
            try
            {
                // The instrument lookup runs before any assignment, so if it throws,
                // configDataObject stays as it was. An exception in a later step leaves the
                // earlier assignments in place, and it is logged and rethrown.
                InstrumentsInstrument instrumentConfiguration = InstrumentConfigurationsHelper.GetInstrumentByFirmwareReplyType(autoConfigSettings.LiveInstrumentConfiguration.FirmwareReplyType);
                configDataObject.ConnectionInfo = new USBConnectionInfo(autoConfigSettings.ConnectionInfo);
                // configDataObject gets a clone rather than the instrument object held by
                // autoConfigSettings.
                configDataObject.Instrument = autoConfigSettings.LiveInstrumentConfiguration.Clone();

                // DeviceID comes from the instrument definition matched by firmware reply type,
                // not from the auto-config data; the name and serial number come from the
                // auto-config data.
                configDataObject.DeviceID = instrumentConfiguration.AutoConfigId;
                configDataObject.DeviceName = autoConfigSettings.DeviceName;
                configDataObject.SerialNumber = autoConfigSettings.SerialNumber;

                // we never have pretreatment here..
                configDataObject.HasPretreatment = false;
            }
            catch (Exception ex)
            {
                Helper.Debug.LogError(1, ex.Message);
                throw;
            }
        }

        public void SetConfigSettings(string xmlConfigSettings)
        {
            Helper.Debug.Log(1, xmlConfigSettings);
            // configDataObject is only replaced once parsing succeeds; otherwise the
            // fatal exception is thrown.
            if (!SerializableHelper.SetXml<ConfigurationObject>(out ConfigurationObject newConfigDataObject, xmlConfigSettings))
            {
                throw new RCFatalException("configuration settings are invalid. could not set the configuration settings");
            }
            // The new object replaces the old reference, so a ModuleDescription built earlier
            // keeps reading the previous configuration.
            configDataObject = newConfigDataObject;
        }
        #endregion Generic Functions

        #region Sample Container

        public IRCKeyIdentification[] GetSampleExtensions()
        {
            Helper.Debug.Log(1);
            // No sample extensions are offered; the array is empty, not null.
            return new IRCKeyIdentification[] { };
        }

        #region default SampleContainer

        public string[] GetDefaultSampleContainer()
        {
            Helper.Debug.Log(1);
            // this usually happens when an instrument is added for the first time to the system resource manager.
            try
            {
                // The file is loaded from the assembly's folder. If it is missing
                // or invalid, the error is logged and an empty array is returned instead of an
                // exception.
                string result = GetSampleContainerString();

                Helper.Debug.Log(1, result);
                // The whole file becomes a single array element holding one XML string.
                return new string[] { result };
            }
            catch (Exception ex)
            {
                Helper.Debug.LogError(1, ex.Message);
            }

            // An empty array signals that the file could not be loaded; the exception itself is
            // only logged.
            return new string[] { };
        }

        /// <summary>
        /// Loads the file into an XmlDocument and returns its InnerXml, which is the document's
        /// markup written out again. A missing or malformed file throws to the caller.
        /// </summary>
        private string GetSampleContainerString()
        {
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            // The path resolves against the assembly location, not the current directory.
            doc.Load(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(typeof(ConfigIF).Assembly.Location), "10VialSampleContainer.xml"));

            return doc.InnerXml;
        }

        private string GetSampleContainerDeviceString()
        {
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            // Same loading as GetSampleContainerString, for the device definition file; failures
            // throw to GetPossibleSampleContainerDevices, which catches them.
            doc.Load(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(typeof(ConfigIF).Assembly.Location), "2Plates10VialsSampleContainerDevice.xml"));
            return doc.InnerXml;
        }

        private void InitializeSampleContainer()
        {
            sampleContainer.Common = new Velvivel.IC.RCNet.XML.SampleContainer.CommonType()
            {
                Identifier = "**10Vials**",
                DisplayName = "**10Vials**",
                NumLocation = 10,
                Readonly = true,
            };

            sampleContainer.Rendering = new Velvivel.IC.RCNet.XML.SampleContainer.SampleContainerRendering();
            sampleContainer.Version = "1.0.0";

            System.Collections.Generic.List<Velvivel.IC.RCNet.XML.SampleContainer.GridUnitType> units = new System.Collections.Generic.List<Velvivel.IC.RCNet.XML.SampleContainer.GridUnitType>()
            {
                new Velvivel.IC.RCNet.XML.SampleContainer.GridUnitType()
                {
                    Identifier = "**10Vials**",
                    RowOffset = 12.39,
                    ColumnOffset = 11.85,
                    RowDistance = 16.98,
                    ColumnShift = 0.0,
                    NumRows = 10,
                    NumCols = 1,
                    XWellDiameter = 9.2,
                    YWellDiameter = 9.2,
                    WellBottomSizeFactor = 1.0,
                    WellIsSquare = false,
                    WellHeight = 34.0,
                    WellDepth = 29.0,
                    WellVolume = 1500.0,
                    IsSealed = false,
                    AddressingBlockId = "**10Vials**"
                }
            };

            Velvivel.IC.RCNet.XML.SampleContainer.CartesianContainerType cartesianContainerType = new Velvivel.IC.RCNet.XML.SampleContainer.CartesianContainerType()
            {
                Units = units,
                XSize = 22.35,
                YSize = 174.1
            };

            sampleContainer.Geometry = new Velvivel.IC.RCNet.XML.SampleContainer.SampleContainerGeometry()
            {
                CartesianContainer = cartesianContainerType,
            };

            Velvivel.IC.RCNet.XML.SampleContainer.LinearAddressingType lineAdress = new Velvivel.IC.RCNet.XML.SampleContainer.LinearAddressingType()
            {
                Start = 1,
                DistributionPattern = Velvivel.IC.RCNet.XML.SampleContainer.DistributionPatternType.col_linear,
                Origin11 = Velvivel.IC.RCNet.XML.SampleContainer.Origin11Enum.LeftLowerEdge,
            };

            sampleContainer.Addressing = new System.Collections.Generic.List<Velvivel.IC.RCNet.XML.SampleContainer.SampleContainerBlock>()
            {
                new Velvivel.IC.RCNet.XML.SampleContainer.SampleContainerBlock()
                {
                    Id = "**10Vials**",
                    NumLocations = 10,
                    Item = lineAdress,
                }
            };
        }

        private void InitializeSampleContainerDevice()
        {
            sampleContainerDevice.Common = new Velvivel.IC.RCNet.XML.SampleContainerDevice.CommonType()
            {
                DisplayName = "2 Plates 10 Vials",
                NumContainerLocation = 3
            };

            sampleContainerDevice.Rendering = new Velvivel.IC.RCNet.XML.SampleContainerDevice.SampleContainerDeviceRendering();
            sampleContainerDevice.Version = "1.0.0";

            Velvivel.IC.RCNet.XML.SampleContainerDevice.DimensionType fullDimensionSipper = new Velvivel.IC.RCNet.XML.SampleContainerDevice.DimensionType()
            {
                XDimension = 155,
                YDimension = 200
            };

            Velvivel.IC.RCNet.XML.SampleContainerDevice.CartesianGeometryType cartesianDimensionSipper = new Velvivel.IC.RCNet.XML.SampleContainerDevice.CartesianGeometryType()
            {
                Dimension = fullDimensionSipper
            };
            #region plate

            sampleContainerDevice.CartesianGeometry = cartesianDimensionSipper;

            Velvivel.IC.RCNet.XML.SampleContainerDevice.ContainerLocationType containerPlate = new ContainerLocationType()
            {
                AddressBlockID = "**10Vials**",

                Container = new ContainerLocationTypeContainer()
                {
                    Identifier = "**10Vials**",
                    Rotation = 0
                },

                Exchangeable = true,
                Definable = false,
                CompatibleContainers =
                {
                    Containers = new System.Collections.Generic.List<string>()
                    {
                        "**10Vials**"
                    }
                }
            };

            DimensionType locationDimension = new DimensionType()
            {
                XDimension = 22,
                YDimension = 175,
            };

            PositionType locationPosition = new Velvivel.IC.RCNet.XML.SampleContainerDevice.PositionType()
            {
                XPosition = 135,
                YPosition = 0,
            };

            containerPlate.Geometry = new Velvivel.IC.RCNet.XML.SampleContainerDevice.ContainerLocationTypeGeometry()
            {
                Dimension = locationDimension,
                Position = locationPosition
            };

            sampleContainerDevice.CartesianContainerLocations = new System.Collections.Generic.List<ContainerLocationType>()
            {
                // posições fixas no sipper : 
                // isto indica sempre a posição no sipper onde o sampleContainer POSSA ser colocado
                containerPlate
            };
            #endregion

            #region AdrressType MApping
            // mapping of this container as a whole into the device
            System.Collections.Generic.List<Velvivel.IC.RCNet.XML.SampleContainerDevice.AddressingTypeAddressBlock> addressBlock = new System.Collections.Generic.List<Velvivel.IC.RCNet.XML.SampleContainerDevice.AddressingTypeAddressBlock>();
            addressBlock.Add(new Velvivel.IC.RCNet.XML.SampleContainerDevice.AddressingTypeAddressBlock
            {
                ID = "**10Vials**",
                LocationMapping = new Velvivel.IC.RCNet.XML.SampleContainerDevice.LocationMappingType()
                {
                    Index = 0
                }
            });
            sampleContainerDevice.Addressing = new Velvivel.IC.RCNet.XML.SampleContainerDevice.AddressingType()
            {
                AddressBlock = addressBlock
            };
            #endregion
        }

        #endregion default SampleContainer

        public string[] GetPossibleSampleContainerDevices()
        {
            Helper.Debug.Log(1);

            // this usually happens when an instrument is added for the first time to the system resource manager.
            try
            {
                // The same assembly-folder load as the default container. A failure is logged and
                // gives an empty array.
                string result = GetSampleContainerDeviceString();

                Helper.Debug.Log(1, result);
                // One element holds the whole device definition as a single XML string.
                return new string[] { result };
            }
            catch (Exception ex)
            {
                Helper.Debug.LogError(1, ex.Message);
            }

            // An empty array signals that loading failed; the error was only logged.
            return new string[] { };
        }

        public void SetSampleContainerLocationFormatter(IRCSampleContainerLocationFormatter formatter)
        {
            Helper.Debug.Log(1);
            // Replaces any formatter stored by an earlier call.
            locationFormatter = formatter;
        }

        #endregion
    }
}
