/*
 * Data classes for XML and property-grid use, with every value kept as a string set to empty in
 * its constructor. None of these classes nests another object, so each serializes as a flat list
 * of elements in its Order sequence. Values are not parsed, and temperatures and controller
 * settings are stored exactly as typed or read.
 */
namespace Velvivel.IC.Configuration.Dictionary.IC.PCRHeaterObjects
{
    using System;
    using System.Xml.Serialization;
    using System.ComponentModel;

    /// <summary>
    /// Controller, Digit and Temp are written in that order. Any text is accepted for each.
    /// </summary>
    [TypeConverterAttribute(typeof(ExpandableObjectConverter))]
	public class Control
	{
		public Control()
		{
				Controller = string.Empty;
 				Digit = string.Empty;
 				Temp = string.Empty;
		}

		
								[XmlElement("Controller", Order = 1)]
							public string Controller { get; set; }

 		
								[XmlElement("Digit", Order = 2)]
							public string Digit { get; set; }

 		
								[XmlElement("Temp", Order = 3)]
							public string Temp { get; set; }

		public override string ToString() {return String.Empty; }
	}

    [TypeConverterAttribute(typeof(ExpandableObjectConverter))]
	public class Ident
	{
		/// <summary>
		/// This Ident ends at BaugruppenNr with five strings and no nested Msb or ExtensionModul.
		/// Its XML therefore has only five child elements.
		/// </summary>
		public Ident()
		{
				Mode = string.Empty;
 				State = string.Empty;
 				Serial = string.Empty;
 				PcbSerial = string.Empty;
 				BaugruppenNr = string.Empty;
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

		public override string ToString() {return String.Empty; }
	}

    /// <summary>
    /// Temp and Tolerance are separate strings. Nothing compares a temperature against its
    /// tolerance here.
    /// </summary>
    [TypeConverterAttribute(typeof(ExpandableObjectConverter))]
	public class Info
	{
		public Info()
		{
				State = string.Empty;
 				ErrorInput = string.Empty;
 				ErrorOutput = string.Empty;
 				Temp = string.Empty;
 				Tolerance = string.Empty;
 				Time = string.Empty;
		}

		
								[XmlElement("State", Order = 1)]
							public string State { get; set; }

 		
								[XmlElement("ErrorInput", Order = 2)]
							public string ErrorInput { get; set; }

 		
								[XmlElement("ErrorOutput", Order = 3)]
							public string ErrorOutput { get; set; }

 		
								[XmlElement("Temp", Order = 4)]
							public string Temp { get; set; }

 		
								[XmlElement("Tolerance", Order = 5)]
							public string Tolerance { get; set; }

 		
								[XmlElement("Time", Order = 6)]
							public string Time { get; set; }

		public override string ToString() {return String.Empty; }
	}

    [TypeConverterAttribute(typeof(ExpandableObjectConverter))]
	public class Parameter
	{
		/// <summary>
		/// Kr, Tn and Tv start empty. A default Parameter writes three empty elements rather than
		/// zeros.
		/// </summary>
		public Parameter()
		{
				Kr = string.Empty;
 				Tn = string.Empty;
 				Tv = string.Empty;
		}

		
								[XmlElement("Kr", Order = 1)]
							public string Kr { get; set; }

 		
								[XmlElement("Tn", Order = 2)]
							public string Tn { get; set; }

 		
								[XmlElement("Tv", Order = 3)]
							public string Tv { get; set; }

		public override string ToString() {return String.Empty; }
	}
}
