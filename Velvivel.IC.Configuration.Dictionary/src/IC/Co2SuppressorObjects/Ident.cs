/*
 * Gathers the CO2 suppressor's identification strings together with nested Msb and ExtensionModul
 * objects, all written as XML elements in the Order sequence from Mode to ExtensionModul.
 */
using System.Xml.Serialization;
using System.ComponentModel;

namespace Velvivel.IC.Configuration.Dictionary.IC.Co2SuppressorObjects
{
    [TypeConverterAttribute(typeof(ExpandableObjectConverter))]
    public class Ident
    {
        public Ident()
        {
            this.Mode = string.Empty;
            this.State = string.Empty;
            this.Serial = string.Empty;
            this.PcbSerial = string.Empty;
            this.BaugruppenNr = string.Empty;
            this.OperationTime = string.Empty;
            this.Version = string.Empty;
            this.ServiceData = string.Empty;
            // Creating the nested objects here keeps them non-null, so XmlSerializer writes Msb
            // and ExtensionModul elements even when nothing was set, and a property grid can
            // expand them at once.
            this.Msb = new Msb();
            this.ExtensionModul = new ExtensionModul();
        }

        [XmlElement("Mode", Order = 1)]
        public string Mode { get; set; }

        [XmlElement("State", Order = 2)]
        public string State { get; set; }

        [XmlElement("Serial", Order = 3)]
        public string Serial { get; set; }

        [XmlElement("PcbSerial", Order = 4)]
        public string PcbSerial { get; set; }

        [XmlElement("BaugruppenNr", Order = 5)]
        public string BaugruppenNr { get; set; }

        [XmlElement("OperationTime", Order = 6)]
        public string OperationTime { get; set; }

        [XmlElement("Version", Order = 7)]
        public string Version { get; set; }

        [XmlElement("ServiceData", Order = 8)]
        public string ServiceData { get; set; }

        /// <summary>
        /// These two nested elements come last, after the eight string elements, because of their
        /// Order values.
        /// </summary>
        [XmlElement("Msb", Order = 9)]
        public Msb Msb { get; set; }

        [XmlElement("ExtensionModul", Order = 10)]
        public ExtensionModul ExtensionModul { get; set; }

        public override string ToString()
        {
            return string.Empty;
        }
    }
}
