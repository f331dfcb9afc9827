/*
 * Holds six text settings, Type, Value, Noise, Drift, Temp and Error, written as child elements in
 * that order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Velvivel.IC.Configuration.Dictionary.SYS.DiagnoseObjects
{    
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class MeasSimi
    {
        public MeasSimi()
        {
            // All six start as empty strings rather than null, so serializing a new instance
            // yields six empty elements instead of dropping them.
            Type = string.Empty;
            Value = string.Empty;
            Noise = string.Empty;
            Drift = string.Empty;
            Temp = string.Empty;
            Error = string.Empty;
        }

        #region Members
        [XmlElement("Type", Order = 1)]
        public string Type { get; set; }

        [XmlElement("Value", Order = 2)]
        public string Value { get; set; }

        [XmlElement("Noise", Order = 3)]
        public string Noise { get; set; }

        [XmlElement("Drift", Order = 4)]
        public string Drift { get; set; }

        [XmlElement("Temp", Order = 5)]
        public string Temp { get; set; }

        [XmlElement("Error", Order = 6)]
        public string Error { get; set; }
        #endregion members
        /// <summary>
        /// An empty result keeps the collapsed property-grid row blank.
        /// </summary>
        public override string ToString()
        {
            return string.Empty;
        }
    }
}
