/*
 * Groups an injector's ident, control and info blocks for XML, one per slot in IC's four-entry
 * Injector array. Each block is created in the constructor.
 */
using System.ComponentModel;
using System.Xml.Serialization;
using Velvivel.IC.Configuration.Dictionary.IC.InjectorObjects;

namespace Velvivel.IC.Configuration.Dictionary.IC
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [XmlRoot(Namespace = "Injector")]
    public class Injector
    {
        public Injector()
        {
        
            // InjectorObjects.Ident and InjectorObjects.Info are spelled out because the bare
            // names would resolve to the enclosing namespace's Ident and Info classes.
            this.Ident=new InjectorObjects.Ident();
            Control=new Control();
            this.Info=new InjectorObjects.Info();
        }

        #region Properties

    

        [XmlElement("Ident", Order = 1)]
        public InjectorObjects.Ident Ident { get; set; }
    
        [XmlElement("Control", Order = 2)]
        public Control Control { get; set; }
    
        [XmlElement("Info", Order = 3)]
        public InjectorObjects.Info Info { get; set; }
    
        #endregion Properties
    

        #region Overrides

        public override string ToString()
        {
            return string.Empty;
        }

        #endregion Overrides
    }
}
