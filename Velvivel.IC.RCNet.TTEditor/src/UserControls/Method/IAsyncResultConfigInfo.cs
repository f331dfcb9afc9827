namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    /// <summary>
    /// Configured description of one asynchronous result.
    /// </summary>
    public interface IAsyncResultConfigInfo : IAsyncResultConfigInfoBase
    {
    }
}
