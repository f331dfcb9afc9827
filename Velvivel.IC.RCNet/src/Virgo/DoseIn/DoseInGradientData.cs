/*
 * Extends the gradient settings with Active and Comment and serializes them under the
 * DoseInGradientData XML name. A static map of the type's public instance properties, keyed by
 * name, is built once.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Xml.Serialization;
using Velvivel.IC.Method.Instruments.MSBDevices;
using Velvivel.IC.Method.TimeProgram.TimeProgramData.Dosino;
using Velvivel.IC.RCNet.Helper;

namespace Velvivel.IC.RCNet.Virgo.DoseIn
{
    [Description("DoseInGradientData")]
    [XmlRoot("DoseInGradientData")]
    [XmlType("DoseInGradientData")]
    public class DoseInGradientData : DosinoGradientTimeTableData
    {
        public static Dictionary<string, PropertyInfo> PropertyInfos;

        /// <summary>
        /// Runs once per type, and Dictionary.Add throws if two properties share a name.
        /// </summary>
        static DoseInGradientData()
        {
            if (PropertyInfos == null)
                PropertyInfos = new Dictionary<string, PropertyInfo>();
            foreach (PropertyInfo propertyInfo in typeof(DoseInGradientData).GetPublicInstProperties())
                PropertyInfos.Add(propertyInfo.Name, propertyInfo);
        }

        public DoseInGradientData()
        {
            Active = false;
            Comment = string.Empty;
            Dosinos = new List<Dosino>();
        }

        public bool Active { get; set; }

        public string Comment { get; set; }

        /// <summary>
        /// This list is separate from the base class's private static pump list, which the base
        /// lookups keep reading.
        /// </summary>
        private List<Dosino> Dosinos { get; set; }
    }
}
