namespace Velvivel.IC.RCNet.ResourceProvider
{
    /// <summary>
    /// Implemented by data objects whose public instance properties are offered as resources
    /// (read and written by id through ResourceProvider).
    /// </summary>
    internal interface IResourcePropertyProvider : IResourceProviderBase
    {
    }
}
