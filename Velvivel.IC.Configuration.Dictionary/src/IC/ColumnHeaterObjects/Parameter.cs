/*
 * Holds the Kr, Tn, Tv and Limit values of the column heater as strings, written as four ordered
 * XML elements.
 */
using System.Xml.Serialization;
using System.ComponentModel;

namespace Velvivel.IC.Configuration.Dictionary.IC.ColumnHeaterObjects
{
    [TypeConverterAttribute(typeof(ExpandableObjectConverter))]
    public class Parameter
    {
        public Parameter()
        {
            // Values stay as text, so any numeric format in the input is kept unchanged and not
            // checked here.
            this.Kr = string.Empty;
            this.Tn = string.Empty;
            this.Tv = string.Empty;
            this.Limit = string.Empty;
        }

        [XmlElement("Kr", Order = 1)]
        public string Kr { get; set; }

        [XmlElement("Tn", Order = 2)]
        public string Tn { get; set; }

        [XmlElement("Tv", Order = 3)]
        public string Tv { get; set; }

        [XmlElement("Limit", Order = 4)]
        public string Limit { get; set; }

        public override string ToString()
        {
            return string.Empty;
        }
    }
}
