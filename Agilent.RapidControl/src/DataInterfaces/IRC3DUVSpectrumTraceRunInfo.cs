using System;
using System.Runtime.InteropServices;

namespace Agilent.RapidControl.DataInterfaces
{
    /// <summary>
    /// Defines the tagged structure for returning additional aux trace information.
    /// </summary>
    [ComVisible(true), Guid("146EC93C-96D4-454a-B190-AA3B806FAF69"), 
    InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IRC3DUVSpectrumTraceRunInfo : Agilent.RapidControl.DataInterfaces.IRCUVSpectrumTraceRunInfo, Agilent.RapidControl.DataInterfaces.IRCTraceRunInfoBase
    {
        /// <summary>
        /// The UV fixed-wavelength spectral report as an array of IRCSpectrum objects, each 
        ///   representing the summed absorbance for a single wavelength interval.  
        /// If XAxisMult equals 1, values are AU.  
        /// If XAxisMult equals 1000, values are mAU.  
        /// If XAxisMult equals 1x10^6, values are uAU.  
        /// </summary>
        string XAxisTitle
        {
            // Label for the time axis of the spectra; the AU scaling text in the summary applies
            // to the slice values.
            set;
            get;
        }

        ///<summary>
        ///   X-axis exponential factor to be applied when plotting the UVSpectra data.  
        /// If XAxisMult equals 1, values are minutes.  
        /// If XAxisMult equals 60, values are hours.  
        /// </summary>
        double XAxisMult
        {
            // Divisor of 60 gives hours, so a point at 90 minutes plots at 1.5; a value of 1
            // leaves minutes unchanged.
            set;
            get;
        }

        ///<summary>
        ///   Z-axis exponential factor to be applied when plotting the SliceAxis data.  
        /// </summary>
        string SliceAxisTitle
        {
            // Despite its summary, this is the text label for the slice axis, not a factor.
            set;
            get;
        }

        /// <summary>
        /// Z-axis exponential factor to be applied when plotting the SliceAxis data.  
        /// </summary>
        double SliceAxisMult
        {
            // Scales slice values for plotting; 1000 turns AU into mAU, so 0.004 AU plots as 4.
            set;
            get;
        }
    }
}
