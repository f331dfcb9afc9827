/*
 * Adds a read-only bindable list of async trace capability infos to the base support interface.
 */
namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    public interface IAsyncResultCapabilitySupport : IAsyncResultCapabilitySupportBase
    {
        IReadOnlyBindingList<IAsyncResultCapabilityInfo> AsyncTraces { get; }
    }
}
