/*
 * Holds the column oven settings of a method (its module identity as XML attributes, and whether
 * the oven is on) and writes them as report fields. ToEmpowerXml adds Active and On as Yes or No
 * text straight to the parent element it gets.
 */
using System.Xml;
using System.Xml.Serialization;

namespace Velvivel.IC.Method.Instruments.Modules
{
    /// <summary>
    /// Column oven of an IC in a method: whether it is switched on.
    /// </summary>
    public class ColumnHeater : PropertyBindingBase, IModule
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

        internal void ToEmpowerXml(XmlElement parent)
        {
            // Level 1 is LogLevel.Info, so these lines appear once the registry DebugLevel is at
            // least 1.
            Debug.GetInstance().Log(1, "start");
            EmpowerXml.AppendFieldNameType(parent, "Active", Active ? "Yes" : "No", ReportValueType.String, "");
            EmpowerXml.AppendFieldNameType(parent, "On", On ? "Yes" : "No", ReportValueType.String, "");
            Debug.GetInstance().Log(1, "end");
        }
    }
}
