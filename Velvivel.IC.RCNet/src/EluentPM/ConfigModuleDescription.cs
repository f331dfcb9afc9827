/*
 * Answers the host's module-description queries for one configuration object and one extra
 * key/value pair. Every property reads the wrapped configuration at access time rather than
 * copying values in the constructor, so later edits to that same object show through. The nested
 * types store the extra pair and hand it out as an array.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Agilent.RapidControl.ConfigInterfaces;
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.KeyValueInterfaces;
using Velvivel.IC.RCNet.Helper;

namespace Velvivel.IC.RCNet.EluentPM
{
   class ConfigModuleDescription : IRCConfigModuleDescription
   {
      #region Privates

      readonly AdditionalDescriptionsType additionalHeaderInformation;
      readonly ConfigurationObject localConfiguration;

      #endregion Privates

      #region Constructors

      public ConfigModuleDescription(ConfigurationObject configuration,
                                      string key, string value)
      {
         // Only the reference is kept; the object passed in is read on every later property
         // access.
         localConfiguration = configuration;
         additionalHeaderInformation = new AdditionalDescriptionsType(key, value);
      }

      #endregion Constructors

      #region Additional information

      /// <summary>
      /// Holds the extra header pairs in a list that starts with exactly one entry, the one given
      /// to the constructor.
      /// </summary>
      protected class AdditionalDescriptionsType
      {
         #region Privates

         readonly List<KeyValueStringHelper> keyValuePairs;

         #endregion Privates

         #region Constructors

         public AdditionalDescriptionsType(string key, string value)
         {
            keyValuePairs = new List<KeyValueStringHelper>();
            keyValuePairs.Add(new KeyValueStringHelper(key, value));
         }
         #endregion Constructors
         #region Properties

         public IRCKeyValueString[] Information
         {
            get
            {
               // Copies the list into a new array on each read, so resizing or reassigning the
               // returned array does not change the stored list.
               KeyValueStringHelper[] additionalData =
                  new KeyValueStringHelper[keyValuePairs.Count];

               keyValuePairs.CopyTo(additionalData, 0);
               return additionalData;
            }
         }
         #endregion Properties
      }

      #endregion Additional information
      #region Key-Value-String Helper

      class KeyValueStringHelper : IRCKeyValueString
      {
         #region Constructors

         public KeyValueStringHelper(string key, string value)
         {
            ID = key;
            Value = value;
         }
         #endregion Constructors
         #region Properties

         public string ID { get; set; }

         public string Value { get; set; }
         #endregion Properties
      }

      #endregion Key-Value-String Helper
      #region interface IRCConfigModuleDescription implementation

      public IRCKeyValueString[] AdditionalDescriptions
      {
         get
         {
            return additionalHeaderInformation.Information;
         }
      }

      public IRCConnectionInfo ConnectionInfo
      {
         get
         {
            return localConfiguration.ConnectionInfo;
         }
      }

      public string FirmwareRevision
      {
         get
         {
            return localConfiguration.FirmwareRevision;
         }
      }

      public virtual string ModuleDisplayName
      {
         get
         {
            // Formatting a null DeviceName yields an empty string rather than null.
            return string.Format("{0}", localConfiguration.DeviceName);
         }
      }

      public string ModuleID
      {
         get
         {
            // The module ID is the display type of the instrument found through the configured
            // firmware reply type.
            return InstrumentConfigurationsHelper.GetInstrumentByFirmwareReplyType(localConfiguration.Instrument.FirmwareReplyType).DisplayType;
         }
      }

      public string SerialNumber
      {
         get
         {
            return localConfiguration.SerialNumber;
         }
      }

      public string Vendor
      {
         get
         {
            // The vendor name comes from the company attribute of the assembly containing this
            // class, not from the configuration.
            return ((AssemblyCompanyAttribute)Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyCompanyAttribute), false)).Company;
         }
      }

      #endregion interface IRCConfigModuleDescription implementation
   }
}
