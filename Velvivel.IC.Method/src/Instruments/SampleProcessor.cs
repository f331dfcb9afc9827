/*
 * Holds the XML-serialized settings of a sample processor: a rack, a peristaltic pump and lists of
 * towers, tower stirrers, dosing units and remote boxes. ToEmpowerXml climbs one level from the
 * element it is given and appends titled field-list sections there. It writes the pump first, then
 * all towers grouped under one section, then one section per stirrer, dosing unit and remote box.
 * Those per-item sections are titled by each item's Description. Each item writes its own fields
 * into the section it is given.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Velvivel.IC.Method.Instruments.Modules;
using System.Xml;
using Velvivel.IC.Method.Instruments.MSBDevices;

namespace Velvivel.IC.Method.Instruments
{
    public class SampleProcessor
    {
        /// <summary>
        /// Instrument type codes matched exactly against configured instrument types by Supported.
        /// </summary>
        private static readonly string[] SupportedInstrumentType =
            new[]
                {
                    "1858020",
                    "1858010"
                };

        /// <summary>
        /// The four lists start empty, not null, so callers and ToEmpowerXml can iterate them
        /// without null checks. Rack and PeristalticPump start null.
        /// </summary>
        public SampleProcessor()
        {
            RemoteBoxes = new List<RemoteBox>();
            Dosinos = new List<Dosino>();
            Towers = new List<SPTower>();
            TowerStirrers = new List<SPTowerStirrer>();
        }

        public static SampleProcessor CreateNew(Configuration.Dictionary.Configuration.Instruments config)
        {
            return null;
        }

        /// <summary>
        /// True if any configured instrument's type is in the list above. False for an empty Items
        /// collection.
        /// </summary>
        private static bool Supported(Configuration.Dictionary.Configuration.Instruments config)
        {
            return
                config.Items.Any(
                    instrument => SupportedInstrumentType.Contains(instrument.Type));
        }

        [XmlAttribute("index")]
        public int Index { get; set; }

        [XmlAttribute("description")]
        public string Description { get; set; }

        [XmlAttribute("type")]
        public string Type { get; set; }

        [XmlElement(IsNullable = false)]
        public SPRack Rack { get; set; }

        [XmlArrayItem(typeof(SPTower))]
        public List<SPTower> Towers { get; set; }

        [XmlArrayItem(typeof(SPTowerStirrer))]
        public List<SPTowerStirrer> TowerStirrers { get; set; }

        [XmlElement(IsNullable = false)]
        public SPPeristalticPump PeristalticPump { get; set; }

        [XmlArrayItem(typeof(RemoteBox))]
        public List<RemoteBox> RemoteBoxes { get; set; }

        [XmlArrayItem(typeof(Dosino))]
        public List<Dosino> Dosinos { get; set; }


        internal void ToEmpowerXml(XmlElement parent)
        {
            Debug.GetInstance().Log(1, "start");
            // Sections go to the parent of the given element, as siblings of it.
            parent = parent.ParentNode as System.Xml.XmlElement;
            if (PeristalticPump != null)
            {
                var instElement = EmpowerXml.AppendFieldListWithTitle(parent, "Peristaltic Pump", "");
                PeristalticPump.ToEmpowerXml(instElement);
            }
            if (Towers != null)
            {
                // All towers share one section. Its title depends on the count: with one tower it
                // is "Peripherals Tower". With two towers, or with an empty non-null list, it is
                // "Towers", and the empty case gives a section with no entries.
                var instElement = EmpowerXml.AppendFieldListWithTitle(parent, Towers.Count == 1 ? "Peripherals Tower" : "Towers", "");
                foreach (SPTower tower in Towers)
                {
                    tower.ToEmpowerXml(instElement);
                }
            }
            if (TowerStirrers != null)
            {
                // Unlike towers, each stirrer gets its own section titled by its Description. Two
                // stirrers with the same description therefore produce two sections with the same
                // title.
                foreach (SPTowerStirrer stirrer in TowerStirrers)
                {
                    var instElement = EmpowerXml.AppendFieldListWithTitle(parent, stirrer.Description, "");
                    stirrer.ToEmpowerXml(instElement);
                }
            }
            if ((Dosinos != null) && (Dosinos.Count > 0))
            {
                foreach (var instrument in Dosinos)
                {
                    var instElement = EmpowerXml.AppendFieldListWithTitle(parent, instrument.Description, "");
                    instrument.ToEmpowerXml(instElement);
                }
            }
            if ((RemoteBoxes != null) && (RemoteBoxes.Count > 0))
            {
                foreach (var instrument in RemoteBoxes)
                {
                    var instElement = EmpowerXml.AppendFieldListWithTitle(parent, instrument.Description, "");
                    instrument.ToEmpowerXml(instElement);
                }
            }
            Debug.GetInstance().Log(1, "end");
        }
    }

}
