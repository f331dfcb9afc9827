/*
 * Holds the on/off state and signed rate of the peristaltic pump as a BaseDataObject module, the
 * type stored in MethodDataObject.PeristalticPump. The static constructor records this type's
 * public instance properties by name in PropertyInfos, where GetDefault and attribute lookups find
 * PerPumpOn and PerPumpRate. The Limit attribute allows rates from -15 to 15, with 1 as the
 * default.
 */
using Velvivel.IC.RCNet.Attributes;
using Velvivel.IC.RCNet.Helper;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Xml.Serialization;
using DefaultValueAttribute = Velvivel.IC.RCNet.Attributes.DefaultValueAttribute;

namespace Velvivel.IC.RCNet.Flamingo
{
    /// <summary>
    /// Description of PerPumpDataObject.
    /// </summary>
    [Description("Peristaltic Pump")]
    [XmlRoot("PerPumpDataObject")]
    [XmlType("PerPumpDataObject")]
    public class PerPumpDataObject : BaseDataObject
    {
        #region Fields (3)

        /// <summary>
        /// Default rate used by both the constructor and the DefaultValue attribute, so both give
        /// 1.
        /// </summary>
        private const int PerPumpRateC = 1;
        private const int PerPumpRateMaxC = 15;
        /// <summary>
        /// The minimum is the negated maximum, -15.
        /// </summary>
        private const int PerPumpRateMinC = -PerPumpRateMaxC;

        #endregion Fields

        #region Constructors (2)

        static PerPumpDataObject()
        {
            // Created only while still null, so existing entries are kept; Add throws on a name
            // already present.
            if (PropertyInfos == null)
            {
                PropertyInfos = new Dictionary<string, PropertyInfo>();
            }

            foreach (PropertyInfo p in VelvivelDriverExtensions.GetPublicInstProperties(typeof(PerPumpDataObject)))
            {
                PropertyInfos.Add(p.Name, p);
            }
        }

        public PerPumpDataObject()
        {
            PerPumpOn = false;
            PerPumpRate = PerPumpRateC;
        }

        #endregion Constructors

        #region Properties (2)

        [Name("Attribute_Name_Method_PerPump_On")]
        [Description("On")]
        [DefaultValue(false)]
        public bool PerPumpOn { get; set; }

        /// <summary>
        /// Valid values: -15..15
        /// </summary>
        [Name("Attribute_Name_Method_PerPump_Rate")]
        [Description("Rate")]
        [DefaultValue(PerPumpRateC)]
        [Limit(PerPumpRateMinC, PerPumpRateMaxC)]
        [Formatting(1, 0)]
        public int PerPumpRate { get; set; }

        #endregion Properties

        #region Methods (2)

        public static PerPumpDataObject GetDefaultModule()
        {
            return (new PerPumpDataObject()
            {
                PerPumpOn = GetDefault<bool>("PerPumpOn"),
                PerPumpRate = GetDefault<int>("PerPumpRate"),
            }
                    );
        }

        /// <summary>
        /// Copies both values; a null dataObject throws.
        /// </summary>
        public void CopyFrom(PerPumpDataObject dataObject)
        {
            PerPumpOn = dataObject.PerPumpOn;
            PerPumpRate = dataObject.PerPumpRate;
        }


        #endregion Methods
    }
}
