/*
 * Holds a column's monitoring values as eight ordered string elements: injection counts and their
 * limit, operating times and their limit, and the Beep and Action settings.
 */
using System.Xml.Serialization;
using System.ComponentModel;

namespace Velvivel.IC.Configuration.Dictionary.IC.ColumnIdObjects
{
    [TypeConverterAttribute(typeof(ExpandableObjectConverter))]
    public class Monitoring
    {
        public Monitoring()
        {
            this.Inject = string.Empty;
            this.InjectCount = string.Empty;
            // Counts and their maxima are separate strings, and this class does not compare
            // InjectCount with MaxInjectCount or OperationTime with MaxOperationTime.
            this.MaxInjectCount = string.Empty;
            this.Time = string.Empty;
            this.OperationTime = string.Empty;
            this.MaxOperationTime = string.Empty;
            this.Beep = string.Empty;
            this.Action = string.Empty ;
        }

        [XmlElement("Inject", Order = 1)]
        public string Inject { get; set; }

        [XmlElement("InjectCount", Order = 2)]
        public string InjectCount { get; set; }

        [XmlElement("MaxInjectCount", Order = 3)]
        public string MaxInjectCount { get; set; }

        [XmlElement("Time", Order = 4)]
        public string Time { get; set; }

        [XmlElement("OperationTime", Order = 5)]
        public string OperationTime { get; set; }

        [XmlElement("MaxOperationTime", Order = 6)]
        public string MaxOperationTime { get; set; }

        /// <summary>
        /// Beep and Action also appear in GLP under the same element names, but each class carries
        /// its own values.
        /// </summary>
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
