/*
 * Adapts a ConfigurationObject to the host's module description interface. Every property reads
 * the held configuration each time it is accessed, so its values follow later changes to that same
 * object. The only extra data is a single key-value pair given at construction, handed out as a
 * fresh array copy on each read.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Agilent.RapidControl.ConfigInterfaces;
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.KeyValueInterfaces;
using Velvivel.IC.RCNet.Helper;

namespace Velvivel.IC.RCNet.Alias
{
    internal class ConfigModuleDescription : IRCConfigModuleDescription
    {
        private readonly ConfigurationObject localConfiguration;
        private readonly AdditionalDescriptionsType additionalHeaderInformation;

        public ConfigModuleDescription(ConfigurationObject configuration, string key, string value)
        {
            // Only the reference is kept, so the description reflects field changes made to this
            // object afterwards.
            localConfiguration = configuration;

            additionalHeaderInformation = new AdditionalDescriptionsType(key, value);
        }

        public IRCKeyValueString[] AdditionalDescriptions => additionalHeaderInformation.Information;

        public IRCConnectionInfo ConnectionInfo => localConfiguration.ConnectionInfo;

        public string FirmwareRevision => localConfiguration.FirmwareRevision;

        /// <summary>
        /// A null device name is reported as an empty string. No other property here has a null
        /// fallback.
        /// </summary>
        public string ModuleDisplayName => localConfiguration.DeviceName ?? string.Empty;

        /// <summary>
        /// The instrument lookup by firmware reply type runs again on every read.
        /// </summary>
        public string ModuleID => InstrumentConfigurationsHelper.GetInstrumentByFirmwareReplyType(localConfiguration.Instrument.FirmwareReplyType).DisplayType;

        public string SerialNumber => localConfiguration.SerialNumber;

        /// <summary>
        /// Reads the AssemblyCompanyAttribute of the executing assembly, which is the assembly that
        /// contains this class.
        /// </summary>
        public string Vendor => ((AssemblyCompanyAttribute)Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyCompanyAttribute), false)).Company;

        protected class AdditionalDescriptionsType
        {
            /// <summary>
            /// Holds exactly one pair, the one passed to the constructor.
            /// </summary>
            private readonly List<KeyValueStringHelper> keyValuePairs;

            public AdditionalDescriptionsType(string key, string value)
            {
                keyValuePairs = new List<KeyValueStringHelper>
                {
                    new KeyValueStringHelper(key, value)
                };
            }

            public IRCKeyValueString[] Information
            {
                get
                {
                    // A new array is filled on each read, so a caller that replaces its elements
                    // does not change the stored list.
                    KeyValueStringHelper[] result = new KeyValueStringHelper[keyValuePairs.Count];

                    keyValuePairs.CopyTo(result, 0);

                    return result;
                }
            }
        }
    }
}
