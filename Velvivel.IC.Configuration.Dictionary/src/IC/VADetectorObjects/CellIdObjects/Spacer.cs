/*
 * Holds the spacer's Type and CatNo as strings, both started empty so a new object writes both
 * elements; it shows as an expandable grid node with no summary text.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace Velvivel.IC.Configuration.Dictionary.IC.VADetectorObjects.CellIdObjects
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Spacer
    {
        public Spacer()
        {
            Type = string.Empty;
            CatNo = string.Empty;
        }

        [XmlElement("Type", Order = 1)]
        public string Type { get; set; }
        [XmlElement("CatNo", Order = 2)]
        public string CatNo { get; set; }

        public override string ToString()
        {
            return string.Empty;
        }
    }
}
