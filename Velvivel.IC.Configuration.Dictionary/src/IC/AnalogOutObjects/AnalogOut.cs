/*
 * Defines the serializable parts of an analog output device: AuxOutput and MainOutput hold the
 * same six channel settings, Ident holds identification text, and Info holds a state, an error
 * number and two-element arrays of value objects from the AnalogOutInfoObjects namespace. Every
 * property is a string written as an XML element in a fixed Order, and each class uses
 * ExpandableObjectConverter so a property grid shows its members as child rows. Constructors fill
 * every string with an empty value, so XmlSerializer writes each element even when nothing was
 * assigned.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace Velvivel.IC.Configuration.Dictionary.IC.AnalogOutObjects
{

    /// <summary>
    /// AuxOutput definition
    /// </summary>
    [TypeConverterAttribute(typeof(ExpandableObjectConverter))]
    [XmlRoot(Namespace = "AuxOutput")]
    public class AuxOutput
    {
        /// <summary>
        /// The XmlRoot namespace applies only when an AuxOutput is serialized as the root object.
        /// </summary>
        public AuxOutput()
        {
            this.Channel = string.Empty;
            this.Index = string.Empty;
            this.FullScale = string.Empty;
            this.Polarity = string.Empty;
            this.Offset = string.Empty;
            this.Uoffset = string.Empty;
        }

        [XmlElement("Channel", Order = 1)]
        public string Channel { get; set; }

        [XmlElement("Index", Order = 2)]
        public string Index { get; set; }

        [XmlElement("FullScale", Order = 3)]
        public string FullScale { get; set; }

        [XmlElement("Polarity", Order = 4)]
        public string Polarity { get; set; }

        [XmlElement("Offset", Order = 5)]
        public string Offset { get; set; }

        [XmlElement("Uoffset", Order = 6)]
        public string Uoffset { get; set; }

        /// <summary>
        /// Returns an empty string instead of the type name, so the collapsed row for this object
        /// in a property grid shows no text.
        /// </summary>
        public override string ToString()
        {
            return string.Empty;
        }
    }


    /// <summary>
    /// Ident definition
    /// </summary>
    [TypeConverterAttribute(typeof(ExpandableObjectConverter))]
    public class Ident
    {
        public Ident()
        {
            this.Mode = string.Empty;
            this.State = string.Empty;
            this.Serial = string.Empty;
            this.PcbSerial = string.Empty;
            this.BaugruppenNr = string.Empty;
            this.Version = string.Empty;
            this.ServiceData = string.Empty;
        }

        [XmlElement("Mode", Order = 1)]
        public string Mode { get; set; }

        [XmlElement("State", Order = 2)]
        public string State { get; set; }

        [XmlElement("Serial", Order = 3)]
        public string Serial { get; set; }

        [XmlElement("PcbSerial", Order = 4)]
        public string PcbSerial { get; set; }

        [XmlElement("BaugruppenNr", Order = 5)]
        public string BaugruppenNr { get; set; }

        [XmlElement("Version", Order = 6)]
        public string Version { get; set; }

        [XmlElement("ServiceData", Order = 7)]
        public string ServiceData { get; set; }

        public override string ToString()
        {
            return string.Empty;
        }
    }


    /// <summary>
    /// Info definition
    /// </summary>
    [TypeConverterAttribute(typeof(ExpandableObjectConverter))]
    public class Info
    {
        public Info()
        {
            this.State = string.Empty;
            this.ErrorNr = string.Empty;

            // Both arrays get exactly two slots, and the fully qualified names pick the
            // AnalogOutInfoObjects classes rather than the AuxOutput and MainOutput of this
            // namespace, which the short names would resolve to.
            this.MainOutput = new Velvivel.IC.Configuration.Dictionary.IC.AnalogOutObjects.AnalogOutInfoObjects.MainOutput[2];
            this.AuxOutput = new Velvivel.IC.Configuration.Dictionary.IC.AnalogOutObjects.AnalogOutInfoObjects.AuxOutput[2];

            // Filling both slots leaves neither array with a null entry after construction.
            for (int i = 0; i < 2; i++)
            {
                this.MainOutput[i] = new Velvivel.IC.Configuration.Dictionary.IC.AnalogOutObjects.AnalogOutInfoObjects.MainOutput();
                this.AuxOutput[i] = new Velvivel.IC.Configuration.Dictionary.IC.AnalogOutObjects.AnalogOutInfoObjects.AuxOutput();
            }
        }

        [XmlElement("State", Order = 1)]
        public string State { get; set; }

        [XmlElement("ErrorNr", Order = 2)]
        public string ErrorNr { get; set; }

        /// <summary>
        /// Each array item is written as its own ErrorOutput element directly under Info, with no
        /// wrapper, so input must use the element name ErrorOutput rather than the property name.
        /// </summary>
        [XmlElement("ErrorOutput", Order = 3)]
        [TypeConverter(typeof(CustomArrayConverter))]
        public Velvivel.IC.Configuration.Dictionary.IC.AnalogOutObjects.AnalogOutInfoObjects.MainOutput[] MainOutput { get; set; }

        /// <summary>
        /// Likewise each AuxOutput item is written as a Temp element.
        /// </summary>
        [XmlElement("Temp", Order = 4)]
        [TypeConverter(typeof(CustomArrayConverter))]
        public Velvivel.IC.Configuration.Dictionary.IC.AnalogOutObjects.AnalogOutInfoObjects.AuxOutput[] AuxOutput { get; set; }

        public override string ToString()
        {
            return string.Empty;
        }
    }


    [TypeConverterAttribute(typeof(ExpandableObjectConverter))]
    [XmlRoot(Namespace = "MainOutput")]
    public class MainOutput
    {
        /// <summary>
        /// Same six elements as AuxOutput, with its own XmlRoot namespace used only when it is the
        /// root object.
        /// </summary>
        public MainOutput()
        {
            this.Channel = string.Empty;
            this.Index = string.Empty;
            this.FullScale = string.Empty;
            this.Polarity = string.Empty;
            this.Offset = string.Empty;
            this.Uoffset = string.Empty;
        }

        [XmlElement("Channel", Order = 1)]
        public string Channel { get; set; }

        [XmlElement("Index", Order = 2)]
        public string Index { get; set; }

        [XmlElement("FullScale", Order = 3)]
        public string FullScale { get; set; }

        [XmlElement("Polarity", Order = 4)]
        public string Polarity { get; set; }

        [XmlElement("Offset", Order = 5)]
        public string Offset { get; set; }

        [XmlElement("Uoffset", Order = 6)]
        public string Uoffset { get; set; }

        public override string ToString()
        {
            return string.Empty;
        }
    }
}
