/*
 * Adds a compressor on/off setting to BaseDataObject and registers its properties in the shared
 * name map from a static constructor, for attribute-based defaults and copying.
 */
using System.Reflection;
using Velvivel.IC.RCNet.Attributes;
using Velvivel.IC.RCNet.Helper;
using System.Xml.Serialization;

namespace Velvivel.IC.RCNet.Alias
{
    [System.ComponentModel.Description("Compressor")]
    [XmlRoot("CompressorDataObject")]
    [XmlType("CompressorDataObject")]
    public class CompressorDataObject : BaseDataObject
    {
        /// <summary>
        /// Runs before the first use of this type, such as GetDefaultModule, so "CompressorOn" is
        /// registered when GetDefault reads it.
        /// </summary>
        static CompressorDataObject()
        {
            if (PropertyInfos == null)
            {
                PropertyInfos = new System.Collections.Generic.Dictionary<string, PropertyInfo>();
            }

            foreach (var item in typeof(CompressorDataObject).GetPublicInstProperties())
            {
                PropertyInfos.Add(item.Name, item);
            }
        }

        public CompressorDataObject()
        {
            CompressorOn = false;
        }

        #region Properties

        [Name("Attribute_Name_Method_Compressor_On")]
        [System.ComponentModel.Description("On")]
        [DefaultValue(false)]
        public bool CompressorOn { get; set; }

        #endregion

        /// <summary>
        /// Only CompressorOn comes from its attribute; Active and PartOfTimeProgram keep the
        /// constructor's false.
        /// </summary>
        public static CompressorDataObject GetDefaultModule()
        {
            return new CompressorDataObject
            {
                CompressorOn = GetDefault<bool>("CompressorOn")
            };
        }

        /// <summary>
        /// Copies only CompressorOn; Active and PartOfTimeProgram are left unchanged.
        /// </summary>
        public void CopyFrom(CompressorDataObject dataObject)
        {
            CompressorOn = dataObject.CompressorOn;
        }
    }
}
