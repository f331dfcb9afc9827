/*
 * Groups the power supply's Control and Info sections for XML storage and property-grid editing;
 * unlike its sibling classes it sets no XmlRoot namespace.
 */
using System.ComponentModel;
using System.Xml.Serialization;
using Velvivel.IC.Configuration.Dictionary.IC.PowerSupplyObjects;

namespace Velvivel.IC.Configuration.Dictionary.IC
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class PowerSupply
    {
        public PowerSupply()
        {
            Control = new Control();
            Info = new Info();
        }

        [XmlElement("Control", Order = 1)]
        public Control Control { get; set; }

        [XmlElement("Info", Order = 2)]
        public Info Info { get; set; }

        /// <summary>
        /// Returns empty so the collapsed grid row shows no type name.
        /// </summary>
        public override string ToString()
        {
            return string.Empty;
        }
    }
}
