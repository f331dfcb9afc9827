/*
 * Represents a named numeric setting that is turned into XML text and rebuilt from it through the
 * Serializer helper.
 */
using System.Xml.Serialization;
using System.ComponentModel;

namespace Velvivel.IC.Configuration.Dictionary.Configuration
{
    [TypeConverterAttribute(typeof(ExpandableObjectConverter))]
    public class Setting
    {
        #region construct

        public Setting()
        {
            this.Name = string.Empty;
            this.Description = string.Empty;
            this.FloatValue = 0;
            this.IntegerValue = 0;
        }

        #endregion

        #region attribute

        [XmlAttribute("Name")]
        public string Name { get; set; }

        [XmlAttribute("Description")]
        public string Description { get; set; }

        [XmlAttribute("FloatValue")]
        public float FloatValue { get; set; }

        [XmlAttribute("IntegerValue")]
        public float IntegerValue { get; set; }

        public override string ToString()
        {
            return string.Empty;
        }

        public string Xml()
        {
            // GetType passes the runtime type, so an instance of a derived class is serialized as
            // that class rather than as Setting.
            return Serializer.ToXml(this, this.GetType());
        }

        public static Setting FromXml(string xml)
        {
            // The cast throws InvalidCastException if Serializer returns an object that is not a
            // Setting, while a null result passes through as null.
            return (Setting)Serializer.FromXml(xml, typeof(Setting));
        }

        #endregion
    }
}
