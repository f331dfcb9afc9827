/*
 * Roots the settings tree: SYS builds every section with its defaults, including four Multiport
 * entries, and turns itself to or from XML through the shared Serializer. Xml uses the runtime
 * type of the instance, and FromXml returns a new object parsed from the given text.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using Velvivel.IC.Configuration.Dictionary.SYS.AssemblyObjects;
using Velvivel.IC.Configuration.Dictionary.SYS.DiagnoseObjects;
using Velvivel.IC.Configuration.Dictionary.SYS.InfoObjects;
using Velvivel.IC.Configuration.Dictionary.SYS.MemoryObjects;
using Velvivel.IC.Configuration.Dictionary.SYS.ModeObjects;
using Velvivel.IC.Configuration.Dictionary.SYS.MultiportObjects;
using Velvivel.IC.Configuration.Dictionary.SYS.SetupObjects;

namespace Velvivel.IC.Configuration.Dictionary.SYS
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class SYS
    {
        [XmlElement("Mode", Order = 1)]
        public Mode Mode { get; set; }

        /// <summary>
        /// The Info element is written in the XML namespace SYSInfo, so input must use that
        /// namespace on Info for it to be read.
        /// </summary>
        [XmlElement("Info", Order = 2, Namespace = "SYSInfo")]
        public Info Info { get; set; }

        [XmlElement("Multiport", Order = 3)]
        [TypeConverter(typeof(CustomArrayConverter))]
        public Multiport[] Multiport { get; set; }

        [XmlElement("Assembly", Order = 4)]
        public Assembly Assembly { get; set; }

        [XmlElement("Memory", Order = 5)]
        public Memory Memory { get; set; }

        [XmlElement("Setup", Order = 6)]
        public Setup Setup { get; set; }

        [XmlElement("Diagnose", Order = 7)]
        public Diagnose Diagnose { get; set; }

        public SYS()
        {
            Mode = new Mode();
            Info = new Info();
            // Four Multiport entries by default; deserialized input sets the actual count.
            Multiport = new Multiport[4];
            for (int i = 0; i < 4; i++)
            {
                Multiport[i] = new Multiport();
            }
            Assembly = new Assembly();
            Memory = new Memory();
            Setup = new Setup();
            Diagnose = new Diagnose();
        }

        public string Xml()
        {
            return Serializer.ToXml(this, GetType());
        }

        /// <summary>
        /// Returns a new object built from the text; the instance it is called on is not changed,
        /// so callers must use the return value.
        /// </summary>
        public SYS FromXml(String xml)
        {
            return (SYS)Serializer.FromXml(xml, GetType());
        }
    }
}
