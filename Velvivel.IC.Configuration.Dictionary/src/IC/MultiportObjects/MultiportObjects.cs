/*
 * String-only data classes serialized with XmlSerializer and shown as expandable objects in a
 * property grid. Ident carries twelve string elements and then a nested Msb and ExtensionModul,
 * which its constructor creates so they are never null on a fresh object. Every constructor sets
 * its strings to empty, so unset values are written as empty elements rather than left out. No
 * member converts or validates a value; positions, counts and directions all stay text.
 */
namespace Velvivel.IC.Configuration.Dictionary.IC.MultiportObjects
{
    using System;
    using System.Xml.Serialization;
    using System.ComponentModel;

    /// <summary>
    /// Position, BlockedPositions and Direction are stored as given. Nothing checks that a position
    /// is absent from BlockedPositions.
    /// </summary>
    [TypeConverterAttribute(typeof(ExpandableObjectConverter))]
	public class Control
	{
		public Control()
		{
				Position = string.Empty;
 				BlockedPositions = string.Empty;
 				Direction = string.Empty;
		}

		
								[XmlElement("Position", Order = 1)]
							public string Position { get; set; }

 		
								[XmlElement("BlockedPositions", Order = 2)]
							public string BlockedPositions { get; set; }

 		
								[XmlElement("Direction", Order = 3)]
							public string Direction { get; set; }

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
 				// MaxPositions, InitPosition and StepsPerSwitch are plain strings, so nothing
 				// checks that InitPosition falls within MaxPositions.
 				MaxPositions = string.Empty;
 				InitPosition = string.Empty;
 				StepsPerSwitch = string.Empty;
 				Forward = string.Empty;
 				Version = string.Empty;
 				ServiceData = string.Empty;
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

 		
								[XmlElement("Schaltzyklen", Order = 6)]
							public string Schaltzyklen { get; set; }

 		
								[XmlElement("MaxPositions", Order = 7)]
							public string MaxPositions { get; set; }

 		
								[XmlElement("InitPosition", Order = 8)]
							public string InitPosition { get; set; }

 		
								[XmlElement("StepsPerSwitch", Order = 9)]
							public string StepsPerSwitch { get; set; }

 		
								[XmlElement("Forward", Order = 10)]
							public string Forward { get; set; }

 		
								[XmlElement("Version", Order = 11)]
							public string Version { get; set; }

 		
								[XmlElement("ServiceData", Order = 12)]
							public string ServiceData { get; set; }

		/// <summary>
		/// Msb and ExtensionModul take Order 13 and 14, after the twelve strings. A new string
		/// element placed before them forces both to be renumbered, because XmlSerializer needs
		/// Order on every member once any member uses it.
		/// </summary>
		[XmlElement("Msb", Order = 13)]
        public Msb Msb { get; set; }
		[XmlElement("ExtensionModul", Order = 14)]
        public ExtensionModul ExtensionModul { get; set; }

		public override string ToString() {return String.Empty; }
	}

    [TypeConverterAttribute(typeof(ExpandableObjectConverter))]
	public class Msb
	{
		/// <summary>
		/// Port and Pos start empty, so the Msb that Ident creates writes two empty elements until
		/// they are set.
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

    /// <summary>
    /// Position and Position0 are independent strings written in sequence 2 and 3. Setting one does
    /// not change the other.
    /// </summary>
    [TypeConverterAttribute(typeof(ExpandableObjectConverter))]
	public class Info
	{
		public Info()
		{
				State = string.Empty;
 				Position = string.Empty;
 				Position0 = string.Empty;
 				PosValid = string.Empty;
 				Direction = string.Empty;
		}

		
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

		/// <summary>
		/// An empty result leaves the collapsed grid row blank. The properties are still visible
		/// when the row is expanded.
		/// </summary>
		public override string ToString() {return String.Empty; }
	}
}
