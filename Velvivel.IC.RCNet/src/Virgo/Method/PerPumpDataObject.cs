/*
 * Holds peristaltic pump settings: an on/off switch and an integer rate. The rate's default,
 * bounds and excluded value are declared as attributes. The static constructor adds this type's
 * public instance properties to the shared PropertyInfos lookup. The constructor sets the pump off
 * at rate 1, GetDefaultModule rebuilds these values from the declared defaults, and CopyFrom
 * copies both fields.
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
    [Description("Peristaltic Pump")]
    [XmlRoot("PerPumpDataObject")]
    [XmlType("PerPumpDataObject")]
    public class PerPumpDataObject : BaseDataObject
    {
        #region Constants

        /// <summary>
        /// The excluded value 0 lies inside the limit range -7 to 7, leaving -7..-1 and 1..7 as
        /// declared valid rates. The default of 1 is one of them.
        /// </summary>
        private const int PerPumpRateDefault = 1;
        private const int PerPumpRateExcludeValue = 0;
        private const int PerPumpRateMax = 7; //[1/min]
        private const int PerPumpRateMin = -7; //[1/min]

        #endregion  Constants

        #region Constructors and Destructors

        static PerPumpDataObject()
        {
            if (PropertyInfos == null)
            {
                PropertyInfos = new Dictionary<string, PropertyInfo>();
            }
            foreach (var pi in typeof(PerPumpDataObject).GetPublicInstProperties())
            {
                PropertyInfos.Add(pi.Name, pi);
            }
        }

        /// <summary>
        /// Must agree with the DefaultValue attributes, because GetDefaultModule reads those
        /// instead of these assignments.
        /// </summary>
        public PerPumpDataObject()
        {
            this.PerPumpOn = false;
            this.PerPumpRate = PerPumpRateDefault; 
        }
        #endregion Constructors and Destructors 
        #region Public Properties
  
        [Name("Attribute_Name_Method_PerPump_On")]
        [Description("On")]
        [DefaultValue(false)]
        public bool PerPumpOn { get; set; }

        /// <summary>
        /// Limit and Exclude only declare the rules. The setter accepts any int, including 0.
        /// </summary>
        [Name("Attribute_Name_Method_PerPump_Rate")]
        [Description("Rate")]
        [DefaultValue(PerPumpRateDefault)]
        [Limit(PerPumpRateMin, PerPumpRateMax)]
        [Exclude(PerPumpRateExcludeValue)]
        [Formatting(1, 0)]
        public int PerPumpRate { get; set; }


        #endregion
        #region Public Methods
        /// <summary>
        /// The initializer runs after the constructor and replaces both values with defaults looked
        /// up by property name.
        /// </summary>
        public static PerPumpDataObject GetDefaultModule()
        {
            return new PerPumpDataObject()
            {       
            	PerPumpOn = BaseDataObject.GetDefault<bool>("PerPumpOn"),
                PerPumpRate = BaseDataObject.GetDefault<int>("PerPumpRate")
            };
        }

        /// <summary>
        /// Both fields are value types, so the objects stay independent afterwards. A null argument
        /// throws NullReferenceException.
        /// </summary>
        public void CopyFrom(PerPumpDataObject dataObject)
        {
            this.PerPumpOn = dataObject.PerPumpOn;
            this.PerPumpRate = dataObject.PerPumpRate;
        }
        #endregion Public Methods
    }

    
}
