/*
 * Narrows the capabilities base to roots derived from LCCapabilitiesBaseType and adds no members,
 * passing construction straight to DriverDeviceCapabilitiesBO.
 */
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeConfig;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
public abstract class LCDeviceCapabilitiesBO<TCapabilities> :
    DriverDeviceCapabilitiesBO<TCapabilities>
    where TCapabilities : LCCapabilitiesBaseType, IBusinessObjectRoot
{
	#region Construction
    
    protected LCDeviceCapabilitiesBO(IBOService service)
        : base(service)
    {
    }

    #endregion	//Construction
}
}
