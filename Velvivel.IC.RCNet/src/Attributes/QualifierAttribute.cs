using System;

namespace Velvivel.IC.RCNet.Attributes
{
    /// <summary>
    /// Describes the mandantory state of a qualifier property.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class QualifierAttribute : System.Attribute
    {
        /// <summary>
        /// Creates a new qualifier attribute.
        /// </summary>
        /// <param name="optional">True if the qualifier is optional, or else false. Defaults to false.</param>
        /// <param name="unique">True if the qualifier needs to be unique. Defaults to true.</param>
        public QualifierAttribute(bool optional = false, bool unique = true)
        {
            // The defaults give a mandatory, unique qualifier when the attribute is applied
            // without arguments.
            Optional = optional;
            Unique = unique;
        }

        #region Properties
        /// <summary>
        /// True if the qualifier is optional.
        /// </summary>
        public bool Optional { get; private set; }
        /// <summary>
        /// True if the qualifier needs to be unique.
        /// </summary>
        public bool Unique { get; private set; }
        #endregion
    }
}
