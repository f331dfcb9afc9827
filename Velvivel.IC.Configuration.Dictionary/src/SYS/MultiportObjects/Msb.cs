/*
 * Wraps a single Pos string; Ident creates one in its constructor, so the Msb element and its Pos
 * child appear even for a new Ident.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Velvivel.IC.Configuration.Dictionary.SYS.MultiportObjects
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Msb
    {
        public Msb()
        {
            Pos = string.Empty;
        }

        #region Members
        [XmlElement("Pos", Order = 1)]
        public string Pos { get; set; }
        #endregion members
        public override string ToString()
        {
            return string.Empty;
        }
    }
}
