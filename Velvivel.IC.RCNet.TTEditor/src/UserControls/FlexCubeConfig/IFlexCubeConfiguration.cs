using Velvivel.IC.RCNet.TTEditor.UserControls.Method;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeConfig
{
    /// <summary>
    /// Methods and properties of a FlexCube configuration.
    /// </summary>
    public interface IFlexCubeConfiguration : ILCConfiguration
    {
    }
}
