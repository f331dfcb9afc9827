using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.ComponentModel;
using Velvivel.IC.RCNet.Attributes;
using DescriptionAttribute = System.ComponentModel.DescriptionAttribute;

namespace Velvivel.IC.RCNet.EluentPM
{    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3056.0")]
    [System.SerializableAttribute()]
    public class EluentPModule : Velvivel.IC.Method.Instruments.EluentProductionModule
    {
        public enum EluentPMMode
        {
            None = 0,
            MonitoringFull = 1,
            MonitoringEmpty = 2,
            ProductionFull = 3,
            ProductionEmpty = 4,
        }

        public enum EluentPMRodLength
        {
            None = 0,
            Short = 1,
            Long= 2,
        }

        public enum EluentPMMsbDevices
        {
            None = 0,
            Dosino = 1
        }

        [Name("Attribute_Name_EluentPM_Modes")]
        [Description("Mode")]
        public List<EluentPMMode> Modes
        {
            get;
            set;
        }

        [Name("Attribute_Name_EluentPM_MsbDevices")]
        [Description("MSB Devices")]
        public List<EluentPMMsbDevices> MsbDevices
        {
            get;
            set;
        }

        [Name("Attribute_Name_EluentPM_RodLengths")]
        [Description("Rod Length")]
        public List<EluentPMRodLength> RodLengths
        {
            get;
            set;
        }

        public string Xml()
        {
            return EluentPMSerializer.ToXml(this, GetType());
        }

        public static EluentPModule FromXml(string xml)
        {
            return (EluentPModule)EluentPMSerializer.FromXml(xml, typeof(EluentPModule));
        } 
    }
}
