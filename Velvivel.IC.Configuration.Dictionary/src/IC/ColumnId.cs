/*
 * Describes one column's data record as nine child blocks, from Version through PreColumn, each
 * constructed eagerly so serialization never meets a null child. XmlSerializer writes them by
 * their Order numbers, so a new block needs its own Order value.
 */
using System.ComponentModel;
using System.Xml.Serialization;
using Velvivel.IC.Configuration.Dictionary.IC.ColumnIdObjects;

namespace Velvivel.IC.Configuration.Dictionary.IC
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [XmlRoot(Namespace = "ColumnId")]
    public class ColumnId
    {
        public ColumnId()
        {
            Version=new Version();
            this.Ident=new ColumnIdObjects.Ident();
            Maximum=new Maximum();
            Standard=new Standard();
            TechData=new TechData();
            Monitoring=new Monitoring();
            GLP=new GLP();
            this.Info=new ColumnIdObjects.Info();
            // PreColumn is built last, matching its place after Info at Order 9 in the XML.
            PreColumn=new PreColumn();
        }

        #region Properties

    

        /// <summary>
        /// Once any serialized member sets Order, every serialized member must set it, and
        /// XmlSerializer rejects the type if one element lacks it.
        /// </summary>
        [XmlElement("Version", Order = 1)]
        public Version Version { get; set; }
    
        [XmlElement("Ident", Order = 2)]
        public ColumnIdObjects.Ident Ident { get; set; }
    
        [XmlElement("Maximum", Order = 3)]
        public Maximum Maximum { get; set; }
    
        [XmlElement("Standard", Order = 4)]
        public Standard Standard { get; set; }
    
        [XmlElement("TechData", Order = 5)]
        public TechData TechData { get; set; }
    
        [XmlElement("Monitoring", Order = 6)]
        public Monitoring Monitoring { get; set; }
    
        [XmlElement("GLP", Order = 7)]
        public GLP GLP { get; set; }
    
        [XmlElement("Info", Order = 8)]
        public ColumnIdObjects.Info Info { get; set; }
    
        [XmlElement("PreColumn", Order = 9)]
        public PreColumn PreColumn { get; set; }
    
        #endregion Properties
    

        #region Overrides

        public override string ToString()
        {
            return string.Empty;
        }

        #endregion Overrides
    }
}
