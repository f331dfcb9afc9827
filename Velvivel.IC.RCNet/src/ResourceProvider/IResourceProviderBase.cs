namespace Velvivel.IC.RCNet.ResourceProvider
{
    #region Using Directives


    #endregion Using Directives

    /// <summary>
    /// Base interface that is implemented by resource provider.
    /// </summary>
    internal interface IResourceProviderBase
    {
        #region Public Properties and Indexers

        /// <summary>
        /// Resource identifier string
        /// </summary>            
        string ResourceId { get; }

        #endregion Public Properties and Indexers
    }
}
