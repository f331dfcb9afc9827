using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using System.Xml.Serialization;

namespace Velvivel.IC.Method.Instruments.Modules
{
    /// <summary>
    /// High-pressure gradient of two to four pumps (A to D): the eluent shares at the start in %,
    /// the total flow in mL/min and the pressure limits in bar. Pumps C and D are used only when
    /// NumberOfPumps is above 2.
    /// </summary>
    public class Gradient : PropertyBindingBase, IModule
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

        public int NumberOfPumps { get; set; }

        [XmlElement(IsNullable = false)]
        public Pump PumpA { get; set; }

        [XmlElement(IsNullable = false)]
        public Pump PumpB { get; set; }

        [XmlElement(IsNullable = false)]
        public Pump PumpC { get; set; }

        [XmlElement(IsNullable = false)]
        public Pump PumpD { get; set; }

        /// <summary>
        /// All pumps of the instrument in pump order, those in the gradient (IsPartOfGradient) and
        /// the others; position i is bit i of the pump control list.
        /// </summary>
        [XmlArrayItem(typeof(Pump))]
        public List<Pump> AllPumps { get; set; } = new List<Pump>();

        /// <summary>
        /// Names of the eluents A to D.
        /// </summary>
        public string EluentA { get; set; }

        public string EluentB { get; set; }

        public string EluentC { get; set; }

        public string EluentD { get; set; }

        public int EluentAStartPercentage { get; set; }

        public int EluentBStartPercentage { get; set; }

        public int EluentCStartPercentage { get; set; }

        public int EluentDStartPercentage { get; set; }

        public float Flow { get; set; }

        public float Pmin { get; set; }

        public float Pmax { get; set; }

        public bool UseStartUpTime { get; set; }

        public int StartUpTime { get; set; }

        internal void ToEmpowerXml(XmlElement parent)
        {
            Debug.GetInstance().Log(1, "start");
            EmpowerXml.AppendFieldNameType(parent, "Active", Active ? "Yes" : "No", ReportValueType.String, "");
            EmpowerXml.AppendFieldNameTypeUnit(parent, "Flow", Flow.ToString(CultureInfo.CurrentCulture), ReportValueType.Float, ReportUnit.mlPerMin);
            var shares = new[] { EluentAStartPercentage, EluentBStartPercentage, EluentCStartPercentage, EluentDStartPercentage };
            for (var i = 0; i < NumberOfPumps && i < shares.Length; i++)
            {
                EmpowerXml.AppendFieldNameTypeUnit(parent, "Eluent " + (char)('A' + i), shares[i].ToString(CultureInfo.CurrentCulture), ReportValueType.Float, ReportUnit.percentage);
            }
            EmpowerXml.AppendFieldNameTypeUnit(parent, "Pmin", Pmin.ToString(CultureInfo.CurrentCulture), ReportValueType.Float, ReportUnit.bar);
            EmpowerXml.AppendFieldNameTypeUnit(parent, "Pmax", Pmax.ToString(CultureInfo.CurrentCulture), ReportValueType.Float, ReportUnit.bar);
            Debug.GetInstance().Log(1, "end");
        }
    }
}
