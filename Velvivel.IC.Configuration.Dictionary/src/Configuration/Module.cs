/*
 * Describes one module of an instrument, tying it to an instrument and a device by number and
 * carrying its list of settings, all read from and written to XML attributes and Setting elements.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Velvivel.IC.Configuration.Dictionary.Configuration
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Module
    {
        /// <summary>
        /// Name and Settings are not set here, so both stay null until assigned; Visible defaults
        /// to true and the numbers to zero.
        /// </summary>
        public Module()
        {
            Type = string.Empty;
            Description = string.Empty;
            Index = 0;
            Visible = true;
        }

        [XmlAttribute("Type")]
        public string Type { get; set; }

        [XmlAttribute("Description")]
        public string Description { get; set; }

        [XmlAttribute("Name")]
        public string Name { get; set; }

        [XmlAttribute("InstrumentID")]
        public int InstrumentID { get; set; }

        [XmlAttribute("DeviceID")]
        public int DeviceID { get; set; }

        [XmlAttribute("Index")]
        public int Index { get; set; }

        [XmlAttribute("Visible")]
        public bool Visible { get; set; }

        [XmlElement("Setting", Order = 1)]
        public List<Setting> Settings { get; set; }

        public override string ToString()
        {
            return string.Empty;
        }
    }
}
