/*
 * Stores the detector's six parameters (Temp, Type, Num, IntervalTime, InterpolDeformation and
 * InterpolRangeChange) as text in that element order.
 */
using System.Xml.Serialization;
using System.ComponentModel;

namespace Velvivel.IC.Configuration.Dictionary.IC.VADetectorObjects
{
    /// <summary>
    /// The VADetectorParameter namespace is applied only when this class is serialized on its own
    /// as the root.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [XmlRoot(Namespace ="VADetectorParameter")]
    public class Parameter
    {
        /// <summary>
        /// Empty initial values mean each of the six elements is written for a new object and the
        /// grid shows editable blank entries.
        /// </summary>
        public Parameter()
        {
            Temp = string.Empty;
            Type = string.Empty;
            Num = string.Empty;
            IntervalTime = string.Empty;
            InterpolDeformation = string.Empty;
            InterpolRangeChange = string.Empty;
        }

        [XmlElement("Temp", Order = 1)]
        public string Temp { get; set; }
        [XmlElement("Type", Order = 2)]
        public string Type { get; set; }
        [XmlElement("Num", Order = 3)]
        public string Num { get; set; }
        [XmlElement("IntervalTime", Order = 4)]
        public string IntervalTime { get; set; }
        [XmlElement("InterpolDeformation", Order = 5)]
        public string InterpolDeformation { get; set; }
        [XmlElement("InterpolRangeChange", Order = 6)]
        public string InterpolRangeChange { get; set; }

        public override string ToString()
        {
            return string.Empty;
        }
    }
}
