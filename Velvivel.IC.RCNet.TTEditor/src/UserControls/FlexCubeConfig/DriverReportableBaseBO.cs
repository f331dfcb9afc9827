#region Using directives

using System;
using System.Diagnostics.CodeAnalysis;
using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;

#endregion

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeConfig
{
	/// <summary>
	/// Base class for all reportable BO classes
	/// </summary>
	public abstract class DriverReportableBaseBO<TBORoot> : DriverBaseBO<TBORoot>, IGenericReportableBO
        where TBORoot : IBusinessObject, IReportableBusinessObjectRoot   
	{
        /// <summary>
        /// Gets the property name attribute value for the specified property name.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="value">The value of the property.</param>
        /// <param name="localizedName">Name of the localized.</param>
        /// <param name="formatString">String value, <i>value</i> can be created with.</param>
        /// <param name="bExcludeFromReport"><c>true</c> if the specified property name is not for report.</param>
        public abstract void GetReportPropertyAttributes(string propertyName, object value, string formatString, out string localizedName, out string localizedValue, out bool bExcludeFromReport);

        /// <summary>
        /// Gets the property name attribute value for the specified property name.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="localizedName">Name of the localized.</param>
        /// <param name="bExcludeFromReport">if set to <c>true</c> [b exclude from report].</param>
        public abstract void GetReportPropertyName(string propertyName, out string localizedName, out bool bExcludeFromReport);

        /// <summary>
        /// Gets the property name attribute value for the specified property name.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <returns>
        /// The value of the ReportPropertyNameAttribute associated with the
        /// given property name.
        /// </returns>
        public string GetPropertyName(string propertyName)
        {
            string localizedName;
            bool excludeFromReport;

            // Dots in property paths are replaced by underscores before the lookup, e.g.
            // "Pump.Flow" becomes "Pump_Flow".
            GetReportPropertyName(propertyName.Replace('.', '_'), out localizedName, out excludeFromReport);

            // Returns null for excluded properties, which makes audit texts for them lack a
            // parameter name rather than be skipped.
            return excludeFromReport ? null : localizedName;
        }


        /// <summary>
        /// Gets the report module attributes.
        /// </summary>
        /// <param name="moduleDisplayName">The module display name.</param>
        /// <param name="moduleType">The module type.</param>
	    public abstract void GetReportModuleAttributes(out string moduleDisplayName, out string moduleType);

	    /// <summary>
	    /// Creates the report.
	    /// </summary>
	    /// <param name="method">The BO.</param>
	    /// <returns>instance of Report instance</returns>
	    public virtual IReport CreateReport(TBORoot method)
        {
            // Passes this BO as the resource and attribute source together with the object to
            // report on.
            return ReportingEngine.CreateReport((IReportResourceSupport)this, method);
        }
        #region IGenericReportableBO members
        IReport IGenericReportableBO.CreateReport(IBusinessObject obj)
        {
            // The object must be a TBORoot, otherwise the cast throws InvalidCastException.
            return CreateReport((TBORoot)obj);
        }
        #endregion
        #region Implementation of IReportResourceSupport

        public IReport CreateReport(IReportResourceSupport businessObject)
        {
            return CreateReport((TBORoot)businessObject);
        }

        #endregion
    }
}
