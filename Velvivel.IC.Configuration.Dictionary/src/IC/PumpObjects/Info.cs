/*
 * Holds the pump Info node: fifteen string values, from Monitor through Valve, written in Order 1
 * to 15 and shown in a property grid. For most properties the element name matches the property
 * name, but Monitor maps to an element named Type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Velvivel.IC.Configuration.Dictionary.IC.PumpObjects
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Info
    {
        /// <summary>
        /// All fifteen values start as empty strings. An element missing on read therefore leaves
        /// its property empty instead of null.
        /// </summary>
        public Info()
        {
            this.Monitor = string.Empty;
            this.Flow = string.Empty;
            this.RealFlow = string.Empty;
            this.FlowTime = string.Empty;
            this.State = string.Empty;
            this.Pressure = string.Empty;
            this.ContPressure = string.Empty;
            this.PressureTime = string.Empty;
            this.LastPressure = string.Empty;
            this.Busy = string.Empty;
            this.OverPressure = string.Empty;
            this.UnderPressure = string.Empty;
            this.PulsLoss = string.Empty;
            this.Head = string.Empty;
            this.Valve = string.Empty;
        }

        /// <summary>
        /// The element name here is Type, not Monitor. On read, the text of a Type child element
        /// goes into Monitor, and on write Monitor is emitted as a Type element.
        /// </summary>
        [XmlElement("Type", Order = 1)]
        public string Monitor { get; set; }

        [XmlElement("Flow", Order = 2)]
        public string Flow { get; set; }

        [XmlElement("RealFlow", Order = 3)]
        public string RealFlow { get; set; }

        [XmlElement("FlowTime", Order = 4)]
        public string FlowTime { get; set; }

        [XmlElement("State", Order = 5)]
        public string State { get; set; }

        [XmlElement("Pressure", Order = 6)]
        public string Pressure { get; set; }

        [XmlElement("ContPressure", Order = 7)]
        public string ContPressure { get; set; }

        [XmlElement("PressureTime", Order = 8)]
        public string PressureTime { get; set; }

        [XmlElement("LastPressure", Order = 9)]
        public string LastPressure { get; set; }

        [XmlElement("Busy", Order = 10)]
        public string Busy { get; set; }

        [XmlElement("OverPressure", Order = 11)]
        public string OverPressure { get; set; }

        [XmlElement("UnderPressure", Order = 12)]
        public string UnderPressure { get; set; }

        [XmlElement("PulsLoss", Order = 13)]
        public string PulsLoss { get; set; }

        [XmlElement("Head", Order = 14)]
        public string Head { get; set; }

        [XmlElement("Valve", Order = 15)]
        public string Valve { get; set; }

        /// <summary>
        /// The empty summary keeps the grid row for the pump Info object blank.
        /// </summary>
        public override string ToString()
        {
            return string.Empty;
        }
    }
}
