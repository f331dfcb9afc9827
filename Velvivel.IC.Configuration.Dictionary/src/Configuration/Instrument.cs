/*
 * Describes one instrument in the configuration tree: its connection kind, identity attributes, an
 * optional gradient and three lists of child parts, all mapped to XML attributes and elements for
 * serialization.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Velvivel.IC.Configuration.Dictionary.Configuration
{
    [System.Serializable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Instrument
    {
        public Instrument()
        {
            ConnectionType = ConnectionType.Unknown;
            Type = string.Empty;
            Description = string.Empty;
            Name = "Instrument";
            RackCode = string.Empty;
            InstrumentID = 0;
            // The three lists start empty, never null, so callers can add to them or loop over
            // them right after construction; Gradient alone stays null until it is set.
            Modules = new List<Module>();
            MSBDevices = new List<MSBDevice>();
            ExtensionModules = new List<ExtensionModule>();
        }

        [XmlAttribute("ConnectionType")]
        public ConnectionType ConnectionType { get; set; }

        [XmlAttribute("InstrumentID")]
        public int InstrumentID { get; set; }

        [XmlAttribute("Type")]
        public string Type { get; set; }

        [XmlAttribute("Description")]
        public string Description { get; set; }

        [XmlAttribute("Name")]
        public string Name { get; set; }

        [XmlAttribute("RackCode")] 
        public string RackCode { get; set; }

        /// <summary>
        /// Order fixes the element sequence in the XML: Gradient first, then each Module, MSBDevice
        /// and ExtensionModule as repeated sibling elements without a wrapper.
        /// </summary>
        [XmlElement("Gradient", Order = 1)] 
        public Gradient Gradient { get; set; }

        [XmlElement("Module", Order = 2)]
        public List<Module> Modules { get; set; }

        [XmlElement("MSBDevice", Order = 3)]
        public List<MSBDevice> MSBDevices { get; set; }

        [XmlElement("ExtensionModule", Order = 4)]
        public List<ExtensionModule> ExtensionModules { get; set; }

        public override string ToString()
        {
            return string.Empty;
        }

    }
}
