/*
 * Root of the configuration document: an Instruments element with no namespace, holding a time
 * program and one Instrument element per item, with Xml and FromXml turning the whole tree into
 * text and back through Serializer.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Velvivel.IC.Configuration.Dictionary.Configuration
{
    [System.Serializable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [XmlRootAttribute(ElementName = "Instruments", Namespace = "", IsNullable = false)]
    public class Instruments
    {
        public Instruments()
        {
            Version = "0";
            Description = "Instrument";
            Name = "Instruments";
            TimeProgram = new TimeProgram();
            Items  = new List<Instrument>();
        }

        [XmlAttribute("Version")]
        public string Version { get; set; }

        [XmlAttribute("Description")]
        public string Description { get; set; }

        [XmlAttribute("Name")]
        public string Name { get; set; }

        [XmlElement("TimeProgram", Order = 1)]
        public TimeProgram TimeProgram { get; set; }

        [XmlElement("Instrument", Order = 2)]
        public List<Instrument> Items { get; set; }

        public override string ToString()
        {
            return string.Empty;
        }    
        
        public string Xml()
        {
            return Serializer.ToXml(this,GetType());
        }

        /// <summary>
        /// Uses this instance only for its runtime type; the parsed tree comes back as a new object
        /// and this one is left as it was, while a result of another type throws on the cast.
        /// </summary>
        public Instruments FromXml(string xml)
        {
            return (Instruments)Serializer.FromXml(xml,GetType());
        }
    }
}
