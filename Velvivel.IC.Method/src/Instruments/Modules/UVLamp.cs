using System;
using System.ComponentModel;
using System.Xml;
using System.Xml.Serialization;

using Velvivel.IC.Configuration.Dictionary.Configuration;

namespace Velvivel.IC.Method.Instruments.Modules
{
	/// <summary>
	/// On/off setting for the UV lamp. Active is a plain auto-property and raises no
	/// PropertyChanged, unlike On. No property is validated.
	/// </summary>
	public class UVLamp : PropertyBindingBase, IDataErrorInfo, IModule
	{
		#region Public Properties

		/// <summary>
		/// Specifies whether the element is active or not
		/// </summary>
		[XmlAttribute("active")]
		public bool Active { get; set; }

		/// <summary>
		/// The ID of the instrument as defined in the instrument configuration
		/// file.
		/// </summary>
		[XmlAttribute("instrumentID")]
		public int InstrumentID { get; set; }

		/// <summary>
		/// The ID of the device as defined in the instrument configuration file.
		/// </summary>
		[XmlAttribute("deviceID")]
		public int DeviceID { get; set; }

		/// <summary>
		/// The index of this element in the Module Name parts instance array
		/// </summary>
		[XmlAttribute("index")]
		public int Index { get; set; }

		/// <summary>
		/// Additional information about the element
		/// </summary>
		[XmlAttribute("description")]
		public string Description { get; set; }

		/// <summary>
		/// The specific synonym identifying the device in the instrument
		/// configuration database.
		/// </summary>
		[XmlAttribute("name")]
		public string Name { get; set; }

		/// <summary>
		/// The type of the element
		/// </summary>
		[XmlAttribute("type")]
		public string Type { get; set; }

		public bool On
		{
			// Every read is logged.
			get { Debug.GetInstance().Log(1, "start"); return on; }
			set
			{
				Debug.GetInstance().LogFormat(1, "old: {0}, new: {1}", on, value);
				// PropertyChanged is raised only when the value actually changes.
				if (value == on) return;
				on = value;
				RaisePropertyChanged("On");
			}
		}

		#endregion Public Properties

		#region Indexers

		public string this[string propertyName]
		{
			// Every property is valid, so null is always returned.
			get { Debug.GetInstance().LogFormat(1, "{0}", propertyName); return null; }
		}

		public string Error
		{
			get { return null; }
		}

		#endregion Indexers

		#region Public Methods

		/// <summary>
		/// Creates a new instance.
		/// </summary>
		/// <returns>A new instance of the UVLamp element class.</returns>
		public static UVLamp CreateNew()
		{
			// Creates an instance with zero IDs and empty description, name and type.
			return CreateNew(0, 0, 0, string.Empty, string.Empty);
		}

		public static UVLamp CreateNew(int instrumentID,
												int deviceID,
												int index,
												string description,
												string type)
		{
			return CreateNew(instrumentID, deviceID, index, description, string.Empty, type);
		}

		public static UVLamp CreateNew(int instrumentID,
												int deviceID,
												int index,
												string description,
												string name,
												string type)
		{
			// A new lamp is active but switched off.
			return new UVLamp
			{
				Active = true,
				InstrumentID = instrumentID,
				DeviceID = deviceID,
				Index = index,
				Description = description,
				Type = type,
				Name = name,
				On = false
			};
		}

		public void ToEmpowerXml(XmlElement parent)
		{
			Debug.GetInstance().Log(1, "start");
			// Booleans are written as "Yes" or "No" strings, not as true or false.
			EmpowerXml.AppendFieldNameType(parent, "Active", Active ? "Yes" : "No", ReportValueType.String, "");
			EmpowerXml.AppendFieldNameType(parent, "On", On ? "Yes" : "No", ReportValueType.String, "");
			Debug.GetInstance().Log(1, "end");
		}

		#endregion Public Methods

		#region Fields

		private bool on;

		#endregion Fields
	}
}
