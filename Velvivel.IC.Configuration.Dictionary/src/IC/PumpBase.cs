/*
 * Stores a base gradient plus an array of Gradient entries that starts with four empty entries.
 */
using System.Xml.Serialization;
using System.ComponentModel;
using System.Collections.Generic;
using Velvivel.IC.Configuration.Dictionary.IC.PumpBaseObjects;

namespace Velvivel.IC.Configuration.Dictionary.IC
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [XmlRoot(Namespace ="PumpBase")]
    public class PumpBase
    {
        public PumpBase()
        {
            GradientBase = new GradientBase();
            // Each slot gets its own instance so no entry is missing from the output. When the
            // document holds Gradient elements, the serializer builds a new array from them, so
            // the length then follows the document rather than four.
            Gradient = new Gradient[4];
            for (int i = 0; i < 4; i++)
            {
                Gradient[i] = new Gradient();
            }
        }

        [XmlElement("GradientBase", Order = 1)]
        public GradientBase GradientBase { get; set; }

        /// <summary>
        /// XmlElement on an array writes each entry as a Gradient element directly under PumpBase,
        /// with no wrapping element.
        /// </summary>
        [XmlElement("Gradient", Order = 2)]
        [TypeConverter(typeof(CustomArrayConverter))]
        public Gradient[] Gradient { get; set; }

        public override string ToString()
        {
            return string.Empty;
        }
    }
}
