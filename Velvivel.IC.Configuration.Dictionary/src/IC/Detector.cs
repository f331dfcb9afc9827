/*
 * Models one detector as six blocks: ident, parameter, control, error, info and assembly. Each is
 * created in the constructor and written to XML in that Order.
 */
using System.ComponentModel;
using System.Xml.Serialization;
using Velvivel.IC.Configuration.Dictionary.IC.DetectorObjects;

namespace Velvivel.IC.Configuration.Dictionary.IC
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [XmlRoot(Namespace="Detector")]
    public class Detector
    {
        public Detector()
        {
            // Ident and Info carry the DetectorObjects prefix because the enclosing namespace
            // declares classes of the same names, which would otherwise take precedence over the
            // imported ones.
            this.Ident=new DetectorObjects.Ident();
            Parameter=new Parameter();
            Control=new Control();
            Error=new Error();
            this.Info=new DetectorObjects.Info();
            // Assembly is last in Order, so any block added after it needs Order 7 or above.
            Assembly=new Assembly();
        }

        #region Properties

    

        [XmlElement("Ident", Order = 1)]
        public DetectorObjects.Ident Ident { get; set; }
    
        [XmlElement("Parameter", Order = 2)]
        public Parameter Parameter { get; set; }
    
        [XmlElement("Control", Order = 3)]
        public Control Control { get; set; }
    
        [XmlElement("Error", Order = 4)]
        public Error Error { get; set; }
    
        [XmlElement("Info", Order = 5)]
        public DetectorObjects.Info Info { get; set; }
    
        [XmlElement("Assembly", Order = 6)]
        public Assembly Assembly { get; set; }
    
        #endregion Properties
    

        #region Overrides

        public override string ToString()
        {
            return string.Empty;
        }

        #endregion Overrides
    }
}
