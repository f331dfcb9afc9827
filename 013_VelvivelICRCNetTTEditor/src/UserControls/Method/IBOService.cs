namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    /// <summary>
    /// Gives access to the device capabilities.
    /// </summary>
    public interface IBOService
    {
        ICapabilities Capabilities { get; }
    }
}
