using System;

namespace Velvivel.IC.RCNet.Attributes
{
    /// <summary>
    /// Describes properties of the default value of a measurement property.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class DefaultValueAttribute : System.Attribute
    {
        #region Constructors
        /// <summary>
        /// Creates a new default value attribute.
        /// </summary>
        /// <param name="defaultValue">Default value.</param>
        public DefaultValueAttribute(int defaultValue)
        {
            // Default is stored boxed as object, so readers must cast to the type of the
            // constructor that was used (int, double, bool or string).
            Default = defaultValue;
        }
        /// <summary>
        /// Creates a new default value attribute.
        /// </summary>
        /// <param name="defaultValue">Default value.</param>
        public DefaultValueAttribute(double defaultValue)
        {
            // A double default stays a boxed double; casting it to int later throws, so match the
            // declared property type.
            Default = defaultValue;
        }
        /// <summary>
        /// Creates a new default value attribute.
        /// </summary>
        /// <param name="defaultValue">Default value.</param>
        public DefaultValueAttribute(bool defaultValue)
        {
            Default = defaultValue;
        }
        /// <summary>
        /// Creates a new default value attribute.
        /// </summary>
        /// <param name="defaultValue">Default value.</param>
        public DefaultValueAttribute(string defaultValue)
        {
            // A null string is accepted here and yields a null Default, which cannot be told apart
            // from an unset value.
            Default = defaultValue;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Default value.
        /// </summary>
        public object Default { get; private set; }
        #endregion
    }
}
