/*
 * Holds a level, five generic fields f0 to f4 and a String value, all as text, serialized in that
 * order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Velvivel.IC.Configuration.Dictionary.SYS.DiagnoseObjects
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Debug
    {
        public Debug()
        {
            Level = string.Empty;
            f0 = string.Empty;
            f1 = string.Empty;
            f2 = string.Empty;
            f3 = string.Empty;
            f4 = string.Empty;
            // Inside this class the name String means the property, so the type is reached through
            // the string keyword.
            String = string.Empty;
        }

        #region Members
        /// <summary>
        /// XmlSerializer requires Order on every element once any member uses it, so a new member
        /// needs one too. The existing values run from 1 to 7.
        /// </summary>
        [XmlElement("Level", Order = 1)]
        public string Level { get; set; }

        [XmlElement("f0", Order = 2)]
        public string f0 { get; set; }

        [XmlElement("f1", Order = 3)]
        public string f1 { get; set; }

        [XmlElement("f2", Order = 4)]
        public string f2 { get; set; }

        [XmlElement("f3", Order = 5)]
        public string f3 { get; set; }

        [XmlElement("f4", Order = 6)]
        public string f4 { get; set; }

        [XmlElement("String", Order = 7)]
        public string String { get; set; }

        #endregion members
        public override string ToString()
        {
            return string.Empty;
        }
    }
}
