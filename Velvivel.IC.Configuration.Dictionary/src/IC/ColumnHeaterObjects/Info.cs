/*
 * Holds eight column heater status strings, among them the state, three error fields, temperature,
 * fuse, tolerance and time, as XML elements in Order 1 to 8.
 */
using System.Xml.Serialization;
using System.ComponentModel;

namespace Velvivel.IC.Configuration.Dictionary.IC.ColumnHeaterObjects
{
    [TypeConverterAttribute(typeof(ExpandableObjectConverter))]
    public class Info
    {
        public Info()
        {
            this.State = string.Empty;
            // Because every element property here carries an Order, XmlSerializer requires one on
            // any element property added to this class as well.
            this.ErrorInput = string.Empty;
            this.ErrorOutput = string.Empty;
            this.ErrorControlBits = string.Empty;
            this.Temp = string.Empty;
            this.Fuse = string.Empty;
            this.Tolerance = string.Empty;
            this.Time = string.Empty;
        }

        [XmlElement("State", Order = 1)]
        public string State { get; set; }

        [XmlElement("ErrorInput", Order = 2)]
        public string ErrorInput { get; set; }

        [XmlElement("ErrorOutput", Order = 3)]
        public string ErrorOutput { get; set; }

        [XmlElement("ErrorControlBits", Order = 4)]
        public string ErrorControlBits { get; set; }

        [XmlElement("Temp", Order = 5)]
        public string Temp { get; set; }

        [XmlElement("Fuse", Order = 6)]
        public string Fuse { get; set; }

        [XmlElement("Tolerance", Order = 7)]
        public string Tolerance { get; set; }

        [XmlElement("Time", Order = 8)]
        public string Time { get; set; }

        /// <summary>
        /// Returns an empty string rather than the type name, so a collapsed property grid row for
        /// this object shows no text.
        /// </summary>
        public override string ToString()
        {
            return string.Empty;
        }
    }
}
