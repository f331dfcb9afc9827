namespace Velvivel.IC.RCNet.Alias.RunTimeEventsArgs
{
    /// <summary>
    /// Errors that are specific to the Alias - dont' confuse with the DriverErrorException
    /// </summary>
    public enum ConnectionError
    {
        /// <summary>
        /// NoError is 0, so a default ConnectionError means no error.
        /// </summary>
        NoError,
        NoDevicesFound, // USB not available or Alias switched off
        SpecificDeviceNotFound, // Connecting with serial number - ID not found
        Unknown              // For global Exception handling 
    }
}
