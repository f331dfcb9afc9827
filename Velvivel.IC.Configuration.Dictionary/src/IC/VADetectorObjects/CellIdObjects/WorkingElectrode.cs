/*
 * Records the working electrode's Type, CatNo, Serial, InitDate and Comment as text, matching
 * ReferenceElectrode field for field.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace Velvivel.IC.Configuration.Dictionary.IC.VADetectorObjects.CellIdObjects
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class WorkingElectrode
    {
        /// <summary>
        /// Every field starts empty rather than null, so all five elements appear in a new object's
        /// XML; InitDate is kept as text and never parsed here.
        /// </summary>
        public WorkingElectrode()
        {
            Type = string.Empty;
            CatNo = string.Empty;
            Serial = string.Empty;
            InitDate = string.Empty;
            Comment = string.Empty;
        }

        [XmlElement("Type", Order = 1)]
        public string Type { get; set; }
        [XmlElement("CatNo", Order = 2)]
        public string CatNo { get; set; }
        [XmlElement("Serial", Order = 3)]
        public string Serial { get; set; }
        [XmlElement("InitDate", Order = 4)]
        public string InitDate { get; set; }
        [XmlElement("Comment", Order = 5)]
        public string Comment { get; set; }

        public override string ToString()
        {
            return string.Empty;
        }
    }
}
