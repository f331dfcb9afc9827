/*
 * Holds the attributes of a gradient entry that XmlSerializer reads and writes, and shows them
 * expandable in a property grid.
 */
using System.Xml.Serialization;
using System.ComponentModel;

namespace Velvivel.IC.Configuration.Dictionary.Configuration
{
    [TypeConverterAttribute(typeof(ExpandableObjectConverter))]
    public class Gradient
    {
        public Gradient()
        {
            // InstrumentID and DeviceID are not set here and start at zero like Index, while
            // Visible starts true, so input without a Visible attribute leaves the gradient
            // visible.
            this.Type = string.Empty;
            this.Description = "Gradient";
            this.Name = "Gradient";
            this.Index = 0;
            this.Visible = true;
        }

        #region atrribute

        [XmlAttribute("Type")]
        public string Type { get; set; }

        [XmlAttribute("Description")]
        public string Description { get; set; }

        [XmlAttribute("Name")]
        public string Name { get; set; }

        [XmlAttribute("InstrumentID")]
        public int InstrumentID { get; set; }

        [XmlAttribute("DeviceID")]
        public int DeviceID { get; set; }

        [XmlAttribute("Index")]
        public int Index { get; set; }

        [XmlAttribute("Visible")]
        public bool Visible { get; set; }

        public override string ToString()
        {
            return string.Empty;
        }
        #endregion


    }
}
