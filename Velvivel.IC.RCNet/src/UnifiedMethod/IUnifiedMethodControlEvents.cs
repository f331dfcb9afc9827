namespace Velvivel.IC.RCNet.UnifiedMethod
{
    #region using

    using Agilent.RapidControl.Types;

    #endregion

    /// <summary>
    /// Control based events
    /// </summary>
    internal interface IUnifiedMethodControlEvents
    {
        /// <summary>
        /// Event raised when the method editor requests direct control.
        /// </summary>
        event DirectControlEventHandler DirectControl;

        /// <summary>
        /// Event raised when the method editor requests information from the driver.
        /// </summary>
        event RequestResponseEventHandler RequestResponse;
    }
}
