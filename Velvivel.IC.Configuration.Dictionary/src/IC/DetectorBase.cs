/*
 * Holds one Version string kept alongside IC's two-entry Detector array. It starts empty, so a new
 * object writes a Version element rather than omitting it.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace Velvivel.IC.Configuration.Dictionary.IC
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class DetectorBase
    {
        public DetectorBase()
        {
            Version=string.Empty;
        }

        #region Properties

    

        [XmlElement("Version", Order = 1)]
        public string Version { get; set; }
    
        #endregion Properties
    

        #region Overrides

        public override string ToString()
        {
            return string.Empty;
        }

        #endregion Overrides
    }
}
