/*
 * Bundles one multiport's ident, control and info blocks for XML. IC holds four of them, and each
 * constructor call builds fresh child objects, so no two slots share a block.
 */
using System.ComponentModel;
using System.Xml.Serialization;
using Velvivel.IC.Configuration.Dictionary.IC.MultiportObjects;

namespace Velvivel.IC.Configuration.Dictionary.IC
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [XmlRoot(Namespace = "Multiport")]
    public class Multiport
    {
        public Multiport()
        {
        
            // The MultiportObjects prefix is required because Ident and Info also exist in the
            // enclosing namespace and would be chosen first.
            this.Ident=new MultiportObjects.Ident();
            Control=new Control();
            this.Info=new MultiportObjects.Info();
        }

        #region Properties

    

        [XmlElement("Ident", Order = 1)]
        public MultiportObjects.Ident Ident { get; set; }
    
        [XmlElement("Control", Order = 2)]
        public Control Control { get; set; }
    
        [XmlElement("Info", Order = 3)]
        public MultiportObjects.Info Info { get; set; }
    
        #endregion Properties
    

        #region Overrides

        public override string ToString()
        {
            return string.Empty;
        }

        #endregion Overrides
    }
}
