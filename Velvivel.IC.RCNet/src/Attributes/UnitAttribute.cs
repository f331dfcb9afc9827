using System;
using System.Text;
using Velvivel.IC.RCNet.Properties;

namespace Velvivel.IC.RCNet.Attributes
{
    /// <summary>
    /// Describes the name of a properties unit.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class UnitAttribute : System.Attribute
    {
        #region Constructors
        /// <summary>
        /// Creates a new unit attribute.
        /// </summary>
        /// <param name="resourceId">The resource-ID of a localized unit string.</param>
        public UnitAttribute(string resourceId)
        {
            // Looked up once at construction; an unknown resource ID leaves Unit null.
            // AllowMultiple is not set here, so it defaults to false.
            Unit = Resource.ResourceManager.GetString(resourceId);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Localized unit of a property.
        /// </summary>
        public string Unit { get; private set; }
        #endregion
    }
}
