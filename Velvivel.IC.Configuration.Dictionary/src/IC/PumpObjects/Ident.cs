/*
 * Identifies a pump module: eight strings (Type, Serial, PcbSerial, BaugruppenNr, OperationTime,
 * State, Version and ServiceData), followed by the nested Msb, ExtensionModul and SchaltZyklen
 * nodes, written in Order 1 to 11. The nested classes are simple holders of two or three strings.
 * They are shown as expandable rows in a property grid and serialize as child elements under
 * Ident. The SuppressorObjects namespace declares its own Msb and ExtensionModul with the same
 * members, and those are separate types from these.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.ComponentModel;

namespace Velvivel.IC.Configuration.Dictionary.IC.PumpObjects
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Ident
    {
        /// <summary>
        /// The constructor starts every string as empty and creates the three nested nodes.
        /// Deserialization then fills only the elements actually found in the XML, and anything
        /// missing keeps these defaults.
        /// </summary>
        public Ident()
        {
            this.Type = string.Empty;
            this.Serial = string.Empty;
            this.PcbSerial = string.Empty;
            this.BaugruppenNr = string.Empty;
            this.OperationTime = string.Empty;
            this.State = string.Empty;
            this.Version = string.Empty;
            this.ServiceData = string.Empty;
            // These three objects are created so that chained access such as Ident.Msb.Port never
            // meets a null parent on a new or deserialized object.
            this.Msb = new Msb();
            this.ExtensionModul = new ExtensionModul();
            this.SchaltZyklen = new SchaltZyklen();
        }

        [XmlElement("Type", Order = 1)]
        public string Type { get; set; }

        [XmlElement("Serial", Order = 2)]
        public string Serial { get; set; }

        [XmlElement("PcbSerial", Order = 3)]
        public string PcbSerial { get; set; }

        [XmlElement("BaugruppenNr", Order = 4)]
        public string BaugruppenNr { get; set; }

        [XmlElement("OperationTime", Order = 5)]
        public string OperationTime { get; set; }

        [XmlElement("State", Order = 6)]
        public string State { get; set; }

        [XmlElement("Version", Order = 7)]
        public string Version { get; set; }

        [XmlElement("ServiceData", Order = 8)]
        public string ServiceData { get; set; }

        /// <summary>
        /// The nested elements come after all eight string elements, because their Orders start at
        /// 9.
        /// </summary>
        [XmlElement("Msb", Order = 9)]
        public Msb Msb { get; set; }

        [XmlElement("ExtensionModul", Order = 10)]
        public ExtensionModul ExtensionModul { get; set; }

        [XmlElement("SchaltZyklen", Order = 11)]
        public SchaltZyklen SchaltZyklen { get; set; }

        public override string ToString()
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// Ident/Msb
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Msb
    {
        /// <summary>
        /// Port and Pos start empty and are written in that order under the Msb element.
        /// </summary>
        public Msb()
        {
            this.Port = string.Empty;
            this.Pos = string.Empty;
        }
        [XmlElement("Port", Order = 1)]
        public string Port { get; set; }

        [XmlElement("Pos", Order = 2)]
        public string Pos { get; set; }

        public override string ToString()
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// Ident/ExtensionModul
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ExtensionModul
    {
        /// <summary>
        /// Serial and DeviceType default to empty strings, and only elements present in the input
        /// replace them.
        /// </summary>
        public ExtensionModul()
        {
            this.Serial = string.Empty;
            this.DeviceType = string.Empty;
        }

        [XmlElement("Serial", Order = 1)]
        public string Serial { get; set; }

        [XmlElement("DeviceType", Order = 2)]
        public string DeviceType { get; set; }

        public override string ToString()
        {
            return string.Empty;
        }
    }
    /// <summary>
    /// Ident/SchaltZyklen
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class SchaltZyklen
    {
        /// <summary>
        /// ValveA, ValveB and ValveC are each kept as a string, default to empty, and serialize in
        /// that order.
        /// </summary>
        public SchaltZyklen()
        {
            this.ValveA = string.Empty;
            this.ValveB = string.Empty;
            this.ValveC = string.Empty;
        }

        [XmlElement("ValveA", Order = 1)]
        public string ValveA { get; set; }

        [XmlElement("ValveB", Order = 2)]
        public string ValveB { get; set; }

        [XmlElement("ValveC", Order = 3)]
        public string ValveC { get; set; }

        public override string ToString()
        {
            return string.Empty;
        }
    }
}
