/*
 * Collects a degasser's ident, control, parameter and info blocks. They are built eagerly in the
 * constructor, so a property grid can expand each one and a fresh object's XML carries all four
 * elements in Order 1 to 4.
 */
using System.ComponentModel;
using System.Xml.Serialization;
using Velvivel.IC.Configuration.Dictionary.IC.DegasserObjects;

namespace Velvivel.IC.Configuration.Dictionary.IC
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [XmlRoot(Namespace = "Degasser")]
    public class Degasser
    {
        public Degasser()
        {
        
            // The DegasserObjects prefix keeps Ident from binding to the enclosing namespace's own
            // Ident class.
            this.Ident=new DegasserObjects.Ident();
            Control=new Control();
            Parameter=new Parameter();
            this.Info=new DegasserObjects.Info();
        }

        #region Properties

    

        [XmlElement("Ident", Order = 1)]
        public DegasserObjects.Ident Ident { get; set; }
    
        [XmlElement("Control", Order = 2)]
        public Control Control { get; set; }
    
        [XmlElement("Parameter", Order = 3)]
        public Parameter Parameter { get; set; }
    
        [XmlElement("Info", Order = 4)]
        public DegasserObjects.Info Info { get; set; }
    
        #endregion Properties
    

        #region Overrides

        public override string ToString()
        {
            return string.Empty;
        }

        #endregion Overrides
    }
}
