namespace Velvivel.IC.RCNet.PlugIn
{
    #region Using Directives

    using System;
    using System.Linq;

    #endregion Using Directives

    /// <summary>
    /// Contract between the driver and a plug-in: the driver pushes configuration and status as XML
    /// strings, and the plug-in reports runtime changes through the event.
    /// </summary>
    public interface IInternalPlugIn
    {
        #region Public Properties and Indexers

        /// <summary>
        /// Getter only, so the plug-in exposes its helper but the driver cannot replace it through
        /// this interface.
        /// </summary>
        IRuntimeHelper RuntimeHelper
        {
            get; 
        }

        #endregion Public Properties and Indexers

        #region Events and Delegates

        /// <summary>
        /// Raised when the status of the plugin runtime changes.
        /// Set the type of the status in the EventArgs as StatusRuntimeChangedEventArgs.
        /// </summary>
        event EventHandler<StatusRuntimeChangedEventArgs> RuntimeChangedEvent;

        #endregion Events and Delegates

        #region Public Methods

        /// <summary>
        /// Use to set the configuration of the plugin in the driver.
        /// </summary>
        /// <param name="configXml">This is a string that contains a serialized XML representation of the IExtendedPluginConfiguration
        /// object in the catalog file.</param>
        void UpdateConfiguration(string configXml);

        /// <summary>
        /// Use to set the status of the plugin in the driver.  This is only for things that the plugin does
        /// without being asked by the driver.  Don't use this to set the response to a request from the driver.
        /// </summary>
        /// <param name="statusXml">This is a string that contains a serialized XML representation of the IExtendedPluginStatus
        /// object in the catalog file.</param>
        void UpdateStatus(string statusXml);

        /// <summary>
        /// Delivers the answer to a request the driver made. This is the path for responses, unlike
        /// UpdateStatus, which is only for unsolicited status.
        /// </summary>
        void ReturnedRequestResponse(string response);

        #endregion Public Methods
    }
}
