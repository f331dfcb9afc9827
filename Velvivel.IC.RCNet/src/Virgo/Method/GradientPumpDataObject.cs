/*
 * Holds the gradient part of a pump method by adding a GradientData object to the inherited pump
 * settings. The static constructor adds this type's public instance properties to the shared
 * PropertyInfos lookup by name. GetDefaultModule builds an instance from declared defaults, and
 * CopyFrom takes another instance's gradient data.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Reflection;
using Velvivel.IC.Method;
using Velvivel.IC.RCNet.Attributes;
using Velvivel.IC.RCNet.Helper;
using Velvivel.IC.RCNet.Virgo.Gradient;

namespace Velvivel.IC.RCNet.Virgo.Method
{
    [Description("Gradient")]
    [XmlRoot("GradientPumpDataObject")]
    [XmlType("GradientPumpDataObject")]
    public class GradientPumpDataObject: PumpDataObject
    {
        #region Constructors and Destructors

        static GradientPumpDataObject()
        {
            // PropertyInfos is inherited and shared, so an earlier static constructor may already
            // have created it. Add throws ArgumentException for a name that is already present.
            if (PropertyInfos == null)
            {
                PropertyInfos = new Dictionary<string, PropertyInfo>();
            }
            foreach (var pi in typeof(GradientPumpDataObject).GetPublicInstProperties())
            {
                PropertyInfos.Add(pi.Name, pi);
            }
        }

        #endregion Constructors and Destructors 

        #region Public Properties
        [Name("Attribute_Name_Method_GradientData")]
        public GradientPumpData GradientData { get; set; }
        #endregion

        #region Public Methods
        /// <summary>
        /// Hides PumpDataObject.GetDefaultModule. Only GradientData is filled from the defaults
        /// lookup; the inherited pump values are whatever the constructors set.
        /// </summary>
        public static new GradientPumpDataObject GetDefaultModule()
        {
            return new GradientPumpDataObject()
            {
                GradientData = BaseDataObject.GetDefault<GradientPumpData>("GradientData")
            };
        }

        /// <summary>
        /// Only GradientData is assigned, so the inherited pump settings of this object stay as
        /// they were. A null argument throws NullReferenceException.
        /// </summary>
        public void CopyFrom(GradientPumpDataObject dataObject)
        {
            this.GradientData = dataObject.GradientData;
        }
        #endregion


    }
}
