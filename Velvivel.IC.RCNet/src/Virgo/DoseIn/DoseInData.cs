using System;
using System.Collections.Generic;
using Velvivel.IC.Configuration.Dictionary;
using Velvivel.IC.RCNet.Attributes;

namespace Velvivel.IC.RCNet.Virgo.DoseIn
{
    /// <summary>
    /// Dose-in settings of a Virgo instrument, kept as XML in Instrument.DoseIn and copied into
    /// the method. Slot i (A–D) holds the pump (1-based, 0 = none) and the dosino (1-based,
    /// 0 = none) that dose in together, and the gradient of that slot.
    /// </summary>
    [Serializable]
    public class DoseInData
    {
        [Name("Attribute_Name_DoseInData_Pumps")]
        [System.ComponentModel.Description("Pumps")]
        public List<int> Pumps { get; set; }

        [Name("Attribute_Name_DoseInData_Dosinos")]
        [System.ComponentModel.Description("Dosinos")]
        public List<int> Dosinos { get; set; }

        [Name("Attribute_Name_DoseInData_DoseInGradientData")]
        [System.ComponentModel.Description("DoseInGradientData")]
        public List<DoseInGradientData> DoseInGradientData { get; set; }

        public string Xml()
        {
            return Serializer.ToXml(this, this.GetType());
        }

        /// <summary>
        /// Returns null for an empty text (no dose-in configured).
        /// </summary>
        public static DoseInData FromXml(string xml)
        {
            if (string.IsNullOrEmpty(xml))
            {
                return null;
            }

            return (DoseInData)Serializer.FromXml(xml, typeof(DoseInData));
        }
    }
}
