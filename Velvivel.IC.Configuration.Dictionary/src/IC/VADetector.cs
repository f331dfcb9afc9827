/*
 * Ties together the detector's seven sections, from Ident and Parameter to CellId and Heater;
 * CellId and Heater are nested groups of their own.
 */
using System.Xml.Serialization;
using System.ComponentModel;
using System.Collections.Generic;
using Velvivel.IC.Configuration.Dictionary.IC.VADetectorObjects;


namespace Velvivel.IC.Configuration.Dictionary.IC
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [XmlRoot(Namespace ="VADetector")]
    public class VADetector
    {
        /// <summary>
        /// Fills every section so a new detector serializes complete and the grid can expand each
        /// node; deserialization overwrites only the sections found in the XML.
        /// </summary>
        public VADetector()
        {
            Ident = new VADetectorObjects.Ident();
            Parameter = new Parameter();
            AdjustData = new AdjustData();
            Error = new Error();
            Info = new VADetectorObjects.Info();
            CellId = new CellId();
            Heater = new Heater();
        }

        [XmlElement("Ident", Order = 1)]
        public VADetectorObjects.Ident Ident { get; set; }
        [XmlElement("Parameter", Order = 2)]
        public Parameter Parameter { get; set; }
        [XmlElement("AdjustData", Order = 3)]
        public AdjustData AdjustData { get; set; }
        [XmlElement("Error", Order = 4)]
        public Error Error { get; set; }
        [XmlElement("Info", Order = 5)]
        public VADetectorObjects.Info Info { get; set; }
        [XmlElement("CellId", Order = 6)]
        public CellId CellId { get; set; }
        [XmlElement("Heater", Order = 7)]
        public Heater Heater { get; set; }

        /// <summary>
        /// An empty result keeps the grid row blank instead of showing the class name, while the
        /// nested nodes still carry the values.
        /// </summary>
        public override string ToString()
        {
            return string.Empty;
        }
    }
}
