/*
 * Defines a debug branch in three levels. Debug holds three text fields and one FPGA block, FPGA
 * holds port and command strings plus ten Regs entries, and each Regs wraps a single Value string.
 * The constructors fill every string with empty text and every array slot with an object, so a
 * fresh tree serializes completely with no null holes.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace Velvivel.IC.Configuration.Dictionary.IC
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Debug
    {
        public Debug()
        {
            XmlDate=string.Empty;
            Factor=string.Empty;
            Offset=string.Empty;
            this.FPGA=new FPGA();
        }

        #region Properties

    

        [XmlElement("XmlDate", Order = 1)]
        public string XmlDate { get; set; }
    
        [XmlElement("Factor", Order = 2)]
        public string Factor { get; set; }
    
        [XmlElement("Offset", Order = 3)]
        public string Offset { get; set; }
    
        [XmlElement("FPGA", Order = 4)]
        public FPGA FPGA { get; set; }
    
        #endregion Properties
    

        #region Overrides

        public override string ToString()
        {
            return string.Empty;
        }

        #endregion Overrides
    }


    
    /// <summary>
    /// Sits under Debug through its FPGA property. It has no XmlRoot, so its element name comes
    /// only from that property's XmlElement.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class FPGA
    {
        public FPGA()
        {
            Port=string.Empty;
            Pos=string.Empty;
            Cmd=string.Empty;
            Cmd10=string.Empty;
        
            // There are ten register slots, indexes 0 to 9, and writing to Regs[10] throws
            // IndexOutOfRangeException. A deserialized array may hold a different count if the XML
            // lists more or fewer Regs elements.
            Regs= new Regs[10];
            for (int i = 0; i < 10; i++)
            {
                Regs[i] = new Regs();
            }
        }

        #region Properties

    

        [XmlElement("Port", Order = 1)]
        public string Port { get; set; }
    
        [XmlElement("Pos", Order = 2)]
        public string Pos { get; set; }
    
        [XmlElement("Cmd", Order = 3)]
        public string Cmd { get; set; }
    
        [XmlElement("Cmd10", Order = 4)]
        public string Cmd10 { get; set; }
    
        [XmlElement("Regs", Order = 5)]
        [TypeConverter(typeof(CustomArrayConverter))]
        public Regs[] Regs { get; set; }
    
        #endregion Properties
    

        #region Overrides

        public override string ToString()
        {
            return string.Empty;
        }

        #endregion Overrides
    }


    
    /// <summary>
    /// Each instance is one element of FPGA.Regs.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Regs
    {
        public Regs()
        {
            Value=string.Empty;
        }

        #region Properties

    

        [XmlElement("Value", Order = 1)]
        public string Value { get; set; }
    
        #endregion Properties
    

        #region Overrides

        public override string ToString()
        {
            return string.Empty;
        }

        #endregion Overrides
    }
}
