#region Using directives

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;
using Velvivel.IC.RCNet.TTEditor.UserControls;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;

#endregion

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeConfig
{    
    /// <summary>
    /// Class which represents the entries of a configuration
    /// Handles the logic part of setting the correct xml resource settings depending on the
    /// selected module plus initialization and other stuff concerning the configurations.
    /// </summary>
    public abstract class DriverConfigBaseBO<TConfig> : DriverReportableBaseBO<TConfig>,
        IGenericConfigBO, IConfigContainerBase, IConfigContainerDeSerializeSupport, IConfigContainerCloneSupport, IConfigContainerModuleTypeChangeSupport
        where TConfig : IConfiguration, IReportableBusinessObjectRoot

    {
        #region Members
        private readonly IBOService m_boService;
        private readonly IServiceProvider m_serviceProvider;
        /// <summary>
        /// Shared by every instance of this closed generic type and loaded on first construction
        /// only, so all instances use the resource manager returned by the first
        /// GetXmlResourceManager call.
        /// </summary>
        private static System.Resources.ResourceManager m_xmlResourceManager;
        #endregion

        #region Accessors

        /// <summary>
        /// Gets the resource mapper of this configuration.
        /// </summary>
        protected abstract ResourceMapper ResourceMapper { get; }

        /// <summary>
        /// Gets a new instance of the default configuration for the selected module type
        /// </summary>
        /// <param name="boType">The BO instance type. This type is used to create the BO instance. Should only be set if the type cannot be determinated by the capability instance.</param>
        /// <param name="capability">The associated capability of the new configuration.</param>
        protected abstract IConfiguration GetNewDefaultConfigInstance(Type boType, IDeviceCapability capability);

        /// <summary>
        /// Gets a new instance of the configuration for the selected module type.
        /// </summary>
        /// <param name="boType">The BO instance type. This type is used to create the BO instance. Should only be set if the type cannot be determinated by the capability instance.</param>
        /// <param name="capability">The associated capability of the new configuration.</param>
        /// <param name="defaultConfig">The associated default configuration of the new configuration.</param>
        protected abstract IConfiguration GetNewConfigInstance(Type boType, IDeviceCapability capability, IConfiguration defaultConfig);

        /// <summary>
        /// Gets a new instance of a resource mapper for the module type
        /// </summary>
        protected abstract ResourceMapper GetNewConfigResourceMapper();

        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="DriverConfigBaseBO&lt;TConfig&gt;"/> class.
        /// </summary>
        /// <param name="service">The configuration container service that serves as a common locater for all needed services; this value must not be null.</param>
        /// <param name="serviceProvider">The UI service provider.</param>
        /// <param name="moduleType">Type of the module associated with this configuration.</param>
        protected DriverConfigBaseBO(IServiceProvider serviceProvider, IBOService service, string moduleType)
        {
            m_boService = service;
            m_serviceProvider = serviceProvider;

            // Runs virtual and abstract members from the base constructor, so overrides must not
            // rely on fields of a derived class that are not yet assigned.
            InitializeContainer(moduleType);
        }

        private void InitializeContainer(string moduleType)
        {
            if (m_xmlResourceManager == null)
            {
                m_xmlResourceManager = GetXmlResourceManager();
            }
            //create default configuration
            CapabilitiesBaseType cap = (CapabilitiesBaseType)BoService.Capabilities;
            // Without device capabilities no module can be looked up, so the empty-configuration
            // branch below takes over.
            if (cap != null && cap.DeviceCapability != null && cap.DeviceCapability.Count > 0)
            {
                // load default data
                var deviceCapability = ((CapabilitiesBaseType) BoService.Capabilities).Find(moduleType).CreateDeepClone();                    

                // A null type makes the subclass derive the BO type from the capability; the
                // default instance must exist first because the user configuration is created
                // against it.
                IConfiguration defaultData = GetNewDefaultConfigInstance(null, deviceCapability);
                BusinessObject = GetNewConfigInstance(null, deviceCapability, defaultData);
                // The default data is initialized before its XML is loaded so that deserialization
                // fills an initialized object.
                defaultData.Initialize();
                UpdateInfrastructure(defaultData, deviceCapability.XMLResources.ConfigDefault);
            }
            // if no configuration has been loaded so far create an empty one
            if (Config == null)
            {
                // Fallback when no capability matched or none exist: both objects are built
                // without a capability.
                IConfiguration defaultData = GetNewDefaultConfigInstance(null, null);
                BusinessObject = GetNewConfigInstance(null, null, defaultData);
                defaultData.Initialize();
                // Init the empty configuration from an empty xml string
                UpdateInfrastructure(defaultData, string.Empty);
            }
            // Always reached when either branch produced a configuration; units are set up before
            // defaults are applied.
            if (Config != null)
            {                
                Config.Initialize();
                Config.SetupUnits();
                Config.SetDefaults();
            }
        }
        private void UpdateInfrastructure(IConfiguration infrastructure, string infrastructureXmlResource)
        {
            // The argument is a resource name, not XML; the XML text is looked up here in the
            // shared resource manager.
            string xmlResource = m_xmlResourceManager.GetString(infrastructureXmlResource);
            Deserialize((TConfig)infrastructure, xmlResource);            
            // Units are rebuilt after deserialization because the loaded values can change which
            // units apply.
            infrastructure.SetupUnits();
        }

        #endregion

        #region Public methods
        /// <summary>
        /// Checks the consistency of this configuration instance
        /// </summary>
        public virtual bool IsConfigConsistent()
        {
            return this.Config.IsConfigConsistent();
        }
        protected virtual void OnChangeModuleType(IConfiguration config, string newModuleType)
        {
            // Same module type is a no-op, so repeated calls with an unchanged type keep the
            // current values.
            if (newModuleType != config.DeviceCapability.ModuleType)
            {
                //change Infrastructure first, because setting capability resets all UnitIDs
                IConfiguration configNew = config.Default;
                // Find result is copied into the existing capability object rather than replacing
                // it, so holders of that reference see the new module.
                configNew.DeviceCapability.CopyFrom(BoService.Capabilities.Find(newModuleType));
                configNew.SetupUnits();
                configNew.NotifyCapabilityChange();
                IConfiguration defaultData = configNew;                
                // Reloads the defaults for the new module type from that type's ConfigDefault XML
                // resource.
                UpdateInfrastructure(defaultData, defaultData.DeviceCapability.XMLResources.ConfigDefault);

                config.DeviceCapability.CopyFrom(BoService.Capabilities.Find(newModuleType));
                config.SetupUnits();
                config.NotifyCapabilityChange();
                // ModuleType is set last, after capability, units and notifications are updated.
                config.ModuleType = newModuleType;
                
            }
        }
        #endregion
        #region IGenericBO Members

        /// <summary>
        /// Checks if the configuration is consistent
        /// </summary>
        /// <param name="config">The configuration.</param>
        /// <returns>
        /// List of issues detected during the check, null if no issues have been detected
        /// </returns>
        List<BOValidationError> IGenericConfigBO.IsConfigConsistent(IConfiguration config)
        {
            return IsConfigConsistent(config);
        }
        /// <summary>
        /// Returns whatever Validate returns; the interface contract describes null for no issues.
        /// </summary>
        private static List<BOValidationError> IsConfigConsistent(IConfiguration config)
        {
            return config.Validate();
        }
        #endregion

        #region IReportResourceSupport
        /// <summary>
        /// Gets the resource mapper.
        /// </summary>
        /// <returns></returns>
        public ResourceMapper GetNewResourceMapper()
        {
            return GetNewConfigResourceMapper();
        }
        #endregion

        #region IConfigContainerDeSerializeSupport
        /// <summary>
        /// Deserialize current configuration from XML string.
        /// </summary>
        /// <param name="xml">The XML to deserialize from.</param>
        public void DeserializeCurrentConfig(string xml)
        {
            Deserialize(Config, xml);
        }

        /// <summary>
        /// Serializes current configuration into XML string.
        /// </summary>
        /// <returns>XML string from current configuration</returns>
        public string SerializeCurrentConfig()
        {
            return Serialize(Config);
        }

        /// <summary>
        /// Serializes default configuration into XML string.
        /// </summary>
        /// <returns>XML string of default configuration</returns>
        public string SerializeDefaultConfig()
        {
            return Serialize((TConfig)Config.Default);
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Enum values are replaced with the mapper's localized text so audit entries show readable
        /// values; other values pass through unchanged.
        /// </summary>
        static private object MapEnum(object value, ResourceMapper mapper)
        {
            if (value is Enum)
                return mapper.GetEnumValue(value as Enum);
            else
                return value;
        }

        /// <summary>
        /// Gets the audit trail text of the specified entry.
        /// </summary>
        /// <param name="entry">The entry.</param>
        /// <param name="oldMapper">The old config.</param>
        /// <param name="newMapper">New config.</param>
        /// <returns>localized string of audit trail entry</returns>
        protected virtual string GetConfigAuditTrailText(AuditTrailEntryType entry, ResourceMapper oldMapper, ResourceMapper newMapper)
        {            
            // Operations other than Added, Deleted and Changed yield an empty text, and
            // CreateAuditTrail then drops such entries.
            string retval = "";

            switch (entry.Operation)
            {
                case OperationEnum.Added:
                    {
                        // Added entries only exist in the new configuration, so the new mapper
                        // supplies name and value.
                        string parameterName = newMapper.GetPropertyName(entry.ID);
                        object parameterValue = MapEnum(entry.NewObject, newMapper);

                        retval = String.Format(
                            MethodBaseResources.AuditTrail_AddedMethodParameter,
                            parameterName,
                            parameterValue,
                            entry.NewUnit);
                    }
                    break;
                case OperationEnum.Deleted:
                    {

                        // Deleted entries only exist in the old configuration, so the old mapper
                        // is used throughout.
                        string parameterName = oldMapper.GetPropertyName(entry.ID);
                        object parameterValue = MapEnum(entry.OldObject, oldMapper);

                        retval = String.Format(
                            MethodBaseResources.AuditTrail_DeletedMethodParameter,
                            parameterName,
                            parameterValue,
                            entry.OldUnit);
                    }
                    break;
                case OperationEnum.Changed:
                    {
                        // The old value is mapped with the old mapper and the new value with the
                        // new one, since the module type and its enums may differ between the two.
                        object parameterValueOld = MapEnum(entry.OldObject, oldMapper);
                        // The parameter name comes from the new mapper even for changed entries.
                        string parameterName = newMapper.GetPropertyName(entry.ID);
                        object parameterValue = MapEnum(entry.NewObject, newMapper);


                        retval = String.Format(
                            MethodBaseResources.AuditTrail_ChangedMethodParameter,
                            parameterName,
                            parameterValueOld,
                            parameterValue,
                            entry.OldUnit, entry.NewUnit);
                    }
                    break;
            }

            return retval;
        }
        #endregion
        #region IConfigContainerCloneSupport

        /// <summary>
        /// Creates the audit trail.
        /// </summary>
        /// <param name="oldConfigBO">The old configuration BO.</param>
        /// <param name="newConfigBO">The new configuration BO.</param>
        /// <returns>instance of audit trail instance</returns>
        public IAuditTrail CreateAuditTrail(IGenericConfigBO oldConfigBO, IGenericConfigBO newConfigBO)
        {
            // Both BOs must be DriverConfigBaseBO of the same TConfig; any other implementation of
            // IGenericConfigBO throws InvalidCastException here.
            ResourceMapper oldMapper = ((DriverConfigBaseBO<TConfig>)oldConfigBO).ResourceMapper;
            ResourceMapper newMapper = ((DriverConfigBaseBO<TConfig>)newConfigBO).ResourceMapper;

            List<AuditTrailEntryType> trails = AuditTrailHelper.CompareObjects(oldConfigBO.Config, newConfigBO.Config);

            foreach (AuditTrailEntryType entry in trails)
            {
                entry.AuditTrailText = GetConfigAuditTrailText(entry, oldMapper, newMapper);

            }
            // Iterates backwards so RemoveAt does not shift entries not yet visited.
            for (int i = trails.Count - 1; i >= 0; --i)
            {
                // Entries with no text, including unhandled operations, are left out of the audit
                // trail.
                if (string.IsNullOrEmpty(trails[i].AuditTrailText))
                    trails.RemoveAt(i);
            }

            return new AuditTrail(trails);

        }
        #endregion

        #region IReportableBO

        /// <summary>
        /// Gets the report module attributes.
        /// </summary>
        /// <param name="moduleDisplayName">The module display name.</param>
        /// <param name="moduleType">The module type.</param>
        public override void GetReportModuleAttributes(out string moduleDisplayName, out string moduleType)
        {
            moduleDisplayName = Config.DisplayName;
            moduleType = Config.ModuleDisplayType;
        }


        #endregion

        #region Private Members
        protected abstract System.Resources.ResourceManager GetXmlResourceManager();

        /// <summary>
        /// Gets the resource string with the specified name.
        /// </summary>
        /// <param name="resourceName">Name of the resource.</param>
        /// <returns>the resource string</returns>
        public abstract string GetResourceString(string resourceName);
        #endregion

        #region IConfigContainerBase Members

        /// <summary>
        /// Gets the config.
        /// </summary>
        IConfiguration IConfigContainerBase.Config
        {
            get { return this.Config; }
        }

        #endregion

        #region IGenericConfigBO Members

        /// <summary>
        /// Gets the service provider.
        /// </summary>
        public IServiceProvider ServiceProvider
        {
            get { return m_serviceProvider; }
        }

        /// <summary>
        /// Gets the config bo service.
        /// </summary>
        public IBOService BoService
        {
            get { return m_boService; }
        }

        /// <summary>
        /// Gets the config.
        /// </summary>
        public TConfig Config
        {
            get { return (TConfig)this.BusinessObject; }
        }

        /// <summary>
        /// Gets the config.
        /// </summary>
        IConfiguration IGenericConfigBO.Config
        {
            get { return Config; }
        }
        public IConfiguration GetTemporaryConfigBoClone(IConfiguration objectToClone)
        {
            // The clone gets its own default configuration copied from the source's defaults, so
            // edits to the clone do not touch the source's default data.
            IConfiguration defaultDataForClone = GetNewDefaultConfigInstance(objectToClone.GetType(),
                                                        objectToClone.DeviceCapability);
            // Order per object: Initialize, CopyFrom, then SetupUnits, matching the construction
            // sequence used elsewhere.
            defaultDataForClone.Initialize();
            defaultDataForClone.CopyFrom(objectToClone.Default);
            defaultDataForClone.SetupUnits();
            IConfiguration clone = GetNewConfigInstance(objectToClone.GetType(),
                                                        objectToClone.DeviceCapability, defaultDataForClone);        
            clone.Initialize();
            clone.CopyFrom(objectToClone);
            clone.SetupUnits();
            // Registered with the container so the temporary clone is known to it.
            this.RegisterClone(clone);
            return clone;
        }
        #endregion

        #region IConfigContainerDeSerializeSupport Members

        void IConfigContainerDeSerializeSupport.Deserialize(string xml, IConfiguration target)
        {
            Deserialize((TConfig)target, xml);
        }

        string IConfigContainerDeSerializeSupport.Serialize(IConfiguration objectToSerialize)
        {
            return Serialize((TConfig)objectToSerialize);
        }


        #endregion

        #region IConfigContainerModuleTypeChangeSupport
        /// <summary>
        /// Never does anything; IsBoTypeSwitchNecessaryForModuleType always returns false, so
        /// callers do not need it.
        /// </summary>
        public void ExchangeBoTypeForNewModuleType(IConfiguration config, string newModuleType)
        {                       
        }

        public bool IsBoTypeSwitchNecessaryForModuleType(IConfiguration config, string newModuleType)
        {
            return false;
        }

        /// <summary>
        /// Gets called when the module type should be changed
        /// </summary>
        /// <param name="config">the configuration which module type should be changed</param>
        /// <param name="newModuleType">new module type</param>
        public void UpdateModuleType(IConfiguration config, string newModuleType)
        {
            OnChangeModuleType(config, newModuleType);
        }

        #endregion

    }
}
