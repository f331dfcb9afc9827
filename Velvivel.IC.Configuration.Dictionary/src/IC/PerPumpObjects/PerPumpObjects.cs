/*
 * Data classes that XmlSerializer writes as XML and a property grid shows as expandable objects.
 * Each holds only strings, started as empty so unset values still appear as empty elements. Ident
 * also creates its own Msb and ExtensionModul from this namespace, which follow its eight string
 * elements. Direction and Rate appear in both Info and Parameter, but as separate strings on
 * separate objects; nothing copies one to the other.
 */
namespace Velvivel.IC.Configuration.Dictionary.IC.PerPumpObjects
{
    using System;
    using System.Xml.Serialization;
    using System.ComponentModel;

    /// <summary>
    /// The five strings keep the Order sequence UStep, PcSlow, PcCw, DC, ScVref. Any text is
    /// accepted for each.
    /// </summary>
    [TypeConverterAttribute(typeof(ExpandableObjectConverter))]
	public class Control
	{
		public Control()
		{
				UStep = string.Empty;
 				PcSlow = string.Empty;
 				PcCw = string.Empty;
 				DC = string.Empty;
 				ScVref = string.Empty;
		}

		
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
 				 // Creating the nested objects here keeps Msb and ExtensionModul non-null on a new
 				 // Ident, so they are serialized and can be expanded in a grid.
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
		/// Orders 9 and 10 place the nested objects after ServiceData. A new string element must
		/// take a free number, because XmlSerializer requires Order on every member once one has
		/// it.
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
		/// <summary>
		/// Serial and DeviceType start empty, so a default ExtensionModul writes two empty
		/// elements.
		/// </summary>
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
				State = string.Empty;
 				Direction = string.Empty;
 				Rate = string.Empty;
		}

		
								[XmlElement("State", Order = 1)]
							public string State { get; set; }

 		
								[XmlElement("Direction", Order = 2)]
							public string Direction { get; set; }

 		
								[XmlElement("Rate", Order = 3)]
							public string Rate { get; set; }

		public override string ToString() {return String.Empty; }
	}

    [TypeConverterAttribute(typeof(ExpandableObjectConverter))]
	public class Parameter
	{
		/// <summary>
		/// Direction comes before Rate in the written XML. Both are free text with no allowed set
		/// of values enforced here.
		/// </summary>
		public Parameter()
		{
				Direction = string.Empty;
 				Rate = string.Empty;
		}

		
								[XmlElement("Direction", Order = 1)]
							public string Direction { get; set; }

 		
								[XmlElement("Rate", Order = 2)]
							public string Rate { get; set; }

		public override string ToString() {return String.Empty; }
	}
}
