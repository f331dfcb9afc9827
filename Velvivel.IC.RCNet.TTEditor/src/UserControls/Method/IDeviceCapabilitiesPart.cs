/*
 * Part of the device capabilities tree whose Root leads to the ICapabilities object.
 */
using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    public interface IDeviceCapabilitiesPart : IBusinessObject
    {
        ICapabilities Root { get; }
    }
}
