/*
 * Capabilities root whose OnCreateDeviceCapability override supplies a
 * FlexCubeDeviceCapabilityType tied to this root, with construction left to the base class.
 */
using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeConfig;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
//-----------------------------------------------------------------------------
// The device capabilities class 
//-----------------------------------------------------------------------------
public sealed class FlexCubeDeviceCapabilities : LCCapabilitiesBaseType
{
    #region Construction

    internal FlexCubeDeviceCapabilities(IBOService service, IContainerBase container)
        : base(service, container)
    {        
    }

    #endregion

    #region Operation overrides

    protected override DeviceCapabilityBaseType OnCreateDeviceCapability()
    {
        // Root is cast to FlexCubeDeviceCapabilities, and the cast throws if Root is of another
        // type.
        return new FlexCubeDeviceCapabilityType((FlexCubeDeviceCapabilities)Root);
    }

    #endregion	//Operation overrides
}
}
