/*
 * Decides whether a configured system contains an ion chromatograph this code handles, and holds
 * that chromatograph's module settings as XmlSerializer reads and writes them. Supported compares
 * the configured instruments' article numbers against a fixed list. The constructor gives every
 * module list an empty start, so ValidateDosinoPorts and ToEmpowerXml can walk the lists after a
 * method has been read back. ToEmpowerXml writes one titled field list per module into the report
 * XML in a fixed order, and each dosing unit adds a tubing table beside its own field list.
 */
namespace Velvivel.IC.Method.Instruments
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml;
    using System.Xml.Serialization;

    using Velvivel.IC.Method.Instruments.ExtensionModules;
    using Velvivel.IC.Method.Instruments.MSBDevices;
    using Velvivel.IC.Method.Instruments.Modules;
    using Velvivel.IC.Method.InstrumentConfiguration;

    /// <summary>
    /// Ion chromatograph with all its modules, serialised by XmlSerializer and written into the
    /// report XML.
    /// </summary>
    public class Ic
    {
        /// <summary>
        /// Entries are compared with InstrumentDefinition.Type by exact, case-sensitive string
        /// equality, so a type with extra spaces or other formatting does not match any entry.
        /// </summary>
        private static readonly string[] SupportedInstrumentType = new[]
                                                                        {
                                                                            "18501010",
                                                                            "18502010",
                                                                            "18502030",
                                                                            "18810010",
                                                                            "18810020",
                                                                            "18810030",
                                                                            "19301100",
                                                                            "19301160",
                                                                            "19301200",
                                                                            "19301260",
                                                                            "19301300",
                                                                            "19301360",
                                                                            "19301400",
                                                                            "19301460",
                                                                            "19301500",
                                                                            "19301560",
                                                                            "19302100",
                                                                            "19302160",
                                                                            "19302200",
                                                                            "19302260",
                                                                            "19302300",
                                                                            "19302360",
                                                                            "19302400",
                                                                            "19302460",
                                                                            "19302500",
                                                                            "19302560",
                                                                            "19401100",
                                                                            "19401110",
                                                                            "19401200",
                                                                            "19401300",
                                                                            "19401400",
                                                                            "19401410",
                                                                            "19401440",
                                                                            "19401500",
                                                                            "19402400",
                                                                            "19402500"
                                                                        };

        /// <summary>
        /// True when any configured instrument has one of the listed types.
        /// </summary>
        public static bool Supported(SystemConfiguration config)
        {
            // The outer Any walks the listed types and the inner Any walks the configured
            // instruments, so the result is true as soon as one pair matches. An empty instrument
            // list gives false, and an instrument whose Type is null never matches. For example, a
            // system with one unlisted instrument and one of type "19301100" gives true through
            // the second instrument.
            return SupportedInstrumentType.Any(
                type => config.InstrumentList.Instruments.Any(
                    instrument => instrument.Type == type));
        }

        /// <summary>
        /// Every list starts out empty, so serialising never finds null. Gradient and ColumnHeater
        /// stay null when no element is given.
        /// </summary>
        public Ic()
        {
            // necessary otherwise XML-Deserialize will fail if 
            // there is no Pump child tag for an instrument
            this.Pumps = new List<Pump>();
            // The same holds for every list below: when a method without that list element is
            // read, the property keeps the empty list set here. The loops in ToEmpowerXml and the
            // All in ValidateDosinoPorts then run over nothing instead of failing.
            this.Injectors = new List<Injector>();
            this.Msms = new List<Msm>();
            this.Mcss = new List<Mcs>();
            this.PeristalticPumps = new List<PeristalticPump>();
            this.Degassers = new List<Degasser>();
            this.RemoteBoxes = new List<RemoteBox>();
            this.Dosinos = new List<Dosino>();
            this.ConductivityDetectors = new List<ConductivityDetector>();
            this.AmperometricDetectors = new List<AmperometricDetector>();
            this.ExtensionModules = new List<ExtensionModule>();
        }

        /// <summary>
        /// Index, Description and Type are written as attributes of the instrument's own element,
        /// not as child elements.
        /// </summary>
        [XmlAttribute("index")]
        public int Index { get; set; }

        [XmlAttribute("description")]
        public string Description { get; set; }

        [XmlAttribute("type")]
        public string Type { get; set; }

        /// <summary>
        /// With IsNullable false, a null Gradient is left out of the XML instead of being written
        /// as an element marked nil; reading such XML leaves the property null, which ToEmpowerXml
        /// tests before writing.
        /// </summary>
        [XmlElement(IsNullable = false)]
        public Gradient Gradient { get; set; }

        /// <summary>
        /// Each list is written as a wrapper element named after the property, with one child per
        /// item named after the item type, for example a Pumps element holding Pump children.
        /// </summary>
        [XmlArrayItem(typeof(Pump))]
        public List<Pump> Pumps { get; set; }

        [XmlArrayItem(typeof(Injector))]
        public List<Injector> Injectors { get; set; }

        [XmlArrayItem(typeof(Msm))]
        public List<Msm> Msms { get; set; }

        [XmlArrayItem(typeof(PeristalticPump))]
        public List<PeristalticPump> PeristalticPumps { get; set; }

        [XmlArrayItem(typeof(Degasser))]
        public List<Degasser> Degassers { get; set; }

        [XmlArrayItem(typeof(Mcs))]
        public List<Mcs> Mcss { get; set; }

        /// <summary>
        /// Like Gradient, this is left out when null, and ToEmpowerXml tests it for null before
        /// writing it.
        /// </summary>
        [XmlElement(IsNullable = false)]
        public ColumnHeater ColumnHeater { get; set; }

        [XmlArrayItem(typeof(RemoteBox))]
        public List<RemoteBox> RemoteBoxes { get; set; }

        [XmlArrayItem(typeof(Dosino))]
        public List<Dosino> Dosinos { get; set; }

        [XmlArrayItem(typeof(ConductivityDetector))]
        public List<ConductivityDetector> ConductivityDetectors { get; set; }

        [XmlArrayItem(typeof(AmperometricDetector))]
        public List<AmperometricDetector> AmperometricDetectors { get; set; }

        [XmlArrayItem(typeof(ExtensionModule))]
        public List<ExtensionModule> ExtensionModules { get; set; }

        /// <summary>
        /// Throws when Dosinos is null.
        /// </summary>
        internal bool ValidateDosinoPorts()
        {
            // All stops at the first unit that reports a reused port, and it returns true for an
            // empty list, so an instrument with no dosing units passes. Each unit checks only its
            // own four tubings; two different units that use the same port number are not compared
            // with each other.
            return Dosinos.All(dosino => dosino.Validate());
        }

        internal void ToEmpowerXml(XmlElement parent)
        {
            Debug.GetInstance().Log(Debug.Verbosity.Normal, "start");

            var document = parent.OwnerDocument;
            // Modules inside this block are written only when the element has an owner document.
            // The dosing units, remote boxes and extension modules after it are always written, to
            // the parent when there is a document and otherwise to the given element.
            if (document != null)
            {
                // From here on, module field lists are appended to the element that contains the
                // given one, so each module becomes a sibling of the given element rather than its
                // child.
                parent = parent.ParentNode as XmlElement;

                // The modules are written in a fixed order that sets the order of the entries in
                // the report; it differs from the declaration order.
                if (Gradient != null)
                {
                    // Each module gets a field list titled with its Description and then fills in
                    // its own fields; the third argument is empty for every module here.
                    var gradientXmlElement = EmpowerXml.AppendFieldListWithTitle(
                        parent, Gradient.Description, string.Empty);
                    Gradient.ToEmpowerXml(gradientXmlElement);
                }

                // The constructor never leaves these lists null, so the null tests only matter
                // when a list was set to null from outside. For example, with two amperometric
                // detectors and one pump, the report holds the gradient if there is one, then both
                // detectors in list order, and the pump last among these modules.
                if (AmperometricDetectors != null)
                {
                    foreach (var amperometricDetector in AmperometricDetectors)
                    {
                        var amperometricDetectorXmlElement = EmpowerXml.AppendFieldListWithTitle(
                            parent, amperometricDetector.Description, string.Empty);
                        amperometricDetector.ToEmpowerXml(amperometricDetectorXmlElement);
                    }
                }

                if (ColumnHeater != null)
                {
                    var columnHeaterXmlElement = EmpowerXml.AppendFieldListWithTitle(
                        parent, ColumnHeater.Description, string.Empty);
                    ColumnHeater.ToEmpowerXml(columnHeaterXmlElement);
                }

                if (ConductivityDetectors != null)
                {
                    foreach (var conductivityDetectors in ConductivityDetectors)
                    {
                        var conductivityDetectorsXmlElement = EmpowerXml.AppendFieldListWithTitle(
                            parent, conductivityDetectors.Description, string.Empty);
                        conductivityDetectors.ToEmpowerXml(conductivityDetectorsXmlElement);
                    }
                }

                if (Degassers != null)
                {
                    foreach (var degassers in Degassers)
                    {
                        var degassersXmlElement = EmpowerXml.AppendFieldListWithTitle(
                            parent, degassers.Description, string.Empty);
                        degassers.ToEmpowerXml(degassersXmlElement);
                    }
                }

                if (Injectors != null)
                {
                    foreach (var injectors in Injectors)
                    {
                        var injectorsXmlElement = EmpowerXml.AppendFieldListWithTitle(
                            parent, injectors.Description, string.Empty);
                        injectors.ToEmpowerXml(injectorsXmlElement);
                    }
                }

                if (Mcss != null)
                {
                    foreach (var mcss in Mcss)
                    {
                        var mcssXmlElement = EmpowerXml.AppendFieldListWithTitle(
                            parent, mcss.Description, string.Empty);
                        mcss.ToEmpowerXml(mcssXmlElement);
                    }
                }

                if (Msms != null)
                {
                    foreach (var msms in Msms)
                    {
                        var msmsXmlElement = EmpowerXml.AppendFieldListWithTitle(
                            parent, msms.Description, string.Empty);
                        msms.ToEmpowerXml(msmsXmlElement);
                    }
                }

                if (PeristalticPumps != null)
                {
                    foreach (var peristalticPumps in PeristalticPumps)
                    {
                        var peristalticPumpsXmlElement = EmpowerXml.AppendFieldListWithTitle(
                            parent, peristalticPumps.Description, string.Empty);
                        peristalticPumps.ToEmpowerXml(peristalticPumpsXmlElement);
                    }
                }

                if (Pumps != null)
                {
                    foreach (var pumps in Pumps)
                    {
                        var pumpsXmlElement = EmpowerXml.AppendFieldListWithTitle(
                            parent, pumps.Description, string.Empty);
                        pumps.ToEmpowerXml(pumpsXmlElement);
                    }
                }
            }

            // Dosing units follow all the modules above. Each Dosino writes its valve fields into
            // the field list created here, and its tubing table into the element that holds that
            // list, which is parent.
            if (Dosinos != null && Dosinos.Count > 0)
            {
                foreach (var dosino in Dosinos)
                {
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

            if (ExtensionModules != null && ExtensionModules.Count > 0)
            {
                // Unlike the other modules, no field list is created here; each ExtensionModule
                // appends its own list, titled with its Description, that holds only whether the
                // module is active.
                foreach (var extensionModule in ExtensionModules)
                {
                    // Extension modules get the parent itself and add their own entries.
                    extensionModule.ToEmpowerXml(parent);
                }
            }

            Debug.GetInstance().Log(Debug.Verbosity.Normal, "end");
        }
    }
}
