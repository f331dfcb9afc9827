/*
 * Holds a single ProcessNo string, the same element Create writes first; it starts empty, so a new
 * instance still writes the element.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Velvivel.IC.Configuration.Dictionary.SYS.ModeObjects
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Delete
    {
        public Delete()
        {
            ProcessNo = string.Empty;
        }

        #region Members
        [XmlElement("ProcessNo", Order = 1)]
        public string ProcessNo { get; set; }
        #endregion members
        public override string ToString()
        {
            return string.Empty;
        }
    }
}
