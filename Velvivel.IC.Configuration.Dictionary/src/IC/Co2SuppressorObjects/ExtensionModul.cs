/*
 * Holds the serial and device type of an extension module as two ordered XML elements, and the CO2
 * suppressor Ident creates one in its constructor.
 */
using System.Xml.Serialization;
using System.ComponentModel;

namespace Velvivel.IC.Configuration.Dictionary.IC.Co2SuppressorObjects
{
    [TypeConverterAttribute(typeof(ExpandableObjectConverter))]
    public class ExtensionModul
    {
        public ExtensionModul()
        {
            this.Serial = string.Empty;
            this.DeviceType = string.Empty;
        }

        [XmlElement("Serial", Order = 1)]
        public string Serial { get; set; }

        [XmlElement("DeviceType", Order = 2)]
        public string DeviceType { get; set; }

        public override string ToString()
        {
            return string.Empty;
        }
    }
}
