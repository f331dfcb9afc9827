/*
 * Defines the pump Control node: Flow and PressureLimits strings, followed by the nested PressLow,
 * PressUp and MixGradient nodes, written in that order. Each nested class has its own string
 * members, parameterless constructor and blank ToString. This lets XmlSerializer build the whole
 * tree, and lets a property grid expand each level. This Control is a different type from the one
 * in PumpGradientObjects, and code that imports both namespaces has to qualify the name.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using System.ComponentModel;

namespace Velvivel.IC.Configuration.Dictionary.IC.PumpObjects
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Control
    {
        /// <summary>
        /// The strings start empty and the three child nodes are created straight away. Both a new
        /// object and a deserialized one therefore always have non-null PressLow, PressUp and
        /// MixGradient.
        /// </summary>
        public Control()
        {
            this.Flow = string.Empty;
            this.PressureLimits = string.Empty;
            // The constructor creates these children before XmlSerializer fills them in. When the
            // XML does contain a PressLow element, the serializer assigns its own PressLow object
            // to the property in place of this one.
            this.PressLow = new PressLow();
            this.PressUp = new PressUp();
            this.MixGradient = new MixGradient();
        }
        [XmlElement("Flow", Order = 1)]
        public string Flow { get; set; }

        [XmlElement("PressureLimits", Order = 2)]
        public string PressureLimits { get; set; }

        /// <summary>
        /// Nested nodes take Orders 3 to 5, after the two plain values, so their elements follow
        /// Flow and PressureLimits.
        /// </summary>
        [XmlElement("PressLow", Order = 3)]
        public PressLow PressLow { get; set; }

        [XmlElement("PressUp", Order = 4)]
        public PressUp PressUp { get; set; }

        [XmlElement("MixGradient", Order = 5)]
        public MixGradient MixGradient { get; set; }

        public override string ToString()
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// Control/PressLow
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class PressLow
    {
        /// <summary>
        /// Monitor, Value and Delay default to empty strings and are written in that order under
        /// the PressLow element.
        /// </summary>
        public PressLow()
        {
            this.Monitor = string.Empty;
            this.Value = string.Empty;
            this.Delay = string.Empty;
        }
        [XmlElement("Monitor", Order = 1)]
        public string Monitor { get; set; }

        [XmlElement("Value", Order = 2)]
        public string Value { get; set; }

        [XmlElement("Delay", Order = 3)]
        public string Delay { get; set; }

        public override string ToString()
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// Control/PressUp
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class PressUp
    {
        /// <summary>
        /// PressUp carries a single Value element, which starts empty.
        /// </summary>
        public PressUp()
        {
            this.Value = string.Empty;
        }
        [XmlElement("Value", Order = 1)]
        public string Value { get; set; }

        public override string ToString()
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// Control/MixGradient
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class MixGradient
    {
        /// <summary>
        /// Ton and Toff start empty and serialize as two child elements, in that order, under
        /// MixGradient.
        /// </summary>
        public MixGradient()
        {
            this.Ton = string.Empty;
            this.Toff = string.Empty;
        }
        [XmlElement("Ton", Order = 1)]
        public string Ton { get; set; }

        [XmlElement("Toff", Order = 2)]
        public string Toff { get; set; }

        public override string ToString()
        {
            return string.Empty;
        }
    }

}
