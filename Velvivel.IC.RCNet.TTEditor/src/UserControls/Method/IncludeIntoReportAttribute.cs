using System;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    /// <summary>
    /// In the sense of the current driver only attribute to exclude 
    /// properties from report.
    /// </summary>
    public class IncludeIntoReportAttribute : Attribute
    {
        /// <summary>
        /// Enabled
        /// </summary>
        protected bool m_enabled;
        
        /// <summary>
        /// Enabled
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
        /// <param name="enabled">True if included, false if not.</param>
        public IncludeIntoReportAttribute(bool enabled)
        {
            // The flag is fixed at construction; the attribute exposes no setter.
            m_enabled = enabled;
        }
    }
}
