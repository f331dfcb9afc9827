using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Velvivel.IC.Lumen.Utility;

namespace Velvivel.IC.Lumen.Data
{
    /// <summary>
    /// Data-Model holding List of Absorbances tightly coupled to XML-DTO
    /// </summary>
    [Serializable()]
    public class AbsorbanceList
    {
        /// <summary>
        /// Serializes this list through the shared Serializer so the XML shape follows the public
        /// properties.
        /// </summary>
        public string ToXml()
        {
            return Serializer.ToXml(this, this.GetType());
        }

        public static AbsorbanceList FromXML(string xml)
        {
            return (AbsorbanceList)Serializer.FromXml(xml, typeof(AbsorbanceList));
        }

        /// <summary>
        /// Initialized so callers can add values directly after construction or deserialization.
        /// </summary>
        public List<Absorbance> Values { get; set; } = new List<Absorbance>();
    }

    /// <summary>
    /// Value is a float, so absorbances computed as double lose precision when stored here.
    /// </summary>
    [Serializable()]
    public class Absorbance
    {
        #region Members
        /// <summary>
        /// Wavelength in nm
        /// </summary>
        public int Wavelength { get; set; }

        /// <summary>
        /// Value in <see="AbsorbanceUnit"/>
        /// </summary>
        public float Value { get; set; }

        /// <summary>
        /// Unit of the value
        /// </summary>
        public string AbsorbanceUnit { get; set; }
        #endregion
    }
}
