using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using System.Xml.Serialization;
using Velvivel.IC.Method.Instruments.MSBDevices;
using Velvivel.IC.Method.ReadOnlyCollection;

namespace Velvivel.IC.Method.Instruments.Modules
{
    /// <summary>
    /// Suppressor module (MSM) of a method, with the regeneration of its two solutions by a dosing
    /// unit: per solution whether it is dosed, the fill and dosing ports, the rate in mL/min, the
    /// time in min and the volume in mL.
    /// </summary>
    public class Msm : PropertyBindingBase, IModule
    {
        /// <summary>
        /// Valve port of the dosing unit that fills or doses a solution; the values are the port
        /// numbers, so a port list shown in this order has index value - 1.
        /// </summary>
        public enum DosinoPort
        {
            [EnumDescription("Port 1")]
            Port1 = 1,
            [EnumDescription("Port 2")]
            Port2,
            [EnumDescription("Port 3")]
            Port3,
            [EnumDescription("Port 4")]
            Port4
        }

        public Msm()
        {
            Dosinos = new List<Dosino>();
        }

        public static Msm CreateNew(int instrumentID, int deviceID, int index, string description, string name, string type)
        {
            return new Msm
            {
                Active = true,
                InstrumentID = instrumentID,
                DeviceID = deviceID,
                Index = index,
                Description = description,
                Name = name,
                Type = type
            };
        }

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

        /// <summary>
        /// Number of the suppressor regeneration this module belongs to, counted from 1.
        /// </summary>
        public int Regeneration { get; set; }

        /// <summary>
        /// The dosing units that can regenerate this module.
        /// </summary>
        [XmlArrayItem(typeof(Dosino))]
        public List<Dosino> Dosinos { get; set; }

        /// <summary>
        /// The dosing unit that doses the solutions; null when none is chosen.
        /// </summary>
        [XmlElement(IsNullable = false)]
        public Dosino DosingDevice { get; set; }

        /// <summary>
        /// Whether the suppressor steps on by itself, and the interval between the steps, as set
        /// for the suppressor in the method.
        /// </summary>
        public bool AutoStepOn { get; set; }

        public double AutoStepInterval { get; set; }

        public bool Solution1Active { get; set; }

        public DosinoPort FillPortSolution1 { get; set; }

        public DosinoPort DosingPortSolution1 { get; set; }

        public double DosingRateSolution1 { get; set; }

        public double DosingTimeSolution1 { get; set; }

        public double DosingVolumeSolution1 { get; set; }

        public bool Solution2Active { get; set; }

        public DosinoPort FillPortSolution2 { get; set; }

        public DosinoPort DosingPortSolution2 { get; set; }

        public double DosingRateSolution2 { get; set; }

        public double DosingTimeSolution2 { get; set; }

        public double DosingVolumeSolution2 { get; set; }

        internal void ToEmpowerXml(XmlElement parent)
        {
            Debug.GetInstance().Log(1, "start");
            EmpowerXml.AppendFieldNameType(parent, "Active", Active ? "Yes" : "No", ReportValueType.String, "");
            // The solutions are listed only when a dosing unit regenerates the module.
            if (DosingDevice != null)
            {
                EmpowerXml.AppendFieldNameType(parent, "Dosing Device", DosingDevice.Description, ReportValueType.String, "");
                AppendSolution(parent, "Solution 1", Solution1Active, FillPortSolution1, DosingPortSolution1, DosingRateSolution1, DosingTimeSolution1, DosingVolumeSolution1);
                AppendSolution(parent, "Solution 2", Solution2Active, FillPortSolution2, DosingPortSolution2, DosingRateSolution2, DosingTimeSolution2, DosingVolumeSolution2);
            }
            Debug.GetInstance().Log(1, "end");
        }

        private static void AppendSolution(XmlElement parent, string name, bool active, DosinoPort fillPort, DosinoPort dosingPort, double rate, double time, double volume)
        {
            EmpowerXml.AppendFieldNameType(parent, name, active ? "Yes" : "No", ReportValueType.String, "");
            if (!active)
            {
                return;
            }
            EmpowerXml.AppendFieldNameType(parent, name + " Fill Port", fillPort.ToString(), ReportValueType.String, "");
            EmpowerXml.AppendFieldNameType(parent, name + " Dosing Port", dosingPort.ToString(), ReportValueType.String, "");
            EmpowerXml.AppendFieldNameTypeUnit(parent, name + " Dosing Rate", rate.ToString(CultureInfo.CurrentCulture), ReportValueType.Float, ReportUnit.mlPerMin);
            EmpowerXml.AppendFieldNameTypeUnit(parent, name + " Dosing Time", time.ToString(CultureInfo.CurrentCulture), ReportValueType.Float, ReportUnit.min);
            EmpowerXml.AppendFieldNameTypeUnit(parent, name + " Dosing Volume", volume.ToString(CultureInfo.CurrentCulture), ReportValueType.Float, ReportUnit.ml);
        }
    }
}
