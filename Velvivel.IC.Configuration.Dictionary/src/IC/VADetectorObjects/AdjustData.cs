/*
 * Records the detector's adjustment data as five strings, Time through PotGrobSlope, for XML and
 * grid editing.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace Velvivel.IC.Configuration.Dictionary.IC.VADetectorObjects
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class AdjustData
    {
        /// <summary>
        /// All five start empty, never null, so each element is written even before any value is
        /// known; the values stay unparsed text here.
        /// </summary>
        public AdjustData()
        {
            Time = string.Empty;
            State = string.Empty;
            Vref_5V0 = string.Empty;
            OpUpotOffs = string.Empty;
            PotGrobSlope = string.Empty;
        }

        [XmlElement("Time", Order = 1)]
        public string Time { get; set; }
        [XmlElement("State", Order = 2)]
        public string State { get; set; }
        [XmlElement("Vref_5V0", Order = 3)]
        public string Vref_5V0 { get; set; }
        [XmlElement("OpUpotOffs", Order = 4)]
        public string OpUpotOffs { get; set; }
        [XmlElement("PotGrobSlope", Order = 5)]
        public string PotGrobSlope { get; set; }

        /// <summary>
        /// Blank summary text for the grid row.
        /// </summary>
        public override string ToString()
        {
            return string.Empty;
        }
    }
}
