namespace Agilent.RapidControl.DataInterfaces
{
    /// <summary>
    /// Result of a driver request
    /// </summary>
    public enum EDriverRequestReturnValue
    {
        /// <summary>
        /// The request succeeded
        /// </summary>
        eSuccess = 0,
        /// <summary>
        /// The request is not supported
        /// </summary>
        eNotSupported = 1,
        /// <summary>
        /// The request is currently not available
        /// </summary>
        eCurrentlyNotAvailable = 2
    }
}
