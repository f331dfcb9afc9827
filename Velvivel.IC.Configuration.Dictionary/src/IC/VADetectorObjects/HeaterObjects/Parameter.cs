/*
 * Holds the heater parameters Kr, Tn and Tv as strings, all started empty so each element is
 * written; no numeric parsing or range checks happen here.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace Velvivel.IC.Configuration.Dictionary.IC.VADetectorObjects.HeaterObjects
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Parameter
    {
        public Parameter()
        {
            Kr = string.Empty;
            Tn = string.Empty;
            Tv = string.Empty;
        }

        [XmlElement("Kr", Order = 1)]
        public string Kr { get; set; }
        [XmlElement("Tn", Order = 2)]
        public string Tn { get; set; }
        [XmlElement("Tv", Order = 3)]
        public string Tv { get; set; }

        /// <summary>
        /// Blank grid summary.
        /// </summary>
        public override string ToString()
        {
            return string.Empty;
        }
    }
}
