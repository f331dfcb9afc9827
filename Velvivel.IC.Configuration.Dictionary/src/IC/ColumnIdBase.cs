/*
 * Carries one Bytes string for XML. It starts empty, so XmlSerializer writes an empty element
 * instead of omitting it as it would for null.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace Velvivel.IC.Configuration.Dictionary.IC
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ColumnIdBase
    {
        public ColumnIdBase()
        {
            Bytes=string.Empty;
        }

        #region Properties

    

        [XmlElement("Bytes", Order = 1)]
        public string Bytes { get; set; }
    
        #endregion Properties
    

        #region Overrides

        public override string ToString()
        {
            return string.Empty;
        }

        #endregion Overrides
    }
}
