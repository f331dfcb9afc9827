using System;
using System.Runtime.InteropServices;

namespace Agilent.RapidControl.DataInterfaces
{
    /// <summary>
    /// peak status 
    /// </summary>
    [ComVisible(true), Guid("C1EFDB2D-45FA-4235-93A2-076448F01536")]
    public enum EPeakStatus
    {
        /// <summary>
        /// Upslope inflection point 
        /// </summary>
        Inflection_point_upslope = 4, 
        /// <summary>
        /// Downslope inflection point 
        /// </summary>
        Inflection_point_downslope = 6, 
        /// <summary>
        /// Begin of peak 
        /// </summary>
        Begin_of_peak = 9, 
        /// <summary>
        /// Top of the peak 
        /// </summary>
        Top_of_peak = 10, 
        /// <summary>
        /// Valley
        /// </summary>
        Valley = 13, 
        /// <summary>
        /// End of the peak 
        /// </summary>
        End_of_peak = 14, 
        /// <summary>
        /// Unknown peak 
        /// </summary>
        Unknown = 15, 
        /// <summary>
        /// Force the baseline 
        /// </summary>
        Force_baseline = 16, 
        /// <summary>
        /// Periodic signal point 
        /// </summary>
        Periodic = 80, 
        /// <summary>
        /// Unexpected Signal 
        /// </summary>
        All_in_peak = 81
    }
}
