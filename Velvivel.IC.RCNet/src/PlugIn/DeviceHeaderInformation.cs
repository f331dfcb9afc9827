/*
 * Supplies dashboard header data for one device: a configuration object parsed from instrument
 * configuration XML, a module description built lazily from it, and a plug-in area visibility
 * setting with a change event. The constructor and UpdateConfiguration both parse XML through
 * SerializableHelper.SetXml and throw RCFatalException when it reports failure.
 * UpdateConfiguration drops the cached module description, so the next ModuleDescription read
 * rebuilds it from the new configuration and the stored module name and type.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection;
using Agilent.RapidControl.ConfigInterfaces;
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.Types;
using Agilent.RapidControl.UI.DashboardPlugInInterfaces;
using Velvivel.IC.RCNet.Lumen;
using Velvivel.IC.RCNet.Virgo;

namespace Velvivel.IC.RCNet.PlugIn
{
    /// <summary>
    /// Device header information for the dashboard plug-in.
    /// </summary>
    public class DeviceHeaderInformation : IRCDeviceHeaderInformation
    {
        private string ModuleName { get; }
        private string ModuleType { get; }

        private ConfigurationObject configuration;
        private PluginModuleDescription moduleDescription;
        private readonly int deviceId;

        public ConfigurationObject ConfigurationObject
        {
            get { return configuration; }
            set { configuration = value; }
        }

        private PluginAreaVisibilityEnum pluginAreaVisibility = (PluginAreaVisibilityEnum)2;

        /// <summary>
        /// The event starts with an empty handler, so it can be raised without a null check even
        /// when nobody has subscribed.
        /// </summary>
        public event EventHandler PlugInAreaVisibilityChanged = (c, d) => { };

        public DeviceHeaderInformation(int deviceId, DeviceControl.DeviceTypeEnum deviceType,
            string instrumentConfigurationXml, string moduleName = "", string moduleType = "")
        {
            this.deviceId = deviceId;
            ModuleName = moduleName;
            ModuleType = moduleType;

            configuration = new ConfigurationObject("config", deviceType);

            // The out argument replaces the object created just above with the parsed result; a
            // false return aborts construction with an exception.
            if (!SerializableHelper.SetXml(out configuration, instrumentConfigurationXml))
            {
                throw new RCFatalException("instrument configuration xml is not valid");
            }
        }

        /// <summary>
        /// Extends the base module description with DriverVersion and stores the device id given to
        /// the constructor.
        /// </summary>
        private class PluginModuleDescription : Virgo.ConfigModuleDescription, IRCConfigModuleDescriptionDriverVersion
        {
            private int DeviceId { get; set; }

            public PluginModuleDescription(int deviceId, ConfigurationObject configuration, string moduleName,
                string moduleType)
                : base(configuration, moduleName, moduleType)
            {
                DeviceId = deviceId;
            }
       
            public string DriverVersion
            {
                // Read fresh on every access from the version of the assembly containing this
                // code.
                get { return Assembly.GetExecutingAssembly().GetName().Version.ToString(); }
            }
        }

        private class ConnectionInfoDataHelper : IRCConnectionInfo
        {
            public ConnectionInfoDataHelper()
            {
                Address = "234.345.123.566";
                Details = "ConnectionDetails";
                SharedPort = true;
                SubAddress = "255.525.255.020";
                Type = "LAN";
            }

            public string Address { get; set; }
            public string Details { get; set; }
            public bool SharedPort { get; set; }
            public string SubAddress { get; set; }
            public string Type { get; set; }
        }

        private class SubModuleDescriptionsType
        {
            private readonly ObservableCollection<PluginModuleDescription>
                subModuleDescriptions = new ObservableCollection<PluginModuleDescription>();

            /// <summary>
            /// Returns a new array copy on each read, so callers changing the array do not alter
            /// the underlying collection.
            /// </summary>
            public PluginModuleDescription[] Descriptions
            {
                get
                {
                    var tmp = new PluginModuleDescription[subModuleDescriptions.Count];
                    subModuleDescriptions.CopyTo(tmp, 0);
                    return tmp;
                }
            }
        }

        #region PlugInDeviceHeaderInformation Members
        public object DeviceIcon
        {
            // Every read creates a new StatusPlugInIcon instance rather than returning a shared
            // one.
            get { return new StatusPlugInIcon(); }
        }

        public IRCConfigModuleDescriptionDriverVersion ModuleDescription
        {
            get
            {
                // Built on first read and cached; UpdateConfiguration resets the cache, so a later
                // read reflects the latest configuration.
                return moduleDescription ?? (moduleDescription = new PluginModuleDescription(deviceId, configuration,
                           ModuleName,
                           ModuleType));
            }
        }

        public PluginAreaVisibilityEnum PluginAreaVisibility
        {
            get { return pluginAreaVisibility; }
            set
            {
                // The early return means assigning the current value raises no
                // PlugInAreaVisibilityChanged event.
                if (pluginAreaVisibility == value) return;
                pluginAreaVisibility = value;
                PlugInAreaVisibilityChanged(this, EventArgs.Empty);
            }
        }

        public IRCConfigModuleDescriptionDriverVersion[] SubModuleDescriptions
        {
            // Always null, so this header reports no sub-module descriptions.
            get { return null; }
        }
        #endregion

        public void UpdateConfiguration(string configXml)
        {
            // When no configuration exists yet, a Virgo-type object is created before the XML is
            // parsed.
            if (null == configuration)
                configuration = new ConfigurationObject("config", DeviceControl.DeviceTypeEnum.Virgo);
            if (!SerializableHelper.SetXml(out configuration, configXml))
            {
                throw new RCFatalException("instrument configuration xml is not valid");
            }
            // Reached only after parsing succeeds; a failed parse throws first, leaving the cached
            // description in place.
            moduleDescription = null;
        }
    }
}
