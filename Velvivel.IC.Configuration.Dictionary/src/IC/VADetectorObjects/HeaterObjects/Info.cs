/*
 * Keeps the heater's State, ErrorInput and Tolerance values as text; empty defaults make all three
 * elements appear when a new object is serialized.
 */
using System.Xml.Serialization;
using System.ComponentModel;

namespace Velvivel.IC.Configuration.Dictionary.IC.VADetectorObjects.HeaterObjects
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Info
    {
        public Info()
        {
            State = string.Empty;
            ErrorInput = string.Empty;
            Tolerance = string.Empty;
        }

        [XmlElement("State", Order = 1)]
        public string State { get; set; }
        [XmlElement("ErrorInput", Order = 2)]
        public string ErrorInput { get; set; }
        [XmlElement("Tolerance", Order = 3)]
        public string Tolerance { get; set; }

        /// <summary>
        /// Leaves the collapsed grid entry without summary text.
        /// </summary>
        public override string ToString()
        {
            return string.Empty;
        }
    }
}
