/*
 * Defines the single-value items that fill the two-element MainOutput and AuxOutput arrays of the
 * analog output Info class, each holding one string written as a Value element.
 */
using System.Xml.Serialization;
using System.ComponentModel;

namespace Velvivel.IC.Configuration.Dictionary.IC.AnalogOutObjects.AnalogOutInfoObjects
{

    /// <summary>
    /// Part of Info.AuxOutput[2]
    /// </summary>
    [TypeConverterAttribute(typeof(ExpandableObjectConverter))]
    public class AuxOutput
    {
        public AuxOutput()
        {
            // Value starts empty, so an item created by the Info constructor serializes with an
            // empty Value child.
            this.Value = string.Empty;
        }

        [XmlElement("Value", Order = 1)]
        public string Value { get; set; }

        public override string ToString()
        {
            return string.Empty;
        }
    }


    /// <summary>
    /// Part of Info.MainOutput[2]
    /// </summary>
    [TypeConverterAttribute(typeof(ExpandableObjectConverter))]
    public class MainOutput
    {
        public MainOutput()
        {
            this.Value = string.Empty;
        }

        [XmlElement("Value", Order = 1)]
        public string Value { get; set; }

        public override string ToString()
        {
            return string.Empty;
        }
    }
}
