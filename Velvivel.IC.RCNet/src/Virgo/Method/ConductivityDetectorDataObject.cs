/*
 * Keeps the conductivity detector's temperature coefficient and polarity. Their public properties
 * are registered by name in the shared PropertyInfos dictionary, so BaseDataObject can read their
 * defaults and limits. GetDefaultModule and CopyFrom build or fill instances from those values.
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

	[Description("Conductivity Detector")]
	[XmlRoot("ConductivityDetectorDataObject")]
	[XmlType("ConductivityDetectorDataObject")]
	public class ConductivityDetectorDataObject : BaseDataObject
	{
		/// <summary>
		/// The default 2.3 lies inside the Limit range 0.0 to 5.0. A typed 5.5 is above the maximum
		/// and gets an error tooltip through the Float validation branch.
		/// </summary>
		private const double ConductivityDetectorTempCoefficientDefault = 2.3;

		private const double ConductivityDetectorTempCoefficientMax = 5.0;

		private const double ConductivityDetectorTempCoefficientMin = 0.0;

		private const int PolarityDefault = 0;

		private const int PolarityMin = 0;

		private const int PolarityMax = 0;

		#region Constructors and Destructors
		static ConductivityDetectorDataObject()
		{
			if (BaseDataObject.PropertyInfos == null)
				BaseDataObject.PropertyInfos = new Dictionary<string, PropertyInfo>();
			foreach (var pi in typeof(ConductivityDetectorDataObject).GetPublicInstProperties())
			{
				BaseDataObject.PropertyInfos.Add(pi.Name, pi);
			}
		}
		public ConductivityDetectorDataObject()
		{
			this.ConductivityDetectorTempCoefficient = ConductivityDetectorTempCoefficientDefault;
			this.Polarity = PolarityDefault;
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// Conductivity Detector Temp Coefficient %/°C
		/// </summary>
		[Unit("Attribute_Unit_PercentPerDegreeCelcius")]
		[Name("Attribute_Name_Method_CondDetector_TempCoefficient")]
		[Description("Temperature Coefficient")]
		[DefaultValue(ConductivityDetectorTempCoefficientDefault)]
		[Limit(ConductivityDetectorTempCoefficientMin, ConductivityDetectorTempCoefficientMax)]
		[Formatting(1.0, 0)]
		public double ConductivityDetectorTempCoefficient { get; set; }
		/// <summary>
		/// Min and max are both 0, so integer validation accepts only 0. A typed 1 sets an error
		/// tooltip giving the range 0 to 0.
		/// </summary>
		[Name("Attribute_Name_Method_CondDetector_Polarity")]
		[Description("Polarity")]
		[DefaultValue(PolarityDefault)]
		[Limit(PolarityMin, PolarityMax)]
		[Formatting(1)]
		public int Polarity { get; set; }

		#endregion
		/// <summary>
		/// Values come from the DefaultValue attributes by name, so they equal the constructor's
		/// 2.3 and 0. Active and PartOfTimeProgram stay false from the base constructor.
		/// </summary>
		public static ConductivityDetectorDataObject GetDefaultModule()
		{
			ConductivityDetectorDataObject dataObject = new ConductivityDetectorDataObject()
			{
				ConductivityDetectorTempCoefficient = GetDefault<double>("ConductivityDetectorTempCoefficient"),
				Polarity = GetDefault<int>("Polarity"),
			};
			return dataObject;
		}
		/// <summary>
		/// Copies only the two detector fields; Active and PartOfTimeProgram are copied only by
		/// BaseDataObject.CopyFrom. The argument must not be null.
		/// </summary>
		public void CopyFrom(ConductivityDetectorDataObject dataObject)
		{
			this.ConductivityDetectorTempCoefficient = dataObject.ConductivityDetectorTempCoefficient;
			this.Polarity = dataObject.Polarity;
		}
	}
}
