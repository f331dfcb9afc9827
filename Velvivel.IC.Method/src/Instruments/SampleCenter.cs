/*
 * Holds the XML-serialized settings of a sample center made of optional modules, and writes them
 * as titled field-list sections for an Empower method document. ToEmpowerXml climbs one level from
 * the element it is given, then appends one section for each module that is set, in a fixed order.
 * Each module then fills its own section. The start and end of the pass are logged at level 1.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Velvivel.IC.Method.Instruments.Modules;

namespace Velvivel.IC.Method.Instruments
{
    public class SampleCenter
    {
        /// <summary>
        /// Instrument type codes this class accepts. Supported compares configured instrument types
        /// against these by exact string match.
        /// </summary>
        private static readonly string[] SupportedInstrumentType =
            new[]
                {
                    "28890010",
                    "28890020"
                };

        /// <summary>
        /// Returns true as soon as any configured instrument has a type in the list above. Returns
        /// false when Items is empty or nothing matches.
        /// </summary>
        private static bool Supported(Configuration.Dictionary.Configuration.Instruments config)
        {
            return
                config.Items.Any(
                    instrument =>
                    SupportedInstrumentType.Contains(instrument.Type));
        }

        //These are common for all types of instrument
        [XmlAttribute("index")]
        public int Index { get; set; }

        [XmlAttribute("description")]
        public string Description { get; set; }

        [XmlAttribute("type")]
        public string Type { get; set; }

        /// <summary>
        /// With IsNullable false, XmlSerializer leaves out a module that is null instead of writing
        /// a nil element. ToEmpowerXml likewise skips null modules.
        /// </summary>
        [XmlElement(IsNullable = false)]
        public SCCompressor Compressor { get; set; }

        [XmlElement(IsNullable = false)]
        public SCCooling Cooling { get; set; }

        [XmlElement(IsNullable = false)]
        public SCNeedle Needle { get; set; }

        [XmlElement(IsNullable = false)]
        public SCSyringe Syringe { get; set; }

        [XmlElement(IsNullable = false)]
        public SCValve Valve { get; set; }

        [XmlElement(IsNullable = false)]
        public SCWash Wash { get; set; }

        [XmlElement(IsNullable = false)]
        public SCRack Rack { get; set; }

        internal void ToEmpowerXml(System.Xml.XmlElement parent)
        {
            Debug.GetInstance().Log(1, "start");
            // Sections are appended to the parent of the given element, so they sit beside it
            // rather than inside it.
            parent = parent.ParentNode as System.Xml.XmlElement;
            if (Cooling != null)
            {
                var instElement = EmpowerXml.AppendFieldListWithTitle(parent, "Cooling", "");
                Cooling.ToEmpowerXml(instElement);
            }
            if (Compressor != null)
            {
                var instElement = EmpowerXml.AppendFieldListWithTitle(parent, "Compressor", "");
                Compressor.ToEmpowerXml(instElement);
            }
            if (Needle != null)
            {
                var instElement = EmpowerXml.AppendFieldListWithTitle(parent, "Needle", "");
                Needle.ToEmpowerXml(instElement);
            }
            if (Rack != null)
            {
                var instElement = EmpowerXml.AppendFieldListWithTitle(parent, "Rack", "");
                Rack.ToEmpowerXml(instElement);
            }
            if (Syringe != null)
            {
                var instElement = EmpowerXml.AppendFieldListWithTitle(parent, "Syringe", "");
                Syringe.ToEmpowerXml(instElement);
            }
            if (Valve != null)
            {
                // The valve module's section is titled "Injector", not "Valve".
                var instElement = EmpowerXml.AppendFieldListWithTitle(parent, "Injector", "");
                Valve.ToEmpowerXml(instElement);
            }
            if (Wash != null)
            {
                var instElement = EmpowerXml.AppendFieldListWithTitle(parent, "Wash", "");
                Wash.ToEmpowerXml(instElement);
            }
            Debug.GetInstance().Log(1, "end");

        }
    }
}
