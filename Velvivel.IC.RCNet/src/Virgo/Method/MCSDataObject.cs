/*
 * Holds a single on flag for the MCS module, true by default. The static constructor registers the
 * class's public properties in the shared PropertyInfos dictionary so GetDefaultModule can read
 * that default by name.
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

	[Description("MCS")]
	[XmlRoot("MCSDataObject")]
	[XmlType("MCSDataObject")]
	public class MCSDataObject : BaseDataObject
	{
		#region Constructors and Destructors

		static MCSDataObject()
		{
			if (BaseDataObject.PropertyInfos == null)
				BaseDataObject.PropertyInfos = new Dictionary<string, PropertyInfo>();
			foreach (var pi in typeof(MCSDataObject).GetPublicInstProperties())
			{
				BaseDataObject.PropertyInfos.Add(pi.Name, pi);
			}
		}
		public MCSDataObject()
		{
			this.MCSOn = true;
		}

		#endregion

		#region Public Properties

		[Name("Attribute_Name_Method_MCS_On")]
		[Description("On")]
		[DefaultValue(true)]
		public bool MCSOn { get; set; }

		#endregion

		/// <summary>
		/// Only MCSOn is taken from its attribute. Active and PartOfTimeProgram remain false from
		/// the base constructor, although their attributes give true.
		/// </summary>
		public static MCSDataObject GetDefaultModule()
		{
			MCSDataObject mcsDataObject = new MCSDataObject()
			{
				MCSOn = GetDefault<bool>("MCSOn"),
			};
			return mcsDataObject;
		}
		public void CopyFrom(MCSDataObject dataObject)
		{
			this.MCSOn = dataObject.MCSOn;
		}
	}
}
