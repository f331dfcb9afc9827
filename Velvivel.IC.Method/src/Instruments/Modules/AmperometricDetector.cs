/*
 * Holds the amperometric detector settings of a method and writes them as report fields. The
 * attribute properties give the module's place in the system as XML attributes, while the settings
 * of each measuring mode are child elements. ToEmpowerXml adds its fields straight to the parent
 * element it gets, with no field list of its own.
 */
using System.Globalization;
using System.Xml;
using System.Xml.Serialization;

namespace Velvivel.IC.Method.Instruments.Modules
{
    /// <summary>
    /// Amperometric detector of a method: the cell temperature in °C, whether the run waits for a
    /// stable temperature, and the measuring mode with the settings of that mode.
    /// </summary>
    public class AmperometricDetector : PropertyBindingBase, IModule
    {
        [XmlAttribute("active")]
        public bool Active { get; set; }

        [XmlAttribute("instrumentID")]
        public int InstrumentID { get; set; }

        [XmlAttribute("deviceID")]
        public int DeviceID { get; set; }

        [XmlAttribute("index")]
        public int Index { get; set; }

        [XmlAttribute("description")]
        public string Description { get; set; }

        [XmlAttribute("name")]
        public string Name { get; set; }

        [XmlAttribute("type")]
        public string Type { get; set; }

        public int Temperature { get; set; }

        public bool MonitorTemperatureStability { get; set; }

        public AmperometricMeasuringMode Mode { get; set; }

        /// <summary>
        /// With IsNullable false, XmlSerializer leaves the element out when the value is null
        /// instead of writing a nil element; the same holds for the two settings below.
        /// </summary>
        [XmlElement(IsNullable = false)]
        public DCSettings DCSettings { get; set; }

        [XmlElement(IsNullable = false)]
        public PADSettings PADSettings { get; set; }

        [XmlElement(IsNullable = false)]
        public FlexIPADSettings FlexIPADSettings { get; set; }

        internal void ToEmpowerXml(XmlElement parent)
        {
            Debug.GetInstance().Log(1, "start");
            EmpowerXml.AppendFieldNameType(parent, "Active", Active ? "Yes" : "No", ReportValueType.String, "");
            // The number text follows the current culture, and the unit is passed apart from it.
            EmpowerXml.AppendFieldNameTypeUnit(parent, "Temperature", Temperature.ToString(CultureInfo.CurrentCulture), ReportValueType.Int, ReportUnit.degreeCelcius);
            EmpowerXml.AppendFieldNameType(parent, "Wait for stable temperature", MonitorTemperatureStability ? "Yes" : "No", ReportValueType.String, "");
            // Mode is written by its enum name, such as PAD.
            EmpowerXml.AppendFieldNameType(parent, "Mode", Mode.ToString(), ReportValueType.String, "");
            Debug.GetInstance().Log(1, "end");
        }
    }
}
