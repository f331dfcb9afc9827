using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using Velvivel.IC.Configuration.Dictionary.SP.SetupObjects;

namespace Velvivel.IC.Configuration.Dictionary.SP
{
    /// <summary>
    /// Rack and Tower here come from SetupObjects, not InfoObjects; SP.Info keeps its own
    /// "Info" namespace so the two same-named types do not clash in the XML.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [XmlRoot(Namespace = "Setup")]
    public class Setup
    {
        public Setup()
        {
            // Children are created so the editor shows no null entries and the serializer writes
            // every element.
            Rack = new Rack();            
            // Two Tower slots, the same count as SP.Info uses.
            Tower = new Tower[2];
            for (var i = 0; i < 2; i++)
                Tower[i] = new Tower();            
        }

        #region Members
        [XmlElement("Rack", Order = 1)]
        public Rack Rack { get; set; }
        
        [XmlElement("Tower", Order = 2)]
        [TypeConverter(typeof(CustomArrayConverter))]
        public Tower[] Tower { get; set; }
        #endregion members
        /// <summary>
        /// Blank text for the collapsed editor row.
        /// </summary>
        public override string ToString()
        {
            return string.Empty;
        }
    }
}
