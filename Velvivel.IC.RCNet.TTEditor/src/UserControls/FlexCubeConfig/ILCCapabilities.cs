using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeConfig
{
    /// <summary>
    /// Methods and properties of the Capabilities data of LC module
    /// </summary>
    public interface ILCCapabilities : DriverBaseBO.IBusinessObject, 
                                       ICapabilities,
                                       IDeviceCapabilitiesPart
    {
        /// <summary>
        /// Returns a collection of EMF events which this LC module is able to store
        /// and that can be used as an event in a timetable row
        /// </summary>
        IReadOnlyBindingList<int> EMFEvents          { get; }

    }
}
