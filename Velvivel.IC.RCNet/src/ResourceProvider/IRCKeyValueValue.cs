namespace Velvivel.IC.RCNet.ResourceProvider
{
    #region Using Directives

    using Agilent.RapidControl.KeyValueIdentificationInterfaces;
    #endregion Using Directives

    /// <summary>
    /// Extended interface necessary to directly access (get and set) the value
    /// contained in a resource key value.
    /// </summary>
    internal interface IRCKeyValueValue
    {
        #region Public Methods

        /// <summary>
        /// Use to get the value of a key.
        /// </summary>
        /// <returns>The key value.</returns>
        object GetValue();

        /// <summary>
        /// Use to set the value of a key.
        /// </summary>
        /// <param name="value">The value to be set.</param>
        void SetValue(object value);

        #endregion Public Methods                       
    }
}
