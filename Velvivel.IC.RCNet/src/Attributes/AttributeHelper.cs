using System;
using System.Reflection;
using System.Linq;

namespace Velvivel.IC.RCNet.Attributes
{
    /// <summary>
    /// Helper for handling RCNet attributes.
    /// Converted to a static class since an extension method is used.
    /// </summary>
    static class AttributeHelper
    {
        /// <summary>
        /// Tries to get a custom attribute from an attribute provider.
        /// </summary>
        /// <typeparam name="P">Attribute provider.</typeparam>
        /// <typeparam name="T">Attribute type.</typeparam>
        /// <param name="attributeProvider">Attribute provider.</param>
        /// <param name="attribute">Return value for attribute.</param>
        /// <returns>True if the attribute was found, or else false.</returns>
        public static bool GetCustomAttribute<P, T>(this P attributeProvider, out T attribute) where P : ICustomAttributeProvider where T : Attribute
        {
            // Passing true also searches inherited attributes, so a base-class declaration
            // satisfies the lookup.
            object[] attributes = attributeProvider.GetCustomAttributes(typeof(T), true);
            // Only the first match is returned; with AllowMultiple false on these attributes there
            // is at most one per member anyway.
            if (attributes.Length > 0) attribute = (T)attributes[0];
            else attribute = null;
            // Returns false and sets attribute to null when nothing matches, so callers must check
            // the result before using the out value.
            return (attribute != null);
        }

        /// <summary>
        /// Tries to check whether an custom attritue has been defined.
        /// </summary>
        /// <typeparam name="P">Attribute provider.</typeparam>
        /// <param name="attributeProvider">Attribute provider.</param>
        /// <param name="attribute">Attribute provide.</param>
        /// <returns>True if the attribut has been defined, otherwise false.</returns>
        public static bool HasCustomAttribute<P>(this P attributeProvider, Type attribute) where P : ICustomAttributeProvider
        {
            // Unlike GetCustomAttribute this does not instantiate the attribute, so it is the
            // cheaper check when only presence matters.
            return attributeProvider.IsDefined(attribute, true);
        }
    }
}
