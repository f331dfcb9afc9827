/*
 * Declares no members beyond those of IAsyncResultCapabilityInfoBase.
 */
namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    public interface IAsyncResultCapabilityInfo : IAsyncResultCapabilityInfoBase
    {
    }
}
