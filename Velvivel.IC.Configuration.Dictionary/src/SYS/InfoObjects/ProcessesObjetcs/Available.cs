/*
 * Wraps one Service string; Processes keeps six of these, and the empty default still writes a
 * Service element for each slot.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Velvivel.IC.Configuration.Dictionary.SYS.InfoObjects.ProcessesObjetcs
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Available
    {
        public Available()
        {
            Service = string.Empty;
        }

        #region Members
        [XmlElement("Service", Order = 1)]
        public string Service { get; set; }
        #endregion members
        public override string ToString()
        {
            return string.Empty;
        }
    }
}
