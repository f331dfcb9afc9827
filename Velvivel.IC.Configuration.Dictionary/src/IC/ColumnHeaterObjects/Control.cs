/*
 * Holds six column heater control values as strings, from Controller to TempIst, serialized as XML
 * elements in that order.
 */
using System.Xml.Serialization;
using System.ComponentModel;

namespace Velvivel.IC.Configuration.Dictionary.IC.ColumnHeaterObjects
{
    [TypeConverterAttribute(typeof(ExpandableObjectConverter))]
    public class Control
    {
        public Control()
        {
            this.Controller = string.Empty;
            this.Actuator = string.Empty;
            this.Ventilator = string.Empty;
            this.Digit = string.Empty;
            // Temp and TempIst are separate elements kept as raw text, and nothing here compares
            // or converts them.
            this.Temp = string.Empty;
            this.TempIst = string.Empty;
        }

        [XmlElement("Controller", Order = 1)]
        public string Controller { get; set; }

        [XmlElement("Actuator", Order = 2)]
        public string Actuator { get; set; }

        [XmlElement("Ventilator", Order = 3)]
        public string Ventilator { get; set; }

        [XmlElement("Digit", Order = 4)]
        public string Digit { get; set; }

        [XmlElement("Temp", Order = 5)]
        public string Temp { get; set; }

        [XmlElement("TempIst", Order = 6)]
        public string TempIst { get; set; }

        /// <summary>
        /// Empty defaults mean an unset value still produces an empty element rather than none.
        /// </summary>
        public override string ToString()
        {
            return string.Empty;
        }
    }
}
