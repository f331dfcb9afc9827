/*
 * Holds a single hardware string for XML and property-grid use; it starts empty, so the hardware
 * element appears even when nothing was assigned.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Velvivel.IC.Configuration.Dictionary.SYS.DiagnoseObjects
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Simi
    {
        public Simi()
        {
            hardware = string.Empty;
        }

        #region Members
        [XmlElement("hardware", Order = 1)]
        public string hardware { get; set; }
        #endregion members
        public override string ToString()
        {
            return string.Empty;
        }
    }
}
