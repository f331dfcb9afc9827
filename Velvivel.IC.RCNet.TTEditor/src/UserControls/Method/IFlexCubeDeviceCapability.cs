/*
 * Extends ILCDeviceCapability with one further read-only capabilities object.
 */
namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    public interface IFlexCubeDeviceCapability : ILCDeviceCapability
    {
        ISupportedFlexCubeCapabilities SupportedFlexCubeCapabilities { get; }
    }
}
