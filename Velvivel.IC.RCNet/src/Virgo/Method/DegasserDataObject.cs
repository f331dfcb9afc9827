/*
 * Holds one on/off flag for the degasser, which defaults to true in both the constructor and its
 * DefaultValue attribute. The class's public properties are registered in the shared PropertyInfos
 * dictionary, so GetDefaultModule can read that default by name.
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

	[Description("Degasser")]
	[XmlRoot("DegasserDataObject")]
	[XmlType("DegasserDataObject")]
	public class DegasserDataObject : BaseDataObject
	{
		#region Constructors and Destructors

		/// <summary>
		/// Calling the inherited GetDefault does not run this constructor. "DegasserOn" is found
		/// only after this type has been used; before that, GetDefault returns false.
		/// </summary>
		static DegasserDataObject()
		{
			if (BaseDataObject.PropertyInfos == null)
				BaseDataObject.PropertyInfos = new Dictionary<string, PropertyInfo>();
			foreach (var pi in typeof(DegasserDataObject).GetPublicInstProperties())
			{
				BaseDataObject.PropertyInfos.Add(pi.Name, pi);
			}
		}
		public DegasserDataObject()
		{
			this.DegasserOn = true;
		}

		#endregion

		#region Public Properties

		[Name("Attribute_Name_Method_Degasser_On")]
		[Description("On")]
		[DefaultValue(true)]
		public bool DegasserOn { get; set; }

		#endregion

		public static DegasserDataObject GetDefaultModule()
		{
			DegasserDataObject degasserDataObject = new DegasserDataObject()
			{
				DegasserOn = GetDefault<bool>("DegasserOn"),
			};
			return degasserDataObject;
		}
		public void CopyFrom(DegasserDataObject dataObject)
		{
			this.DegasserOn = dataObject.DegasserOn;
		}
	}
}
