using System;
using System.Runtime.InteropServices;

using Agilent.RapidControl.Types;

namespace Agilent.RapidControl.ControlInterfaces
{
    /// <summary>
    /// This interface defines the methods a driver can use to control the sample container device.
    /// </summary>
    [ComVisible(true), Guid("C939ABA2-1315-413C-81E4-204C1848672F"), 
    InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IRCControlSampleContainerDevice : IRCControlIFBase, IRCControlSampleContainerDeviceEvents
    {
        /// <summary>
        /// Queries the driver the sample container device selection.
        /// </summary>
        /// <returns>The container device name</returns>
        /// <exception cref="System.InvalidOperationException">If the driver has not determined the sample container device</exception>
        string UploadSampleContainerDevice();

        /// <summary>
        /// Requests the driver get the sample container Information of a specified container location in the sample container device.
        /// </summary>
        /// <param name="containerLocationAddress">The container location</param>
        /// <param name="container">A structure representing the sample container information</param>
        /// <exception cref="System.InvalidOperationException">If the driver has not determined the container device driver</exception>
        void SetSampleContainer(string containerLocationAddress, IRCSampleContainerDesciption container);

        /// <summary>
        /// Queries the driver for the sample container information (samples in the vial). This physical device information may be required by different control modules (Injector, LC-MS combined
        /// data acq and control driver) to perform several task (injection, physical location checking). This API gives the control drivers a common approach
        /// to achieve all these tasks.
        /// </summary>
        /// <param name="containerId">The container name for which the information is requested</param>
        /// <returns>Container description object IRCSampleContainerDesciption</returns>
        /// <exception cref="System.InvalidOperationException">If the driver has not determined the container device driver</exception>
        /// <exception cref="System.ArgumentNullException">If the containerId provided is null</exception>
        /// <exception cref="System.ArgumentException">If the containerId provided is invalid</exception>
        string UploadSampleContainer(string containerId);

        ///<sumary>
        /// Download the datafile definition to the driver
        ///</summary>
        /// <param name="definitions">Sample container definitions string</param>
        /// 
        void DownloadSampleContainers(string[] definitions);
    }
}
