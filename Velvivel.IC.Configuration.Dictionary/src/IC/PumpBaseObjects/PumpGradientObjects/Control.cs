/*
 * Holds the Tt, TimeIncr and PumpList strings of a pump gradient's Control node, written in that
 * order. All three values are kept as raw text, with no parsing or range check.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using System.ComponentModel;

namespace Velvivel.IC.Configuration.Dictionary.IC.PumpBaseObjects.PumpGradientObjects
{
    /// <summary>
    /// Pump PumpGradient/Control
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Control 
    {
        /// <summary>
        /// When the source XML omits an element, XmlSerializer leaves the empty string set here in
        /// place, so callers never see null for these three values.
        /// </summary>
        public Control()
        {
            this.Tt = string.Empty;
            this.TimeIncr = string.Empty;
            this.PumpList = string.Empty;
        }

        [XmlElement("Tt", Order = 1)]
        public string Tt { get; set; }

        [XmlElement("TimeIncr", Order = 2)]
        public string TimeIncr { get; set; }

        /// <summary>
        /// Once any member carries an Order, XmlSerializer requires an Order on every serialized
        /// member. A new property added here needs one, or creating the serializer fails.
        /// </summary>
        [XmlElement("PumpList", Order = 3)]
        public string PumpList { get; set; }

        public override string ToString()
        {
            return string.Empty;
        }
    }
}
