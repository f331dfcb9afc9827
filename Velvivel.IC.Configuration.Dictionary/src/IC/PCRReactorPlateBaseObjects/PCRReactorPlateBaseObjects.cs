/*
 * Three small string-only classes written by XmlSerializer and shown as expandable objects in a
 * property grid. Each constructor sets every string to empty, so a new object writes empty
 * elements rather than omitting them.
 */
namespace Velvivel.IC.Configuration.Dictionary.IC.PCRReactorPlateBaseObjects
{
    using System;
    using System.Xml.Serialization;
    using System.ComponentModel;

    [TypeConverterAttribute(typeof(ExpandableObjectConverter))]
	public class ChipApplication
	{
		public ChipApplication()
		{
				Type = string.Empty;
		}

		
								[XmlElement("Type", Order = 1)]
							public string Type { get; set; }

		public override string ToString() {return String.Empty; }
	}

    [TypeConverterAttribute(typeof(ExpandableObjectConverter))]
	public class Info
	{
		public Info()
		{
				State = string.Empty;
		}

		
								[XmlElement("State", Order = 1)]
							public string State { get; set; }

		public override string ToString() {return String.Empty; }
	}

    /// <summary>
    /// InitDate and LastSaveDate are plain strings. No date format is enforced or parsed, and
    /// saving does not update LastSaveDate.
    /// </summary>
    [TypeConverterAttribute(typeof(ExpandableObjectConverter))]
	public class Plate
	{
		public Plate()
		{
				Name = string.Empty;
 				InitDate = string.Empty;
 				LastSaveDate = string.Empty;
 				Comment = string.Empty;
		}

		
								[XmlElement("Name", Order = 1)]
							public string Name { get; set; }

 		
								[XmlElement("InitDate", Order = 2)]
							public string InitDate { get; set; }

 		
								[XmlElement("LastSaveDate", Order = 3)]
							public string LastSaveDate { get; set; }

 		
								[XmlElement("Comment", Order = 4)]
							public string Comment { get; set; }

		/// <summary>
		/// Returning empty keeps the Plate row blank in a property grid until it is expanded.
		/// </summary>
		public override string ToString() {return String.Empty; }
	}
}
