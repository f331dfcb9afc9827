using System.Runtime.InteropServices;
using Agilent.RapidControl.DataInterfaces;

namespace Agilent.RapidControl.ControlInterfaces 
{
    /// <summary>
    /// This interface defines the general preparation and run methods of an autosampler module.
    /// </summary>
    [ComVisible(true), Guid("A3DB2E16-DD49-4e44-9E0C-C0F6F7596C18"), 
    InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IRCControlAutosampler : IRCControlIFBase
    {
        /// <summary>
        /// Allows the system to inform the driver of the determined location from the sample
        /// acquisition information, and starts the injection.
        /// </summary>
        /// <param name="injectInfo">The sample to be injected, described by
        /// IRCInjectionInfo</param>
        void PerformInjection(IRCInjectionInfo injectInfo);

        /// <summary>
        /// Directs the driver to perform the pretreat injection, which is the injection
        /// before the actual run. Before the pretreat injection, the driver should expect
        /// to receive any pretreat settings by DownloadPretreatSettings, if defined.
        /// </summary>
        /// <param name="injectInfo">The sample to be injected, described by
        /// IRCInjectionInfo</param>
        void PerformPretreatInjection(IRCInjectionInfo injectInfo);

        /// <summary>
        /// Sends the required parameters from the system to the driver for pretreat injection.
        /// </summary>
        /// <param name="xmlPretreat">The Hardware Method information</param>
        void DownloadPretreatSettings(string xmlPretreat);
    }
}
