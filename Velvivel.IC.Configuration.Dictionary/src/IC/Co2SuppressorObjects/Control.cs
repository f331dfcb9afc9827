/*
 * Holds five control values of the CO2 suppressor as strings, serialized as XML elements in the
 * order UStep, PcSlow, PcCw, DC, ScVref.
 */
using System.Xml.Serialization;
using System.ComponentModel;

namespace Velvivel.IC.Configuration.Dictionary.IC.Co2SuppressorObjects
{
    [TypeConverterAttribute(typeof(ExpandableObjectConverter))]
    public class Control
    {
        public Control()
        {
            // Each value is kept as raw text with an empty default, so no parsing or range check
            // happens here.
            this.UStep = string.Empty;
            this.PcSlow = string.Empty;
            this.PcCw = string.Empty;
            this.DC = string.Empty;
            this.ScVref = string.Empty;
        }

        [XmlElement("UStep", Order = 1)]
        public string UStep { get; set; }

        [XmlElement("PcSlow", Order = 2)]
        public string PcSlow { get; set; }

        [XmlElement("PcCw", Order = 3)]
        public string PcCw { get; set; }

        [XmlElement("DC", Order = 4)]
        public string DC { get; set; }

        [XmlElement("ScVref", Order = 5)]
        public string ScVref { get; set; }

        public override string ToString()
        {
            return string.Empty;
        }
    }
}
