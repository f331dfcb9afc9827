/*
 * Holds the analog output settings as an XML-serializable tree: an ident block, two main and two
 * auxiliary output slots, and an info block. All of them are created up front, so no member starts
 * null.
 */
using System.ComponentModel;
using System.Xml.Serialization;
using Velvivel.IC.Configuration.Dictionary.IC.AnalogOutObjects;

namespace Velvivel.IC.Configuration.Dictionary.IC
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [XmlRoot(Namespace = "AnalogOut")]
    public class AnalogOut
    {
        public AnalogOut()
        {
            this.Ident=new AnalogOutObjects.Ident();
            // Both arrays hold two entries. With XmlElement on an array, XmlSerializer writes each
            // entry as a repeated sibling element. On reading it builds a new array sized by how
            // many such elements the XML holds.
            MainOutput=new MainOutput[2];
            AuxOutput=new AuxOutput[2];
            this.Info=new AnalogOutObjects.Info();
            for (int i = 0; i < 2; i++)
            {
                MainOutput[i]=new MainOutput();
                AuxOutput[i]=new AuxOutput();
            }
        }

        #region Properties

    

        [XmlElement("Ident", Order = 1)]
        public AnalogOutObjects.Ident Ident { get; set; }
    
        [XmlElement("MainOutput", Order = 2)]
        [TypeConverter(typeof(CustomArrayConverter))]
        public MainOutput[] MainOutput { get; set; }
    
        [XmlElement("AuxOutput", Order = 3)]
        [TypeConverter(typeof(CustomArrayConverter))]
        public AuxOutput[] AuxOutput { get; set; }
    
        [XmlElement("Info", Order = 4)]
        public AnalogOutObjects.Info Info { get; set; }
    
        #endregion Properties
    

        #region Overrides

        public override string ToString()
        {
            return string.Empty;
        }

        #endregion Overrides
    }
}
