/*
 * Wraps a single state string for XML and property-grid display; it starts empty, so the state
 * element is still written when unset.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Velvivel.IC.Configuration.Dictionary.SYS.AssemblyObjects
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Leds
    {
        public Leds()
        {
            state = string.Empty;
        }

        #region Members
        [XmlElement("state", Order = 1)]
        public string state { get; set; }
        #endregion members
        public override string ToString()
        {
            return string.Empty;
        }
    }
}
