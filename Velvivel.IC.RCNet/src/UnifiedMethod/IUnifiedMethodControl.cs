namespace Velvivel.IC.RCNet.UnifiedMethod
{
    #region using

    #endregion

    /// <summary>
    /// Interface that is implemented from the unified method for use with direct control.
    /// </summary>
    internal interface IUnifiedMethodControl
    {
        /// <summary>
        /// Return response back to the unified method control.
        /// </summary>
        /// <param name="xmlResponse">XML serialized response object</param>
        void ReturnedRequestResponse(string xmlResponse);

        /// <summary>
        /// Use to set the device status of from the driver.
        /// </summary>
        bool SetDeviceStatus(string xmlStatus);
    }
}
