/*
 * Models an extension module entry for XML serialization, with four string attributes and a list
 * of Module children, and lets a property grid expand it into child rows.
 */
using System.Xml.Serialization;
using System.ComponentModel;
using System.Collections.Generic;

namespace Velvivel.IC.Configuration.Dictionary.Configuration
{
    [TypeConverterAttribute(typeof(ExpandableObjectConverter))]
    public class ExtensionModule
    {
        public ExtensionModule()
        {
            // Strings start empty rather than null, so XmlSerializer writes them as empty
            // attributes instead of leaving them out, and attributes missing from the input keep
            // these defaults.
            this.Type = string.Empty;
            this.Description = string.Empty;
            this.Name = "ExtensionModule";
            this.Serial = string.Empty;
            this.Modules = new List<Module>();
        }

        #region attribute

        [XmlAttribute("Type")]
        public string Type { get; set; }

        [XmlAttribute("Serial")]
        public string Serial { get; set; }
        
        [XmlAttribute("Description")]
        public string Description { get; set; }

        [XmlAttribute("Name")]
        public string Name { get; set; }

        /// <summary>
        /// With no wrapper element, each list item is written as its own Module element directly
        /// inside this one.
        /// </summary>
        [XmlElement("Module", Order = 1)]
        public List<Module> Modules { get; set; }

        public override string ToString()
        {
            return string.Empty;
        }
        #endregion
    }
}
