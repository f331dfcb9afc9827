using Velvivel.IC.RCNet.TTEditor.UserControls.Method;
namespace Velvivel.IC.RCNet.TTEditor
{

    /// <summary>
    /// interface definition for type SupportedFlexCubeCapabilities.
    /// </summary>
    public partial interface ISupportedFlexCubeCapabilities : IDeviceCapabilitiesPart
    {
        /// <summary>
        /// Property Get\Set for element PumpCapabilities.
        /// </summary>
        ISupportedFlexCubePumpCapabilitiesType PumpCapabilities { get; }
    }
}
