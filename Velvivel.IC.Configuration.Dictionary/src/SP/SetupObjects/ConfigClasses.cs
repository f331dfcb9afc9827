/*
 * Defines the XML-serializable setup records. Rack is the largest: besides twelve string fields,
 * its constructor fills a 16-entry SpecBeaker array and a 151-entry PosTab array and creates a
 * PosTabBase, so a new Rack serializes every slot with empty values. Tower combines a Lift and a
 * SwingHead from the TowerObjects child namespace. All values are kept as text, and XmlSerializer
 * writes elements in Order sequence.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Velvivel.IC.Configuration.Dictionary.SP.SetupObjects
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Rack
    {
        public Rack()
        {
            Name = String.Empty;
            Code = String.Empty;
            WorkT1 = String.Empty;
            WorkT2 = String.Empty;
            RinseT1 = String.Empty;
            RinseT2 = String.Empty;
            ShiftHT1 = String.Empty;
            ShiftHT2 = String.Empty;
            Special1 = String.Empty;
            Special2 = String.Empty;
            BeakRad = String.Empty;
            Sensor = String.Empty;
            // The array is sized at 16 entries, indices 0 to 15, and each slot gets an object so
            // none is null when it is serialized or shown in the grid. The public setter accepts
            // an array of any length, so nothing here preserves that size.
            this.SpecBeaker = new SpecBeaker[16];
            for (int i = 0; i < 16; i++)
            {
                this.SpecBeaker[i] = new SpecBeaker();
            }

            this.PosTabBase = new PosTabBase();

            // This gives 151 entries, indices 0 to 150, each starting with an empty Angle and
            // Radius.
            this.PosTab = new PosTab[151];
            for (int i = 0; i < 151; i++)
            {
                this.PosTab[i] = new PosTab();
            }
        }

        [XmlElement("Name", Order = 1)]
        public string Name { get; set; }

        [XmlElement("Code", Order = 2)]
        public string Code { get; set; }

        [XmlElement("WorkT1", Order = 3)]
        public string WorkT1 { get; set; }

        [XmlElement("WorkT2", Order = 4)]
        public string WorkT2 { get; set; }

        [XmlElement("RinseT1", Order = 5)]
        public string RinseT1 { get; set; }

        [XmlElement("RinseT2", Order = 6)]
        public string RinseT2 { get; set; }

        [XmlElement("ShiftHT1", Order = 7)]
        public string ShiftHT1 { get; set; }

        [XmlElement("ShiftHT2", Order = 8)]
        public string ShiftHT2 { get; set; }

        [XmlElement("Special1", Order = 9)]
        public string Special1 { get; set; }

        [XmlElement("Special2", Order = 10)]
        public string Special2 { get; set; }

        [XmlElement("BeakRad", Order = 11)]
        public string BeakRad { get; set; }

        [XmlElement("Sensor", Order = 12)]
        public string Sensor { get; set; }

        /// <summary>
        /// An XmlElement attribute on an array writes each item as a repeated SpecBeaker element
        /// directly under Rack, with no wrapping element. A new Rack therefore emits 16 of them.
        /// </summary>
        [XmlElement("SpecBeaker", Order = 13)]
        public SpecBeaker[] SpecBeaker { get; set; }

        [XmlElement("PosTabBase", Order = 14)]
        public PosTabBase PosTabBase { get; set; }

        /// <summary>
        /// The XML name is PosTabe, not PosTab, so documents must use that spelling. The 151
        /// entries appear as repeated PosTabe elements after PosTabBase.
        /// </summary>
        [XmlElement("PosTabe", Order = 15)]
        public PosTab[] PosTab { get; set; }

        public override string ToString()
        {
            return String.Empty;
        }
    }

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class SpecBeaker
    {
        /// <summary>
        /// The five fields are written in the order Pos, WorkT1, WorkT2, Radius, Sensor.
        /// </summary>
        public SpecBeaker()
        {
            Pos = String.Empty;
            WorkT1 = String.Empty;
            WorkT2 = String.Empty;
            Radius = String.Empty;
            Sensor = String.Empty;
        }

        [XmlElement("Pos", Order = 1)]
        public string Pos { get; set; }

        [XmlElement("WorkT1", Order = 2)]
        public string WorkT1 { get; set; }

        [XmlElement("WorkT2", Order = 3)]
        public string WorkT2 { get; set; }

        [XmlElement("Radius", Order = 4)]
        public string Radius { get; set; }

        [XmlElement("Sensor", Order = 5)]
        public string Sensor { get; set; }

        public override string ToString()
        {
            return String.Empty;
        }
    }

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class PosTabBase
    {
        /// <summary>
        /// RotAngle and Num start empty and serialize in that order ahead of the PosTab entries.
        /// </summary>
        public PosTabBase()
        {
            RotAngle = String.Empty;
            Num = String.Empty;
        }

        [XmlElement("RotAngle", Order = 1)]
        public string RotAngle { get; set; }

        [XmlElement("Num", Order = 2)]
        public string Num { get; set; }

        public override string ToString()
        {
            return string.Empty;
        }
    }

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class PosTab
    {
        public PosTab()
        {
            Angle = String.Empty;
            Radius = String.Empty;
        }

        [XmlElement("Angle", Order = 1)]
        public string Angle { get; set; }

        [XmlElement("Radius", Order = 2)]
        public string Radius { get; set; }

        public override string ToString()
        {
            return string.Empty;
        }
    }

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Tower
    {
        /// <summary>
        /// The Lift and SwingHead types are qualified with TowerObjects because they live in that
        /// child namespace. This Lift is also distinct from the Lift types in InfoObjects and
        /// AssemblyObjects.
        /// </summary>
        public Tower()
        {
            Lift = new TowerObjects.Lift();
            SwingHead = new TowerObjects.SwingHead();
        }

        [XmlElement("Lift", Order = 1)]
        public TowerObjects.Lift Lift { get; set; }

        [XmlElement("SwingHead", Order = 2)]
        public TowerObjects.SwingHead SwingHead { get; set; }

        public override string ToString()
        {
            return string.Empty;
        }
    }
}
