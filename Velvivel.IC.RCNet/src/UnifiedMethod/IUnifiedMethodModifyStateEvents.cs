namespace Velvivel.IC.RCNet.UnifiedMethod
{
    #region using

    using Agilent.RapidControl.Types;

    #endregion

    /// <summary>
    /// Interface used to allow the editor to register an event when the method is changed by the user.
    /// </summary>
    internal interface IUnifiedMethodModifyStateEvents
    {
        /// <summary>
        /// Event raised by the driver when the data in the method has changed.
        /// </summary>
        event DirtyEventHandler DirtyEvent;
    }
}
