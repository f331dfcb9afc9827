/*
 * Holds six text fields for one Stirrer entry, Type, Lock, Address, Speed, Serial and ServiceData,
 * written in that order; Assembly keeps four of them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Velvivel.IC.Configuration.Dictionary.SYS.InfoObjects.AssemblyObjects
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Stirrer
    {
        public Stirrer()
        {
            // Every field starts empty, so a new entry writes all six elements instead of omitting
            // the unset ones.
            Type = string.Empty;
            Lock = string.Empty;
            Address = string.Empty;
            Speed = string.Empty;
            Serial = string.Empty;
            ServiceData = string.Empty;
        }

        #region Members
        [XmlElement("Type", Order = 1)]
        public string Type { get; set; }

        [XmlElement("Lock", Order = 2)]
        public string Lock { get; set; }

        [XmlElement("Address", Order = 3)]
        public string Address { get; set; }

        [XmlElement("Speed", Order = 4)]
        public string Speed { get; set; }
        
        [XmlElement("Serial", Order = 5)]
        public string Serial { get; set; }

        [XmlElement("ServiceData", Order = 6)]
        public string ServiceData { get; set; }
        #endregion members
        /// <summary>
        /// An empty result keeps the collapsed property-grid row blank.
        /// </summary>
        public override string ToString()
        {
            return string.Empty;
        }
    }
}
