/*
 * Wraps the detector's error Value as one string, started empty so its element is written, under
 * an expandable grid node with a blank summary.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace Velvivel.IC.Configuration.Dictionary.IC.VADetectorObjects
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Error
    {
        public Error()
        {
            Value = string.Empty;
        }

        [XmlElement("Value", Order = 1)]
        public string Value { get; set; }

        public override string ToString()
        {
            return string.Empty;
        }
    }
}
