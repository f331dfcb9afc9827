/*
 * Holds the PCR heater's ident, parameter, control and info blocks as a single instance in IC
 * rather than an array. Parameter comes before Control here, unlike in the suppressor and degasser
 * classes.
 */
using System.ComponentModel;
using System.Xml.Serialization;
using Velvivel.IC.Configuration.Dictionary.IC.PCRHeaterObjects;

namespace Velvivel.IC.Configuration.Dictionary.IC
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [XmlRoot(Namespace = "PCRHeater")]
    public class PCRHeater
    {
        public PCRHeater()
        {
        
            // Ident and Info are qualified with PCRHeaterObjects because the enclosing namespace's
            // own Ident and Info would otherwise be used.
            this.Ident=new PCRHeaterObjects.Ident();
            Parameter=new Parameter();
            Control=new Control();
            this.Info=new PCRHeaterObjects.Info();
        }

        #region Properties

    

        [XmlElement("Ident", Order = 1)]
        public PCRHeaterObjects.Ident Ident { get; set; }
    
        [XmlElement("Parameter", Order = 2)]
        public Parameter Parameter { get; set; }
    
        [XmlElement("Control", Order = 3)]
        public Control Control { get; set; }
    
        [XmlElement("Info", Order = 4)]
        public PCRHeaterObjects.Info Info { get; set; }
    
        #endregion Properties
    

        #region Overrides

        public override string ToString()
        {
            return string.Empty;
        }

        #endregion Overrides
    }
}
