/*
 * Plain data classes that XmlSerializer writes to and reads from XML, and that a property grid
 * shows as expandable nodes. Every value is a string, so no number, unit or range is parsed or
 * checked. Ident holds one Msb and one ExtensionModul from this same namespace, and they are
 * written as child elements after its string elements. No member does more than hold state, so
 * calls can come in any order.
 */
namespace Velvivel.IC.Configuration.Dictionary.IC.DegasserObjects
{
    using System;
    using System.Xml.Serialization;
    using System.ComponentModel;

    /// <summary>
    /// ExpandableObjectConverter lets a property grid open this object to show its properties.
    /// Because ToString returns an empty string, the collapsed row shows no text instead of the
    /// type name.
    /// </summary>
    [TypeConverterAttribute(typeof(ExpandableObjectConverter))]
	public class Control
	{
		/// <summary>
		/// Strings start empty rather than null. XmlSerializer skips null strings, so each unset
		/// value is still written as an empty element, and an element missing from the read XML
		/// stays empty.
		/// </summary>
		public Control()
		{
				UStep = string.Empty;
 				PcSlow = string.Empty;
 				PcCw = string.Empty;
 				DC = string.Empty;
 				ScVref = string.Empty;
		}

		
								/// <summary>
								/// Order fixes the element sequence on write. Once one member uses
								/// Order, XmlSerializer requires it on every serialized member, so
								/// a new property here needs the next number, 6.
								/// </summary>
								[XmlElement("UStep", Order = 1)]
							public string UStep { get; set; }

 		
								[XmlElement("PcSlow", Order = 2)]
							public string PcSlow { get; set; }

 		
								[XmlElement("PcCw", Order = 3)]
							public string PcCw { get; set; }

 		
								[XmlElement("DC", Order = 4)]
							public string DC { get; set; }

 		
								[XmlElement("ScVref", Order = 5)]
							public string ScVref { get; set; }

		public override string ToString() {return String.Empty; }
	}

    [TypeConverterAttribute(typeof(ExpandableObjectConverter))]
	public class Ident
	{
		public Ident()
		{
				Mode = string.Empty;
 				State = string.Empty;
 				Serial = string.Empty;
 				PcbSerial = string.Empty;
 				BaugruppenNr = string.Empty;
 				OperationTime = string.Empty;
 				Version = string.Empty;
 				ServiceData = string.Empty;
 				 // Creating the nested objects here means a new Ident already writes Msb and
 				 // ExtensionModul elements, and a property grid can expand them without meeting
 				 // null.
 				 this.Msb = new Msb();
 				 this.ExtensionModul = new ExtensionModul();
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

 		
								[XmlElement("OperationTime", Order = 6)]
							public string OperationTime { get; set; }

 		
								[XmlElement("Version", Order = 7)]
							public string Version { get; set; }

 		
								[XmlElement("ServiceData", Order = 8)]
							public string ServiceData { get; set; }

		/// <summary>
		/// The nested elements come after the eight strings, at positions 9 and 10. Adding a string
		/// element before them means renumbering both.
		/// </summary>
		[XmlElement("Msb", Order = 9)]
        public Msb Msb { get; set; }
		[XmlElement("ExtensionModul", Order = 10)]
        public ExtensionModul ExtensionModul { get; set; }

		public override string ToString() {return String.Empty; }
	}

    [TypeConverterAttribute(typeof(ExpandableObjectConverter))]
	public class Msb
	{
		/// <summary>
		/// Both strings start empty, so a default Msb inside a new Ident writes empty Port and Pos
		/// elements.
		/// </summary>
		public Msb()
		{
				Port = string.Empty;
 				Pos = string.Empty;
		}

		
								[XmlElement("Port", Order = 1)]
							public string Port { get; set; }

 		
								[XmlElement("Pos", Order = 2)]
							public string Pos { get; set; }

		public override string ToString() {return String.Empty; }
	}

    [TypeConverterAttribute(typeof(ExpandableObjectConverter))]
	public class ExtensionModul
	{
		public ExtensionModul()
		{
				Serial = string.Empty;
 				DeviceType = string.Empty;
		}

		
								[XmlElement("Serial", Order = 1)]
							public string Serial { get; set; }

 		
								[XmlElement("DeviceType", Order = 2)]
							public string DeviceType { get; set; }

		public override string ToString() {return String.Empty; }
	}

    [TypeConverterAttribute(typeof(ExpandableObjectConverter))]
	public class Info
	{
		public Info()
		{
				Monitor = string.Empty;
 				State = string.Empty;
 				Vakkuum = string.Empty;
 				Rate = string.Empty;
		}

		
								[XmlElement("Monitor", Order = 1)]
							public string Monitor { get; set; }

 		
								[XmlElement("State", Order = 2)]
							public string State { get; set; }

 		
								[XmlElement("Vakkuum", Order = 3)]
							public string Vakkuum { get; set; }

 		
								[XmlElement("Rate", Order = 4)]
							public string Rate { get; set; }

		public override string ToString() {return String.Empty; }
	}

    [TypeConverterAttribute(typeof(ExpandableObjectConverter))]
	public class Parameter
	{
		public Parameter()
		{
				Rate = string.Empty;
		}

		
								[XmlElement("Rate", Order = 1)]
							public string Rate { get; set; }

		public override string ToString() {return String.Empty; }
	}
}
