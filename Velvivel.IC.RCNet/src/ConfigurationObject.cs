/*
 * Describes one connected instrument for the driver: its identity, its USB connection data and an
 * Instrument hardware description, plus read-only display properties worked out from that
 * description and tagged with name, unit, default and limit attributes. A static table of this
 * type's public properties is built once, so GetDefault, GetLimit and ValidateValueFromGUI can
 * read those attributes by property name. Assigning an Instrument whose FirmwareReplyType is
 * non-empty rebuilds the trace tables, which map each 1-based chromatogram or spectrum trace
 * number to a three-digit signal ID and a running signal index. The many Get...(traceNumber)
 * methods decode the stored ID back into measurement type, chassis and module to produce names,
 * prefixes, units and axis titles. Monitor trace numbers cover the chromatogram traces first and
 * the aux traces after them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.Types;
using Infragistics.Win;
using Velvivel.IC.Control;
using Velvivel.IC.Method;
using Velvivel.IC.Method.Instruments.MSBDevices;
using Velvivel.IC.RCNet.Attributes;
using Velvivel.IC.RCNet.Helper;
using Velvivel.IC.RCNet.ResourceProvider;
using Velvivel.IC.RCNet.SignalDataProvider;
using Velvivel.IC.RCNet.Virgo.Method;
using DefaultValueAttribute = Velvivel.IC.RCNet.Attributes.DefaultValueAttribute;
using ReportUnit = Velvivel.IC.RCNet.Helper.Misc.ReportUnit;
using Channel = Velvivel.IC.RCNet.Helper.Channel;

namespace Velvivel.IC.RCNet
{
	/// <summary>
	/// Instances come from the typed constructors, from XmlSerializer through the parameterless
	/// constructor, or as copies. The trace tables are per-instance state and are rebuilt on each
	/// qualifying Instrument assignment. PropertyInfos is static and shared by all instances.
	/// </summary>
	public sealed class ConfigurationObject : CustomAttributeProviderBase, IResourcePropertyProvider
	{
		/// <summary>
		/// Assigned to DeviceName by every device type the typed constructor accepts, because each
		/// known case jumps into the UnKnown block.
		/// </summary>
		internal const string DEVICENAME = "Velvivel IC";

		/// <summary>
		/// Copied into VersionNumber by the same shared constructor block.
		/// </summary>
		internal const int VERSIONNUMBER = 1;

		/// <summary>
		/// Together with CellConstantMin and CellConstantMax, this is the default and limit pair on
		/// the Detector1CellConstant and Detector2CellConstant attributes, so GetLimit and
		/// ValidateValueFromGUI see a range of 13.0 to 21.0.
		/// </summary>
		internal const double CellConstantDefault = 16.7;

		internal const double CellConstantMin = 13.0;

		internal const double CellConstantMax = 21.0;

		/// <summary>
		/// Used as DataRate for the conductivity, amperometric and pressure channels built in
		/// InitializeChromTraceChannels. The absorbance and spectrum channels use 3 instead.
		/// </summary>
		internal const int DataFrequency = 10;

		/// <summary>
		/// This is a selector key, not a temperature: thermostatSelection maps 5 to 40.
		/// </summary>
		internal const int ThermostatDefault = 5;

		private const int ThermostatMax = 7;

		private const int ThermostatMin = 1;

		internal const int WavelengthStart = 190;

		internal const int WavelengthEnd = 900;

		/// <summary>
		/// Returned for both the chromatogram and the aux X axes, so the two kinds of monitor trace
		/// share one time axis title.
		/// </summary>
		private const string XAxisTitle = "Time (minutes)";

		/// <summary>
		/// Stays null until SetError creates it on the first failed validation.
		/// ValidateValueFromGUI can therefore hand a null provider back to its caller.
		/// </summary>
		private ErrorProvider errorProvider;

		/// <summary>
		/// Maps each public instance property name to its PropertyInfo and is filled once by the
		/// static constructor. Every attribute lookup goes through it, and an unknown name makes
		/// those lookups fall back to their defaults rather than throw.
		/// </summary>
		private static readonly Dictionary<string, PropertyInfo> PropertyInfos;

		/// <summary>
		/// Maps the thermostat selector stored on a detector (1 to 7) to degrees Celsius in steps
		/// of 5, e.g. selector 3 gives 30. The thermostat getters index it directly, so a selector
		/// outside 1 to 7 throws KeyNotFoundException.
		/// </summary>
		private readonly Dictionary<int, int> thermostatSelection = new Dictionary<int, int>
		{
			{
				1,
				20
			},
			{
				2,
				25
			},
			{
				3,
				30
			},
			{
				4,
				35
			},
			{
				5,
				40
			},
			{
				6,
				45
			},
			{
				7,
				50
			}
		};

		/// <summary>
		/// Owns the ErrorProvider that SetError creates, which ties that provider's lifetime to
		/// this container.
		/// </summary>
		private readonly System.ComponentModel.IContainer m_components = new System.ComponentModel.Container();

		/// <summary>
		/// Read by GetMonitorSignalIndex for aux monitor traces, keyed by the monitor trace number
		/// it receives.
		/// </summary>
		private readonly Dictionary<int, int> auxMonitorTraceIndexPool = new Dictionary<int, int>();

		/// <summary>
		/// Maps a 1-based aux trace number to its three-digit signal ID. InitializeAuxTraceChannels
		/// clears it, and every aux name, prefix and unit getter decodes its entry.
		/// </summary>
		private readonly Dictionary<int, string> auxSignalIDDictionary = new Dictionary<int, string>();

		/// <summary>
		/// Read by GetAuxSignalIndex. A trace number without an entry ends in RCFatalException.
		/// </summary>
		private readonly Dictionary<int, int> auxTraceDataIndexPool = new Dictionary<int, int>();

		/// <summary>
		/// Filled in step with chromTraceDataIndexPool, so for each chromatogram trace the monitor
		/// index and the data index are the same number.
		/// </summary>
		private readonly Dictionary<int, int> chromMonitorTraceIndexPool = new Dictionary<int, int>();

		/// <summary>
		/// Maps a 1-based chromatogram trace number to a three-character ID made of the measurement
		/// type digit, the chassis digit (0 for the base instrument) and the module or channel
		/// digit. It is the source for every chromatogram getter and, through the monitor offset,
		/// for the monitor getters.
		/// </summary>
		private readonly Dictionary<int, string> chromSignalIDDictionary = new Dictionary<int, string>();

		/// <summary>
		/// Gets one entry per absorbance detector, numbered from 1. The ID holds the Spectrum type
		/// digit, 0 and the detector index.
		/// </summary>
		private readonly Dictionary<int, string> spectrumSignalIDDictionary = new Dictionary<int, string>();

		/// <summary>
		/// Maps a chromatogram trace number to its signal index. Indexes are handed out
		/// consecutively from 1 and are shared with spectrum entries, so a spectrum trace takes up
		/// one number in the sequence.
		/// </summary>
		private readonly Dictionary<int, int> chromTraceDataIndexPool = new Dictionary<int, int>();

		/// <summary>
		/// Spectrum counterpart of chromTraceDataIndexPool, filled with the same running signal
		/// index.
		/// </summary>
		private readonly Dictionary<int, int> spectrumTraceDataIndexPool = new Dictionary<int, int>();

		/// <summary>
		/// Holds the same value as spectrumTraceDataIndexPool for each spectrum trace and is read
		/// without error handling by GetSpectrumMonitorSignalIndex.
		/// </summary>
		private readonly Dictionary<int, int> spectrumMonitorTraceIndexPool = new Dictionary<int, int>();

		[DriverResourceIgnore]
		public int NumberOfWavelengths { get; set; } = 443;

		#region Settings

		public List<Dosino> Dosinos { get; set; } = new List<Dosino>();

		/// <summary>
		/// Needed by XmlSerializer in SetXML. It leaves Instrument null and the trace tables empty,
		/// so the Instrument-based getters throw NullReferenceException until an Instrument is
		/// assigned.
		/// </summary>
		public ConfigurationObject()
		{
		}

		/// <summary>
		/// Chains to the typed constructor first, so all device defaults are in place before
		/// ResourceId is stored.
		/// </summary>
		public ConfigurationObject(string resourceProviderId, DeviceControl.DeviceTypeEnum deviceType) : this(deviceType)
		{
			Debug.Log(1, "resourceProviderId=" + resourceProviderId);
			ResourceId = resourceProviderId;
		}

		/// <summary>
		/// Known device types set their short name and injector ID and then jump to the UnKnown
		/// case for the shared defaults. UnKnown itself leaves those two properties unset. Any
		/// other enum value throws ArgumentOutOfRangeException before the shared defaults run. The
		/// new Instrument goes through the property setter, so trace tables are built here only if
		/// its FirmwareReplyType is already non-empty.
		/// </summary>
		public ConfigurationObject(DeviceControl.DeviceTypeEnum deviceType)
		{
			Debug.Log(1, string.Format("deviceType={0}", deviceType));
			DeviceType = deviceType;
			FirmwareRevision = "Unknown";
			switch (DeviceType)
			{
				case DeviceControl.DeviceTypeEnum.Flamingo:
					DeviceShortName = "SP";
					InjectorID = "858";
					// C# has no implicit fall-through between cases, so goto case is how each
					// device type reaches the shared initialisation block.
					goto case DeviceControl.DeviceTypeEnum.UnKnown;
				case DeviceControl.DeviceTypeEnum.Virgo:
					DeviceShortName = "IC";
					InjectorID = "9xx";
					goto case DeviceControl.DeviceTypeEnum.UnKnown;
				case DeviceControl.DeviceTypeEnum.Lumen:
					DeviceShortName = "UVVIS";
					InjectorID = "947";
					goto case DeviceControl.DeviceTypeEnum.UnKnown;
				case DeviceControl.DeviceTypeEnum.Alias:
					DeviceShortName = "SC";
					InjectorID = "889";
					goto case DeviceControl.DeviceTypeEnum.UnKnown;
				case DeviceControl.DeviceTypeEnum.EluentPM:
					DeviceShortName = "EluentPM";
					InjectorID = "941";
					goto case DeviceControl.DeviceTypeEnum.UnKnown;
				// Shared tail for every accepted device type. The return statement ends the switch
				// so control never reaches the default throw.
				case DeviceControl.DeviceTypeEnum.UnKnown:
					DeviceName = DEVICENAME;
					ConnectionInfo = new USBConnectionInfo();
					SerialNumber = string.Empty;
					VersionNumber = VERSIONNUMBER;
					IsInjector = true;
					HasPretreatment = false;
					Instrument = new Instrument();
					return;
				default:
					throw new ArgumentOutOfRangeException("deviceType", deviceType, null);
			}
		}

		/// <summary>
		/// The copy goes through CopyFrom, so this constructor and CopyFrom stay in step. A null
		/// argument fails with NullReferenceException on the first property read.
		/// </summary>
		public ConfigurationObject(ConfigurationObject configurationObject)
		{
			Debug.Log(1, string.Empty);
			CopyFrom(configurationObject);
		}

		[XmlIgnore]
		[DriverResourceIgnore]
		public string DetectorPositionID
		{
			// For example, SerialNumber "12" gives "_12" and a Lumen device gives an empty string,
			// so only non-Lumen detector positions carry the serial suffix.
			get { return DeviceType == DeviceControl.DeviceTypeEnum.Lumen ? string.Empty : "_" + SerialNumber; }
		}

		/// <summary>
		/// Replaced by a fresh empty list each time the trace tables are rebuilt. Aux channels are
		/// never populated from the instrument.
		/// </summary>
		[XmlIgnore]
		[DriverResourceIgnore]
		public List<Channel> AuxTraceChannels { get; private set; }

		/// <summary>
		/// Rebuilt as a new list by InitializeChromTraceChannels, so a caller holding the old list
		/// keeps the old channels. The order is conductivity, amperometric and absorbance channels
		/// in detector order, then pumps.
		/// </summary>
		[XmlIgnore]
		[DriverResourceIgnore]
		public List<Channel> ChromTraceChannels { get; private set; }

		/// <summary>
		/// Set once per absorbance detector during the rebuild, so with several absorbance
		/// detectors it holds the last one's channel. Without any it keeps its previous value.
		/// </summary>
		[XmlIgnore]
		[DriverResourceIgnore]
		public SpectrumChannel SpectrumChannel { get; private set; }

		[DriverResourceIgnore]
		public USBConnectionInfo ConnectionInfo { get; set; }


		/// <summary>
		/// Shows the description of the detector at index 0 whatever its kind, or "None" when no
		/// detector has that index.
		/// </summary>
		[Name(@"Attribute_Name_Config_Detector1"), DefaultValue("")]
		public string Detector1
		{
			get
			{
				return Instrument.Detectors.Exists(det => det.Index == 0)
					? Instrument.Detectors.Find(det => det.Index == 0).Description
					: "None";
			}
		}


		/// <summary>
		/// Non-null only when the index-0 detector is a conductivity detector (name "Detector").
		/// The Limit attribute gives 13.0 to 21.0 with the CellConstantDefault default.
		/// </summary>
		[Unit("Attribute_Unit_PerCentimeter"), Name("Attribute_Name_Config_Detector_1_CellConstant"),
		DefaultValue(CellConstantDefault),
		Limit(CellConstantMin, CellConstantMax), Formatting(0.1, 1)]
		public double? Detector1CellConstant
		{
			get
			{
				return Instrument.Detectors.Exists(det => det.Index == 0 && det.Name == "Detector")
					? Instrument.Detectors.Find(det => det.Index == 0).CellConstant
					: (double?)null;
			}
		}


		/// <summary>
		/// Returns the temperature, not the raw selector: a stored selector of 5 reads as 40. It is
		/// null unless detector 0 is a conductivity detector.
		/// </summary>
		[Unit("Attribute_Unit_DegreesCelsius"), Name("Attribute_Name_Config_Detector_1_Thermostat"),
		DefaultValue(ThermostatDefault),
		Limit(ThermostatMin, ThermostatMax)]
		public int? Detector1Thermostat
		{
			get
			{
				return
					Instrument.Detectors.Exists(det => det.Index == 0 && det.Name == "Detector")
						? thermostatSelection[Instrument.Detectors.Find(det => det.Index == 0).Thermostat]
						: (int?)null;
			}
		}

		/// <summary>
		/// Same lookup as Detector1 but for the detector at index 1.
		/// </summary>
		[Name(@"Attribute_Name_Config_Detector2"), DefaultValue("")]
		public string Detector2
		{
			get
			{
				return Instrument.Detectors.Exists(det => det.Index == 1)
					? Instrument.Detectors.Find(det => det.Index == 1).Description
					: "None";
			}
		}


		/// <summary>
		/// Same rules as Detector1CellConstant applied to detector index 1.
		/// </summary>
		[Unit("Attribute_Unit_PerCentimeter"), Name("Attribute_Name_Config_Detector_2_CellConstant"),
		DefaultValue(CellConstantDefault),
		Limit(CellConstantMin, CellConstantMax), Formatting(0.1, 1)]
		public double? Detector2CellConstant
		{
			get
			{
				return Instrument.Detectors.Exists(det => det.Index == 1 && det.Name == "Detector")
					? Instrument.Detectors.Find(det => det.Index == 1).CellConstant
					: (double?)null;
			}
		}

		/// <summary>
		/// Same mapping as Detector1Thermostat for detector index 1, throwing KeyNotFoundException
		/// for a selector outside 1 to 7.
		/// </summary>
		[Unit("Attribute_Unit_DegreesCelsius"), Name("Attribute_Name_Config_Detector_2_Thermostat"),
		DefaultValue(ThermostatDefault),
		Limit(ThermostatMin, ThermostatMax)]
		public int? Detector2Thermostat
		{
			get
			{
				return Instrument.Detectors.Exists(det => det.Index == 1 && det.Name == "Detector")
					? thermostatSelection[Instrument.Detectors.Find(det => det.Index == 1).Thermostat]
					: (int?)null;
			}
		}

		/// <summary>
		/// Exposes the firmware reply type that drives the trace layout, the spectrum trace count
		/// and the pump lookups.
		/// </summary>
		[Name(@"Attribute_Name_Config_TypeId")]
		public string TypeId
		{
			get { return Instrument.FirmwareReplyType; }
		}

		[Name(@"Attribute_Name_Config_DeviceName"), DefaultValue("")]
		public string DeviceName { get; set; }

		[DriverResourceIgnore]
		public string DeviceShortName { get; set; }

		[DriverResourceIgnore]
		public DeviceControl.DeviceTypeEnum DeviceType { get; set; }

		[DriverResourceIgnore]
		public string FirmwareRevision { get; set; }

		/// <summary>
		/// Looks up the first extension module's catalog entry by its firmware reply type and shows
		/// its description. It shows "None" when there is no extension module.
		/// </summary>
		[Name(@"Attribute_Name_Config_ExtensionModule1"), DefaultValue("")]
		public string ExtensionModule1
		{
			get
			{
				return Instrument.ExtensionModules.Count > 0
					? InstrumentConfigurationsHelper
						.GetInstrumentByFirmwareReplyType(Instrument.ExtensionModules[0].FirmwareReplyType).Description
					: "None";
			}
		}

		/// <summary>
		/// Needs at least two extension modules, otherwise it shows "None".
		/// </summary>
		[Name(@"Attribute_Name_Config_ExtensionModule2"), DefaultValue("")]
		public string ExtensionModule2
		{
			get
			{
				return Instrument.ExtensionModules.Count > 1
					? InstrumentConfigurationsHelper
						.GetInstrumentByFirmwareReplyType(Instrument.ExtensionModules[1].FirmwareReplyType).Description
					: "None";
			}
		}

		/// <summary>
		/// Needs at least three extension modules, otherwise it shows "None".
		/// </summary>
		[Name(@"Attribute_Name_Config_ExtensionModule3"), DefaultValue("")]
		public string ExtensionModule3
		{
			get
			{
				return Instrument.ExtensionModules.Count > 2
					? InstrumentConfigurationsHelper
						.GetInstrumentByFirmwareReplyType(Instrument.ExtensionModules[2].FirmwareReplyType).Description
					: "None";
			}
		}

		/// <summary>
		/// These external position angle and depth properties pass straight through from Instrument
		/// and have no setter here, so they stay null whenever the instrument leaves them unset.
		/// </summary>
		[Name(@"Attribute_Name_Config_ExternalPositionDilutionSpecialAngle"), DefaultValue("")]
		public double? ExternalPositionDilutionSpecialAngle
		{
			get { return Instrument.ExternalPositionDilutionSpecialAngle; }

		}

		[Name(@"Attribute_Name_Config_ExternalPositionDilutionSpecialDepth"), DefaultValue("")]
		public int? ExternalPositionDilutionSpecialDepth
		{
			get { return Instrument.ExternalPositionDilutionSpecialDepth; }
		}


		[Name(@"Attribute_Name_Config_ExternalPositionDilutionStandardAngle"), DefaultValue("")]
		public double? ExternalPositionDilutionStandardAngle
		{
			get { return Instrument.ExternalPositionDilutionStandardAngle; }
		}

		[Name(@"Attribute_Name_Config_ExternalPositionDilutionStandardDepth"), DefaultValue("")]
		public int? ExternalPositionDilutionStandardDepth
		{
			get { return Instrument.ExternalPositionDilutionStandardDepth; }
		}


		[Name(@"Attribute_Name_Config_ExternalPositionRinsingDisposalAngle"), DefaultValue("")]
		public double? ExternalPositionRinsingDisposalAngle
		{
			get { return Instrument.ExternalPositionRinsingDisposalAngle; }
		}

		[Name(@"Attribute_Name_Config_ExternalPositionRinsingDisposalDepth"), DefaultValue("")]
		public int? ExternalPositionRinsingDisposalDepth
		{
			get { return Instrument.ExternalPositionRinsingDisposalDepth; }
		}

		[Name(@"Attribute_Name_Config_ExternalPositionRinsingRinseAngle"), DefaultValue("")]
		public double? ExternalPositionRinsingRinseAngle
		{
			get { return Instrument.ExternalPositionRinsingRinseAngle; }
		}

		[Name(@"Attribute_Name_Config_ExternalPositionRinsingRinseDepth"), DefaultValue("")]
		public int? ExternalPositionRinsingRinseDepth
		{
			get { return Instrument.ExternalPositionRinsingRinseDepth; }
		}

		/// <summary>
		/// The typed constructor sets this to false. CopyFrom carries it over.
		/// </summary>
		[Name(@"Attribute_Name_Config_HasPretreatment"), DefaultValue("false")]
		public bool HasPretreatment { get; set; }

		public string InjectorID { get; set; }

		/// <summary>
		/// Assigning through this property, rather than the field, is what keeps the trace tables
		/// in step with the instrument.
		/// </summary>
		public Instrument Instrument
		{
			get { return instrument; }
			set
			{
				instrument = value;
				// The rebuild needs catalog lookups by firmware reply type. A null instrument, or
				// one with an empty type, skips the rebuild and leaves the previous tables as they
				// were.
				if (instrument != null && !String.IsNullOrEmpty(instrument.FirmwareReplyType))
				{
					InitializeTraceChannels();
				}
			}
		}

		[Name(@"Attribute_Name_Config_IsInjector"), DefaultValue("false")]
		public bool IsInjector { get; set; }

		/// <summary>
		/// Writing this field directly bypasses the trace table rebuild in the setter.
		/// </summary>
		private Instrument instrument;

		/// <summary>
		/// Returns the rack's maxVial, or null with a logged error when there is no instrument or
		/// no rack code.
		/// </summary>
		public int? GetMaxVial()
		{
			if (Instrument != null)
			{
				// Both a missing rack code and a code of 0 mean no rack, so neither reaches the
				// rack lookup.
				if (Instrument.RackCode != null && Instrument.RackCode != 0)
				{
					return RackMappingsHelper.GetRackByCodeType(Instrument.RackCode).maxVial;
				}
				Debug.LogError(1, "Instrument.RackCode == null or 0");
				return null;
			}
			Debug.LogError(1, "Instrument == null");
			return null;
		}

		#region missing Lumen and ICNet settings

		/// <summary>
		/// Shows the description of the MSB device at index 0, or "None". MsbDevice2 to MsbDevice4
		/// repeat this for indexes 1 to 3.
		/// </summary>
		[Name(@"Attribute_Name_Config_Msb1"), DefaultValue("")]
		public string MsbDevice1
		{
			get
			{
				return Instrument.MsbDevices.Exists(msb => msb.Index == 0)
					? Instrument.MsbDevices.Find(msb => msb.Index == 0).Description
					: "None";
			}
		}

		[Name(@"Attribute_Name_Config_Msb2"), DefaultValue("")]
		public string MsbDevice2
		{
			get
			{
				return Instrument.MsbDevices.Exists(msb => msb.Index == 1)
					? Instrument.MsbDevices.Find(msb => msb.Index == 1).Description
					: "None";
			}
		}

		[Name(@"Attribute_Name_Config_Msb3"), DefaultValue("")]
		public string MsbDevice3
		{
			get
			{
				return Instrument.MsbDevices.Exists(msb => msb.Index == 2)
					? Instrument.MsbDevices.Find(msb => msb.Index == 2).Description
					: "None";
			}
		}

		[Name(@"Attribute_Name_Config_Msb4"), DefaultValue("")]
		public string MsbDevice4
		{
			get
			{
				return Instrument.MsbDevices.Exists(msb => msb.Index == 3)
					? Instrument.MsbDevices.Find(msb => msb.Index == 3).Description
					: "None";
			}
		}

		#endregion

		#endregion

		/// <summary>
		/// Returns 0 for firmware reply type "19470010" and 1 otherwise, without checking whether
		/// an absorbance detector is present.
		/// </summary>
		public int GetNumSpectrumTraces()
		{
			return Instrument.FirmwareReplyType == "19470010" ? 0 : 1;
		}

		/// <summary>
		/// Follows the same rule as GetNumSpectrumTraces.
		/// </summary>
		public int GetNumSpectraMonitorTraces()
		{
			return Instrument.FirmwareReplyType == "19470010" ? 0 : 1;
		}

		/// <summary>
		/// Fixed at 0, so the aux part of the monitor range is empty and monitor trace numbers end
		/// at GetNumChromTraces.
		/// </summary>
		public int GetNumAuxTraces()
		{
			return 0;
		}

		/// <summary>
		/// Counts traces the way InitializeChromTraceChannels creates them. With one conductivity
		/// detector, one pump, one amperometric detector and one absorbance detector on a type
		/// other than "19470010", the result is 1 + 1 + 2 + 8 = 12.
		/// </summary>
		public int GetNumChromTraces()
		{
			var result = 0;

			result += NumberOfConductivityDetectors;
			result += NumberOfPumps;
			// Each amperometric detector produces two traces, an Integrated one and a Charge one.
			result += NumberOfAmperometricDetectors * 2;
			if (Instrument.FirmwareReplyType == "19470010")
			{
				result += NumberOfAbsorbanceDetectors;
			}
			else
			{
				// Each absorbance detector contributes NumberOfAbsorbanceChannels traces, 8 with
				// the current value.
				result += NumberOfAbsorbanceDetectors * NumberOfAbsorbanceChannels;
			}

			return result;
		}


		/// <summary>
		/// Shows the rack name for any rack code that has a value, including 0, or an empty string
		/// when there is no code.
		/// </summary>
		[Name(@"Attribute_Name_Config_Rack"), DefaultValue("")]
		public string Rack
		{
			get
			{
				if (Instrument.RackCode.HasValue)
				{
					return RackMappingsHelper.GetRackByCodeType(Instrument.RackCode).name;
				}

				return string.Empty;
			}
		}

		[XmlIgnore, DriverResourceIgnore]
		public string ResourceId { get; internal set; }

		[Name(@"Attribute_Name_Config_SerialNumber"), DefaultValue("")]
		public string SerialNumber { get; set; }

		[Name(@"Attribute_Name_Config_Stirrer"), DefaultValue("")]
		public bool? Stirrer
		{
			get { return Instrument.Stirrer; }
		}

		[DriverResourceIgnore]
		public int VersionNumber { get; set; }

		[Name(@"Attribute_Name_Config_WorkPosition"), DefaultValue("")]
		public int? WorkPosition
		{
			get { return Instrument.WorkPosition; }
		}

		/// <summary>
		/// Amperometric detectors are recognised by the name "VADetector".
		/// </summary>
		private int NumberOfAmperometricDetectors
		{
			get { return Instrument.Detectors.FindAll(det => det.Name == "VADetector").Count; }
		}

		/// <summary>
		/// Conductivity detectors are recognised by the name "Detector".
		/// </summary>
		private int NumberOfConductivityDetectors
		{
			get { return Instrument.Detectors.FindAll(det => det.Name == "Detector").Count; }
		}

		/// <summary>
		/// Absorbance detectors are recognised by the name "AbsDetector".
		/// </summary>
		private int NumberOfAbsorbanceDetectors
		{
			get { return Instrument.Detectors.FindAll(det => det.Name == "AbsDetector").Count; }
		}

		/// <summary>
		/// Drives both the trace count and the channel loop in InitializeChromTraceChannels, so
		/// changing it changes both together.
		/// </summary>
		private int NumberOfAbsorbanceChannels
		{
			get { return 8; }
		}

		/// <summary>
		/// Adds the "Pump" modules in the catalog entry for the base firmware type to those in each
		/// extension module's entry. A firmware type missing from the catalog fails here.
		/// </summary>
		private int NumberOfPumps
		{
			get
			{
				var result = 0;
				result +=
					InstrumentConfigurationsHelper.GetInstrumentByFirmwareReplyType(Instrument.FirmwareReplyType)
						.Modules.Module.FindAll(mod => mod.Name == "Pump")
						.Count;

				foreach (var extensionModule in Instrument.ExtensionModules)
				{
					result +=
						InstrumentConfigurationsHelper.GetInstrumentByFirmwareReplyType(extensionModule.FirmwareReplyType)
							.Modules.Module.FindAll(mod => mod.Name == "Pump")
							.Count;
				}

				return result;
			}
		}

		/// <summary>
		/// Checks a value typed into a control against the property's Limit attribute and shows or
		/// clears the error marker on that control. The provider comes back through the out
		/// parameter. String values are not checked and return false.
		/// </summary>
		public bool ValidateValueFromGUI(System.Windows.Forms.Control control, string propertyName, object value, TypeValue type,
			out ErrorProvider provider, string min = "", string max = "")
		{
			var result = false;

			// Falls back to the property name when there is no description, so the error message
			// always names something.
			var description = GetDescription(propertyName);
			switch (type)
			{
				case TypeValue.Integer:
					// A property without a Limit attribute yields 0 for both bounds, so only 0
					// would pass.
					var minInt = GetMinValue<int>(propertyName);
					var maxInt = GetMaxValue<int>(propertyName);
					int intValue;
					// A null value becomes a null string, which fails to parse and is reported as
					// an error with the attribute's range.
					if (int.TryParse(value != null ? value.ToString() : null, out intValue))
					{
						if (intValue < minInt || intValue > maxInt)
						{
							SetError(control, description, minInt, maxInt);
						}
						else
						{
							ResetError(control);
							result = true;
						}
					}
					else
					{
						SetError(control, description, minInt, maxInt);
					}

					break;
				case TypeValue.Float:
					// Caller bounds arrive as text. One that does not parse becomes -99999, which
					// later counts as not given.
					double userMin;
					if (!double.TryParse(Misc.ReplaceDecimalPoint(min), out userMin))
						userMin = -99999d;
					double userMax;
					if (!double.TryParse(Misc.ReplaceDecimalPoint(max), out userMax))
						userMax = -99999d;

					var minDouble = GetMinValue<double>(propertyName);
					// The effective minimum is the larger of the attribute's minimum and the
					// caller's. For a cell constant with min "15", 13.0 is raised to 15.
					if (minDouble < userMin)
						minDouble = userMin;
					var maxDouble = GetMaxValue<double>(propertyName);
					// The maximum is lowered only when a caller maximum was given. For a cell
					// constant with max "20", 21.0 becomes 20, so "20.5" fails with the range 15
					// to 20.
					if (maxDouble > userMax && userMax > -99999d)
						maxDouble = userMax;

					double doubleValue;
					if (
						double.TryParse(
							Misc.ReplaceDecimalPoint(value != null ? value.ToString() : null),
							out doubleValue))
					{
						if (doubleValue < minDouble || doubleValue > maxDouble)
						{
							SetError(control, description, minDouble, maxDouble);
						}
						else
						{
							ResetError(control);
							result = true;
						}
					}
					else
					{
						SetError(control, description, minDouble, maxDouble);
					}

					break;
				// The result stays false and no error is set or cleared for strings.
				case TypeValue.String:
					//no validation for string
					break;
			}
			// This is null when SetError has never run on this instance.
			provider = errorProvider;
			return result;
		}

		/// <summary>
		/// Returns the DefaultValue attribute's value cast to T, or default(T) when the property is
		/// unknown or has no such attribute.
		/// </summary>
		public static T GetDefault<T>(string propertyName)
		{
			var value = default(T);
			PropertyInfo info;

			DefaultValueAttribute attribute;
			if (PropertyInfos.TryGetValue(propertyName, out info) &&
				 info.GetCustomAttribute(out attribute))
			{
				value = (T)attribute.Default;
			}
			return value;
		}

		/// <summary>
		/// Reads the first three characters as single digits: type, chassis and module. An ID whose
		/// middle digit is 1 came from the first extension module. A non-digit character throws
		/// FormatException, and an ID shorter than three characters throws from Substring.
		/// </summary>
		public static void GetInfoFromSignalID(string signalID, out MeasurementType measurementType, out int chassisIndex, out int moduleIndex)
		{
			measurementType = (MeasurementType)Convert.ToInt32(signalID.Substring(0, 1));
			chassisIndex = Convert.ToInt32(signalID.Substring(1, 1));
			moduleIndex = Convert.ToInt32(signalID.Substring(2, 1));

			Debug.Log(1,
				string.Format("signalID={0}, measurementType={1}, chassisIndex={2}, moduleIndex={3}", signalID,
					measurementType, chassisIndex, moduleIndex));
		}

		/// <summary>
		/// Returns false and leaves min and max untouched when the property is unknown or has no
		/// Limit attribute.
		/// </summary>
		public static bool GetLimit<T>(string propertyName, ref T min, ref T max)
		{
			var result = false;
			PropertyInfo info;
			if (PropertyInfos.TryGetValue(propertyName, out info))
			{
				LimitAttribute limit;
				result = info.GetCustomAttribute(out limit);
				if (result)
				{
					min = (T)(limit.MinValue);
					max = (T)(limit.MaxValue);
				}
			}

			return result;
		}

		/// <summary>
		/// Replaces the caller's reference with a newly deserialised object only on success. Any
		/// failure returns false and leaves configObj as it was, because the assignment comes after
		/// Deserialize.
		/// </summary>
		public static bool SetXML(ref ConfigurationObject configObj, string xmlSettings)
		{
			bool result;
			try
			{
				var xmlSerializer = new XmlSerializer(typeof(ConfigurationObject));
				var textReader = new StringReader(xmlSettings);
				configObj = (ConfigurationObject)xmlSerializer.Deserialize(textReader);
				textReader.Close();
				result = true;
			}
			catch (Exception)
			{
				result = false;
			}

			return result;
		}

		/// <summary>
		/// Instrument is assigned through its setter, so copying an instrument with a firmware type
		/// rebuilds this object's trace tables from the clone.
		/// </summary>
		public void CopyFrom(ConfigurationObject configurationObject)
		{
			Debug.Log(1, string.Empty);
			DeviceID = configurationObject.DeviceID;
			DeviceType = configurationObject.DeviceType;
			InjectorID = configurationObject.InjectorID;
			VersionNumber = configurationObject.VersionNumber;
			DeviceName = configurationObject.DeviceName;
			DeviceShortName = configurationObject.DeviceShortName;
			FirmwareRevision = configurationObject.FirmwareRevision;
			// Builds a new USBConnectionInfo from the source's, so this object does not hold the
			// source's connection instance.
			ConnectionInfo = new USBConnectionInfo((IRCConnectionInfo)configurationObject.ConnectionInfo);
			SerialNumber = configurationObject.SerialNumber;
			ResourceId = configurationObject.ResourceId;
			IsInjector = configurationObject.IsInjector;
			HasPretreatment = configurationObject.HasPretreatment;
			// Throws NullReferenceException when the source has no Instrument, and by then the
			// earlier fields have already been overwritten.
			Instrument = configurationObject.Instrument.Clone();
			Dosinos = Misc.Clone<List<Dosino>>(configurationObject.Dosinos);
		}

		/// <summary>
		/// A missing trace number becomes an RCFatalException wrapping an ArgumentException. Other
		/// failures are logged and rethrown unchanged.
		/// </summary>
		public string GetAuxSignalID(int traceNumber)
		{
			string result;
			try
			{
				result = auxSignalIDDictionary[traceNumber];
			}
			catch (KeyNotFoundException)
			{
				throw new RCFatalException(new ArgumentException("could not retrieve signal ID for this trace number"));
			}
			catch (Exception e)
			{
				Debug.LogError(1, e.Message);
				throw;
			}

			Debug.Log(1, string.Format("traceNumber={0}, signalID={1}", traceNumber, result));
			return result;
		}

		/// <summary>
		/// Looks up the signal index for an aux trace. An unknown trace number is logged and turned
		/// into an RCFatalException.
		/// </summary>
		public int GetAuxSignalIndex(int traceNumber)
		{
			int result;
			try
			{
				result = auxTraceDataIndexPool[traceNumber];
			}
			catch (KeyNotFoundException)
			{
				var exception =
					new RCFatalException(new ArgumentException("could not retrieve signal index for this trace number"));
				Debug.LogError(1,
					string.Format("traceNumber={0}, exception.Message={1}", traceNumber, exception.Message));
				throw exception;
			}

			Debug.Log(1, string.Format("traceNumber={0}, signalIndex={1}", traceNumber, result));
			return result;
		}

		/// <summary>
		/// Names only pressure signals. For example, chassis 1, module 1 gives "Pressure Extension
		/// Module 1 Pump 2", chassis 0, module 0 with two pumps gives "Pressure Pump 1", and a lone
		/// pump gives "Pressure". Any other measurement type returns an empty string.
		/// </summary>
		public string GetAuxTraceName(int traceNumber)
		{
			var result = string.Empty;
			try
			{
				MeasurementType measurementType;
				int chassisIndex, moduleIndex;
				GetInfoFromSignalID(auxSignalIDDictionary[traceNumber], out measurementType, out chassisIndex, out moduleIndex);
				if (measurementType == MeasurementType.Pressure)
				{
					if (chassisIndex > 0)
					{
						result = string.Format("Pressure Extension Module {0} Pump {1}", chassisIndex,
							moduleIndex + 1);
					}
					else if (NumberOfPumps > 1)
					{
						result = string.Format("Pressure Pump {0}", moduleIndex + 1);
					}
					else
					{
						result = "Pressure";
					}
				}
				Debug.Log(1, string.Format("traceNumber={0}, name={1}", traceNumber, result));
			}
			catch (Exception e)
			{
				Debug.LogError(1, string.Format("traceNumber={0}, exception={1}", traceNumber, e.Message));
				throw;
			}
			return result;
		}

		/// <summary>
		/// Fixed at 1.0 whatever the trace, so aux values are shown unscaled.
		/// </summary>
		public double GetAuxYAxisMultiplier(int traceNumber)
		{
			var result = 1.0;
			Debug.Log(1, string.Format("result={0}", result));
			return result;
		}

		/// <summary>
		/// Picks the unit from the measurement type decoded from the stored ID. A type outside the
		/// listed cases throws ArgumentOutOfRangeException, which is logged and rethrown.
		/// </summary>
		public string GetAuxYAxisTitle(int traceNumber)
		{
			string result;
			try
			{
				MeasurementType measurementType;
				int chassisIndex, moduleIndex;
				GetInfoFromSignalID(auxSignalIDDictionary[traceNumber], out measurementType, out chassisIndex, out moduleIndex);

				switch (measurementType)
				{
					case MeasurementType.Conductivity:
						result = ReportUnit.µSPerCm;
						break;
					case MeasurementType.NormAqc:
						result = ReportUnit.µSPerCm;
						break;
					case MeasurementType.Charge:
						result = ReportUnit.nanoAmpere;
						break;
					case MeasurementType.Integrated:
						result = ReportUnit.nanoCoulomb;
						break;
					case MeasurementType.Pressure:
						result = ReportUnit.MPa;
						break;
					case MeasurementType.Voltage:
						result = ReportUnit.volt;
						break;
					case MeasurementType.DAD:
						result = ReportUnit.milliAbsorbanceUnits;
						break;

					case MeasurementType.Spectrum:
						result = ReportUnit.milliAbsorbanceUnits;
						break;
					default:
						throw new ArgumentOutOfRangeException();
				}
			}
			catch (Exception e)
			{
				Debug.LogError(1, e.Message);
				throw;
			}

			Debug.Log(1, string.Format("traceNumber={0}, title={1}", traceNumber, result));
			return result;
		}

		/// <summary>
		/// Unlike GetAuxSignalID, a missing trace number surfaces as the plain KeyNotFoundException
		/// after logging.
		/// </summary>
		public string GetChromatogramSignalID(int traceNumber)
		{
			string result;
			try
			{
				result = chromSignalIDDictionary[traceNumber];
			}
			catch (Exception e)
			{
				Debug.LogError(1, e.Message);
				throw;
			}
			Debug.Log(1, string.Format("traceNumber={0}, signalID={1}", traceNumber, result));
			return result;
		}

		/// <summary>
		/// Looks up the spectrum signal ID and handles a missing key the same way as
		/// GetChromatogramSignalID.
		/// </summary>
		public string GetSpectrumSignalID(int traceNumber)
		{
			string result;
			try
			{
				result = spectrumSignalIDDictionary[traceNumber];
			}
			catch (Exception e)
			{
				Debug.LogError(1, e.Message);
				throw;
			}
			Debug.Log(1, string.Format("traceNumber={0}, signalID={1}", traceNumber, result));
			return result;
		}

		/// <summary>
		/// A missing trace number is logged and thrown as RCFatalException.
		/// </summary>
		public int GetChromatogramSignalIndex(int traceNumber)
		{
			int result;

			try
			{
				result = chromTraceDataIndexPool[traceNumber];
			}
			catch (KeyNotFoundException)
			{
				var exception =
					new RCFatalException(new ArgumentException("could not retrieve signal index for this trace number"));
				Debug.LogError(1,
					string.Format("traceNumber={0}, exception.Message={1}", traceNumber, exception.Message));
				throw exception;
			}

			Debug.Log(1, string.Format("traceNumber={0}, signalIndex={1}", traceNumber, result));
			return result;
		}

		/// <summary>
		/// Uses the same lookup and error rule as GetChromatogramSignalIndex, against the spectrum
		/// index table.
		/// </summary>
		public int GetSpectrumSignalIndex(int traceNumber)
		{
			int result;

			try
			{
				result = spectrumTraceDataIndexPool[traceNumber];
			}
			catch (KeyNotFoundException)
			{
				var exception =
					new RCFatalException(new ArgumentException("could not retrieve signal index for this trace number"));
				Debug.LogError(1,
					string.Format("traceNumber={0}, exception.Message={1}", traceNumber, exception.Message));
				throw exception;
			}

			Debug.Log(1, string.Format("traceNumber={0}, signalIndex={1}", traceNumber, result));
			return result;
		}

		/// <summary>
		/// Builds a display name from the decoded ID and numbers it only when there is more than
		/// one detector or pump of that kind. Integrated signals are named "Charge" and Charge
		/// signals "Current".
		/// </summary>
		public string GetChromatogramTraceName(int traceNumber)
		{
			string result;
			try
			{
				MeasurementType measurementType;
				int chassisIndex, moduleIndex;
				GetInfoFromSignalID(chromSignalIDDictionary[traceNumber], out measurementType, out chassisIndex, out moduleIndex);

				switch (measurementType)
				{
					case MeasurementType.Conductivity:
						result = NumberOfConductivityDetectors > 1
										? string.Format("Conductivity {0}", (moduleIndex + 1))
										: "Conductivity";
						break;
					case MeasurementType.Integrated:
						result = NumberOfAmperometricDetectors > 1
										? string.Format("Charge {0}", moduleIndex + 1)
										: "Charge";
						break;
					case MeasurementType.Charge:
						result = NumberOfAmperometricDetectors > 1
										? string.Format("Current {0}", moduleIndex + 1)
										: "Current";
						break;
					case MeasurementType.DAD:
						// No +1 here, because absorbance IDs already store the 1-based channel
						// number: the third channel is stored as channel 3 and shown as
						// "Absorbance Channel 3".
						result = NumberOfAbsorbanceChannels > 1
										? string.Format("Absorbance Channel {0}", (moduleIndex))
										: "Absorbance";
						break;
					case MeasurementType.Pressure:

						// A chassis digit above 0 marks an extension-module pump, so its name
						// carries both the module number and the pump number.
						if (chassisIndex > 0)
						{
							result = string.Format("Pressure Extension Module {0} Pump {1}", chassisIndex,
								moduleIndex + 1);
						}
						else if (NumberOfPumps > 1)
						{
							result = string.Format("Pressure Pump {0}", moduleIndex + 1);
						}
						else
						{
							result = "Pressure";
						}
						break;
					default:
						// Types with no name case throw RCFatalException, which the outer catch
						// logs a second time and rethrows.
						var exception = new RCFatalException(new NotImplementedException(measurementType.ToString()));
						Debug.LogError(1, string.Format("measurementType={0}, exception={1}", measurementType, exception));
						throw exception;
				}
			}
			catch (Exception e)
			{
				Debug.LogError(1, e.Message);
				throw;
			}

			Debug.Log(1, string.Format("traceNumber={0}, name={1}", traceNumber, result));
			return result;
		}

		/// <summary>
		/// Returns the same name whatever trace number it is given.
		/// </summary>
		public string GetSpectrumTraceName(int traceNumber)
		{
			Debug.Log(1, string.Format("traceNumber={0}", traceNumber));
			return "Spectrum";
		}

		/// <summary>
		/// Fixed at 1.0, like the aux multiplier.
		/// </summary>
		public double GetChromatogramYAxisMultiplier(int traceNumber)
		{
			var result = 1.0;
			Debug.Log(1, string.Format("result={0}", result));
			return result;
		}

		/// <summary>
		/// Uses the same type-to-unit mapping as GetAuxYAxisTitle, applied to the chromatogram
		/// table.
		/// </summary>
		public string GetChromatogramYAxisTitle(int traceNumber)
		{
			string result;
			try
			{
				MeasurementType measurementType;
				int chassisIndex, moduleIndex;
				GetInfoFromSignalID(chromSignalIDDictionary[traceNumber], out measurementType, out chassisIndex, out moduleIndex);

				switch (measurementType)
				{
					case MeasurementType.Conductivity:
						result = ReportUnit.µSPerCm;
						break;
					case MeasurementType.NormAqc:
						result = ReportUnit.µSPerCm;
						break;
					case MeasurementType.Charge:
						result = ReportUnit.nanoAmpere;
						break;
					case MeasurementType.Integrated:
						result = ReportUnit.nanoCoulomb;
						break;
					case MeasurementType.Pressure:
						result = ReportUnit.MPa;
						break;
					case MeasurementType.Voltage:
						result = ReportUnit.volt;
						break;
					case MeasurementType.DAD:
						result = ReportUnit.milliAbsorbanceUnits;
						break;

					case MeasurementType.Spectrum:
						result = ReportUnit.milliAbsorbanceUnits;
						break;
					default:
						throw new ArgumentOutOfRangeException();
				}
			}
			catch (Exception e)
			{
				Debug.LogError(1, e.Message);
				throw;
			}

			Debug.Log(1, string.Format("traceNumber={0}, title={1}", traceNumber, result));
			return result;
		}

		/// <summary>
		/// Builds the title around the milli-absorbance unit, the same unit the DAD and Spectrum
		/// traces use.
		/// </summary>
		public string GetSpectrumYAxisTitle()
		{
			return "Absorbance (" + ReportUnit.milliAbsorbanceUnits + ")";
		}

		/// <summary>
		/// Maps a measurement type to its signal prefix. DAD and Spectrum share "DAD". Unlisted
		/// types throw ArgumentOutOfRangeException.
		/// </summary>
		private static string GetPrefix(MeasurementType measurementType)
		{
			switch (measurementType)
			{
				case MeasurementType.Conductivity:
					return "CD";
				case MeasurementType.NormAqc:
					return "T";
				case MeasurementType.Charge:
					return "AMP_I";
				case MeasurementType.Integrated:
					return "AMP_C";
				case MeasurementType.Pressure:
					return "P";
				case MeasurementType.Voltage:
					return "NA";
				case MeasurementType.DAD:
					return "DAD";
				case MeasurementType.Spectrum:
					return "DAD";
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		/// <summary>
		/// Groups measurement types by the hardware that produces them, e.g. both Charge and
		/// Integrated come from the amperometric detector.
		/// </summary>
		private static string GetDetectorName(MeasurementType measurementType)
		{
			switch (measurementType)
			{
				case MeasurementType.Conductivity:
				case MeasurementType.NormAqc:
					return "Conductivity Detector";
				case MeasurementType.Charge:
				case MeasurementType.Integrated:
				case MeasurementType.Voltage:
					return "Amperometric Detector";
				case MeasurementType.Pressure:
					return "Pump";
				case MeasurementType.DAD:
				case MeasurementType.Spectrum:
					return "UV/VIS Detector";
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		/// <summary>
		/// Decodes the chromatogram trace's ID and returns the prefix for its type. Lookup or
		/// mapping failures are logged and rethrown.
		/// </summary>
		public string GetChromSignalPrefix(int traceNumber)
		{
			string result;

			try
			{
				MeasurementType measurementType;
				int chassisIndex, moduleIndex;
				GetInfoFromSignalID(chromSignalIDDictionary[traceNumber], out measurementType, out chassisIndex, out moduleIndex);
				result = GetPrefix(measurementType);
			}
			catch (Exception e)
			{
				Debug.LogError(1, e.Message);
				throw;
			}

			Debug.Log(1, string.Format("traceNumber={0}, prefix={1}", traceNumber, result));
			return result;
		}

		/// <summary>
		/// Same as GetChromSignalPrefix, reading the spectrum table. Spectrum IDs give "DAD".
		/// </summary>
		public string GetSpectrumSignalPrefix(int traceNumber)
		{
			string result;

			try
			{
				MeasurementType measurementType;
				int chassisIndex, moduleIndex;
				GetInfoFromSignalID(spectrumSignalIDDictionary[traceNumber], out measurementType, out chassisIndex, out moduleIndex);
				result = GetPrefix(measurementType);
			}
			catch (Exception e)
			{
				Debug.LogError(1, e.Message);
				throw;
			}

			Debug.Log(1, string.Format("traceNumber={0}, prefix={1}", traceNumber, result));
			return result;
		}

		/// <summary>
		/// Same decoding path as GetChromSignalPrefix, returning the detector name instead of the
		/// prefix.
		/// </summary>
		public string GetChromSignalDetectorName(int traceNumber)
		{
			string result;

			try
			{
				MeasurementType measurementType;
				int chassisIndex, moduleIndex;
				GetInfoFromSignalID(chromSignalIDDictionary[traceNumber], out measurementType, out chassisIndex, out moduleIndex);
				result = GetDetectorName(measurementType);
			}
			catch (Exception e)
			{
				Debug.LogError(1, e.Message);
				throw;
			}

			Debug.Log(1, string.Format("traceNumber={0}, name={1}", traceNumber, result));
			return result;
		}

		/// <summary>
		/// Spectrum counterpart of GetChromSignalDetectorName. Spectrum IDs give "UV/VIS Detector".
		/// </summary>
		public string GetSpectrumSignalDetectorName(int traceNumber)
		{
			string result;

			try
			{
				MeasurementType measurementType;
				int chassisIndex, moduleIndex;
				GetInfoFromSignalID(spectrumSignalIDDictionary[traceNumber], out measurementType, out chassisIndex, out moduleIndex);
				result = GetDetectorName(measurementType);
			}
			catch (Exception e)
			{
				Debug.LogError(1, e.Message);
				throw;
			}

			Debug.Log(1, string.Format("traceNumber={0}, name={1}", traceNumber, result));
			return result;
		}

		/// <summary>
		/// Aux counterpart of GetChromSignalDetectorName, reading auxSignalIDDictionary.
		/// </summary>
		public string GetAuxSignalDetectorName(int traceNumber)
		{
			Debug.Log(1, string.Format("traceNumber={0}", traceNumber));

			string result;

			try
			{
				MeasurementType measurementType;
				int chassisIndex, moduleIndex;
				GetInfoFromSignalID(auxSignalIDDictionary[traceNumber], out measurementType, out chassisIndex, out moduleIndex);
				result = GetDetectorName(measurementType);
			}
			catch (Exception e)
			{
				Debug.LogError(1, e.Message);
				throw;
			}

			Debug.Log(1, string.Format("traceNumber={0}, name={1}", traceNumber, result));
			return result;
		}

		/// <summary>
		/// Valid monitor trace numbers run from 1 to GetNumChromTraces plus GetNumAuxTraces. With
		/// 12 chromatogram traces and no aux traces, 12 is accepted and 13 or 0 throws
		/// RCFatalException.
		/// </summary>
		public string GetMonitorSignalDetectorName(int traceNumber)
		{
			string result;

			try
			{
				MeasurementType measurementType;
				int chassisIndex, moduleIndex;

				if (traceNumber <= 0 || traceNumber > GetNumChromTraces() + GetNumAuxTraces())
				{
					var exception = new RCFatalException(new ArgumentOutOfRangeException("traceNumber"));
					Debug.LogError(1,
						string.Format("traceNumber={0}, exception.Message={1}", traceNumber, exception.Message));
					throw exception;
				}

				// Numbers above the chromatogram count index the aux table after subtracting that
				// count, so monitor trace 14 with 12 chromatogram traces would be aux trace 2.
				GetInfoFromSignalID(traceNumber <= GetNumChromTraces() ? chromSignalIDDictionary[traceNumber] : auxSignalIDDictionary[traceNumber - GetNumChromTraces()], out measurementType, out chassisIndex, out moduleIndex);
				result = GetDetectorName(measurementType);
			}
			catch (Exception e)
			{
				Debug.LogError(1, e.Message);
				throw;
			}

			Debug.Log(1, string.Format("traceNumber={0}, name={1}", traceNumber, result));
			return result;
		}

		/// <summary>
		/// The accepted range is 1 to GetNumSpectrumTraces, so for firmware reply type "19470010"
		/// every trace number is rejected.
		/// </summary>
		public string GetSpectrumMonitorSignalDetectorName(int traceNumber)
		{
			string result;

			try
			{
				MeasurementType measurementType;
				int chassisIndex, moduleIndex;

				if (traceNumber <= 0 || traceNumber > GetNumSpectrumTraces())
				{
					var exception = new RCFatalException(new ArgumentOutOfRangeException("traceNumber"));
					Debug.LogError(1,
						string.Format("traceNumber={0}, exception.Message={1}", traceNumber, exception.Message));
					throw exception;
				}

				GetInfoFromSignalID(spectrumSignalIDDictionary[traceNumber], out measurementType, out chassisIndex, out moduleIndex);
				result = GetDetectorName(measurementType);
			}
			catch (Exception e)
			{
				Debug.LogError(1, e.Message);
				throw;
			}

			Debug.Log(1, string.Format("traceNumber={0}, name={1}", traceNumber, result));
			return result;
		}

		/// <summary>
		/// Aux counterpart of GetChromSignalPrefix.
		/// </summary>
		public string GetAuxSignalPrefix(int traceNumber)
		{
			string result;

			try
			{
				MeasurementType measurementType;
				int chassisIndex, moduleIndex;
				GetInfoFromSignalID(auxSignalIDDictionary[traceNumber], out measurementType, out chassisIndex, out moduleIndex);
				result = GetPrefix(measurementType);
			}
			catch (Exception e)
			{
				Debug.LogError(1, e.Message);
				throw;
			}

			Debug.Log(1, string.Format("traceNumber={0}, prefix={1}", traceNumber, result));
			return result;
		}

		/// <summary>
		/// Uses the same range check and chromatogram/aux split as GetMonitorSignalDetectorName,
		/// returning the prefix.
		/// </summary>
		public string GetMonitorSignalPrefix(int traceNumber)
		{
			string result;

			try
			{
				MeasurementType measurementType;
				int chassisIndex, moduleIndex;

				if (traceNumber <= 0 || traceNumber > GetNumChromTraces() + GetNumAuxTraces())
				{
					var exception = new RCFatalException(new ArgumentOutOfRangeException("traceNumber"));
					Debug.LogError(1,
						string.Format("traceNumber={0}, exception.Message={1}", traceNumber, exception.Message));
					throw exception;
				}

				GetInfoFromSignalID(traceNumber <= GetNumChromTraces() ? chromSignalIDDictionary[traceNumber] : auxSignalIDDictionary[traceNumber - GetNumChromTraces()], out measurementType, out chassisIndex, out moduleIndex);
				result = GetPrefix(measurementType);
			}
			catch (Exception e)
			{
				Debug.LogError(1, e.Message);
				throw;
			}

			Debug.Log(1, string.Format("traceNumber={0}, prefix={1}", traceNumber, result));
			return result;
		}

		/// <summary>
		/// The trace type decides which table answers. For aux traces the chromatogram count is
		/// subtracted first.
		/// </summary>
		public string GetMonitorSignalID(int traceNumber)
		{
			Debug.Log(1, string.Format("traceNumber={0}", traceNumber));
			switch (GetMonitorTraceType(traceNumber))
			{
				case TraceBase.TraceDataType.ChromTrace:
					return GetChromatogramSignalID(traceNumber);
				case TraceBase.TraceDataType.AuxTrace:
					return GetAuxSignalID(traceNumber - GetNumChromTraces());
				default:
					var exception = new RCFatalException(new ArgumentOutOfRangeException("traceNumber"));
					Debug.LogError(1,
						string.Format("traceNumber={0}, exception.Message={1}", traceNumber, exception.Message));
					throw exception;
			}
		}

		/// <summary>
		/// Reads the monitor index tables by the monitor trace number itself. A missing key becomes
		/// RCFatalException, and any other failure is rewrapped as an RCFatalException carrying the
		/// original message.
		/// </summary>
		public int GetMonitorSignalIndex(int traceNumber)
		{
			int result;

			try
			{
				switch (GetMonitorTraceType(traceNumber))
				{
					case TraceBase.TraceDataType.ChromTrace:
						result = chromMonitorTraceIndexPool[traceNumber];
						break;
					case TraceBase.TraceDataType.AuxTrace:
						result = auxMonitorTraceIndexPool[traceNumber];
						break;
					default:
						var exception = new RCFatalException(new ArgumentOutOfRangeException("traceNumber"));
						Debug.LogError(1,
							string.Format("traceNumber={0}, exception.Message={1}", traceNumber, exception.Message));
						throw exception;
				}
			}
			catch (KeyNotFoundException)
			{
				var exception =
					new RCFatalException(new ArgumentException("could not retrieve signal index for this trace number"));
				Debug.LogError(1,
					string.Format("traceNumber={0}, exception.Message={1}", traceNumber, exception.Message));
				throw exception;
			}
			catch (Exception exception)
			{
				var rcFatalException = new RCFatalException(new ArgumentException(exception.Message));

				Debug.LogError(1,
					string.Format("traceNumber={0}, exception.Message={1}", traceNumber, rcFatalException.Message));
				throw rcFatalException;
			}

			Debug.Log(1, string.Format("traceNumber={0}, signalIndex={1}", traceNumber, result));
			return result;
		}

		/// <summary>
		/// A missing trace number surfaces as a plain KeyNotFoundException, because there is no
		/// handling here.
		/// </summary>
		public int GetSpectrumMonitorSignalIndex(int traceNumber)
		{
			return spectrumMonitorTraceIndexPool[traceNumber];
		}

		/// <summary>
		/// Dispatches on trace type like GetMonitorSignalID and logs and rethrows any failure from
		/// the chosen getter.
		/// </summary>
		public string GetMonitorTraceName(int traceNumber)
		{
			string result;

			try
			{
				switch (GetMonitorTraceType(traceNumber))
				{
					case TraceBase.TraceDataType.ChromTrace:
						result = GetChromatogramTraceName(traceNumber);
						break;
					case TraceBase.TraceDataType.AuxTrace:
						result = GetAuxTraceName(traceNumber - GetNumChromTraces());
						break;
					default:
						var exception = new RCFatalException(new ArgumentOutOfRangeException("traceNumber"));
						Debug.LogError(1,
							string.Format("traceNumber={0}, exception.Message={1}", traceNumber, exception.Message));
						throw exception;
				}
			}
			catch (Exception e)
			{
				Debug.LogError(1, e.Message);
				throw;
			}

			Debug.Log(1, string.Format("traceNumber={0}, name={1}", traceNumber, result));
			return result;
		}
		/// <summary>
		/// Range-checks the monitor trace number, decodes its signal ID and classifies it. Both
		/// branches return ChromTrace, so every accepted trace number is reported as a chromatogram
		/// trace.
		/// </summary>
		public TraceBase.TraceDataType GetMonitorTraceType(int traceNumber)
		{
			TraceBase.TraceDataType result;
			string signalID;
			try
			{
				MeasurementType measurementType;
				int chassisIndex, moduleIndex;

				if (traceNumber <= 0 || traceNumber > GetNumChromTraces() + GetNumAuxTraces())
				{
					var exception = new RCFatalException(new ArgumentOutOfRangeException("traceNumber"));
					Debug.LogError(1,
						string.Format("traceNumber={0}, exception.Message={1}", traceNumber, exception.Message));
					throw exception;
				}

				signalID = traceNumber <= GetNumChromTraces() ? chromSignalIDDictionary[traceNumber] : auxSignalIDDictionary[traceNumber - GetNumChromTraces()];
				GetInfoFromSignalID(signalID, out measurementType, out chassisIndex, out moduleIndex);
				// Whichever branch is taken, the result is ChromTrace.
				if (measurementType <= MeasurementType.Pressure || measurementType == MeasurementType.DAD)
				{
					result = TraceBase.TraceDataType.ChromTrace;
				}
				else
				{
					result = TraceBase.TraceDataType.ChromTrace;
				}
			}
			catch (Exception e)
			{
				Debug.LogError(1, string.Format("traceNumber={0}, exception={1}", traceNumber, e.Message));
				throw;
			}

			Debug.Log(1,
				string.Format("traceNumber={0}, signalID={1}, result={2}", traceNumber, signalID, result));
			return result;
		}

		/// <summary>
		/// Dispatches like GetMonitorSignalID. Both targets return 1.0.
		/// </summary>
		public double GetMonitorYAxisMultiplier(int traceNumber)
		{
			Debug.Log(1, string.Format("traceNumber={0}", traceNumber));
			switch (GetMonitorTraceType(traceNumber))
			{
				case TraceBase.TraceDataType.ChromTrace:
					return GetChromatogramYAxisMultiplier(traceNumber);
				case TraceBase.TraceDataType.AuxTrace:
					return GetAuxYAxisMultiplier(traceNumber - GetNumChromTraces());
				default:
					var exception = new RCFatalException(new ArgumentOutOfRangeException("traceNumber"));
					Debug.LogError(1,
						string.Format("traceNumber={0}, exception.Message={1}", traceNumber, exception.Message));
					throw exception;
			}
		}

		/// <summary>
		/// Dispatches to the chromatogram or aux unit lookup, subtracting the chromatogram count
		/// for aux traces.
		/// </summary>
		public string GetMonitorYAxisTitle(int traceNumber)
		{
			Debug.Log(1, string.Format("traceNumber={0}", traceNumber));
			switch (GetMonitorTraceType(traceNumber))
			{
				case TraceBase.TraceDataType.ChromTrace:
					return GetChromatogramYAxisTitle(traceNumber);
				case TraceBase.TraceDataType.AuxTrace:
					return GetAuxYAxisTitle(traceNumber - GetNumChromTraces());
				default:
					var exception = new RCFatalException(new ArgumentOutOfRangeException("traceNumber"));
					Debug.LogError(1,
						string.Format("traceNumber={0}, exception.Message={1}", traceNumber, exception.Message));
					throw exception;
			}
		}

		/// <summary>
		/// Both targets return XAxisTitle, so the result depends only on the trace number passing
		/// the range check.
		/// </summary>
		public string GetMonitorXAxisTitle(int traceNumber)
		{
			Debug.Log(1, string.Format("traceNumber={0}", traceNumber));
			switch (GetMonitorTraceType(traceNumber))
			{
				case TraceBase.TraceDataType.ChromTrace:
					return GetChromatogramXAxisTitle(traceNumber);

				case TraceBase.TraceDataType.AuxTrace:
					return GetAuxXAxisTitle(traceNumber - GetNumChromTraces());

				default:
					var exception = new RCFatalException(new ArgumentOutOfRangeException("traceNumber"));
					Debug.LogError(1,
						string.Format("traceNumber={0}, exception.Message={1}", traceNumber, exception.Message));
					throw exception;
			}
		}

		/// <summary>
		/// Spectrum monitor traces are plotted against wavelength rather than time.
		/// </summary>
		public string GetSpectrumMonitorXAxisTitle()
		{
			Debug.Log(1, string.Empty);
			return "Wavelength (nm)";
		}

		private string GetAuxXAxisTitle(int traceNumber)
		{
			return XAxisTitle;
		}

		public string GetChromatogramXAxisTitle(int traceNumber)
		{
			return XAxisTitle;
		}

		/// <summary>
		/// Validates the trace number through GetMonitorTraceType. Both targets return 1.0.
		/// </summary>
		public double GetMonitorXAxisMultiplier(int traceNumber)
		{
			Debug.Log(1, string.Format("traceNumber={0}", traceNumber));
			switch (GetMonitorTraceType(traceNumber))
			{
				case TraceBase.TraceDataType.ChromTrace:
					return GetChromatogramXAxisMultiplier(traceNumber);

				case TraceBase.TraceDataType.AuxTrace:
					return GetAuxXAxisMultiplier(traceNumber - GetNumChromTraces());
				default:
					var exception = new RCFatalException(new ArgumentOutOfRangeException("traceNumber"));
					Debug.LogError(1,
						string.Format("traceNumber={0}, exception.Message={1}", traceNumber, exception.Message));
					throw exception;
			}
		}

		private double GetAuxXAxisMultiplier(int traceNumber)
		{
			var result = 1.0;
			Debug.Log(1, string.Format("result={0}", result));
			return result;
		}

		private double GetChromatogramXAxisMultiplier(int traceNumber)
		{
			var result = 1.0;
			Debug.Log(1, string.Format("result={0}", result));
			return result;
		}

		/// <summary>
		/// Both targets return the nanometre unit, so the range check is the only part that can
		/// fail.
		/// </summary>
		public string GetMonitorZAxisTitle(int traceNumber)
		{
			Debug.Log(1, string.Format("traceNumber={0}", traceNumber));
			switch (GetMonitorTraceType(traceNumber))
			{
				case TraceBase.TraceDataType.ChromTrace:
					return GetChromatogramZAxisTitle(traceNumber);

				case TraceBase.TraceDataType.AuxTrace:
					return GetAuxZAxisTitle(traceNumber - GetNumChromTraces());
				default:
					var exception = new RCFatalException(new ArgumentOutOfRangeException("traceNumber"));
					Debug.LogError(1,
						string.Format("traceNumber={0}, exception.Message={1}", traceNumber, exception.Message));
					throw exception;
			}
		}

		private string GetAuxZAxisTitle(int traceNumber)
		{
			return ReportUnit.nm;
		}

		internal string GetChromatogramZAxisTitle(int traceNumber)
		{
			return ReportUnit.nm;
		}

		/// <summary>
		/// Clears the aux ID table and replaces the aux channel list with an empty one. It adds no
		/// channels and leaves signalIndexOffset unchanged.
		/// </summary>
		private void InitializeAuxTraceChannels(ref int signalIndexOffset)
		{
			Debug.Log(1, string.Format("signalIndexOffset={0}", signalIndexOffset));

			auxSignalIDDictionary.Clear();
			AuxTraceChannels = new List<Channel>();

			Debug.Log(1, string.Format("auxSignalIDDictionary.Count={0}", auxSignalIDDictionary.Count));
		}

		/// <summary>
		/// Rebuilds the chromatogram and spectrum tables from Instrument. Each trace takes the
		/// current signalIndexOffset and then increments it, so the caller sees the next free
		/// index. For a conductivity detector, an absorbance detector and one base pump: trace 1
		/// gets index 1, DAD traces 2 to 9 get indexes 2 to 9, spectrum trace 1 gets index 10 and
		/// the pump trace 10 gets index 11.
		/// </summary>
		private void InitializeChromTraceChannels(ref int signalIndexOffset)
		{
			Debug.Log(1, string.Format("signalIndexOffset={0}", signalIndexOffset));

			//create channel objects
			chromSignalIDDictionary.Clear();
			// All tables are emptied first, because Dictionary.Add would throw on a trace number
			// left over from an earlier build.
			spectrumSignalIDDictionary.Clear();
			spectrumTraceDataIndexPool.Clear();
			spectrumMonitorTraceIndexPool.Clear();

			chromTraceDataIndexPool.Clear();
			chromMonitorTraceIndexPool.Clear();
			// A new list is assigned rather than clearing the old one, so lists handed out earlier
			// keep their contents.
			ChromTraceChannels = new List<Channel>();

			try
			{
				// Chromatogram and spectrum trace numbers are counted separately from 1.
				// extensionModuleCounter numbers all pumps, base and extension, in a single
				// sequence.
				int chromTraceNumber = 1, spectrumTraceNumber = 1, extensionModuleCounter = 0;
				InstrumentConfigurationsHelper.GetInstrumentByFirmwareReplyType(Instrument.FirmwareReplyType);
				// Trace numbers follow the order of Instrument.Detectors, so reordering that list
				// renumbers the traces.
				foreach (var detector in Instrument.Detectors)
				{
					if (detector.Name == "Detector")
					{
						var chromChannel = new Channel(TraceBase.TraceDataType.ChromTrace, chromTraceNumber)
						{
							DataRate = DataFrequency,
							Frequency = 0.1,
							DetectorIndex = Convert.ToInt32(detector.Index),
							MeasurementType = MeasurementType.Conductivity
						};
						ChromTraceChannels.Add(chromChannel);
						chromSignalIDDictionary.Add(chromTraceNumber, GenerateSignalID(chromChannel.MeasurementType, detector));
						chromTraceDataIndexPool.Add(chromTraceNumber, signalIndexOffset);
						chromMonitorTraceIndexPool.Add(chromTraceNumber, signalIndexOffset);

						Debug.Log(1, string.Format("Added traceNumber={0}, signalIndex={1}", chromTraceNumber, signalIndexOffset));

						++chromTraceNumber;
						signalIndexOffset = signalIndexOffset + 1;
					}
					else if (detector.Name == "VADetector")
					{
						// An amperometric detector yields two consecutive traces, Integrated and
						// then Charge. They share the detector index but have different type
						// digits in their IDs.
						var chromChannel = new Channel(TraceBase.TraceDataType.ChromTrace, chromTraceNumber)
						{
							DataRate = DataFrequency,
							Frequency = 0.1,
							DetectorIndex = Convert.ToInt32(detector.Index),
							MeasurementType = MeasurementType.Integrated
						};
						ChromTraceChannels.Add(chromChannel);
						chromSignalIDDictionary.Add(chromTraceNumber, GenerateSignalID(chromChannel.MeasurementType, detector));
						chromTraceDataIndexPool.Add(chromTraceNumber, signalIndexOffset);
						chromMonitorTraceIndexPool.Add(chromTraceNumber, signalIndexOffset);

						Debug.Log(1, string.Format("Added traceNumber={0}, signalIndex={1}", chromTraceNumber, signalIndexOffset));

						++chromTraceNumber;
						signalIndexOffset = signalIndexOffset + 1;

						chromChannel = new Channel(TraceBase.TraceDataType.ChromTrace, chromTraceNumber)
						{
							DataRate = DataFrequency,
							Frequency = 0.1,
							DetectorIndex = Convert.ToInt32(detector.Index),
							MeasurementType = MeasurementType.Charge
						};
						ChromTraceChannels.Add(chromChannel);
						chromSignalIDDictionary.Add(chromTraceNumber, GenerateSignalID(chromChannel.MeasurementType, detector));
						chromTraceDataIndexPool.Add(chromTraceNumber, signalIndexOffset);
						chromMonitorTraceIndexPool.Add(chromTraceNumber, signalIndexOffset);

						Debug.Log(1, string.Format("Added traceNumber={0}, signalIndex={1}", chromTraceNumber, signalIndexOffset));

						++chromTraceNumber;
						signalIndexOffset = signalIndexOffset + 1;
					}
					else if (detector.Name == "AbsDetector")
					{
						//the delay depends on the length of the flow cell - if the LUMEN has 80mm or the NIRA 60mm tubing
						var delay = 0.32;
						// Applies to any firmware reply type containing "947".
						if (Instrument.FirmwareReplyType.Contains("947"))
						{
							delay = 0.29;
						}
						// ChannelNumber is 1-based, and the ID is built from it rather than from
						// the detector index. For that reason GetChromatogramTraceName shows the
						// module digit without adding 1.
						for (var channelNumber = 0; channelNumber < NumberOfAbsorbanceChannels; ++channelNumber)
						{
							var chromChannel = new Channel(TraceBase.TraceDataType.ChromTrace, chromTraceNumber)
							{
								DataRate = 3,
								Frequency = delay,// has to be constant but can vary from device to device
								DetectorIndex = Convert.ToInt32(detector.Index),
								ChannelNumber = channelNumber + 1,
								MeasurementType = MeasurementType.DAD,
							};
							ChromTraceChannels.Add(chromChannel);
							chromSignalIDDictionary.Add(chromTraceNumber, GenerateSignalID(chromChannel.MeasurementType, chromChannel.ChannelNumber));
							chromTraceDataIndexPool.Add(chromTraceNumber, signalIndexOffset);
							chromMonitorTraceIndexPool.Add(chromTraceNumber, signalIndexOffset);

							Debug.Log(1, string.Format("Added traceNumber={0}, signalIndex={1}", chromTraceNumber, signalIndexOffset));

							++chromTraceNumber;
							signalIndexOffset = signalIndexOffset + 1;
						}

						// The spectrum takes the next signal index after the eight DAD traces but
						// does not advance chromTraceNumber. The chromatogram numbering continues
						// with the pumps.
						SpectrumChannel = new SpectrumChannel(chromTraceNumber)
						{
							DataRate = 3,
							Frequency = delay,// has to be constant but can vary from device to device
							DetectorIndex = Convert.ToInt32(detector.Index),
							MeasurementType = MeasurementType.Spectrum,
						};

						spectrumSignalIDDictionary.Add(spectrumTraceNumber, GenerateSignalID(SpectrumChannel.MeasurementType, detector));
						spectrumTraceDataIndexPool.Add(spectrumTraceNumber, signalIndexOffset);
						spectrumMonitorTraceIndexPool.Add(spectrumTraceNumber, signalIndexOffset);

						Debug.Log(1,
							string.Format("Added traceNumber={0}, signalIndex={1}", spectrumTraceNumber, signalIndexOffset));

						++spectrumTraceNumber;
						signalIndexOffset = signalIndexOffset + 1;
					}
					else
					{
						// Detectors with any other name only log an error and create no trace, so
						// they consume neither a trace number nor a signal index.
						Debug.LogError(1, "detector.Name=" + detector.Name);
					}
				}
				// Base instrument pumps come from the catalog entry for its firmware type, in
				// module Index order, and their IDs carry chassis digit 0.
				foreach (var module in InstrumentConfigurationsHelper
					.GetInstrumentByFirmwareReplyType(Instrument.FirmwareReplyType).Modules.Module.FindAll(mod => mod.Name == "Pump")
					.OrderBy(mod => mod.Index))
				{
					// DetectorIndex comes from the shared pump counter, so the first extension
					// pump continues from the last base pump's number.
					var chromChannel = new Channel(TraceBase.TraceDataType.ChromTrace, chromTraceNumber)
					{
						DataRate = DataFrequency,
						Frequency = 0.1,
						DetectorIndex = extensionModuleCounter++,
						MeasurementType = MeasurementType.Pressure
					};
					ChromTraceChannels.Add(chromChannel);
					chromSignalIDDictionary.Add(chromTraceNumber, GenerateSignalID(chromChannel.MeasurementType, module));
					chromTraceDataIndexPool.Add(chromTraceNumber, signalIndexOffset);
					chromMonitorTraceIndexPool.Add(chromTraceNumber, signalIndexOffset);

					Debug.Log(1,
						string.Format("Added chromTraceNumber={0}, signalIndex={1}", chromTraceNumber, signalIndexOffset));

					++chromTraceNumber;
					signalIndexOffset = signalIndexOffset + 1;
				}

				// Extension pumps follow all base pumps in extension-module list order.
				foreach (var extensionModule in Instrument.ExtensionModules)
				{
					foreach (var module in
						InstrumentConfigurationsHelper.GetInstrumentByFirmwareReplyType(extensionModule.FirmwareReplyType)
							.Modules.Module.FindAll(mod => mod.Name == "Pump")
							.OrderBy(mod => mod.Index))
					{
						var chromChannel = new Channel(TraceBase.TraceDataType.ChromTrace, chromTraceNumber)
						{
							DataRate = DataFrequency,
							Frequency = 0.1,
							DetectorIndex = extensionModuleCounter++,
							MeasurementType = MeasurementType.Pressure
						};
						ChromTraceChannels.Add(chromChannel);
						// The chassis digit is the extension module index plus 1, which keeps
						// extension pumps apart from base pumps with the same module index.
						chromSignalIDDictionary.Add(chromTraceNumber, GenerateSignalID(chromChannel.MeasurementType, extensionModule, module));
						chromTraceDataIndexPool.Add(chromTraceNumber, signalIndexOffset);
						chromMonitorTraceIndexPool.Add(chromTraceNumber, signalIndexOffset);

						Debug.Log(1,
							string.Format("Added chromTraceNumber={0}, signalIndex={1}", chromTraceNumber, signalIndexOffset));

						++chromTraceNumber;
						signalIndexOffset = signalIndexOffset + 1;
					}
				}
			}
			catch (Exception e)
			{
				// Tables filled before the failure keep their entries, and the exception is
				// rethrown to the Instrument setter's caller.
				Debug.LogError(1, e.Message);
				throw;
			}

			Debug.Log(1, string.Format("chromSignalIDDictionary.Count={0}", chromSignalIDDictionary.Count));
		}

		/// <summary>
		/// Numbers at or below the chromatogram count, including zero and negatives, map unchanged
		/// to chromatogram traces. Numbers above the chromatogram plus aux total throw
		/// RCFatalException.
		/// </summary>
		public void MapMonitorTraceNumber2SignalTraceNumber(int monitorTraceNumber, out TraceBase.TraceDataType dataType, out int signalTraceNumber)
		{
			if (monitorTraceNumber <= GetNumChromTraces())
			{
				dataType = TraceBase.TraceDataType.ChromTrace;
				signalTraceNumber = monitorTraceNumber;
			}
			else if (monitorTraceNumber <= GetNumChromTraces() + GetNumAuxTraces())
			{
				dataType = TraceBase.TraceDataType.AuxTrace;
				signalTraceNumber = monitorTraceNumber - GetNumChromTraces();
			}
			else
			{
				var exception = new RCFatalException(new NotImplementedException("monitorTraceNumber"));
				Debug.LogError(1,
					string.Format("monitorTraceNumber={0}, exception.Message={1}", monitorTraceNumber, exception.Message));
				throw exception;
			}
		}

		/// <summary>
		/// Builds the ID as type digit, "0" for the base chassis, then the detector index. The
		/// decoder reads only single digits, so each part must stay between 0 and 9.
		/// </summary>
		private string GenerateSignalID(MeasurementType measurementType, InstrumentDetector detector)
		{
			Debug.Log(1, string.Format("measurementType={0}, detector.Index={1}", measurementType, detector.Index));
			return string.Format("{0}0{1}", (int)measurementType, detector.Index);
		}
		
		/// <summary>
		/// Used for absorbance channels. Channel 3 of a DAD trace gives the DAD type digit, "0" and
		/// "3".
		/// </summary>
		private string GenerateSignalID(MeasurementType measurementType, int channelNumber)
		{
			Debug.Log(1, string.Format("measurementType={0}, channelNumber={1}", measurementType, channelNumber));
			return string.Format("{0}0{1}", (int)measurementType, channelNumber);
		}
		
		/// <summary>
		/// Used for base-instrument pumps, with chassis digit 0 and the module index as the last
		/// digit.
		/// </summary>
		private string GenerateSignalID(MeasurementType measurementType, InstrumentsInstrumentModulesModule module)
		{
			Debug.Log(1, string.Format("measurementType={0}, module.Index={1}", measurementType, module.Index));
			return string.Format("{0}0{1}", (int)measurementType, module.Index);
		}

		/// <summary>
		/// For extension module index 0 and pump module index 1, the ID is the Pressure type digit
		/// followed by "11". GetChromatogramTraceName turns that into "Pressure Extension Module 1
		/// Pump 2".
		/// </summary>
		private string GenerateSignalID(MeasurementType measurementType, InstrumentExtensionModule extensionModule, InstrumentsInstrumentModulesModule module)
		{
			Debug.Log(1, string.Format("measurementType={0}, extensionModule.Index={1}, module.Index={2}", measurementType, extensionModule.Index, module.Index));
			var result = string.Format("{0}{1}{2}", (int)measurementType, extensionModule.Index + 1, module.Index);
			Debug.Log(1, "signalID=" + result);
			return result;
		}

		/// <summary>
		/// Chromatogram traces are built before aux traces, so aux traces would take the signal
		/// indexes that follow.
		/// </summary>
		private void InitializeTraceChannels()
		{
			Debug.Log(1, string.Empty);
			// Signal indexes start at 1, not 0.
			var signalIndexOffset = 1;

			InitializeChromTraceChannels(ref signalIndexOffset);
			InitializeAuxTraceChannels(ref signalIndexOffset);
		}

		/// <summary>
		/// Does nothing when no provider exists yet, because no error has been shown.
		/// </summary>
		private void ResetError(System.Windows.Forms.Control control)
		{
			if (errorProvider != null)
				errorProvider.SetError(control, "");
		}

		/// <summary>
		/// Creates the provider lazily under m_components and sets the range message on the
		/// control, e.g. "The ... is out of range. Valid range is 13 to 21.".
		/// </summary>
		private void SetError(System.Windows.Forms.Control control, string propertyname, double dMinValue, double dMaxValue)
		{
			if (null == errorProvider)
			{
				errorProvider = new ErrorProvider(m_components);
				((ISupportInitialize)errorProvider).BeginInit();
			}
			errorProvider.DataSource = this;
			errorProvider.SetError(control,
				string.Format("The {0} is out of range. Valid range is {1} to {2}.", propertyname, dMinValue, dMaxValue));
		}

		/// <summary>
		/// Returns the Limit attribute's maximum cast to T, or default(T) when the property is
		/// unknown or has no limit.
		/// </summary>
		private static T GetMaxValue<T>(string propertyName)
		{
			var defaultValue = default(T);

			PropertyInfo info;
			if (!PropertyInfos.TryGetValue(propertyName, out info))
				return defaultValue;
			LimitAttribute limit;
			if (info.GetCustomAttribute(out limit))
			{
				defaultValue = (T)(limit.MaxValue);
			}

			return defaultValue;
		}

		/// <summary>
		/// Mirror of GetMaxValue for the lower bound.
		/// </summary>
		private static T GetMinValue<T>(string propertyName)
		{
			var defaultValue = default(T);

			PropertyInfo info;
			if (!PropertyInfos.TryGetValue(propertyName, out info))
				return defaultValue;
			LimitAttribute limit;
			if (info.GetCustomAttribute(out limit))
			{
				defaultValue = (T)(limit.MinValue);
			}

			return defaultValue;
		}

		/// <summary>
		/// Returns the property's Description attribute text, falling back to the property name
		/// when the property is unknown, has no such attribute or has an empty description.
		/// </summary>
		private static string GetDescription(string propertyName)
		{
			var result = propertyName;
			PropertyInfo info;
			if (!PropertyInfos.TryGetValue(propertyName, out info))
				return result;
			DescriptionAttribute attribute;
			if (info.GetCustomAttribute(out attribute))
			{
				result = attribute.Description;
				if (string.IsNullOrEmpty(result))
				{
					result = propertyName;
				}
			}

			return result;
		}

		/// <summary>
		/// Runs once before first use of the type. A repeated property name would make
		/// Dictionary.Add throw and fail type initialisation.
		/// </summary>
		static ConfigurationObject()
		{
			Debug.Log(1, string.Empty);
			PropertyInfos = new Dictionary<string, PropertyInfo>();
			foreach (var propertyInfo in typeof(ConfigurationObject).GetPublicInstProperties())
			{
				PropertyInfos.Add(propertyInfo.Name, propertyInfo);
			}
		}

		/// <summary>
		/// Pressure and NormAqc signals are not integrable. Conductivity, amperometric, voltage,
		/// DAD and Spectrum signals are. A missing trace number or an unlisted type is logged and
		/// rethrown.
		/// </summary>
		public bool GetChromatogramIsIntegrable(int traceNumber)
		{
			try
			{
				MeasurementType measurementType;
				int chassisIndex, moduleIndex;
				GetInfoFromSignalID(chromSignalIDDictionary[traceNumber], out measurementType, out chassisIndex, out moduleIndex);

				switch (measurementType)
				{
					case MeasurementType.Conductivity:
					case MeasurementType.Charge:
					case MeasurementType.Integrated:
					case MeasurementType.Voltage:
						return true;
					case MeasurementType.NormAqc:
					case MeasurementType.Pressure:
						return false;
					case MeasurementType.DAD:
						return true;
					case MeasurementType.Spectrum:
						return true;
					default:
						throw new ArgumentOutOfRangeException();
				}
			}
			catch (Exception e)
			{
				Debug.LogError(1, e.Message);
				throw;
			}
		}
	}
}
