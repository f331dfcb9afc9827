/*
 * Keeps eight monitoring values, all as strings: a time, an operation time and a maximum operation
 * time each for WE and RE, plus Beep and Action.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace Velvivel.IC.Configuration.Dictionary.IC.VADetectorObjects.CellIdObjects
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Monitoring
    {
        /// <summary>
        /// Initialises all eight to empty strings so every element is written. This class does not
        /// compare the operation times with their maxima; it only stores text.
        /// </summary>
        public Monitoring()
        {
            TimeWE = string.Empty;
            OperationTimeWE = string.Empty;
            MaxOperationTimeWE = string.Empty;
            TimeRE = string.Empty;
            OperationTimeRE = string.Empty;
            MaxOperationTimeRE = string.Empty;
            Beep = string.Empty;
            Action = string.Empty;
        }

        /// <summary>
        /// Order values put the three WE fields first, then the three RE fields, then Beep and
        /// Action.
        /// </summary>
        [XmlElement("TimeWE", Order = 1)]
        public string TimeWE { get; set; }
        [XmlElement("OperationTimeWE", Order = 2)]
        public string OperationTimeWE { get; set; }
        [XmlElement("MaxOperationTimeWE", Order = 3)]
        public string MaxOperationTimeWE { get; set; }
        [XmlElement("TimeRE", Order = 4)]
        public string TimeRE { get; set; }
        [XmlElement("OperationTimeRE", Order = 5)]
        public string OperationTimeRE { get; set; }
        [XmlElement("MaxOperationTimeRE", Order = 6)]
        public string MaxOperationTimeRE { get; set; }
        [XmlElement("Beep", Order = 7)]
        public string Beep { get; set; }
        [XmlElement("Action", Order = 8)]
        public string Action { get; set; }

        public override string ToString()
        {
            return string.Empty;
        }
    }
}
