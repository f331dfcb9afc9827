/*
 * Keeps the suppressor's control values (TimeStamp, Autostep, StepTime) as text, written in that
 * order.
 */
using System.Xml.Serialization;
using System.ComponentModel;

namespace Velvivel.IC.Configuration.Dictionary.IC.SuppressorObjects
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Control
    {
        /// <summary>
        /// Empty strings rather than null make each of the three elements appear, empty, in a fresh
        /// serialization; no value is parsed or checked.
        /// </summary>
        public Control()
        {
            TimeStamp = string.Empty;
            Autostep = string.Empty;
            StepTime = string.Empty;
        }

        [XmlElement("TimeStamp", Order = 1)]
        public string TimeStamp { get; set; }
        [XmlElement("Autostep", Order = 2)]
        public string Autostep { get; set; }
        [XmlElement("StepTime", Order = 3)]
        public string StepTime { get; set; }

        public override string ToString()
        {
            return string.Empty;
        }
    }
}
