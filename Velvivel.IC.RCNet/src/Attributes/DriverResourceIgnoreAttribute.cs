using System;

namespace Velvivel.IC.RCNet.Attributes
{
    /// <summary>
    /// Describes a method that should not be treated as a command by the RapidControl resource builder.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property, AllowMultiple = false)]
    public class DriverResourceIgnoreAttribute : System.Attribute
    {
        #region Constructors
        /// <summary>
        /// Creates a new resource ignore attribute.
        /// </summary>
        public DriverResourceIgnoreAttribute()
        {
        }
        #endregion
    }
}
