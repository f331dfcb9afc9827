/*
 * Identifies a cell by Name, Type, CatNo, Serial, InitDate, Comment and LastSaveDate, all plain
 * strings; the dates are not parsed here.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace Velvivel.IC.Configuration.Dictionary.IC.VADetectorObjects.CellIdObjects
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Ident
    {
        /// <summary>
        /// Starting every field as empty means a new cell's XML has all seven elements; dates stay
        /// text, so their format is whatever the writer chose.
        /// </summary>
        public Ident()
        {
            Name = string.Empty;
            Type = string.Empty;
            CatNo = string.Empty;
            Serial = string.Empty;
            InitDate = string.Empty;
            Comment = string.Empty;
            LastSaveDate = string.Empty;
        }

        [XmlElement("Name", Order = 1)]
        public string Name { get; set; }
        [XmlElement("Type", Order = 2)]
        public string Type { get; set; }
        [XmlElement("CatNo", Order = 3)]
        public string CatNo { get; set; }
        [XmlElement("Serial", Order = 4)]
        public string Serial { get; set; }
        [XmlElement("InitDate", Order = 5)]
        public string InitDate { get; set; }
        [XmlElement("Comment", Order = 6)]
        public string Comment { get; set; }
        [XmlElement("LastSaveDate", Order = 7)]
        public string LastSaveDate { get; set; }

        /// <summary>
        /// Empty summary text for the grid row.
        /// </summary>
        public override string ToString()
        {
            return string.Empty;
        }
    }
}
