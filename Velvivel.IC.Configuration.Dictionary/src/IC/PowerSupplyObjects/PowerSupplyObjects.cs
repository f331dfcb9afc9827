/*
 * String-only classes for XML serialization and property-grid display. Their constructors set
 * every value to empty, so unset fields are written as empty elements.
 */
namespace Velvivel.IC.Configuration.Dictionary.IC.PowerSupplyObjects
{
    using System;
    using System.Xml.Serialization;
    using System.ComponentModel;

    [TypeConverterAttribute(typeof(ExpandableObjectConverter))]
	public class Control
	{
		/// <summary>
		/// TempFanOn and TempFanOff are independent strings. Nothing checks how one relates to the
		/// other.
		/// </summary>
		public Control()
		{
				TempFanOn = string.Empty;
 				TempFanOff = string.Empty;
		}

		
								[XmlElement("TempFanOn", Order = 1)]
							public string TempFanOn { get; set; }

 		
								[XmlElement("TempFanOff", Order = 2)]
							public string TempFanOff { get; set; }

		public override string ToString() {return String.Empty; }
	}

    [TypeConverterAttribute(typeof(ExpandableObjectConverter))]
	public class Info
	{
		public Info()
		{
				State = string.Empty;
 				Temp = string.Empty;
		}

		
								[XmlElement("State", Order = 1)]
							public string State { get; set; }

 		
								[XmlElement("Temp", Order = 2)]
							public string Temp { get; set; }

		public override string ToString() {return String.Empty; }
	}
}
