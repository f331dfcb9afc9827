/*
 * Holds the data of a pre-column in one flat list of fourteen string elements, written in Order 1
 * to 14 from Type to Usage.
 */
using System.Xml.Serialization;
using System.ComponentModel;

namespace Velvivel.IC.Configuration.Dictionary.IC.ColumnIdObjects
{
    [TypeConverterAttribute(typeof(ExpandableObjectConverter))]
    public class PreColumn
    {
        public PreColumn()
        {
            // Several element names repeat those of other column classes: Type, CatNo, Serial,
            // BatchNo and InitDate as in Ident, InnenDM and Length as in TechData, and Inject
            // through MaxOperationTime as in Monitoring. The values are held here directly rather
            // than through those classes, so changing one class leaves the other unchanged.
            this.Type = string.Empty;
            this.CatNo = string.Empty;
            this.Serial = string.Empty;
            this.BatchNo = string.Empty;
            this.InitDate = string.Empty;
            this.InnenDM = string.Empty;
            this.Length = string.Empty;
            this.Inject = string.Empty;
            this.InjectCount = string.Empty;
            this.MaxInjectCount = string.Empty;
            this.Time = string.Empty;
            this.OperationTime = string.Empty;
            this.MaxOperationTime = string.Empty;
            this.Usage = string.Empty;
        }

        [XmlElement("Type", Order = 1)]
        public string Type { get; set; }

        [XmlElement("CatNo", Order = 2)]
        public string CatNo { get; set; }

        [XmlElement("Serial", Order = 3)]
        public string Serial { get; set; }

        [XmlElement("BatchNo", Order = 4)]
        public string BatchNo { get; set; }

        [XmlElement("InitDate", Order = 5)]
        public string InitDate { get; set; }

        [XmlElement("InnenDM", Order = 6)]
        public string InnenDM { get; set; }

        [XmlElement("Length", Order = 7)]
        public string Length { get; set; }

        [XmlElement("Inject", Order = 8)]
        public string Inject { get; set; }

        [XmlElement("InjectCount", Order = 9)]
        public string InjectCount { get; set; }

        [XmlElement("MaxInjectCount", Order = 10)]
        public string MaxInjectCount { get; set; }

        [XmlElement("Time", Order = 11)]
        public string Time { get; set; }

        [XmlElement("OperationTime", Order = 12)]
        public string OperationTime { get; set; }

        [XmlElement("MaxOperationTime", Order = 13)]
        public string MaxOperationTime { get; set; }

        /// <summary>
        /// Usage is the last element, and a new element property would need an Order value too,
        /// because XmlSerializer requires Order on every element once any element uses it.
        /// </summary>
        [XmlElement("Usage", Order = 14)]
        public string Usage { get; set; }

        public override string ToString()
        {
            return string.Empty;
        }
    }
}
