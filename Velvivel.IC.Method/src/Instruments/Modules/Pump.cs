using System.Globalization;
using System.Xml;
using System.Xml.Serialization;

namespace Velvivel.IC.Method.Instruments.Modules
{
    /// <summary>
    /// Settings of one high-pressure pump in a method: on/off, flow in mL/min, pressure limits in bar
    /// and the start-up time in min used when the pump takes part in a gradient.
    /// </summary>
    public class Pump : PropertyBindingBase, IModule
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

        public bool On { get; set; }

        public float Flow { get; set; }

        public float Pmin { get; set; }

        public float Pmax { get; set; }

        public bool UseStartUpTime { get; set; }

        public float StartUpTime { get; set; }

        /// <summary>
        /// A pump in a gradient is driven by the gradient program; its own flow is then not used.
        /// </summary>
        public bool IsPartOfGradient { get; set; }

        internal void ToEmpowerXml(XmlElement parent)
        {
            Debug.GetInstance().Log(1, "start");
            EmpowerXml.AppendFieldNameType(parent, "Active", Active ? "Yes" : "No", ReportValueType.String, "");
            EmpowerXml.AppendFieldNameType(parent, "On", On ? "Yes" : "No", ReportValueType.String, "");
            // The flow of a gradient pump is set by the gradient, so it is left out here.
            if (!IsPartOfGradient)
            {
                EmpowerXml.AppendFieldNameTypeUnit(parent, "Flow", Flow.ToString(CultureInfo.CurrentCulture), ReportValueType.Float, ReportUnit.mlPerMin);
            }
            EmpowerXml.AppendFieldNameTypeUnit(parent, "Pmin", Pmin.ToString(CultureInfo.CurrentCulture), ReportValueType.Float, ReportUnit.bar);
            EmpowerXml.AppendFieldNameTypeUnit(parent, "Pmax", Pmax.ToString(CultureInfo.CurrentCulture), ReportValueType.Float, ReportUnit.bar);
            Debug.GetInstance().Log(1, "end");
        }
    }
}
