namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    /// <summary>
    /// Marks device capabilities that describe asynchronous result traces.
    /// </summary>
    public interface IAsyncResultCapabilitySupportBase
    {
    }
}
