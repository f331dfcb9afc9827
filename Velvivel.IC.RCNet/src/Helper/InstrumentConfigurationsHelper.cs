using System;
using System.Diagnostics;
using System.Collections.Generic;

namespace Velvivel.IC.RCNet.Helper
{
    /// <summary>
    /// InstrumentConfigurationHelper is a static helper class for instrument configuration realted object accessing.
    /// <remarks>
    /// This static helper class may be used from any class in the Velvivel.IC.RCNet namespace.
    /// </remarks>
    /// </summary>
    public static class InstrumentConfigurationsHelper
    {
        #region Lock

        private static readonly object Padlock = new object();

        #endregion

        #region instrumentConfigurations
        /// <summary>
        /// instrumentConfigurations stores instruments confiugration
        /// </summary>
        private static Instruments instance;
        /// <summary>
        /// Double-checked lazy load under Padlock. If deserialization fails, instance stays null,
        /// the error is logged, and the next access retries; the lookups below then throw
        /// NullReferenceException.
        /// </summary>
        private static Instruments instrumentConfigurations
        {
            get
            {
                if (instance == null)
                {
                    lock (Padlock)
                    {
                        if (instance == null)
                        {
                            Exception ex;
                            Instruments.Deserialize(XmlResources.StaticInstrumentConfigurations, out instance, out ex );
                            if (ex != null)
                            {
                                Helper.Debug.LogError(1, ex.Message);
                            }
                        }
                    }
                }
                return instance;
            }
        }
        #endregion

        #region GetInstrumentByType
        /// <summary>
        /// GetInstrumentByType gets instrument definition from static instruments configuration
        /// </summary>
        /// <param name="type">Instrument type</param>
        /// <returns>Instrument definition</returns>
        public static InstrumentsInstrument GetInstrumentByType(string type)
        {
            // Returns the first match by Type, or null when there is none; duplicate types resolve
            // to the earliest entry.
            return instrumentConfigurations.Instrument.Find(
                delegate(InstrumentsInstrument inst)
                {
                    return inst.Type == type;
                });
        }
        #endregion

        #region GetInstrumentByFirmwareReplyType
        /// <summary>
        /// GetInstrumentByFirmwareReplyType gets instrument definition from static instruments configuration
        /// </summary>
        /// <param name="firmwareReplyType">firmware reply type</param>
        /// <returns>Instrument definition</returns>
        public static InstrumentsInstrument GetInstrumentByFirmwareReplyType(string firmwareReplyType)
        {
            // The Exists check is redundant with Find, which already returns null on no match; it
            // only doubles the scan.
            if (instrumentConfigurations.Instrument.Exists(
                delegate(InstrumentsInstrument inst)
                {
                    return inst.FirmwareReplyType == firmwareReplyType;
                }))
            {
                return instrumentConfigurations.Instrument.Find(
                    delegate(InstrumentsInstrument inst)
                    {
                        return inst.FirmwareReplyType == firmwareReplyType;
                    });
            }
            return null;
        }
        #endregion

        #region GetModuleByType
        /// <summary>
        /// GetModuleByType gets module definition from static instruments configuration
        /// </summary>
        /// <param name="type">Module type</param>
        /// <returns>Module definition</returns>
        public static InstrumentsInstrumentModulesModule GetModuleByType(string type)
        {
            // Searches instruments in list order and returns the first module with the type, so a
            // type shared by several instruments always yields the first instrument's module.
            // Throws if any instrument has null Modules.
            foreach (InstrumentsInstrument instrument in instrumentConfigurations.Instrument)
            {
                InstrumentsInstrumentModulesModule module = instrument.Modules.Module.Find(
                    delegate(InstrumentsInstrumentModulesModule mod)
                    {
                        return mod.Type == type;
                    });
                if (module != null) 
                {
                    return module;
                }
            }
            return null;
        }
        #endregion

        /// <summary>
        /// Returns all matches; the list is empty, never null, when nothing matches.
        /// </summary>
        public static List<InstrumentsInstrument> GetInstrumentByInstrumentType(string instrumentType)
        {
            return instrumentConfigurations.Instrument.FindAll(
                delegate(InstrumentsInstrument inst)
                {
                    return inst.InstrumentType == instrumentType;
                });
        }

        #region GetModuleByName
        /// <summary>
        /// GetModuleByName gets module definition from static instruments configuration
        /// </summary>
        /// <param name="moduleName">Module name</param>
        /// <returns>Module definition</returns>
        public static InstrumentsInstrumentModulesModule GetModuleByName(string moduleName)
        {
            foreach (InstrumentsInstrument instrument in instrumentConfigurations.Instrument)
            {
                InstrumentsInstrumentModulesModule module = instrument.Modules.Module.Find(
                    delegate(InstrumentsInstrumentModulesModule mod)
                    {
                        return mod.Name == moduleName;
                    });
                if (module != null)
                {
                    return module;
                }
            }
            return null;
        }
        #endregion
    }
}
