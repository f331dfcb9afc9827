/*
 * Holds the Poll and PolledInputs strings that Assembly stores once, written as a single
 * RemBoxBase element between the Stirrer and RemBox elements.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Velvivel.IC.Configuration.Dictionary.SYS.InfoObjects.AssemblyObjects
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class RemBoxBase
    {
        public RemBoxBase()
        {
            Poll = string.Empty;
            PolledInputs = string.Empty;
        }

        #region Members
        [XmlElement("Poll", Order = 1)]
        public string Poll { get; set; }

        [XmlElement("PolledInputs", Order = 2)]
        public string PolledInputs { get; set; }
        #endregion members
        public override string ToString()
        {
            return string.Empty;
        }
    }
}
