/*
 * Holds the single plate-level record kept next to IC's four PCRReactorPlate slots: a Bytes
 * string, a Plate block, an Info block from PCRReactorPlateBaseObjects and a ChipApplication
 * block. All of them are created in the constructor and written by Order.
 */
using System.ComponentModel;
using System.Xml.Serialization;
using Velvivel.IC.Configuration.Dictionary.IC.PCRReactorPlateBaseObjects;

namespace Velvivel.IC.Configuration.Dictionary.IC
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [XmlRoot(Namespace = "PCRReactorPlateBase")]
    public class PCRReactorPlateBase
    {
        public PCRReactorPlateBase()
        {
            Bytes=string.Empty;
            Plate=new Plate();
            // The namespace prefix on Info keeps it from binding to the enclosing namespace's Info
            // class.
            this.Info=new PCRReactorPlateBaseObjects.Info();
            ChipApplication=new ChipApplication();
        }

        #region Properties

    

        [XmlElement("Bytes", Order = 1)]
        public string Bytes { get; set; }
    
        [XmlElement("Plate", Order = 2)]
        public Plate Plate { get; set; }
    
        [XmlElement("Info", Order = 3)]
        public PCRReactorPlateBaseObjects.Info Info { get; set; }
    
        [XmlElement("ChipApplication", Order = 4)]
        public ChipApplication ChipApplication { get; set; }
    
        #endregion Properties
    

        #region Overrides

        public override string ToString()
        {
            return string.Empty;
        }

        #endregion Overrides
    }
}
