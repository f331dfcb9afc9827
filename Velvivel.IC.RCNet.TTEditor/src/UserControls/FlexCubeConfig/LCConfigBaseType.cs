/*
 * An abstract business object that holds the settings shared by LC device configurations: the main
 * and auxiliary connection info, the firmware revision strings, the external contacts board flags
 * and the LAN mode. Several "Specified" flags are kept in step with other values: some follow the
 * device capability, one follows whether the hosted-module revision is empty, and one follows the
 * LAN mode. The constructor and OnCapabilityChange run the capability-driven updates, while the
 * property setters run the value-driven ones. OnCopyFromSerializer and OnCopyToSerializer map to
 * and from SerializerLCConfigBaseType, and every LAN mode other than IsCap is turned into NoLan.
 */
using System;
using System.Collections.Generic;

using Velvivel.IC.RCNet.TTEditor.UserControls.Method;
using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;


namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeConfig
{
    public abstract class LCConfigBaseType : ConfigBaseType, ILCConfiguration
    {
        /// <summary>
        /// Created once in the constructor, seeded from the default data's ConnectionInfo when
        /// default data is given, and registered as a nested object.
        /// </summary>
        readonly ConfigConnectionInfo m_connectionInfo;
        readonly AuxiliaryConnectionInfo m_auxiliaryConnectionInfo;

        /// <summary>
        /// User description of device firmware revision (en).
        /// </summary>

        string m_firmwareRevision;

        /// <summary>
        /// Whenever the setter changes this value, FirmwareRevisionOfHostedModuleSpecified is
        /// recomputed from whether it is empty.
        /// </summary>
        string m_firmwareRevisionOfHostedModuleField;

        /// <summary>
        /// Only raises a change notification; it does not affect
        /// IsExternalContactsBoardInstalledSpecified.
        /// </summary>
        bool m_isExternalContactsBoardInstalled;

        /// <summary>
        /// A copy of the capability's IsExternalContactsBoardSupported, refreshed by
        /// UpdateCapabilitiesBackingFields. It drives IsExternalContactsBoardInstalledSpecified.
        /// </summary>
        bool m_isExternalContactsBoardSupported;

        bool m_isExternalContactsBoardInstalledSpecified;

        /// <remarks/>
        [IncludeIntoReport(false)]
        [NoLimitCheck(true)]
        bool IsExternalContactsBoardSupported
        {
            get
            {
                return m_isExternalContactsBoardSupported;
            }
            set
            {
                // Acts only on a real change and then refreshes the installed-Specified flag. No
                // notification is raised for this private property itself, only through the flag's
                // own setter.
                if (m_isExternalContactsBoardSupported != value)
                {
                    m_isExternalContactsBoardSupported = value;
                    UpdateIsExternalContactsBoardInstalledSpecified();
                }
            }
        }

        /// <remarks/>
        public bool IsExternalContactsBoardInstalled
        {
            get
            {
                return m_isExternalContactsBoardInstalled;
            }
            set
            {
                if (m_isExternalContactsBoardInstalled != value)
                {
                    m_isExternalContactsBoardInstalled = value;
                    OnPropertyChanged("IsExternalContactsBoardInstalled");
                }
            }
        }

            /// <summary>
            /// True only while LANConfig is IsCap, through UpdateOnLanConfigChanged. It is written
            /// to the serializer's LANConfigSpecified.
            /// </summary>
            bool m_lanConfigSpecified;

        public bool LANConfigSpecified
        {
            get { return m_lanConfigSpecified; }
            // This public setter can also set the flag directly, apart from LANConfig. A later
            // change to LANConfig recomputes it.
            set
            {
                if (m_lanConfigSpecified != value)
                {
                    m_lanConfigSpecified = value;
                    OnPropertyChanged("LANConfigSpecified");
                }
            }
        }
   

        /// <remarks/>
        bool m_firmwareRevisionOfHostedModuleFieldSpecified;

        /// <remarks/>
        bool m_auxiliaryConnectionInfoSpecified;

        /// <remarks/>
        public bool IsExternalContactsBoardInstalledSpecified
        {
            get
            {
                return m_isExternalContactsBoardInstalledSpecified;
            }
            // The setter is private, so the value comes only from
            // IsExternalContactsBoardSupported.
            private set
            {
                if (m_isExternalContactsBoardInstalledSpecified != value)
                {
                    m_isExternalContactsBoardInstalledSpecified = value;
                    OnPropertyChanged("IsExternalContactsBoardInstalledSpecified");
                }
            }
        }

        /// <summary>
        /// LAN connection infomration.
        /// </summary>
        public ConfigConnectionInfo ConnectionInfo
        {
            get { return m_connectionInfo; }
        }

        /// <summary>
        /// Starts as NoLan with LANConfigSpecified false, which matches UpdateOnLanConfigChanged.
        /// The setter runs that method only on a real change.
        /// </summary>
        Velvivel.IC.RCNet.TTEditor.LANConfigEnum m_lanConfig = Velvivel.IC.RCNet.TTEditor.LANConfigEnum.NoLan;
        /// <remarks/>
        [IncludeIntoReport(false)]
        [NoLimitCheck(true)]
        public Velvivel.IC.RCNet.TTEditor.LANConfigEnum LANConfig
        {
            get
            {
                return m_lanConfig;
            }
            set
            {
                //set the Backing variable
                //Raise proptery change event if the value is changed
                if (m_lanConfig != value)
                {
                    m_lanConfig = value;
                    OnPropertyChanged("LANConfig");
                    // Must run after the field is assigned, because it reads LANConfig. Example:
                    // setting IsCap makes LANConfigSpecified true, and setting NoLan again makes
                    // it false.
                    UpdateOnLanConfigChanged();
                }
            }
        }

        /// <summary>
        /// Explicit interface members return the same nested objects as the public properties,
        /// typed as their interfaces.
        /// </summary>
        IConfigConnectionInfo ILCConfiguration.ConnectionInfo
        {
            get { return ConnectionInfo; }
        }

        /// <summary>
        /// 補助 LAN connection infomration.
        /// </summary>
        public AuxiliaryConnectionInfo AuxiliaryConnectionInfo
        {
            get { return m_auxiliaryConnectionInfo; }
        }

        IAuxiliaryConnectionInfo ILCConfiguration.AuxiliaryConnectionInfo
        {
            get { return AuxiliaryConnectionInfo; }
        }

        /// <remarks/>
        public bool AuxiliaryConnectionInfoSpecified
        {
            get
            {
                return m_auxiliaryConnectionInfoSpecified;
            }
            // Normally derived from the capability's AuxiliaryConnectionSupported. OnCopyFrom also
            // overwrites it with the source's value.
            private set
            {
                if (m_auxiliaryConnectionInfoSpecified != value)
                {
                    m_auxiliaryConnectionInfoSpecified = value;
                    OnPropertyChanged("AuxiliaryConnectionInfoSpecified");
                }
            }
        }

        /// <summary>
        /// User description of device firmware revision (en).
        /// </summary>
        public string FirmwareRevision
        {
            get
            {
                return m_firmwareRevision;
            }
            set
            {
                //set the Backing variable
                //Raise proptery change event if the value is changed
                if (m_firmwareRevision != value)
                {
                    m_firmwareRevision = value;
                    OnPropertyChanged("FirmwareRevision");
                }
            }
        }

        /// <remarks/>
        public string FirmwareRevisionOfHostedModule
        {
            get
            {
                return m_firmwareRevisionOfHostedModuleField;
            }
            set
            {
                //set the Backing variable
                //Raise proptery change event if the value is changed
                if (m_firmwareRevisionOfHostedModuleField != value)
                {
                    m_firmwareRevisionOfHostedModuleField = value;
                    OnPropertyChanged("FirmwareRevisionOfHostedModule");
                    // Example: setting "" or null makes the Specified flag false, and setting any
                    // non-empty text makes it true. An unchanged value leaves the flag as it is.
                    UpdateFirmwareRevisionOfHostedModuleSpecified();
                }
            }
        }

        public bool FirmwareRevisionOfHostedModuleSpecified
        {
            get
            {
                return m_firmwareRevisionOfHostedModuleFieldSpecified;
            }
            set
            {
                if (m_firmwareRevisionOfHostedModuleFieldSpecified != value)
                {
                    m_firmwareRevisionOfHostedModuleFieldSpecified = value;
                    OnPropertyChanged("FirmwareRevisionOfHostedModuleSpecified");
                }
            }
        }

        /// <remarks/>
        [IncludeIntoReport(false)]
        [NoLimitCheck(true)]
        public new LCDeviceCapabilityBaseType DeviceCapability
        {
            get
            {
                // Casts the base capability to the LC type that the constructor requires. The
                // update helpers below test it for null before using it.
                return (LCDeviceCapabilityBaseType)base.DeviceCapability;
            }
        }

        ILCDeviceCapability ILCConfiguration.DeviceCapability
        {
            get { return DeviceCapability; }
        }

        /// <summary>
        /// The order matters here. The base is set up first so DeviceCapability is available. The
        /// nested connection objects are created next, since they take this object and the
        /// default's matching objects. After they are registered, the capability-derived fields and
        /// the Specified flags are synced.
        /// </summary>
        protected LCConfigBaseType(IConfigContainerBase configContainer, bool isInfrastructure, LCDeviceCapabilityBaseType deviceCapability, LCConfigBaseType defaultData)
            : base(configContainer, isInfrastructure, deviceCapability, defaultData)
        {
            m_connectionInfo = new ConfigConnectionInfo(isInfrastructure, this, defaultData != null ? defaultData.ConnectionInfo : null);
            m_auxiliaryConnectionInfo = new AuxiliaryConnectionInfo(isInfrastructure, this, defaultData != null ? defaultData.AuxiliaryConnectionInfo : null);

            RegisterNestedObject(m_connectionInfo);
            RegisterNestedObject(m_auxiliaryConnectionInfo);

            //Make sure the back variables are updated
            UpdateCapabilitiesBackingFields();

            // Called explicitly because the supported setter refreshes this flag only when the
            // value actually changes.
            UpdateIsExternalContactsBoardInstalledSpecified();
            UpdateAuxiliaryConnectionInfoSpecified();
        }

        /// <summary>
        /// The base handles the change first, then the capability-derived fields and the auxiliary
        /// flag are resynced. The installed-Specified flag follows through the supported setter.
        /// </summary>
        protected override void OnCapabilityChange()
        {
            base.OnCapabilityChange();
            UpdateCapabilitiesBackingFields();
            UpdateAuxiliaryConnectionInfoSpecified();
        }

        /// <summary>
        /// Update the data memebers of a data object with  device capability if it is necessary
        /// </summary>
        private void UpdateCapabilitiesBackingFields()
        {
            //Update the variables
            if (DeviceCapability != null)
            {
                // Goes through the property setter, so a change also updates
                // IsExternalContactsBoardInstalledSpecified.
                IsExternalContactsBoardSupported = DeviceCapability.IsExternalContactsBoardSupported;
            }
        }

        /// <summary>
        /// Update the IsExternalContactsBoardInstalledSpecified property
        /// </summary>
        void UpdateIsExternalContactsBoardInstalledSpecified()
        {
            IsExternalContactsBoardInstalledSpecified = IsExternalContactsBoardSupported;
        }

        /// <summary>
        /// Update the AuxiliaryConnectionInfoSpecified property
        /// </summary>
        void UpdateAuxiliaryConnectionInfoSpecified()
        {
            //Update the variables
            if (DeviceCapability != null)
            {
                // When there is no capability, the previous value is kept.
                AuxiliaryConnectionInfoSpecified = DeviceCapability.AuxiliaryConnectionSupported;
            }
        }

        void UpdateFirmwareRevisionOfHostedModuleSpecified()
        {
            // Null and "" both give false, so an empty revision counts as not specified.
            FirmwareRevisionOfHostedModuleSpecified = !string.IsNullOrEmpty(FirmwareRevisionOfHostedModule);
        }

        /// <summary>
        /// The base checks run first. The address check applies only when the auxiliary connection
        /// is specified, present and in use. Addresses are compared without regard to case, so
        /// "host1" and "HOST1" clash, and an error is added for each of the two connections.
        /// </summary>
        protected override void OnCheckConfigConsistency(IValidationContext context, List<BOValidationError> errors)
        {
            base.OnCheckConfigConsistency(context, errors);

            //Check the settings of Auxiliary LAN configuration
            if (AuxiliaryConnectionInfoSpecified &&
                    AuxiliaryConnectionInfo != null  &&
                    AuxiliaryConnectionInfo.UseAuxiliaryConnection &&
                ConnectionInfo.Address.ToUpper() == AuxiliaryConnectionInfo.Address.ToUpper())
            {
                SetConnectioInfoError(errors, ConnectionInfo);
                SetConnectioInfoError(errors, AuxiliaryConnectionInfo);
            }
        }

        /// <summary>
        /// Picks the field the error is attached to: "Hostname" for hostname connections and
        /// "IPAddress" for any other type. Both use the same message and Root.
        /// </summary>
        private void SetConnectioInfoError(ICollection<BOValidationError> errors, IConfigConnectionInfo connectionInfo)
        {
            if (connectionInfo.ConnectionType == ConnectionTypeEnum.ConnectionType_Hostname)
            {
                errors.Add(new BOValidationError("Hostname", ConfigBaseResources.ConfigVerificationError_MainConnectionMustBeDifferentToAdditional, connectionInfo, Root));
            }
            else // ...else, configured with IP address and it should be decidable.
            {
                errors.Add(new BOValidationError("IPAddress", ConfigBaseResources.ConfigVerificationError_MainConnectionMustBeDifferentToAdditional, connectionInfo, Root));
            }
        }

        protected override void OnUpdateModuleDisplayType()
        {
            // For the LC11001200 series the display type is taken from ModuleType. Other series
            // keep their current ModuleDisplayType.
            if(DeviceCapability.DeviceSeries == DeviceSeriesEnum.LC11001200)
            {
                ModuleDisplayType = ModuleType;
            }
            else
            {
                ModuleDisplayType = ModuleDisplayType;
            }
        }

        void UpdateOnLanConfigChanged()
        {
            // Only IsCap gives true. Every other mode clears the flag.
            LANConfigSpecified = LANConfig == LANConfigEnum.IsCap;
        }

        protected override void OnCopyFrom(IBusinessObject src)
        {
            base.OnCopyFrom(src);

            // Assumes the source is also an LCConfigBaseType.
            var csrc = (LCConfigBaseType)src;

            FirmwareRevision = csrc.FirmwareRevision;
            // Copied before the value. If the value then changes, the setter recomputes the flag
            // from emptiness; if the value is equal, the copied flag stays.
            FirmwareRevisionOfHostedModuleSpecified = csrc.FirmwareRevisionOfHostedModuleSpecified;
            FirmwareRevisionOfHostedModule = csrc.FirmwareRevisionOfHostedModule;
            LANConfig = csrc.LANConfig;

            ConnectionInfo.CopyFrom(csrc.ConnectionInfo);

            // Copies the source's flag as it is, even where this object's capability would give a
            // different value.
            AuxiliaryConnectionInfoSpecified = csrc.AuxiliaryConnectionInfoSpecified;
            AuxiliaryConnectionInfo.CopyFrom(csrc.AuxiliaryConnectionInfo);
        }

        protected override void OnCopyFromSerializer(object serObj)
        {
            // Used as the LAN mode when the serializer does not mark LANConfig as specified.
            const LANConfigEnum DEFAULT_LAN_CONFIG = LANConfigEnum.NoLan; //need to define this for each configuration data.

            base.OnCopyFromSerializer(serObj);

            SerializerLCConfigBaseType serLCConfig = (SerializerLCConfigBaseType)serObj;

            FirmwareRevision = BusinessObject.FromSerString(serLCConfig.FirmwareRevision);
            // The flag follows whether the element is present, so an empty string that is present
            // still counts as specified before the setter may recompute it.
            FirmwareRevisionOfHostedModuleSpecified = serLCConfig.FirmwareRevisionOfHostedModule != null;
            FirmwareRevisionOfHostedModule = BusinessObject.FromSerString(serLCConfig.FirmwareRevisionOfHostedModule, string.Empty, this.FirmwareRevisionOfHostedModuleSpecified);
            // The value read is normalized, so any mode other than IsCap becomes NoLan.
            LANConfig = MapLANConfigType(BusinessObject.FromSerEnum(serLCConfig.LANConfig, DEFAULT_LAN_CONFIG, serLCConfig.LANConfigSpecified));
            BusinessObject.FromSerObject(ConnectionInfo, serLCConfig.ConnectionInfo);


                // For infrastructure data, the auxiliary info is read only when the serializer has
                // it; otherwise it is left as it is. For other data, the default configuration's
                // auxiliary info is passed as the fallback, together with a flag for whether the
                // element is present.
                if (ContainsInfrastructureData)
                {
                    if (serLCConfig.AuxilaryConnectionInfo != null)
                    {
                        // We have to convert an infrastructure configuration, this is the only case when we have the required parameters
                        BusinessObject.FromSerObject(AuxiliaryConnectionInfo, serLCConfig.AuxilaryConnectionInfo);
                    }
                }
                else
                {
                    BusinessObject.FromSerObject(AuxiliaryConnectionInfo,
                                                                   serLCConfig.AuxilaryConnectionInfo,
                                                                   ((LCConfigBaseType)Default).AuxiliaryConnectionInfo,
                                                                   serLCConfig.AuxilaryConnectionInfo != null);
                }
        }

        /// <summary>
        /// The base fields are written first. The hosted-module revision and the auxiliary info are
        /// passed together with their Specified flags, and LANConfigSpecified is written as held,
        /// not derived from the mapped LAN mode.
        /// </summary>
        protected override void OnCopyToSerializer(object serObj)
        {
            base.OnCopyToSerializer(serObj);

            SerializerLCConfigBaseType serLCConfig = (SerializerLCConfigBaseType)serObj;

            serLCConfig.FirmwareRevision = BusinessObject.ToSerString(FirmwareRevision);
            serLCConfig.FirmwareRevisionOfHostedModule = BusinessObject.ToSerString(FirmwareRevisionOfHostedModule, FirmwareRevisionOfHostedModuleSpecified);
            serLCConfig.ConnectionInfo = BusinessObject.ToSerObject<ConnectionInfoType>(ConnectionInfo);
            serLCConfig.LANConfigSpecified = LANConfigSpecified;
            serLCConfig.LANConfig = MapLANConfigType(LANConfig);
            serLCConfig.AuxilaryConnectionInfo = BusinessObject.ToSerObject<AuxiliaryConnectionInfoType>(AuxiliaryConnectionInfo, AuxiliaryConnectionInfoSpecified);
        }

        /// <summary>
        /// Example: IsCap maps to IsCap, and NoLan or any other value maps to NoLan.
        /// </summary>
        internal static LANConfigEnum MapLANConfigType(LANConfigEnum src)
        {
            if(src == LANConfigEnum.IsCap)
            {
                return LANConfigEnum.IsCap;
            }
            else
            {
                return LANConfigEnum.NoLan;
            }
        }
    }
}
