/*
 * Groups five text fields, Port, Pos, Len, DataOut and DataIn, serialized in that order; each
 * starts empty, so a new instance writes all five elements.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Velvivel.IC.Configuration.Dictionary.SYS.DiagnoseObjects
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class MSB
    {
        public MSB()
        {
            Port = string.Empty;
            Pos = string.Empty;
            Len = string.Empty;
            DataOut = string.Empty;
            DataIn = string.Empty;
        }

        #region Members
        /// <summary>
        /// Values are kept as raw strings and nothing here parses or checks them, so any format
        /// rule lies with the code that reads them.
        /// </summary>
        [XmlElement("Port", Order = 1)]
        public string Port { get; set; }

        [XmlElement("Pos", Order = 2)]
        public string Pos { get; set; }

        [XmlElement("Len", Order = 3)]
        public string Len { get; set; }

        [XmlElement("DataOut", Order = 4)]
        public string DataOut { get; set; }

        [XmlElement("DataIn", Order = 5)]
        public string DataIn { get; set; }
        #endregion members
        public override string ToString()
        {
            return string.Empty;
        }
    }
}
