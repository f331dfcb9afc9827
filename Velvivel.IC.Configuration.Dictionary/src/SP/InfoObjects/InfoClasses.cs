/*
 * Defines XML-serializable records whose fields are all strings. Tower is the only composite type:
 * its constructor builds a Lift and a Swinghead, so a new Tower serializes both as nested elements
 * with empty leaves. PeristalticPump and Lift share names with types in the AssemblyObjects
 * namespace, and Rack and Tower share names with types in SetupObjects, so the namespace in use
 * decides which shape is read or written. As elsewhere, property grids expand these types and
 * XmlSerializer orders their elements by Order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Velvivel.IC.Configuration.Dictionary.SP.InfoObjects
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Injection
    {
        /// <summary>
        /// Exist and Position start empty, so both elements appear even before they are set.
        /// </summary>
        public Injection()
        {
            Exist = String.Empty;
            Position = String.Empty;
        }

        [XmlElement("Exist", Order = 1)]
        public string Exist { get; set; }
        [XmlElement("Position", Order = 2)]
        public string Position { get; set; }

        public override string ToString()
        {
            return string.Empty;
        }
    }

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class PeristalticPump
    {
        /// <summary>
        /// Unlike the pump in AssemblyObjects, this one holds State, Direction and Rate directly,
        /// with no nested Parameter.
        /// </summary>
        public PeristalticPump()
        {
            State = String.Empty;
            Direction = String.Empty;
            Rate = String.Empty;
        }

        [XmlElement("State", Order = 1)]
        public string State { get; set; }
        [XmlElement("Direction", Order = 2)]
        public string Direction { get; set; }
        [XmlElement("Rate", Order = 3)]
        public string Rate { get; set; }

        public override string ToString()
        {
            return string.Empty;
        }
    }

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Tower
    {
        /// <summary>
        /// Both children are created up front. Without them, the serializer would write neither
        /// element and the grid would show nothing to expand.
        /// </summary>
        public Tower()
        {
            this.Lift = new Lift();
            this.Swinghead = new Swinghead();
        }

        [XmlElement("Lift", Order = 1)]
        public Lift Lift { get; set; }
        [XmlElement("Swinghead", Order = 2)]
        public Swinghead Swinghead { get; set; }

        public override string ToString()
        {
            return string.Empty;
        }
    }

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Lift
    {
        /// <summary>
        /// All eight strings start empty, so a new Lift writes eight empty elements, Exist through
        /// lastPosOk.
        /// </summary>
        public Lift()
        {
            Exist = String.Empty;
            Height = String.Empty;
            Beaker = String.Empty;
            ActPos = String.Empty;
            Angle = String.Empty;
            CoordAngle = String.Empty;
            CoordRadius = String.Empty;
            lastPosOk = String.Empty;
        }

        [XmlElement("Exist", Order = 1)]
        public string Exist { get; set; }
        [XmlElement("Height", Order = 2)]
        public string Height { get; set; }
        [XmlElement("Beaker", Order = 3)]
        public string Beaker { get; set; }
        [XmlElement("ActPos", Order = 4)]
        public string ActPos { get; set; }
        [XmlElement("Angle", Order = 5)]
        public string Angle { get; set; }
        [XmlElement("CoordAngle", Order = 6)]
        public string CoordAngle { get; set; }
        [XmlElement("CoordRadius", Order = 7)]
        public string CoordRadius { get; set; }
        /// <summary>
        /// XML element names are case-sensitive, so documents must spell this element lastPosOk
        /// with a lowercase l to bind to this property.
        /// </summary>
        [XmlElement("lastPosOk", Order = 8)]
        public string lastPosOk { get; set; }

        public override string ToString()
        {
            return string.Empty;
        }
    }

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Swinghead
    {
        public Swinghead()
        {
            Exist = String.Empty;
            Angle = String.Empty;
            Beaker = String.Empty;
            ServiceData = String.Empty;
            MsbPos = String.Empty;
        }

        [XmlElement("Exist", Order = 1)]
        public string Exist { get; set; }
        [XmlElement("Angle", Order = 2)]
        public string Angle { get; set; }
        [XmlElement("Beaker", Order = 3)]
        public string Beaker { get; set; }
        [XmlElement("ServiceData", Order = 4)]
        public string ServiceData { get; set; }
        [XmlElement("MsbPos", Order = 5)]
        public string MsbPos { get; set; }

        public override string ToString()
        {
            return string.Empty;
        }
    }

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Rack
    {
        /// <summary>
        /// Code and Type start empty and are written in that order.
        /// </summary>
        public Rack()
        {
            Code = String.Empty;
            Type = String.Empty;
        }

        [XmlElement("Code", Order = 1)]
        public string Code { get; set; }
        [XmlElement("Type", Order = 2)]
        public string Type { get; set; }

        public override string ToString()
        {
            return string.Empty;
        }
    }

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Table
    {
        /// <summary>
        /// Table carries only Exist. An unset Exist serializes as an empty Exist element.
        /// </summary>
        public Table()
        {
            Exist = String.Empty;
        }

        [XmlElement("Exist", Order = 1)]
        public string Exist { get; set; }

        public override string ToString()
        {
            return string.Empty;
        }
    }
}
