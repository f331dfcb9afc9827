using System;
using System.Text;
using Velvivel.IC.RCNet.Properties;

namespace Velvivel.IC.RCNet.Attributes
{
    /// <summary>
    /// Describes the name of a property, an event or a command parameter for languages other than English.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Parameter, AllowMultiple = false)]
    public class NameAttribute : System.Attribute
    {
        #region Constructors
        /// <summary>
        /// Creates a new name attribute.
        /// </summary>
        /// <param name="resourceId">The resource-ID of a localized name string.</param>
        public NameAttribute(string resourceId)
        {
            // Resolved once, when the attribute is instantiated, using the current UI culture;
            // GetString yields null for an unknown resource ID.
            Name = Resource.ResourceManager.GetString(resourceId);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Localized name of a property, an event or a command parameter.
        /// </summary>
        public string Name { get; private set; }
        #endregion
    }
}
