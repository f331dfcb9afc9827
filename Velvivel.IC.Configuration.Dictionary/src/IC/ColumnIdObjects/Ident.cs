/*
 * Holds the identification strings of a column, from Name through LastSaveDate, as nine XML
 * elements written in Order 1 to 9, and expands in a property grid.
 */
using System.Xml.Serialization;
using System.ComponentModel;

namespace Velvivel.IC.Configuration.Dictionary.IC.ColumnIdObjects
{
    [TypeConverterAttribute(typeof(ExpandableObjectConverter))]
    public class Ident
    {
        public Ident()
        {
            this.Name = string.Empty;
            this.Type = string.Empty;
            this.CatNo = string.Empty;
            this.Serial = string.Empty;
            this.BatchNo = string.Empty;
            // InitDate, TestDate and LastSaveDate are plain strings, so their text is kept exactly
            // as read and no date format is enforced.
            this.InitDate = string.Empty;
            this.TestDate = string.Empty;
            this.Comment = string.Empty;
            this.LastSaveDate = string.Empty;
        }

        [XmlElement("Name", Order = 1)]
        public string Name { get; set; }

        [XmlElement("Type", Order = 2)]
        public string Type { get; set; }

        [XmlElement("CatNo", Order = 3)]
        public string CatNo { get; set; }

        [XmlElement("Serial", Order = 4)]
        public string Serial { get; set; }

        [XmlElement("BatchNo", Order = 5)]
        public string BatchNo { get; set; }

        [XmlElement("InitDate", Order = 6)]
        public string InitDate { get; set; }

        [XmlElement("TestDate", Order = 7)]
        public string TestDate { get; set; }

        [XmlElement("Comment", Order = 8)]
        public string Comment { get; set; }

        [XmlElement("LastSaveDate", Order = 9)]
        public string LastSaveDate { get; set; }

        /// <summary>
        /// Returns an empty string rather than the type name, so a collapsed property grid row for
        /// this object shows no text.
        /// </summary>
        public override string ToString()
        {
            return string.Empty;
        }

    }
}
