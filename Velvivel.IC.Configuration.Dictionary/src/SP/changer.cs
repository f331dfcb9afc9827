/*
 * Holds the top-level changer configuration, which nests an Assembly, a Setup and an Info, and
 * converts it to and from XML through the Serializer helper using the object's runtime type. The
 * constructor creates all three parts so none is null before loading.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using System.ComponentModel;
using Velvivel.IC.Configuration.Dictionary.SP.AssemblyObjects;

namespace Velvivel.IC.Configuration.Dictionary.SP
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [XmlRoot(Namespace = "Changer")]
    public class Changer
    {
        public Changer()
        {
            Assembly = new Assembly();
            Setup = new Setup();
            Info = new Info();
        }

        [XmlElement("Assembly", Order = 1)]
        public Assembly Assembly { get; set; }

        [XmlElement("Setup", Order = 2)]
        public Setup Setup { get; set; }

        /// <summary>
        /// The Info property is written and read under the element name DetectorBase, not Info.
        /// </summary>
        [XmlElement("DetectorBase", Order = 3)]
        public Info Info { get; set; }

        public override string ToString()
        {
            return string.Empty;
        }
        public string Xml()
        {
            return Serializer.ToXml(this, GetType());
        }
        /// <summary>
        /// Returns the object built by Serializer, cast to Changer, rather than loading the values
        /// into this instance.
        /// </summary>
        public Changer FromXml(string xml)
        {
            return (Changer) Serializer.FromXml(xml, GetType());
        }
    }
}
namespace Velvivel.IC.Configuration.Dictionary.SP.AssemblyObjects
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Pumps
    {

        public Pumps()
        {
            // An empty State is still written as an empty element, whereas a null string would be
            // left out of the XML.
            State = string.Empty;
        }

        [XmlElement("State", Order = 1)]
        public string State { get; set; }

        public override string ToString()
        {
            return string.Empty;
        }
    }
}
