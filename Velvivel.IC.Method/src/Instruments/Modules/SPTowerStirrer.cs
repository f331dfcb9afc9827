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
	/// Settings for the sample-tower stirrer. Only Rate is validated. Unlike the eluent level
	/// sensor, a valid value is reported as null, not as an empty string.
	/// </summary>
	public class SPTowerStirrer : PropertyBindingBase, IDataErrorInfo, IModule
	{
		#region Public Properties

		/// <summary>
		/// Specifies whether the element is active or not
		/// </summary>
		[XmlAttribute("active")]
		public bool Active
		{
			get { Debug.GetInstance().Log(1, "start"); return active; }
			set
			{
				Debug.GetInstance().LogFormat(1, "old: {0}, new: {1}", active, value);
				if (value == active) return;
				active = value;
				RaisePropertyChanged("Active");
			}
		}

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
			get { return on; }
			set
			{
				Debug.GetInstance().LogFormat(1, "old: {0}, new: {1}", on, value);
				if (value == on) return;
				on = value;
				RaisePropertyChanged("On");
			}
		}

		public int Rate
		{
			get { return rate; }
			set
			{
				Debug.GetInstance().LogFormat(1, "old: {0}, new: {1}", rate, value);
				if (value == rate) return;
				rate = value;
				RaisePropertyChanged("Rate");
			}
		}

		#endregion Public Properties

		#region Indexers

		public string this[string propertyName]
		{
			get
			{
				Debug.GetInstance().LogFormat(1, "{0}", propertyName);
				switch (propertyName)
				{
					case "Rate":
						return ValidateRate(this);
					default:
						// Properties other than Rate are always valid.
						return null;
				}
			}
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
		/// <returns>A new instance of the SPTowerStirrer element class.</returns>
		public static SPTowerStirrer CreateNew(Instrument config)
		{
			// Always returns an instance, with zero IDs and empty description, name and type.
			return CreateNew(0, 0, 0, string.Empty, string.Empty);
		}

		public static SPTowerStirrer CreateNew(int instrumentID,
												int deviceID,
												int index,
												string description,
												string type)
		{
			return CreateNew(instrumentID, deviceID, index, description, string.Empty, type);
		}

		public static SPTowerStirrer CreateNew(int instrumentID,
												int deviceID,
												int index,
												string description,
												string name,
												string type)
		{
			// The stirrer starts active but switched off, with rate 3, which lies inside the valid
			// range.
			return new SPTowerStirrer
			{
				InstrumentID = instrumentID,
				DeviceID = deviceID,
				Index = index,
				Description = description,
				Name = name,
				Type = type,
				Active = true,
				On = false,
				Rate = 3
			};
		}

		public void ToEmpowerXml(XmlElement parent)
		{
			Debug.GetInstance().Log(1, "start");
			EmpowerXml.AppendFieldNameType(parent, "Active", Active ? "Yes" : "No", ReportValueType.String, "");
			EmpowerXml.AppendFieldNameType(parent, "On", On ? "Yes" : "No", ReportValueType.String, "");
			// The rate is formatted with the current culture, so the minus sign of a negative rate
			// follows the user's locale.
			EmpowerXml.AppendFieldNameType(parent, "Rate", Rate.ToString(CultureInfo.CurrentCulture), ReportValueType.Int, "");
			Debug.GetInstance().Log(1, "end");
		}

		#endregion Public Methods

		#region Private Methods

		private static bool IsAtLeastMinRate(SPTowerStirrer stirrer)
		{
			return stirrer.Rate >= -15;
		}

		private static bool IsAtMostMaxRate(SPTowerStirrer stirrer)
		{
			return stirrer.Rate <= 15;
		}

		private static bool IsNotZeroRate(SPTowerStirrer stirrer)
		{
			// Zero is excluded, so the valid rates are -15 to -1 and 1 to 15, which is 30 values.
			return stirrer.Rate != 0;
		}

		private static string ValidateRate(SPTowerStirrer stirrer)
		{
			// All three checks must hold. A rate of 0 fails even though it lies between the
			// bounds.
			return CheckRate.All(f => f(stirrer)) ? null : "Rate range: -15 – 15, excluding 0";
		}

		#endregion Private Methods

		#region Private Fields

		/// <summary>
		/// Adding a predicate here tightens ValidateRate without further changes.
		/// </summary>
		private static readonly Predicate<SPTowerStirrer>[] CheckRate =
		{
			IsAtLeastMinRate,
			IsAtMostMaxRate,
			IsNotZeroRate
		};
		private bool active = false;
		private bool on;
		private int rate;

		#endregion Private Fields
	}
}
