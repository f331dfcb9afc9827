/*
 * Identifies the detector by Type, Serial, PcbSerial, BaugruppenNr and ServiceData, all strings
 * written in that order.
 */
using System.Xml.Serialization;
using System.ComponentModel;

namespace Velvivel.IC.Configuration.Dictionary.IC.VADetectorObjects
{
    /// <summary>
    /// The VADetectorIdent namespace applies only when this class is serialized as the root
    /// element.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [XmlRoot(Namespace ="VADetectorIdent")]
    public class Ident
    {
        /// <summary>
        /// Empty defaults make a new object emit all five elements; the element names, including
        /// BaugruppenNr, must match stored XML exactly to read back.
        /// </summary>
        public Ident()
        {
            Type = string.Empty;
            Serial =string.Empty;
            PcbSerial = string.Empty;
            BaugruppenNr = string.Empty;
            ServiceData = string.Empty;
        }

        [XmlElement("Type", Order = 1)]
        public string Type { get; set; }
        [XmlElement("Serial", Order = 2)]
        public string Serial { get; set; }
        [XmlElement("PcbSerial", Order = 3)]
        public string PcbSerial { get; set; }
        [XmlElement("BaugruppenNr", Order = 4)]
        public string BaugruppenNr { get; set; }
        [XmlElement("ServiceData", Order = 5)]
        public string ServiceData { get; set; }

        public override string ToString()
        {
            return string.Empty;
        }
    }
}
