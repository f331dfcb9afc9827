/*
 * Holds six text fields, port, pos, addr, cmd, max and state, written in that order.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Velvivel.IC.Configuration.Dictionary.SYS.MemoryObjects
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Para
    {
        public Para()
        {
            // All six begin as empty strings, so serializing a new Para writes six empty elements.
            // Values that look numeric, such as max, are kept as text and never parsed here.
            port = string.Empty;
            pos = string.Empty;
            addr = string.Empty;
            cmd = string.Empty;
            max = string.Empty;
            state = string.Empty;
        }

        #region Members
        [XmlElement("port", Order = 1)]
        public string port { get; set; }

        [XmlElement("pos", Order = 2)]
        public string pos { get; set; }

        [XmlElement("addr", Order = 3)]
        public string addr { get; set; }

        [XmlElement("cmd", Order = 4)]
        public string cmd { get; set; }

        [XmlElement("max", Order = 5)]
        public string max { get; set; }

        [XmlElement("state", Order = 6)]
        public string state { get; set; }
        #endregion members
        public override string ToString()
        {
            return string.Empty;
        }
    }
}
