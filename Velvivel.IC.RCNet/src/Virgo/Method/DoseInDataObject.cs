/*
 * Exposes Dose-In method settings as an XML-serializable pump data object with one DoseInData
 * property. The static constructor indexes this type's public instance properties by name in
 * PropertyInfos, and GetDefaultModule fills a new instance from the default DoseInData.
 */
using System.ComponentModel;
using System.Xml.Serialization;
using Velvivel.IC.RCNet.Attributes;
using Velvivel.IC.RCNet.Helper;
using Velvivel.IC.RCNet.Virgo.DoseIn;

namespace Velvivel.IC.RCNet.Virgo.Method
{
    [Description("Dose-In")]
    [XmlRoot("DoseInDataObject")]
    [XmlType("DoseInDataObject")]
    public class DoseInDataObject : PumpDataObject
    {
        static DoseInDataObject()
        {
            // Creates PropertyInfos only when nothing has yet, so entries already present are
            // kept.
            if (PropertyInfos == null)
            {
                PropertyInfos = new System.Collections.Generic.Dictionary<string, System.Reflection.PropertyInfo>();
            }

            foreach (var pinfo in typeof(DoseInDataObject).GetPublicInstProperties())
            {
                // Add throws on a name already present, which fails this type's initialization.
                PropertyInfos.Add(pinfo.Name, pinfo);
            }
        }

        /// <summary>
        ///     DoseIn settings.
        /// </summary>
        [Name("Attribute_Name_Method_DoseInData")]
        public DoseInData DoseInData { get; set; }

        /// <summary>
        /// Because of new, this hides the base method only when called through DoseInDataObject.
        /// </summary>
        public new static DoseInDataObject GetDefaultModule()
        {
            return new DoseInDataObject
            {
                DoseInData = GetDefault<DoseInData>("DoseInData")
            };
        }

        public void CopyFrom(DoseInDataObject dataObject)
        {
            DoseInData = dataObject.DoseInData;
        }
    }
}
