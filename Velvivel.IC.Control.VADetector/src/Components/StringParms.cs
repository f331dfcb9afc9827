/*
 * Holds a string parameter value along with virtual descriptors. By default these report no
 * description, no accepted values, no suppliers, a required status and an empty default. Helpers
 * also exposes the invariant culture under a short name.
 */
using System.Globalization;

namespace Velvivel.IC.Control.VADetector.Components
{
    public class StringParam
    {
        private string p;

        public StringParam(string p)
        {
            this.p = p;
        }

        public virtual string value()
        {
            // Returns the string given to the constructor unchanged, null included.
            return p;
        }

        public virtual string description()
        {
            return string.Empty;
        }

        public virtual string[] accepts()
        {
            // A new empty array is returned on every call, so changing it does not affect later
            // calls.
            return new string[0];
        }

        public virtual string acceptsSupplier()
        {
            return string.Empty;
        }

        public virtual bool optional()
        {
            // A parameter counts as required unless a subclass overrides this to return true.
            return false;
        }

        public virtual string defaultValue()
        {
            return string.Empty;
        }

        public virtual string defaultValueSupplier()
        {
            return string.Empty;
        }
    }

    /// <summary>A set of static helpers.</summary>
    internal class Helpers
    {
        /// <summary>
        /// Equivalent to <see cref="CultureInfo.InvariantCulture"/>.<br/>
        /// Is more than an alias: Encapsulation, namespace alias avoidance (!), code savings...
        /// </summary>
        public static readonly CultureInfo InvariantCulture = CultureInfo.InvariantCulture;

    }

}
