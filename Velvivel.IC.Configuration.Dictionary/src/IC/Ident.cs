/*
 * Holds a Version and an LED string used as IC's first element, written in that order. Both start
 * empty, so neither element is dropped from the XML of a fresh object.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace Velvivel.IC.Configuration.Dictionary.IC
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [XmlRoot(Namespace = "Ident")]
    public class Ident
    {
        public Ident()
        {
            Version=string.Empty;
            LED=string.Empty;
        }

        #region Properties

    

        [XmlElement("Version", Order = 1)]
        public string Version { get; set; }
    
        [XmlElement("LED", Order = 2)]
        public string LED { get; set; }
    
        #endregion Properties
    

        #region Overrides

        public override string ToString()
        {
            return string.Empty;
        }

        #endregion Overrides
    }
}
