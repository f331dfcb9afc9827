using System.Runtime.InteropServices;

namespace Agilent.RapidControl.DataInterfaces
{
    /// <summary>
    /// Defines the tagged structure for returning additional trace information.
    /// </summary>
    [ComVisible(true), Guid("EC51375A-3107-46f4-8B6D-25F5D5313E84"), 
    InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IRC3DUVSpectrumTraceInfo : Agilent.RapidControl.DataInterfaces.IRCUVSpectrumTraceInfo, Agilent.RapidControl.DataInterfaces.IRCTraceInfoBase
    {
        /// <summary>
        /// The UV fixed-wavelength spectral report as an array of IRCSpectrum objects, each 
        ///   representing the summed absorbance for a single wavelength interval.  
        /// If XAxisMult equals 1, values are AU.  
        /// If XAxisMult equals 1000, values are mAU.  
        /// If XAxisMult equals 1x10^6, values are uAU.  
        /// </summary>
        string SliceAxisTitle
        {
            // Despite its summary, this holds only the text label for the slice axis, not the
            // spectral data.
            set;
            get;
        }

         ///<summary>
        ///   Z-axis exponential factor to be applied when plotting the SliceAxis data.  
        /// </summary>
        double SliceAxisMult
        {
            // Scales slice values for plotting; 1000 shows AU as mAU, for example 0.002 AU plotted
            // as 2.
            set;
            get;
        }
    }
}
