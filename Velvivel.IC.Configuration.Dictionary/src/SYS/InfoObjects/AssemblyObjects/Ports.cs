/*
 * Wraps one Elements string per entry; Assembly holds four of these, each written as its own Ports
 * element with a single Elements child.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Velvivel.IC.Configuration.Dictionary.SYS.InfoObjects.AssemblyObjects
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Ports
    {
        public Ports()
        {
            Elements = string.Empty;
        }

        #region Members
        [XmlElement("Elements", Order = 1)]
        public string Elements { get; set; }
        #endregion members
        public override string ToString()
        {
            return string.Empty;
        }
    }
}
