/*
 * Groups the detector heater's Parameter, Control and Info sections from HeaterObjects, created
 * together and serialized in that order.
 */
using System.Xml.Serialization;
using System.ComponentModel;

namespace Velvivel.IC.Configuration.Dictionary.IC.VADetectorObjects
{
    /// <summary>
    /// The XmlRoot namespace is used only when Heater is the root being serialized; nested in
    /// VADetector it is not applied.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [XmlRoot(Namespace ="Heater")]
    public class Heater
    {
        public Heater()
        {
            // Full names are needed because VADetectorObjects, the enclosing namespace, defines
            // its own Parameter and Info classes, which would otherwise be chosen.
            Parameter = new
            Velvivel.IC.Configuration.Dictionary.IC.VADetectorObjects.HeaterObjects.
                Parameter
                ();
            Control = new
            Velvivel.IC.Configuration.Dictionary.IC.VADetectorObjects.HeaterObjects.
                Control
                ();
            Info = new
            Velvivel.IC.Configuration.Dictionary.IC.VADetectorObjects.HeaterObjects.
                Info
                ();
        }

        [XmlElement("Parameter", Order = 1)]
        public
            Velvivel.IC.Configuration.Dictionary.IC.VADetectorObjects.HeaterObjects.
            Parameter Parameter
        { get; set; }

        [XmlElement("Control", Order = 2)]
        public
            Velvivel.IC.Configuration.Dictionary.IC.VADetectorObjects.HeaterObjects.
            Control Control
        { get; set; }

        [XmlElement("Info", Order = 3)]
        public
            Velvivel.IC.Configuration.Dictionary.IC.VADetectorObjects.HeaterObjects.Info
            Info
        { get; set; }

        /// <summary>
        /// Blank grid summary text.
        /// </summary>
        public override string ToString()
        {
            return string.Empty;
        }
    }
}
