/*
 * Data classes for XML serialization and property-grid display, holding only strings plus two
 * nested objects in Ident. Ident builds its own Msb and ExtensionModul, which come from this
 * namespace and are written after its eight string elements. Values are never parsed, so every
 * field keeps the exact text it was given or read.
 */
namespace Velvivel.IC.Configuration.Dictionary.IC.InjectorObjects
{
    using System;
    using System.Xml.Serialization;
    using System.ComponentModel;

    /// <summary>
    /// ExpandableObjectConverter together with the empty ToString makes the grid show a blank row
    /// that expands to Position and Dauertest.
    /// </summary>
    [TypeConverterAttribute(typeof(ExpandableObjectConverter))]
	public class Control
	{
		public Control()
		{
				Position = string.Empty;
 				Dauertest = string.Empty;
		}

		
								[XmlElement("Position", Order = 1)]
							public string Position { get; set; }

 		
								[XmlElement("Dauertest", Order = 2)]
							public string Dauertest { get; set; }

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
 				Schaltzyklen = string.Empty;
 				Version = string.Empty;
 				ServiceData = string.Empty;
 				 // Building the nested objects here gives a new Ident Msb and ExtensionModul
 				 // elements with empty children, instead of leaving them out of the XML.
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

 		
								/// <summary>
								/// Schaltzyklen sits at position 6, between BaugruppenNr and
								/// Version. Moving it changes the element order that written XML
								/// follows.
								/// </summary>
								[XmlElement("Schaltzyklen", Order = 6)]
							public string Schaltzyklen { get; set; }

 		
								[XmlElement("Version", Order = 7)]
							public string Version { get; set; }

 		
								[XmlElement("ServiceData", Order = 8)]
							public string ServiceData { get; set; }

		/// <summary>
		/// Positions 9 and 10 put the nested objects last. This Msb type is the one declared in
		/// this namespace, not a shared one.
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

    /// <summary>
    /// Position and PosValid are separate strings, so nothing ties a position to its validity flag
    /// when either is set.
    /// </summary>
    [TypeConverterAttribute(typeof(ExpandableObjectConverter))]
	public class Info
	{
		public Info()
		{
				State = string.Empty;
 				Position = string.Empty;
 				PosValid = string.Empty;
		}

		
								[XmlElement("State", Order = 1)]
							public string State { get; set; }

 		
								[XmlElement("Position", Order = 2)]
							public string Position { get; set; }

 		
								[XmlElement("PosValid", Order = 3)]
							public string PosValid { get; set; }

		public override string ToString() {return String.Empty; }
	}
}
