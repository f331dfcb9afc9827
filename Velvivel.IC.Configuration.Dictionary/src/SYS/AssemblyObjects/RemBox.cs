/*
 * Pairs a mask and a level string, serialized as mask then level. Both start as empty strings, so
 * each element is written even before a value is set.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Velvivel.IC.Configuration.Dictionary.SYS.AssemblyObjects
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class RemBox
    {
        public RemBox()
        {
            mask = string.Empty;
            level = string.Empty;
        }

        #region Members
        [XmlElement("mask", Order = 1)]
        public string mask { get; set; }

        [XmlElement("level", Order = 2)]
        public string level { get; set; }
        #endregion members
        public override string ToString()
        {
            return string.Empty;
        }
    }
}
