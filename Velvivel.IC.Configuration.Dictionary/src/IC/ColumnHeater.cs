/*
 * Bundles the column heater's parameter, control and info blocks for XML. There is no ident block,
 * so its elements run Parameter, Control, Info by their Order values.
 */
using System.ComponentModel;
using System.Xml.Serialization;
using Velvivel.IC.Configuration.Dictionary.IC.ColumnHeaterObjects;

namespace Velvivel.IC.Configuration.Dictionary.IC
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [XmlRoot(Namespace = "ColumnHeater")]
    public class ColumnHeater
    {
        public ColumnHeater()
        {
        
            Parameter=new Parameter();
            Control=new Control();
            // Info needs the ColumnHeaterObjects prefix; unqualified, it would bind to the Info
            // class of the enclosing namespace.
            this.Info=new ColumnHeaterObjects.Info();
        }

        #region Properties

    

        [XmlElement("Parameter", Order = 1)]
        public Parameter Parameter { get; set; }
    
        [XmlElement("Control", Order = 2)]
        public Control Control { get; set; }
    
        [XmlElement("Info", Order = 3)]
        public ColumnHeaterObjects.Info Info { get; set; }
    
        #endregion Properties
    

        #region Overrides

        public override string ToString()
        {
            return string.Empty;
        }

        #endregion Overrides
    }
}
