/*
 * Holds three text settings, cycles, highTime and lowTime, serialized as child elements in that
 * fixed order under whatever element a parent declares for it.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Velvivel.IC.Configuration.Dictionary.SYS.AssemblyObjects
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Beep
    {
        public Beep()
        {
            cycles = string.Empty;
            highTime = string.Empty;
            lowTime = string.Empty;
        }

        #region Members
        [XmlElement("cycles", Order = 1)]
        public string cycles { get; set; }

        [XmlElement("highTime", Order = 2)]
        public string highTime { get; set; }

        [XmlElement("lowTime", Order = 3)]
        public string lowTime { get; set; }
        #endregion members
        /// <summary>
        /// ToString returns an empty string, so the collapsed row in a property grid stays blank;
        /// the converter takes the object's text from ToString.
        /// </summary>
        public override string ToString()
        {
            return string.Empty;
        }
    }
}
