/*
 * Holds ProcessNo, Service and DelayedDelete as text, serialized in that order.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Velvivel.IC.Configuration.Dictionary.SYS.ModeObjects
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Create
    {        
        public Create()
        {           
            // Delete carries only ProcessNo, so both types share that first element name, and
            // Create adds Service and DelayedDelete after it.
            ProcessNo = string.Empty;
            Service = string.Empty;
            DelayedDelete = string.Empty;
        }

        #region Members
        [XmlElement("ProcessNo", Order = 1)]
        public string ProcessNo { get; set; }

        [XmlElement("Service", Order = 2)]
        public string Service { get; set; }

        [XmlElement("DelayedDelete", Order = 3)]
        public string DelayedDelete { get; set; }
        #endregion members
        public override string ToString()
        {
            return string.Empty;
        }
    }
}
