/*
 * Defines the tower sub-records that SetupObjects.Tower holds. SwingHead carries thirteen string
 * fields plus a nested ExtPos, which its constructor creates so a new SwingHead serializes ExtPos
 * as its last child. Lift is a flat record of three strings. Both types start every string empty
 * and serialize elements in Order sequence.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Velvivel.IC.Configuration.Dictionary.SP.SetupObjects.TowerObjects
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class SwingHead
    {
        /// <summary>
        /// Every string starts empty so each element is written even when unset. Deserialization
        /// also runs this constructor, so absent elements read back as empty.
        /// </summary>
        public SwingHead()
        {
            Type = String.Empty;
            Serial = String.Empty;
            MinAngle = String.Empty;
            MaxAngle = String.Empty;
            Distance = String.Empty;
            Offset = String.Empty;
            MaxRange = String.Empty;
            Radius = String.Empty;
            RotOffset = String.Empty;
            Dir = String.Empty;
            SwingPos = String.Empty;
            RinsePos = String.Empty;
            SwingIncr = String.Empty;
            this.ExtPos = new ExtPos();
        }

        [XmlElement("Type", Order = 1)]
        public string Type { get; set; }
        [XmlElement("Serial", Order = 2)]
        public string Serial { get; set; }
        [XmlElement("MinAngle", Order = 3)]
        public string MinAngle { get; set; }
        [XmlElement("MaxAngle", Order = 4)]
        public string MaxAngle { get; set; }
        [XmlElement("Distance", Order = 5)]
        public string Distance { get; set; }
        [XmlElement("Offset", Order = 6)]
        public string Offset { get; set; }
        [XmlElement("MaxRange", Order = 7)]
        public string MaxRange { get; set; }
        [XmlElement("Radius", Order = 8)]
        public string Radius { get; set; }
        [XmlElement("RotOffset", Order = 9)]
        public string RotOffset { get; set; }
        [XmlElement("Dir", Order = 10)]
        public string Dir { get; set; }
        [XmlElement("SwingPos", Order = 11)]
        public string SwingPos { get; set; }
        [XmlElement("RinsePos", Order = 12)]
        public string RinsePos { get; set; }
        [XmlElement("SwingIncr", Order = 13)]
        public string SwingIncr { get; set; }
        /// <summary>
        /// ExtPos comes last, with Order 14, and nests its twelve fields inside an ExtPos element.
        /// </summary>
        [XmlElement("ExtPos", Order = 14)]
        public ExtPos ExtPos { get; set; }

        public override string ToString()
        {
            return string.Empty;
        }
    }

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ExtPos
    {
        /// <summary>
        /// The twelve fields form four groups of Angle, Work and Spec. Their Order values
        /// interleave the groups, so the output runs Angle1, Work1, Spec1, Angle2 and so on through
        /// Spec4.
        /// </summary>
        public ExtPos()
        {
            Angle1 = String.Empty;
            Work1 = String.Empty;
            Spec1 = String.Empty;
            Angle2 = String.Empty;
            Work2 = String.Empty;
            Spec2 = String.Empty;
            Angle3 = String.Empty;
            Work3 = String.Empty;
            Spec3 = String.Empty;
            Angle4 = String.Empty;
            Work4 = String.Empty;
            Spec4 = String.Empty;
        }

        [XmlElement("Angle1", Order = 1)]
        public string Angle1 { get; set; }
        [XmlElement("Work1", Order = 2)]
        public string Work1 { get; set; }
        [XmlElement("Spec1", Order = 3)]
        public string Spec1 { get; set; }
        [XmlElement("Angle2", Order = 4)]
        public string Angle2 { get; set; }
        [XmlElement("Work2", Order = 5)]
        public string Work2 { get; set; }
        [XmlElement("Spec2", Order = 6)]
        public string Spec2 { get; set; }
        [XmlElement("Angle3", Order = 7)]
        public string Angle3 { get; set; }
        [XmlElement("Work3", Order = 8)]
        public string Work3 { get; set; }
        [XmlElement("Spec3", Order = 9)]
        public string Spec3 { get; set; }
        [XmlElement("Angle4", Order = 10)]
        public string Angle4 { get; set; }
        [XmlElement("Work4", Order = 11)]
        public string Work4 { get; set; }
        [XmlElement("Spec4", Order = 12)]
        public string Spec4 { get; set; }

        public override string ToString()
        {
            return string.Empty;
        }
    }

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Lift
    {
        /// <summary>
        /// Max, Radius and RotIncr start empty and serialize in that order.
        /// </summary>
        public Lift()
        {
            Max = String.Empty;
            Radius = String.Empty;
            RotIncr = String.Empty;
        }

        [XmlElement("Max", Order = 1)]
        public string Max { get; set; }
        [XmlElement("Radius", Order = 2)]
        public string Radius { get; set; }
        [XmlElement("RotIncr", Order = 3)]
        public string RotIncr { get; set; }

        public override string ToString()
        {
            return string.Empty;
        }
    }
}
