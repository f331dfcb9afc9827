/*
 * Describes a reactor plate slot as one Reactor whose six string fields, from Assembled to
 * Comment, hold its text values, and IC keeps four such slots. Every field starts empty, so a new
 * plate serializes as a Reactor element with six empty children.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace Velvivel.IC.Configuration.Dictionary.IC
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class PCRReactorPlate
    {
        public PCRReactorPlate()
        {
            Reactor=new Reactor();
        }
        #region Properties

    

        [XmlElement("Reactor", Order = 1)]
        public Reactor Reactor { get; set; }
    
        #endregion Properties
    

        #region Overrides

        public override string ToString()
        {
            return string.Empty;
        }

        #endregion Overrides
    }

    /// <summary>
    /// Reached through PCRReactorPlate.Reactor. As a nested element it takes its name from that
    /// property's XmlElement.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Reactor
    {
        public Reactor()
        {
            Assembled=string.Empty;
            PartNo=string.Empty;
            Material=string.Empty;
            Length=string.Empty;
            InnerDiam=string.Empty;
            Comment=string.Empty;
        }

        #region Properties

    

        [XmlElement("Assembled", Order = 1)]
        public string Assembled { get; set; }
    
        [XmlElement("PartNo", Order = 2)]
        public string PartNo { get; set; }
    
        [XmlElement("Material", Order = 3)]
        public string Material { get; set; }
    
        /// <summary>
        /// Length and InnerDiam are text, not numbers, so the unit and number format are whatever
        /// the stored string holds.
        /// </summary>
        [XmlElement("Length", Order = 4)]
        public string Length { get; set; }
    
        [XmlElement("InnerDiam", Order = 5)]
        public string InnerDiam { get; set; }
    
        [XmlElement("Comment", Order = 6)]
        public string Comment { get; set; }
    
        #endregion Properties
    

        #region Overrides

        public override string ToString()
        {
            return string.Empty;
        }

        #endregion Overrides
    }
}
