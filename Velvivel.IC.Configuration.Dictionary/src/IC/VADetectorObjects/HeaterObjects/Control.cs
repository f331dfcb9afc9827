/*
 * Stores the heater's Controller, Actuator and Digit values as strings, each initialised empty so
 * a new object writes all three elements in that order.
 */
using System.Xml.Serialization;
using System.ComponentModel;

namespace Velvivel.IC.Configuration.Dictionary.IC.VADetectorObjects.HeaterObjects
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Control
    {
        public Control()
        {
            Controller = string.Empty;
            Actuator = string.Empty;
            Digit = string.Empty;
        }

        [XmlElement("Controller", Order = 1)]
        public string Controller { get; set; }
        [XmlElement("Actuator", Order = 2)]
        public string Actuator { get; set; }
        [XmlElement("Digit", Order = 3)]
        public string Digit { get; set; }

        /// <summary>
        /// Returns empty so the grid's collapsed row shows no text.
        /// </summary>
        public override string ToString()
        {
            return string.Empty;
        }
    }
}
