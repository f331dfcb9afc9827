using System;

namespace Velvivel.IC.RCNet.Attributes
{
    /// <summary>
    /// Excludes a parameter value of a measurement property.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class ExcludeAttribute : System.Attribute
    {
        #region Constructors
        /// <summary>
        /// Creates a new exclude attribute.
        /// </summary>
        /// <param name="excludeValue">Value to exclude.</param>
        public ExcludeAttribute(int excludeValue)
        {
            // Only a single integer value can be excluded per property, since AllowMultiple is
            // false.
            ExcludeValue = excludeValue;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Value that may not be used.
        /// </summary>
        public int ExcludeValue { get; private set; }
        #endregion
    }
}
