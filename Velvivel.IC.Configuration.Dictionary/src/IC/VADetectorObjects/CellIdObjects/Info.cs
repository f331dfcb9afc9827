/*
 * Holds a single State string for the cell, initialised empty so a new object writes its element;
 * it appears as one expandable grid entry.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace Velvivel.IC.Configuration.Dictionary.IC.VADetectorObjects.CellIdObjects
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Info
    {
        public Info()
        {
            State = string.Empty;
        }

        [XmlElement("State", Order = 1)]
        public string State { get; set; }

        public override string ToString()
        {
            return string.Empty;
        }
    }
}
