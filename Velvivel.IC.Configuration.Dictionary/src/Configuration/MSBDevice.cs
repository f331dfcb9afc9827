/*
 * Carries the attributes of a device entry for XmlSerializer, including instrument and device
 * numbers, an index and a visibility flag, and expands in a property grid.
 */
using System.Xml.Serialization;
using System.ComponentModel;

namespace Velvivel.IC.Configuration.Dictionary.Configuration
{
    [TypeConverterAttribute(typeof(ExpandableObjectConverter))]
    public class MSBDevice
    {
        public MSBDevice()
        {
            // Every string except Name starts empty, but Name stays null, and XmlSerializer omits
            // a null attribute, so Name appears in the output only after it is set.
            this.Type = string.Empty;
            this.Serial = string.Empty;
            this.Volume = string.Empty;
            this.Description = string.Empty;
            this.Index = 0;
            this.Visible = true;
            this.InstrumentType = string.Empty;
        }

        #region attribute

        [XmlAttribute("Type")]
        public string Type { get; set; }

        [XmlAttribute("Serial")]
        public string Serial { get; set; }

        [XmlAttribute("Volume")]
        public string Volume { get; set; }

        [XmlAttribute("Description")]
        public string Description { get; set; }

        [XmlAttribute("Name")]
        public string Name { get; set; }

        [XmlAttribute("InstrumentID")]
        public int InstrumentID { get; set; }

        [XmlAttribute("InstrumentType")]
        public string InstrumentType { get; set; }

        [XmlAttribute("DeviceID")]
        public int DeviceID { get; set; }

        [XmlAttribute("Index")]
        public int Index { get; set; }

        /// <summary>
        /// Defaults to true through the constructor, so input without this attribute yields a
        /// visible device.
        /// </summary>
        [XmlAttribute("Visible")]
        public bool Visible { get; set; }

        public override string ToString()
        {
            return string.Empty;
        }
        #endregion
    }
}
