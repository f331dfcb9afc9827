/*
 * Holds five text fields, State, Position, Position0, PosValid and Direction, written in that
 * order. It is a different type from SP.Info and has no XmlRoot attribute, so its element name
 * comes from whatever member declares it.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using Velvivel.IC.Configuration.Dictionary.SYS.MultiportObjects;

namespace Velvivel.IC.Configuration.Dictionary.SYS.MultiportObjects
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Info
    {
        public Info()
        {            
            // Empty defaults make a fresh instance write all five elements.
            State = string.Empty;
            Position = string.Empty;
            Position0 = string.Empty;
            PosValid = string.Empty;
            Direction = string.Empty;
        }

        #region Members
        [XmlElement("State", Order = 1)]
        public string State { get; set; }

        [XmlElement("Position", Order = 2)]
        public string Position { get; set; }

        [XmlElement("Position0", Order = 3)]
        public string Position0 { get; set; }

        [XmlElement("PosValid", Order = 4)]
        public string PosValid { get; set; }

        [XmlElement("Direction", Order = 5)]
        public string Direction { get; set; }
        #endregion members
        public override string ToString()
        {
            return string.Empty;
        }
    }
}
