using Agilent.RapidControl.Types;

using System.Runtime.InteropServices;

namespace Agilent.RapidControl.ControlInterfaces
{
    /// <summary>
    /// This interface defines sample identification methods.
    /// </summary>
    [ComVisible(true), Guid("CA0E0EFA-00AC-4baa-9295-BBD9EA2CD84B"), 
    InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IRCControlReadSampleIdentifier : IRCControlIFBase
    {
        /// <summary>
        /// Request the sample identifier of the sampel currently under the autosampler needle.
        /// </summary>
        /// <param name="sampleIdentifier">The sample identifier read by the device</param>
        void ReadSampleIdentifier(out string sampleIdentifier);
        
        
        /// <summary>
        /// Requests the driver to read the sample identification according to the user input sample location information. 
        /// </summary>
        /// <param name="sampleLocation">The sample identifier read by the device</param>
        /// <param name="sampleIdentifier">driver defined string defining the current sample</param>
        void ReadSampleIdentifierAt(string sampleLocation, out string sampleIdentifier);
        
        /// <summary>
        /// Request information from the driver what the sample identification information is.
        /// </summary>
        /// <param name="injectorID">Injector module's ID.</param>
        /// <param name="sampleIdentifier">Current sampleAcqIdentifier from Start Run Dialog Box. This is the sample experimental identifier displayed on the Single Analysis tab of the Start Run Dialog Box.</param>
        /// <param name="compareState">comparison of the read (actual) sample location to the requested sample location</param>
        void GetRuntimeSampleIdentifier(string injectorID, out string sampleIdentifier, out ESampleIdentifierCompareStates compareState);
    }
}
