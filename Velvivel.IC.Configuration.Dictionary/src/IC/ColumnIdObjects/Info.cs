/*
 * Holds a column's state, maximum flow and maximum pressure strings as three ordered XML elements.
 */
using System.Xml.Serialization;
using System.ComponentModel;

namespace Velvivel.IC.Configuration.Dictionary.IC.ColumnIdObjects
{
    [TypeConverterAttribute(typeof(ExpandableObjectConverter))]
    public class Info
    {
        public Info()
        {
            this.State = string.Empty;
            this.MaxFlow = string.Empty;
            this.MaxPressure = string.Empty;
        }

        [XmlElement("State", Order = 1)]
        public string State { get; set; }

        [XmlElement("MaxFlow", Order = 2)]
        public string MaxFlow { get; set; }

        /// <summary>
        /// This property is written and read under the element name State2, so XML carrying a
        /// MaxPressure element leaves it at its empty default.
        /// </summary>
        [XmlElement("State2", Order = 3)]
        public string MaxPressure { get; set; }

        public override string ToString()
        {
            return string.Empty;
        }
    }
}
