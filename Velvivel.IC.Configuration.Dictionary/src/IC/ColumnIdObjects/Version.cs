/*
 * Holds Chip and Software version strings as two ordered XML elements; code that imports both
 * System and this namespace must qualify the name to avoid a clash with System.Version.
 */
using System.Xml.Serialization;
using System.ComponentModel;

namespace Velvivel.IC.Configuration.Dictionary.IC.ColumnIdObjects
{
    [TypeConverterAttribute(typeof(ExpandableObjectConverter))]
    public class Version
    {
        public Version()
        {
            this.Chip = string.Empty;
            this.Software = string.Empty;
        }

        [XmlElement("Chip", Order = 1)]
        public string Chip { get; set; }

        [XmlElement("Software", Order = 2)]
        public string Software { get; set; }

        public override string ToString()
        {
            return string.Empty;
        }
    }
}
