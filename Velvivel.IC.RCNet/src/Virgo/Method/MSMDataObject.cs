/*
 * Holds auto-step settings: whether auto-stepping is on and its interval in minutes. The default
 * and range come from constants shared by the constructor and the attributes. The static
 * constructor adds this type's public instance properties to the shared PropertyInfos lookup by
 * name. GetDefaultModule rebuilds an instance from the declared defaults, and CopyFrom copies both
 * values.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Reflection;
using Velvivel.IC.Method;
using Velvivel.IC.RCNet.Attributes;
using Velvivel.IC.RCNet.Helper;
using DefaultValueAttribute = Velvivel.IC.RCNet.Attributes.DefaultValueAttribute;

namespace Velvivel.IC.RCNet.Virgo.Method
{
    [Description("MSM")]
    [XmlRoot("MSMDataObject")]
    [XmlType("MSMDataObject")]
    public class MSMDataObject : BaseDataObject
    {
        #region Constants

        /// <summary>
        /// These constants feed both the constructor and the DefaultValue and Limit attributes.
        /// Changing one changes the initial value and the declared range together: 1 to 10000
        /// minutes, default 10.
        /// </summary>
        private const int MSMAutoStepIntervalDefault = 10; //[min]
        private const int MSMAutoStepIntervalMax = 10000; //[min]
        private const int MSMAutoStepIntervalMin = 1; //[min]

        #endregion  Constants

        #region Constructors and Destructors

        static MSMDataObject()
        {
            if (PropertyInfos == null)
            {
                PropertyInfos = new Dictionary<string, PropertyInfo>();
            }
            foreach (var pi in typeof(MSMDataObject).GetPublicInstProperties())
            {
                PropertyInfos.Add(pi.Name, pi);
            }
        }

        /// <summary>
        /// Auto-stepping starts on with a 10 minute interval. These values must agree with the
        /// attributes, because GetDefaultModule reads the attributes instead.
        /// </summary>
        public MSMDataObject()
        {
            this.MSMAutoStep = true;
            this.MSMAutoStepInterval = MSMAutoStepIntervalDefault;
        }
        #endregion Constructors and Destructors 
        #region Public Properties
        [Name("Attribute_Name_Method_MSM_AutoStepping")]
        [Description("On")]
        [DefaultValue(true)]
        public bool MSMAutoStep { get; set; }

        /// <summary>
        /// The bounds are declared here as attributes. Nothing in this type checks them when the
        /// property is set.
        /// </summary>
        [Unit("Attribute_Unit_MSM_AutoStep_Interval")]
        [Name("Attribute_Name_Method_MSM_AutoStep_Interval")]
        [Description("Interval")]
        [DefaultValue(MSMAutoStepIntervalDefault)]
        [Limit(MSMAutoStepIntervalMin, MSMAutoStepIntervalMax)]
        [Formatting(1)]
        public int MSMAutoStepInterval { get; set; }

        #endregion
        #region Public Methods
        /// <summary>
        /// The initializer runs after the constructor and overwrites its values with defaults
        /// looked up by property name. The strings must match the registered property names.
        /// </summary>
        public static MSMDataObject GetDefaultModule()
        {
            return new MSMDataObject()
            {       
                MSMAutoStepInterval = BaseDataObject.GetDefault<int>("MSMAutoStepInterval"),
                MSMAutoStep = BaseDataObject.GetDefault<bool>("MSMAutoStep")
            };
        }

        /// <summary>
        /// Both settings are value types, so the two objects stay independent afterwards. A null
        /// argument throws NullReferenceException.
        /// </summary>
        public void CopyFrom(MSMDataObject dataObject)
        {
            this.MSMAutoStepInterval = dataObject.MSMAutoStepInterval;
            this.MSMAutoStep = dataObject.MSMAutoStep;
        }
        #endregion Public Methods
    }

   
}
