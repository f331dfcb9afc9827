/*
 * Stores the column heater's on flag, set temperature and wait-for-stable flag. The static
 * constructor registers the class's public properties in the shared PropertyInfos dictionary, and
 * GetDefaultModule builds default instances from the property attributes found there.
 */
namespace Velvivel.IC.RCNet.Virgo.Method
{
	using System.ComponentModel;
	using System.Collections.Generic;
	using System.Reflection;
	using System.Xml.Serialization;

	using Velvivel.IC.RCNet.Attributes;
	using Velvivel.IC.RCNet.Helper;

	using DefaultValueAttribute = Velvivel.IC.RCNet.Attributes.DefaultValueAttribute;

	[Description("Thermostat")]
	[XmlRoot("ColumnHeaterDataObject")]
	[XmlType("ColumnHeaterDataObject")]
	public class ColumnHeaterDataObject : BaseDataObject
	{
		private const double ColumnHeaterTempDefault = 30.0;

		private const double ColumnHeaterTempMax = 80.0;

		private const double ColumnHeaterTempMin = 0.0;

		#region Constructors and Destructors

		static ColumnHeaterDataObject()
		{
			if (BaseDataObject.PropertyInfos == null)
				BaseDataObject.PropertyInfos = new Dictionary<string, PropertyInfo>();
			foreach (var pi in typeof(ColumnHeaterDataObject).GetPublicInstProperties())
			{
				BaseDataObject.PropertyInfos.Add(pi.Name, pi);
			}
		}
		public ColumnHeaterDataObject()
		{
			this.ColumnHeaterOn = false;
			this.ColumnHeaterWaitForStableTemp = false;
			this.ColumnHeaterTemp = ColumnHeaterTempDefault;
		}

		#endregion

		#region Public Properties

		[Name("Attribute_Name_Method_ColumnHeater_On")]
		[Description("On")]
		[DefaultValue(false)]
		public bool ColumnHeaterOn { get; set; }

		/// <summary>
		/// As a double, this property is checked through the Float branch of ValidateValueFromGUI.
		/// That branch reads the Limit bounds 0.0 and 80.0 through GetMinValue&lt;double&gt; and
		/// GetMaxValue&lt;double&gt;, so a typed 85 sets an error and 80 passes.
		/// </summary>
		[Unit("Attribute_Unit_DegreeCelcius")]
		[Name("Attribute_Name_Method_ColumnHeater_Temp")]
		[Description("Temperature")]
		[DefaultValue(ColumnHeaterTempDefault)]
		[Limit(ColumnHeaterTempMin, ColumnHeaterTempMax)]
		[Formatting(1.0, 0)]
		public double ColumnHeaterTemp { get; set; }


		[Name("Attribute_Name_Method_ColumnHeaterWaitForStableTemp")]
		[Description("Wait for Stable Temperature")]
		[DefaultValue(false)]
		public bool ColumnHeaterWaitForStableTemp { get; set; }

		#endregion

		#region Public Methods
		/// <summary>
		/// GetDefault&lt;double&gt; matches the double held by the DefaultValue attribute. Both
		/// bools come back false, the same values the constructor already set. Active and
		/// PartOfTimeProgram keep the base constructor's false.
		/// </summary>
		public static ColumnHeaterDataObject GetDefaultModule()
		{
			ColumnHeaterDataObject columnHeaterDataObject = new ColumnHeaterDataObject()
			{
				ColumnHeaterTemp = GetDefault<double>("ColumnHeaterTemp"),
				ColumnHeaterOn = GetDefault<bool>("ColumnHeaterOn"),
				ColumnHeaterWaitForStableTemp = GetDefault<bool>("ColumnHeaterWaitForStableTemp")
			};
			return columnHeaterDataObject;
		}
		/// <summary>
		/// Copies only the heater fields; the inherited Active and PartOfTimeProgram need
		/// BaseDataObject.CopyFrom. The argument must not be null.
		/// </summary>
		public void CopyFrom(ColumnHeaterDataObject dataObject)
		{
			this.ColumnHeaterTemp = dataObject.ColumnHeaterTemp;
			this.ColumnHeaterOn = dataObject.ColumnHeaterOn;
			this.ColumnHeaterWaitForStableTemp = dataObject.ColumnHeaterWaitForStableTemp;

		}
		#endregion
	}
}
