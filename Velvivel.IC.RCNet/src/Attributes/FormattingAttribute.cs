using System;

namespace Velvivel.IC.RCNet.Attributes
{
    /// <summary>
    /// Describes how to format a measurement property value.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class FormattingAttribute : System.Attribute
    {
        #region Constructors
        /// <summary>
        /// Creates a new integer formatting attribute.
        /// </summary>
        /// <param name="increment">Increment.</param>
        public FormattingAttribute(int increment)
        {
            // The integer form fixes DecimalPlaces at 0 but still stores the increment as a
            // double, e.g. 5 becomes 5.0.
            Increment = increment;
            DecimalPlaces = 0;
        }
        /// <summary>
        /// Creates a new floating point formatting attribute.
        /// </summary>
        /// <param name="increment">Increment.</param>
        /// <param name="decimalPlaces">Decimal places.</param>
        public FormattingAttribute(double increment, int decimalPlaces)
        {
            // No check ties decimalPlaces to the increment; for example increment 0.01 needs 2
            // decimal places to be shown exactly.
            Increment = increment;
            DecimalPlaces = decimalPlaces;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Increment.
        /// </summary>
        public double Increment { get; private set; }
        /// <summary>
        /// Decimal places.
        /// </summary>
        public int DecimalPlaces { get; private set; }
        #endregion
    }
}
