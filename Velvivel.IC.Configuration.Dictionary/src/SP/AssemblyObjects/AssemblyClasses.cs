/*
 * Defines the XML payload types for individual commands. Each type is a flat record of text
 * fields, except PeristalticPump, which nests a Parameter. Every type is created with its strings
 * set to empty and can be edited as an expandable node in a property grid. XmlSerializer reads and
 * writes these objects, emitting child elements in their Order values. No field is parsed or
 * validated, so rates, angles, directions and states all stay as strings, and callers must
 * interpret them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Velvivel.IC.Configuration.Dictionary.SP.AssemblyObjects
{
    /// <summary>
    /// ExpandableObjectConverter lets a property grid expand this object into its individual
    /// fields. Every class in this file uses the same pattern.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Beaker
    {
        /// <summary>
        /// XmlSerializer writes no element for a null string, so starting at String.Empty makes an
        /// unset Address still appear as an empty Address element. Deserialization runs this
        /// constructor first, so a missing element leaves the value empty rather than null.
        /// </summary>
        public Beaker()
        {
            Address = String.Empty;
        }

        /// <summary>
        /// Once any member of a class sets Order, XmlSerializer requires every serialized member of
        /// that class to set it. The numbers fix the sequence of child elements.
        /// </summary>
        [XmlElement("Address", Order = 1)]
        public string Address { get; set; }

        /// <summary>
        /// A property grid shows an object's string conversion on its collapsed row, so returning
        /// empty keeps that row blank instead of showing the type name.
        /// </summary>
        public override string ToString()
        {
            return string.Empty;
        }
    }
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Inject
    {
        public Inject()
        {
            Position = String.Empty;
        }

        [XmlElement("Position", Order = 1)]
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
        /// Creating Parameter here lets the grid expand it and makes a new pump serialize a nested
        /// Parameter element. Value gets no default, so it stays null and writes no Value element
        /// until it is assigned.
        /// </summary>
        public PeristalticPump()
        {
            this.Parameter = new Parameter();
        }

        /// <summary>
        /// This serializes as a Parameter element holding Direction and then Rate, and it comes
        /// before Value.
        /// </summary>
        [XmlElement("Parameter", Order = 1)]
        public Parameter Parameter { get; set; }

        [XmlElement("Value", Order = 2)]
        public string Value { get; set; }

        public override string ToString()
        {
            return string.Empty;
        }
    }

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Parameter
    {
        public Parameter()
        {
            Direction = String.Empty;
            Rate = String.Empty;
        }

        [XmlElement("Direction", Order = 1)]
        public string Direction { get; set; }

        [XmlElement("Rate", Order = 2)]
        public string Rate { get; set; }

        public override string ToString()
        {
            return string.Empty;
        }
    }

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Sample
    {
        public Sample()
        {
            Function = String.Empty;
            Value = String.Empty;
        }

        [XmlElement("Function", Order = 1)]
        public string Function { get; set; }

        [XmlElement("Value", Order = 2)]
        public string Value { get; set; }

        public override string ToString()
        {
            return string.Empty;
        }
    }

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class PumpValve
    {
        /// <summary>
        /// The three elements are written in the order State, Ontime, Offtime.
        /// </summary>
        public PumpValve()
        {
            State = String.Empty;
            Ontime = String.Empty;
            Offtime = String.Empty;
        }
        [XmlElement("State", Order = 1)]
        public string State { get; set; }

        [XmlElement("Ontime", Order = 2)]
        public string Ontime { get; set; }

        [XmlElement("Offtime", Order = 3)]
        public string Offtime { get; set; }

        public override string ToString()
        {
            return string.Empty;
        }
    }

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Swing
    {
        public Swing()
        {
            Tower = String.Empty;
            Angle = String.Empty;
            Rate = String.Empty;
        }

        [XmlElement("Tower", Order = 1)]
        public string Tower { get; set; }

        [XmlElement("Angle", Order = 2)]
        public string Angle { get; set; }

        [XmlElement("Rate", Order = 3)]
        public string Rate { get; set; }

        public override string ToString()
        {
            return string.Empty;
        }
    }

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Rotate
    {
        /// <summary>
        /// Rotate shares Tower and Angle with Swing but carries ShiftRate and ShiftDir where Swing
        /// has Rate.
        /// </summary>
        public Rotate()
        {
            Tower = String.Empty;
            Angle = String.Empty;
            ShiftRate = String.Empty;
            ShiftDir = String.Empty;
        }

        [XmlElement("Tower", Order = 1)]
        public string Tower { get; set; }

        [XmlElement("Angle", Order = 2)]
        public string Angle { get; set; }

        [XmlElement("ShiftRate", Order = 3)]
        public string ShiftRate { get; set; }

        [XmlElement("ShiftDir", Order = 4)]
        public string ShiftDir { get; set; }

        public override string ToString()
        {
            return string.Empty;
        }
    }

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Lift
    {
        /// <summary>
        /// All four fields start empty, so a new Lift writes Station, Type, Position and LiftRate
        /// as empty elements in that order.
        /// </summary>
        public Lift()
        {
            Station = String.Empty;
            Type = String.Empty;
            Position = String.Empty;
            LiftRate = String.Empty;
        }
        
        [XmlElement("Station", Order = 1)]
        public string Station { get; set; }
        [XmlElement("Type", Order = 2)]
        public string Type { get; set; }
        [XmlElement("Position", Order = 3)]
        public string Position { get; set; }
        [XmlElement("LiftRate", Order = 4)]
        public string LiftRate { get; set; }

        public override string ToString()
        {
            return string.Empty;
        }
    }

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Move
    {
        /// <summary>
        /// Move has the most fields of any type here. Orders 1 to 8 put Target first and Mode last,
        /// and changing an Order value moves that element within the output.
        /// </summary>
        public Move()
        {
            Target = String.Empty;
            Type = String.Empty;
            Position = String.Empty;
            ShiftRate = String.Empty;
            SwingRate = String.Empty;
            ShiftDir = String.Empty;
            SingleCmd = String.Empty;
            Mode = String.Empty;
        }

        [XmlElement("Target", Order = 1)]
        public string Target { get; set; }
        [XmlElement("Type", Order = 2)]
        public string Type { get; set; }
        [XmlElement("Position", Order = 3)]
        public string Position { get; set; }
        [XmlElement("ShiftRate", Order = 4)]
        public string ShiftRate { get; set; }
        [XmlElement("SwingRate", Order = 5)]
        public string SwingRate { get; set; }
        [XmlElement("ShiftDir", Order = 6)]
        public string ShiftDir { get; set; }
        [XmlElement("SingleCmd", Order = 7)]
        public string SingleCmd { get; set; }
        [XmlElement("Mode", Order = 8)]
        public string Mode { get; set; }

        public override string ToString()
        {
            return string.Empty;
        }
    }

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Valves
    {
        /// <summary>
        /// Valves holds a single State string. An unset State serializes as an empty State element.
        /// </summary>
        public Valves()
        {
            State = String.Empty;
        }

        [XmlElement("State", Order = 1)]
        public string State { get; set; }

        public override string ToString()
        {
            return string.Empty;
        }
    }
}
