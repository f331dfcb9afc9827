/*
 * Describes one eluent production module that is read from XML through serializer attributes, and
 * writes its devices into an output XML tree. Supported checks a system configuration for any
 * instrument whose type is in a fixed list. ValidateDosinoPorts hands the check to each dosino.
 * ToEmpowerXml emits one titled field list per device, in the order dosinos, remote boxes, then
 * eluent level sensors, and each device fills its own list.
 */
namespace Velvivel.IC.Method.Instruments
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml;
    using System.Xml.Serialization;

    using Velvivel.IC.Method.Instruments.MSBDevices;
    using Velvivel.IC.Method.Instruments.Modules;
    using Velvivel.IC.Method.InstrumentConfiguration;

    public class EluentProductionModule
    {
        /// <summary>
        /// Instrument type strings that mark a configuration as containing this module; Supported
        /// compares them with exact, case-sensitive string equality.
        /// </summary>
        private static readonly string[] SupportedInstrumentType = 
                                             {
                                                 "0941.0010",
					                             "37700101",
                                             };

        /// <summary>
        /// Returns true as soon as any configured instrument has one of the listed types; an empty
        /// instrument list gives false.
        /// </summary>
        public static bool Supported(SystemConfiguration config)
        {
            return SupportedInstrumentType.Any(
                type => config.InstrumentList.Instruments.Any(
                    instrument => instrument.Type == type));
        }

        public EluentProductionModule()
        {
            // necessary otherwise XML-Deserialize will fail if 
            // there is no MSBDevice child tag for an instrument
            this.RemoteBoxes = new List<RemoteBox>();
            this.Dosinos = new List<Dosino>();
            this.EluentLevelSensors = new List<EluentLevelSensor>();
        }

        [XmlAttribute("index")]
        public int Index { get; set; }

        [XmlAttribute("description")]
        public string Description { get; set; }

        [XmlAttribute("type")]
        public string Type { get; set; }

        /// <summary>
        /// XmlArrayItem makes the serializer read and write each entry as a RemoteBox element
        /// inside the list's wrapper element; Dosinos and EluentLevelSensors below work the same
        /// way.
        /// </summary>
        [XmlArrayItem(typeof(RemoteBox))]
        public List<RemoteBox> RemoteBoxes { get; set; }

        [XmlArrayItem(typeof(Dosino))]
        public List<Dosino> Dosinos { get; set; }

        [XmlArrayItem(typeof(EluentLevelSensor))]
        public List<EluentLevelSensor> EluentLevelSensors { get; set; }

        /// <summary>
        /// True only when every dosino's Validate returns true; an empty list also gives true,
        /// because All over no items is true.
        /// </summary>
        internal bool ValidateDosinoPorts()
        {
            return Dosinos.All(dosino => dosino.Validate());
        }

        internal void ToEmpowerXml(XmlElement parent)
        {
            Debug.GetInstance().Log(Debug.Verbosity.Normal, "start");

            // When the element has an owner document, output goes to that element's parent, so the
            // device lists become siblings of the passed element rather than its children; parent
            // is left unchanged only when OwnerDocument is null.
            var document = parent.OwnerDocument;
            if (document != null)
            {
                parent = parent.ParentNode as XmlElement;
            }

            // The null checks cover a list property that was set to null after construction; the
            // Count test only skips an empty loop.
            if (Dosinos != null && Dosinos.Count > 0)
            {
                foreach (var dosino in Dosinos)
                {
                    // Each device's Description becomes its list title, so two devices with the
                    // same description produce two lists with the same title.
                    var dosinoXmlElement = EmpowerXml.AppendFieldListWithTitle(
                        parent, dosino.Description, string.Empty);
                    dosino.ToEmpowerXml(dosinoXmlElement);
                }
            }

            if (RemoteBoxes != null && RemoteBoxes.Count > 0)
            {
                foreach (var remoteBox in RemoteBoxes)
                {
                    var remoteBoxesXmlElement = EmpowerXml.AppendFieldListWithTitle(
                        parent, remoteBox.Description, string.Empty);
                    remoteBox.ToEmpowerXml(remoteBoxesXmlElement);
                }
            }

            if (EluentLevelSensors != null && EluentLevelSensors.Count > 0)
            {
                foreach (var eluentLevelSensor in EluentLevelSensors)
                {
                    var eluentLevelSensorsXmlElement = EmpowerXml.AppendFieldListWithTitle(
                        parent, eluentLevelSensor.Description, string.Empty);
                    eluentLevelSensor.ToEmpowerXml(eluentLevelSensorsXmlElement);
                }
            }

            Debug.GetInstance().Log(Debug.Verbosity.Normal, "end");
        }
    }
}
