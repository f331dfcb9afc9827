/*
 * Carries only a speed string. It is a separate type from the six-field Stirrer in
 * InfoObjects.AssemblyObjects, and which one a file gets depends on its using directives.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Velvivel.IC.Configuration.Dictionary.SYS.AssemblyObjects
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Stirrer
    {
        public Stirrer()
        {
            speed = string.Empty;
        }

        #region Members
        [XmlElement("speed", Order = 1)]
        public string speed { get; set; }
        #endregion members
        public override string ToString()
        {
            return string.Empty;
        }
    }
}
