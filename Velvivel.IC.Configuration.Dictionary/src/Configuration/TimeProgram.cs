/*
 * Holds the name and description attributes of a time program for XmlSerializer, with defaults
 * "TimeProgram" and "Time Program" and an expandable property grid view.
 */
using System.Xml.Serialization;
using System.ComponentModel;

namespace Velvivel.IC.Configuration.Dictionary.Configuration
{
    [TypeConverterAttribute(typeof(ExpandableObjectConverter))]
    public class TimeProgram
    {
        public TimeProgram()
        {
            this.Description = "Time Program";
            this.Name = "TimeProgram";
        }

        #region attribute

        [XmlAttribute("Description")]
        public string Description { get; set; }

        [XmlAttribute("Name")]
        public string Name { get; set; }

        public override string ToString()
        {
            return string.Empty;
        }
        #endregion
    }
}
