/*
 * Groups a CO2 suppressor's ident, control, parameter and info blocks for XML serialization. Each
 * is created in the constructor, so a deserialized object keeps these defaults for any element the
 * XML leaves out.
 */
using System.ComponentModel;
using System.Xml.Serialization;
using Velvivel.IC.Configuration.Dictionary.IC.Co2SuppressorObjects;

namespace Velvivel.IC.Configuration.Dictionary.IC
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [XmlRoot(Namespace = "Co2Suppressor")]
    public class Co2Suppressor
    {
        public Co2Suppressor()
        {
        
            // Ident and Info are qualified because the enclosing namespace also declares Ident and
            // Info classes, and those would win over the imported Co2SuppressorObjects types.
            this.Ident=new Co2SuppressorObjects.Ident();
            Control=new Control();
            Parameter=new Parameter();
            this.Info=new Co2SuppressorObjects.Info();
        }

        #region Properties

    

        [XmlElement("Ident", Order = 1)]
        public Co2SuppressorObjects.Ident Ident { get; set; }
    
        [XmlElement("Control", Order = 2)]
        public Control Control { get; set; }
    
        [XmlElement("Parameter", Order = 3)]
        public Parameter Parameter { get; set; }
    
        [XmlElement("Info", Order = 4)]
        public Co2SuppressorObjects.Info Info { get; set; }
    
        #endregion Properties
    

        #region Overrides

        public override string ToString()
        {
            return string.Empty;
        }

        #endregion Overrides
    }
}
