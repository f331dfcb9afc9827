using System;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    /// <summary>
    /// Marks properties that the limit check (BOValidation), the error collection and the audit
    /// trail leave out, such as Root, Default and the limit objects.
    /// </summary>
    public class NoLimitCheckAttribute : Attribute
    {
        /// <summary>
        /// Enabled
        /// </summary>
        protected bool m_enabled;

        /// <summary>
        /// True if the property is left out of the limit check.
        /// </summary>
        public bool Enabled
        {
            get
            {
                return m_enabled;
            }
        }

        /// <summary>
        /// Ctor
        /// </summary>
        /// <param name="enabled">True if the property is not limit checked.</param>
        public NoLimitCheckAttribute(bool enabled)
        {
            m_enabled = enabled;
        }
    }
}
