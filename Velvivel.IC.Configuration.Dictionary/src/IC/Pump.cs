/*
 * Collects eight sections describing a pump, from Ident through Assembly. Each is created in the
 * constructor and serialized in the order given by its XmlElement Order value.
 */
using System.Xml.Serialization;
using System.ComponentModel;
using System.Collections.Generic;
using Velvivel.IC.Configuration.Dictionary.IC.PumpObjects;


namespace Velvivel.IC.Configuration.Dictionary.IC
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [XmlRoot(Namespace ="Pump")]
    public class Pump
    {
        /// <summary>
        /// Builds all eight sections so none is null. During deserialization XmlSerializer calls
        /// this first and then replaces only the sections present in the document, so missing ones
        /// keep these defaults.
        /// </summary>
        public Pump()
        {
            Ident = new PumpObjects.Ident();
            Head = new Head();
            Adjustment = new Adjustment();
            Control = new Control();
            GradientHigh = new GradientHigh();
            GradientLow = new GradientLow();
            Info = new PumpObjects.Info();
            Assembly = new Assembly();
        }

        /// <summary>
        /// Once any member carries an Order, XmlSerializer requires one on every serialized member,
        /// so a new property needs one too.
        /// </summary>
        [XmlElement("Ident", Order = 1)]
        public PumpObjects.Ident Ident { get; set; }
        [XmlElement("Head",Order = 2)]
        public Head Head { get; set; }
        [XmlElement("Adjustment", Order = 3)]
        public Adjustment Adjustment { get; set; }
        [XmlElement("Control", Order = 4)]
        public Control Control { get; set; }
        [XmlElement("GradientHigh", Order = 5)]
        public GradientHigh GradientHigh { get; set; }
        [XmlElement("GradientLow", Order = 6)]
        public GradientLow GradientLow { get; set; }
        [XmlElement("Info", Order = 7)]
        public PumpObjects.Info Info { get; set; }
        [XmlElement("Assembly", Order = 8)]
        public Assembly Assembly { get; set; }

        public override string ToString()
        {
            return string.Empty;
        }
    }
}
