namespace Velvivel.IC.RCNet.ResourceProvider
{
    /// <summary>
    /// Implemented by objects whose public instance methods are offered as executable resources
    /// through ResourceProvider.
    /// </summary>
    internal interface IResourceMethodProvider : IResourceProviderBase
    {
    }
}
