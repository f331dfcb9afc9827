using Velvivel.IC.Method.Instruments.Modules;
using Velvivel.IC.RCNet.Attributes;
using Velvivel.IC.RCNet.Helper;
using System.Collections.Generic;
using System.ComponentModel;

namespace Velvivel.IC.RCNet.Virgo.Regeneration
{
    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3056.0")]
    public class RegenerationData
    {
        [Name("Attribute_Name_RegenerationData_Dosinos")]
        [Description("Dosinos")]
        public List<int> Dosinos { get; set; }
        [Name("Attribute_Name_RegenerationData_Msms")]
        [Description("Msms")]
        public List<int> Msms { get; set; }
        [Name("Attribute_Name_RegenerationData_MsmModules")]
        [Description("MsmModules")]
        public List<Msm> MsmModules { get; set; }

        public string Xml()
        {
            return RegenerationSerializer.ToXml(this, GetType());
        }

        public static RegenerationData FromXml(string xml)
        {
            if (string.IsNullOrEmpty(xml))
                return null;
            return (RegenerationData)RegenerationSerializer.FromXml(xml, typeof(RegenerationData));
        }
    }
}
