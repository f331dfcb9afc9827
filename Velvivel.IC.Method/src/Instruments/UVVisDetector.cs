/*
 * Models a UV/VIS detector bound from XML, with optional UV lamp, VIS lamp and absorbance detector
 * parts, and writes whichever parts are present into the output XML. ToEmpowerXml moves up to the
 * given element's parent. For each non-null part it then appends a field list with a fixed title,
 * in the order UV lamp, VIS lamp, absorbance detector, and lets the part fill that list.
 */
namespace Velvivel.IC.Method.Instruments
{
    using System.Linq;
    using System.Xml;
    using System.Xml.Serialization;

    using Velvivel.IC.Configuration.Dictionary.Configuration;
    using Velvivel.IC.Method.Instruments.Modules;

    public class UVVisDetector
    {
        private static readonly string[] SupportedInstrumentType = new[]
                                                                        {
                                                                            "19440010"
                                                                        };

        /// <summary>
        /// Projects every configured instrument to its Type and returns true when any of them
        /// appears in SupportedInstrumentType; with no instruments the result is false.
        /// </summary>
        private static bool Supported(Instruments config)
        {
            var types = config.Items.Select(instrument => instrument.Type);
            return types.Any(type => SupportedInstrumentType.Contains(type));
        }

        [XmlAttribute("index")]
        public int Index { get; set; }
        [XmlAttribute("description")]
        public string Description { get; set; }
        [XmlAttribute("type")]
        public string Type { get; set; }

        /// <summary>
        /// IsNullable = false makes the serializer leave out a null part entirely instead of
        /// writing a nil element, which fits the null checks in ToEmpowerXml.
        /// </summary>
        [XmlElement(IsNullable = false)]
        public UVLamp UVLamp { get; set; }
        [XmlElement(IsNullable = false)]
        public VISLamp VISLamp { get; set; }
        [XmlElement(IsNullable = false)]
        public AbsorbanceDetector AbsorbanceDetector { get; set; }

        internal void ToEmpowerXml(XmlElement parent)
        {
            Debug.GetInstance().Log(Debug.Verbosity.Normal, "start");

            // The move to the parent happens without any check, so the part lists become siblings
            // of the passed element.
            parent = parent.ParentNode as XmlElement;

            if (this.UVLamp != null)
            {
                // create new "UV-Lamp" - XmlElement in Xslt "Equipment/Instrument/Channel"
                var uvLampXmlElement = EmpowerXml.AppendFieldListWithTitle(
                    parent, "UV-Lamp", string.Empty);
                UVLamp.ToEmpowerXml(uvLampXmlElement);
            }
            if (this.VISLamp != null)
            {
                // create new "VIS-Lamp" - XmlElement in Xslt "Equipment/Instrument/Channel"
                var visLampXmlElement = EmpowerXml.AppendFieldListWithTitle(
                    parent, "VIS-Lamp", string.Empty);
                VISLamp.ToEmpowerXml(visLampXmlElement);
            }
            if (this.AbsorbanceDetector != null)
            {
                // create new "Absorbance Detector" - XmlElement in Xslt "Equipment/Instrument/Channel"
                var absorbanceDetectorXmlElement = EmpowerXml.AppendFieldListWithTitle(
                    parent, "Absorbance Detector", string.Empty);
                AbsorbanceDetector.ToEmpowerXml(absorbanceDetectorXmlElement);
            }

            Debug.GetInstance().Log(Debug.Verbosity.Normal, "end");
        }
    }
}
