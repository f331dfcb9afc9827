/*
 * Holds Regeneration method settings as an XML-serializable MSM data object with one
 * RegenerationData property. Its static constructor adds every public instance property to the
 * shared PropertyInfos map by name. GetDefaultModule builds an instance from the default
 * RegenerationData, and CopyFrom takes over another object's settings.
 */
using System.ComponentModel;
using System.Xml.Serialization;
using Velvivel.IC.RCNet.Attributes;
using Velvivel.IC.RCNet.Helper;
using Velvivel.IC.RCNet.Virgo.Regeneration;

namespace Velvivel.IC.RCNet.Virgo.Method
{
    [Description("Regeneration")]
    [XmlRoot("RegenerationDataObject")]
    [XmlType("RegenerationDataObject")]
    public class RegenerationDataObject : MSMDataObject
    {
        static RegenerationDataObject()
        {
            // The map is created here only if no earlier initializer has created it.
            if (PropertyInfos == null)
            {
                PropertyInfos = new System.Collections.Generic.Dictionary<string, System.Reflection.PropertyInfo>();
            }

            foreach (var pinfo in typeof(RegenerationDataObject).GetPublicInstProperties())
            {
                // Add throws if the name is already a key, so names must be new.
                PropertyInfos.Add(pinfo.Name, pinfo);
            }
        }

        /// <summary>
        ///     Regeneration settings.
        /// </summary>
        [Name("Attribute_Name_Method_RegenerationData")]
        public RegenerationData RegenerationData { get; set; }

        public new static RegenerationDataObject GetDefaultModule()
        {
            return new RegenerationDataObject
            {
                RegenerationData = GetDefault<RegenerationData>("RegenerationData")
            };
        }

        /// <summary>
        /// Copies only RegenerationData, and a null dataObject throws NullReferenceException.
        /// </summary>
        public void CopyFrom(RegenerationDataObject dataObject)
        {
            RegenerationData = dataObject.RegenerationData;
        }
    }
}
