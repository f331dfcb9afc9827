using System;

namespace Velvivel.IC.RCNet.Attributes
{
    /// <summary>
    /// Limits the range of valid values for a measurement property.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class LimitAttribute : System.Attribute
    {
        #region Constructors
        /// <summary>
        /// Creates a new integer limit attribute.
        /// </summary>
        /// <param name="min">Minimum value.</param>
        /// <param name="max">Maximum value.</param>
        public LimitAttribute(int min, int max)
        {
            // Limits are boxed as int here and as double in the other constructor, so comparisons
            // must unbox to the matching type.
            MinValue = min;
            MaxValue = max;
        }
        /// <summary>
        /// Creates a new floating point limit attribute.
        /// </summary>
        /// <param name="min">Minimum value.</param>
        /// <param name="max">Maximum value.</param>
        public LimitAttribute(double min, double max)
        {
            // Neither constructor checks that min does not exceed max.
            MinValue = min;
            MaxValue = max;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Minimum value of the range.
        /// </summary>
        public object MinValue { get; private set; }
        /// <summary>
        /// Maximum value of the range.
        /// </summary>
        public object MaxValue { get; private set; }
        #endregion
    }
}
