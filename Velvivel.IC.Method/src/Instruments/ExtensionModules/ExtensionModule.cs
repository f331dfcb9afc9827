using System.Xml;
using System.Xml.Serialization;

namespace Velvivel.IC.Method.Instruments.ExtensionModules
{
    /// <summary>
    /// Extension module of an IC in a method. It gets the report parent itself and adds its own field list, titled by its description.
    /// </summary>
    public class ExtensionModule : PropertyBindingBase, Modules.IModule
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

        internal void ToEmpowerXml(XmlElement parent)
        {
            Debug.GetInstance().Log(1, "start");
            var fieldList = EmpowerXml.AppendFieldListWithTitle(parent, Description, string.Empty);
            EmpowerXml.AppendFieldNameType(fieldList, "Active", Active ? "Yes" : "No", ReportValueType.String, "");
            Debug.GetInstance().Log(1, "end");
        }
    }
}
