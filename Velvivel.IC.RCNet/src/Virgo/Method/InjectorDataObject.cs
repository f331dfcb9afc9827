/*
 * Holds the injector position as an integer. The static constructor registers the class's public
 * properties in the shared PropertyInfos dictionary, and the attributes on InjectorPosition then
 * serve as the source for both the default module and the GUI range checks.
 */
namespace Velvivel.IC.RCNet.Virgo.Method
{
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Reflection;
	using System.Xml.Serialization;

	using Velvivel.IC.RCNet.Attributes;
	using Velvivel.IC.RCNet.Helper;

	using DefaultValueAttribute = Velvivel.IC.RCNet.Attributes.DefaultValueAttribute;
	
	/// <summary>
	/// Injector settings. Validation checks InjectorPosition against the Limit attribute, which
	/// allows 0 to 2 (Inject, Fill, Maintain Current).
	/// </summary>
	[Description("Injector")]
	[XmlRoot("InjectorDataObject")]
	[XmlType("InjectorDataObject")]
	public class InjectorDataObject : BaseDataObject
	{
		#region Constructors and Destructors
		/// <summary>
		/// The default equals the maximum, so a new instance and GetDefaultModule both start at 2.
		/// </summary>
		private const int InjectorPositionDefault = 2;

		private const int InjectorPositionMax = 2;

		private const int InjectorPositionMin = 0;

		static InjectorDataObject()
		{
			if (BaseDataObject.PropertyInfos == null)
				BaseDataObject.PropertyInfos = new Dictionary<string, PropertyInfo>();
			foreach (var pi in typeof(InjectorDataObject).GetPublicInstProperties())
			{
				BaseDataObject.PropertyInfos.Add(pi.Name, pi);
			}
		}
		public InjectorDataObject()
		{
			this.InjectorPosition = InjectorPositionDefault;
		}

		#endregion

		#region Public Properties

		[Unit("Attribute_Unit_Injector_Position")]
		[Name("Attribute_Name_Method_Injector_Position")]
		[Description("Position")]
		[DefaultValue(InjectorPositionDefault)]
		[Limit(InjectorPositionMin, InjectorPositionMax)]
		[Formatting(1)]
		public int InjectorPosition { get; set; }

		#endregion

		/// <summary>
		/// The position is read back from the DefaultValue attribute by name. Active and
		/// PartOfTimeProgram keep the base constructor's false, although their attributes give
		/// true.
		/// </summary>
		public static InjectorDataObject GetDefaultModule()
		{
			InjectorDataObject dataObject = new InjectorDataObject()
			{
				InjectorPosition = GetDefault<int>("InjectorPosition"),
			};
			return dataObject;
		}
		/// <summary>
		/// Copies only the position; Active and PartOfTimeProgram are copied only through
		/// BaseDataObject.CopyFrom. A null argument throws NullReferenceException.
		/// </summary>
		public void CopyFrom(InjectorDataObject dataObject)
		{
			this.InjectorPosition = dataObject.InjectorPosition;
		}
	}
}
