/*
 * Adds cooling settings to BaseDataObject: an on flag, a target temperature limited to 4..22 with
 * default 20, and a wait-for-stable-temperature flag. A static constructor registers the
 * properties so the base class can read their DefaultValue and Limit attributes by name, both for
 * defaults and for ValidateValueFromGUI.
 */
using System.Reflection;
using Velvivel.IC.RCNet.Attributes;
using Velvivel.IC.RCNet.Helper;
using System.Xml.Serialization;
using System.Xml;

namespace Velvivel.IC.RCNet.Alias
{
    [System.ComponentModel.Description("Cooling")]
    [XmlRoot("CoolingDataObject")]
    [XmlType("CoolingDataObject")]
    public class CoolingDataObject : BaseDataObject
    {
        /// <summary>
        /// Used by both the constructor and the DefaultValue attribute, so the two agree at 20.
        /// </summary>
        private const int TemperatureDefault = 20;
        private const int TemperatureMax = 22;
        private const int TemperatureMin = 4;

        /// <summary>
        /// Keys are bare names, so these property names must not clash with any other registered
        /// class.
        /// </summary>
        static CoolingDataObject()
        {
            if (PropertyInfos == null)
            {
                PropertyInfos = new System.Collections.Generic.Dictionary<string, PropertyInfo>();
            }

            foreach (var item in typeof(CoolingDataObject).GetPublicInstProperties())
            {
                PropertyInfos.Add(item.Name, item);
            }
        }

        public CoolingDataObject()
        {
            CoolingOn = false;
            CoolingTemperature = TemperatureDefault;
            CoolingWaitForStableTemp = false;
        }
       
        #region Properties
  
        [Name("Attribute_Name_Method_Cooling_On")]
        [System.ComponentModel.Description("On")]
        [DefaultValue(false)]
        public bool CoolingOn { get; set; }

        /// <summary>
        /// ValidateValueFromGUI with TypeValue.Integer checks against this limit; for example, 23
        /// fails with "Valid range is 4 to 22". With TypeValue.Float, the min and max text can only
        /// narrow it.
        /// </summary>
        [Unit("Attribute_Unit_DegreeCelcius")]
        [Name("Attribute_Name_Method_Cooling_Temperature")]
        [System.ComponentModel.Description("Temperature")]
        [DefaultValue(TemperatureDefault)]
        [Limit(TemperatureMin, TemperatureMax)]
        [Formatting(1, 0)]
        public int CoolingTemperature { get; set; }

        [Name("Attribute_Name_Method_CoolingWaitForStableTemp")]
        [System.ComponentModel.Description("Wait for Stable Temperature")]
        [DefaultValue(false)]
        public bool CoolingWaitForStableTemp { get; set; }

        #endregion

        /// <summary>
        /// The three values come from their attributes; the base flags keep the constructor's
        /// false.
        /// </summary>
        public static CoolingDataObject GetDefaultModule()
        {
            return new CoolingDataObject
            {
                CoolingOn = GetDefault<bool>("CoolingOn"),
                CoolingTemperature = GetDefault<int>("CoolingTemperature"),
                CoolingWaitForStableTemp = GetDefault<bool>("CoolingWaitForStableTemp")
            };
        }

        /// <summary>
        /// Copies only the three cooling values, not Active or PartOfTimeProgram.
        /// </summary>
        public void CopyFrom(CoolingDataObject dataObject)
        {
            CoolingOn = dataObject.CoolingOn;
            CoolingTemperature = dataObject.CoolingTemperature;
            CoolingWaitForStableTemp = dataObject.CoolingWaitForStableTemp;
        }       
    }
}
