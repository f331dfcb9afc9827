/*
 * Holds seven text fields for one RemBox entry, Type through AutoPoll, written in that order, and
 * Assembly keeps four of them next to a single RemBoxBase. It is a different type from
 * SYS.AssemblyObjects.RemBox, which has only mask and level.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Velvivel.IC.Configuration.Dictionary.SYS.InfoObjects.AssemblyObjects
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class RemBox
    {
        public RemBox()
        {
            // Starting every field as an empty string means a fresh entry still writes all seven
            // elements.
            Type = string.Empty;
            Address = string.Empty;
            Lock = string.Empty;
            Outputs = string.Empty;
            Inputs = string.Empty;
            Change = string.Empty;
            AutoPoll = string.Empty;
        }

        #region Members
        [XmlElement("Type", Order = 1)]
        public string Type { get; set; }

        [XmlElement("Address", Order = 2)]
        public string Address { get; set; }

        [XmlElement("Lock", Order = 3)]
        public string Lock { get; set; }

        [XmlElement("Outputs", Order = 4)]
        public string Outputs { get; set; }

        [XmlElement("Inputs", Order = 5)]
        public string Inputs { get; set; }

        [XmlElement("Change", Order = 6)]
        public string Change { get; set; }

        [XmlElement("AutoPoll", Order = 7)]
        public string AutoPoll { get; set; }
        #endregion members
        public override string ToString()
        {
            return string.Empty;
        }
    }
}
