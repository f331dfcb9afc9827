/*
 * Wraps a single val string that starts empty, so the val element is written even for a new
 * instance; ToString returns nothing for grid display.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Velvivel.IC.Configuration.Dictionary.SYS.MemoryObjects
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Data
    {
        public Data()
        {
            val = string.Empty;
        }

        #region Members    
        [XmlElement("val", Order = 1)]
        public string val { get; set; }
        #endregion members
        public override string ToString()
        {
            return string.Empty;
        }
    }
}
