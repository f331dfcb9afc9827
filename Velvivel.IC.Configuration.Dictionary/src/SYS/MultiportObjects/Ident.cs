/*
 * Holds twelve text fields followed by one nested Msb object, written as child elements in Order
 * from Mode to Msb. The constructor creates Msb along with the empty strings, so a new Ident
 * serializes with an Msb element holding an empty Pos, and a grid can expand it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Velvivel.IC.Configuration.Dictionary.SYS.MultiportObjects
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Ident
    {
        public Ident()
        {
            Mode = string.Empty;
            State = string.Empty;
            Serial = string.Empty;
            PcbSerial = string.Empty;
            BaugruppenNr = string.Empty;
            Schaltzyklen = string.Empty;
            // MaxPositions, InitPosition and StepsPerSwitch look numeric but are stored as
            // strings. No parsing or range check is made, so any text round-trips unchanged.
            MaxPositions = string.Empty;
            InitPosition = string.Empty;
            StepsPerSwitch = string.Empty;
            Forward = string.Empty;
            Version = string.Empty;
            ServiceData = string.Empty;

            // Without this line Msb would be null, and XmlSerializer would leave the Msb element
            // out entirely.
            Msb = new Msb();
        }

        #region Members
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

        [XmlElement("Schaltzyklen", Order = 6)]
        public string Schaltzyklen { get; set; }

        [XmlElement("MaxPositions", Order = 7)]
        public string MaxPositions { get; set; }

        [XmlElement("InitPosition", Order = 8)]
        public string InitPosition { get; set; }

        [XmlElement("StepsPerSwitch", Order = 9)]
        public string StepsPerSwitch { get; set; }

        [XmlElement("Forward", Order = 10)]
        public string Forward { get; set; }

        [XmlElement("Version", Order = 11)]
        public string Version { get; set; }

        [XmlElement("ServiceData", Order = 12)]
        public string ServiceData { get; set; }

        [XmlElement("Msb", Order = 13)]
        public Msb Msb { get; set; }
        #endregion members
        public override string ToString()
        {
            return string.Empty;
        }
    }
}
