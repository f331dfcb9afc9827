using System.Runtime.InteropServices;


namespace Agilent.RapidControl.DataInterfaces
{
    /// <summary>
    /// COM object interface to support the definition of additional monitoring spectral trace information.
    /// </summary>
    [ComVisible(true), Guid("86E95FE1-29E3-4980-9643-FFDAF6D85B8F"), 
    InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IRC3DSpectraMonitorTraceDataInfo : IRCMonitorTraceDataInfo
    {
        /// <summary>
        /// Defines the X-Axis label
        /// </summary>
        string XAxisTitle
        {
            // Every member here has a setter, so the driver fills in this structure before handing
            // it back through an out parameter.
            set;
            get;
        }

        /// <summary>
        /// Exponential factor to convert true X values to proper exponent value for plot display
        /// </summary>
        double XAxisMult
        {
            // Multiplies the true X values for plot display only; for example 1000 turns a value
            // of 0.5 into 500 on the axis.
            set;
            get;
        }

        /// <summary>
        /// Defines the Z-Axis label
        /// </summary>
        string ZAxisTitle
        {
            // Label only; the Z values come from the data array, not from this property.
            set;
            get;
        }

        /// <summary>
        /// Used by driver to determine the data type for 'DataZ'. 
        /// Currently only supported data type is 'IRCMonitoringSpectra'. //in the future if other types
        /// are supported a union of all three types will be supported and parsed based on the data type at runtime.
        /// </summary>
        Agilent.RapidControl.Types.E3DMonitorTraceDataType DataType
        {
            // Only IRCMonitoringSpectra is accepted as a data type for now, so the data returned
            // must match it.
            set;
            get;
        }

        /// <summary>
        /// Array of Annotation containers
        /// </summary>
        IRCValueAnnotationBase[] Annotations
        {
            // Annotations may be empty when there is nothing to mark on the plot.
            set;
            get;
        }
    }
}
