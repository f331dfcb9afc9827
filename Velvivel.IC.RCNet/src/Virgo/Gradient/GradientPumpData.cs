using System;
using System.Collections.Generic;
using Velvivel.IC.RCNet.Attributes;
using GradientPumpSerializer = Velvivel.IC.Configuration.Dictionary.Serializer;

namespace Velvivel.IC.RCNet.Virgo.Gradient
{
    [Serializable]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.7.3056.0")]
    public class GradientPumpData : GradientData
    {
        [Name("Attribute_Name_GradientPumpData_Pumps")]
        [System.ComponentModel.Description("Pumps")]
        public List<int> Pumps { get; set; }

        #region Method
        public string Xml()
        {
            return GradientPumpSerializer.ToXml(this, this.GetType());
        }
        public static GradientPumpData FromXml(string xml)
        {
            if (string.IsNullOrEmpty(xml))
            {
                return null;
            }
            return (GradientPumpData)GradientPumpSerializer.FromXml(xml, typeof(GradientPumpData));
        }


        #endregion
        #region Constructor
        public GradientPumpData()
        {
        }
        #endregion

    }
}
