/*
 * Holds one assembly configuration as a tree of component settings that can be serialized to XML
 * and expanded in a property grid. The constructor creates every member, so a new instance can be
 * serialized or displayed without null checks. The XmlElement Order values fix the order of the
 * child elements in the XML.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using Velvivel.IC.Configuration.Dictionary.SP.AssemblyObjects;

namespace Velvivel.IC.Configuration.Dictionary.SP
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [XmlRoot(Namespace = "Assembly")]
    public class Assembly
    {
        public Assembly()
        {
            // Pumps, Valves and PumpValve each start with four entries, and the loops fill every
            // slot so none of the four is null.
            Pumps = new Pumps[4];
            Valves = new Valves[4];

            for (int i = 0; i < 4; i++)
            {
                Pumps[i] = new Pumps();
                Valves[i] = new Valves();
            }
            Move = new Move();
            Lift = new Lift();
            Rotate = new Rotate();
            Swing = new Swing();
            PumpValve = new PumpValve[4];
            for (int i = 0; i < 4; i++)
            {
                PumpValve[i] = new PumpValve();
            }
            Beaker = new Beaker();
            Sample = new Sample();
            PeristalticPump = new PeristalticPump();
            Inject = new Inject();
        }

        /// <summary>
        /// XmlElement on an array writes each entry as its own repeated Pumps element directly
        /// under Assembly, with no wrapping array element; Valves and PumpValve work the same way.
        /// </summary>
        [XmlElement("Pumps", Order = 1)]
        [TypeConverter(typeof(CustomArrayConverter))]
        public Pumps[] Pumps { get; set; }

        [XmlElement("Valves", Order = 2)]
        [TypeConverter(typeof(CustomArrayConverter))]
        public Valves[] Valves { get; set; }

        [XmlElement("Move", Order = 3)]
        public Move Move { get; set; }

        [XmlElement("Lift", Order = 4)]
        public Lift Lift { get; set; }

        [XmlElement("Rotate", Order = 5)]
        public Rotate Rotate { get; set; }

        [XmlElement("Swing", Order = 6)]
        public Swing Swing { get; set; }

        [XmlElement("PumpValve", Order = 7)]
        [TypeConverter(typeof(CustomArrayConverter))]
        public PumpValve[] PumpValve { get; set; }

        [XmlElement("Beaker", Order = 8)]
        public Beaker Beaker { get; set; }

        [XmlElement("Sample", Order = 9)]
        public Sample Sample { get; set; }

        [XmlElement("PeristalticPump", Order = 10)]
        public PeristalticPump PeristalticPump { get; set; }

        [XmlElement("Inject", Order = 11)]
        public Inject Inject { get; set; }


        /// <summary>
        /// Returning an empty string keeps the property grid from showing a type name next to the
        /// expandable node.
        /// </summary>
        public override string ToString()
        {
            return string.Empty;
        }
    }
}
