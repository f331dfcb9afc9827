/*
 * Carries three strings, Init, Status and XmlDate, used as IC's Info block near the end of the
 * tree. The device classes here take their Info from their own Objects namespaces instead of this
 * class.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace Velvivel.IC.Configuration.Dictionary.IC
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [XmlRoot(Namespace="Info")]
    public class Info
    {
        public Info()
        {
            Init=string.Empty;
            Status=string.Empty;
            XmlDate=string.Empty;
        }

        #region Properties

    

        [XmlElement("Init", Order = 1)]
        public string Init { get; set; }
    
        [XmlElement("Status", Order = 2)]
        public string Status { get; set; }
    
        [XmlElement("XmlDate", Order = 3)]
        public string XmlDate { get; set; }
    
        #endregion Properties
    

        #region Overrides

        public override string ToString()
        {
            return string.Empty;
        }

        #endregion Overrides
    }
}
