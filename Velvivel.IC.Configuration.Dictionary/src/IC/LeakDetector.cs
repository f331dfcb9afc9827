/*
 * Stores the leak detector's Monitor, Available and State values as plain strings, so any parsing
 * into flags or numbers happens outside this class. All three start empty and are written in that
 * order.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace Velvivel.IC.Configuration.Dictionary.IC
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class LeakDetector
    {
        public LeakDetector()
        {
            Monitor=string.Empty;
            Available=string.Empty;
            State=string.Empty;
        }

        #region Properties

    

        [XmlElement("Monitor", Order = 1)]
        public string Monitor { get; set; }
    
        [XmlElement("Available", Order = 2)]
        public string Available { get; set; }
    
        [XmlElement("State", Order = 3)]
        public string State { get; set; }
    
        #endregion Properties
    

        #region Overrides

        public override string ToString()
        {
            return string.Empty;
        }

        #endregion Overrides
    }
}
