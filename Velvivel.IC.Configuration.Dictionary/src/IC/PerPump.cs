/*
 * Holds one pump's settings as four child sections (Ident, Control, Parameter, Info).
 * XmlSerializer writes them in that fixed order, and a property grid shows each one as an
 * expandable node.
 */
using System.Xml.Serialization;
using System.ComponentModel;
using System.Collections.Generic;
using Velvivel.IC.Configuration.Dictionary.IC.PerPumpObjects;

namespace Velvivel.IC.Configuration.Dictionary.IC
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [XmlRoot(Namespace ="PerPump")]
    public class PerPump
    {
        /// <summary>
        /// Creates every section up front because XmlSerializer leaves out null members, so a fresh
        /// object serializes all four elements.
        /// </summary>
        public PerPump()
        {
            Ident = new PerPumpObjects.Ident();
            Control = new Control();
            Parameter = new Parameter();
            Info = new PerPumpObjects.Info();
        }

        [XmlElement("Ident", Order = 1)]
        public PerPumpObjects.Ident Ident { get; set; }
        [XmlElement("Control", Order = 2)]
        public Control Control { get; set; }
        [XmlElement("Parameter", Order = 3)]
        public Parameter Parameter { get; set; }
        [XmlElement("Info", Order = 4)]
        public PerPumpObjects.Info Info { get; set; }

        public override string ToString()
        {
            return string.Empty;
        }
    }
}
