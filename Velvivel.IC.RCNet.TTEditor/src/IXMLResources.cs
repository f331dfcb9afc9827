using Velvivel.IC.RCNet.TTEditor.UserControls.Method;
namespace Velvivel.IC.RCNet.TTEditor
{

    /// <summary>
    /// interface definition for type XMLResources.
    /// </summary>
    public partial interface IXMLResources : IDeviceCapabilitiesPart
    {
        /// <summary>
        /// Property Get\Set for element MethodDefault.
        /// </summary>
        string MethodDefault { get; }

        /// <summary>
        /// Property Get\Set for element MethodLower.
        /// </summary>
        string MethodLower { get; }

        /// <summary>
        /// Property Get\Set for element MethodUpper.
        /// </summary>
        string MethodUpper { get; }

        /// <summary>
        /// Property Get\Set for element ConfigDefault.
        /// </summary>
        string ConfigDefault { get; }

        /// <summary>
        /// Property Get\Set for element StatusDefault.
        /// </summary>
        string StatusDefault { get; }

        /// <summary>
        /// Property Get\Set for element ConfigDriverItems.
        /// </summary>
        string ConfigDriverItems { get; }

        /// <summary>
        /// Property Get\Set for element DeviceCapabilityDriverItems.
        /// </summary>
        string DeviceCapabilityDriverItems { get; }

        /// <summary>
        /// Property Get\Set for element StatusDriverItems.
        /// </summary>
        string StatusDriverItems { get; }

        /// <summary>
        /// Property Get\Set for element DiagDriverItems.
        /// </summary>
        string DiagDriverItems { get; }

        /// <summary>
        /// Property Get\Set for element MethodDriverItems.
        /// </summary>
        string MethodDriverItems { get; }
    }
}
