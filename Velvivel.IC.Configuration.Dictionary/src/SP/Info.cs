/*
 * Holds one status snapshot as an XML-serializable tree: four text fields, then Table, Rack, two
 * Tower entries, PeristalticPump and Injection, written in the sequence set by each Order value.
 * The constructor fills every member, so a new object serializes to a complete element skeleton
 * and shows expandable nodes in a property grid.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using Velvivel.IC.Configuration.Dictionary.SP.InfoObjects;

namespace Velvivel.IC.Configuration.Dictionary.SP
{
    /// <summary>
    /// A root-level type under the XML namespace "Info". Reading a document needs that same
    /// namespace, or the root element will not match.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [XmlRoot(Namespace = "Info")]
    public class Info
    {
        public Info()
        {
            // Empty strings rather than null make XmlSerializer write an empty element such as
            // <Status /> instead of leaving the element out.
            Status = string.Empty;
            TimeMeter = string.Empty;
            SamplePos = string.Empty;
            beakConfUpdate = string.Empty;

            Table = new Table();
            Rack = new Rack();
            // Tower is written as repeated sibling Tower elements with no wrapper. Deserializing
            // builds the array from the Tower elements actually present, so the two default slots
            // are not guaranteed.
            Tower = new Tower[2];
            for (var i = 0; i < 2; i++)
                Tower[i] = new Tower();
            PeristalticPump = new PeristalticPump();
            Injection = new Injection();
        }

        #region Members
        [XmlElement("Status", Order = 1)]
        public string Status { get; set; }

        [XmlElement("TimeMeter", Order = 2)]
        public string TimeMeter { get; set; }

        [XmlElement("SamplePos", Order = 3)]
        public string SamplePos { get; set; }

        [XmlElement("beakConfUpdate", Order = 4)]
        public string beakConfUpdate { get; set; }

        [XmlElement("Table", Order = 5)]
        public Table Table { get; set; }

        [XmlElement("Rack", Order = 6)]
        public Rack Rack { get; set; }

        [XmlElement("Tower", Order = 7)]
        [TypeConverter(typeof(CustomArrayConverter))]
        public Tower[] Tower { get; set; }

        [XmlElement("PeristalticPump", Order = 8)]
        public PeristalticPump PeristalticPump { get; set; }

        [XmlElement("Injection", Order = 9)]
        public Injection Injection { get; set; }
        #endregion members
        public override string ToString()
        {
            return string.Empty;
        }
    }
}
