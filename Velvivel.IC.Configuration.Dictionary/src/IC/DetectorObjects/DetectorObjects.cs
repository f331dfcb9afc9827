/*
 * String-only data classes that XmlSerializer turns into XML elements and that a property grid
 * shows as expandable objects. Each constructor sets every property to an empty string, so a fresh
 * object writes all of its elements empty and never null. No value is parsed or range-checked; any
 * text, such as "abc" in a numeric-looking field, is stored and written unchanged. Unlike several
 * Ident classes elsewhere, this Ident has no nested objects.
 */
namespace Velvivel.IC.Configuration.Dictionary.IC.DetectorObjects
{
    using System;
    using System.Xml.Serialization;
    using System.ComponentModel;

    /// <summary>
    /// Six independent strings, written in the order RegNr, Len, Data, String, Reg60, BlockNr.
    /// Nothing here keeps one value consistent with another.
    /// </summary>
    [TypeConverterAttribute(typeof(ExpandableObjectConverter))]
	public class Assembly
	{
		public Assembly()
		{
				RegNr = string.Empty;
 				Len = string.Empty;
 				Data = string.Empty;
 				String = string.Empty;
 				Reg60 = string.Empty;
 				BlockNr = string.Empty;
		}

		
								[XmlElement("RegNr", Order = 1)]
							public string RegNr { get; set; }

 		
								[XmlElement("Len", Order = 2)]
							public string Len { get; set; }

 		
								[XmlElement("Data", Order = 3)]
							public string Data { get; set; }

 		
								/// <summary>
								/// Naming this property String makes the simple name String inside
								/// the class refer to the property first.
								/// </summary>
								[XmlElement("String", Order = 4)]
							public string String { get; set; }

 		
								[XmlElement("Reg60", Order = 5)]
							public string Reg60 { get; set; }

 		
								[XmlElement("BlockNr", Order = 6)]
							public string BlockNr { get; set; }

		/// <summary>
		/// String.Empty still binds to System.String.Empty because the String property's type is
		/// itself System.String, which lets C# read the name as either the type or the property. If
		/// that property's type changed, this line would bind to the property and stop compiling.
		/// </summary>
		public override string ToString() {return String.Empty; }
	}

    [TypeConverterAttribute(typeof(ExpandableObjectConverter))]
	public class Control
	{
		/// <summary>
		/// Action is the only element, so a default Control serializes as one empty Action element.
		/// </summary>
		public Control()
		{
				Action = string.Empty;
		}

		
								[XmlElement("Action", Order = 1)]
							public string Action { get; set; }

		public override string ToString() {return String.Empty; }
	}

    [TypeConverterAttribute(typeof(ExpandableObjectConverter))]
	public class Error
	{
		public Error()
		{
				// Value starts empty, so an Error read from XML without a Value element still
				// holds an empty string rather than null.
				Value = string.Empty;
		}

		
								[XmlElement("Value", Order = 1)]
							public string Value { get; set; }

		public override string ToString() {return String.Empty; }
	}

    [TypeConverterAttribute(typeof(ExpandableObjectConverter))]
	public class Ident
	{
		public Ident()
		{
				Type = string.Empty;
 				Serial = string.Empty;
 				PcbSerial = string.Empty;
 				BaugruppenNr = string.Empty;
 				ServiceData = string.Empty;
		}

		
								/// <summary>
								/// Each serialized member carries Order, and XmlSerializer rejects
								/// a class where only some members do. A new Ident property
								/// therefore needs Order 6 or a renumbering.
								/// </summary>
								[XmlElement("Type", Order = 1)]
							public string Type { get; set; }

 		
								[XmlElement("Serial", Order = 2)]
							public string Serial { get; set; }

 		
								[XmlElement("PcbSerial", Order = 3)]
							public string PcbSerial { get; set; }

 		
								[XmlElement("BaugruppenNr", Order = 4)]
							public string BaugruppenNr { get; set; }

 		
								[XmlElement("ServiceData", Order = 5)]
							public string ServiceData { get; set; }

		public override string ToString() {return String.Empty; }
	}

    [TypeConverterAttribute(typeof(ExpandableObjectConverter))]
	public class Info
	{
		public Info()
		{
				ProgNr = string.Empty;
 				State1 = string.Empty;
 				State2 = string.Empty;
 				RawMeas = string.Empty;
 				Temp = string.Empty;
 				Time = string.Empty;
		}

		
								[XmlElement("ProgNr", Order = 1)]
							public string ProgNr { get; set; }

 		
								[XmlElement("State1", Order = 2)]
							public string State1 { get; set; }

 		
								[XmlElement("State2", Order = 3)]
							public string State2 { get; set; }

 		
								[XmlElement("RawMeas", Order = 4)]
							public string RawMeas { get; set; }

 		
								[XmlElement("Temp", Order = 5)]
							public string Temp { get; set; }

 		
								[XmlElement("Time", Order = 6)]
							public string Time { get; set; }

		public override string ToString() {return String.Empty; }
	}

    [TypeConverterAttribute(typeof(ExpandableObjectConverter))]
	public class Parameter
	{
		/// <summary>
		/// All eight settings start empty and stay text. Any unit or range checks must happen
		/// wherever these strings are used, because none happen here.
		/// </summary>
		public Parameter()
		{
				Mode = string.Empty;
 				Voltage = string.Empty;
 				Frequency = string.Empty;
 				Interval = string.Empty;
 				TkComp = string.Empty;
 				Heater = string.Empty;
 				CellConst = string.Empty;
 				Range = string.Empty;
		}

		
								[XmlElement("Mode", Order = 1)]
							public string Mode { get; set; }

 		
								[XmlElement("Voltage", Order = 2)]
							public string Voltage { get; set; }

 		
								[XmlElement("Frequency", Order = 3)]
							public string Frequency { get; set; }

 		
								[XmlElement("Interval", Order = 4)]
							public string Interval { get; set; }

 		
								[XmlElement("TkComp", Order = 5)]
							public string TkComp { get; set; }

 		
								[XmlElement("Heater", Order = 6)]
							public string Heater { get; set; }

 		
								[XmlElement("CellConst", Order = 7)]
							public string CellConst { get; set; }

 		
								[XmlElement("Range", Order = 8)]
							public string Range { get; set; }

		public override string ToString() {return String.Empty; }
	}
}
