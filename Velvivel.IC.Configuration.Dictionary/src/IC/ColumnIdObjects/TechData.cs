/*
 * Holds a column's technical data strings, InnenDM, Length, Particel, phLow and phHigh, as five
 * ordered XML elements.
 */
using System.Xml.Serialization;
using System.ComponentModel;

namespace Velvivel.IC.Configuration.Dictionary.IC.ColumnIdObjects
{
    [TypeConverterAttribute(typeof(ExpandableObjectConverter))]
    public class TechData
    {
        public TechData()
        {
            this.InnenDM = string.Empty;
            this.Length = string.Empty;
            this.Particel = string.Empty;
            this.phLow = string.Empty;
            this.phHigh = string.Empty;
        }

        [XmlElement("InnenDM", Order = 1)]
        public string InnenDM { get; set; }

        [XmlElement("Length", Order = 2)]
        public string Length { get; set; }

        [XmlElement("Particel", Order = 3)]
        public string Particel { get; set; }

        /// <summary>
        /// The property names match the element names exactly, including the lowercase ph prefix,
        /// and nothing here checks that phLow is below phHigh.
        /// </summary>
        [XmlElement("phLow", Order = 4)]
        public string phLow { get; set; }

        [XmlElement("phHigh", Order = 5)]
        public string phHigh { get; set; }

        public override string ToString()
        {
            return string.Empty;
        }
    }
}
