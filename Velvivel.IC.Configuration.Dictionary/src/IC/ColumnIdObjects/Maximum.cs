/*
 * Holds Flow and Pressure strings as two ordered XML elements, both starting empty and shown
 * expandable in a property grid.
 */
using System.Xml.Serialization;
using System.ComponentModel;

namespace Velvivel.IC.Configuration.Dictionary.IC.ColumnIdObjects
{
    [TypeConverterAttribute(typeof(ExpandableObjectConverter))]
    public class Maximum
    {
        public Maximum()
        {
            this.Flow = string.Empty;
            this.Pressure = string.Empty;
        }

        [XmlElement("Flow", Order = 1)]
        public string Flow { get; set; }

        [XmlElement("Pressure", Order = 2)]
        public string Pressure { get; set; }

        public override string ToString()
        {
            return string.Empty;
        }
    }
}
