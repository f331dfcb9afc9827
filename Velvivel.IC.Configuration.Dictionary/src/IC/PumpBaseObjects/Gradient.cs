/*
 * Groups one Control and one Info from the PumpGradientObjects namespace into a single node that a
 * property grid can expand. XmlSerializer writes the two as child elements named Control and then
 * Info, in the Order given on each property.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using System.ComponentModel;
using Velvivel.IC.Configuration.Dictionary.IC.PumpBaseObjects.PumpGradientObjects;

namespace Velvivel.IC.Configuration.Dictionary.IC.PumpBaseObjects
{
    /// <summary>
    /// Pump PumpGradient
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [XmlRootAttribute(Namespace = "PumpGradient")]
    public class Gradient 
    {
        /// <summary>
        /// Both children are created here, so an object read from XML that lacks one of the
        /// elements still has a non-null child. A new object also serializes with both elements
        /// present.
        /// </summary>
        public Gradient()
        {
            this.Control = new Control();
            this.Info = new Info();
        }

        [XmlElement("Control", Order = 1)]
        public Control Control { get; set; }

        [XmlElement("Info", Order = 2)]
        public Info Info { get; set; }

        /// <summary>
        /// The default type converter turns this object into its row text by calling ToString, so
        /// the expandable row shows blank instead of the type name.
        /// </summary>
        public override string ToString()
        {
            return string.Empty;
        }
    }

}
