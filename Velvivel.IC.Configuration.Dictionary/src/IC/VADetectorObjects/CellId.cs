/*
 * Describes a detector cell through seven sub-objects: identity, working and reference electrode,
 * spacer, monitoring, GLP and state info. Each is created by the constructor and exposed as an
 * expandable grid node. Each is written as a child element in the order Ident, WorkingElectrode,
 * ReferenceElectrode, Spacer, Monitoring, GLP, Info.
 */
using System.Xml.Serialization;
using System.ComponentModel;

namespace Velvivel.IC.Configuration.Dictionary.IC.VADetectorObjects
{
    /// <summary>
    /// The namespace in XmlRoot takes effect only when a CellId is serialized as the root; inside
    /// VADetector it is written under that parent's namespace.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [XmlRoot(Namespace ="CellId")]
    public class CellId
    {
        public CellId()
        {
            // Types are qualified in full because the enclosing VADetectorObjects namespace has
            // its own Ident and Info, which the short names would bind to.
            Ident = new
            Velvivel.IC.Configuration.Dictionary.IC.VADetectorObjects.CellIdObjects.
                Ident
                ();
            WorkingElectrode =new
            Velvivel.IC.Configuration.Dictionary.IC.VADetectorObjects.CellIdObjects.
                WorkingElectrode
                ();
            ReferenceElectrode =new
            Velvivel.IC.Configuration.Dictionary.IC.VADetectorObjects.CellIdObjects.
                ReferenceElectrode
                ();
            Spacer =new
            Velvivel.IC.Configuration.Dictionary.IC.VADetectorObjects.CellIdObjects.
                Spacer
                ();
            Monitoring =new
            Velvivel.IC.Configuration.Dictionary.IC.VADetectorObjects.CellIdObjects.
                Monitoring
                ();
            GLP =new
            Velvivel.IC.Configuration.Dictionary.IC.VADetectorObjects.CellIdObjects.
                GLP
                ();
            Info = new
            Velvivel.IC.Configuration.Dictionary.IC.VADetectorObjects.CellIdObjects.
                Info
                ();
        }

        /// <summary>
        /// XmlSerializer demands an Order on every member once one has it; these run one to seven
        /// without gaps or repeats.
        /// </summary>
        [XmlElement("Ident", Order = 1)]
        public
            Velvivel.IC.Configuration.Dictionary.IC.VADetectorObjects.CellIdObjects.
            Ident Ident
        { get; set; }

        [XmlElement("WorkingElectrode", Order = 2)]
        public
            Velvivel.IC.Configuration.Dictionary.IC.VADetectorObjects.CellIdObjects.
            WorkingElectrode WorkingElectrode
        { get; set; }

        [XmlElement("ReferenceElectrode", Order = 3)]
        public
            Velvivel.IC.Configuration.Dictionary.IC.VADetectorObjects.CellIdObjects.
            ReferenceElectrode ReferenceElectrode
        { get; set; }

        [XmlElement("Spacer", Order = 4)]
        public
            Velvivel.IC.Configuration.Dictionary.IC.VADetectorObjects.CellIdObjects.
            Spacer Spacer
        { get; set; }

        [XmlElement("Monitoring", Order = 5)]
        public
            Velvivel.IC.Configuration.Dictionary.IC.VADetectorObjects.CellIdObjects.
            Monitoring Monitoring
        { get; set; }

        [XmlElement("GLP", Order = 6)]
        public
            Velvivel.IC.Configuration.Dictionary.IC.VADetectorObjects.CellIdObjects.
            GLP GLP
        { get; set; }

        [XmlElement("Info", Order = 7)]
        public
            Velvivel.IC.Configuration.Dictionary.IC.VADetectorObjects.CellIdObjects.
            Info Info
        { get; set; }

        /// <summary>
        /// Empty text keeps the collapsed grid entry blank.
        /// </summary>
        public override string ToString()
        {
            return string.Empty;
        }
    }
}
