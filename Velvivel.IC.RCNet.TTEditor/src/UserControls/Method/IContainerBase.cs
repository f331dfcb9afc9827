namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    /// <summary>
    /// Container that holds a business object root (configuration, method, capabilities). Callers
    /// cast it to the container interface of the job at hand.
    /// </summary>
    public interface IContainerBase
    {
    }
}
