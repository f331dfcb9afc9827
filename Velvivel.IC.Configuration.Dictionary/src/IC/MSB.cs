/*
 * Describes one MSB entry by its Type, Port and Pos strings. IC keeps twenty of these, all created
 * up front, and writes each one as a repeated MSB element with these three children in order.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace Velvivel.IC.Configuration.Dictionary.IC
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class MSB
    {
        public MSB()
        {
            Type=string.Empty;
            Port=string.Empty;
            Pos=string.Empty;
        }

        #region Properties

    

        [XmlElement("Type", Order = 1)]
        public string Type { get; set; }
    
        [XmlElement("Port", Order = 2)]
        public string Port { get; set; }
    
        [XmlElement("Pos", Order = 3)]
        public string Pos { get; set; }
    
        #endregion Properties
    

        #region Overrides

        public override string ToString()
        {
            return string.Empty;
        }

        #endregion Overrides
    }
}
