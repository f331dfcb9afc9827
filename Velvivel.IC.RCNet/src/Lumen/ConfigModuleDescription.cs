/*
 * Presents a ConfigurationObject to RapidControl as a module description. Serial number, firmware
 * revision and display name are read from the wrapped object on each get, so they follow changes
 * made to that object but not a later replacement of the caller's reference to it. Module ID and
 * connection info are fixed, and the vendor comes from the executing assembly. The additional
 * descriptions hold the single key and value given to the constructor.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Velvivel.IC.RCNet.Lumen
{
   using Agilent.RapidControl.ConfigInterfaces;
   using Agilent.RapidControl.DataInterfaces;
   using Agilent.RapidControl.KeyValueInterfaces;

   class ConfigModuleDescription : IRCConfigModuleDescription
   {
      #region local member variables
      private readonly AdditionalDescriptionsType additionalHeaderInformation;
      private readonly ConfigurationObject localConfiguration;
      #endregion

       
      public ConfigModuleDescription(ConfigurationObject configuration, string key, string value)
      {
         localConfiguration = configuration;
         additionalHeaderInformation = new AdditionalDescriptionsType(key, value);
      }

      #region [IRCConfigModuleDescription]
      public IRCKeyValueString[] AdditionalDescriptions
      {
         get
         {
            return (additionalHeaderInformation.Information);
         }
      }

      public IRCConnectionInfo ConnectionInfo
      {
         get { return null; }
      }

      public string FirmwareRevision
      {
         get
         {
            return (localConfiguration.FirmwareRevision);
         }
      }

      public virtual string ModuleDisplayName
      {
         get
         {
            // Formatting through a single placeholder turns a null device name into an empty
            // string.
            return (string.Format("{0}", localConfiguration.DeviceName));
         }
      }

      public string ModuleID
      {
         get
         {
            return "IC";
         }
      }

      public string SerialNumber
      {
         get { return localConfiguration.SerialNumber; }
      }

      public string Vendor
      {
         // Reads the Company value of the AssemblyCompanyAttribute on the assembly that contains
         // this class.
         get { return ((AssemblyCompanyAttribute)Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyCompanyAttribute), false)).Company; }
      }      
      #endregion

      #region class AdditionalDescriptionsType
      protected class AdditionalDescriptionsType
      {
         private readonly List<KeyValueStringHelper> keyValuePairs;

         public AdditionalDescriptionsType(string key, string value)
         {
            keyValuePairs = new List<KeyValueStringHelper> { new KeyValueStringHelper(key, value) };
         }

         public IRCKeyValueString[] Information
         {
            get
            {
               // Each get copies the list into a new array, so callers can't add or remove entries
               // in the stored list, though the entries themselves are shared. The array is
               // returned as the interface type through array covariance.
               KeyValueStringHelper[] values = new KeyValueStringHelper[keyValuePairs.Count];
               keyValuePairs.CopyTo(values, 0);

               IRCKeyValueString[] ret = values;
               return (ret);
            }
         }
      } 
      #endregion

      #region class KeyValueHelper
      private class KeyValueStringHelper : IRCKeyValueString
      {
         public KeyValueStringHelper(string key, string value)
         {
            ID = key;
            Value = value;
         }

         public string ID { get; set; }

         public string Value { get; set; }

      } 
      #endregion
   }
}
