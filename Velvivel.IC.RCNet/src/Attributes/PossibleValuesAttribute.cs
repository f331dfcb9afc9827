using System;
using System.Collections.Generic;
using System.Linq;
using Velvivel.IC.RCNet.Helper;

namespace Velvivel.IC.RCNet.Attributes
{
    /// <summary>
    /// Describes the list of valid values for a measurement property.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class PossibleValuesAttribute : System.Attribute
    {
        /// <summary>
        /// Stored as a list of boxed values so the int, double and string constructors can share
        /// one storage.
        /// </summary>
        private List<object> possibleValues = new List<object>();

        #region Constructors

        /// <summary>
        /// Creates a new integer possible values attribute.
        /// </summary>
        /// <param name="possibleValues">All valid values for the measurement property.</param>
        public PossibleValuesAttribute(int[] possibleValues)
        {
            // Each element is boxed as int; compare against these values using int, not double.
            this.possibleValues.AddRange(VelvivelDriverExtensions.ArrayToObjArray(possibleValues));
        }
        /// <summary>
        /// Creates a new floating point possible values attribute.
        /// </summary>
        /// <param name="possibleValues">All valid values for the measurement property.</param>
        public PossibleValuesAttribute(double[] possibleValues)
        {
            this.possibleValues.AddRange(VelvivelDriverExtensions.ArrayToObjArray(possibleValues));
        }
        /// <summary>
        /// Creates a new string possible values attribute.
        /// </summary>
        /// <param name="possibleValues">All valid values for the measurement property.</param>
        public PossibleValuesAttribute(string[] possibleValues, char[] delimiter = null)
        {
            // Only the string constructor sets Delimiter, defaulting to a semicolon; for int and
            // double lists it stays null.
            Delimiter = delimiter ?? ";".ToCharArray();
            this.possibleValues.AddRange(VelvivelDriverExtensions.ArrayToObjArray(possibleValues));
        }
        #endregion

        #region Properties
        /// <summary>
        /// Get the possible values.
        /// </summary>
        public object[] PossibleValues
        {
            get
            {
                // A new array is returned on each call, so callers cannot alter the stored list
                // through it.
                return possibleValues.ToArray();
            }
        }
        /// <summary>
        /// Delimiter.
        /// </summary>
        public char[] Delimiter { get; private set; }
        #endregion
    }
}
