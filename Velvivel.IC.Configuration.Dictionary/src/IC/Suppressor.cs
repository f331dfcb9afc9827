/*
 * Models a suppressor as Ident, Control and Info sections from SuppressorObjects, created at
 * construction and written in that order.
 */
using System.Xml.Serialization;
using System.ComponentModel;
using System.Collections.Generic;
using Velvivel.IC.Configuration.Dictionary.IC.SuppressorObjects;

namespace Velvivel.IC.Configuration.Dictionary.IC
{
    /// <summary>
    /// The XmlRoot namespace applies only when a Suppressor is the document root; nested inside
    /// another object it takes its parent's namespace.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [XmlRoot(Namespace ="Suppressor")]
    public class Suppressor
    {
        public Suppressor()
        {
            Ident = new SuppressorObjects.Ident();
            Control = new Control();
            Info = new SuppressorObjects.Info();
        }

        [XmlElement("Ident", Order = 1)]
        public SuppressorObjects.Ident Ident { get; set; }
        [XmlElement("Control", Order = 2)]
        public Control Control { get; set; }
        [XmlElement("Info", Order = 3)]
        public SuppressorObjects.Info Info { get; set; }

        public override string ToString()
        {
            return string.Empty;
        }
    }
}
