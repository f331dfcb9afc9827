/*
 * Holds the settings of an eluent level module in a method: active flag, production mode, dosing
 * device, eluent volume, waiting time, monitoring action and component concentrations. Most
 * setters log, skip unchanged values and raise PropertyChanged so bound views refresh. The string
 * indexer supplies IDataErrorInfo validation for three properties, each checked by a static
 * predicate array or rule. CreateNew(Instrument) builds a default instance only when the
 * instrument configuration contains a supported production module, and ToEmpowerXml writes the
 * settings as report fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;

using Velvivel.IC.Configuration.Dictionary.Configuration;
using Velvivel.IC.Method.Instruments.MSBDevices;
using Velvivel.IC.Method.ReadOnlyCollection;

namespace Velvivel.IC.Method.Instruments.Modules
{
	public class EluentLevelSensor : PropertyBindingBase, IDataErrorInfo, IModule
	{
		#region Public Fields

		/// <summary>
		/// Members start at 1, so a zero value of this enum names no member; CreateNew assigns an
		/// explicit value.
		/// </summary>
		public enum MonitoringAction
		{
			[EnumDescription("Record Message")]
			RecordMessage = 1,

			[EnumDescription("Display Message")]
			DisplayMessage = 2,

			[EnumDescription("Finish determination and stop device")]
			FinishDetermination = 3,

			[EnumDescription("Cancel determination and stop device")]
			CancelDetermination = 4
		}

		/// <summary>
		/// Also numbered from 1; CreateNew sets Full, so a fresh instance never keeps the unnamed
		/// zero value.
		/// </summary>
		public enum ProductionMode
		{
			[EnumDescription("Full")]
			Full = 1,

			[EnumDescription("Empty")]
			Empty = 2
		}

		#endregion Public Fields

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
				// The log line runs before this check, so unchanged assignments are still logged
				// but raise no PropertyChanged.
				if (value == active) return;
				active = value;
				RaisePropertyChanged("Active");
			}
		}

		public BindingList<ComponentConcentration> ComponentConcentrations
		{
			get { return componentConcentrations; }
			set
			{
				// Unlike the other setters, this one raises PropertyChanged even when the same
				// list is assigned again.
				componentConcentrations = value;
				RaisePropertyChanged("ComponentConcentrations");
			}
		}

		public List<string> ComponentConcentrationsUnits { get; set; }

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

		public Dosino DosingDevice
		{
			get { return dosingDevice; }
			set
			{
				Debug.GetInstance().LogFormat(1, "old: {0}, new: {1}", dosingDevice, value);
				// When == reports the new device equal to the current one, no notification is
				// raised.
				if (value == dosingDevice) return;
				dosingDevice = value;
				RaisePropertyChanged("DosingDevice");
			}
		}

		public List<Dosino> Dosinos { get; set; }

		public int EluentVolume
		{
			get { Debug.GetInstance().Log(1, "start"); return eluentVolume; }
			set
			{
				Debug.GetInstance().LogFormat(1, "old: {0}, new: {1}", eluentVolume, value);
				if (value == eluentVolume) return;
				eluentVolume = value;
				RaisePropertyChanged("EluentVolume");
			}
		}

		public string Error
		{
			// Always empty; per-property errors come only from the indexer below.
			get { return string.Empty; }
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

		public ProductionMode Mode
		{
			get { return mode; }
			set
			{
				Debug.GetInstance().LogFormat(1, "old: {0}, new: {1}", mode, value);
				if (value == mode) return;
				mode = value;
				RaisePropertyChanged("Mode");
			}
		}

		public MonitoringAction Monitoring
		{
			get { return monitoring; }
			set
			{
				Debug.GetInstance().LogFormat(1, "old: {0}, new: {1}", monitoring, value);
				if (value == monitoring) return;
				monitoring = value;
				RaisePropertyChanged("Monitoring");
			}
		}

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

		/// <summary>
		/// Indicator whether ComponentConcentration ranges should be validated
		/// </summary>
		public bool ValidateComponentConcentration { get; set; }

		public float WaitingTime
		{
			get { Debug.GetInstance().Log(1, "start"); return waitingTime; }
			set
			{
				Debug.GetInstance().LogFormat(1, "old: {0}, new: {1}", waitingTime, value);
				// Compares with a 0.1 tolerance through FloatExtensions.AlmostEquals, so a value
				// it judges close to the current one is dropped without notification.
				if (FloatExtensions.AlmostEquals(value, waitingTime, 0.1f)) return;
				waitingTime = value;
				RaisePropertyChanged("WaitingTime");
			}
		}

		#endregion Public Properties

		#region Indexers

		public string this[string propertyName]
		{
			get
			{
				Debug.GetInstance().LogFormat(1, "{0}", propertyName);
				// An empty string means no error; property names not listed here are always valid.
				switch (propertyName)
				{
					case "DosingDevice":
						// The component check is keyed to DosingDevice, so a view bound to the
						// dosing device shows the missing-components message.
						return ValidateComponentConcentrations(this);
					case "EluentVolume":
						return ValidateEluentVolume(this);
					case "WaitingTime":
						return ValidateWaitingTime(this);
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
		/// <returns>A new instance of the EluentLevelSensor element class.</returns>
		public static EluentLevelSensor CreateNew(Instrument config)
		{
			// Reads config.Modules, so config must not be null; returns null when no supported
			// module is configured, and callers must handle that.
			return SupportedModule(config) ?
				CreateNew(0, 0, 0, string.Empty, string.Empty, null) : null;
		}

		public static EluentLevelSensor CreateNew(int instrumentID,
												int deviceID,
												int index,
												string description,
												string type)
		{
			return CreateNew(instrumentID, deviceID, index, description, string.Empty, type);
		}

		public static EluentLevelSensor CreateNew(int instrumentID,
												int deviceID,
												int index,
												string description,
												string name,
												string type)
		{
			// The initializer goes through the property setters, so each assignment is logged and
			// raises PropertyChanged during construction.
			EluentLevelSensor result = new EluentLevelSensor
			{
				Active = false,
				InstrumentID = instrumentID,
				DeviceID = deviceID,
				Index = index,
				Description = description,
				Type = type,
				Name = name,
				Dosinos = new List<Dosino>(),
				Mode = ProductionMode.Full,
				DosingDevice = null,
				EluentVolume = 2000,
				WaitingTime = 10f,
				Monitoring = MonitoringAction.DisplayMessage,
				ComponentConcentrations = new BindingList<ComponentConcentration>(),
				ComponentConcentrationsUnits = ComponentConcentration.Units,
				ValidateComponentConcentration = true
			};

			// Only the element at index 1 starts active; for example, index 1 gives Active true,
			// while index 2 keeps false.
			if (index == 1)
			{
				result.Active = true;
			}

			return result;
		}

		/// <summary>
		/// Maps each enum member name to its int value; for ProductionMode this gives Full to 1 and
		/// Empty to 2. Enum.GetValues throws if type is not an enum, and two members sharing a
		/// value give the same name twice, which makes ToDictionary throw.
		/// </summary>
		public static Dictionary<string, int> ToDictionary(Type type)
		{
			return Enum.GetValues(type).Cast<int>().ToDictionary(i => Enum.GetName(type, i));
		}

		public void ToEmpowerXml(XmlElement parent)
		{
			Debug.GetInstance().Log(1, "start");
			EmpowerXml.AppendFieldNameType(parent, "Active", Active ? "Yes" : "No", ReportValueType.String, "");
			EmpowerXml.AppendFieldNameType(parent, "Mode", Mode.ToString(), ReportValueType.String, "");
			// With no dosing device, a null text is passed for this field.
			EmpowerXml.AppendFieldNameType(parent, "Dosing device", DosingDevice?.Description, ReportValueType.String, "");
			EmpowerXml.AppendFieldNameType(parent, "Eluent volume", EluentVolume.ToString(CultureInfo.CurrentCulture), ReportValueType.Float, "");
			// Formatted with the current culture, so a waiting time of 10.5 is written as "10,5"
			// under a comma-decimal culture; the unit is minutes.
			EmpowerXml.AppendFieldNameTypeUnit(parent, "Waiting time", WaitingTime.ToString(CultureInfo.CurrentCulture),
				ReportValueType.Float, ReportUnit.min, "", "");
			EmpowerXml.AppendFieldNameType(parent, "Monitoring", Monitoring.ToString(), ReportValueType.String, "");
			Debug.GetInstance().Log(1, "end");
		}

		public void Validate()
		{
			ValidateComponentConcentrations(this);
		}

		#endregion Public Methods

		#region Private Methods

		private static bool IsAtLeastMinEluentVolume(EluentLevelSensor eluentLevelSensor)
		{
			// Inclusive lower bound: 100 passes, 99 fails.
			return eluentLevelSensor.EluentVolume >= 100;
		}

		private static bool IsAtLeastMinWaitingTime(EluentLevelSensor eluentLevelSensor)
		{
			return eluentLevelSensor.WaitingTime >= 0f;
		}

		private static bool IsAtMostMaxEluentVolume(EluentLevelSensor eluentLevelSensor)
		{
			return eluentLevelSensor.EluentVolume <= 10000;
		}

		private static bool IsAtMostMaxWaitingTime(EluentLevelSensor eluentLevelSensor)
		{
			return eluentLevelSensor.WaitingTime <= 1000f;
		}

		private static bool SupportedModule(Instrument config)
		{
			// True when any module named "EluentProductionModule" has a type listed in
			// SupportedModuleType; an empty module list gives false.
			return config.Modules.Where(module => module.Name == "EluentProductionModule").Any(module => SupportedModuleType.Contains(module.Type));
		}

		private static string ValidateComponentConcentrations(EluentLevelSensor eluentLevelSensor)
		{
			// Turning the flag off skips this check completely.
			if (!eluentLevelSensor.ValidateComponentConcentration)
			{
				return string.Empty;
			}
			// An error only when a dosing device is chosen and no component is listed; with no
			// dosing device, an empty list is accepted. ComponentConcentrations must not be null
			// here, which CreateNew ensures.
			if ((eluentLevelSensor.DosingDevice != null) && (eluentLevelSensor.ComponentConcentrations.Count == 0))
			{
				return "At least one component with a valid dilution ratio has to be defined.";
			}
			return string.Empty;
		}

		private static string ValidateEluentVolume(EluentLevelSensor eluentLevelSensor)
		{
			// Every predicate must hold: 50 fails the minimum, 12000 fails the maximum, 2000
			// passes both.
			return CheckEluentVolume.All(f => f(eluentLevelSensor)) ? string.Empty : "Eluent Volume range: 100 - 10000 (mL) step 50";
		}

		private static string ValidateWaitingTime(EluentLevelSensor eluentLevelSensor)
		{
			// Both bounds are inclusive, so 0 and 1000 pass while -0.5 fails.
			return CheckWaitingTime.All(f => f(eluentLevelSensor)) ? string.Empty : "Waiting time range: 0.0 – 1000.0 min";
		}

		#endregion Private Methods

		#region Private Fields

		/// <summary>
		/// Checks are run in order by ValidateEluentVolume; a predicate added here joins the check,
		/// but the error message stays fixed.
		/// </summary>
		private static readonly Predicate<EluentLevelSensor>[] CheckEluentVolume =
		{
			IsAtLeastMinEluentVolume,
			IsAtMostMaxEluentVolume
		};

		private static readonly Predicate<EluentLevelSensor>[] CheckWaitingTime =
		{
			IsAtLeastMinWaitingTime,
			IsAtMostMaxWaitingTime
		};

		/// <summary>
		/// Type codes accepted by SupportedModule for the production module.
		/// </summary>
		private static readonly string[] SupportedModuleType = { "37700101" };
		private bool active = false;
		private BindingList<ComponentConcentration> componentConcentrations;
		private Dosino dosingDevice;
		private int eluentVolume;
		private ProductionMode mode;
		private MonitoringAction monitoring;
		private float waitingTime;

		#endregion Private Fields
	}
}
