/*
 * Holds the amperometric detector's method settings and turns them into an AmperometricDetector
 * module for a given index. The static constructor registers this class's public properties in
 * BaseDataObject's shared PropertyInfos dictionary, which GetDefault and ValidateValueFromGUI read
 * by property name. That is how the DefaultValue and Limit attributes below set the defaults and
 * the accepted ranges. GetDefaultModule builds an instance from those attributes, and CopyFrom
 * copies another instance's detector fields.
 */
namespace Velvivel.IC.RCNet.Virgo.Method
{
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Reflection;
	using System.Xml.Serialization;

	using Velvivel.IC.Method.Instruments.Modules;
	using Velvivel.IC.RCNet.Attributes;
	using Velvivel.IC.RCNet.Helper;

	using DefaultValueAttribute = Velvivel.IC.RCNet.Attributes.DefaultValueAttribute;
	
	[Description("Amperometric Detector")]
	[XmlRoot("AmperometricDetectorDataObject")]
	[XmlType("AmperometricDetectorDataObject")]
	public class AmperometricDetectorDataObject : BaseDataObject
	{
		#region Constructors and Destructors

		private const int AmperometricDetectorTempDefault = 35;
		
		private const int AmperometricDetectorTempMax = 80;
		
		private const int AmperometricDetectorTempMin = 10;

		private const int MeasuringModeMin = 0;
		private const int MeasuringModeMax = 2;
		private const int MeasuringModeDefault = 0;

		private const int CellStateMin = 0;
		private const int CellStateMax = 2;
		private const int CellStateDefault = 1;

		/// <summary>
		/// Runs once, before this type is first used. Reading PropertyInfos first runs
		/// BaseDataObject's static constructor, which creates the dictionary. Dictionary.Add throws
		/// on an existing key, so these property names must differ from those of every other class
		/// registered the same way.
		/// </summary>
		static AmperometricDetectorDataObject()
		{
			if (BaseDataObject.PropertyInfos == null)
				BaseDataObject.PropertyInfos = new Dictionary<string, PropertyInfo>();
			foreach (var pi in typeof(AmperometricDetectorDataObject).GetPublicInstProperties())
			{
				BaseDataObject.PropertyInfos.Add(pi.Name, pi);
			}
		}
		public AmperometricDetectorDataObject()
		{
			this.AmperometricDetectorWaitForStableTemp = false;
			this.AmperometricDetectorTemp = AmperometricDetectorTempDefault;

			this.AmperometricDetectorMeasuringMode = MeasuringModeDefault;
			this.AmperometricCellState = CellStateDefault;
			DCSettings = DCSettings.CreateNew();
			PADSettings = PADSettings.CreateNew();
			FlexIPADSettings = FlexIPADSettings.CreateNew();
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// Integer validation compares the typed text with this Limit. For example, 35 passes,
		/// while 85 or 9 sets an error tooltip naming "Temperature" with the range 10 to 80.
		/// </summary>
		[Unit("Attribute_Unit_DegreeCelcius")]
		[Name("Attribute_Name_Method_AmperometricDetector_Temp")]
		[Description("Temperature")]
		[DefaultValue(AmperometricDetectorTempDefault)]
		[Limit(AmperometricDetectorTempMin, AmperometricDetectorTempMax)]
		[Formatting(1)]
		public int AmperometricDetectorTemp { get; set; }

		[Name("Attribute_Name_Method_AmperometricDetectorWaitForStableTemp")]
		[Description("Wait for Stable Temperature")]
		[DefaultValue(false)]
		public bool AmperometricDetectorWaitForStableTemp { get; set; }

		[Name("Attribute_Name_Method_MeasuringMode")]
		[Description("Measuring Mode")]
		[DefaultValue(MeasuringModeDefault)]
		[Limit(MeasuringModeMin, MeasuringModeMax)]
		[Formatting(1)]
		public int AmperometricDetectorMeasuringMode
		{
			get;
			set;
		}

		[Name("Attribute_Name_Method_CellState")]
		[Description("Cell State")]
		[DefaultValue(CellStateDefault)]
		[Limit(CellStateMin, CellStateMax)]
		[Formatting(1)]
		public int AmperometricCellState
		{
			get;
			set;
		}

		public DCSettings DCSettings { get; set; }
		public PADSettings PADSettings { get; set; }
		public FlexIPADSettings FlexIPADSettings { get; set; }
		#endregion

		/// <summary>
		/// Active is always true and DeviceID always 0, whatever this object holds. The mode
		/// integer is cast straight to AmperometricMeasuringMode, and the three settings objects go
		/// through Misc.Clone rather than being assigned directly. AmperometricCellState is not
		/// part of the result.
		/// </summary>
		public AmperometricDetector GetEmpowerMethod(int index)
		{
			Debug.Log(Debug.LogLevel.DEBUGGING, string.Format(""));
			AmperometricDetector am = new AmperometricDetector()
			{
				Active = true,
				Index = index,
				DeviceID = 0,
				MonitorTemperatureStability = AmperometricDetectorWaitForStableTemp,
				Temperature = AmperometricDetectorTemp,
				Mode = (AmperometricMeasuringMode)AmperometricDetectorMeasuringMode,
				FlexIPADSettings = Misc.Clone<FlexIPADSettings>(FlexIPADSettings),
				PADSettings = Misc.Clone<PADSettings>(this.PADSettings),
				DCSettings = Misc.Clone<DCSettings>(this.DCSettings)
			};
			return am;
		}

		/// <summary>
		/// The attribute defaults overwrite the equal values the constructor already set, and the
		/// constructor's settings objects are replaced by new CreateNew instances. Active and
		/// PartOfTimeProgram stay false from the base constructor, although their attributes give
		/// true.
		/// </summary>
		public static AmperometricDetectorDataObject GetDefaultModule()
		{
			AmperometricDetectorDataObject dataObject = new AmperometricDetectorDataObject()
			{
				AmperometricDetectorTemp = GetDefault<int>("AmperometricDetectorTemp"),
				AmperometricDetectorWaitForStableTemp = GetDefault<bool>("AmperometricDetectorWaitForStableTemp"),
				AmperometricDetectorMeasuringMode = GetDefault<int>("AmperometricDetectorMeasuringMode"),
				AmperometricCellState = GetDefault<int>("AmperometricCellState"),
				DCSettings = DCSettings.CreateNew(),
				PADSettings = PADSettings.CreateNew(),
				FlexIPADSettings = FlexIPADSettings.CreateNew()
				
			};
			return dataObject;
		}

		/// <summary>
		/// This is an overload, not an override: it copies only the detector fields, so Active and
		/// PartOfTimeProgram need BaseDataObject.CopyFrom. The argument must not be null.
		/// </summary>
		public void CopyFrom(AmperometricDetectorDataObject dataObject)
		{
			this.AmperometricDetectorTemp = dataObject.AmperometricDetectorTemp;
			this.AmperometricDetectorWaitForStableTemp = dataObject.AmperometricDetectorWaitForStableTemp;
			this.AmperometricDetectorMeasuringMode = dataObject.AmperometricDetectorMeasuringMode;
			this.AmperometricCellState = dataObject.AmperometricCellState;
			this.DCSettings = Misc.Clone<DCSettings>(dataObject.DCSettings);
			this.PADSettings = Misc.Clone<PADSettings>(dataObject.PADSettings);
			this.FlexIPADSettings = Misc.Clone<FlexIPADSettings>(dataObject.FlexIPADSettings);

		}
	}
}
