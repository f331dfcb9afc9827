using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;

using Velvivel.IC.Configuration.Dictionary.Configuration;

namespace Velvivel.IC.Method.Instruments.Modules
{
	/// <summary>
	/// Sample cooler settings. Only TemperatureSetPoint is validated and written to the report.
	/// Temperature is neither validated nor reported.
	/// </summary>
	public class SCCooling : PropertyBindingBase, IDataErrorInfo, IModule
	{
		#region Public Properties

		/// <summary>
		/// Specifies whether the element is active or not
		/// </summary>
		[XmlAttribute("active")]
		public bool Active { get; set; }

		/// <summary>
		/// Additional information about the element
		/// </summary>
		[XmlAttribute("description")]
		public string Description { get; set; }

		/// <summary>
		/// The ID of the device as defined in the instrument configuration file.
		/// </summary>
		[XmlAttribute("deviceID")]
		public int DeviceID { get; set; }

		/// <summary>
		/// Always null: errors are reported only per property through the indexer.
		/// </summary>
		public string Error
		{
			get { return null; }
		}

		/// <summary>
		/// The index of this element in the Module Name parts instance array
		/// </summary>
		[XmlAttribute("index")]
		public int Index { get; set; }

		/// <summary>
		/// The ID of the instrument as defined in the instrument configuration
		/// file.
		/// </summary>
		[XmlAttribute("instrumentID")]
		public int InstrumentID { get; set; }

		/// <summary>
		/// The specific synonym identifying the device in the instrument
		/// configuration database.
		/// </summary>
		[XmlAttribute("name")]
		public string Name { get; set; }

		public bool On
		{
			get { return on; }
			set
			{
				Debug.GetInstance().LogFormat(1, "old: {0}, new: {1}", on, value);
				// PropertyChanged is raised only when the value actually changes.
				if (value == on) return;
				on = value;
				RaisePropertyChanged("On");
			}
		}

		public int Temperature
		{
			get { return temperature; }
			set
			{
				if (Math.Abs(value - temperature) < 0) return;
				temperature = value;
				RaisePropertyChanged("Temperature");
			}
		}

		public int TemperatureSetPoint
		{
			get { return mTemperatureSetPoint; }
			set
			{
				if (Math.Abs(value - mTemperatureSetPoint) < 0) return;
				mTemperatureSetPoint = value;
				RaisePropertyChanged("TemperatureSetPoint");
			}
		}

		/// <summary>
		/// The type of the element
		/// </summary>
		[XmlAttribute("type")]
		public string Type { get; set; }

		#endregion Public Properties

		#region Indexers

		/// <summary>
		/// Only the set point has a rule. Every other property returns an empty string, meaning
		/// valid.
		/// </summary>
		public string this[string propertyName]
		{
			get
			{
				Debug.GetInstance().LogFormat(1, "{0}", propertyName);
				switch (propertyName)
				{
					case "TemperatureSetPoint":
						return ValidateTemperatureSetPoint(this);
					default:
						return string.Empty;
				}
			}
		}

		#endregion Indexers

		#region Public Methods

		/// <summary>
		/// Creates a new instance.
		/// </summary>
		/// <returns>A new instance of the SCCooling element class.</returns>
		public static SCCooling CreateNew()
		{
			// Creates an instance with zero IDs and empty description, name and type.
			return CreateNew(0, 0, 0, string.Empty, string.Empty);
		}

		public static SCCooling CreateNew(int instrumentID,
												int deviceID,
												int index,
												string description,
												string type)
		{
			return CreateNew(instrumentID, deviceID, index, description, string.Empty, type);
		}

		public static SCCooling CreateNew(int instrumentID,
												int deviceID,
												int index,
												string description,
												string name,
												string type)
		{
			// The default set point of 20 lies inside the valid range of 4–22. Temperature is left
			// at 0.
			return new SCCooling
			{
				Active = true,
				InstrumentID = instrumentID,
				DeviceID = deviceID,
				Index = index,
				Description = description,
				Type = type,
				Name = name,
				TemperatureSetPoint = 20,
				On = false,
			};
		}

		public void ToEmpowerXml(XmlElement parent)
		{
			Debug.GetInstance().Log(1, "start");
			EmpowerXml.AppendFieldNameType(parent, "Active", Active ? "Yes" : "No", ReportValueType.String, "");
			EmpowerXml.AppendFieldNameType(parent, "On", On ? "Yes" : "No", ReportValueType.String, "");
			// The report field named "Temperature" holds the set point, not the Temperature
			// property. It is written as an integer in °C using the current culture.
			EmpowerXml.AppendFieldNameTypeUnit(parent, "Temperature", TemperatureSetPoint.ToString(CultureInfo.CurrentCulture),
				ReportValueType.Int, ReportUnit.degreeCelcius, "", "");
			Debug.GetInstance().Log(1, "end");
		}

		#endregion Public Methods

		#region Private Methods

		private static bool IsAtLeastMinTemperature(SCCooling temp)
		{
			// Both bounds are inclusive: 4 and 22 pass, 3 and 23 fail.
			return temp.TemperatureSetPoint >= 4;
		}

		private static bool IsAtMostMaxTemperature(SCCooling temp)
		{
			return temp.TemperatureSetPoint <= 22;
		}

		private static string ValidateTemperatureSetPoint(SCCooling col)
		{
			return CheckTempSetpoint.All(f => f(col)) ? string.Empty : "Temperature Setpoint range:  4 – 22 °C";
		}

		#endregion Private Methods

		#region Private Fields

		/// <summary>
		/// Both bounds must hold for the set point to be valid.
		/// </summary>
		private static readonly Predicate<SCCooling>[] CheckTempSetpoint =
		{
			IsAtLeastMinTemperature,
			IsAtMostMaxTemperature
		};

		private int mTemperatureSetPoint;

		private bool on;

		private int temperature;

		#endregion Private Fields
	}
}
