/*
 * Holds the on/off state and signed rate of the stirrer as a BaseDataObject module, the type
 * stored in MethodDataObject.Stirrer. Its static constructor adds the public instance properties
 * of this type by name to PropertyInfos, so GetDefaultModule can read the defaults of StirrerOn
 * and StirrerRate through GetDefault. Rates may range from -15 to 15 according to the Limit
 * attribute, and start at 1.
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
    /// Description of StirrerDataObject.
    /// </summary>
    [Description("Stirrer")]
    [XmlRoot("StirrerDataObject")]
    [XmlType("StirrerDataObject")]
    public class StirrerDataObject : BaseDataObject
    {
        #region Fields (3)

        /// <summary>
        /// Shared by the constructor and the DefaultValue attribute, so a new object and
        /// GetDefaultModule agree on a rate of 1.
        /// </summary>
        private const int StirrerRateC = 1;
        private const int StirrerRateMaxC = 15;
        /// <summary>
        /// Negating the maximum gives the lower limit of -15.
        /// </summary>
        private const int StirrerRateMinC = -StirrerRateMaxC;

        #endregion Fields

        #region Constructors (2)

        static StirrerDataObject()
        {
            // The dictionary is created only if it is still null; Add throws when a property name
            // is already in it.
            if (PropertyInfos == null)
            {
                PropertyInfos = new Dictionary<string, PropertyInfo>();
            }

            foreach (PropertyInfo p in VelvivelDriverExtensions.GetPublicInstProperties(typeof(StirrerDataObject)))
            {
                PropertyInfos.Add(p.Name, p);
            }
        }

        public StirrerDataObject()
        {
            StirrerOn = false;
            StirrerRate = StirrerRateC;
        }

        #endregion Constructors

        #region Properties (2)

        [Name("Attribute_Name_Method_Stirrer_On")]
        [Description("On")]
        [DefaultValue(false)]
        public bool StirrerOn { get; set; }

        /// <summary>
        /// Valid values: -15..15
        /// </summary>
        [Name("Attribute_Name_Method_Stirrer_Rate")]
        [Description("Rate")]
        [DefaultValue(StirrerRateC)]
        [Limit(StirrerRateMinC, StirrerRateMaxC)]
        [Formatting(1, 0)]
        public int StirrerRate { get; set; }

        #endregion Properties

        #region Methods (2)

        public static StirrerDataObject GetDefaultModule()
        {

            return (new StirrerDataObject()
            {
                StirrerOn = GetDefault<bool>("StirrerOn"),
                StirrerRate = GetDefault<int>("StirrerRate"),
            }
                    );
        }

        /// <summary>
        /// Takes over on state and rate; throws on a null dataObject.
        /// </summary>
        public void CopyFrom(StirrerDataObject dataObject)
        {
            StirrerOn = dataObject.StirrerOn;
            StirrerRate = dataObject.StirrerRate;
        }
        #endregion Methods
    }
}
