/*
 * Defines the Assembly node and its three nested nodes. Six plain strings come first, followed by
 * the StartIncr, PressDelay and FlowKorr objects, and XmlSerializer writes them in the Order
 * sequence 1 to 9. Each nested class is serialized as a child element and, through
 * ExpandableObjectConverter, shows in a property grid as an expandable row with an empty summary.
 * PressDelay and FlowKorr have the same three members but stay separate types, so each keeps its
 * own element name and can change on its own.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using System.ComponentModel;

namespace Velvivel.IC.Configuration.Dictionary.IC.PumpObjects
{
    /// <summary>
    /// The ExpandableObjectConverter lets a property grid open this object and edit each public
    /// property in place.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Assembly
    {
        /// <summary>
        /// The simple values start empty and the three nested nodes are created at once. Code that
        /// reaches into Assembly.PressDelay.Percent on a fresh or deserialized object therefore
        /// finds a non-null parent, even when the XML left the element out.
        /// </summary>
        public Assembly()
        {
            this.Delay = string.Empty;
            this.Marker = string.Empty;
            this.SC_VREF = string.Empty;
            this.PC_VOLT = string.Empty;
            this.Steps = string.Empty;
            this.ClearError = string.Empty;
            // If one of these nested objects were not created, a missing element in the input
            // would leave the property null. Any chained access to it would then throw.
            this.StartIncr = new StartIncr();
            this.PressDelay = new PressDelay();
            this.FlowKorr = new FlowKorr();
        }
        [XmlElement("Delay", Order = 1)]
        public string Delay { get; set; }

        [XmlElement("Marker", Order = 2)]
        public string Marker { get; set; }

        [XmlElement("SC_VREF", Order = 3)]
        public string SC_VREF { get; set; }

        [XmlElement("PC_VOLT", Order = 4)]
        public string PC_VOLT { get; set; }

        [XmlElement("Steps", Order = 5)]
        public string Steps { get; set; }

        [XmlElement("ClearError", Order = 6)]
        public string ClearError { get; set; }

        /// <summary>
        /// Complex members get Orders after all the string members, so their elements come last
        /// inside Assembly, starting with StartIncr at position 7.
        /// </summary>
        [XmlElement("StartIncr", Order = 7)]
        public StartIncr StartIncr { get; set; }

        [XmlElement("PressDelay", Order = 8)]
        public PressDelay PressDelay { get; set; }

        [XmlElement("FlowKorr", Order = 9)]
        public FlowKorr FlowKorr { get; set; }

        public override string ToString()
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// Assembly/StartIncr
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class StartIncr
    {
        /// <summary>
        /// Time and Flow both start as empty strings, so a StartIncr element with no children reads
        /// back as two empty values.
        /// </summary>
        public StartIncr()
        {
            this.Time = string.Empty;
            this.Flow = string.Empty;
        }
        [XmlElement("Time", Order = 1)]
        public string Time { get; set; }

        [XmlElement("Flow", Order = 2)]
        public string Flow { get; set; }

        public override string ToString()
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// Assembly/PressDelay
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class PressDelay
    {
        /// <summary>
        /// Percent, Absolute and FifoLen are serialized in that order. All three stay empty until
        /// they are set or read from XML.
        /// </summary>
        public PressDelay()
        {
            this.Percent = string.Empty;
            this.Absolute = string.Empty;
            this.FifoLen = string.Empty;
        }
        [XmlElement("Percent", Order = 1)]
        public string Percent { get; set; }

        [XmlElement("Absolute", Order = 2)]
        public string Absolute { get; set; }

        [XmlElement("FifoLen", Order = 3)]
        public string FifoLen { get; set; }

        /// <summary>
        /// The empty summary keeps the row for the nested node blank when Assembly is expanded in a
        /// grid.
        /// </summary>
        public override string ToString()
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// Assembly/FlowKorr
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class FlowKorr
    {
        /// <summary>
        /// The members, element names and Orders are the same as in PressDelay. Because the classes
        /// are distinct types, a value of one cannot be assigned to a property of the other.
        /// </summary>
        public FlowKorr()
        {
            this.Percent = string.Empty;
            this.Absolute = string.Empty;
            this.FifoLen = string.Empty;
        }
        [XmlElement("Percent", Order = 1)]
        public string Percent { get; set; }

        [XmlElement("Absolute", Order = 2)]
        public string Absolute { get; set; }

        [XmlElement("FifoLen", Order = 3)]
        public string FifoLen { get; set; }

        public override string ToString()
        {
            return string.Empty;
        }
    }
}
