using Agilent.RapidControl.DataInterfaces;

using System.Runtime.InteropServices;

namespace Agilent.RapidControl.ControlInterfaces
{
    /// <summary>
    /// Optional interface using system determined run injection information to condition the driver for a 
    /// guaranteed prescribed run.
    /// </summary>
    [ComVisible(true), Guid("AD12EEC9-57F9-4f55-8BBD-D302543E96CD"), 
    InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IRCControlInjectionInfo : IRCControlIFBase
    {
        /// <summary>
        /// Provides the driver the predicted injection information.
        /// </summary>
        /// <param name="injectInfo">Description of the run sample</param>
        void PresetInjectionInfo(IRCInjectionInfo injectInfo);

        /// <summary>
        /// Requests the driver return the status of any acquisition based on the earlier
        /// provided injection time.
        /// </summary>
        /// <returns>True when the acquisition occurred</returns>
        bool IsPresetInjectionInfoComplete();
    }
}
