/*
 * Defines the suppressor's Ident node, together with its own Msb, ExtensionModul and Info classes.
 * Ident holds eight strings followed by Msb and ExtensionModul, written in Order 1 to 10. It
 * differs from the pump Ident in having Mode instead of Type and Schaltzyklen as a plain string
 * rather than a nested node. The Msb and ExtensionModul declared here are separate types from the
 * same-named pump classes, even though their members match. Info is a stand-alone node of four
 * strings that Ident does not reference.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.ComponentModel;

namespace Velvivel.IC.Configuration.Dictionary.IC.SuppressorObjects
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Ident
    {
        /// <summary>
        /// All strings start empty and both nested nodes are created up front, so a deserialized
        /// Ident never has a null Msb or ExtensionModul.
        /// </summary>
        public Ident()
        {
            this.Mode = string.Empty;
            this.State = string.Empty;
            this.Serial = string.Empty;
            this.PcbSerial = string.Empty;
            this.BaugruppenNr = string.Empty;
            this.Schaltzyklen = string.Empty;
            this.Version = string.Empty;
            this.ServiceData = string.Empty;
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

        /// <summary>
        /// Schaltzyklen is a single text element here, so it cannot hold the per-valve values of
        /// the pump SchaltZyklen class.
        /// </summary>
        [XmlElement("Schaltzyklen", Order = 6)]
        public string Schaltzyklen { get; set; }

        [XmlElement("Version", Order = 7)]
        public string Version { get; set; }

        [XmlElement("ServiceData", Order = 8)]
        public string ServiceData { get; set; }

        [XmlElement("Msb", Order = 9)]
        public Msb Msb { get; set; }

        [XmlElement("ExtensionModul", Order = 10)]
        public ExtensionModul ExtensionModul { get; set; }

        public override string ToString()
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// This Msb has the same Port and Pos members as the pump Msb. As a separate type, though, it
    /// cannot be assigned to a pump Ident's Msb.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Msb
    {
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
    /// Serial and DeviceType start empty and serialize in that order under ExtensionModul.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ExtensionModul
    {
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
    /// Holds State, Position, PosValid and LastStep as strings, written in that order. PosValid is
    /// text, not a bool, so its meaning depends on how the reader interprets the string.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Info
    {
        public Info()
        {
            this.State = string.Empty;
            this.Position = string.Empty;
            this.PosValid = string.Empty;
            this.LastStep = string.Empty;
        }
        [XmlElement("State", Order = 1)]
        public string State { get; set; }

        [XmlElement("Position", Order = 2)]
        public string Position { get; set; }

        [XmlElement("PosValid", Order = 3)]
        public string PosValid { get; set; }

        [XmlElement("LastStep", Order = 4)]
        public string LastStep { get; set; }

        public override string ToString()
        {
            return string.Empty;
        }
    }
}
