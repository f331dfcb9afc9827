namespace Velvivel.IC.RCNet.ResourceProvider
{
    #region Using Directives

    using Agilent.RapidControl.KeyValueIdentificationInterfaces;

    #endregion Using Directives

    /// <summary>
    /// Extended interface necessary to allow return of key identification structures.
    /// </summary>
    internal interface IRCKeyIdentificationAccessModeEx: IRCKeyIdentificationAccessMode
    {
        #region Public Properties and Indexers

        /// <summary>
        /// Access mode for the key.
        /// </summary>
        eKeyIdentificationAccessModeTypes AccessMode { get; set; }

        #endregion Public Properties and Indexers
    }
}
