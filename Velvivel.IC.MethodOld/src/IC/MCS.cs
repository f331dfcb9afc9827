/*
 * Holds the active and on settings for one module, and is created only when the system
 * configuration lists a matching module. CreateNew returns null when nothing matches, so callers
 * must handle a missing instance. Active and On raise change notifications only when their value
 * actually changes. ToEmpowerXml writes both settings as Yes/No string fields under an element
 * supplied by the caller.
 */
using System;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using Velvivel.IC.Method;
using Velvivel.IC.Method.InstrumentConfiguration;
using Velvivel.IC.MethodOld.InstrumentConfigration;

namespace Velvivel.IC.MethodOld.IC
{
    public class Mcs : PropertyBindingBase, System.ComponentModel.IDataErrorInfo
    {
        /// <summary>
        /// A module matches when its Type equals one of these codes and its Description is exactly
        /// "MCS".
        /// </summary>
        static readonly string[] SupportedModuleType =
        { 
        "38503410"
        
        };
        public static Mcs CreateNew(SystemConfiguration config)
        {
            if (SupportedModule(config))
            {
                // New instances start at index 0 with both flags set.
                return new Mcs { Index = 0, Active = true, On = true};
            }
            else
                return null;
        }

        static bool SupportedModule(SystemConfiguration config)
        {
            // True when any instrument has at least one matching module; an empty instrument list
            // gives false.
            bool ret = SupportedModuleType.Any(
                (type) =>
                {
                    return config.InstrumentList.Instruments.Any(
                        (instrument) =>
                        {
                            return instrument.InstrumentModules.Any(
                                (InstrumentModuleDefinition module) =>
                                {
                                    return module.Type == type && module.Description == "MCS";
                                }
                            );
                        });
                });
            return ret;
        }
        [XmlAttribute("index")] public int Index { get; set; }
        private bool active;
        [XmlAttribute("active")]
        public bool Active
        {
            get
            {
                Debug.GetInstance().Log(1, "start");
                return active;
            }
            set
            {
                Debug.GetInstance().LogFormat(1, "old: {0}, new: {1}", active, value);
                // Returning early on an unchanged value keeps bound views from receiving redundant
                // change notifications.
                if (value == active)
                {
                    return;
                }
                active = value;
                RaisePropertyChanged("Active");
            }
        }
        
        private bool on;

        public bool On
        {   get
            {
                return on;
            }
            set
            {
                Debug.GetInstance().LogFormat(1, "old: {0}, new: {1}", on, value);
                if (value == on)
                {
                    return;
                }
                on = value;
                RaisePropertyChanged("On");
            }
        }


        #region Data Error Info Implementation

        /// <summary>
        /// The indexer logs the name and returns null for every property, so no validation error is
        /// ever reported.
        /// </summary>
        public string this[string propertyName]
        {
            get
            {
                Debug.GetInstance().LogFormat(1, "{0}", propertyName);
                return null;
            }
        }

        public string Error => null;

        #endregion

        #region Instrument Control Section

        internal void ToEmpowerXml(XmlElement parent)
        {
            Debug.GetInstance().Log(1, "start");

            // Each boolean is written as the string "Yes" or "No", with an empty last argument.
            EmpowerXml.AppendFieldNameType(parent, "Active", Active ? "Yes":"No", "String", "");
            EmpowerXml.AppendFieldNameType(parent, "On", On ? "Yes" : "No", "String", "");
            
            Debug.GetInstance().Log(1, "end");
        }

        #endregion
    }
}
