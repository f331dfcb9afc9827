/*
 * Holds eleven detector status values, from Raw and State through Potential, Current, Charge and
 * TestPotential, all stored as strings for XML and grid display.
 */
using System.Xml.Serialization;
using System.ComponentModel;

namespace Velvivel.IC.Configuration.Dictionary.IC.VADetectorObjects
{
    /// <summary>
    /// The VADetectorInfo root namespace only matters when Info itself is serialized as the
    /// document root.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [XmlRoot(Namespace ="VADetectorInfo")]
    public class Info
    {
        /// <summary>
        /// Every value starts as an empty string, so a new object writes all eleven elements. None
        /// is converted to a number here, so units and formats stay as the caller supplies them.
        /// </summary>
        public Info()
        {
            Raw = string.Empty;
            State = string.Empty;
            SeqState = string.Empty;
            Error = string.Empty;
            ProgNr = string.Empty;
            Temp = string.Empty;
            Time = string.Empty;
            Potential = string.Empty;
            Current = string.Empty;
            Charge = string.Empty;
            TestPotential = string.Empty;
        }

        /// <summary>
        /// Orders run 1 to 11 with no gaps; a new member needs its own Order, or XmlSerializer
        /// rejects the type.
        /// </summary>
        [XmlElement("Raw", Order = 1)]
        public string Raw { get; set; }
        [XmlElement("State", Order = 2)]
        public string State { get; set; }
        [XmlElement("SeqState", Order = 3)]
        public string SeqState { get; set; }
        [XmlElement("Error", Order = 4)]
        public string Error { get; set; }
        [XmlElement("ProgNr", Order = 5)]
        public string ProgNr { get; set; }
        [XmlElement("Temp", Order = 6)]
        public string Temp { get; set; }
        [XmlElement("Time", Order = 7)]
        public string Time { get; set; }
        [XmlElement("Potential", Order = 8)]
        public string Potential { get; set; }
        [XmlElement("Current", Order = 9)]
        public string Current { get; set; }
        [XmlElement("Charge", Order = 10)]
        public string Charge { get; set; }
        [XmlElement("TestPotential", Order = 11)]
        public string TestPotential { get; set; }

        public override string ToString()
        {
            return string.Empty;
        }
    }
}
